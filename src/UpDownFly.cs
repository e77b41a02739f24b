using UnityEngine;

/// <summary>
/// Bobs its object up and down while m_isFly: rises at m_speed for m_time seconds, then sinks for
/// as long, and so on.
/// </summary>
public class UpDownFly : MonoBehaviour
{
    public bool m_isFly = true;
    public float m_speed = 0.5f;
    public float m_time = 0.5f;

    private float m_timer;
    private float m_direction = 1f;

    void Update()
    {
        if (m_isFly)
        {
            m_timer += Time.deltaTime;
            transform.position += Vector3.up * (m_direction * m_speed * Time.deltaTime);
            if (m_timer >= m_time)
            {
                m_timer = 0;
                m_direction = -m_direction;
            }
        }
    }
}
