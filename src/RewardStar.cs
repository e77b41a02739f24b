/*
 * Reward star that bobs in place until StartReward. It then flies along its local forward axis for
 * m_timeUpFly and releases m_coinNum bursts of coins through FightUIManager. Next it shrinks to
 * zero over m_timeZoom and destroys its shadow. StartReward returns early once rewarded, so the
 * sequence runs at most once.
 */
using UnityEngine;
using System.Collections;

public class RewardStar : MonoBehaviour
{
    public float m_timeBetweenTwoCoin = 0.1f;
    //从出局到消失奖励的时间
    public float m_timeZoom = 1f;
    //每次上飞的实际
    public float m_timeUpFly = 0.1f;
    //上下飞时的速度
    public float m_upFlySpeed = 0.1f;

    public GameObject m_shadow;
    private float m_shadowStarScale;

    private Camera m_mainCamera;

    //本次产生的金币个数
    public int m_coinNum;

    private bool m_isScaleZoom;//开始缩放
    private float m_timerZoom;
    private float m_startScale;

    //上飞计时器
    private float m_timerUpFly;
    //标示上飞
    private bool m_isUpFly;

    //是否被奖励
    private bool m_isReward;
    //飞行时间计时器
    private float m_timerFly;
    //每次飞行持续时间
    private float m_flyTime;

    private bool m_isUp;
    private float m_upOrDownSpeed;




    #region 

    public AudioSource m_rewardStarAudio;  // 奖励星星的音效

    #endregion



    void Start()
    {
        if (m_coinNum <= 0 || m_timeBetweenTwoCoin <= 0 || m_timeUpFly <= 0 ||m_upFlySpeed <= 0||m_timeZoom<=0)
        {
            Debug.LogError("请填写正确参数");
        }
        // Used to turn world positions into screen points for the coin bursts.
        m_mainCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
    }

    void Update()
    {
        if (!m_isReward)
        {
            Fly();
        }
        else
        {
            if (m_isUpFly)
            {
                m_timerUpFly += Time.deltaTime;
                transform.Translate(Vector3.forward * Time.deltaTime * m_upFlySpeed);
                if (m_timerUpFly >= m_timeUpFly)
                {
                    m_isUpFly = false;
                    StartCoroutine(RewardCoin());
                }
            }
        }
        if (m_isScaleZoom)
        {
            m_timerZoom += Time.deltaTime;
            // Lerps from the scale recorded at the end of RewardCoin to zero. Only m_shadow is
            // destroyed; the star stays at zero scale.
            transform.localScale = Vector3.Lerp(new Vector3(m_startScale, m_startScale, m_startScale), new Vector3(0, 0, 0), m_timerZoom / m_timeZoom);

            if (m_timerZoom >= m_timeZoom)
            {
                m_isScaleZoom = false;
                Destroy(m_shadow);
            }
        }
    }

    /// <summary>
    /// 开始奖励，金币飞出
    /// </summary>
    public void StartReward()
    {
        if (m_isReward)
            return;
        m_rewardStarAudio.Play();
        m_isUpFly = true;
        m_isReward = true;
        // Doubles the size and spins the AutoRotate component fast as the reward begins.
        transform.localScale = Vector3.one * 2;
        GetComponent<AutoRotate>().m_speed = 1000;
    }
    /// <summary>
    /// 奖励金币
    /// </summary>
    IEnumerator RewardCoin()
    {
        // Example: m_coinNum 3 with 0.1 s spacing gives bursts at 0, 0.1 and 0.2 s, and shrinking
        // starts at 0.3 s.
        for (int i = 0; i < m_coinNum; i++)
        {
            Vector3 startPos = m_mainCamera.WorldToScreenPoint(transform.position + new Vector3(0, 2, 0));
            Vector3 upPos = m_mainCamera.WorldToScreenPoint(transform.position + new Vector3(0, 5, 0));
            // Integer Random.Range excludes 20, so each burst has 10 to 19 coins.
            int coinNum = Random.Range(10, 20);
            StartCoroutine(FightUIManager.instance.CoinMove1(startPos, upPos, coinNum));
            yield return new WaitForSeconds(m_timeBetweenTwoCoin);
        }
        m_startScale = transform.localScale.x;
        m_shadowStarScale = m_shadow.transform.localScale.x;
        m_isScaleZoom = true;
    }

    private void Fly()
    {
        m_timerFly += Time.deltaTime;
        // Each up leg picks a new duration of 1.5 to 1.8 s and a speed of 0.2 to 0.4. The down leg
        // reuses both, so each cycle ends about where it began.
        if (m_timerFly >= m_flyTime)
        {
            m_timerFly = 0;
            if (m_isUp)
            {
                m_isUp = false;
            }
            else
            {
                m_isUp = true;
                m_flyTime = Random.Range(1.5f, 1.8f);
                m_upOrDownSpeed = Random.Range(0.2f, 0.4f);
            }
        }
        if (m_isUp)
        {
            transform.Translate(-Vector3.forward * m_upOrDownSpeed * Time.deltaTime);
        }
        else
        {
            transform.Translate(Vector3.forward * m_upOrDownSpeed * Time.deltaTime);
        }
    }
}
