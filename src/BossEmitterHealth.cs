using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Start health, current health and dead flag; the first hit that takes health to 0 reports the
/// death.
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
		m_currentHealth = m_startHealth;
	}

	// Update is called once per frame
	void Update()
	{
	}

	public bool IsDead { get { return m_isDead; } }

	public void TakeDamage(float damage)
	{
		m_currentHealth -= damage;
		FightUIManager.instance.ShowBossBloodBar(Mathf.Lerp(0f, 1f, m_currentHealth / m_startHealth));
		if (m_currentHealth <= 0 && !m_isDead)
		{
			m_isDead = true;
			SceneManager.instance.EnemyDeathManager(gameObject, GetComponent<BossEmitterMove>().IsTarget);
		}
	}
}
