using UnityEngine;

/// <summary>
/// Hides its object once m_timer has counted up to m_hideTime; set m_timer to 0 to restart the count.
/// </summary>
public class HideSuper : MonoBehaviour
{
	public float m_timer;
	public float m_hideTime = 1f;

	void Update()
	{
		m_timer += Time.deltaTime;
		if (m_timer >= m_hideTime)
		{
			m_timer = 0;
			gameObject.SetActive(false);
		}
	}
}
