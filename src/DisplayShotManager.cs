using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The "you are shot" screen effect: Play shows m_shotImage at full alpha and fades it out over
/// m_fadeTime seconds.
/// </summary>
public class DisplayShotManager : MonoBehaviour
{
    public static DisplayShotManager instance;

    public Image m_shotImage;
    public float m_fadeTime = 0.5f;

    private float m_timer;
    private bool m_isFade;

    void Awake()
    {
        instance = this;
    }

    void Update()
    {
        if (m_isFade)
        {
            m_timer += Time.deltaTime;
            Color c = m_shotImage.color;
            c.a = Mathf.Lerp(1f, 0f, m_timer / m_fadeTime);
            m_shotImage.color = c;
            if (m_timer >= m_fadeTime)
            {
                m_isFade = false;
                m_shotImage.gameObject.SetActive(false);
            }
        }
    }

    public void Play()
    {
        // A new hit restarts the fade from full alpha.
        m_timer = 0;
        m_isFade = true;
        m_shotImage.gameObject.SetActive(true);
        Color c = m_shotImage.color;
        c.a = 1f;
        m_shotImage.color = c;
    }
}
