/*
 * Plays a pop-in for the head-shot streak counter. StartScale shows one digit sprite per decimal
 * digit of the count and restarts a timer. Update spins and grows the object from m_startScale to
 * unit scale over m_timeToScale, then fires the boom particle once and snaps rotation and scale
 * back.
 */
using UnityEngine;

public class FightHeadShotNum : MonoBehaviour {
    public Vector3 m_startScale = Vector3.one;

    public Sprite[] m_continuouslyHeadShotSprite;

    public GameObject[] m_num;

    public GameObject m_boomParticle;

    [Tooltip("多长时间达到目标大小")]
    public float m_timeToScale;

    public float m_rotateSpeed;

    bool m_isScale;

    bool m_isShowBoom;

    float m_timer;

	// Use this for initialization
	void Start () {
        if (m_timeToScale <= 0)
        {
            Debug.LogError("请填写正确的参数");
        }
	}
	
	// Update is called once per frame
	void Update () {
        m_timer += Time.deltaTime;
        if (m_isScale)
        {
            Vector3 temp = new Vector3();
            // The lerp factor is timer over duration, so 0.25 of 0.5 gives halfway; Vector3.Lerp
            // clamps factors past 1.
            temp = Vector3.Lerp(m_startScale, Vector3.one, m_timer / m_timeToScale);
            transform.localScale = temp;
            transform.Rotate(0, 0, m_rotateSpeed * Time.deltaTime);
        }

        if (m_timer >= m_timeToScale)
        {
            m_isScale = false;
            if (m_isShowBoom)
            {
                m_boomParticle.SetActive(true);
                m_isShowBoom = false;
            }
            // Runs every frame after the duration, holding the rest pose until the next
            // StartScale.
            transform.rotation = Quaternion.Euler(0, 0, 0);
            transform.localScale = Vector3.one;
        }
	}

    public void StartScale(int num)
    {
        m_timer = 0;
        m_isScale = true;
        m_isShowBoom = true;
        for (int i = 0; i < m_num.Length; i++)
        {
            m_num[i].SetActive(false);
        }
        transform.localScale = m_startScale;

        // Digits go left to right into m_num, so m_num needs as many entries as the count has
        // digits; 12 sets m_num[0] to sprite 1 and m_num[1] to sprite 2.
        char[] numArr = num.ToString().ToCharArray();
        for (int i = 0; i < numArr.Length; i++)
        {
            int tempNum = int.Parse(numArr[i].ToString());

            m_num[i].GetComponent<UnityEngine.UI.Image>().sprite = m_continuouslyHeadShotSprite[tempNum];
            m_num[i].SetActive(true);
        }
    }

    
}
