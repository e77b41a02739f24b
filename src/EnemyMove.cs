/*
 * Drives one enemy: it may drop in from above, walks a chain of child path points named p1, p2 and
 * so on, then roams stroll points named x1, x2 and so on, and between moves it cycles timed
 * actions such as aiming, shooting, taunting and throwing bombs. Update picks one branch each
 * frame from a stack of flags: jump, death, grounded, awake, dizzy, scripted destination, moving
 * and locked. Walking is a linear Lerp from m_startPos to m_endPos over m_moveTime, advanced by
 * m_timerMove and set up by SetDestination or SetDestinationToNextMission. Landing, hurt and bomb
 * coroutines hold m_isLock, so Update skips moving and acting until they end. FixedUpdate
 * positions UI exclamation marks and pointers borrowed from FightUIManager, and hands them back
 * when their timers run out or the enemy dies.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class EnemyMove : MonoBehaviour {
    private EnemyStartInfo m_enemyStartInfo; // 敌人基本信息
    private Camera m_mainCamera;
    private Animator m_anim; // 动画
    private AnimatorHashID m_hash; // 动画脚本
    private Transform m_enemyStart; // 敌人初始点
    private List<Transform> m_pathPointList = new List<Transform>(); // 存放路径点
    private List<Transform> m_strollPointList = new List<Transform>(); // 存放后期巡逻路径点
    private int m_currentPointNum; // 目标点序号
    private PointInfo m_currentPointInfo; // 当前点信息
    private float m_timerWait; // 等待计时器
    private bool m_isMove; // 是否是移动
    private bool m_isLock; // 是否是锁定状态
    private float m_timerMove; // 移动时间计时器 为了时间插值运算
    private bool m_isPathToStroll; // 是否已经过了最后一个路径点
    private float m_moveTime; // 移动时间
    public float m_moveSpeed; // 移动速度
    public Transform m_pointerPos; // 指针位置
    /// <summary>
    /// Index of the FightUIManager pointer slot this enemy holds; -1 means it holds none.
    /// </summary>
    private int m_pointerNum = -1;
    private float m_timerPointer; // 指针计时器
    public float m_pointerUpdateTime; // 指针刷新时间
    private bool m_isReachGround = true; // 是否已经落地
    private Transform[] m_bones; // 存放敌人身体的各部分 方便控制 
    private GameObject m_targetFollow; // 目标 一般默认为主摄像机
    public GameObject m_bombPrefab;
    /// <summary>
    /// Seconds since the last bomb attempt; BombTimer only advances it while the enemy stands idle
    /// and unlocked.
    /// </summary>
    private float m_timerBomb;
    public float m_timeToFireInTheHole; // 攻击倒计时
    public Transform m_bombPos; // 炸弹位置
	//------------------------------------------------//
	private float m_timerAction; // 行为计时器
    private float m_currentActionTime; // 当前行为持续时间
    private bool m_isSetDestination; // 是否有其他的行动设定 比如初期第一个出场，得先飞到地面 这中间需要三
    private bool m_isTarget;
    private bool m_isJump;
    private float m_timerJump;
    public float m_jumpTime = .5f;
    // 时间之前不能做出反应
    private int m_num; // 这是第几个敌人 为了寻找下一个关卡的点 做出移动
    /// <summary>
    /// Ends of the current Lerp; SetDestination, SetDestinationToNextMission and the jump in Start
    /// each overwrite them.
    /// </summary>
    private Vector3 m_startPos;
    private Vector3 m_endPos;
    private bool m_isTalk;
    private bool m_isPatrol;
    private bool m_isPatrolReverse;
    private float m_timerTalk;
    private float m_currentTalkTime;
    /// <summary>
    /// True by default; Start clears it for talking or patrolling enemies, which then stay in their
    /// idle loops until WakeUp.
    /// </summary>
    private bool m_isWake = true;
    private float m_timerExcalmatoryMark;
    /// <summary>
    /// Index of the FightUIManager exclamation mark slot in use; -1 means none.
    /// </summary>
    private int m_excalmatoryMarkNum = -1;
    private bool m_isDizzy;
    private float m_timerDizzy;
    public float m_timeDizzy = 4f;  // 眩晕时间
    public bool m_isneedIntroduce;
    /// <summary>
    /// Ensures the constant-count unlimited scene spawns the next enemy at most once from Start.
    /// </summary>
    private bool m_isFirstGnerateOther = true;

    // Use this for initialization
    void Start () {
        // m_hash, m_anim, m_health and m_shoot are all used by the calls below, so they must be
        // fetched first.
        m_hash = GameObject.FindGameObjectWithTag("GameController").GetComponent<AnimatorHashID>();
        m_anim = GetComponent<Animator>();
        m_health = GetComponent<EnemyHealth>();
        m_shoot = GetComponent<EnemyShoot>();
        m_mainCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
        m_nextActionType = ActionType.Aim;
        m_targetFollow = GameObject.FindWithTag("MainCamera"); // 只能先这样默认为主摄像机
        if (m_targetFollow == null)
            Debug.LogError("Can't find Main Camera");
        // InitPoint reads m_enemyStart, so SetInfo must already have run before Start for this
        // line to work.
        InitPoint();
        m_isJump = m_enemyStartInfo.m_isJump;
        m_isTalk = m_enemyStartInfo.m_isTalk;
        m_isPatrol = m_enemyStartInfo.m_isPatrol;
        if (m_isJump == false)
            m_isReachGround = true;
        else
        {
            m_isReachGround = false;
            // A jumping enemy starts 20 units above its spawn, and Update lerps it down onto the
            // first path point over m_jumpTime.
            transform.position += new Vector3(0f, 20f, 0f);
            m_startPos = transform.position;
            m_anim.SetInteger(m_hash.m_state, 21);  // 落地动画 下不来飞在天上 所以设定高点 设定落地动画状态
        }
        // Caches the body parts and makes them kinematic triggers, so the animator drives the body
        // until StartRagdoll.
        EndRagdoll();
        // In a constant-count unlimited scene the next enemy is spawned once with no delay;
        // otherwise it is spawned after m_timeToCreateNext. In both cases only when the next enemy
        // is not meant to appear on this one's death.
        if (SceneManager.instance.m_isUnlimitedScene && SceneManager.instance.m_isUnlimitedSceneNumConstant)
        {
            if (m_isFirstGnerateOther == true)
            {
                m_isFirstGnerateOther = false;
                if(m_enemyStartInfo.m_isDeathToCreateNext == false)
                    StartCoroutine(SceneManager.instance.GenerateEnemy(0, m_enemyStartInfo.m_next));
            }
        }
        else if (m_enemyStartInfo.m_isDeathToCreateNext == false)
            StartCoroutine(SceneManager.instance.GenerateEnemy(m_enemyStartInfo.m_timeToCreateNext, m_enemyStartInfo.m_next));
        // The spawn name is split at 'y' and the tail parsed as a number, e.g. "Enemy3" gives
        // ["Enem", "3"] and m_num 3, which RefreshPosandRunToNextMission later uses to find
        // "Enemy3" under the next mission.
        string[] s = m_enemyStart.name.Split('y');
        m_num = int.Parse(s[1]);
        m_isTarget = m_enemyStartInfo.m_isTarget;
        if (m_moveSpeed <= 0)
            print(gameObject + "移动速度出错");
        if (m_isTalk == true)
        {
            m_isWake = false;
            RandomTalk();
        }
        if (m_isPatrol == true)
        {
            m_isWake = false;
            StandByAnim();
        }
        // With only one path point the enemy never reaches the end of its path in WaitManager, so
        // the intro is started here instead, and at most once because the visit flag at index 0 is
        // then set.
        if (m_pathPointList.Count == 1 && PlayerState.self.GetIsVisitSolider(0) == false && m_isneedIntroduce == true)
        {
            EnemyIntroduce.instance.StartIntroduce(gameObject);
            PlayerState.self.SetVisitSolider(0);
        }
	}
	
	// Update is called once per frame
	void Update () {
        // Runs before the death check, so the landing Lerp finishes even if the enemy is killed
        // mid-air.
        if (m_isJump == true)
        {
            m_timerJump += Time.deltaTime;
            transform.position = Vector3.Lerp(m_startPos, m_pathPointList[0].transform.position, m_timerJump / m_jumpTime);
            if (m_timerJump >= m_jumpTime)
            {
                m_isJump = false;
                m_timerJump = 0f;
                // ReachGround keeps m_isReachGround false for a further 1.3 s, so behaviour starts
                // only after the landing animation.
                StartCoroutine(ReachGround());
            }
        }
        // Once dead, no movement, action or patrol branch runs.
        if (m_health.IsDead == true)
            return;
        if (m_isReachGround == true)
        {
            if (m_isWake == true)
            {
                if (m_isDizzy == false)
                {
                    // A scripted move to the next mission (m_isSetDestination) overrides the
                    // normal walk, wait and action cycle until it arrives.
                    if (m_isSetDestination == false)
                    {
                        if (m_isMove == true && m_isLock == false)
                            Move();
                        else if (m_isLock == false)
                        {
                            // WaitManager can set m_isMove, so the action check below runs again
                            // on m_isMove in the same frame.
                            WaitManager();
                            BombTimer();
                            if (m_isMove == false && m_isLock == false && m_isWake == true)
                                ActionManager();
                        }


                    }
                    else
                    {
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
                else
                {
                    m_timerDizzy += Time.deltaTime;
                    // After m_timeDizzy seconds (4 by default) the enemy recovers, and goes back
                    // to its run animation if it was walking when stunned.
                    if (m_timerDizzy >= m_timeDizzy)
                    {
                        m_timerDizzy = 0;
                        m_isDizzy = false;
                        if (m_isMove == true)
                            RunRandom();
                    }
                }
            }
            else
            {
                if (m_isTalk == true)
                {
                    m_timerTalk += Time.deltaTime;
                    if (m_timerTalk >= m_currentTalkTime)
                    {
                        m_timerTalk = 0;
                        RandomTalk();
                    }
                }
                else if (m_isPatrol == true)
                {
                    // Patrol ping-pongs along the path points, so it needs at least two of them.
                    if (m_pathPointList.Count < 2)
                        Debug.LogError("只有一个p点，无法完成巡逻");
                    if (m_isMove == true)
                    {
                        m_timerMove += Time.deltaTime;
                        transform.position = Vector3.Lerp(m_startPos, m_endPos, m_timerMove / m_moveTime);
                        transform.LookAt(new Vector3(m_endPos.x, transform.position.y, m_endPos.z));
                        if (m_timerMove >= m_moveTime)
                        {
                            m_isMove = false;
                            m_timerMove = 0;
                            // On arrival it idles (state 0) if the point asks for a wait;
                            // otherwise it keeps the walk animation (state 3).
                            if (m_currentPointInfo.m_waitTime > 0)
                                m_anim.SetInteger(m_hash.m_state, 0);
                            else
                                m_anim.SetInteger(m_hash.m_state, 3);
                        }
                    }
                    else
                    {
                        m_timerWait += Time.deltaTime;
                        if (m_timerWait >= m_currentPointInfo.m_waitTime)
                        {
                            m_timerWait = 0;
                            m_isMove = true;
                            if (m_isPatrolReverse == false)
                            {
                                
                                m_currentPointNum++;
                                // Ping-pong turn: with 4 points (0 to 3), passing index 3 gives 4,
                                // which turns back to index 2; walking back, reaching 0 turns
                                // forward again.
                                if (m_currentPointNum >= m_pathPointList.Count)
                                {
                                    m_isPatrolReverse = true;
                                    m_currentPointNum = Mathf.Max(m_pathPointList.Count - 2, 0);
                                    
                                }
                            }
                            else
                            {
                                m_currentPointNum--;
                                if (m_currentPointNum <= 0)
                                {
                                    m_isPatrolReverse = false;
                                    m_currentPointNum = 0;
                                }
                            }
                            m_currentPointInfo = m_pathPointList[m_currentPointNum].GetComponent<PointInfo>();
                            WalkAnim();
                            // Start is the current position, not the last point, so a partial move
                            // still lerps smoothly; while asleep SetDestination makes this walk
                            // four times slower.
                            SetDestination(transform.position, m_pathPointList[m_currentPointNum].position);
                        }
                    }
                }
            }
        }
    }

    void FixedUpdate()
    {
        // While alive, each UI element stays on screen until its own timer expires; on death both
        // are released at once.
        if (m_health.IsDead == false)
        {
            if (m_excalmatoryMarkNum >= 0)
            {
                m_timerExcalmatoryMark += Time.deltaTime;
                if (m_excalmatoryMarkNum >= 0)
                {
                    // The exclamation mark is drawn 5.8 units above the enemy and shown for 1.5 s
                    // after WakeUp claims it.
                    Vector3 screenPos = m_mainCamera.WorldToScreenPoint(transform.position + new Vector3(0, 5.8f, 0));
                    FightUIManager.instance.SetEnemyExcalmatory(true, m_excalmatoryMarkNum, screenPos);
                }
                if (m_timerExcalmatoryMark >= 1.5f)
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
                    Vector3 screenPos = m_targetFollow.GetComponent<Camera>().WorldToScreenPoint(m_pointerPos.position);
                    Vector3 selfPos = transform.position;
                    Vector3 targetPos = m_targetFollow.transform.position;
                    // Setting both heights equal makes the pointer distance purely horizontal.
                    selfPos.y = targetPos.y;
                    float dis = Vector3.Distance(selfPos, targetPos);
                    FightUIManager.instance.SetEnemyPointer(m_pointerNum, screenPos, dis);
                }
                // ActionManager zeroes m_timerPointer every frame in the last second before a
                // shot, so the pointer only expires m_pointerUpdateTime after those refreshes
                // stop.
                if (m_timerPointer >= m_pointerUpdateTime)
                {
                    m_timerPointer = 0;
                    FightUIManager.instance.SetEnemyPointer(false, m_pointerNum);
                    m_pointerNum = -1;
                }
            }
        }
        else
        {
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

    /// <summary>
    /// Advances the normal walk and, on arrival, chooses what to do at the reached point.
    /// </summary>
    void Move()
    {
        m_timerMove += Time.deltaTime;

        transform.position = Vector3.Lerp(m_startPos, m_endPos, m_timerMove / m_moveTime);
        transform.LookAt(new Vector3(m_endPos.x, transform.position.y, m_endPos.z));
        if (m_timerMove >= m_moveTime)
        {
            m_timerMove = 0;
            m_isMove = false;
            // Self-destruction is triggered on arrival, before the wait or action below is set up.
            if (m_currentPointInfo.m_isSelfDestruction == true)
                m_health.SelfDestruction();
            // A point with no wait keeps the run animation; WaitManager then reaches its zero wait
            // on the next frame and picks the next point.
            if (m_currentPointInfo.m_waitTime <= 0)
            {
                RunRandom();
            }
            else
            {
                // The next action starts at once on arrival instead of waiting for ActionManager's
                // timer, which otherwise still holds its old value.
                if (m_nextActionType == ActionType.Aim)
                {
                    // Aim lasts 3 s here; in ActionManager Aim keeps the previous
                    // m_currentActionTime.
                    m_currentActionTime = 3;
                    Aim();
                }
                else if (m_nextActionType == ActionType.Shoot)
                {
                    ShootAnim();
                    RandomAction();
                }
                else if (m_nextActionType == ActionType.Wait)
                {
                    m_currentActionTime = 2f;
                    StandByAnim();
                }
                else if (m_nextActionType == ActionType.Provoke)
                {
                    ProvokeAnim();
                }
            }
        }
    }

    /// <summary>
    /// Counts down the wait at the current point, then picks the next target: first through the
    /// path points in order, then among the stroll points.
    /// </summary>
    void WaitManager()
    {
        m_timerWait += Time.deltaTime;
        if (m_timerWait >= m_currentPointInfo.m_waitTime)
        {
            m_timerWait = 0;
            m_isMove = true;

            if (!m_isPathToStroll) // 是否还在路径点 还是已经到了巡逻点
            {
                m_currentPointNum++;
                // Path finished: the walk switches to stroll points, which needs at least one x
                // child, as index 0 is read.
                if (m_currentPointNum >= m_pathPointList.Count) // 开始走到巡逻点
                {
                    if (PlayerState.self.GetIsVisitSolider(0) == false && m_isneedIntroduce == true)
                    {
                        EnemyIntroduce.instance.StartIntroduce(gameObject);
                        PlayerState.self.SetVisitSolider(0);
                    }
                    m_isPathToStroll = true;
                    m_currentPointNum = 0;
                    m_currentPointInfo = m_strollPointList[0].GetComponent<PointInfo>();
                    RunRandom();
                    SetDestination(transform.position, m_strollPointList[0].position);
                }
                else
                {
                    RunRandom();
                    m_currentPointInfo = m_pathPointList[m_currentPointNum].GetComponent<PointInfo>();
                    SetDestination(transform.position, m_pathPointList[m_currentPointNum].position);
                }
            }
            else // 巡逻
            {
                if (m_strollPointList.Count > 1)
                {
                    // Steps 1 to Count-1 ahead with wrap-around, so the same stroll point is never
                    // picked twice in a row; e.g. 3 points from index 0 go to 1 or 2.
                    m_currentPointNum = (m_currentPointNum + UnityEngine.Random.Range(1, m_strollPointList.Count)) % m_strollPointList.Count;
                    m_currentPointInfo = m_strollPointList[m_currentPointNum].GetComponent<PointInfo>();
                    RunRandom();
                    SetDestination(transform.position, m_strollPointList[m_currentPointNum].position);
                }
                else
                    m_isMove = false;
            }
        }
    }

    void ActionManager()
    {
        m_timerAction += Time.deltaTime;
        if (m_nextActionType == ActionType.Shoot)
        {
            // During the last second before a shot a UI pointer is claimed and its timer kept at
            // zero, warning the player of incoming fire.
            if ((m_currentActionTime - m_timerAction) < 1f)
            {
                m_timerPointer = 0;
                if(m_pointerNum < 0)
                    m_pointerNum = FightUIManager.instance.GetAvaliableEnemyPointer() ;
            }
        }

        // m_timerAction set to Infinity by the hurt and bomb coroutines makes this fire on the
        // next frame.
        if (m_timerAction >= m_currentActionTime && !m_isLock)
        {
            m_timerAction = 0;
            if (m_nextActionType == ActionType.Aim)
            {
                Aim();
            }
            else if (m_nextActionType == ActionType.Shoot)
            {
                ShootAnim();
                RandomAction();
            }
            else if (m_nextActionType == ActionType.Wait)
            {
                m_currentActionTime = 2f;
                StandByAnim();
            }
            else if (m_nextActionType == ActionType.Provoke)
            {
                ProvokeAnim();
            }
        }
    }

    /// <summary>
    /// Claims a pointer slot only if none is held, so repeated calls do not take more slots.
    /// </summary>
    public void StartPointer()
    {
        if (m_pointerNum < 0)
            m_pointerNum = FightUIManager.instance.GetAvaliableEnemyPointer();
    }

    /// <summary>
    /// Wakes a sleeping talker or patroller; calling it again does nothing.
    /// </summary>
    public void WakeUp()
    {
        if (m_isWake == true)
            return;
        m_excalmatoryMarkNum = FightUIManager.instance.GetAvaliableExcalmatoryMark();
       
        // Set before SetDestination below, so the first move is not slowed fourfold.
        m_isWake = true;
        if (m_isPatrol == true)
        {
            m_isMove = true;
            m_timerMove = 0;
            m_timerWait = 0;
            m_currentPointNum = 0;
            // A woken patroller skips its path and heads straight for stroll point x1, which must
            // exist.
            m_currentPointInfo = m_strollPointList[m_currentPointNum].GetComponent<PointInfo>();
            SetDestination(transform.position, m_strollPointList[m_currentPointNum].position);
            RunRandom();
            m_isPathToStroll = true;
        }
    }

    /// <summary>
    /// Stuns the enemy: Update then only counts m_timerDizzy, and the hurt coroutines return to
    /// state 26 while dizzy.
    /// </summary>
    public void Dizzy()
    {
        WakeUp();
        m_health.Dizzy();
        m_isDizzy = true;
        m_timerDizzy = 0;
        m_shoot.IsShoot = false;
        m_shoot.IsAnim = false;
        m_anim.SetInteger(m_hash.m_state, 26);
    }

    void ProvokeAnim()
    {
        m_shoot.IsShoot = false;
        m_shoot.IsAnim = true;
        // The taunt lasts 1.6 s before the next action.
        m_currentActionTime = 1.6f;
        m_anim.SetInteger(m_hash.m_state, 19);
        RandomAction();
    }

    void WalkAnim()
    {
        m_shoot.IsAnim = false;
        m_shoot.IsShoot = false;
        m_anim.SetInteger(m_hash.m_state, 3);
    }

    /// <summary>
    /// Locks the enemy for the 1.3 s landing animation; Update waits on m_isReachGround until this
    /// ends.
    /// </summary>
    IEnumerator ReachGround()
    {
        m_isLock = true;
        m_shoot.IsShoot = false;
        m_anim.SetInteger(m_hash.m_state, 22);
        yield return new WaitForSeconds(1.3f);
        m_isReachGround = true;
        m_isLock = false;
    }

    void FireInTheHole()
    {
        // Half of the attempts do nothing, and none run while another locked animation is playing.
        if (UnityEngine.Random.value <= .5f || m_isLock == true)
            return;
        m_isLock = true;
        m_shoot.IsShoot = false;
        StartCoroutine(FireInTheHoleAnim());
    }

    IEnumerator FireInTheHoleAnim()
    {
        m_shoot.IsShoot = false;
        m_anim.SetInteger(m_hash.m_state, 15);
        // The bomb is spawned 0.4 s into the throw animation, then the lock is held 0.5 s more.
        yield return new WaitForSeconds(.4f);

        GameObject bomb = Instantiate(m_bombPrefab, m_bombPos.position, transform.rotation) as GameObject;
        // Aims 1.5 units ahead of the target and 1.5 units below it; the integer Random.Range
        // overloads add an x offset from -2 to 1 and a y offset of -1 or 0.
        bomb.GetComponent<Bomb>().m_endPos = m_targetFollow.transform.position + m_targetFollow.transform.forward * 1.5f + new Vector3(UnityEngine.Random.Range(-2, 2), UnityEngine.Random.Range(-1, 1), 0) + new Vector3(0f, -1.5f, 0f);
        bomb.GetComponent<Bomb>().FireInTheHole();

        yield return new WaitForSeconds(.5f);

        m_isLock = false;

        if (m_isMove == true)
            RunRandom();
        else
            m_timerAction = Mathf.Infinity;

    }

    void RunRandom()
    {
        m_shoot.IsAnim = false;
        m_shoot.IsShoot = false;
        // Picks run state 1 with 60% chance, otherwise run state 14.
        if (UnityEngine.Random.value < .6f)
            m_anim.SetInteger(m_hash.m_state, 1);
        else
            m_anim.SetInteger(m_hash.m_state, 14);
    }

    /// <summary>
    /// Sets the lock before the coroutine starts, so calls made in the same frame already see the
    /// enemy as locked.
    /// </summary>
    public void HurtLarge()
    {
        m_isLock = true;
        m_shoot.IsAnim = false;
        m_shoot.IsShoot = false;
        StartCoroutine(HurtLargeAnim());
    }

    IEnumerator HurtLargeAnim()
    {
        m_isLock = true;
        m_shoot.IsAnim = false;
        m_shoot.IsShoot = false;
        m_anim.SetInteger(m_hash.m_state, 16);
        yield return new WaitForSeconds(1f);
        m_isLock = false;

        // After a hurt animation: back to the stun pose if dizzy, running if mid-walk, or an
        // immediate next action if standing.
        if (m_isDizzy == true)
        {
            m_anim.SetInteger(m_hash.m_state, 26);
        }
        else if (m_isMove == true)
            RunRandom();
        else
            m_timerAction = Mathf.Infinity;
    }

    IEnumerator HurtMiddleAnim()
    {
        m_isLock = true;
        m_shoot.IsAnim = false;
        m_shoot.IsShoot = false;
        m_anim.SetInteger(m_hash.m_state, 17);
        yield return new WaitForSeconds(.7f);
        m_isLock = false;

        if (m_isDizzy == true)
        {
            m_anim.SetInteger(m_hash.m_state, 26);
        }
        else if (m_isMove == true)
            RunRandom();
        else
            m_timerAction = Mathf.Infinity;
    }

    IEnumerator HurtLittleAnim()
    {
        m_isLock = true;
        m_shoot.IsAnim = false;
        m_shoot.IsShoot = false;
        m_anim.SetInteger(m_hash.m_state, 18);
        yield return new WaitForSeconds(.5f);
        m_shoot.IsShoot = false;
        m_isLock = false;

        if (m_isDizzy == true)
        {
            m_anim.SetInteger(m_hash.m_state, 26);
        }
        else if (m_isMove == true)
            RunRandom();
        else
            m_timerAction = Mathf.Infinity;
    }

    public void HurtRandomAnim()
    {
        // A stunned or locked enemy shows no hurt reaction, so hurt animations never stack.
        if (m_isDizzy == true || m_isLock == true)
            return;
        float value = UnityEngine.Random.value;
        m_shoot.IsAnim = false;
        m_shoot.IsShoot = false;
        // Roughly a third each: up to 0.33 little, below 0.66 middle, otherwise large.
        if (value <= .33f)
        {
            StartCoroutine(HurtLittleAnim());
        }
        else if (value >= .33f && value < .66f)
        {
            StartCoroutine(HurtMiddleAnim());
        }
        else
        {
            StartCoroutine(HurtLargeAnim());
        }
            
    }

    /// <summary>
    /// Picks the next action: Shoot 40%, Aim 0.6 × 0.8 = 48%, Provoke 12%; Wait is never chosen
    /// here.
    /// </summary>
    void RandomAction()
    {
        if (UnityEngine.Random.value < 0.4f)
            m_nextActionType = ActionType.Shoot;
        else
        {
            float random = UnityEngine.Random.value;
            if (random < 0.8f)
                m_nextActionType = ActionType.Aim;
            else
                m_nextActionType = ActionType.Provoke;
        }
    }

    void RandomTalk()
    {
        float random = UnityEngine.Random.value;
        if (random <= .5f)
        {
            // The integer overload of Random.Range excludes its maximum, so this idle lasts 1 s.
            m_currentTalkTime = UnityEngine.Random.Range(1, 2);
            m_anim.SetInteger(m_hash.m_state, 0);
        }
        else
        {
            random = UnityEngine.Random.value;
            // The three talk clips last 2.16, 1.96 and 3.23 s; values of exactly 0 or 0.33 fall to
            // the last branch.
            if (random > 0 && random < .33f)
            {
                m_currentTalkTime = 2.16f;
                m_anim.SetInteger(m_hash.m_state, 23);
            }
            else if (random > .33f && random < .66f)
            {
                m_currentTalkTime = 1.96f;
                m_anim.SetInteger(m_hash.m_state, 24);
            }
            else
            {
                m_currentTalkTime = 3.23f;
                m_anim.SetInteger(m_hash.m_state, 25);
            }
        }
    }

    void ShootAnim()
    {
        if (!m_isLock)
        {
            // The shooting state lasts 6 s before ActionManager picks the next action.
            m_currentActionTime = 6f;
            if (UnityEngine.Random.value < .5f)
                m_anim.SetInteger(m_hash.m_state, 2);
            else
                m_anim.SetInteger(m_hash.m_state, 20);
        }
    }
    
    /// <summary>
    /// Lets EnemyShoot fire unless a locked animation is playing.
    /// </summary>
    void Shoot()
    {
        if (m_isLock == true)
            return;
        m_shoot.IsShoot = true;
        m_shoot.IsAnim = false;
    }

    void Aim()
    {
        m_shoot.IsShoot = false;
        m_shoot.IsAnim = true;
        m_anim.SetInteger(m_hash.m_state, 4);
        RandomAction();
    }

    void StandByAnim()
    {
        m_shoot.IsShoot = false;
        m_shoot.IsAnim = true;
        m_anim.SetInteger(m_hash.m_state, 0);
        RandomAction();
    }

    // 更新下一个任务目标 通过关键字来走到下一个寻找任务所要到达的点 从这个敌人经过的路途点来。
    public void RefreshPosandRunToNextMission(int missionID)
    {
        // e.g. missionID 2 and m_num 3 look up "Scene/Mission2/Enemy3".
        GameObject mission = GameObject.Find("Scene/Mission" + missionID + "/Enemy" + m_num);
        if (!mission)
        {
            Debug.LogError("没有Mission" + missionID + "/Enemy" + m_num);
            return;
        }
        Transform t = mission.transform;
        m_enemyStartInfo = t.GetComponent<EnemyStartInfo>();
        Transform p1 = t.FindChild("p1");
        // Sets m_isSetDestination, so Update walks to the new p1 before resuming the normal cycle;
        // InitPoint below leaves these Lerp ends alone.
        SetDestinationToNextMission(transform.position, p1.position);
        // SetInfo must come before InitPoint, which rebuilds the point lists from the new
        // m_enemyStart.
        SetInfo(t);
        RunRandom();
        InitPoint();
        if (m_enemyStartInfo.m_next)
        {
            StartCoroutine(SceneManager.instance.GenerateEnemy(m_enemyStartInfo.m_timeToCreateNext, m_enemyStartInfo.m_next));
        }
    }

    public void SetInfo(Transform t)
    {
        m_enemyStart = t;
        m_enemyStartInfo = m_enemyStart.GetComponent<EnemyStartInfo>();
    }

    public Transform GetInfo()
    {
        return m_enemyStart;
    }

    // 辅助函数实现 
    void SetDestination(Vector3 start, Vector3 end)
    {
        // Duration is distance over speed, e.g. 10 units at speed 5 takes 2 s, or 8 s while still
        // asleep.
        m_startPos = start;
        m_endPos = end;
        m_moveTime = Vector3.Distance(m_startPos, m_endPos) / m_moveSpeed;
        if (m_isWake == false)
            m_moveTime *= 4f;
    }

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
        // Collects children p1, p2 and so on until the first missing name, so a gap ends the list;
        // p1 must exist for the read at the end.
        Transform p = m_enemyStart.FindChild("p" + (num + 1));
        while (p != null)
        {
            m_pathPointList.Add(p);
            num++;
            p = m_enemyStart.FindChild("p" + (num + 1));
        }
        num = 0;
        Transform s = m_enemyStart.FindChild("x" + (num + 1));

        while (s != null)
        {
            m_strollPointList.Add(s);
            num++;
            s = m_enemyStart.FindChild("x" + (num + 1));
        }
        m_currentPointInfo = m_pathPointList[m_currentPointNum].GetComponent<PointInfo>();
    }

    void SetDestinationToNextMission(Vector3 startPos, Vector3 end)
    {
        m_startPos = startPos;
        m_endPos = end;
        m_timerMove = 0;
        // Scripted moves ignore the asleep slowdown that SetDestination applies.
        m_moveTime = Vector3.Distance(startPos, m_endPos) / m_moveSpeed;
        m_isSetDestination = true;
    }

    public void EndRagdoll()
    {
        // Caches every child transform; StartRagdoll reuses this list, so this must run first, as
        // Start does.
        m_bones = GetComponentsInChildren<Transform>();
        foreach (Transform t in m_bones)
        {
            if (t.rigidbody)
            {
                t.rigidbody.isKinematic = true;
            }
            if (t.collider)
            {
                t.collider.isTrigger = true;
            }
        }
    }

    public void StartRagdoll()
    {
        // The animator is turned off so physics alone moves the now non-kinematic, solid bones.
        m_anim.enabled = false;
        foreach (Transform t in m_bones)
        {
            if (t.rigidbody)
            {
                t.rigidbody.isKinematic = false;
            }
            if (t.collider)
            {
                t.collider.isTrigger = false;
            }
        }
    }

    public void DeathAnim()
    {
        // The integer Random.Range returns 0, 1 or 2, one for each of the three death states.
        int random = UnityEngine.Random.Range(0, 3);
        if (random == 0)
            m_anim.SetInteger(m_hash.m_state, 11);
        else if (random == 1)
            m_anim.SetInteger(m_hash.m_state, 12);
        else
            m_anim.SetInteger(m_hash.m_state, 13);
    }

    void BombTimer()
    {
        m_timerBomb += Time.deltaTime;
        // The timer resets even when FireInTheHole's coin flip skips the throw, so the next try
        // comes a full interval later.
        if (m_isMove == false && m_timerBomb >= m_timeToFireInTheHole && m_isLock == false)
        {
            m_timerBomb = 0;
            FireInTheHole();
        }
    }

    EnemyShoot m_shoot;
    EnemyHealth m_health;
    private ActionType m_nextActionType;

    public EnemyStartInfo EnemyStartInfo { get { return m_enemyStartInfo; } } // 敌人基本信息
    /// <summary>
    /// Writable from outside, so other code can shorten or extend the current wait at a point.
    /// </summary>
    public float TimerWait { set { m_timerWait = value; } get { return m_timerWait; } }
    public bool IsMove { get { return m_isMove; } }
    public int PointerNum { get { return m_pointerNum; } set { m_pointerNum = value; } }
    public GameObject Target { get { return m_targetFollow; } }
    public bool IsTarget { get { return m_isTarget; } }
}
