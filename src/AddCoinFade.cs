using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One pooled "+coins" pop-up: drifts up and fades out over m_fadeTime, then hides itself to return
/// to the pool.
/// </summary>
public class AddCoinFade : MonoBehaviour
{
    public Text m_text;
    public float m_fadeTime = 1f;
    public float m_moveSpeed = 50f;

    private float m_timer;
    private bool m_isFade;

    void Update()
    {
        if (m_isFade)
        {
            m_timer += Time.deltaTime;
            transform.Translate(Vector3.up * Time.deltaTime * m_moveSpeed);
            Color c = m_text.color;
            c.a = Mathf.Lerp(1f, 0f, m_timer / m_fadeTime);
            m_text.color = c;
            if (m_timer >= m_fadeTime)
            {
                m_isFade = false;
                gameObject.SetActive(false);
            }
        }
    }

    public void StartFade(int num)
    {
        m_text.text = "+" + num;
        Color c = m_text.color;
        c.a = 1f;
        m_text.color = c;
        m_timer = 0;
        m_isFade = true;
    }
}
