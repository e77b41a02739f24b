/*
 * Data for one path point, set in the inspector: character and enemy type, wait, rotation and
 * travel timings, action types, the self-destruct flag and the dialog number.
 */
using UnityEngine;

public class PointInfo : MonoBehaviour 
{
    public ManType m_manType;

    public EnemyType m_enemyType;

    public float m_waitTime;

    public bool m_isConstantSpeedRotate;

    public float m_timeToRotate;

    public float m_timeMoveToNextPoint;

    public DoubleGunActionType m_doubuleGunAction;

    public HostageActionType m_hostageActionType;

    public bool m_isSelfDestruction;//自爆车

    public int m_dialogNum;//在这个点开始对话
}
