/*
 * Moves a spawned object along a route of child points named p1, p2, … under a start-point
 * transform, either by straight lerps between points or along a spline, waiting at each point and
 * turning toward the next. SetInfo must be called before Start, because Start reads the
 * start-point settings to pick the mode and place the object on the first point. For humans it
 * then sets the animator state and speed, and for sounds it plays the AudioSource. Update
 * alternates a wait phase and a move phase, and PointMove or SplineMove advance the shared point
 * index until the last point sets m_isEnd.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActionMove : MonoBehaviour
{
    private ActionStartPointInfo m_actionStartInfo;
    /// <summary>
    /// True during the move phase; false while waiting at the current point for m_waitTime.
    /// </summary>
    private bool m_isMove;
    private Transform m_info;
    private float m_waitTime;
    private float m_timerWait;
    /// <summary>
    /// Seconds spent on the current segment; reset to 0 each time the move phase starts and
    /// compared against the point's m_moveTime.
    /// </summary>
    public float m_timerMove;
    /// <summary>
    /// Seconds a non-smooth turn takes, computed by GetTimeToFinishRotate at the start of each move
    /// phase.
    /// </summary>
    private float m_finishRotateTime;
    private float m_moveSpeed;
    /// <summary>
    /// Index of the point the object is leaving; the segment runs from this point to the next one.
    /// </summary>
    private int m_currentPointNum;
    private float m_timerSound;
    private List<Transform> m_path = new List<Transform>();
    private ActionPathPointInfo m_pathPointInfo;
    private Animator m_anim;
    private AnimatorHashID m_hash;

    // Spline
    private SplineController m_spline;
    /// <summary>
    /// Curve parameter passed to getPointAtTime; grows by m_splinePhaseTime over each segment and
    /// is reset to 0 only when a closed loop wraps.
    /// </summary>
    private float m_splineCurTime;
    /// <summary>
    /// Share of the curve parameter covered by one segment, set in InitSpline.
    /// </summary>
    private float m_splinePhaseTime;
    private List<Transform> m_splineArr = new List<Transform>();
    private int m_splineNum;
    /// <summary>
    /// Array copy of m_splineArr handed to the SplineController.
    /// </summary>
    private Transform[] m_splinePoint;

    private float m_timerSpline;
    /// <summary>
    /// Set once the last point is reached; Update then does nothing more.
    /// </summary>
    private bool m_isEnd;

    private void Start()
    {
        m_currentPointNum = 0;
        // Only one of the two point lists is filled, so every later access must follow the same
        // m_isOpenSpline flag.
        if (!m_actionStartInfo.m_isOpenSpline)
        {
            InitPath();
        }
        else
        {
            InitSpline();
        }
        if (m_actionStartInfo.m_isOpenSpline)
        {
            // Both modes need at least point p1, since the object is snapped to index 0 here.
            transform.position = m_splineArr[m_currentPointNum].transform.position;
            transform.rotation = m_splineArr[m_currentPointNum].transform.rotation;
            m_waitTime = m_splineArr[m_currentPointNum].GetComponent<ActionPathPointInfo>().m_waitTime;
        }
        else
        {
            transform.position = m_path[m_currentPointNum].position;
            transform.rotation = m_path[m_currentPointNum].rotation;
            m_waitTime = m_path[m_currentPointNum].GetComponent<ActionPathPointInfo>().m_waitTime;
        }
        // 生成下一个物体
        if (m_actionStartInfo.m_nextObjectInfo != null)
        {
            // A negative delay is only logged; the spawn coroutine is still started with it.
            if (m_actionStartInfo.m_nextObjectCreateTime < 0)
            {
                Debug.LogError("TimeError");
            }
            StartCoroutine(ActionManager.instance.GenerateNextObject(m_actionStartInfo.m_nextObjectCreateTime, m_actionStartInfo.m_nextObjectInfo));
        }
        // 动画
        if (m_actionStartInfo.m_objectType == ObjectType.human)
        {
            // The animator parameter hashes come from the AnimatorHashID on the object tagged
            // GameController.
            m_hash = GameObject.FindGameObjectWithTag("GameController").GetComponent<AnimatorHashID>();
            m_anim = GetComponent<Animator>();
            if (m_actionStartInfo.m_isOpenSpline)
            {
                DoSplineAction();
                m_anim.speed = m_splinePoint[m_currentPointNum].GetComponent<ActionPathPointInfo>().m_animSpeed;
            }
            else
            {
                DoPathAction();
                m_anim.speed = m_path[m_currentPointNum].GetComponent<ActionPathPointInfo>().m_animSpeed;
            }
        }
        // 音效
        else if (m_actionStartInfo.m_objectType == ObjectType.sound)
        {
            gameObject.GetComponent<AudioSource>().Play();
        }

        m_isEnd = false;
        m_isMove = false;
    }

    private void Update()
    {
        if (!m_isEnd)
        {
            if (!m_isMove)
            {
                // Wait phase: count up to the current point's wait time, then switch to moving.
                m_timerWait += Time.deltaTime;
                if (m_timerWait >= m_waitTime)
                {
                    m_timerMove = 0;
                    m_isMove = true;
                    m_timerWait = 0;
                    // 提前转向
                    if (!m_actionStartInfo.m_isOpenSpline)
                    {
                        // For a non-smooth point the turn duration is computed once here, from
                        // this point's and the next point's angles; the last point has no next
                        // one, so it is skipped.
                        if (!m_path[m_currentPointNum].GetComponent<ActionPathPointInfo>().m_isSmoothRotate)
                        {
                            if (m_currentPointNum < m_path.Count - 1)
                            {
                                GetTimeToFinishRotate();
                            }
                        }
                    }
                }
            }
            else
            {
                if (m_actionStartInfo.m_isOpenSpline)
                {
                    SplineMove();
                }
                else
                {
                    PointMove();
                }
            }
        }
    }

    private void InitSpline()
    {
        // Spline points are children p1, p2, … of a child named SplinePoint; if that child or p1
        // is missing, nothing is set up and m_splineArr stays empty.
        Transform t = m_info.FindChild("SplinePoint");
        if (t != null)
        {
            gameObject.AddComponent<SplineController>();
            m_spline = GetComponent<SplineController>();
            m_spline.SplineRoot = t.gameObject;
            int num = 0;
            Transform tt = t.FindChild("p" + (num + 1));
            if (tt == null)
            {
                return;
            }
            // Collection stops at the first missing number, so children p1, p2, p4 give a list of
            // two points.
            while (tt != null)
            {
                m_splineArr.Add(tt);
                num++;
                tt = t.FindChild("p" + (num + 1));
            }
            m_splineCurTime = 0;
            m_timerSpline = 0;
            m_splinePoint = new Transform[m_splineArr.Count];
            m_splineNum = 0;
            for (int i = 0; i < m_splineArr.Count; i++)
            {
                m_splinePoint[i] = m_splineArr[i];
            }
            m_spline.mTransforms = m_splinePoint;
            m_spline.AutoClose = m_actionStartInfo.m_isSplineClose;
            // A closed loop of N points has N segments and an open spline N-1, so with 5 open
            // points each segment spans 1/4 of the curve parameter.
            if (m_spline.AutoClose)
                m_splinePhaseTime = 1f / m_splinePoint.Length;
            else
                m_splinePhaseTime = 1f / (m_splinePoint.Length - 1);
            m_spline.Setup(true);
        }
    }

    public void SetInfo(Transform t)
    {
        m_info = t;
        m_actionStartInfo = t.GetComponent<ActionStartPointInfo>();
    }

    private void InitPath()
    {
        // Uses the same p1, p2, … naming as the spline points, but read directly under the start
        // point; PointMove needs at least two points to have a segment.
        int num = 0;
        Transform t = m_info.FindChild("p" + (num + 1));
        if (t == null)
        {
            return;
        }
        while (t != null)
        {
            m_path.Add(t);
            num++;
            t = m_info.FindChild("p" + (num + 1));
        }
    }

    private void DoSplineAction()
    {
        int num = 0;
        // Each human type reads its own action enum from the current point and passes its integer
        // value to the animator state parameter; types not listed here get state 0.
        if (m_actionStartInfo.m_humanType == HumanType.NanZhu_0 || m_actionStartInfo.m_humanType == HumanType.LvBing_1 || m_actionStartInfo.m_humanType == HumanType.Swat_2 || m_actionStartInfo.m_humanType == HumanType.HongTouJin_3)
        {
            num = (int)m_splineArr[m_currentPointNum].GetComponent<ActionPathPointInfo>().m_actionType;
        }
        else if (m_actionStartInfo.m_humanType == HumanType.GuangTou_4)
        {
            num = (int)m_splineArr[m_currentPointNum].GetComponent<ActionPathPointInfo>().m_bareHeadedActionType;
        }
        else if (m_actionStartInfo.m_humanType == HumanType.DunPaiBing_5)
        {
            num = (int)m_splineArr[m_currentPointNum].GetComponent<ActionPathPointInfo>().m_shellActionType;
        }
        else if (m_actionStartInfo.m_humanType == HumanType.ShuangQiang_6)
        {
            num = (int)m_splineArr[m_currentPointNum].GetComponent<ActionPathPointInfo>().m_doubleGunActionType;
        }
        else if (m_actionStartInfo.m_humanType == HumanType.JiQiRen_7)
        {
            num = (int)m_splineArr[m_currentPointNum].GetComponent<ActionPathPointInfo>().m_robotActionType;
        }
        else if (m_actionStartInfo.m_humanType == HumanType.TieNan_8)
        {
            num = (int)m_splineArr[m_currentPointNum].GetComponent<ActionPathPointInfo>().m_bossIronActionType;
        }
        m_anim.SetInteger(m_hash.m_state, num);
    }

    private void DoPathAction()
    {
        int num = 0;
        // Same selection as DoSplineAction, with the point taken from m_path.
        if (m_actionStartInfo.m_humanType == HumanType.NanZhu_0 || m_actionStartInfo.m_humanType == HumanType.LvBing_1 || m_actionStartInfo.m_humanType == HumanType.Swat_2 || m_actionStartInfo.m_humanType == HumanType.HongTouJin_3)
        {
            num = (int)m_path[m_currentPointNum].GetComponent<ActionPathPointInfo>().m_actionType;
        }
        else if (m_actionStartInfo.m_humanType == HumanType.GuangTou_4)
        {
            num = (int)m_path[m_currentPointNum].GetComponent<ActionPathPointInfo>().m_bareHeadedActionType;
        }
        else if (m_actionStartInfo.m_humanType == HumanType.DunPaiBing_5)
        {
            num = (int)m_path[m_currentPointNum].GetComponent<ActionPathPointInfo>().m_shellActionType;
        }
        else if (m_actionStartInfo.m_humanType == HumanType.ShuangQiang_6)
        {
            num = (int)m_path[m_currentPointNum].GetComponent<ActionPathPointInfo>().m_doubleGunActionType;
        }
        else if (m_actionStartInfo.m_humanType == HumanType.JiQiRen_7)
        {
            num = (int)m_path[m_currentPointNum].GetComponent<ActionPathPointInfo>().m_robotActionType;
        }
        else if (m_actionStartInfo.m_humanType == HumanType.TieNan_8)
        {
            num = (int)m_path[m_currentPointNum].GetComponent<ActionPathPointInfo>().m_bossIronActionType;
        }
        m_anim.SetInteger(m_hash.m_state, num);
    }

    private void SplineMove()
    {
        float time = m_splinePoint[m_currentPointNum].GetComponent<ActionPathPointInfo>().m_moveTime;
        m_timerMove += Time.deltaTime;
        // Scales frame time so one segment's m_moveTime covers exactly m_splinePhaseTime: with 4
        // open points (phase 1/3) and moveTime 2, the parameter grows by 1/6 per second and
        // reaches 1/3 after 2 seconds.
        m_splineCurTime += Time.deltaTime / time * m_splinePhaseTime;
        transform.position = m_spline.getPointAtTime(m_splineCurTime);
        if (m_timerMove >= time)
        {
            m_isMove = false;
            m_currentPointNum++;
            // SpLine不重复
            if (m_currentPointNum == (m_splinePoint.Length - 1) && !m_actionStartInfo.m_isSplineClose)
            {
                if (m_actionStartInfo.m_objectType == ObjectType.human)
                {
                    DoSplineAction();
                    m_anim.speed = m_splinePoint[m_currentPointNum].GetComponent<ActionPathPointInfo>().m_animSpeed;
                }
                m_isEnd = true;
                if (!m_actionStartInfo.m_isEndAvaliable)
                {
                    Destroy(this.gameObject, 1f);
                }
            }
            else if (m_currentPointNum >= m_splinePoint.Length)
            {
                if (m_spline.AutoClose)
                {
                    m_currentPointNum = 0;
                    m_timerMove = 0;
                    m_waitTime = m_splinePoint[m_currentPointNum].GetComponent<ActionPathPointInfo>().m_waitTime;
                    m_splineCurTime = 0;
                    if (m_actionStartInfo.m_objectType == ObjectType.human)
                    {
                        DoSplineAction();
                        m_anim.speed = m_splinePoint[m_currentPointNum].GetComponent<ActionPathPointInfo>().m_animSpeed;
                    }
                }
            }
            else
            {
                m_waitTime = m_splinePoint[m_currentPointNum].GetComponent<ActionPathPointInfo>().m_waitTime;
                if (m_actionStartInfo.m_objectType == ObjectType.human)
                {
                    DoSplineAction();
                    m_anim.speed = m_splinePoint[m_currentPointNum].GetComponent<ActionPathPointInfo>().m_animSpeed;
                }
            }
        }
        // 转向
        if (m_currentPointNum < m_splinePoint.Length - 1)
        {
            // Once the segment time is used up, the rotation is left as it is instead of lerping
            // with a fraction above 1.
            if (m_timerMove / time > 1)
            {
                return;
            }
            transform.rotation = Quaternion.Lerp(m_splinePoint[m_currentPointNum].rotation, m_splinePoint[m_currentPointNum + 1].rotation, m_timerMove / time);
        }
        else if (m_spline.AutoClose)
        {
            if (m_timerMove / time > 1)
            {
                return;
            }
            transform.rotation = Quaternion.Lerp(m_splinePoint[m_splinePoint.Length - 1].rotation, m_splinePoint[0].rotation, m_timerMove / time);
        }
    }

    private void PointMove()
    {
        float time = m_path[m_currentPointNum].GetComponent<ActionPathPointInfo>().m_moveTime;
        m_timerMove += Time.deltaTime;
        transform.position = Vector3.Lerp(m_path[m_currentPointNum].transform.position, m_path[m_currentPointNum + 1].transform.position, m_timerMove / time);
        bool isSmooth = m_path[m_currentPointNum].GetComponent<ActionPathPointInfo>().m_isSmoothRotate;
        if (isSmooth)
        {
            transform.rotation = Quaternion.Lerp(m_path[m_currentPointNum].transform.rotation, m_path[m_currentPointNum + 1].transform.rotation, m_timerMove / time);
        }
        else
        {
            // A non-smooth turn runs on its own duration; if that is shorter than the move, the
            // clamped Lerp holds the target rotation for the rest of the segment.
            transform.rotation = Quaternion.Lerp(m_path[m_currentPointNum].transform.rotation, m_path[m_currentPointNum + 1].transform.rotation, m_timerMove / m_finishRotateTime);
        }
        if (m_timerMove >= time)
        {
            m_isMove = false;
            m_currentPointNum++;
            // The index now names the point just reached; the last point ends the route because
            // there is no next point to move toward.
            if (m_currentPointNum >= m_path.Count - 1)
            {
                m_isEnd = true;
                if (m_actionStartInfo.m_objectType == ObjectType.human)
                {
                    print(m_currentPointNum);
                    DoPathAction();
                    m_anim.speed = m_path[m_currentPointNum].GetComponent<ActionPathPointInfo>().m_animSpeed;
                }
                if (!m_actionStartInfo.m_isEndAvaliable)
                {
                    Destroy(this.gameObject, 1f);
                }
            }
            else
            {
                // Otherwise the new point's wait time and animation are loaded before the next
                // wait phase begins.
                m_waitTime = m_path[m_currentPointNum].GetComponent<ActionPathPointInfo>().m_waitTime;
                
                if (m_actionStartInfo.m_objectType == ObjectType.human)
                {
                    DoPathAction();
                    m_anim.speed = m_path[m_currentPointNum].GetComponent<ActionPathPointInfo>().m_animSpeed;
                }
            }
        }
    }

    private void GetTimeToFinishRotate()
    {
        // Takes the largest absolute Euler-angle difference over x, y and z and divides it by this
        // point's m_rotateSpeed: turning y from 30 to 120 at speed 45 gives 90 / 45 = 2 seconds.
        float maxAngle = Mathf.Abs(m_path[m_currentPointNum + 1].transform.eulerAngles.x - m_path[m_currentPointNum].transform.eulerAngles.x);
        float angle = Mathf.Abs(m_path[m_currentPointNum + 1].transform.eulerAngles.y - m_path[m_currentPointNum].transform.eulerAngles.y);
        if (angle > maxAngle)
            maxAngle = angle;
        angle = Mathf.Abs(m_path[m_currentPointNum + 1].transform.eulerAngles.z - m_path[m_currentPointNum].transform.eulerAngles.z);
        if (angle > maxAngle)
            maxAngle = angle;
        m_finishRotateTime = maxAngle / m_path[m_currentPointNum].GetComponent<ActionPathPointInfo>().m_rotateSpeed;
    }

    private void Shoot()
    {
    }
    private void WaveSword()
    {
    }
    private void ShowGunFire()
    {
    }
}
