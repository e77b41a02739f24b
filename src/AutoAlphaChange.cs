using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fades its Image's alpha up and down between m_minAlpha and m_maxAlpha, m_speed per second, while
/// enabled.
/// </summary>
public class AutoAlphaChange : MonoBehaviour
{
	public float m_minAlpha = 0.5f;
	public float m_maxAlpha = 1f;
	public float m_speed = 1f;

	private Image m_image;
	private float m_direction = -1f;

	void Start()
	{
		m_image = GetComponent<Image>();
	}

	void Update()
	{
		Color c = m_image.color;
		c.a += m_direction * m_speed * Time.deltaTime;
		// Turns around at either bound.
		if (c.a <= m_minAlpha)
		{
			c.a = m_minAlpha;
			m_direction = 1f;
		}
		else if (c.a >= m_maxAlpha)
		{
			c.a = m_maxAlpha;
			m_direction = -1f;
		}
		m_image.color = c;
	}
}
