/*
 * Moves a shell enemy around waypoints that are children of its start transform: p1, p2 and so on
 * form a path, and x1, x2 and so on form a stroll set. An awake enemy walks the path once, then
 * hops between random stroll points, alternating standing and shooting on a timer while it waits.
 * A patrolling enemy starts asleep and paces the path back and forth slowly until WakeUp sends it
 * running to the stroll points. FixedUpdate places the pooled exclamation mark and pointer UI
 * slots and frees them on timeout or death.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyShellMove : MonoBehaviour
{
    /// <summary>
    /// Spawn settings read from the start transform, set by SetInfo.
    /// </summary>
    private EnemyStartInfo m_enemyStartInfo;

    /// <summary>
    /// Children p1 to pN of the start transform, in order.
    /// </summary>
    private List<Transform> m_pathPointList = new List<Transform>();
    /// <summary>
    /// Children x1 to xN, which the enemy strolls between after finishing its path or waking.
    /// </summary>
    private List<Transform> m_strollPointList = new List<Transform>();
    private GameObject m_target;
    private Camera m_mainCamera;

    private Animator m_anim;
    private AnimatorHashID m_hash;

    //数据
    private Transform m_enemyStart;

    /// <summary>
    /// Index into the active list: the path list, or the stroll list once m_isPathToStroll is true.
    /// </summary>
    private int m_currentPointNum;
    private PointInfo m_currentPointInfo;
    private float m_timerWait;

    private bool m_isMove;
    private float m_timerMove;
    /// <summary>
    /// False while following the path, true once moving among stroll points.
    /// </summary>
    private bool m_isPathToStroll;
    /// <summary>
    /// Seconds for the current leg, set by MoveToNextPoint.
    /// </summary>
    private float m_moveTime;
    public float m_moveSpeed;

    public Transform m_pointerPos;
    public float m_pointerUpdateTime = 3f;
    /// <summary>
    /// Pooled enemy pointer UI slot, or -1 when none is held; m_excalmatoryMarkNum follows the same
    /// -1 rule.
    /// </summary>
    private int m_pointerNum = -1;
    private float m_timerPointer;

    /// <summary>
    /// Time since the last stand or shoot decision, and the time at which the next decision fires.
    /// </summary>
    private float m_timerAction;
    private float m_currentActionTime;

    private bool m_isSetDestination;
    private bool m_isTarget;

    private int m_num;  

    /// <summary>
    /// Awake enemies run the path and stroll logic; sleeping ones patrol until WakeUp.
    /// </summary>
    private bool m_isWake = true;
    private int m_excalmatoryMarkNum = -1;

    private Vector3 m_startPos;
    private Vector3 m_endPos;

    private bool m_isPatrol;
    /// <summary>
    /// Patrol direction, true while walking back toward p1.
    /// </summary>
    private bool m_isPatrolReverse;

    private float m_timerExcalmatoryMark;

    /// <summary>
    /// Action taken at the next decision point, chosen 50/50 by RandomAction.
    /// </summary>
    private ShellActionType m_nextActionType;

    private EnemyShellHealth m_health;

    private bool m_isFirstGenerateOther = true;

    public EnemyStartInfo EnemyStartInfo
    {
        get { return m_enemyStartInfo; }
    }
    public bool IsTarget
    {
        get { return m_isTarget; }
    }
    // Use this for initialization
    void Start()
    {
        m_health = GetComponent<EnemyShellHealth>();
        m_hash = GameObject.FindGameObjectWithTag("GameController").GetComponent<AnimatorHashID>();
        m_anim = GetComponent<Animator>();
        m_mainCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
        m_target = GameObject.FindGameObjectWithTag("MainCamera");

        // InitPoint reads m_enemyStart, so SetInfo must have run before Start.
        InitPoint();

        m_isPatrol = m_enemyStartInfo.m_isPatrol;

        // Ragdoll bodies start frozen while the enemy is alive.
        EndRagdoll();

        // This takes the number after the 'y' in the start transform's name: "enemy3" splits into
        // "enem" and "3", giving 3. A name without a 'y' followed by an integer makes this throw.
        string[] nameParts = m_enemyStart.name.Split('y');
        m_num = int.Parse(nameParts[1]);

        m_isTarget = m_enemyStartInfo.m_isTarget;

        // Only patrolling enemies start asleep.
        if (m_isPatrol)
        {
            m_isWake = false;
        }
        else
        {
            m_isWake = true;
        }

        // In an unlimited scene with a constant count, a successor that is not death-triggered is
        // spawned immediately, once. In other scenes it is scheduled after m_timeToCreateNext.
        // Death-triggered successors are spawned by EnemyShellHealth.
        if (SceneManager.instance.m_isUnlimitedScene && SceneManager.instance.m_isUnlimitedSceneNumConstant)
        {
            if (m_isFirstGenerateOther)
            {
                m_isFirstGenerateOther = false;

                if (!m_enemyStartInfo.m_isDeathToCreateNext)
                {
                    StartCoroutine(SceneManager.instance.GenerateEnemy(0, m_enemyStartInfo.m_next));
                }
            }
        }
        else
        {
            if (!m_enemyStartInfo.m_isDeathToCreateNext)
            {
                StartCoroutine(SceneManager.instance.GenerateEnemy(m_enemyStartInfo.m_timeToCreateNext, m_enemyStartInfo.m_next));
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!m_health.IsDead)
        {
            if (m_isWake)
            {
                // When m_isSetDestination is set, this runs a plain move leg toward m_endPos that
                // clears itself on arrival.
                if (!m_isSetDestination)
                {
                    //移动
                    if (m_isMove)
                    {
                        m_timerMove += Time.deltaTime;
                        // This is a linear move with t = elapsed / leg time, so a 3 s leg is
                        // halfway at 1.5 s. The enemy faces the end point on the horizontal plane.
                        transform.position = Vector3.Lerp(m_startPos, m_endPos, m_timerMove / m_moveTime);
                        transform.LookAt(new Vector3(m_endPos.x, transform.position.y, m_endPos.z));
                        if (m_timerMove >= m_moveTime)
                        {
                            m_timerMove = 0;
                            m_isMove = false;

                            // A point flagged for self destruction ends the enemy on arrival; the
                            // rest of this block still runs in this frame.
                            if (m_currentPointInfo.m_isSelfDestruction)
                            {
                                m_health.SelfDestruction();
                            }

                            // With no wait at this point the enemy keeps running. Otherwise the
                            // pending action chooses between shooting and standing while facing
                            // the target.
                            if (m_currentPointInfo.m_waitTime <= 0)
                            {
                                RunAim();
                            }
                            else
                            {
                                if (m_nextActionType == ShellActionType.Shoot_1)
                                {
                                    ShootAim();
                                }
                                else if (m_nextActionType == ShellActionType.Stand_0)
                                {
                                    transform.LookAt(new Vector3(m_target.transform.position.x, transform.position.y, m_target.transform.position.z));
                                    StandAim();
                                }
                            }
                        }
                    }
                    else
                    {
                        m_timerWait += Time.deltaTime;
                        // When the wait ends, the enemy heads for the next point.
                        if (m_timerWait >= m_currentPointInfo.m_waitTime)
                        {
                            m_timerWait = 0;
                            m_isMove = true;
                            if (!m_isPathToStroll)
                            {
                                ++m_currentPointNum;
                                // Past the last path point the enemy switches to strolling from
                                // x1. If visit flag 2 is unset, it sets the flag and starts the
                                // enemy introduction.
                                if (m_currentPointNum >= m_pathPointList.Count)
                                {
                                    m_isPathToStroll = true;
                                    m_currentPointNum = 0;
                                    if (!PlayerState.self.GetIsVisitSolider(2))
                                    {
                                        PlayerState.self.SetVisitSolider(2);
                                        EnemyIntroduce.instance.StartIntroduce(gameObject);
                                    }
                                }
                            }
                            else
                            {
                                if (m_strollPointList.Count > 1)
                                {
                                    // Random.Range(1, Count) on ints gives 1 to Count-1, so the
                                    // next stroll point always differs from the current one: with
                                    // 3 points at index 0 the step is 1 or 2, landing on index 1
                                    // or 2.
                                    m_currentPointNum = (m_currentPointNum + Random.Range(1, m_strollPointList.Count)) % m_strollPointList.Count;
                                }
                                else
                                {
                                    // With one or no stroll point the enemy stays put and only the
                                    // action timer runs.
                                    m_isMove = false;
                                }
                            }
                            //走路
                            if (m_isMove)
                            {
                                RunAim();

                                if (m_isPathToStroll)
                                {
                                    m_currentPointInfo = m_strollPointList[m_currentPointNum].GetComponent<PointInfo>();
                                    MoveToNextPoint(transform.position, m_strollPointList[m_currentPointNum].position);
                                }
                                else
                                {
                                    m_currentPointInfo = m_pathPointList[m_currentPointNum].GetComponent<PointInfo>();
                                    MoveToNextPoint(transform.position, m_pathPointList[m_currentPointNum].position);
                                }
                            }
                        }

                        // The action timer advances only in this waiting branch.
                        m_timerAction += Time.deltaTime;
                        if (m_nextActionType == ShellActionType.Shoot_1)
                        {
                            // In the last second before a pending shot, the pointer slot is
                            // claimed or its timer reset, so the pointer is on screen before the
                            // shot.
                            if (m_currentActionTime - m_timerAction < 1)
                            {
                                m_timerPointer = 0;
                                if (m_pointerNum < 0)
                                {
                                    m_pointerNum = FightUIManager.instance.GetAvaliableEnemyPointer();
                                }
                            }
                        }

                        if (!m_isMove)
                        {
                            // A stand decision schedules the next one 2 seconds later, because
                            // Random.Range(2, 3) on ints returns 2; a shot decision schedules it 0
                            // to 1 second later. Either way the following action is re-rolled.
                            if (m_timerAction >= m_currentActionTime)
                            {
                                m_timerAction = 0;
                                if (m_nextActionType == ShellActionType.Stand_0)
                                {
                                    transform.LookAt(new Vector3(m_target.transform.position.x, transform.position.y, m_target.transform.position.z));
                                    m_currentActionTime = Random.Range(2, 3);
                                    StandAim();
                                    RandomAction();
                                }
                                else
                                {
                                    m_currentActionTime = Random.Range(0f, 1f);
                                    ShootAim();
                                    RandomAction();
                                }
                            }
                        }
                    }
                }
                else
                {
                    //看到玩家后移动
                    m_timerMove += Time.deltaTime;
                    transform.position = Vector3.Lerp(m_startPos, m_endPos, m_timerMove / m_moveTime);
                    transform.LookAt(new Vector3(m_endPos.x, transform.position.y, m_endPos.z));
                    if (m_timerMove >= m_moveTime)
                    {
                        m_isSetDestination = false;
                        m_timerMove = 0;
                    }
                }
            }
            else if (m_isPatrol)
            {
                // Patrolling needs at least two path points; with fewer this logs every frame.
                if (m_pathPointList.Count < 2)
                {
                    Debug.LogError("只有一个p点，无法完成巡逻");
                }
                if (m_isMove)
                {
                    m_timerMove += Time.deltaTime;
                    transform.position = Vector3.Lerp(m_startPos, m_endPos, m_timerMove / m_moveTime);
                    transform.LookAt(new Vector3(m_endPos.x, transform.position.y, m_endPos.z));
                    if (m_timerMove >= m_moveTime)
                    {
                        m_isMove = false;
                        m_timerMove = 0;
                        // The enemy stands at points that have a wait, otherwise it keeps the walk
                        // animation.
                        if (m_currentPointInfo.m_waitTime > 0)
                        {
                            StandAim();
                        }
                        else
                        {
                            WalkAim();
                        }
                    }
                }
                else
                {
                    m_timerWait += Time.deltaTime;
                    if (m_timerWait >= m_currentPointInfo.m_waitTime)
                    {
                        m_timerWait = 0;
                        m_isMove = true;

                        if (!m_isPatrolReverse)
                        {
                            ++m_currentPointNum;
                            // Patrol ping-pongs over path indices: with 4 points the order is
                            // 0,1,2,3,2,1,0,1. The turn at the far end jumps to Count-2 so the
                            // last point is not visited twice in a row.
                            if (m_currentPointNum >= m_pathPointList.Count)
                            {
                                m_isPatrolReverse = true;
                                m_currentPointNum = Mathf.Max(m_pathPointList.Count - 2, 0);
                            }
                        }
                        else
                        {
                            --m_currentPointNum;
                            if (m_currentPointNum <= 0)
                            {
                                m_isPatrolReverse = false;
                                m_currentPointNum = 0;
                            }
                        }
                        m_currentPointInfo = m_pathPointList[m_currentPointNum].GetComponent<PointInfo>();
                        WalkAim();
                        MoveToNextPoint(transform.position, m_pathPointList[m_currentPointNum].transform.position);
                    }
                }
            }
            else
            {
                // A sleeping enemy that does not patrol only logs an error.
                Debug.LogError("只会巡逻");
            }
        }
    }
    void FixedUpdate()
    {
        if (!m_health.IsDead)
        {
            if (m_excalmatoryMarkNum >= 0)
            {
                // Time.deltaTime returns the fixed step inside FixedUpdate, so the mark stays up
                // about 1.5 seconds of game time.
                m_timerExcalmatoryMark += Time.deltaTime;
                Vector3 excalmatoryMarkPos = m_mainCamera.WorldToScreenPoint(transform.position + new Vector3(0, 5.8f, 0));
                FightUIManager.instance.SetEnemyExcalmatory(true, m_excalmatoryMarkNum, excalmatoryMarkPos);
                if (m_timerExcalmatoryMark > 1.5f)
                {
                    m_timerExcalmatoryMark = 0;
                    FightUIManager.instance.SetEnemyExcalmatory(false, m_excalmatoryMarkNum, Vector3.one);
                    m_excalmatoryMarkNum = -1;
                }
            }

            if (m_pointerNum >= 0)
            {
                m_timerPointer += Time.deltaTime;
                if (m_pointerNum >= 0)
                {
                    // Distance to the target ignores height, because the enemy's y is replaced by
                    // the target's before measuring.
                    Vector3 pointerScreenPos = m_mainCamera.WorldToScreenPoint(m_pointerPos.position);
                    Vector3 shellPos = transform.position;
                    Vector3 targetPos = m_target.transform.position;
                    shellPos.y = targetPos.y;
                    float dis = Vector3.Distance(shellPos, targetPos);
                    FightUIManager.instance.SetEnemyPointer(m_pointerNum, pointerScreenPos, dis);
                }

                // The pointer is freed m_pointerUpdateTime seconds after Update last claimed or
                // refreshed it.
                if (m_timerPointer >= m_pointerUpdateTime)
                {
                    m_timerPointer = 0;

                    if (m_pointerNum >= 0)
                    {
                        FightUIManager.instance.SetEnemyPointer(false, m_pointerNum);
                        m_pointerNum = -1;
                    }
                }
            }
        }
        else
        {
            // On death, both UI slots are returned to the pool.
            if (m_excalmatoryMarkNum >= 0)
            {
                m_timerExcalmatoryMark = 0;
                FightUIManager.instance.SetEnemyExcalmatory(false, m_excalmatoryMarkNum, Vector3.one);
                m_excalmatoryMarkNum = -1;
            }
            if (m_pointerNum >= 0)
            {
                m_timerPointer = 0;
                FightUIManager.instance.SetEnemyPointer(false, m_pointerNum);
                m_pointerNum = -1;
            }
        }
    }
    void RandomAction()
    {
        if (Random.value < 0.5f)
        {
            m_nextActionType = ShellActionType.Stand_0;
        }
        else
        {
            m_nextActionType = ShellActionType.Shoot_1;
        }
    }
    /// <summary>
    /// Must be called before Start. t must carry an EnemyStartInfo and the p and x point children.
    /// </summary>
    public void SetInfo(Transform t)
    {
        m_enemyStart = t;
        m_enemyStartInfo = m_enemyStart.GetComponent<EnemyStartInfo>();
    }
    public Transform GetInfo()
    {
        return m_enemyStart;
    }

    /// <summary>
    /// Does nothing once the enemy is awake. It claims an exclamation mark, and a patrolling enemy
    /// drops its patrol and runs to x1 at full speed because m_isWake is set before
    /// MoveToNextPoint; this requires at least one stroll point.
    /// </summary>
    public void WakeUp()
    {
        if (m_isWake)
        {
            return;
        }

        m_excalmatoryMarkNum = FightUIManager.instance.GetAvaliableExcalmatoryMark();
        m_isWake = true;
        if (m_isPatrol)
        {
            m_isMove = true;
            m_isPathToStroll = true;
            m_timerMove = 0;
            m_currentPointNum = 0;
            m_currentPointInfo = m_strollPointList[m_currentPointNum].GetComponent<PointInfo>();
            MoveToNextPoint(transform.position, m_strollPointList[m_currentPointNum].position);
            RunAim();
        }
    }
    /// <summary>
    /// Collects p1, p2 and so on, then x1, x2 and so on, stopping at the first missing index, so
    /// children p1 and p3 give a path of just p1. At least p1 must exist for the final lookup.
    /// </summary>
    void InitPoint()
    {
        m_timerWait = 0;
        m_currentPointNum = 0;
        m_isMove = false;
        m_timerMove = 0;
        m_isPathToStroll = false;

        m_pathPointList.Clear();
        m_strollPointList.Clear();

        int num = 0;
        Transform t = m_enemyStart.FindChild("p" + (num + 1));
        while (t != null)
        {
            m_pathPointList.Add(t);
            ++num;
            t = m_enemyStart.FindChild("p" + (num + 1));
        }
        num = 0;
        t = m_enemyStart.FindChild("x" + (num + 1));
        while (t != null)
        {
            m_strollPointList.Add(t);
            ++num;
            t = m_enemyStart.FindChild("x" + (num + 1));
        }

        m_currentPointInfo = m_pathPointList[m_currentPointNum].GetComponent<PointInfo>();
    }

    /// <summary>
    /// Makes every child rigidbody kinematic and every child collider a trigger, so the ragdoll
    /// stays inert while the enemy is alive.
    /// </summary>
    void EndRagdoll()
    {
        Transform[] trs = GetComponentsInChildren<Transform>();
        foreach (Transform tr in trs)
        {
            if (tr.rigidbody)
            {
                tr.rigidbody.isKinematic = true;
            }
            if (tr.collider)
            {
                tr.collider.isTrigger = true;
            }
        }
    }
    /// <summary>
    /// Leg duration is distance over speed: 12 units at speed 4 takes 3 s, or 9 s while asleep,
    /// since patrol legs are three times slower.
    /// </summary>
    void MoveToNextPoint(Vector3 startPos, Vector3 endPos)
    {
        m_startPos = startPos;
        m_endPos = endPos;

        m_moveTime = Vector3.Distance(startPos, endPos) / m_moveSpeed;
        if (!m_isWake)
        {
            m_moveTime *= 3;
        }
    }
    /// <summary>
    /// Animator state values used here: 0 stand, 1 shoot, 2 run, 3 walk, and 4 or 5 death.
    /// </summary>
    void StandAim()
    {
        m_anim.SetInteger(m_hash.m_state, 0);
    }
    void ShootAim()
    {
        transform.LookAt(new Vector3(m_target.transform.position.x, transform.position.y, m_target.transform.position.z));
        m_anim.SetInteger(m_hash.m_state, 1);
    }
    void RunAim()
    {
        m_anim.SetInteger(m_hash.m_state, 2);
    }
    void WalkAim()
    {
        m_anim.SetInteger(m_hash.m_state, 3);
    }
    /// <summary>
    /// Picks one of two death animations at random; EnemyShellHealth calls this on the killing
    /// blow.
    /// </summary>
    public void DeathAim()
    {
        if (Random.value < 0.5f)
        {
            m_anim.SetInteger(m_hash.m_state, 4);
        }
        else
        {
            m_anim.SetInteger(m_hash.m_state, 5);
        }
    }
}
