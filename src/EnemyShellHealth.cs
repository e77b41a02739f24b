/*
 * Tracks a shell enemy's health, scaled by level and difficulty in Start, and reacts to hits in
 * TakeDamage. On each hit it pops damage numbers and claims a pooled health bar slot from
 * FightUIManager, which Update keeps above the enemy until m_timeHealthHide seconds pass with no
 * hit. On the killing blow it hands out coin, diamond and ammo rewards, may spawn the next enemy,
 * and notifies SceneManager. It reads the sibling EnemyShellMove for spawn info, the target flag
 * and the death animation. SelfDestruction is a quieter death path.
 */
using UnityEngine;

public class EnemyShellHealth : MonoBehaviour
{
    public GameObject m_shadow;
    private Camera m_mainCamera;

    private float m_startHealth;
    private float m_currentHealth;

    private bool m_isDead;

    private float m_timerHealth;
    /// <summary>
    /// Index of the claimed health bar slot in FightUIManager, or -1 when no slot is held; every
    /// path that gives a slot back resets it to -1.
    /// </summary>
    private int m_healthBarNum = -1;
    
    private EnemyShellMove m_move;

    /// <summary>
    /// Base health before scaling by level and difficulty in Start.
    /// </summary>
    public float m_b = 120f;

    public GameObject m_bloodEffect;
    public float m_timeHealthHide = 2f;
    public int m_assaultRifleBulletNumDrop = 10;
    public int m_shotGunBulletNumDrop = 3;
    public int m_addCoinNum = 10;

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
        // Health grows by 30% of the base per level id, then by the difficulty factor: with m_b
        // 120, level 2 and difficulty 0.5 this is 120 + 72 = 192, then 192 + 96 = 288.
        m_startHealth = m_b + m_b * 0.3f * PlayerState.self.GetCurLevelId();
        m_startHealth += m_startHealth * PlayerState.self.GetLevelDifficultyValue();
        m_move = GetComponent<EnemyShellMove>();
        m_mainCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();

        m_currentHealth = m_startHealth;

