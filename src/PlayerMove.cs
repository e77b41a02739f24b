/*
 * Moves the player along a chain of scene points under the current mission's PlayerPosition
 * object. At each point the player waits for that point's PointInfo wait time, then interpolates
 * position and rotation to the next point. InitPoint gathers the points and sets the first
 * PointInfo, which Update reads every frame. SetDestination overrides path following with a
 * one-off move between two given poses, after which the mission timer is switched back on and path
 * following continues at the point index it had. At the last point the player stays still, and the
 * unlimited-fire guide can be shown there once.
 */
using System.Collections;
using UnityEngine;
/// <summary>
/// 角色在屏幕上的移动
/// </summary>
public class PlayerMove : MonoBehaviour {
	public float m_moveSpeed;											//人物基础移动速度
	ArrayList m_pointArrL = new ArrayList();							//存储移动路径上的所有点
	private PointInfo m_currentPointInfo;								//当前点的信息
	private int m_currentPointNum;										//当前点在ArrayList m_pointArrL中的下标
	private float m_timerWait;											//在当前点的计时器（读取[当前点的等待时间]并比较时用）
	private bool m_isMove;												//是否往下一个点移动
	private bool m_isSetDestination;									//直接置换点
	private Vector3 m_startPos;											//移动的开始位置
	private Vector3 m_endPos;											//移动的终点位置
	private Quaternion m_startRotation;									//移动时的开始旋转角度
	private Quaternion m_endRotation;									//移动时的终点旋转角度
	private float m_timerMove;											//移动中的计时器（当[移动时间]<=[时间计时器]时移动结束，并交换m_startPos和m_endPos)
	private float m_timeMove;											//本段路径的所需时间（=两点距离/速度)
	private bool m_isShowGuideUnlimitedFire;							//是否展示无限弹药引导
	private int m_guideID;												//当前引导ID
	public static PlayerMove instance;
	void Awake()
	{
		instance = this;
	}
	// Use this for initialization
	void Start () {
		InitPoint ();
		if (m_moveSpeed <= 0) 
		{
			Debug.Log ("主角移动速度错误");
		}
		SceneManager.instance.IsStartMissionTimer = true;
		m_guideID = PlayerState.self.GetGuideId ();
	}
	
