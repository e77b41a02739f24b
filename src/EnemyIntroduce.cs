/*
 * Runs a short camera fly-in that introduces an enemy while gameplay is paused. StartIntroduce
 * freezes Time.timeScale, picks one of six descriptions and camera offsets from the enemy's tag,
 * moves this object's camera to the player camera's pose and enables it. Update then eases the
 * camera toward a point offset from the enemy and types the description one character at a time
 * through FightUIManager. It holds the finished text for m_timeShowText, then eases back to the
 * player camera; within 0.5 units it restores timeScale to 1 and disables the camera. Start must
 * run first, since it fills the text and offset tables and finds the player camera.
 */
using UnityEngine;

public class EnemyIntroduce : MonoBehaviour {

    //首先要知道是否忽略了TimeScale，然后才能加速对龙的展示
    public bool m_isIgnorTimeScale = true;

    /// <summary>
    /// Seconds between revealing successive characters of the description.
    /// </summary>
    public float m_timeBetweenTwoChar = 0.2f;

    //每两句话之间的间隔
    public float m_timeShowText = 0.8f;

    GameObject m_player;
    GameObject m_target;

    Vector3 m_endPos;
    Quaternion m_endRotation;

    bool m_isStartIntroduce = false;

    float m_lastInterval;

    bool m_isShowText = false;

    float m_timer = 0;

    int m_currentCharNum = 0;
    string m_tempString;

    /// <summary>
    /// Set once every character has been revealed; from then on m_timer measures the hold before
    /// flying back.
    /// </summary>
    bool m_isTextOver = false;

    public static EnemyIntroduce instance;

    //是否正在接近目标；
    bool m_isApproachEnemy = true;

    //黑匪，光头，防暴，斧头，八爪鱼，终结者；
    string m_text;
    /// <summary>
    /// Index into m_textArr and m_offsetArr, 0 to 5, chosen by tag in StartIntroduce.
    /// </summary>
    int m_currentEnemyType;

    string[] m_textArr;
    /// <summary>
    /// Per-type camera offset in the enemy's local axes: x along its right, y along its up, z along
    /// its forward.
    /// </summary>
    Vector3[] m_offsetArr;

    void Start()
    {
        instance = this;
        m_player = GameObject.FindGameObjectWithTag("MainCamera");
        // The introduction camera stays off until StartIntroduce enables it.
        camera.enabled = false;
        m_lastInterval = Time.realtimeSinceStartup;
        m_textArr = new string[6];
        m_offsetArr = new Vector3[6];
        for (int i = 0; i < 6; i++)
        {
            m_offsetArr[i] = new Vector3(-3.0f, 3.0f, 6.0f);
        }
        // The last two types get larger offsets, so the camera stands farther back from them.
        m_offsetArr[4] = new Vector3(-6.0f, 5.0f, 16.0f);
        m_offsetArr[5] = new Vector3(-18.0f, 12.0f, 30.0f);
        m_textArr[0] = "悍匪\n凶残成性的极端分子，会投掷手雷，造成超高伤害。\n推荐武器：散弹枪、冲锋枪";
        m_textArr[1] = "光头\n黑手党刀手\n崇尚冷兵器的嗜血杀手，攻击会造成巨大伤害！\n推荐武器：散弹枪、火箭筒";
        m_textArr[2] = "防暴警察\n叛变的防暴警察，手持警盾，拥有极高的防御力。\n推荐武器：火箭筒、散弹枪";
        m_textArr[3] = "杀人狂\n手持双枪的杀戮狂人，攻击力奇高，且十分耐揍。\n推荐武器：冲锋枪、火箭筒";
        m_textArr[4] = "金属八爪鱼\n极其精密的超合金机器，配置了巨大的转轮枪管，高射速是它的绝对优势。\n推荐武器：冲锋枪、火箭筒";
        m_textArr[5] = "钢铁终结者\n巨大的钢铁身躯，蕴含着灭世的破坏力，一旦觉醒，将成为全人类的危机。\n推荐武器：火箭筒、散弹枪";
    }

