/*
 * Tracks the robot's health, scaled by level and difficulty, and updates the boss health bar on
 * every hit. On the first lethal hit it spawns any death-triggered successor, reports the death to
 * SceneManager and plays RobotMove's death animation.
 */
using UnityEngine;

public class RobotHealth : MonoBehaviour
{
    public float m_b = 5000.0F;
    private float m_startHealth = 200f;

    private float m_currentHealth;
    private bool m_isDead;

    private RobotMove m_move;

    public float StartHealth
    {
        get
        {
            return m_startHealth;
        }
    }
    public bool IsDead
    {
        get
        {
            return m_isDead;
        }
    }

    // Use this for initialization
    void Start()
    {
        // Outside boss scenes the base health is 1000 instead of the inspector value.
        if (!SceneManager.instance.m_isBossScene)
        {
            m_b = 1000.0f;
        }

        m_startHealth = m_b + m_b * 0.3f * PlayerState.self.GetCurLevelId();
        m_startHealth += m_startHealth * PlayerState.self.GetLevelDifficultyValue();

        m_move = GetComponent<RobotMove>();

        m_currentHealth = m_startHealth;
    }

    // Update is called once per frame
    void Update()
    {
    }
    public void TakeDamage(float damage, bool isCritical, GunType gunType)
    {
        m_currentHealth -= damage;

        float robotBloodPresent = m_currentHealth / m_startHealth;
        // Mathf.Lerp clamps its t, so the bar fraction stays within 0 to 1: 1500 of 2000 health
        // shows 0.75, and overkill shows 0.
        robotBloodPresent = Mathf.Lerp(0f, 1, robotBloodPresent);
        FightUIManager.instance.ShowBossBloodBar(robotBloodPresent);

        // m_isDead makes the death work run only once.
        if (m_currentHealth <= 0 && !m_isDead)
        {
            m_isDead = true;
            if (m_move.EnemyStartInfo.m_isDeathToCreateNext)
            {
                StartCoroutine(SceneManager.instance.GenerateEnemy(m_move.EnemyStartInfo.m_timeToCreateNext, m_move.EnemyStartInfo.m_next));
            }
            SceneManager.instance.EnemyDeathManager(gameObject, m_move.IsTarget);
            m_move.DeathAnim();
        }
    }
}
