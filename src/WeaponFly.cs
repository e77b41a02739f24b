/*
 * Bobs the object along its local forward axis: it moves back for m_flyTime seconds, then forward
 * for the same time and speed, so each pair of phases returns it near its start.
 */
using UnityEngine;

public class WeaponFly : MonoBehaviour
{

    float m_timerFly;
    float m_flyTime = 1;
    bool m_isUp = true;
    float m_upOrDownSpeed = 0.3f;
    void Start()
    {
    }

    void Update()
    {
        m_timerFly += Time.deltaTime;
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
                // The new duration and speed are picked only when an up phase starts, so the
                // following down phase reuses them; the first up phase lasts 1 second at 0.3,
                // moving 0.3 units.
                m_flyTime = Random.Range(1.5f, 2.0f);
                m_upOrDownSpeed = Random.Range(0.2f, 0.6f);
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
