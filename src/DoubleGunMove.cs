/*
 * Runs one double-gun enemy's behaviour, one frame at a time. SetInfo must hand over the spawn
 * Transform before Start runs, because Start reads its EnemyStartInfo and its child points. Once
 * awake, the enemy walks the "p" path points in order, then wanders at random among the "x" stroll
 * points. At each stop RandomAction picks the next animation. Before WakeUp, a talking enemy keeps
 * switching idle animations and a patrolling one paces back and forth along the path. Firing is
 * left to DoubleGunShoot through its IsShoot and IsProvoke flags, and FixedUpdate keeps the
 * exclamation and pointer markers over the enemy on screen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DoubleGunMove : MonoBehaviour
{
	GameObject m_target;
	Camera m_mainCamera;
	/// <summary>
	/// Set only by SetInfo; Start reads it without a null check.
	/// </summary>
	EnemyStartInfo m_enemyStartInfo;
	Animator m_anim;
	AnimatorHashID m_hash;//用于Animator的传参

	Transform m_enemyStart;
	/// <summary>
	/// InitPoint fills this list from children named p1, p2, … and the stroll list from x1, x2, ….
	/// Each scan stops at the first missing number, so any points after a gap are ignored.
	/// </summary>
	List<Transform> m_pathPointList = new List<Transform>();
	List<Transform> m_strollPointList = new List<Transform>();

	int m_currentPointNum;      //当前点的个数
	PointInfo m_currentPointInfo;  //当前点的信息
	float m_timerWait;      //等待时间计时器
	bool m_isMove;      //在坐标中是否移动

	float m_timerMove;     //移动时间计时器
	bool m_isPathToStroll;   //是否往游荡路线前进
	float m_moveTime;       //移动时间
	public float m_moveSpeed;	//移动速度

	Vector3 m_statrtPos;   //开始坐标点
	Vector3 m_endPos;      //结束坐标点

	float m_timerAction;   //动作时间计时器
	float m_currentActionTime;//当前动作总时间
	bool m_isSetDestination;//是否被打击移动过
	bool m_isTarget;    //是否被狙击镜扫描

	bool m_isReachGround = true;
	bool m_isJump;    //是否跳下会从空中落下
	public float m_jumpTime = 0.5f;   //跳落速度
	float m_timerJump;//跳落计时器
	public Transform m_pointerPos;
	public float m_pointerUpdateTime = 3f;  //提示标记更新时间
	float m_timerPointer;//提示标记计时器
	/// <summary>
	/// -1 means no pointer marker is held; any other value is a FightUIManager marker index, which
	/// FixedUpdate releases again.
	/// </summary>
	int m_pointerNum = -1;//提示标记序号

	bool m_isWake = true;//苏醒

	bool m_isTalk;      //是否对话
	bool m_isPatrol;    //是否巡逻
	bool m_isPatrolReverse;//是否回头往巡逻点的反方向移动
	float m_timerTalk;//对话时间计时器
	float m_currentTalkTime;//当前对话时间

	/// <summary>
	/// Uses the same -1 convention as m_pointerNum, for the exclamation mark taken in WakeUp.
	/// </summary>
	int m_excalmatoryMarkNum = -1; //不良状态标记序号
	float m_timerExcalmatoryMark; //不良状态标记计时器

	int m_num;
	DoubleGunActionType m_nextActionType;
	DoubleGunShoot m_shoot;
	DoubleGunHealth m_health;

	bool m_isFirstGenerateOther = true; //是否是第一次生成下一个（无限关卡专用）

	// Use this for initialization
	void Start()
	{
		m_hash = GameObject.FindGameObjectWithTag("GameController").GetComponent<AnimatorHashID>();

		m_anim = GetComponent<Animator>();

		m_target = GameObject.FindGameObjectWithTag("MainCamera");
		m_mainCamera = m_target.GetComponent<Camera>();
		m_shoot = GetComponent<DoubleGunShoot>();
		m_health = GetComponent<DoubleGunHealth>();

		// Aim is the first action played at a stop that has a wait time.
		m_nextActionType = DoubleGunActionType.Aim;

		// InitPoint reads m_pathPointList[0], so the spawn Transform must have a p1 child.
		InitPoint();

		m_isJump = m_enemyStartInfo.m_isJump;
		//初始化的时候，如果isJump为false，代表在地板上，目的是播放死亡动画的时候，如果没有碰撞地面则不会停止播放死亡动画并直接消失
		if (!m_isJump)
		{
			m_isReachGround = true;
            m_anim.SetInteger(m_hash.m_state, (int)m_currentPointInfo.m_doubuleGunAction);
		}
		else
		{
			m_isReachGround = false;
			// A jumping enemy starts 20 units above its spawn, stands, and sets m_isReachGround to
			// false.
			transform.position += new Vector3(0, 20, 0);
			m_statrtPos = transform.position;
			m_anim.SetInteger(m_hash.m_state, (int)DoubleGunActionType.Stand);
		}
		EndRagdoll();

		//生成下一个敌人
		//因为无限关卡不允许同时触发生成第二轮的bug，因此生成第二轮的时候，会关闭生成本脚本的开关，再生成下一轮时，会和其他的敌人一样
		if (SceneManager.instance.m_isUnlimitedScene && SceneManager.instance.m_isUnlimitedSceneNumConstant)
		{
			if (m_isFirstGenerateOther)
			{
				m_isFirstGenerateOther = false;
				if (!m_enemyStartInfo.m_isDeathToCreateNext)
				{
					StartCoroutine(SceneManager.instance.GenerateEnemy(0f, m_enemyStartInfo.m_next));
				}
			}
		}
		else
		{
			if (!m_enemyStartInfo.m_isDeathToCreateNext)
			{
				StartCoroutine(SceneManager.instance.GenerateEnemy(m_enemyStartInfo.m_timeToCreateNext, m_enemyStartInfo.m_next));
			}
		}

		// Takes the text between the first and second 'y' of the spawn name, so "Enemy12" gives
		// 12; a name without 'y' followed by digits makes int.Parse or the index throw.
		string[] tempStr = m_enemyStart.name.Split('y');
		m_num = int.Parse(tempStr[1]);

		m_isTarget = m_enemyStartInfo.m_isTarget;

		if (m_moveSpeed <= 0)
		{
			UnityEngine.Debug.LogError("" + gameObject + "移动速度错误");
		}

		// Both talking and patrolling keep m_isWake false, so Update runs their branch until
		// WakeUp is called.
		m_isTalk = m_enemyStartInfo.m_isTalk; 
		if (m_isTalk)
		{
			m_isWake = false;   
			RandomTalk();
		}


		m_isPatrol = m_enemyStartInfo.m_isPatrol;
		if (m_isPatrol)
		{
			m_isWake = false;
		}
	}

	// Update is called once per frame
	void Update()
	{
		// A dead enemy stops all movement and action logic; FixedUpdate still clears its markers.
		if (m_health.IsDead)
		{
			return;
		}

		if (m_isWake)
		{
			if (!m_isSetDestination)
			{
				if (m_isMove)
				{
					m_timerMove += Time.deltaTime;
					// Vector3.Lerp clamps its factor to 1, so the last frame lands exactly on
					// m_endPos. With m_moveTime 2 s, the enemy is halfway after 1 s.
					transform.position = Vector3.Lerp(m_statrtPos, m_endPos, m_timerMove / m_moveTime);
					transform.LookAt(new Vector3(m_endPos.x, transform.position.y, m_endPos.z));
					//到达目的后播放对应的动作
					if (m_timerMove >= m_moveTime)
					{
						m_timerMove = 0;
						m_timerAction = 0;
						m_isMove = false;

						//在出发到终点后，判断其是否执行自杀攻击
						if (m_currentPointInfo.m_isSelfDestruction)
						{
							m_health.SelfDestruction();
						}
						//如果当前点没有等待时间的话，默认双枪会进行安逸-》再奔跑
						if (m_currentPointInfo.m_waitTime <= 0)
						{
							// With no wait time, the wait check passes on the next frame, so the
							// enemy keeps walking without playing an action.
							m_anim.SetInteger(m_hash.m_state, (int)DoubleGunActionType.Walk);
						}
						else if (m_nextActionType == DoubleGunActionType.Aim)
						{
							// Sets how long the chosen action plays before the stroll loop below
							// picks the next one.
							m_currentActionTime = 2;
							AimAnim();
						}
						else if (m_nextActionType == DoubleGunActionType.Stand)
						{
							m_currentActionTime = 2;
							StandAnim();
							RandomAction();
						}
						else if (m_nextActionType == DoubleGunActionType.Shoot)
						{
							ShootAnim();
						}
						else if (m_nextActionType == DoubleGunActionType.Provoke)
						{
							m_currentActionTime = 1.6f;
							StartCoroutine(ProvokeAnim());
						}
					}
				}
				else
				{
					m_timerWait += Time.deltaTime;
					// Once the stop's wait is over, the enemy heads for the next point: the next
					// path point, or a random stroll point.
					if (m_timerWait >= m_currentPointInfo.m_waitTime)
					{
						m_timerWait = 0;
						m_isMove = true;

						if (!m_isPathToStroll)
						{
							m_currentPointNum++;
							if (m_currentPointNum >= m_pathPointList.Count)
							{
								// Reaching the end of the path shows the introduction for soldier
								// type 3 only the first time.
								if (!PlayerState.self.GetIsVisitSolider(3))
								{
									PlayerState.self.SetVisitSolider(3);
									EnemyIntroduce.instance.StartIntroduce(gameObject);
								}
								m_isPathToStroll = true;
								m_currentPointNum = 0;
								// The first leg of the stroll starts from the enemy's current
								// position, not from a stored point.
								m_currentPointInfo = m_strollPointList[m_currentPointNum].GetComponent<PointInfo>();
                                WalkAnim();
								MoveToNextPoint(transform.position, m_strollPointList[m_currentPointNum].position);
							}
							else
							{
                                WalkAnim();
								m_currentPointInfo = m_pathPointList[m_currentPointNum].GetComponent<PointInfo>();
								// Later path legs run from the previous path point to the current
								// one. Index 0 is never used here, because the count was already
								// raised above 0.
								MoveToNextPoint(m_pathPointList[m_currentPointNum - 1].position, m_pathPointList[m_currentPointNum].position);
							}
						}
						else
						{
							if (m_strollPointList.Count > 1)
							{
								int temp = m_currentPointNum;
								// Adding 1 to Count-1 and wrapping never picks the current point.
								// With 4 points at index 1, the offsets 1, 2 and 3 give 2, 3 or 0.
								m_currentPointNum = (m_currentPointNum + UnityEngine.Random.Range(1, m_strollPointList.Count)) % m_strollPointList.Count;
                                WalkAnim();
								MoveToNextPoint(m_strollPointList[temp].position, m_strollPointList[m_currentPointNum].position);
							}
							else
							{
								// With a single stroll point the enemy stays put. The wait timer
								// keeps restarting, and the action loop below keeps cycling.
								m_isMove = false;
							}
						}
					}
				}

				// Actions cycle only while strolling and standing still; on the path, each stop
				// plays just the one action chosen on arrival.
				if (!m_isMove && m_isPathToStroll)
				{
					m_timerAction += Time.deltaTime;
					if (m_timerAction >= m_currentActionTime)
					{
						m_timerAction = 0;

						if (m_nextActionType == DoubleGunActionType.Aim)
						{
							m_currentActionTime = 2;
							AimAnim();
						}
						else if (m_nextActionType == DoubleGunActionType.Shoot)
						{
							m_currentActionTime = 2;
							ShootAnim();
						}
						else if (m_nextActionType == DoubleGunActionType.Stand)
						{
							// Stand lasts 1 s here but 2 s when chosen on arrival.
							m_currentActionTime = 1f;
							StandAnim();
							RandomAction();
						}
						else if (m_nextActionType == DoubleGunActionType.Provoke)
						{
							// The 1.7 s duration covers ProvokeAnim's 1 s plus 0.5 s before it
							// picks the next action.
							m_currentActionTime = 1.7f;
							StartCoroutine(ProvokeAnim());
						}
					}
				}
			}
		}
		else if (m_isTalk)
		{
			m_timerTalk += Time.deltaTime;
			if (m_timerTalk >= m_currentTalkTime)
			{
				m_timerTalk = 0;
				RandomTalk();
			}
		}
		else if (m_isPatrol)//非唤醒状态->巡逻点状态
		{
			// A patrolling enemy walks between path points but plays no attack actions.
			if (m_isMove)
			{
				m_timerMove += Time.deltaTime;
				transform.position = Vector3.Lerp(m_statrtPos, m_endPos, m_timerMove / m_moveTime);
				transform.LookAt(new Vector3(m_endPos.x, transform.position.y, m_endPos.z));

				if (m_timerMove >= m_moveTime)
				{
					m_isMove = false;
					m_timerMove = 0;
					if (m_currentPointInfo.m_waitTime <= 0)
					{
						m_anim.SetInteger(m_hash.m_state, (int)DoubleGunActionType.Walk);
					}
					else
					{
						m_anim.SetInteger(m_hash.m_state, (int)DoubleGunActionType.Stand);
					}
				}
			}
			else
			{
				m_timerWait += Time.deltaTime;

				if (m_timerWait >= m_currentPointInfo.m_waitTime)
				{
					m_timerWait = 0;
					m_isMove = true;

					if (!m_isPatrolReverse)
					{
						m_currentPointNum++;

						// Patrol bounces between the path ends. Example: 4 points reach index 4,
						// which turns back to 2, so the end point is not visited twice. With one
						// point it stays there.
						if (m_currentPointNum >= m_pathPointList.Count)
						{
							m_isPatrolReverse = true;
							m_currentPointNum = Mathf.Max(m_pathPointList.Count - 2, 0);
						}
					}
					else
					{
						m_currentPointNum--;
						// Turning back at index 0 means the walk starts forward again from p1.
						if (m_currentPointNum <= 0)
						{
							m_isPatrolReverse = false;
							m_currentPointNum = 0;
						}
					}

					// Every patrol leg starts from the current position, so an interrupted leg
					// does not snap back to where it began.
					m_currentPointInfo = m_pathPointList[m_currentPointNum].GetComponent<PointInfo>();
					m_anim.SetInteger(m_hash.m_state, (int)DoubleGunActionType.Walk);
					MoveToNextPoint(transform.position, m_pathPointList[m_currentPointNum].position);
				}
			}
		}
	}


	void FixedUpdate()
	{
		if (!m_health.IsDead)
		{
			// The exclamation mark is drawn 7 units above the enemy and released after 1.5 s.
			if (m_excalmatoryMarkNum >= 0)
			{
				m_timerExcalmatoryMark += Time.deltaTime;

				if (m_excalmatoryMarkNum >= 0)   //感叹号提示
				{
					Vector3 screenPos = m_mainCamera.WorldToScreenPoint(transform.position + new Vector3(0, 7, 0));
					FightUIManager.instance.SetEnemyExcalmatory(true, m_excalmatoryMarkNum,
						new Vector3(screenPos.x, screenPos.y, screenPos.z));
				}

				if (m_timerExcalmatoryMark >= 1.5f)
				{
					m_timerExcalmatoryMark = 0;
					FightUIManager.instance.SetEnemyExcalmatory(false, m_excalmatoryMarkNum, Vector3.one);
					m_excalmatoryMarkNum = -1;
				}
			}


			if (m_pointerNum >= 0)//前往提示
			{
				m_timerPointer += Time.deltaTime;

				if (m_pointerNum >= 0)//坐标点跟随
				{
					Vector3 screenPos = m_mainCamera.WorldToScreenPoint(m_pointerPos.position);
					Vector3 pos1 = transform.position;
					Vector3 pos2 = m_target.transform.position;
					pos1.y = pos2.y;
					// Both points are set to the same height, so the distance shown is horizontal
					// only.
					float dis = Vector3.Distance(pos1, pos2);
					FightUIManager.instance.SetEnemyPointer(m_pointerNum, screenPos, dis);
				}

				if (m_timerPointer >= m_pointerUpdateTime)
				{
					m_timerPointer = 0;
					FightUIManager.instance.SetEnemyPointer(false, m_pointerNum);
					m_pointerNum = -1;
				}
			}
		}
		else
		{
			// On death, any held markers are handed back to FightUIManager and reset to -1.
			if (m_excalmatoryMarkNum >= 0)
			{
				m_timerExcalmatoryMark = 0;
				FightUIManager.instance.SetEnemyExcalmatory(false, m_excalmatoryMarkNum, Vector3.one);
				m_excalmatoryMarkNum = -1;
			}

			if (m_pointerNum >= 0)
			{
				m_timerPointer = 0;
				FightUIManager.instance.SetEnemyPointer(false, m_pointerNum);
				m_pointerNum = -1;
			}
		}
	}

	public EnemyStartInfo EnemyStartInfo { get { return m_enemyStartInfo; } }
	public bool IsTarget { get { return m_isTarget; } }

	public void WakeUp()
	{
		// Calling this again does nothing. A talking enemy only leaves its talk branch and resumes
		// the path logic from its stored index and timers.
		if (m_isWake)
		{
			return;
		}
		
		if (m_excalmatoryMarkNum < 0)
		{
			m_excalmatoryMarkNum = FightUIManager.instance.GetAvaliableExcalmatoryMark();
		}
		
		m_isWake = true;

		if (m_isPatrol)
		{
			m_isMove = true;
			m_timerMove = 0;
			m_timerWait = 0;
			m_currentPointNum = 0;
			// A waking patroller skips the rest of the path and heads straight for stroll point
			// x1, so there must be at least one x point.
			m_currentPointInfo = m_strollPointList[m_currentPointNum].GetComponent<PointInfo>();
			MoveToNextPoint(transform.position, m_strollPointList[m_currentPointNum].position);
			WalkAnim();
			m_isPathToStroll = true;
		}
	}

	private void RandomTalk()
	{
		// Stand is chosen with probability 0.7; otherwise the 2.3 s talk animation plays.
		float num = UnityEngine.Random.value;
		if (num <= 0.7f)
		{
			m_currentTalkTime = UnityEngine.Random.Range(1, 2);
			m_anim.SetInteger(m_hash.m_state, (int)DoubleGunActionType.Stand);
		}
		else
		{
			m_currentTalkTime = 2.3f;
			m_anim.SetInteger(m_hash.m_state, (int)DoubleGunActionType.Talk);
		}
	}

	public int PointerNum { get { return m_pointerNum; } set { m_pointerNum = value; } }   //指向标记的设置与获得

	public void SetInfo(Transform start)
	{
		// Must run before Start, which reads both fields.
		m_enemyStart = start;
		m_enemyStartInfo = m_enemyStart.GetComponent<EnemyStartInfo>();
	}

	public Transform GetInfo()
	{
		return m_enemyStart;
	}

	//随机动作
	void RandomAction()
	{
		//射击概率40%
		if (UnityEngine.Random.value < 0.4f)
		{
			// Shoot has a 0.4 chance, Aim 0.3, and the remaining 0.3 goes to Provoke, or to Stand
			// if Provoke was the last pick, so Provoke never repeats.
			m_nextActionType = DoubleGunActionType.Shoot;
		}
		else
		{
			float num = UnityEngine.Random.value;
			if (num < 0.5f)
			{
				m_nextActionType = DoubleGunActionType.Aim;
			}
			else
			{
				if (m_nextActionType == DoubleGunActionType.Provoke)
				{
					m_nextActionType = DoubleGunActionType.Stand;
				}
				else
				{
					m_nextActionType = DoubleGunActionType.Provoke;
				}
			}
		}
	}

	//初始化路径点
	void InitPoint()
	{
		// Resets the walk state so the enemy starts on the path at point 0, standing still.
		m_timerWait = 0;
		m_currentPointNum = 0;

		m_isMove = false;
		m_timerMove = 0;     //移动时间计时器
		m_isPathToStroll = false;

		m_pathPointList.Clear();
		m_strollPointList.Clear();

		int i = 0;
		Transform point = m_enemyStart.FindChild("p" + (i + 1));
		while (point != null)
		{
			m_pathPointList.Add(point);
			i++;
			point = m_enemyStart.FindChild("p" + (i + 1));
		}

		i = 0;
		point = m_enemyStart.FindChild("x" + (i + 1));
		while (point != null)
		{
			m_strollPointList.Add(point);
			i++;
			point = m_enemyStart.FindChild("x" + (i + 1));
		}

		m_currentPointInfo = m_pathPointList[m_currentPointNum].GetComponent<PointInfo>();
	}

	/// <summary>
	/// 将所有子物体的刚体设为运动学，碰撞体设为触发器
	/// </summary>
	void EndRagdoll()
	{
		// Called once in Start, so all child bodies start kinematic and all child colliders start
		// as triggers.
		Transform[] transforms = GetComponentsInChildren<Transform>();

		foreach (Transform trans in transforms)
		{
			if (trans.rigidbody)
				trans.rigidbody.isKinematic = true;
			if (trans.collider)
				trans.collider.isTrigger = true;
		}
	}

	void StandAnim()
	{
		m_shoot.IsShoot = false;
        m_anim.SetInteger(m_hash.m_state, (int)DoubleGunActionType.Stand);
	}

	void AimAnim()
	{
		m_shoot.IsShoot = false;
		// Turns to face the camera only around the vertical axis, because the target's height is
		// replaced by the enemy's own.
		transform.LookAt(new Vector3(m_target.transform.position.x, transform.position.y, m_target.transform.position.z));
        m_anim.SetInteger(m_hash.m_state, (int)DoubleGunActionType.Aim);
		RandomAction();
	}

	void ShootAnim()
	{
		m_shoot.IsShoot = true;
		transform.LookAt(new Vector3(m_target.transform.position.x, transform.position.y, m_target.transform.position.z));
		// ShootAnim sets its own 4 s duration, which overrides the 2 s set just before the call in
		// the stroll loop.
		m_currentActionTime = 4;
        m_anim.SetInteger(m_hash.m_state, (int)DoubleGunActionType.Shoot);
		RandomAction();
	}

	void WalkAnim()
	{
		m_shoot.IsShoot = false;
        m_anim.SetInteger(m_hash.m_state, (int)DoubleGunActionType.Walk);
	}

	public void DeathAnim()
	{
		// Each of the two death animations has a 50% chance.
		m_shoot.IsShoot = false;
		//动画
		if (UnityEngine.Random.value <= 0.5f)
		{
			m_anim.SetInteger(m_hash.m_state, (int)DoubleGunActionType.Death2);
		}
		else
		{
			m_anim.SetInteger(m_hash.m_state, (int)DoubleGunActionType.Death1);
		}
	}

	IEnumerator ProvokeAnim()
	{
		m_shoot.IsShoot = false;
		transform.LookAt(new Vector3(m_target.transform.position.x, transform.position.y, m_target.transform.position.z));
		m_anim.SetInteger(m_hash.m_state, (int)DoubleGunActionType.Provoke);
		// For 0.5 s after the first second, DoubleGunShoot shows muzzle fire and shells but deals
		// no damage.
		yield return new WaitForSeconds(1f);
		m_shoot.IsProvoke = true;
		yield return new WaitForSeconds(0.5f);
		m_shoot.IsProvoke = false;
		RandomAction();
	}

	void TalkAnim()
	{
		m_shoot.IsShoot = false;
		m_anim.SetInteger(m_hash.m_state, (int)DoubleGunActionType.Talk);
	}

	/// <summary>
	/// 移动到下个点
	/// </summary>
	/// <param name="startPos"></param>
	/// <param name="endPos"></param>
	void MoveToNextPoint(Vector3 startPos, Vector3 endPos)
	{
		m_statrtPos = startPos;
		m_endPos = endPos;

		// Time is distance divided by speed: 10 units at speed 5 take 2 s. Start logs an error if
		// m_moveSpeed is not positive.
		m_moveTime = Vector3.Distance(startPos, endPos) / m_moveSpeed;     //每两点距离/速度=时间
	}
}
