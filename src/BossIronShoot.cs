/*
 * Handles the boss's ranged attacks. Damage scales with the current level id and difficulty. Shoot
 * shows every muzzle flash and hits the player with probability m_hitPlyerRate. LaunchMissile
 * takes the first inactive missile from a pool of ten built in Start, places it at m_missilePos
 * and sends it toward the camera object.
 */
using UnityEngine;
using System.Collections.Generic;

public class BossIronShoot : MonoBehaviour {

	private float m_damage;
	public GameObject[] m_gunFire; // 枪口火光
	public float m_hitPlyerRate = 0.5f; // 击中玩家的概率
	public GameObject m_missile;
	public Transform m_missilePos;
	private GameObject m_player;
	private List<GameObject> m_missileList = new List<GameObject>();

	// 动态数据
	public float m_b = 10f; // 基础值
	
	// Use this for initialization
	void Start () {
		m_damage = m_b + m_b * 0.2f * PlayerState.self.GetCurLevelId();
		m_damage += m_damage * PlayerState.self.GetLevelDifficultyValue();
		m_player = GameObject.FindGameObjectWithTag("MainCamera");
		InitMissile();
	}
	
	//初始化导弹
	private void InitMissile()
	{
		// The pool is fixed at ten, so while all ten missiles are active LaunchMissile does
		// nothing.
		for(int i=0; i<10; i++)
		{
			GameObject temp = Instantiate(m_missile) as GameObject;
			temp.SetActive(false);
			m_missileList.Add(temp);
		}
	}
	
	
	
	//射击和部分动画调用的函数
	public void Shoot()
	{
		int length = m_gunFire.Length;
		for(int i=0; i<length; i++)
			m_gunFire[i].SetActive(true);
		// Random.value lies in [0,1], so a rate of 0.5 hits on about half the shots.
		if(Random.value <= m_hitPlyerRate)
			PlayerHealth.instance.TakeDamage(m_damage);
	}
	
	//发射导弹
	public void LaunchMissile()
	{
		for(int i=0; i<m_missileList.Count; i++)
		{
			if(!m_missileList[i].activeSelf)
			{
				m_missileList[i].SetActive(true);
				m_missileList[i].transform.position = m_missilePos.position;
				m_missileList[i].GetComponent<Missile>().Move(1f,m_player, false);
				break;
			}
		}
	}
}
