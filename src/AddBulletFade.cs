using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One pooled number pop-up (bullets added, coins spent): shows the number in the colour of its
/// TextType, drifts up and fades out over m_fadeTime, then hides itself to return to the pool.
/// </summary>
public class AddBulletFade : MonoBehaviour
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

    public void StartFade(int num, TextType type)
    {
        m_text.text = num.ToString();
        // The colour starts at full alpha for every type.
        if (type == TextType.CriticalHit)
        {
            m_text.color = new Color(1f, 0f, 0f, 1f);
        }
        else if (type == TextType.ContinusoulyHeadShot)
        {
            m_text.color = new Color(1f, 0.8f, 0f, 1f);
        }
        else if (type == TextType.Blue)
        {
            m_text.color = new Color(0f, 0.5f, 1f, 1f);
        }
        else
        {
            m_text.color = new Color(1f, 1f, 1f, 1f);
        }
        m_timer = 0;
        m_isFade = true;
    }
}
