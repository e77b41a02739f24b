/*
 * Moves the boss through patrol points p1, p2, … and then wanders among points x1, x2, … in random
 * order. At each point it waits for that point's PointInfo wait time while turning toward the
 * player and launching random attacks. Each leg has two phases: a timed turn toward the
 * destination, then a timed linear move. SetInfo loads the points and must run before Start.
 * RefreshPosAndRunToNextMission moves the boss to the spawn point with the same number in another
 * mission and starts its route over.
 */
using UnityEngine;
using System.Collections.Generic;

public class BossIronMove : MonoBehaviour {

	private GameObject m_player;
	private Camera m_mainCamera;
	private Animator m_anim;
	private AnimatorHashID m_hash;
	private EnemyStartInfo m_enemyStartInfo; //出生点上挂载的脚本
	private Transform m_enemyStart;          //出生点
	private bool m_isTarget;                  //判断的BOSS敌人是不是主线的
	
	//巡逻
	private int m_currentPointNum;  //移动的目标点
	private PointInfo m_currentPointInfo; //当前节点信息
	private List<Transform> m_pathPointList = new List<Transform>(); 
	private List<Transform> m_strollPointList = new List<Transform>(); 
	private float m_timerWait;              //等待时间
	private bool m_isMove;                  //是否需要移动
	private float m_timerMove;              //移动计时
	private float m_moveTime;               //移动时间
	public float m_rotateSpeed;        //旋转速度
	public float m_moveSpeed = 10f;         //移动速度
	private float m_timerAction;             //动作计时
	public float m_rotateCircleTime = 0.4f; //旋转一圈需要的时间
	private float m_currentActionTime;  //当前动作需要的时间
	private Vector3 m_startPos, m_endPos;    //移动的起点和终点
	private Quaternion m_startRotation;		 //起始的旋转
	private Quaternion m_endRotation;		 //终点的旋转
	private float m_rotateTime;				 //目标物体转动到位需要的时间
	private float m_timerRotate;			 //转动定时器
	private bool m_isRotate;				 //管理是否转动与移动
	/// <summary>
	/// Parsed from the spawn point's name in Start; used to find the spawn point with the same
	/// number in another mission.
	/// </summary>
	private int m_num;  //这个随从的编号
	/// <summary>
	/// False while the boss follows the p points, and true once it has switched to the x points.
	/// </summary>
	private bool m_isPathToStroll; //路径点是否到闲逛点
	
	//子弹
	public GameObject[] m_shotGunFire;
	private BossIronHealth m_health;
	
	//EnemyStartInfo
	public EnemyStartInfo EnemyStartInfo
	{
		get{return m_enemyStartInfo;}
	}
	
	public bool IsTarget
	{
		get{return m_isTarget;}	
	}
	
