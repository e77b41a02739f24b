/*
 * Drives a sword enemy through its life. Start collects patrol points and plays a one-second
 * sword-drawing step. Update then walks the enemy along those points by interpolation; from the
 * last point on it chases the camera object until it is within m_distanceBetweenPlayer, and then
 * alternates stand and swing animations on a timer. Dizzy, Hurt and Death are called from outside:
 * dizziness pauses all movement and actions for m_timeDizzy seconds, and a hurt blocks actions for
 * half a second. SetInfo must run before Start, because Start reads the spawn point that SetInfo
 * stores.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BareHeadedMove : MonoBehaviour {

	private EnemyStartInfo m_enemyStartInfo;
	private Animator m_anim;
	private AnimatorHashID m_hash;
	private Transform m_enemyStart; //出生点
	private GameObject m_player;    
	private Transform[] m_bones;     //组织骨骼
	//巡逻 - 移动
	private List<Transform> m_pathPointL = new List<Transform>();
	private Transform m_startPos, m_endPos;  //移动的起点和终点
	public float m_moveSpeed = 1f;      //移动速度
	private bool  m_isMove;         //是否需要移动
	/// <summary>
	/// Becomes true only while the enemy stands at its last point within reach of the player, and
	/// gates the action timer.
	/// </summary>
	private bool  m_isAct;          //可以开始动作
	private bool  m_isTarget;       //这个敌人是否是目标
	private bool  m_isLock;         //判断是否锁定
	private float m_timerAction;    //动作计时
	/// <summary>
	/// Starts at 0, so the first acting frame calls Attack at once; StandByAnim then sets 0.5 s and
	/// WaveSwordAnim sets 1 s, giving a repeating stand 0.5 s, swing 1 s cycle.
	/// </summary>
	private float m_currentActionTime;    //当前动作需要的时间
	private float m_timerMove;      //移动计时
	private bool m_isAttack;  //是否攻击
	private float m_moveTime; //移动时间
	private PointInfo m_currentPointInfo; //当前节点信息
	private int m_currentPointNum; //怪物当前处在的节点
	//状态
	public GameObject m_scabbard;       //剑鞘
	private bool m_isDizzy;         //判断是否被眩晕
	private float m_timerDizzy = 0f;//眩晕计时器
	public float m_timeDizzy = 4f;  //眩晕时长
	//攻击
	public AudioSource m_sliceAudioSource; //挥舞声
	/// <summary>
	/// The inspector value is overwritten in Start.
	/// </summary>
	public float m_damage = 15f; //伤害值
	//距离
	public float m_distanceBetweenPlayer; //与玩家保持的距离
	//动态数据
	public float m_b = 5f;
	//健康指数
	private BareHeadedHealth m_health;
	
	public bool IsTarget
	{
		get{return m_isTarget;}
	}
	// Use this for initialization
	void Start () {

		// Example: m_b 5, level id 2 and difficulty 0.5 give 5 + 5*0.2*2 = 7, then 7 + 7*0.5 =
		// 10.5.
		m_damage = m_b + m_b * 0.2f * PlayerState.self.GetCurLevelId();
		m_damage += m_damage * PlayerState.self.GetLevelDifficultyValue();
		
		m_health = GetComponent<BareHeadedHealth>();
		m_hash = GameObject.FindGameObjectWithTag("GameController").GetComponent<AnimatorHashID>();
		m_anim = GetComponent<Animator>();
		// The player is the object tagged MainCamera; distance, facing and damage all use it.
		m_player = GameObject.FindGameObjectWithTag("MainCamera");
		if(m_moveSpeed <= 0)
		{
			print(gameObject+"移动速度出错");
		}
		// Makes child rigidbodies kinematic and colliders triggers before any movement starts.
		EndRagdoll();
		InitPoint();
		// The next spawn is scheduled right away with the delay and next spawn taken from
		// EnemyStartInfo, whether or not this enemy dies.
		StartCoroutine(SceneManager.instance.GenerateEnemy(m_enemyStartInfo.m_timeToCreateNext, m_enemyStartInfo.m_next));
		//设置移动
		m_isMove = false;
		// With zero or one point no segment is set, and Update goes straight to the chase branch,
		// because m_currentPointNum 0 is already >= Count-1.
		if(m_pathPointL.Count > 1)
		{
			SetDestination(m_pathPointL[0], m_pathPointL[1]);
		}
		// m_isMove stays false until this coroutine finishes, so Update does not move the enemy
		// during the draw.
		StartCoroutine(ExtractSword());
	}
	
	// Update is called once per frame
	void Update () {
		if(!m_health.IsDead)
		{
			if(!m_isDizzy)
			{
				if(m_isMove)
				{
					//先警觉自己的位置
					if (m_currentPointNum >= m_pathPointL.Count-1)
					{
						// The introduction is shown only the first time any enemy of this kind
						// reaches its final point, tracked by flag 1.
						if (!PlayerState.self.GetIsVisitSolider(1))
						{
							PlayerState.self.SetVisitSolider(1);
							EnemyIntroduce.instance.StartIntroduce(gameObject);
						}
						// The player's y is replaced with the enemy's own, so this is a horizontal
						// distance.
						float dis = Vector3.Distance(transform.position, new Vector3(m_player.transform.position.x,transform.position.y,m_player.transform.position.z));
						if (dis > m_distanceBetweenPlayer)
						{
							m_isAct = false;
							m_anim.SetInteger(m_hash.m_state, 2);//Run
							transform.LookAt(new Vector3(m_player.transform.position.x,transform.position.y,m_player.transform.position.z));
							transform.Translate(Vector3.forward * Time.deltaTime * m_moveSpeed);
						}
						else
						{
							m_isAct = true;
						}
					}
					else
					{
						//移动
						m_timerMove += Time.deltaTime;
						// Lerp clamps t at 1, so the frame that overshoots lands exactly on the
						// end point. Example: distance 6 at speed 1 gives m_moveTime 6, and after
						// 3 s the enemy is halfway.
						transform.position = Vector3.Lerp(m_startPos.position, m_endPos.position, m_timerMove/m_moveTime);
						transform.LookAt(new Vector3(m_endPos.position.x,transform.position.y,m_endPos.position.z));
						if (m_timerMove >= m_moveTime)
						{
							m_currentPointNum ++;
							// m_currentPointInfo is the point just reached, which may trigger
							// self-destruction.
							m_currentPointInfo = m_pathPointL[m_currentPointNum].GetComponent<PointInfo>();
							//是否触发自毁
							if (m_currentPointInfo.m_isSelfDestruction)
							{
								m_health.SelfDestruction();
							}
							m_timerMove = 0;
							// After the final point no new segment is set, and on the next frame
							// the chase branch takes over.
							if (m_currentPointNum < m_pathPointL.Count-1)
							{
								SetDestination(m_pathPointL[m_currentPointNum], m_pathPointL[m_currentPointNum+1]);
							}
						}
					}
				}
				
				//动作
				if(m_isAct && !m_isLock)
				{
					m_timerAction += Time.deltaTime;
					if(m_timerAction >= m_currentActionTime)
					{
						m_timerAction = 0;
						Attack();
					}
				}
			}
			else
			{
				m_timerDizzy += Time.deltaTime;
				// An acting enemy gets its animation back from the next Attack, so Run is restored
				// only when it is not acting.
				if(m_timerDizzy >= m_timeDizzy)
				{
					//眩晕解除
					m_timerDizzy = 0;
					m_isDizzy = false;
					if(!m_isAct)
					{
						RunAnim();
					}
				}
			}
		}
	}
	
	//设置怪物生成位置
	public void SetInfo(Transform t) {
		m_enemyStart = t;
		m_enemyStartInfo = m_enemyStart.GetComponent<EnemyStartInfo>();
	}
	
	//初始化怪物巡逻节点
	private void InitPoint()
	{
		int num = 0;
		// Collects children p1, p2, … up to the first missing number; children p1, p2 and p4 yield
		// two points.
		Transform t = m_enemyStart.FindChild("p"+(num+1));
		while(t != null)
		{
			m_pathPointL.Add(t);
			num++;
			t = m_enemyStart.FindChild("p"+(num+1));
		}
	}
	
	//设置移动属性（起始点，目标点，移动速度）
	private void SetDestination(Transform start, Transform end)
	{
		m_startPos = start;
		m_endPos = end;
		// Travel time in seconds is distance divided by speed.
		m_moveTime = Vector3.Distance(start.position, end.position)/m_moveSpeed;
	}
	
	//抽剑
	private IEnumerator ExtractSword()
	{
		m_anim.SetInteger(m_hash.m_state, 1);//上剑
		yield return new WaitForSeconds(1f);
		m_scabbard.SetActive(false);
		m_isMove = true;
		// Keeps a death animation that started during the draw from being replaced by Run.
		if(!m_health.IsDead)
		{
			RunAnim();
		}
	}
	
	//挥舞剑砍人
	private void WaveSword()
	{
		m_sliceAudioSource.Play();
		FightUIManager.instance.ShowSwordSlice();
		// Damage goes to the PlayerHealth on the camera object.
		m_player.GetComponent<PlayerHealth>().TakeDamage(m_damage);
	}
	
	//攻击
	private void Attack()
	{
		// Each call flips between the stand and swing animations, which also sets how long until
		// the next call.
		if(m_isAttack)
		{
			m_isAttack = false;
			WaveSwordAnim();
		}
		else
		{
			m_isAttack = true;
			StandByAnim();
		}
	}
	
	//奔跑
	private void RunAnim()
	{
		m_anim.SetInteger(m_hash.m_state, 2);//Run
	}
	
	//待机
	private void StandByAnim()
	{
		m_anim.SetInteger(m_hash.m_state, 0);//Stand
		m_currentActionTime = 0.5f;
	}
	
	//挥舞剑
	private void WaveSwordAnim()
	{
		m_anim.SetInteger(m_hash.m_state, 3);//Wave
		m_currentActionTime = 1f;
	}
	
	public void Dizzy()
	{
		m_isDizzy = true;
		m_timerDizzy = 0;
		m_anim.SetInteger(m_hash.m_state, 7);
		m_health.Dizzy();
	}
	
	public void Hurt()
	{
		// Hurts are ignored while dizzy, so the dizzy state and its animation stay in place.
		if(m_isDizzy)
			return;
		m_isLock = true;
		StartCoroutine(HurtAnim());
	}
	
	private IEnumerator HurtAnim()
	{
		m_anim.SetInteger(m_hash.m_state, 4);//Hurt
		yield return new WaitForSeconds(0.5f);
		m_isLock = false;
		// An infinite timer makes the next acting frame call Attack at once, which replaces the
		// hurt animation.
		m_timerAction = float.PositiveInfinity;
	}
	
	public void Death()
	{
		// Picks death state 5 or 6 with equal chance.
		int num = Random.value < 0.5f ? 5 : 6;
		m_anim.SetInteger(m_hash.m_state, num);
	}
	
	//通过这个去把骨骼的交互给关闭
	private void EndRagdoll()
	{
		// GetComponentsInChildren also returns this object's own transform.
		m_bones = GetComponentsInChildren<Transform>();
		foreach(Transform bone in m_bones)
		{
			if(bone.rigidbody)
			{
				bone.rigidbody.isKinematic = true;
			}
			if(bone.collider)
			{
				bone.collider.isTrigger = true;
			}
		}
	}
}
