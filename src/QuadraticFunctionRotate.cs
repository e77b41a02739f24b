/*
 * DoRotate resets rotation, sets the Image alpha to m_startAlpha and starts a timer; Update then
 * turns the object at a speed falling along a parabola to zero over m_timeBeforeStop seconds, then
 * plays m_lockAudio, makes the image opaque and sets Z to 180 degrees.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// 二次函数转动
/// </summary>
public class QuadraticFunctionRotate : MonoBehaviour
{
    public float m_maxRotateAngle;//最大转动角度
    public float m_timeBeforeStop;//在多长时间内停下
    private Image m_image;
    public float m_startAlpha;
    private float m_QuadraticCoefficients;//二次函数系数，避免重复计算
    private bool m_isDoRotate;//是否开始转动
    private float m_timerRotate;//转动时间计时
    public AudioSource m_lockAudio;
    void Start()
    {
        m_QuadraticCoefficients = -m_maxRotateAngle / (m_timeBeforeStop * m_timeBeforeStop);
        m_image = GetComponent<Image>();
    }

    void Update()
    {
        if (m_isDoRotate)
        {
            m_timerRotate += Time.deltaTime;
            // Speed in degrees per second is m_maxRotateAngle times (1 − t²/T²): with 360 and T of
            // 2, t of 1 gives −90 + 360 = 270.
            float currenRotateAngle = m_QuadraticCoefficients * m_timerRotate * m_timerRotate + m_maxRotateAngle;
            transform.Rotate(0, 0, currenRotateAngle * Time.deltaTime);
            if (m_timerRotate >= m_timeBeforeStop)
            {
                m_lockAudio.Play();
                Color c = m_image.color;
                c.a = 1f;
                m_image.color = c;
                transform.rotation = Quaternion.Euler(0, 0, 180);
                m_timerRotate = 0;
                m_isDoRotate = false;
            }
        }
    }

    public void DoRotate()
    {
        transform.rotation = Quaternion.Euler(0f, 0f, 0f);
        m_timerRotate = 0;
        m_isDoRotate = true;
        // DoRotate may run before Start, so the Image is fetched here too.
        if(!m_image)
        {
            m_image = GetComponent<Image>();
        }
        Color c = m_image.color;
        c.a = m_startAlpha;
        m_image.color = c;
    }


}