	// Use this for initialization
	void Start () {
		m_player = GameObject.FindGameObjectWithTag("MainCamera");
		m_mainCamera = m_player.GetComponent<Camera>();
		m_hash = GameObject.FindGameObjectWithTag("GameController").GetComponent<AnimatorHashID>();
		m_anim = GetComponent<Animator>();
		m_health = GetComponent<BossIronHealth>();

		m_isTarget = m_enemyStartInfo.m_isTarget;
		// The boss timer starts only for a target boss in a boss scene.
		if(m_isTarget && SceneManager.instance.m_isBossScene)
		{
			FightUIManager.instance.StartBossTimer();
		}
		//判断重生时把自己放在哪
		string[] strArr = m_enemyStart.name.Split('y');
		// Takes the text after the first 'y' in the name, so a spawn named Enemy3 gives 3.
		m_num = int.Parse(strArr[1]);
		// Without spawn-on-death, the next enemy is scheduled now; otherwise BossIronHealth
		// schedules it when the boss dies.
		if(!m_enemyStartInfo.m_isDeathToCreateNext)
		{
			StartCoroutine(SceneManager.instance.GenerateEnemy(m_enemyStartInfo.m_timeToCreateNext, 
			                                                   m_enemyStartInfo.m_next));
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(m_health.IsDead)
		return;
		
		//巡逻-移动
		if(m_isMove)
		{
			//判断是转动还是移动
			if(m_isRotate)
			{
				m_timerRotate += Time.deltaTime;
				// Quaternion.Lerp clamps t, so the last frame ends exactly at m_endRotation.
				transform.rotation = Quaternion.Lerp(m_startRotation, m_endRotation, m_timerRotate/m_rotateTime);
				if(m_timerRotate >= m_rotateTime)
				{
					m_isRotate = false;
					m_timerRotate = 0;
				}
			}
			else
			{
				m_timerMove += Time.deltaTime;
				transform.position = Vector3.Lerp(m_startPos, m_endPos, m_timerMove/m_moveTime);
				transform.LookAt(new Vector3(m_endPos.x,transform.position.y,m_endPos.z));
				if(m_timerMove >= m_moveTime)
				{
					m_timerMove = 0;
					m_isMove = false;
					// Together with the zero action time set in StartMove, an infinite timer makes
					// the first waiting frame attack at once.
					m_timerAction = float.PositiveInfinity;
				}
			}
		}
		else
		{ //待机
			// Runs every waiting frame; each attack it starts sets how long until the next random
			// pick.
			Attack();
			//转头
			LookAtTarget();
			
			m_timerWait += Time.deltaTime;
			// The first wait uses p1's info, set by InitPoint; the index is then incremented, so
			// the first leg goes to p2.
			if(m_timerWait >= m_currentPointInfo.m_waitTime)
			{
				m_timerWait = 0;
				m_isMove = true;
				if(!m_isPathToStroll)
				{
					m_currentPointNum ++;
					//从巡逻点到达闲逛点
					if(m_currentPointNum >= m_pathPointList.Count)
					{
						if (!PlayerState.self.GetIsVisitSolider(5))
						{
							PlayerState.self.SetVisitSolider(5);
							EnemyIntroduce.instance.StartIntroduce(gameObject);
						}
						m_isPathToStroll = true;
						m_currentPointNum = 0;
						m_currentPointInfo = m_strollPointList[m_currentPointNum].GetComponent<PointInfo>();
						StartMove(transform.position,m_strollPointList[m_currentPointNum].position);
					}
					else
					{
						//继续巡逻
						m_currentPointInfo = m_pathPointList[m_currentPointNum].GetComponent<PointInfo>();
						StartMove(transform.position,m_pathPointList[m_currentPointNum].position);
					}
				}
				else
				{
					//随机播放闲逛点，下一个点不能与当前的重复
					if(m_strollPointList.Count>1)
					{
						// Skips the current point. Example: with 4 points and current 2,
						// Random.Range(1,4) gives 1 to 3, so the next index is 3, 0 or 1 and never
						// 2.
						m_currentPointNum = (m_currentPointNum + Random.Range (1, m_strollPointList.Count))%m_strollPointList.Count;
						m_currentPointInfo = m_strollPointList[m_currentPointNum].GetComponent<PointInfo>();
						StartMove(transform.position, m_strollPointList[m_currentPointNum].position);
					}
					else
					{
						// With a single stroll point the boss stays put, keeps attacking and waits
						// again.
						m_isMove = false;
						return;
					}
					
				}
			}
		}
	}
	
	//设置怪物生成位置
	public void SetInfo(Transform t) {
		m_enemyStart = t;
		m_enemyStartInfo = m_enemyStart.GetComponent<EnemyStartInfo>();
		InitPoint();
	}
	
	//动作：攻击动作
	private void Attack()
	{
		m_timerAction += Time.deltaTime;
		if(m_timerAction >= m_currentActionTime)
		{
			m_timerAction = 0;
			// Even odds: a left-hand shot that waits 5 s before the next pick, or a right-hand
			// strike that waits 0.6 s.
			if(Random.value <= 0.5f)
			{
				m_currentActionTime = 5;
				LeftShootAnim();
			}
			else
			{
				m_currentActionTime = 0.6f;
				RightHandAnim();
			}
		}
	}
	
	//朝向目标
	private void LookAtTarget()
	{
		Quaternion start = transform.rotation;
		transform.LookAt(new Vector3(m_player.transform.position.x,transform.position.y,m_player.transform.position.z));
		Quaternion current = transform.rotation;
		// Eases only part of the way toward the full look rotation each frame, about deltaTime*5
		// of the remaining angle, so the boss turns smoothly and only about the vertical axis.
		transform.rotation = Quaternion.Lerp(start, current, Time.deltaTime * 5f);
	}
	
	
	//动画：左手射击
	private void LeftShootAnim()
	{
		
		m_anim.SetInteger(m_hash.m_state, 1);
	}
	
	//动画：近战
	private void RightHandAnim()
	{
		m_anim.SetInteger(m_hash.m_state, 2);
	}
	
	//动画：死亡
	public void DeadAnim()
	{
		m_anim.SetInteger(m_hash.m_state, 3);
	}
	
	//初始化移动点
	private void InitPoint()
	{
		// Resets all route state; the last line needs at least a p1 child.
		m_timerWait = 0;
		m_currentPointNum = 0;
		m_isMove = false;
		m_timerMove = 0;
		m_isPathToStroll = false;
		//巡逻
		m_pathPointList.Clear();
		m_strollPointList.Clear();
		int num = 0;
		//巡逻点
		Transform t = m_enemyStart.FindChild("p"+(num+1));
		while(t != null)
		{
			m_pathPointList.Add(t);
			num++;
			t = m_enemyStart.FindChild("p"+(num+1));
		}
		//闲逛点
		num = 0;
		t = m_enemyStart.FindChild("x"+(num+1));
		while(t != null)
		{
			m_strollPointList.Add(t);
			num++;
			t = m_enemyStart.FindChild("x"+(num+1));
		}
		//加载当前巡逻点
		m_currentPointInfo = m_pathPointList[m_currentPointNum].GetComponent<PointInfo>();
	}
	
	//设置移动属性（起始点，目标点，移动速度）
	public void SetDestination(Vector3 startPos, Vector3 endPos)
	{
		m_startPos = startPos;
		m_endPos = endPos;
		// Example: a distance of 20 at m_moveSpeed 10 gives a 2 s move.
		m_moveTime = Vector3.Distance(startPos, endPos)/m_moveSpeed;
	}
	
	//移动时的开启循环
	private void StartMove(Vector3 startPos, Vector3 endPos)
	{
		// The target rotation is found by a temporary LookAt, and the original rotation is then
		// restored so the turn can be interpolated.
		m_startRotation = transform.rotation;
		//转身朝向终点
		transform.LookAt(new Vector3(endPos.x,transform.position.y,endPos.z));
		m_endRotation = transform.rotation;
		transform.rotation = m_startRotation;
		//设置旋转时间
		float gap = GetGapBetweenTwoYAxisEulerAngle(m_startRotation.eulerAngles.y * Mathf.Deg2Rad, m_endRotation.eulerAngles.y * Mathf.Deg2Rad);
		// The turn time is proportional to the angle. Example: a gap of π/2 with
		// m_rotateCircleTime 0.4 gives 0.1 s.
		m_rotateTime = gap/(Mathf.PI * 2) * m_rotateCircleTime;
		if(m_rotateTime == 0)
		{
			// Keeps m_timerRotate/m_rotateTime finite when no turn is needed.
			m_rotateTime = 0.001f;
		}
		m_isRotate = true;
		//开启动作循环
		m_timerAction = 0;
		m_currentActionTime = 0;
		//开启动画
		WalkAnim();
		//设置移动属性
		SetDestination(startPos, endPos);
	}
	
	//计算Y轴旋转的两个欧拉角之差
	private float GetGapBetweenTwoYAxisEulerAngle(float start, float end)
	{
		// Returns the smaller angle between two angles in radians, from 0 to π. Example: 0.2 and
		// 6.0 differ by 5.8 > π, so small becomes 0.2 + 2π ≈ 6.483 and the result is about 0.483.
		float small = start;
		float big = end;
		
		if(end >= start)
		{
			small = start;
			big = end;
		}
		else
		{
			small = end;
			big = start;
		}
		
		while(Mathf.Abs(big-small) > Mathf.PI)
		{
			small += Mathf.PI * 2;
		}
		return Mathf.Abs(big-small);
	}
	
	//动画：漫步
	private void WalkAnim()
	{
		
		m_anim.SetInteger(m_hash.m_state, 0);
	}
	
	//更新刷怪点，并且跑到指定刷怪点
	public void RefreshPosAndRunToNextMission(int missionID)
	{
		// Looks up the object at the path Scene/Mission{missionID}/Enemy{m_num}.
		GameObject t_EnemyGameObject = GameObject.Find("Scene/Mission" + missionID + "/Enemy"+m_num);
		if(!t_EnemyGameObject)
		{
			Debug.LogError("没有Mission"+missionID+"/Enemy"+m_num);
			return;
		}
		Transform t_BasementTransform = t_EnemyGameObject.transform;
		m_enemyStartInfo = t_BasementTransform.GetComponent<EnemyStartInfo>();
		SetInfo(t_BasementTransform);
		InitPoint();
		Transform t = t_BasementTransform.FindChild("p1");
		if(!m_isMove)
		{
			m_timerMove = 0;
			m_isMove = true;
			// The route restarts at index 0, so after reaching the new p1 and waiting there the
			// boss continues to p2.
			StartMove(transform.position, t.position);
		}
		else
		{
			//记录“上一个”点
			Vector3 lastPoint = transform.position;
			m_timerMove = 0;
			StartMove(lastPoint, t.position);
		}
		// Uses the same spawn rule as Start for the new spawn point.
		if(!m_enemyStartInfo.m_isDeathToCreateNext)
		{
			StartCoroutine(SceneManager.instance.GenerateEnemy(m_enemyStartInfo.m_timeToCreateNext, 
			                                                   m_enemyStartInfo.m_next));
		}
	}
}
