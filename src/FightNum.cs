/*
 * Animates one pooled damage number. Move resets the timer, makes the digit images fully opaque
 * (plus the critical marker when flagged) and allows upward motion. Update first scales the digits
 * from m_startScale to m_endScale, then fades and raises them. At m_hideTime it turns off its
 * digits and its own GameObject, which makes it an inactive entry that FightNumManager can reuse.
 */
using UnityEngine;

public class FightNum : MonoBehaviour {

    public Vector3 m_startScale;
    public Vector3 m_endScale;

    public GameObject[] m_num;

    public float m_waitTime;
    public float m_moveSpeed;
    public float m_fadeSpeed;

    public float m_moveTime;
    public float m_hideTime;

    public bool m_isCriticalHit;

    public GameObject m_criticalHit;

    float m_timer;

    bool m_isMove = false;

    void Start()
    {
        if (m_moveTime <= 0 || m_moveSpeed <= 0 || m_hideTime <= 0 || m_waitTime <= 0 || m_fadeSpeed <= 0)
        {
            Debug.Log("请认真核对FightNum里面参数");
        }
    }

	// Update is called once per frame
	void Update () {

        m_timer += Time.deltaTime;

        // Phases by time: scale up until m_waitTime, hold at m_endScale until twice that, then
        // fade. With a wait of 0.1 and fadeSpeed 2, fading starts at 0.2 and reaches alpha 0 by
        // 0.7.
        if (m_timer >= 2 * m_waitTime)
        {
            for (int i = 0; i < m_num.Length; i++)
            {
                UnityEngine.UI.Image temp = m_num[i].GetComponent<UnityEngine.UI.Image>();
                Color color = temp.color;
                color.a -= (Time.deltaTime) * m_fadeSpeed;
                temp.color = color;
            }
            if (m_isCriticalHit)
            {
                UnityEngine.UI.Image temp = m_criticalHit.GetComponent<UnityEngine.UI.Image>();
                Color color = temp.color;
                color.a -= (Time.deltaTime) * m_fadeSpeed;
                temp.color = color;
            }
            if (m_isMove)
            {
                transform.Translate(Vector3.up * Time.deltaTime * m_moveSpeed);
                // Rising only happens after 2*m_waitTime, so m_moveTime must exceed that for any
                // movement to occur.
                if (m_timer >= m_moveTime)
                {
                    m_isMove = false;
                }
            }
        }
        else
        {
            for (int i = 0; i < m_num.Length; i++)
            {
                m_num[i].transform.localScale = Vector3.Lerp(m_startScale, m_endScale, m_timer / m_waitTime);
            }
        }


        if (m_timer >= m_hideTime)
        {
            // Switching every digit off lets the next DisplayNum enable only as many digits as the
            // new number needs.
            for (int i = 0; i < m_num.Length; i++)
            {
                m_num[i].SetActive(false);
            }

            m_timer = 0;
            this.gameObject.SetActive(false);
        }
    }

    public void Move(bool isCriticalHit)
    {
        m_isCriticalHit = isCriticalHit;

        m_timer = 0;

        for (int i = 0; i < m_num.Length; i++)
        {
            UnityEngine.UI.Image temp = m_num[i].GetComponent<UnityEngine.UI.Image>();
            // Color.white restores full alpha after an earlier fade.
            temp.color = Color.white;
        }

        if (m_isCriticalHit)
        {
            UnityEngine.UI.Image temp = m_criticalHit.GetComponent<UnityEngine.UI.Image>();
            temp.color = Color.white;
        }
        m_isMove = true;
    }

}
