/*
 * Tracks health for an enemy moved by DoubleGunMove. While a floating bar slot is held, Update
 * keeps it above the enemy and releases it after m_timeHealthHide seconds without a surviving hit.
 * TakeDamage subtracts damage and shows damage numbers. The first lethal hit runs the full death
 * sequence: sound, effects, optional next spawn, pointer removal, coin, diamond and ammo rewards,
 * the SceneManager notice, the death animation and disabling of movement. SelfDestruction only
 * releases the bar and sends the death notice.
 */
using UnityEngine;

public class DoubleGunHealth : MonoBehaviour {

	public GameObject m_shadow;//影子
	private Camera m_mainCamera;
	private float m_startHealth;     //起始生命值
	private float m_currentHealth;   //当前生命值
	private bool m_isDead;           //是否死亡
	private float m_timerHealth;
	[Tooltip("血条过多久消失")]
	public float m_timeHealthHide;
	/// <summary>
	/// -1 means no bar slot is held; otherwise it is the slot index returned by
	/// GetAvaliableHealthBar.
	/// </summary>
	private int m_healthBarNum = -1;
	public GameObject m_bloodEffect;
	public GameObject m_electricParticle;
	public AudioSource[] m_deadAudio;
	private DoubleGunMove m_move;
	//掉落
	public int m_assaultRifleBulletNumDrop = 15; //死亡掉落步枪子弹数
	public int m_shotGunBulletNumDrop = 3; //死亡掉落霰弹枪子弹数
	public int m_addCoinNum = 50; //死亡给与金币数量
	// 动态数据
	public float m_b = 500f;             // 基底

