/*
 * Handles the double gun's firing while DoubleGunMove sets IsShoot or IsProvoke. Each
 * m_timeBetweenTwoBullets it ejects shells, and while shooting it has a 0.2 chance to damage the
 * PlayerHealth on the main camera. Muzzle fire stays on while either flag is set.
 */
using System;

using UnityEngine;

public class DoubleGunShoot : MonoBehaviour
{
	GameObject m_target;
	public float m_damage;

	public Transform[] m_shellPos;
	public GameObject[] m_gunFire;


	bool m_isShoot;
	bool m_isProvoke;
	float m_timerShoot;//枪支触发时间

	public float m_timeBetweenTwoBullets;

	public float m_b = 5f;

	// Use this for initialization
	void Start()
	{
		// Damage grows with the level and the difficulty. With m_b 5 at level 3, damage is 5 +
		// 5·0.2·3 = 8, and a difficulty value of 0.5 raises it to 12.
		m_damage = m_b + m_b * 0.2f * PlayerState.self.GetCurLevelId();
		m_damage += m_damage * PlayerState.self.GetLevelDifficultyValue();

		m_target = GameObject.FindGameObjectWithTag("MainCamera");
	}

	// Update is called once per frame
	void Update()
	{
		// The timer runs even while idle, so the first shot after IsShoot turns on can fire at
		// once.
		m_timerShoot += Time.deltaTime;
		if (m_isShoot)
		{
			SetGunFire(true);
			Shoot();
		}
		else if(m_isProvoke)//挑衅
		{
			// Provoking shares the shooting rhythm but only ejects shells.
			if (m_timerShoot > m_timeBetweenTwoBullets)
			{
				ShowBulletShell();//子弹炸壳的生成

				m_timerShoot = 0;
			}
			SetGunFire(true);
		}
		else
		{
			SetGunFire(false);
		}
	}

	public bool IsShoot { get { return m_isShoot; } set { m_isShoot = value; } }

	public bool IsProvoke { set { m_isProvoke = value; } }

	//激活火光效果
	void SetGunFire(bool state)
	{
		for (int i = 0; i < m_gunFire.Length; i++)
		{
			m_gunFire[i].SetActive(state);
		}
	}


	void ShowBulletShell()
	{
		for (int i = 0; i < m_shellPos.Length; i++)
		{
			SceneManager.instance.ShowBulltShell(m_shellPos[i], transform.position.y);
		}
	}

	void Shoot()//枪支射击子弹产生
	{
		if (m_timerShoot < m_timeBetweenTwoBullets)
		{
			return;
		}
		else
		{
			m_timerShoot = 0;
		}
		// Each volley has a 0.05 chance to play the stray-bullet sound, whether or not it hits.
		if (UnityEngine.Random.value <= 0.05f)
		{
			FightUIManager.instance.PlayStrayBulletAuido();
		}

		ShowBulletShell();//子弹炸壳的生成

		if (UnityEngine.Random.value <= 0.2f)
		{
			m_target.GetComponent<PlayerHealth>().TakeDamage(m_damage);
			DisplayShotManager.instance.Play();
		}
	}
}
