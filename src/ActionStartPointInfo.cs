/*
 * Adds start-only options to the point settings: the next object to spawn and its delay, end
 * behaviour and spline mode.
 */
using UnityEngine;

public class ActionStartPointInfo : ActionPathPointInfo {
    //实例化物体
    public GameObject m_iObject;
    //下一个物体
    public Transform m_nextObjectInfo;
    public float m_nextObjectCreateTime;

    public bool m_isEndAvaliable;

    //Spline
    public bool m_isOpenSpline;
    public bool m_isSplineClose;
}
