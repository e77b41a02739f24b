/*
 * Tracks the player's health against a starting maximum, lowers it on damage, raises it on healing
 * or revival, and pushes the current fraction to FightUIManager after each change. Start registers
 * the static instance. When PlayerState.self exists, Start also scales the starting health by role
 * and grade, then copies it into current health. TakeDamage sets the dead flag once and opens the
 * revive panel, and Revive clears the flag and restores full health.
 */
using UnityEngine;
/// <summary>
/// 玩家的血量控制器，处理玩家受伤害、死亡
/// </summary>
public class PlayerHealth : MonoBehaviour
{
	public float m_startHealth;											//玩家开始的血量
	private float m_currentHealth;										//玩家当前的血量
	private bool m_isDead;												//玩家是否死亡
	private bool m_isAddForce;											//玩家是否处于bagua状态
	private PlayerShoot m_shoot;										//主角射击控制脚本
	public GameObject m_recoverEffect;									//主角加血特效
	public static PlayerHealth instance;								//自身实例
	public float m_femaleBaseHP = 200;
	public float m_maleBaseHP = 100;
	public float CurrentHealthNum
	{
		get{ return m_currentHealth;}
	}

	public bool IsDead
	{
		get{ return m_isDead; }
	}

	public bool IsAddForce
	{
		get{ return m_isAddForce; }
	}

	// Use this for initialization
	void Start ()
	{
		instance = this;
		if (PlayerState.self) 
		{
			int gender = PlayerState.self.GetEquipedRoldId();
			int grade = PlayerState.self.GetCurrentGradeOfRole();
			// A role id of 0 uses the male base, and any other id uses the female base.
			if (gender == 0)
			{
				// Each grade adds 20% of the base, so a male at grade 3 starts with 100 + 100 *
				// 0.2 * 3 = 160.
				m_startHealth = m_maleBaseHP+m_maleBaseHP*0.2f*grade;
			} else
			{
				m_startHealth = m_femaleBaseHP+m_femaleBaseHP*0.2f*grade;
			}
		}

		m_currentHealth = m_startHealth;
		m_shoot = GetComponent<PlayerShoot> ();
		FightUIManager.instance.SetPlayerHPPercent (m_currentHealth / (float)m_startHealth);
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	/// <summary>
	/// 主角受伤
	/// </summary>
	public void TakeDamage(float damage)
	{
		m_currentHealth -= damage;
		// While the guide id is below 4, health is floored at 10% of the start value, so damage in
		// that stage cannot kill. For example, with a start of 100, health at 15 taking 10 drops
		// to 5 and is raised back to 10.
		if (PlayerState.self.GetGuideId() < 4 && m_currentHealth <= m_startHealth * 0.1f) 
		{
			m_currentHealth = 0.1f * m_startHealth;
		}
		// For VIP players the flag turns on once health falls below half, and it stays on until
		// AddHp lifts health above half or Revive clears it.
		if (PlayerState.self.GetIsVip() && m_currentHealth / (float)m_startHealth < 0.5f && !m_isAddForce) 
		{
			m_isAddForce = true;
		}
		FightUIManager.instance.SetPlayerHPPercent (m_currentHealth / (float)m_startHealth);
		if(m_currentHealth <= 0f)
		{
			// Health can keep going negative, and this guard stops later hits from reopening the
			// revive panel.
			if (!m_isDead) 
			{
				m_isDead = true;
				FightUIManager.instance.ShowRevivePanel();
			}
		}
		else
		{
			if(Random.value < -1f)
			{
				PlayerShoot.instance.BeingHitShake();
			}
		}
	}

	/// <summary>
	///	主角加血
	/// </summary>
	/// <param name="HPNum">HP number.</param>
	public void AddHp(float HPNum)
	{
		m_recoverEffect.SetActive (true);
		m_currentHealth += HPNum;
		// Healing cannot raise health past the starting value.
		if (m_currentHealth >= m_startHealth) 
		{
			m_currentHealth = m_startHealth;
		}
		if (m_currentHealth / (float)m_startHealth > 0.5f) 
		{
			m_isAddForce = false;
		}
		FightUIManager.instance.SetPlayerHPPercent (m_currentHealth / (float)m_startHealth);
	}
	/// <summary>
	/// 获得当前的生命百分百
	/// </summary>
	public float GetHealthPercent()
	{
		return m_currentHealth / (float)m_startHealth;
	}

	/// <summary>
	/// 主角复活
	/// </summary>
	public void Revive()
	{
		m_recoverEffect.SetActive (true);
		m_currentHealth = m_startHealth;
		m_isAddForce = false;
		m_isDead = false;
		FightUIManager.instance.SetPlayerHPPercent (m_currentHealth / (float)m_startHealth);
	}
}