    void Update()
    {
        if (!m_isStartIntroduce)
            return;

        float deltaTime = 0;
        // StartIntroduce sets Time.timeScale to 0, and Unity's Time.deltaTime is then 0, so with
        // this flag off the lerps below do not advance.
        if (m_isIgnorTimeScale)
        {
            deltaTime = RealTime.deltaTime;
        }
        else
        {
            deltaTime = Time.deltaTime;
        }


        //检查一下玩家对象是否存在
        if (!m_player)
        {
            m_player = GameObject.FindGameObjectWithTag("MainCamera");
        }
        if (m_isApproachEnemy)
        {
            // Aim point is the enemy position shifted by offset x along its right and y along its
            // up. The camera looks here before the forward offset is added, so it faces a point
            // beside the enemy. With (-3,3,6) it looks at a point 3 left and 3 up, then stands 6
            // further along the enemy's forward.
            m_endPos = m_target.transform.right * m_offsetArr[m_currentEnemyType].x + m_target.transform.up * m_offsetArr[m_currentEnemyType].y + m_target.transform.position;
            transform.LookAt(m_endPos);
            m_endPos += m_target.transform.forward * m_offsetArr[m_currentEnemyType].z;
            // Using deltaTime as the lerp factor closes that fraction of the remaining gap each
            // frame, an easing approach: at deltaTime 0.02 and 10 units away it moves 0.2.
            transform.position = Vector3.Lerp(transform.position, m_endPos, deltaTime);
        }

        if (!m_isShowText)
        {
            //进入显示模式
            if (Vector3.Distance(transform.position, m_endPos) < 1.0f)
            {
                // Arrival within 1 unit starts the reveal with the first character already shown,
                // so m_text must be non-empty here.
                m_timer = 0;
                m_isShowText = true;
                m_currentCharNum = 0;
                m_tempString = m_text[0].ToString();
                FightUIManager.instance.ShowEnemyIntroduce(true, m_tempString);
            }
        }
        else
        {
            m_timer += deltaTime;

            //已经把所有的文字显示完
            if (m_isTextOver)
            {
                //如果过了停顿时间，飞回去
                if (m_timer >= m_timeShowText)
                {
                    // Stops recomputing m_endPos, so the enemy no longer pulls the camera while it
                    // returns.
                    m_isApproachEnemy = false;
                    FightUIManager.instance.ShowEnemyIntroduce(false, m_tempString);
                    FightUIManager.instance.ShowEnemyIntroducePanel(false);
                    // m_timer is not reset in this branch, so once the hold has passed, this
                    // return easing runs every frame.
                    transform.position = Vector3.Lerp(transform.position, m_player.transform.position, deltaTime);
                    transform.rotation = Quaternion.Lerp(transform.rotation, m_player.transform.rotation, deltaTime);

                    if (Vector3.Distance(transform.position, m_player.transform.position) <= 0.5f)
                    {
                        // Ends the introduction: gameplay resumes at normal speed and Update
                        // returns early until the next StartIntroduce.
                        Time.timeScale = 1.0f;
                        m_isStartIntroduce = false;
                        camera.enabled = false;
                    }
                }
            }
            else if (m_timer >= m_timeBetweenTwoChar)
            {
                // The index advances before the length check, so the last character appended is
                // m_text[Length-1] and the following tick marks the text over.
                m_timer = 0;
                m_currentCharNum++;
                if (m_currentCharNum >= m_text.Length)
                {
                    m_isTextOver = true;
                }
                else
                {
                    m_tempString += m_text[m_currentCharNum];
                    FightUIManager.instance.ShowEnemyIntroduce(true, m_tempString);
                }
                
            }
        }
    }

    //传入死亡的目标
    public void StartIntroduce(GameObject enemy)
    {
        // Pauses gameplay for the whole introduction; Update restores a timeScale of 1 when the
        // camera gets back.
        Time.timeScale = 0.0f;
        //找出相应的类型

        #region//找到此类型 并作出对应的文字
        if (enemy.CompareTag("Enemy"))
        {
            m_currentEnemyType = 0;
        }
        else if (enemy.CompareTag("EnemyBareHead"))
        {
            m_currentEnemyType = 1;
        }
        else if (enemy.CompareTag("EnemyRoit"))
        {
            m_currentEnemyType = 2;
        }
        else if (enemy.CompareTag("EnemyDoubleGun"))
        {
            m_currentEnemyType = 3;
        }
        else if (enemy.CompareTag("EnemyRobot"))
        {
            m_currentEnemyType = 4;
        }
        else if (enemy.CompareTag("EnemyBossIron"))
        {
            m_currentEnemyType = 5;
        }
        // A tag matching none of the six keeps the previous m_currentEnemyType, which is 0 on
        // first use.
        m_text = m_textArr[m_currentEnemyType];
        #endregion

        // Starts from the player camera's pose, which is also where the return trip ends.
        transform.position = m_player.transform.position;
        transform.rotation = m_player.transform.rotation;

        camera.enabled = true;

        m_target = enemy;
        m_lastInterval = Time.realtimeSinceStartup;

        #region//变量初始化
        // Resets the reveal state so a second introduction starts again from the first character.
        m_isShowText = false;
        m_timer = 0;
        m_isTextOver = false;
        m_currentCharNum = 0;
        m_isApproachEnemy = true;
        #endregion

        m_isStartIntroduce = true;


        FightUIManager.instance.ShowEnemyIntroducePanel(m_isStartIntroduce);
    }
}
