using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Makes its Image blink, on and off every m_interval seconds; disabling it leaves the image shown.
/// </summary>
public class GameObjectAction : MonoBehaviour
{
	public float m_interval = 0.5f;

	private Image m_image;
	private float m_timer;

	void Awake()
	{
		m_image = GetComponent<Image>();
	}

	void Update()
	{
		m_timer += Time.deltaTime;
		if (m_timer >= m_interval)
		{
			m_timer = 0;
			Color c = m_image.color;
			c.a = c.a > 0 ? 0f : 1f;
			m_image.color = c;
		}
	}

	void OnDisable()
	{
		m_timer = 0;
		Color c = m_image.color;
		c.a = 1f;
		m_image.color = c;
	}
}
