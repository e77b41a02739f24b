/*
 * Drives a boss enemy that first walks a fixed path of numbered child points under its spawn
 * transform, then roams at random among a second set of points and, once roaming and standing
 * still, picks timed attacks. Start spawns guns and a pool of energy balls that trail the boss at
 * local offsets. Update moves the body by interpolating between two stored positions over a time
 * derived from distance and speed, and runs an action timer that chooses and ends attacks.
 * RefreshPosAndRunToNextMission swaps in a new spawn transform and glides the boss to its first
 * point. All of this stops once BossEmitterHealth reports IsDead.
 */
using UnityEngine;
using System.Collections.Generic;

public class BossEmitterMove : MonoBehaviour {
    private AnimatorHashID m_hash;
    private GameObject m_target;

    public GameObject m_gun;
    public GameObject m_energyBall;

    private float m_timerAction;
    private float m_currentActionTime;
    private bool m_isHoldBall;
    private float m_timerShoot;
    private bool m_isInShoot;

    private List<GameObject> m_gunList = new List<GameObject>();
    private List<GameObject> m_energyBallList = new List<GameObject>();

    /// <summary>
    /// Index into m_energyBallList of the ball in hand, or -1 when none is held; HoldBall and
    /// FireBall both check it.
    /// </summary>
    private int m_currentBallID = -1;

    /// <summary>
    /// RandomAction uses m_waitRate and m_fireBallRate as cumulative bounds on Random.value: with
    /// both at 0.3, waiting covers up to 0.3, holding a ball covers 0.3 to 0.6 and shooting takes
    /// the rest.
    /// </summary>
    private float m_waitRate = 0.3f;
    private float m_fireBallRate = 0.3f;
    private float m_shotRate = 0.3f;

    public float m_waitTime = 3f;
    public float m_holdBallTime = 1f;
    private float m_fireBallTime = 0.5f;

    private float m_shootTime = 4f;
    private float m_shootRate = 0.5f;

    private Transform m_enemyStart;
    private EnemyStartInfo m_enemyStartInfo;
    private PointInfo m_currentPointInfo;

    /// <summary>
    /// Filled by InitPoint from children named p1, p2, ... and x1, x2, ...; the path is walked once
    /// in order, and the stroll points are then visited at random.
    /// </summary>
    private List<Transform> m_pathPointList = new List<Transform>();
    private List<Transform> m_strollPointList = new List<Transform>();

    private int m_currentPointNum;

    private float m_timerMove;
    private float m_moveTime;
    private float m_timerWait;

    /// <summary>
    /// m_isMove is true while travelling between points; m_isPathToStroll turns true after the last
    /// path point and enables attacks; m_isSetDestination marks the glide to a new mission's first
    /// point, which takes over from normal movement.
    /// </summary>
    private bool m_isMove;
    private bool m_isPathToStroll = false;
    private bool m_isSetDestination = false;

    private Vector3 m_startPos;
    private Vector3 m_endPos;
    public float m_moveSpeed;

    private int m_num;
    private bool m_isTarget;

    /// <summary>
    /// Offsets along the boss's right, up and forward axes for each spawned gun and for the ball in
    /// either hand.
    /// </summary>
    public Vector3[] m_gunPos;
    public Vector3 m_leftBallPos;
    public Vector3 m_rightBallPos;

    Animator m_anim;

    private float m_timerFly;
    private float m_flyTime = 1f;

    private bool m_isUp = true;
    private float m_upOrDownSpeed = 0.3f;

    private BossEmitterHealth m_health;

    public bool IsTarget { get { return m_isTarget; } }

    /// <summary>
    /// SetInfo must have been called before Start, since InitPoint and the lines after it read
    /// m_enemyStart and m_enemyStartInfo.
    /// </summary>
    void Start() {
        m_hash = GameObject.FindGameObjectWithTag("GameController").GetComponent<AnimatorHashID>();
        m_anim = GetComponent<Animator>();
        m_health = GetComponent<BossEmitterHealth>();

        m_target = GameObject.FindGameObjectWithTag("MainCamera");

        InitGun();
        InitEnergyBall();
        InitPoint();

        // When the spawn info names a next enemy, a SceneManager coroutine creates it after
        // m_timeToCreateNext seconds.
        if (m_enemyStartInfo.m_next) {
            StartCoroutine(SceneManager.instance.GenerateEnemy(m_enemyStartInfo.m_timeToCreateNext, m_enemyStartInfo.m_next));
        }

        // The spawn transform's name yields the number used to find this boss's slot in later
        // missions: "Enemy3" splits on 'y' into "Enem" and "3", so m_num becomes 3.
        string[] names = m_enemyStart.name.Split(new char[] { 'y' });
        m_num = int.Parse(names[1]);

        m_isTarget = m_enemyStartInfo.m_isTarget;

        EndRagdoll();
    }

