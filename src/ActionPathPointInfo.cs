/*
 * Holds the settings ActionMove reads at each route point: how long to wait there, how long the
 * next segment takes, the turn mode and speed, and the animator speed and action values.
 */
using UnityEngine;

public class ActionPathPointInfo : MonoBehaviour
{
    public ObjectType m_objectType;
    public float m_rotateSpeed;
    public bool m_isSmoothRotate;
    public float m_animSpeed = 1;
    public float m_waitTime = 1;
    public bool m_isCameraFollow;
    public float m_moveTime = 1;
    public HumanType m_humanType;
    public ActionType m_actionType;
    public BareHeadedActionType m_bareHeadedActionType;
    public ShellActionType m_shellActionType;
    public DoubleGunActionType m_doubleGunActionType;
    public RobotMoveType m_robotActionType;
    public BossIronMoveType m_bossIronActionType;
    public bool m_isContinueAction;
    //声音
    public float m_soundTime;
}
