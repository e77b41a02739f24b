using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Robot enemy movement: walks the p points of its spawn point, then wanders among the x points,
/// facing the player while it waits; when the player moves on it walks to its spawn point of the
/// next mission. The animator state is the RobotMoveType value.
/// </summary>
public class RobotMove : MonoBehaviour {

	private GameObject m_player;
	private Animator m_anim;
	private AnimatorHashID m_hash;
	private RobotHealth m_health;
	private EnemyStartInfo m_enemyStartInfo; //spawn point settings
	private Transform m_enemyStart;          //spawn point
	private bool m_isTarget;                 //counts toward the kill target
	private int m_num;                       //spawn point number, "Enemy3" gives 3

	//points
	private List<Transform> m_pathPointList = new List<Transform>();
	private List<Transform> m_strollPointList = new List<Transform>();
	private int m_currentPointNum;
	private PointInfo m_currentPointInfo;
	private bool m_isPathToStroll;

	//move
	public float m_moveSpeed = 5f;
	private bool m_isMove;
	private float m_timerWait;
	private float m_timerMove;
	private float m_moveTime;
	private Vector3 m_startPos, m_endPos;

	public EnemyStartInfo EnemyStartInfo
	{
		get{return m_enemyStartInfo;}
	}

	public bool IsTarget
	{
		get{return m_isTarget;}
	}

	void Start () {
		m_player = GameObject.FindGameObjectWithTag("MainCamera");
		m_hash = GameObject.FindGameObjectWithTag("GameController").GetComponent<AnimatorHashID>();
		m_anim = GetComponent<Animator>();
		m_health = GetComponent<RobotHealth>();

		m_isTarget = m_enemyStartInfo.m_isTarget;
		if(m_isTarget && SceneManager.instance.m_isBossScene)
		{
			FightUIManager.instance.StartBossTimer();
		}
		// Same naming rule as the other enemies: the spawn point's name ends in "y" and a number.
		string[] strArr = m_enemyStart.name.Split('y');
		m_num = int.Parse(strArr[1]);
		if(!m_enemyStartInfo.m_isDeathToCreateNext)
		{
			StartCoroutine(SceneManager.instance.GenerateEnemy(m_enemyStartInfo.m_timeToCreateNext,
			                                                   m_enemyStartInfo.m_next));
		}
		SetAnim(RobotMoveType.Stand);
	}

	void Update () {
		if(m_health.IsDead)
			return;

		if(m_isMove)
		{
			m_timerMove += Time.deltaTime;
			transform.position = Vector3.Lerp(m_startPos, m_endPos, m_timerMove/m_moveTime);
			transform.LookAt(new Vector3(m_endPos.x, transform.position.y, m_endPos.z));
			if(m_timerMove >= m_moveTime)
			{
				m_timerMove = 0;
				m_isMove = false;
				SetAnim(RobotMoveType.Stand);
			}
		}
		else
		{
			LookAtTarget();
			// Needs m_currentPointInfo from InitPoint, so SetInfo must run before the first Update.
			m_timerWait += Time.deltaTime;
			if(m_timerWait >= m_currentPointInfo.m_waitTime)
			{
				m_timerWait = 0;
				NextPoint();
			}
		}
	}

	public void SetInfo(Transform t) {
		m_enemyStart = t;
		m_enemyStartInfo = m_enemyStart.GetComponent<EnemyStartInfo>();
		InitPoint();
	}

	public void DeathAnim()
	{
		SetAnim(RobotMoveType.Death);
	}

	//walk to this robot's spawn point of the next mission
	public void RefreshPosAndRunToNextMission(int missionID)
	{
		GameObject t_EnemyGameObject = GameObject.Find("Scene/Mission" + missionID + "/Enemy" + m_num);
		if(!t_EnemyGameObject)
		{
			Debug.LogError("没有Mission" + missionID + "/Enemy" + m_num);
			return;
		}
		SetInfo(t_EnemyGameObject.transform);
		StartMove(m_pathPointList[0]);
		if(!m_enemyStartInfo.m_isDeathToCreateNext)
		{
			StartCoroutine(SceneManager.instance.GenerateEnemy(m_enemyStartInfo.m_timeToCreateNext,
			                                                   m_enemyStartInfo.m_next));
		}
	}

	//path points once in order, then a different stroll point each time
	private void NextPoint()
	{
		if(!m_isPathToStroll)
		{
			m_currentPointNum++;
			if(m_currentPointNum < m_pathPointList.Count)
			{
				StartMove(m_pathPointList[m_currentPointNum]);
				return;
			}
			if(!PlayerState.self.GetIsVisitSolider(4))
			{
				PlayerState.self.SetVisitSolider(4);
				EnemyIntroduce.instance.StartIntroduce(gameObject);
			}
			m_isPathToStroll = true;
			m_currentPointNum = 0;
			if(m_strollPointList.Count > 0)
			{
				StartMove(m_strollPointList[0]);
			}
		}
		else if(m_strollPointList.Count > 1)
		{
			// An offset of 1..Count-1 never picks the current point again.
			m_currentPointNum = (m_currentPointNum + Random.Range(1, m_strollPointList.Count)) % m_strollPointList.Count;
			StartMove(m_strollPointList[m_currentPointNum]);
		}
	}

	private void StartMove(Transform point)
	{
		m_currentPointInfo = point.GetComponent<PointInfo>();
		m_startPos = transform.position;
		m_endPos = point.position;
		m_moveTime = Vector3.Distance(m_startPos, m_endPos)/m_moveSpeed;
		m_timerMove = 0;
		m_isMove = true;
		SetAnim(RobotMoveType.Walk);
	}

	private void InitPoint()
	{
		m_timerWait = 0;
		m_currentPointNum = 0;
		m_isMove = false;
		m_timerMove = 0;
		m_isPathToStroll = false;
		m_pathPointList.Clear();
		m_strollPointList.Clear();
		int num = 0;
		Transform t = m_enemyStart.FindChild("p" + (num + 1));
		while(t != null)
		{
			m_pathPointList.Add(t);
			num++;
			t = m_enemyStart.FindChild("p" + (num + 1));
		}
		num = 0;
		t = m_enemyStart.FindChild("x" + (num + 1));
		while(t != null)
		{
			m_strollPointList.Add(t);
			num++;
			t = m_enemyStart.FindChild("x" + (num + 1));
		}
		// At least a p1 child is required.
		m_currentPointInfo = m_pathPointList[m_currentPointNum].GetComponent<PointInfo>();
	}

	private void LookAtTarget()
	{
		Quaternion start = transform.rotation;
		transform.LookAt(new Vector3(m_player.transform.position.x, transform.position.y, m_player.transform.position.z));
		Quaternion current = transform.rotation;
		transform.rotation = Quaternion.Lerp(start, current, Time.deltaTime * 5f);
	}

	private void SetAnim(RobotMoveType type)
	{
		m_anim.SetInteger(m_hash.m_state, (int)type);
	}
}