    void Update() {
        if (m_health.IsDead) {
            return;
        }
        // Normal path and stroll movement runs only while no mission-change glide is active.
        if (!m_isSetDestination)
        {
            if (m_isMove)
            {
                m_timerMove += Time.deltaTime;

                // Lerp clamps its fraction to 1, so the last frame lands exactly on m_endPos even
                // when the timer overshoots m_moveTime.
                transform.position = Vector3.Lerp(m_startPos, m_endPos, m_timerMove / m_moveTime);
                transform.LookAt(new Vector3(m_endPos.x, transform.position.y, m_endPos.z));

                if (m_timerMove >= m_moveTime)
                {
                    m_timerMove = 0;
                    m_isMove = false;
                }
            }
            else
            {
                // While paused, the boss turns toward the camera on the horizontal plane only, by
                // keeping its own height in the look point.
                transform.LookAt(new Vector3(m_target.transform.position.x, transform.position.y, m_target.transform.position.z));

                m_timerWait += Time.deltaTime;
                // Each point's PointInfo sets how long to pause there before leaving.
                if (m_timerWait >= m_currentPointInfo.m_waitTime)
                {
                    m_timerWait = 0;
                    m_isMove = true;

                    if (!m_isPathToStroll)
                    {
                        m_currentPointNum++;
                        if (m_currentPointNum >= m_pathPointList.Count)
                        {
                            // Passing the last path point switches to strolling for good; the
                            // first stroll move starts from the last path point and heads to x1,
                            // which must exist.
                            m_isPathToStroll = true;
                            m_currentPointNum = 0;
                            m_currentPointInfo = m_strollPointList[m_currentPointNum].GetComponent<PointInfo>();
                            SetDestination(m_pathPointList[m_pathPointList.Count - 1].position, m_strollPointList[m_currentPointNum].position);
                        }
                        else
                        {
                            m_currentPointInfo = m_pathPointList[m_currentPointNum].GetComponent<PointInfo>();
                            // Start positions come from the point list, not from the current
                            // transform, so each move begins exactly at the previous point.
                            SetDestination(m_pathPointList[m_currentPointNum - 1].transform.position, m_pathPointList[m_currentPointNum].transform.position);
                        }
                    }
                    else
                    {
                        if (m_strollPointList.Count > 1)
                        {
                            int lastPointNum = m_currentPointNum;
                            // Random.Range with ints excludes its upper bound, so the offset is 1
                            // to Count-1 and the next stroll point always differs from the current
                            // one: with 4 points at index 2 and an offset of 3, (2 + 3) % 4 gives
                            // 1.
                            m_currentPointNum = (m_currentPointNum + Random.Range(1, m_strollPointList.Count)) % m_strollPointList.Count;

                            m_currentPointInfo = m_strollPointList[m_currentPointNum].GetComponent<PointInfo>();
                            SetDestination(m_strollPointList[lastPointNum].transform.position, m_strollPointList[m_currentPointNum].transform.position);
                        }
                        else
                        {
                            // With a single stroll point there is nowhere else to go, so the boss
                            // stays put and its action timer keeps running.
                            m_isMove = false;
                        }
                    }
                }
            }
        }
        else
        {
            m_timerMove += Time.deltaTime;

            transform.position = Vector3.Lerp(m_startPos, m_endPos, m_timerMove / m_moveTime);
            transform.LookAt(new Vector3(m_endPos.x, transform.position.y, m_endPos.z));
            if (m_timerMove >= m_moveTime)
            {
                // The glide leaves m_isMove false, as reset by InitPoint, so the boss pauses at p1
                // for p1's wait time before walking on to p2.
                m_isSetDestination = false;
                m_timerMove = 0;
            }
        }

        // Attacks happen only between moves and only after the path is finished.
        if (!m_isMove && m_isPathToStroll) //如果不在移动并且可以进行射击攻击
        {
            m_timerAction += Time.deltaTime;
            // m_currentActionTime is the length of the current action; when it runs out, a held
            // ball is fired and the next choice comes m_fireBallTime later, otherwise a new random
            // action starts.
            if (m_timerAction >= m_currentActionTime)
            {
                m_timerAction = 0;

                if (m_isHoldBall)
                {
                    m_currentActionTime = m_fireBallTime;
                    FireBall();
                }
                else
                {
                    RandomAction();
                }
            }
        }
    }

