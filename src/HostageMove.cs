/*
 * Drives a hostage along a scripted route. InitPath collects the route children p1, p2, … and the
 * stroll points x1 and x2. Update then runs a timer-based state machine that alternates waits with
 * straight-line moves: wait at the first point, run through the other p points, run to x1, blow a
 * kiss toward the player, run to x2, then destroy itself. HostageHealth stops the machine by
 * reporting death and starts DeadAnim, which removes the object after four seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HostageMove : MonoBehaviour {

	public GameObject m_player;
	private Camera m_mainCamera;

	public float m_speed = 10f;//移动速度
	private Animator m_anim;
	private Transform[] m_bones;
    private AnimatorHashID m_hash;

	private bool m_isFlyKiss;
	private bool m_isWait = true;
	private bool m_isMove;
    public AudioSource m_flyKissAudio;


    /// <summary>
    /// Time spent in the current move or wait phase; Update zeroes it at each switch.
    /// </summary>
    private float m_timer;//计时器
    private float m_moveTime;//移动该段用时
    /// <summary>
    /// Pause before the next move: first the p1 PointInfo wait, then 0 between points and 1 after
    /// reaching x1.
    /// </summary>
    private float m_waitTime;//等待时间
    /// <summary>
    /// Index into whichever list is active; Update increments it before choosing the next target.
    /// </summary>
    private int m_currentPointNum;//当前移动到了第几个点
    private bool m_isPathToStroll;//是否跑动结束，开始溜达

    /// <summary>
    /// Index 0 is the start point. The hostage waits there and is never sent to it.
    /// </summary>
    private List<Transform> m_pathPointList=new List<Transform>();//要移动的点,第一个为开始点,有等待时间
    private List<Transform> m_strollPointList = new List<Transform>();//溜达的点
    private List<Transform> m_path = new List<Transform>();

    private Vector3 m_startPos;
    private Vector3 m_endPos;

	private HostageHealth m_health;


	void Start () {
		m_mainCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
		m_bones = GetComponentsInChildren<Transform>();
		m_anim = GetComponent<Animator>();
        m_hash = GameObject.FindGameObjectWithTag("GameController").GetComponent<AnimatorHashID>();
		m_health = GetComponent<HostageHealth>();
		// Overrides any inspector value with the MainCamera-tagged object, which is used as the
		// player to face.
		m_player = GameObject.FindGameObjectWithTag("MainCamera");
        // Makes every rigidbody in the hierarchy kinematic and every collider a trigger, so
        // physics does not push the body.
        EndRagdoll();
        transform.LookAt(new Vector3(m_player.transform.position.x, transform.position.y,m_player.transform.position.z));
        // Idle animator state 0 or 1, with equal chance.
        if (Random.value < 0.5f)
        {
            m_anim.SetInteger(m_hash.m_state, 0);
        }
        else
        {
            m_anim.SetInteger(m_hash.m_state, 1);
        }
		
	}

	void Update () {
		// After death nothing here runs, so the hostage stays in place while DeadAnim plays.
		if (!m_health.IsDead) {
            m_timer += Time.deltaTime;
            if (m_isMove)
            {
                // Position is the elapsed fraction of the segment, and Lerp clamps at 1 so the
                // last frame lands on m_endPos. For example, 20 units at speed 10 gives 2 s,
                // halfway at 1 s.
                transform.position = Vector3.Lerp(m_startPos, m_endPos, m_timer / m_moveTime);
                transform.LookAt(new Vector3(m_endPos.x,transform.position.y,m_endPos.z));
                if (m_timer >= m_moveTime)
                {
                    m_isMove = false;
                    m_timer = 0;
                    // Only arrival at the first stroll point sets the one-second kiss pause. Other
                    // arrivals keep m_waitTime 0 and move on the next frame.
                    if (m_isPathToStroll&&m_currentPointNum == 0)
                    {
                        m_waitTime = 1;
                        StartCoroutine(StartFlyKiss());
                    }
                }
            }
            else
            {
                if (m_timer >= m_waitTime)
                {
                    m_timer = 0;
                    m_waitTime = 0;
                    m_isMove = true;
                    // Incrementing first is why index 0 of each list is skipped here; x1 is
                    // reached through the list switch below.
                    m_currentPointNum++;
                    if (m_isPathToStroll)
                    {
                        if (m_currentPointNum < m_strollPointList.Count)
                        {
                            RunAnim();
                            SetDestination(transform.position, m_strollPointList[m_currentPointNum].position);
                        }
                        else
                        {
                            // Past x2 the hostage removes itself.
                            Destroy(gameObject);
                        }
                    }
                    else
                    {
                        if (m_currentPointNum < m_pathPointList.Count)
                        {
                            RunAnim();
                            SetDestination(transform.position, m_pathPointList[m_currentPointNum].position);
                        }
                        else
                        {
                            // Path exhausted: switch to the stroll list and head for x1 with no
                            // pause. With no p1 the path list is empty, and this runs on the first
                            // wait.
                            m_currentPointNum = 0;
                            RunAnim();
                            SetDestination(transform.position, m_strollPointList[m_currentPointNum].position);
                            m_isPathToStroll = true;
                        }

                    }
                }
		}
			
		}
	}
    /// <summary>
    /// Fetches m_hash and m_anim itself so it works even before Start has run. Children p1, p2, …
    /// are collected until the first missing number, so a gap ends the route. A missing x1 or x2 is
    /// logged and skipped, which shortens the stroll list.
    /// </summary>
    public void InitPath(Transform t)
    {
        m_hash = GameObject.FindGameObjectWithTag("GameController").GetComponent<AnimatorHashID>();
        m_anim = GetComponent<Animator>();
				
        int i = 0;
        Transform point = t.FindChild("p" + (i + 1));
        if (point)
        {
            m_waitTime = point.GetComponent<PointInfo>().m_waitTime;
        }
        while (point != null)
        {
            m_pathPointList.Add(point);
            i++;
            point = t.FindChild("p" + (i + 1));
			
        }
        for (int j = 0; j < 2; j++)
        {
            point = t.FindChild("x" + (j + 1));
            if (point != null)
            {
                m_strollPointList.Add(point);
            }
            else
            {
                Debug.LogError("人质不存在x" + (j + 1) + "点");
            }
        }
    }

    

    private void RunAnim()
    {
        m_anim.SetInteger(m_hash.m_state, 2);
    }

    /// <summary>
    /// Faces the player horizontally and plays the kiss sound unless it is already playing. After
    /// 0.9 s it shows the heart at the screen point 4 units above the hostage, then sets m_isMove
    /// 0.1 s later.
    /// </summary>
    private IEnumerator StartFlyKiss()
    {
        m_anim.SetInteger(m_hash.m_state, 3);
        Vector3 v = new Vector3(m_player.transform.position.x, transform.position.y, m_player.transform.position.z);
        transform.LookAt(v);
        if (!m_flyKissAudio.isPlaying)
        {
            m_flyKissAudio.Play();
        }
        yield return new WaitForSeconds(0.9f);
        FightUIManager.instance.ShowLovingHeart(m_mainCamera.WorldToScreenPoint(transform.position+new Vector3(0f,4f,0f)));
        yield return new WaitForSeconds(0.1f);
        m_isMove = true;
    }

	/// <summary>
	/// Death state, then destroys the object after 4 s. It is started from HostageHealth.
	/// </summary>
	public IEnumerator DeadAnim() {
		m_anim.SetInteger(m_hash.m_state, 4);
		yield return new WaitForSeconds(4.0f);
		Destroy(gameObject);
	}

    private void SetDestination(Vector3 startPos,Vector3 endPos)
    {
        m_startPos = startPos;
        m_endPos = endPos;
        // Duration is derived from distance so every segment runs at m_speed units per second.
        m_moveTime = Vector3.Distance(startPos, endPos) / m_speed;
    }

	private void EndRagdoll() {
		foreach(Transform bone in m_bones) {
			if(bone.rigidbody) {
				bone.rigidbody.isKinematic = true;
			}
			if(bone.collider) {
				bone.collider.isTrigger = true;
			}
		}
	}
	
}
