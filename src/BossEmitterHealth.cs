using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds only the start health, current health and dead flag; IsDead stays false because nothing in
/// this class sets it.
/// </summary>
public class BossEmitterHealth : MonoBehaviour
{
	Camera m_mainCamera;

	public float m_startHealth;
	float m_currentHealth;

	bool m_isDead;
	float m_timerHealth;

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
	}

	public bool IsDead { get { return m_isDead; } }
}