    /// <summary>
    /// Move time is distance over m_moveSpeed: points 6 units apart at speed 2 take 3 seconds, and
    /// Update lerps by m_timerMove / 3. m_moveSpeed must be positive for a finite time.
    /// </summary>
    void SetDestination(Vector3 startPos, Vector3 endPos) {
        m_startPos = startPos;
        m_endPos = endPos;
        m_moveTime = Vector3.Distance(m_startPos, m_endPos) / m_moveSpeed;
    }

    /// <summary>
    /// Same calculation as SetDestination, but it also raises m_isSetDestination so Update runs
    /// this move ahead of the path logic.
    /// </summary>
    private void AutoSetDestination(Vector3 startPos, Vector3 endPos) {
        m_startPos = startPos;
        m_endPos = endPos;
        m_moveTime = Vector3.Distance(m_startPos, m_endPos) / m_moveSpeed;
        m_isSetDestination = true;
    }

    /// <summary>
    /// Looks up "Scene/Mission&lt;id&gt;/Enemy&lt;m_num&gt;", logging and returning if it is
    /// absent. The glide starts from wherever the boss stands now.
    /// </summary>
    public void RefreshPosAndRunToNextMission(int missionID) {
        GameObject mission = GameObject.Find("Scene/Mission" + missionID + "/Enemy" + m_num);
        if (!mission) {
            Debug.LogError("没有Mission" + missionID + "/Enemy" + m_num);
            return;
        }
        Transform tra = mission.transform;

        m_enemyStartInfo = tra.GetComponent<EnemyStartInfo>();
        Transform p1 = tra.FindChild("p1");

        // The glide is set up before InitPoint, which clears m_isMove and the path state but not
        // m_isSetDestination, so the glide survives the reset and the new lists are walked from
        // p1.
        AutoSetDestination(transform.position, p1.position);
        SetInfo(tra);

        InitPoint();

        if (m_enemyStartInfo.m_next) {
            StartCoroutine(SceneManager.instance.GenerateEnemy(m_enemyStartInfo.m_timeToCreateNext, m_enemyStartInfo.m_next));
        }
    }

    public void SetInfo(Transform t) {
        m_enemyStart = t;
        m_enemyStartInfo = m_enemyStart.GetComponent<EnemyStartInfo>();
    }

    /// <summary>
    /// Resets movement state and rebuilds both point lists from children of m_enemyStart. Each loop
    /// stops at the first missing number, so children p1, p2, p4 yield only p1 and p2. At least p1
    /// must exist, because the current point info is read from index 0.
    /// </summary>
    private void InitPoint() {
        m_timerWait = 0;
        m_currentPointNum = 0;

        m_isMove = false;
        m_timerMove = 0;
        m_isPathToStroll = false;

        m_pathPointList.Clear();
        m_strollPointList.Clear();

        int num = 0;
        for (Transform p = m_enemyStart.FindChild("p" + (num + 1)); p != null; num++, p = m_enemyStart.FindChild("p" + (num + 1))) {
            m_pathPointList.Add(p);
        }

        num = 0;
        for (Transform x = m_enemyStart.FindChild("x" + (num + 1)); x != null; num++, x = m_enemyStart.FindChild("x" + (num + 1))) {
            m_strollPointList.Add(x);
        }

        m_currentPointInfo = m_pathPointList[m_currentPointNum].GetComponent<PointInfo>();
    }

    private void Fly() {
        m_timerFly += Time.deltaTime;
        if (m_timerFly >= m_flyTime) {
            m_timerFly = 0;

            if (m_isUp) {
                m_isUp = false;
            }
            else {
                m_isUp = true;
                m_flyTime = Random.Range(1.5f, 1.8f);
                m_upOrDownSpeed = Random.Range(0.1f, 0.2f);
            }
        }

        if (m_isUp) {
            transform.Translate(-Vector3.up * m_upOrDownSpeed * Time.deltaTime);
        }
        else {
            transform.Translate(Vector3.up * m_upOrDownSpeed * Time.deltaTime);
        }
    }

    /// <summary>
    /// Converts each local offset to world space through the boss's right, up and forward axes,
    /// spawns a gun there with the boss's rotation, and gives the gun the same offset and the boss
    /// to follow.
    /// </summary>
    private void InitGun() {
        for (int i = 0; i < m_gunPos.Length; i++) {
            Vector3 pos = m_gunPos[i].x * transform.right;
            pos += m_gunPos[i].y * transform.up;
            pos += m_gunPos[i].z * transform.forward;

            GameObject gun = Instantiate(m_gun, transform.position + pos, transform.rotation) as GameObject;
            gun.GetComponent<EmitterGun>().m_gap = m_gunPos[i];
            gun.GetComponent<EmitterGun>().m_targetFollow = gameObject;

            m_gunList.Add(gun);
        }
    }

