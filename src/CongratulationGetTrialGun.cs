using UnityEngine;

/// <summary>
/// The "you got a trial gun" banner: after Play it stays on screen for m_showTime seconds, then
/// hides its object.
/// </summary>
public class CongratulationGetTrialGun : MonoBehaviour
{
    public float m_showTime = 2f;

    private float m_timer;
    private bool m_isPlay;

    void Update()
    {
        if (m_isPlay)
        {
            m_timer += Time.deltaTime;
            if (m_timer >= m_showTime)
            {
                m_isPlay = false;
                gameObject.SetActive(false);
            }
        }
    }

    public void Play()
    {
        m_timer = 0;
        m_isPlay = true;
    }
}