        // A non-positive hide time would make Update release the bar in the same frame it first
        // places it, so it is only logged here.
        if (m_timeHealthHide <= 0)
        {
            Debug.LogError("血条消失时间错误");
        }
    }

    // Update is called once per frame
    void Update()
    {
        // The bar follows a point 5.8 units above the enemy and is released after m_timeHealthHide
        // seconds without a hit; a dead enemy releases it at once.
        if (m_healthBarNum >= 0)
        {
            if (!m_isDead)
            {
                m_timerHealth += Time.deltaTime;
                Vector3 shellHealthPos = m_mainCamera.WorldToScreenPoint(transform.position + new Vector3(0, 5.8f, 0));
                // The bar fill is the remaining fraction of start health.
                FightUIManager.instance.SetHealthBar(m_healthBarNum, shellHealthPos, m_currentHealth / m_startHealth);

                if (m_timerHealth >= m_timeHealthHide)
                {
                    m_timerHealth = 0;
                    FightUIManager.instance.SetHealthBar(false, m_healthBarNum);
                    m_healthBarNum = -1;
                }
            }
            else
            {
                FightUIManager.instance.SetHealthBar(false, m_healthBarNum);
                m_healthBarNum = -1;
            }
        }
    }
    public void TakeDamage(float damage, bool isHeadShot, bool isCriticalHit)
    {
        m_currentHealth -= damage;
        if (m_currentHealth > 0)
        {
            Vector3 shellBlood = m_mainCamera.WorldToScreenPoint(transform.position + new Vector3(0, 5.8f, 0));
            // The shown number is jittered by the integer overload of Random.Range, which adds -4
            // to 3, so a 10 damage hit shows 6 to 13; anything below zero is clamped to 0.
            int shellBloodNum = (int)(damage + Random.Range(-4, 4));
            if (shellBloodNum < 0)
            {
                shellBloodNum = 0;
            }
            // Critical numbers appear only when the hit leaves the enemy alive. The normal number
            // below appears for any hit before death is recorded, including the killing one.
            if (isCriticalHit)
            {
                FightNumManager.instance.ShowCriticalNum(shellBloodNum, shellBlood);
            }
        }
        if (!m_isDead)
        {
            Vector3 shellBlood = m_mainCamera.WorldToScreenPoint(transform.position + new Vector3(0, 5.8f, 0));
            int shellBloodNum = (int)(damage + Random.Range(-4, 4));
            if (shellBloodNum < 0)
            {
                shellBloodNum = 0;
            }
            if (!isCriticalHit)
            {
                FightNumManager.instance.ShowNormalNum(shellBloodNum, shellBlood);
            }
        }

        if (m_currentHealth <= 0)
        {
            if (m_healthBarNum >= 0)
            {
                FightUIManager.instance.SetHealthBar(false, m_healthBarNum);
                m_healthBarNum = -1;
            }

            // m_isDead guards the death work, so hits landing after death do not repeat rewards,
            // effects or the spawn.
            if (!m_isDead)
            {
                m_shadow.SetActive(false);
                m_bloodEffect.SetActive(true);
                m_isDead = true;
                // In an unlimited scene with a constant enemy count, no follow-up is spawned on
                // death. Otherwise the next enemy is spawned after the delay only when the start
                // info marks spawning as death-triggered; the other case is scheduled by
                // EnemyShellMove.Start.
                if ((SceneManager.instance.m_isUnlimitedScene && SceneManager.instance.m_isUnlimitedSceneNumConstant))
                {  }
                else if (m_move.EnemyStartInfo.m_isDeathToCreateNext)
                {
                    StartCoroutine(SceneManager.instance.GenerateEnemy(m_move.EnemyStartInfo.m_timeToCreateNext, m_move.EnemyStartInfo.m_next));
                }

                Vector3 shellScreenPos = m_mainCamera.WorldToScreenPoint(transform.position + new Vector3(0, 5.8f, 0));
                FightNumManager.instance.HeadShot(isHeadShot, shellScreenPos);

                // Coins fly between screen points 2 and 7 units above the enemy; a headshot also
                // sends a diamond between 1.5 and 6 units.
                Vector3 targetPos1 = m_mainCamera.WorldToScreenPoint(transform.position + new Vector3(0, 2, 0));
                Vector3 endPos1 = m_mainCamera.WorldToScreenPoint(transform.position + new Vector3(0, 7, 0));
                StartCoroutine(FightUIManager.instance.CoinMove1(targetPos1, endPos1, m_addCoinNum));

                if (isHeadShot)
                {
                    targetPos1 = m_mainCamera.WorldToScreenPoint(transform.position + new Vector3(0, 1.5f, 0));
                    endPos1 = m_mainCamera.WorldToScreenPoint(transform.position + new Vector3(0, 6, 0));
                    FightUIManager.instance.DiamondMove(targetPos1, endPos1);
                }
                PlayerShoot.instance.AddRewardBullet(transform.position, m_assaultRifleBulletNumDrop, m_shotGunBulletNumDrop);

                SceneManager.instance.EnemyDeathManager(gameObject, m_move.IsTarget);
                m_move.DeathAim();
            }
        }
        else
        {
            // A surviving hit claims a bar if none is held, or restarts the hide timer so the
            // shown bar stays up.
            if (m_healthBarNum < 0)
            {
                m_healthBarNum = FightUIManager.instance.GetAvaliableHealthBar();
            }
            else
            {
                m_timerHealth = 0f;
            }
        }
    }
    /// <summary>
    /// Releases the bar and registers the death with SceneManager, but grants no rewards, effects,
    /// spawn or death animation.
    /// </summary>
    public void SelfDestruction()
    {
        if (m_healthBarNum >= 0)
        {
            FightUIManager.instance.SetHealthBar(false, m_healthBarNum);
            m_healthBarNum = -1;
        }

        if (!m_isDead)
        {
            m_isDead = true;
            SceneManager.instance.EnemyDeathManager(gameObject, m_move.IsTarget);
        }
    }
}
