/*
 * Holds the boss's health. TakeDamage subtracts the damage and sends the remaining fraction to the
 * boss blood bar. On the first drop to zero or below it marks the boss dead, spawns the next enemy
 * if that waits on death, notifies SceneManager and plays the death animation through
 * BossIronMove.
 */
using UnityEngine;

public class BossIronHealth : MonoBehaviour {

	private float m_startHealth;     //起始生命值
	private float m_currentHealth;   //当前生命值
	private bool m_isDead;           //是否死亡

	// 动态数据
	public int m_b = 5000;             // 基底
	
	private BossIronMove m_move;
	// Use this for initialization
	void Start () {
		// Example: m_b 5000, level id 1 and difficulty 0.2 give 5000 + 1500 = 6500, then 6500*1.2
		// = 7800.
		m_startHealth = m_b + m_b * 0.3f * PlayerState.self.GetCurLevelId();
		m_startHealth += m_startHealth * (PlayerState.self.GetLevelDifficultyValue());
		m_move = GetComponent<BossIronMove>();
		m_currentHealth = m_startHealth;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public float StartHealth
	{
		get{return m_startHealth;}
	}
	
	public bool IsDead
	{
		get{return m_isDead;}
	}
	
	public void TakeDamage(float damage)
	{
		m_currentHealth -= damage;
		
		float scale = (m_currentHealth/m_startHealth);
		// Mathf.Lerp clamps its t, so health below zero shows as 0 and the bar never exceeds 1.
		scale = Mathf.Lerp(0f, 1f, scale);
		FightUIManager.instance.ShowBossBloodBar(scale);
		
		// Later hits still update the bar, but the death steps run only once.
		if(m_currentHealth <= 0 && !m_isDead)
		{
			m_isDead = true;
			
			// When this flag is false, BossIronMove has already scheduled the next spawn in Start.
			if(m_move.EnemyStartInfo.m_isDeathToCreateNext)
			{
				StartCoroutine(SceneManager.instance.GenerateEnemy(m_move.EnemyStartInfo.m_timeToCreateNext, 
					                                               m_move.EnemyStartInfo.m_next));
			}
			//在Fight场景下的一些死亡脚本
			SceneManager.instance.EnemyDeathManager(gameObject, m_move.EnemyStartInfo.m_isTarget);
			
			m_move.DeadAnim();
		}
	}
}
