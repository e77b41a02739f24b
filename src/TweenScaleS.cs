using UnityEngine;

/// <summary>
/// DoScale grows the transform from m_startSize to m_endSize over m_time seconds.
/// </summary>
public class TweenScaleS : MonoBehaviour
{
	public Vector3 m_startSize = Vector3.zero;
	public Vector3 m_endSize = Vector3.one;
	public float m_time = 0.2f;

	private float m_timer;
	private bool m_isScale;

	void Update()
	{
		if (m_isScale)
		{
			m_timer += Time.deltaTime;
			// Lerp clamps past 1, so the last frame lands on m_endSize.
			transform.localScale = Vector3.Lerp(m_startSize, m_endSize, m_timer / m_time);
			if (m_timer >= m_time)
			{
				m_isScale = false;
			}
		}
	}

	public void DoScale()
	{
		transform.localScale = m_startSize;
		m_timer = 0;
		m_isScale = true;
	}
}
