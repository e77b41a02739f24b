/*
 * Inspector-only settings for one level: first enemy and hostage spawn delays, first enemy, kills
 * required, enemy waves, mission time and player move speed.
 */
using UnityEngine;

/// <summary>
/// 单个关卡信息类
/// </summary>
public class MissionInfo : MonoBehaviour
{
    [Tooltip("过多久产生第一个敌人")]
    public float m_timeToSpawnEnemy;

    [Tooltip("过多久产生第一个人质")]
    public float m_timeToSpawnHostage=-1;

    [Tooltip("第一个敌人")]
    public Transform m_firstEnemy;

    [Tooltip("需要杀死的敌人数")]
    public int m_enemyNum;

    [Tooltip("敌人波次")]
    public int m_enemyTimes=5;

    public float m_missionTime;

    [Tooltip("玩家移动到下一个点的速度")]
    public float m_playerMoveSpeed = 12;
}