	// Use this for initialization
	void Start () {
		// Example: m_b 500, level id 2 and difficulty 0.5 give 500 + 300 = 800, then 800*1.5 =
		// 1200.
		m_startHealth = m_b + m_b * 0.3f * PlayerState.self.GetCurLevelId();
		m_startHealth += m_startHealth * PlayerState.self.GetLevelDifficultyValue();
		m_mainCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
		m_currentHealth = m_startHealth;
		m_move = GetComponent<DoubleGunMove>();
		if(m_timeHealthHide <= 0)
		{
			Debug.LogError("血条消失时间错误");
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(m_healthBarNum >= 0)
	    {
	        if(!m_isDead)
	        {
	            m_timerHealth += Time.deltaTime;
	            Vector3 screenPos = m_mainCamera.WorldToScreenPoint(transform.position + new Vector3(0,5.8f,0));
	            FightUIManager.instance.SetHealthBar(m_healthBarNum, screenPos, m_currentHealth/m_startHealth);
				
				// m_timerHealth is reset by every surviving hit, so the bar hides only after this
				// long without one.
				if(m_timerHealth >= m_timeHealthHide)
				{
					m_timerHealth = 0;
					FightUIManager.instance.SetHealthBar(false, m_healthBarNum);
					m_healthBarNum = -1;
				}
	        }
			else
			{
				FightUIManager.instance.SetHealthBar(false, m_healthBarNum);
				m_healthBarNum = -1;
			}
	    }
	}
	
	public float StartHealth
	{
		get{return m_startHealth;}
	}
	
	public bool IsDead
	{
		get{return m_isDead;}
	}

	
	public void TakeDamage(float damage, bool isHeadShot, bool isCriticalHit, GunType gunType)
	{
		m_currentHealth -= damage;
		//雷神之锤特效
		if(gunType == GunType.Gatlin)
		{
			m_electricParticle.SetActive(true);
		}
		//扣血显示
		if(m_currentHealth > 0) //排除死亡时产生的显示
		{
			Vector3 screenPos = m_mainCamera.WorldToScreenPoint(transform.position + new Vector3(0,5.8f,0));
	        // The integer Random.Range(-4,4) yields -4 to 3, and the cast truncates: 20.7 + 3
	        // shows as 23.
	        int curDamage = (int)(damage+Random.Range(-4,4));
			if(isCriticalHit)
				FightNumManager.instance.ShowCriticalNum(curDamage, screenPos);
		}
		//排除与暴击值相同情况下的显示
		if(!m_isDead)
		{
			Vector3 screenPos = m_mainCamera.WorldToScreenPoint(transform.position + new Vector3(0,5.8f,0));
	        int curDamage = (int)(damage+Random.Range(-4,4));
			if(!isCriticalHit)
				FightNumManager.instance.ShowNormalNum(curDamage, screenPos);
		}
		//死亡处理
		if(m_currentHealth <= 0)
		{
			//将已死亡的敌人血条收起来
			if(m_healthBarNum >= 0)
			{
				FightUIManager.instance.SetHealthBar(false, m_healthBarNum);
				m_healthBarNum = -1;
			}
			//曾经没有死亡则执行死亡操作
			if(!m_isDead)
			{
				if(m_deadAudio.Length >= 1)
				{
					// Plays one randomly chosen clip, if any are assigned.
					m_deadAudio[Random.Range(0,m_deadAudio.Length)].Play();
				}
				m_shadow.SetActive(false);
				m_bloodEffect.SetActive(true);
				m_isDead = true;
				//死亡之后判断是否会触发生成节点
				if(SceneManager.instance.m_isUnlimitedScene && SceneManager.instance.m_isUnlimitedSceneNumConstant)
				{
					// 无尽关卡中，不创建敌兵
				}
				else if(m_move.EnemyStartInfo.m_isDeathToCreateNext)
				{
					//死亡创建
					StartCoroutine(SceneManager.instance.GenerateEnemy(m_move.EnemyStartInfo.m_timeToCreateNext, 
					                                                   m_move.EnemyStartInfo.m_next));
				}
				
				//消去指针
				if(m_move.PointerNum >= 0)
				{
					FightUIManager.instance.SetEnemyPointer(false, m_move.PointerNum); 
					m_move.PointerNum = -1;
				}
				
				//爆头的效果
				Vector3 screenPos = m_mainCamera.WorldToScreenPoint(transform.position + new Vector3(0,5.8f,0));
				FightNumManager.instance.HeadShot(isHeadShot,screenPos); 
				
				//死亡之后掉落金币
				Vector3 startPos = m_mainCamera.WorldToScreenPoint(transform.position + new Vector3(0,2f,0));
				Vector3 endPos = m_mainCamera.WorldToScreenPoint(transform.position + new Vector3(0,7f,0));
				StartCoroutine(FightUIManager.instance.CoinMove1(startPos,endPos,m_addCoinNum));
				//爆头额外掉钻石
				if(isHeadShot)
				{
					//死亡之后掉落钻石
					startPos = m_mainCamera.WorldToScreenPoint(transform.position + new Vector3(0,1.5f,0));
					endPos = m_mainCamera.WorldToScreenPoint(transform.position + new Vector3(0,6f,0));
					FightUIManager.instance.DiamondMove(startPos,endPos);
				}
				// Drops rifle and shotgun ammo at the enemy's position.
				PlayerShoot.instance.AddRewardBullet(transform.position, m_assaultRifleBulletNumDrop,m_shotGunBulletNumDrop);
				//触发死亡操作
				SceneManager.instance.EnemyDeathManager(gameObject, m_move.IsTarget);
				//敌人死亡的动画
				m_move.DeathAnim();
				//禁用运动脚本
				m_move.enabled = false;
			}
		}
		else
		{
			//用来等到血条的值为空，也就是说血条不出现
			if(m_healthBarNum < 0)
			{	
				// The first surviving hit takes a bar slot, and Update starts drawing it on the
				// next frame.
				m_healthBarNum = FightUIManager.instance.GetAvaliableHealthBar(); 
				
			}
			else
			{
				m_timerHealth = 0;
			}
			
		}
	}
	
	/// <summary>
	/// Unlike a lethal hit, this gives no rewards, sound, effects or animation, and the movement
	/// script stays enabled.
	/// </summary>
	public void SelfDestruction()
	{
		//将已死亡的敌人血条收起来
		if(m_healthBarNum >= 0)
		{
			FightUIManager.instance.SetHealthBar(false, m_healthBarNum);
			m_healthBarNum = -1;
		}
		//曾经没有死亡则执行死亡操作
		if(!m_isDead)
		{
			m_isDead = true;
			//触发死亡操作
			SceneManager.instance.EnemyDeathManager(gameObject, m_move.IsTarget);
		}
	}
}
