/*
 * Spins the object by m_speed degrees per second about each axis in m_axis, timed by
 * RealTime.deltaTime or, with m_isIgnoreTimeScale off, Time.deltaTime.
 */
using UnityEngine;

public class AutoRotate : MonoBehaviour
{
    public float m_speed;
    public Axis[] m_axis;
    public bool m_isIgnoreTimeScale = true;
    void Update()
    {
        float detaTime = 0f;
        if(m_isIgnoreTimeScale)
        {
            detaTime = RealTime.deltaTime;
        }
        else
        {
            detaTime = Time.deltaTime;
        }
        for (int i = 0; i < m_axis.Length; i++)
        {
            if (m_axis[i] == Axis.X)
            {
                transform.Rotate(m_speed * detaTime, 0, 0);
            }
            else if (m_axis[i] == Axis.Y)
            {
                transform.Rotate(0, m_speed * detaTime, 0);
            }
            else
            {
                // Entries other than X or Y turn about Z; repeated entries add their turns.
                transform.Rotate(0, 0, m_speed * detaTime);
            }
        }
    }
}