	// Update is called once per frame
	void Update () {
		if (!m_isSetDestination) {
			//人物静止
			if (!m_isMove) {
				m_timerWait += Time.deltaTime;
				if (m_timerWait >= m_currentPointInfo.m_waitTime) {
					//若当前点不是最后一个点，则建立一段路径
					if (m_currentPointNum != m_pointArrL.Count - 1) {
						//计算这段路径的时间
						//计算起点与终点距离，获得时间		
						m_timeMove = m_currentPointInfo.m_timeMoveToNextPoint;
						// A non-positive travel time on the point means the time is derived from
						// distance over speed, so 10 units at speed 5 takes 2 seconds.
						if (m_timeMove <= 0) {
							m_timeMove = Vector3.Distance (((GameObject)m_pointArrL [m_currentPointNum]).transform.position, ((GameObject)m_pointArrL [m_currentPointNum + 1]).transform.position) / m_moveSpeed;
						}
						m_isMove = true;
						//重置点上的等待计时器
						m_timerWait = 0;
					} else {
						//在最后一个移动点且需要引导无限弹药时
						if (m_guideID == 3 && m_isShowGuideUnlimitedFire) {
							// This runs only on guide id 3, and only once, because the flag is
							// cleared straight after. The flag itself is set through
							// ReadyToShowGuideUnlimitedFire.
							FightUIManager.instance.ShowGuideUnlimitedFire ();
							m_isShowGuideUnlimitedFire = false;
						}
					}
				}
			} 
			//路径上在运动
			else {
				//位置更新
				m_timerMove += Time.deltaTime;
				// The interpolation fraction is elapsed time over segment time. Vector3.Lerp
				// clamps it to 1, so the player does not pass the next point.
				transform.position = Vector3.Lerp (((GameObject)m_pointArrL [m_currentPointNum]).transform.position, ((GameObject)m_pointArrL [m_currentPointNum + 1]).transform.position, m_timerMove / m_timeMove);
				//旋转角度更新
				//若当前点信息为需要匀速旋转
				if (m_currentPointInfo.m_isConstantSpeedRotate) {
					Transform t1 = ((GameObject)m_pointArrL [m_currentPointNum]).transform;
					Transform t2 = ((GameObject)m_pointArrL [m_currentPointNum + 1]).transform;
					Vector3 temp = Vector3.zero;
					// The Euler differences are wrapped to the shorter way round, so going from
					// 350 to 10 degrees gives -340, which becomes +20. Each frame then rotates by
					// the share deltaTime / m_timeMove of that difference.
					float speedX = t2.eulerAngles.x - t1.eulerAngles.x;
					float speedY = t2.eulerAngles.y - t1.eulerAngles.y;
					float speedZ = t2.eulerAngles.z - t1.eulerAngles.z;
					if (Mathf.Abs (speedX) > 180) {
						if (speedX < 0) {
							speedX += 360;
						} else {
							speedX -= 360;
						}
						temp.x = speedX * Time.deltaTime / m_timeMove;
					} else {
						temp.x = speedX * Time.deltaTime / m_timeMove;
					}

					if (Mathf.Abs (speedY) > 180) {
						if (speedY < 0) {
							speedY += 360;
						} else {
							speedY -= 360;
						}
						temp.y = speedY * Time.deltaTime / m_timeMove;
					} else {
						temp.y = speedY * Time.deltaTime / m_timeMove;
					}

					if (Mathf.Abs (speedZ) > 180) {
						if (speedZ < 0) {
							speedZ += 360;
						} else {
							speedZ -= 360;
						}
						temp.z = speedZ * Time.deltaTime / m_timeMove;
					} else {
						temp.z = speedZ * Time.deltaTime / m_timeMove;
					}
					transform.Rotate(temp.x,temp.y,temp.z);
				} 
				//若当前点信息为不匀速旋转
				else {
					Transform t1 = ((GameObject)m_pointArrL [m_currentPointNum]).transform;
					Transform t2 = ((GameObject)m_pointArrL [m_currentPointNum + 1]).transform;
					// In this mode the rotation eases from one point's rotation to the next over
					// m_timeToRotate seconds. That time can be shorter than the travel time, and
					// once it has passed the rotation is not updated for the rest of the segment.
					if(m_currentPointInfo.m_timeToRotate > 0)
					{
						if(m_timerMove <= m_currentPointInfo.m_timeToRotate)
						{
							transform.rotation = Quaternion.Lerp(t1.rotation, t2.rotation, m_timerMove/m_currentPointInfo.m_timeToRotate);
						}
					}
					else
					{
						Debug.LogError("转角速度错误");
					}
				}
				// When the segment time is used up, the index advances, and the new point's
				// PointInfo then supplies the wait time, travel time and rotation mode. A positive
				// dialog number starts that dialog on arrival.
				if(m_timerMove >= m_timeMove)
				{
					m_isMove = false;
					m_timerMove = 0;
					//赋予移动目标点
					m_currentPointNum++;
					m_currentPointInfo = ((GameObject)m_pointArrL[m_currentPointNum]).GetComponent<PointInfo>();
					if(m_currentPointInfo.m_dialogNum > 0)
					{
						SceneManager.instance.StartDialog(m_currentPointInfo.m_dialogNum);
					}
				}
			}
		} 
		//直接置换点
		else 
		{
			m_timerMove += Time.deltaTime;
			// In the override move, position and rotation both interpolate over the time computed
			// in SetDestination.
			transform.position = Vector3.Lerp (m_startPos,m_endPos, m_timerMove / m_timeMove);
			transform.rotation = Quaternion.Lerp (m_startRotation, m_endRotation, m_timerMove / m_timeMove);
			if (m_timerMove >= m_timeMove) 
			{
				m_isSetDestination = false;
				m_timerMove = 0;
				// Finishing the direct move switches the mission timer back on.
				SceneManager.instance.IsStartMissionTimer = true;
			}
		}
	}
	/// <summary>
	/// 每次进入场景查找当前关卡的所有移动点并初始化
	/// </summary>
	public void InitPoint()
	{
		m_timerWait = 0;
		m_currentPointNum = 0;
		m_isMove = false;
		m_timerMove = 0;
		m_timeMove = 0;
		m_pointArrL.Clear ();
		int missionNum = SceneManager.instance.CurrentMissionNum;
		int index = 0;
		// Points are found by the names p1, p2 and onward under Scene/MissionN/PlayerPosition,
		// where N is the mission number plus one. p1 must exist, and the search stops at the first
		// missing name, so a gap in the numbering ends the path there.
		GameObject pointFolder = GameObject.Find ("Scene/Mission"+(missionNum+1)+"/PlayerPosition");
		GameObject point = pointFolder.transform.FindChild ("p" + (index + 1)).gameObject;
		while(point != null)
		{
			m_pointArrL.Add (point);
			index++;
			Transform next = pointFolder.transform.FindChild ("p" + (index + 1));
			if (next != null) 
			{
				point = next.gameObject;
			}
			else
			{
				point = null;
			}
		}
		// The walk restarts from index 0, so the first point's wait time applies before any
		// movement.
		m_currentPointInfo = ((GameObject)m_pointArrL[m_currentPointNum]).GetComponent<PointInfo>();
	}

	/// <summary>
	/// 直接设置移动终点
	/// </summary>
	/// <param name="pStart">P start.</param>
	/// <param name="pEnd">P end.</param>
	/// <param name="rStart">R start.</param>
	/// <param name="rEnd">R end.</param>
	/// <param name="speed">Speed.</param>
	public void SetDestination(Vector3 pStart,Vector3 pEnd,Quaternion rStart,Quaternion rEnd,float speed)
	{
		m_startPos = pStart;
		m_endPos = pEnd;
		m_startRotation = rStart;
		m_endRotation = rEnd;
		m_timerMove = 0;
		// The duration is distance over speed, so 6 units at speed 3 gives 2 seconds. Setting
		// m_isSetDestination makes Update take the override branch on its next frame.
		m_timeMove = Vector3.Distance (pStart, pEnd) / speed;
		m_isSetDestination = true;
	}

	/// <summary>
	/// 进入场景时设置是否要展示无限弹药引导
	/// </summary>
	public void ReadyToShowGuideUnlimitedFire(bool state)
	{
		m_isShowGuideUnlimitedFire = state;
	}
}
