/*
 * Tracks one enemy's hit points, its floating health bar and damage numbers, and runs its death
 * once. Start scales the base health by level and difficulty. TakeDamage lowers it and borrows a
 * bar slot from FightUIManager on a hit the enemy survives; on a killing hit it plays the death
 * effects and rewards, then hands off to SceneManager and BareHeadedMove. Update keeps the
 * borrowed bar above the enemy and gives it back after m_timeHealthHide seconds without a hit, or
 * once the enemy is dead.
 */
using UnityEngine;

public class BareHeadedHealth : MonoBehaviour {

	public GameObject m_shadow;
	private float m_startHealth;
	private float m_currentHealth;

	/// <summary>
	/// Index of the FightUIManager health bar slot in use; -1 means none is held, and every path
	/// that hides the bar sets it back to -1.
	/// </summary>
	private int m_healthBarNum = -1;

	private Camera m_mainCamera;

	private bool m_isDead;

	private float m_timerHealth;	//计时，到时血条消失，重新计时
	public float m_timeHealthHide;

	public GameObject m_bloodEffect;

	private bool m_isTarget;
	
	public int m_assaultRifleBulletNumDrop = 5;
	public int m_shotGunBulletNumDrop = 1;
	public int m_addCoinNum = 5;			//死亡掉落河蟹币的数量

	public GameObject m_electricParticle;

	public AudioSource[]m_deadAudio;

	public float m_b = 70;

	private BareHeadedMove m_move;

	public float StartHealth {
		get {
			return m_startHealth;
		}
	}

	public bool IsDead {
		get {
			return m_isDead;
		}
	}

	// Use this for initialization
	void Start () {
		// Example: m_b 70 at level id 2 gives 70 + 70 × 0.3 × 2 = 112, and a difficulty value of
		// 0.5 then raises it to 168.
		m_startHealth = m_b + m_b * 0.3f * PlayerState.self.GetCurLevelId ();
		m_startHealth += m_startHealth * PlayerState.self.GetLevelDifficultyValue ();
		m_mainCamera = GameObject.Find ("Main Camera").GetComponent<Camera> ();
		m_move = GetComponent<BareHeadedMove> ();
		m_currentHealth = m_startHealth;

		if (m_timeHealthHide <= 0) {
			Debug.LogError ("血条消失时间错误");
		}
	}

	void Update(){

		//没有进行血条绘制，不用更新
		if (m_healthBarNum >= 0) {
			if (!m_isDead) {
				m_timerHealth += Time.deltaTime;
				Vector3 pos = m_mainCamera.WorldToScreenPoint (transform.position + new Vector3 (0, 5.8f, 0));
				FightUIManager.instance.SetHealthBar (m_healthBarNum, pos, m_currentHealth / m_startHealth);

				if (m_timerHealth >= m_timeHealthHide) {

					
					//血条恢复
					m_timerHealth = 0;
					FightUIManager.instance.SetHealthBar (false,m_healthBarNum);
					m_healthBarNum = -1;
				}
			} else {
				FightUIManager.instance.SetHealthBar (false,m_healthBarNum);
				m_healthBarNum = -1;
			}
		}

	}

	//受伤
	public void TakeDamage(float damage,bool isHeadShot,bool isCriticalHit)
	{
		m_currentHealth -= damage;

		if (m_currentHealth > 0) {
			Vector3 pos = m_mainCamera.WorldToScreenPoint (transform.position + new Vector3 (0, 5.8f, 0));
			// The shown number is the damage plus a random integer from -4 to 3, truncated, so 20
			// damage can show anything from 16 to 23.
			int value = (int)(damage + Random.Range (-4, 4));
			if (isCriticalHit) {
				FightNumManager.instance.ShowCriticalNum (value, pos);
			}
		}
		// m_isDead is still false during the killing hit, so a normal number shows on it too,
		// while a critical number only shows on hits the enemy survives.
		if (!m_isDead) {
			Vector3 normalNum = m_mainCamera.WorldToScreenPoint (transform.position + new Vector3 (0, 5.8f, 0));
			int value = (int)(damage + Random.Range (-4, 4));
			if (!isCriticalHit) {
				FightNumManager.instance.ShowNormalNum (value, normalNum);
			}
		}

		if (m_currentHealth <= 0) {

			//消失血条
			if (m_healthBarNum >= 0) {
				FightUIManager.instance.SetHealthBar (false, m_healthBarNum);
				m_healthBarNum = -1;
			}

			// Health keeps falling on hits after death, so this flag makes the sound, rewards and
			// death report happen only once.
			if (!m_isDead) {
				m_deadAudio [Random.Range (0, m_deadAudio.Length)].Play ();
				m_shadow.SetActive (false);
				m_bloodEffect.SetActive (true);
				m_isDead = true;
				//爆头数字
				Vector3 pos = m_mainCamera.WorldToScreenPoint (transform.position + new Vector3 (0, 5.8f, 0));
				FightNumManager.instance.HeadShot (isHeadShot, pos);


				//增加河蟹币
				Vector3 startPosCoin = m_mainCamera.WorldToScreenPoint (transform.position + new Vector3 (0, 2.0f, 0));
				Vector3 endPosCoin = m_mainCamera.WorldToScreenPoint (transform.position + new Vector3 (0, 7.0f, 0));
				StartCoroutine(FightUIManager.instance.CoinMove1 (startPosCoin, endPosCoin,m_addCoinNum));

				//增加珍珠
				if (isHeadShot) {
					Vector3 startPos = m_mainCamera.WorldToScreenPoint (transform.position + new Vector3 (0, 1.5f, 0));
					Vector3 endPos = m_mainCamera.WorldToScreenPoint (transform.position + new Vector3 (0, 6f, 0));
					FightUIManager.instance.DiamondMove (startPos, endPos);
				}

				SceneManager.instance.EnemyDeathManager (gameObject,m_move.IsTarget);
				m_move.Death ();
				m_move.enabled = false;
			}
		} else {
			
			if (Random.value <= 0.5f) {
				m_move.Hurt();
			}
			//把血条显示出来
			if (m_healthBarNum < 0) {
				// A hit while a bar is already held only restarts the hide timer instead of taking
				// a second slot.
				m_healthBarNum = FightUIManager.instance.GetAvaliableHealthBar ();
			} else {
				//计时清零重新计时
				m_timerHealth = 0;
			}
		}
	}

	//眩晕效果
	public void Dizzy()
	{
		m_electricParticle.SetActive (true);
	}

	//自杀
	public void SelfDestruction()
	{
		if (m_healthBarNum >= 0) {
			FightUIManager.instance.SetHealthBar (false, m_healthBarNum);
			m_healthBarNum = -1;
		}

		if (!m_isDead) {
			m_isDead = true;
			SceneManager.instance.EnemyDeathManager (gameObject,m_move.IsTarget);
		}
	}
}
