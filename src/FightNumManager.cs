/*
 * Shows combat feedback on the fight canvas from pre-built object pools. Start builds pools for
 * normal and critical damage numbers, skulls, head-shot labels and cool/good labels, each holding
 * the scene template plus clones under the same parent. Show calls take the first inactive entry,
 * place it at a screen point converted through the UI camera and hand it to FightNum; an entry
 * becomes free again once deactivated. HeadShot keeps the current and best head-shot streak and
 * reports both to FightUIManager. It also drives the streak counter and starts a coroutine that
 * shows a skull, then a head-shot label and a random cool or good label.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FightNumManager : MonoBehaviour {
    public static FightNumManager instance;
    //图片 数字 从0 到 9
    public Sprite[] m_normalNumSprite;
    //爆炸图片 数字 从0 到 9
    public Sprite[] m_criticalHitNumSprite;

    //连续爆头sprite
    public Sprite[] m_continuouslyHeadShotNumSprite;

    //普通伤害显示预设 使用上限为 1000的数字
    public GameObject m_normalNum;

    //暴击伤害容器 使用上线为 10000的数字
    public GameObject m_criticalHitNum;

    //连续爆头容器
    public GameObject m_continuouslyHeadShot;
    public GameObject m_headShotNum;//爆头显示数字

    public GameObject m_headShot;//爆头

    public GameObject m_skull;//骷髅
    public GameObject m_cool;
    public GameObject m_good;

    //创建几个数字的 As your wish
    public int m_normalNumNum;
    public int m_criticalHitNumNum;

    /// <summary>
    /// Number of head-shot label clones; the skull and head-shot pools accept zero, unlike the
    /// damage pools.
    /// </summary>
    public int m_headShotCreateNum;
    [Tooltip("过多久显示cool")]
    public float m_timeAfterSkullShowCool;

    public int m_skullNum;


    //普通显示数字集合
    List<GameObject> m_normalNumList = new List<GameObject>();
    //暴击显示数字集合
    List<GameObject> m_criticalHitNumList = new List<GameObject>();

    List<GameObject> m_headShotList = new List<GameObject>();
    List<GameObject> m_coolList = new List<GameObject>();
    List<GameObject> m_goodList = new List<GameObject>();
    List<GameObject> m_skullList = new List<GameObject>();

    /// <summary>
    /// Current run of consecutive head shots; a non-head-shot hit resets it to 0.
    /// </summary>
    private int m_currentHeadShotNum;
    /// <summary>
    /// Best run so far; it only ever grows.
    /// </summary>
    private int m_continuouslyHeadShotNum;

    Camera m_uiCamera;


    public AudioSource[] m_headShotAudio;
    void Awake()
    {
        // Set in Awake so other scripts can reach the singleton from their Start.
        instance = this;
    }

	// Use this for initialization
	void Start () {

        // Damage and skull positions are converted through this camera, so it must exist at that
        // path before Start.
        m_uiCamera = GameObject.Find("FightCanvas/Camera").GetComponent<Camera>();
        InitNum();
        InitSkullAndCool();
	}

    void Update()
    {
    }

    //开始初始化Num里数字对象池
    void InitNum()
    {
        // On bad counts both damage pools stay empty, and the Show methods then display nothing.
        if (m_normalNumNum <= 0 || m_criticalHitNumNum <= 0)
        {
            Debug.LogError("请填写正确的数字");
            return;
        }

        //创建 普通伤害 数字对象池
        m_normalNum.SetActive(false);
        // The template itself is the first pool entry, so the pool holds m_normalNumNum + 1
        // objects.
        m_normalNumList.Add(m_normalNum);
        for (int i = 0; i < m_normalNumNum; i++)
        {
            GameObject temp = Instantiate(m_normalNum) as GameObject;
            temp.SetActive(false);
            // SetParent keeps the world transform by default, which can change the local scale, so
            // it is reset to one afterward.
            temp.transform.SetParent(m_normalNum.transform.parent);
            temp.transform.localScale = Vector3.one;
            m_normalNumList.Add(temp);
        }

        //创建 暴击 数字对象池
        m_criticalHitNum.SetActive(false);
        m_criticalHitNumList.Add(m_criticalHitNum);
        for (int i = 0; i < m_criticalHitNumNum; i++)
        {
            GameObject temp = Instantiate(m_criticalHitNum) as GameObject;
            temp.SetActive(false);
            temp.transform.SetParent(m_criticalHitNum.transform.parent);
            temp.transform.localScale = Vector3.one;
            m_criticalHitNumList.Add(temp);
        }
    }

    void InitSkullAndCool()
    {
        if (m_skullNum < 0 || m_headShotCreateNum < 0)
        {
            Debug.LogError("请填写正确的数字");
            return;
        }

        //创建骷髅头 数字对象池
        m_skull.SetActive(false);
        m_skullList.Add(m_skull);
        for (int i = 0; i < m_skullNum; i++)
        {
            GameObject temp = Instantiate(m_skull) as GameObject;
            temp.SetActive(false);
            temp.transform.SetParent(m_skull.transform.parent);
            temp.transform.localScale = Vector3.one;
            m_skullList.Add(temp);
        }


        //创建 爆头 数字对象池
        m_headShot.SetActive(false);
        m_headShotList.Add(m_headShot);
        for (int i = 0; i < m_headShotCreateNum; i++)
        {
            GameObject temp = Instantiate(m_headShot) as GameObject;
            temp.SetActive(false);
            temp.transform.SetParent(m_headShot.transform.parent);
            temp.transform.localScale = Vector3.one;
            m_headShotList.Add(temp);
        }

        //创建 cool 数字对象池
        m_cool.SetActive(false);
        m_coolList.Add(m_cool);
        // Fixed at ten clones, so eleven labels counting the template; these clones copy the
        // template's local scale instead of using one.
        for (int i = 0; i < 10; i++)
        {
            GameObject temp = Instantiate(m_cool) as GameObject;
            temp.SetActive(false);
            temp.transform.SetParent(m_cool.transform.parent);
            temp.transform.localScale = m_cool.transform.localScale;
            m_coolList.Add(temp);
        }

        m_good.SetActive(false);
        m_goodList.Add(m_good);
        for (int i = 0; i < 10; i++)
        {
            GameObject temp = Instantiate(m_good) as GameObject;
            temp.SetActive(false);
            temp.transform.SetParent(m_good.transform.parent);
            temp.transform.localScale = m_good.transform.localScale;
            m_goodList.Add(temp);
        }

        
    }
    /// <summary>
    /// 显示普通数字，参数是 屏幕坐标系
    /// </summary>
    /// <param name="num"></param>
    /// <param name="pos"></param>
    public void ShowNormalNum(int num , Vector3 pos)
    {
        // Linear scan for the first inactive entry; when every entry is in use, the number is
        // dropped.
        for (int i = 0; i < m_normalNumList.Count; i++)
        {
            if (!m_normalNumList[i].activeSelf)
            {
                m_normalNumList[i].SetActive(true);
                // ScreenToWorldPoint reads pos.z as the distance from the camera.
                m_normalNumList[i].transform.position = m_uiCamera.ScreenToWorldPoint(pos);
                DisplayNum(num, m_normalNumList[i] , false);
                break;
            }
        }
    }

    public void ShowCriticalNum(int num, Vector3 pos)
    {
        for (int i = 0; i < m_criticalHitNumList.Count; i++)
        {
            if (!m_criticalHitNumList[i].activeSelf)
            {
                m_criticalHitNumList[i].SetActive(true);
                m_criticalHitNumList[i].transform.position = m_uiCamera.ScreenToWorldPoint(pos);
                DisplayNum(num, m_criticalHitNumList[i] , true);
                break;
            }
        }
    }

    void DisplayNum(int num , GameObject obj , bool isCriticalHit)
    {
        if (isCriticalHit)
        {
            // Clamped to four digits, so 12345 shows as 9999.
            if (num > 9999)
            {
                num = 9999;
                Debug.LogError("伤害值超过上限");
            }
            else if (num < 0)
            {
                Debug.LogError("伤害值为负数");
            }
            FightNum fightNum = obj.GetComponent<FightNum>();

            // Each decimal character indexes the sprite array: 305 puts sprites 3, 0 and 5 on
            // m_num[0], m_num[1] and m_num[2].
            char[] numArr = num.ToString().ToCharArray();
            for (int i = 0; i < numArr.Length; i++)
            {
                int tempNum = int.Parse(numArr[i].ToString());

                fightNum.m_num[i].GetComponent<UnityEngine.UI.Image>().sprite = m_criticalHitNumSprite[tempNum];
                fightNum.m_num[i].SetActive(true);
            }
            fightNum.Move(isCriticalHit);
        }
        else
        {
            if (num > 9999)
            {
                num = 9999;
                Debug.LogError("伤害值超过上限");
            }
            else if (num < 0)
            {
                Debug.LogError("伤害值为负数");
            }
            FightNum fightNum = obj.GetComponent<FightNum>();

            char[] numArr = num.ToString().ToCharArray();
            for (int i = 0; i < numArr.Length; i++)
            {
                int tempNum = int.Parse(numArr[i].ToString());

                fightNum.m_num[i].GetComponent<UnityEngine.UI.Image>().sprite = m_normalNumSprite[tempNum];
                fightNum.m_num[i].SetActive(true);
            }
            fightNum.Move(isCriticalHit);
        }
    }

    public void HeadShot(bool isHeadShot , Vector3 pos)
    {
        if (isHeadShot)
        {
            //播放声音
            for (int i = 0; i < m_headShotAudio.Length; i++)
            {
                // Uses the first idle audio source; with every source playing, the sound is
                // skipped.
                if (!m_headShotAudio[i].isPlaying)
                {
                    m_headShotAudio[i].Play();
                    break;
                }
            }



            m_currentHeadShotNum++;
            FightUIManager.instance.UpdateHeadShotNum();
            // The streak rises by one per call, so raising the best by one whenever the streak
            // passes it keeps the best equal to the maximum. Streaks 1, 2, 3, miss, 1, 2 update
            // the best only on the first three.
            if (m_currentHeadShotNum > m_continuouslyHeadShotNum)
            {
                m_continuouslyHeadShotNum++;
                FightUIManager.instance.UpdateContinuouslyHeadShotNum(m_continuouslyHeadShotNum);
            }

            m_continuouslyHeadShot.SetActive(true);
            FightHeadShotNum tempManager = m_headShotNum.GetComponent<FightHeadShotNum>();
 
            // Displays the current streak, not the best.
            tempManager.StartScale(m_currentHeadShotNum);

            StartCoroutine(ShowSkull(pos));
        }
        else
        {
            // Any non-head-shot hit ends the streak and hides the counter.
            m_currentHeadShotNum = 0;
            m_continuouslyHeadShot.SetActive(false);

        }
    }

    IEnumerator ShowSkull(Vector3 pos)
    {
        // Converted once so the skull and the head-shot label share the same spot.
        Vector3 trueGetHeadShotPlace = m_uiCamera.ScreenToWorldPoint(pos);
        for (int i = 0; i < m_skullList.Count; i++)
        {
            if (!m_skullList[i].activeSelf)
            {
                m_skullList[i].SetActive(true);
                m_skullList[i].transform.position = trueGetHeadShotPlace;
                break;
            }
        }
        // WaitForSeconds uses scaled time, so this delay follows Time.timeScale.
        yield return new WaitForSeconds(m_timeAfterSkullShowCool);
        for (int i = 0; i < m_headShotList.Count; i++) 
        {
            if (!m_headShotList[i].activeSelf)
            {
                m_headShotList[i].SetActive(true);
                m_headShotList[i].transform.position = trueGetHeadShotPlace;
                // Raises the label 70 units, in its parent's space, above the skull.
                m_headShotList[i].transform.localPosition += 70 * Vector3.up;
                m_headShotList[i].GetComponent<ScaleZoom>().Zoom();
                break;
            }
        }


        //随机显示 cool 还是 good
        if (Random.value <= 0.5f)
        {
            // Random.value lies in [0,1], giving about even odds. The cool and good labels keep
            // their pooled position rather than moving to the hit point.
            for (int i = 0; i < m_coolList.Count; i++)
            {
                if (!m_coolList[i].activeSelf)
                {
                    m_coolList[i].SetActive(true);
                    //缩放动画起始状态
                    m_coolList[i].GetComponent<ScaleZoom>().Zoom();
                    break;
                }
            }
        }
        else
        {
            for (int i = 0; i < m_goodList.Count; i++)
            {
                if (!m_goodList[i].activeSelf)
                {
                    m_goodList[i].SetActive(true);
                    //缩放动画起始状态
                    m_goodList[i].GetComponent<ScaleZoom>().Zoom();
                    break;
                }
            }
        }

    }
}
