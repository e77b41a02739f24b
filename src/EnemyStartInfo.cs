using UnityEngine;

/// <summary>
/// Settings of one enemy spawn point ("Scene/MissionN/EnemyM"); its children p1, p2, ... and x1, x2,
/// ... are the path and stroll points.
/// </summary>
public class EnemyStartInfo : MonoBehaviour
{
    public EnemyType m_type; // which enemy prefab spawns here

    public Transform m_next; // spawn point of the next enemy, or none
    public float m_timeToCreateNext; // delay before the next enemy spawns
    public bool m_isDeathToCreateNext; // the next enemy spawns when this one dies

    public bool m_isTarget; // counts toward the mission's kill target
    public bool m_isPatrol; // patrols its path until woken
    public bool m_isJump; // drops in from above
    public bool m_isTalk; // idles in talk animations until woken
}