    private void InitEnergyBall() {
        // Fixed pool of 10 balls, created inactive; a ball counts as free while it is inactive.
        for (int i = 0; i < 10; i++) {
            GameObject ball = Instantiate(m_energyBall) as GameObject;
            ball.SetActive(false);

            m_energyBallList.Add(ball);
        }
    }

    /// <summary>
    /// With the default weights, r = 0.2 waits for m_waitTime, r = 0.45 raises a ball for
    /// m_holdBallTime, and r = 0.8 fires all guns for m_shootTime; waiting and ball holding both
    /// stop the guns.
    /// </summary>
    private void RandomAction() {
        float waitRange = m_waitRate;
        float f1 = m_waitRate + m_fireBallRate;

        float r = Random.value;
        if (r > 0 && r <= waitRange) {
            m_currentActionTime = m_waitTime;
            WaitAction();
            StopShoot();
        }
        else if (r > waitRange && r < f1) {
            m_currentActionTime = m_holdBallTime;
            HoldBall();
            StopShoot();
        }
        else {
            m_currentActionTime = m_shootTime;
            WaitAction();
            Shoot();
        }
    }

    private void WaitAction() {
        m_anim.SetInteger(m_hash.m_state, 5);
    }

    private void HoldBall() {
        // Refuses a second ball while one is held; otherwise the first inactive pool entry is
        // claimed.
        if (m_currentBallID >= 0) {
            Debug.LogError("手中已经有一个能量球了");
            return;
        }

        m_isHoldBall = true;

        for (int i = 0; i < m_energyBallList.Count; i++) {
            if (!m_energyBallList[i].activeSelf) {
                m_currentBallID = i;
                break;
            }
            else {
                if (i == m_energyBallList.Count - 1) {
                    Debug.LogError("能量球数量太少了，多创建几个");
                }
            }
        }

        // Picks a hand at even odds, places the ball at that hand's offset, sets it to follow the
        // boss there and sets animator state 7 for the right hand or 6 for the left.
        if (Random.value < 0.5f) { //右手
            Vector3 pos = m_rightBallPos.x * transform.right;
            pos += m_rightBallPos.y * transform.up;
            pos += m_rightBallPos.z * transform.forward;

            m_energyBallList[m_currentBallID].transform.position = transform.position + pos;
            m_energyBallList[m_currentBallID].GetComponent<EmitterBall>().InitTargetFollow(gameObject, m_rightBallPos);

            m_energyBallList[m_currentBallID].SetActive(true);
            m_anim.SetInteger(m_hash.m_state, 7);
        }
        else { //左手
            Vector3 pos = m_leftBallPos.x * transform.right;
            pos += m_leftBallPos.y * transform.up;
            pos += m_leftBallPos.z * transform.forward;

            m_energyBallList[m_currentBallID].transform.position = transform.position + pos;
            m_energyBallList[m_currentBallID].GetComponent<EmitterBall>().InitTargetFollow(gameObject, m_leftBallPos);

            m_energyBallList[m_currentBallID].SetActive(true);
            m_anim.SetInteger(m_hash.m_state, 6);
        }
    }

    /// <summary>
    /// Launches the held ball at the camera target and clears m_currentBallID so HoldBall can claim
    /// again; the ball stays active in flight, so the pool does not hand it out meanwhile.
    /// </summary>
    private void FireBall() {
        if (m_currentBallID < 0) {
            Debug.LogError("没有分配能量球，无法发射能量球");
            return;
        }

        m_isHoldBall = false;

        m_energyBallList[m_currentBallID].GetComponent<EmitterBall>().Attack(m_target);
        m_anim.SetInteger(m_hash.m_state, 8);

        m_currentBallID = -1;
    }

    /// <summary>
    /// Every gun aims at and fires on the camera target until StopShoot.
    /// </summary>
    private void Shoot() {
        for (int i = 0; i < m_gunList.Count; i++) {
            m_gunList[i].GetComponent<EmitterGun>().Shoot(m_target);
        }
    }

    private void StopShoot() {
        for (int i = 0; i < m_gunList.Count; i++) {
            m_gunList[i].GetComponent<EmitterGun>().StopShoot();
        }
    }

    /// <summary>
    /// Makes every rigidbody in the hierarchy kinematic and every collider a trigger, so physics no
    /// longer moves the bones while overlaps can still be detected.
    /// </summary>
    private void EndRagdoll() {
        Transform[] trans = GetComponentsInChildren<Transform>();
        foreach (Transform t in trans) {
            if (t.rigidbody) {
                t.rigidbody.isKinematic = true;
            }

            if (t.collider) {
                t.collider.isTrigger = true;
            }
        }
    }
}
