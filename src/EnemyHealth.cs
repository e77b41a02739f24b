/*
 * Tracks an enemy's health, scaled by level and difficulty, and drives its on-screen feedback: a
 * pooled health bar, damage numbers, and the death rewards and notifications. TakeDamage does the
 * bookkeeping for each hit; Update keeps the health bar placed over the enemy and hides it after a
 * quiet spell or after death. It relies on EnemyMove on the same object for spawn info, the
 * pointer slot, the target flag and the hurt and death animations.
 */
using UnityEngine;

public class EnemyHealth : MonoBehaviour
{
    public GameObject m_shadow;

    private Camera m_mainCamera;
    private float m_startHealth;
    private float m_currentHealth;

    private bool m_isDead;

    /// <summary>
    /// Base health before Start scales it by level and difficulty.
    /// </summary>
    public int b = 50;

    private float m_timerHealth;

    [Tooltip("血条过多久消失")]
    public float m_timeHealthHide; //血条过多久消失
    /// <summary>
    /// Slot index obtained from FightUIManager, or -1 while no bar is shown.
    /// </summary>
    private int m_healthBarNum = -1;

    public GameObject m_bloodEffect;
    public GameObject m_hurtBlood;
    public GameObject m_electricParticle;

    public AudioSource[] m_deadAudio;

    private EnemyMove m_move;

    public int m_assaultRifleBulletNumDrop = 5;
    public int m_shotGunBulletNumDrop = 1;

    public int m_addCoinNum = 1;

    public float StartHealth
    {
        get { return m_startHealth; }
    }
    public bool IsDead { get { return m_isDead; } }

    void Start()
    {
        // With b = 50 at level 2, health is 50 + 30 = 80; a difficulty value of 0.5 then raises it
        // to 120.
        m_startHealth = b + 0.3f * b * PlayerState.self.GetCurLevelId();
        m_startHealth += m_startHealth * PlayerState.self.GetLevelDifficultyValue();

        m_mainCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
        m_currentHealth = m_startHealth;
        m_move = GetComponent<EnemyMove>();

        if (m_timeHealthHide <= 0)
        {
            Debug.LogError("血条消失时间错误");
        }
    }

    void Update()
    {
        if (m_healthBarNum >= 0)
        {
            if (!m_isDead)
            {
                m_timerHealth += Time.deltaTime;

                Vector3 pos = m_mainCamera.WorldToScreenPoint(transform.position + new Vector3(0, 5.2f, 0));
                FightUIManager.instance.SetHealthBar(m_healthBarNum, pos, m_currentHealth / m_startHealth);

                // Hits reset m_timerHealth, so the bar hides m_timeHealthHide seconds after the
                // most recent hit.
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

    public void TakeDamage(float damage, bool isHeadShot, bool isCriticalHit, GunType gunType)
    {
        m_currentHealth -= damage;
        m_hurtBlood.SetActive(true);

        if (gunType == GunType.Gatlin) {
            m_electricParticle.SetActive(true);
        }

        //若没死
        if (m_currentHealth > 0) {
            Vector3 pos = m_mainCamera.WorldToScreenPoint(transform.position + new Vector3(0, 5.6f, 0));
            // Random.Range with ints excludes its top, so the shown number is damage minus 4 to
            // plus 3: 20 damage shows 16 to 23.
            int hurtNum = (int)(damage + Random.Range(-4, 4));

            if (isCriticalHit) {
                FightNumManager.instance.ShowCriticalNum(hurtNum, pos);
            }
        }

        // m_isDead is still false on the killing hit, so a non-critical killing hit still shows
        // its number; hits after death show none.
        if (!m_isDead) {
            Vector3 pos = m_mainCamera.WorldToScreenPoint(transform.position + new Vector3(0, 5.6f, 0));
            int hurtNum = (int)(damage + Random.Range(-4, 4));

            if (!isCriticalHit) {
                FightNumManager.instance.ShowNormalNum(hurtNum, pos);
            }
        }

        // The death block runs once, guarded by m_isDead; later hits still lower health and show
        // hurt blood but grant nothing.
        if (m_currentHealth <= 0)
        {
            if (m_healthBarNum >= 0)
            {
                FightUIManager.instance.SetHealthBar(false, m_healthBarNum);
                m_healthBarNum = -1;
            }

            if (!m_isDead)
            {
                // A next enemy is scheduled on death only outside constant-count unlimited scenes,
                // and only when the spawn info asks for it.
                if (SceneManager.instance.m_isUnlimitedSceneNumConstant && SceneManager.instance.m_isUnlimitedScene)
                {

                }
                else
                {
                    if (m_move.EnemyStartInfo.m_isDeathToCreateNext)
                    {
                        StartCoroutine(SceneManager.instance.GenerateEnemy(m_move.EnemyStartInfo.m_timeToCreateNext, m_move.EnemyStartInfo.m_next));
                    }
                }

                if (m_deadAudio.Length > 0)
                {
                    m_deadAudio[Random.Range(0, m_deadAudio.Length)].Play();
                }
                m_shadow.SetActive(false);
                m_bloodEffect.SetActive(true);
                m_isDead = true;

                if (m_move.PointerNum >= 0)
                {
                    FightUIManager.instance.SetEnemyPointer(false, m_move.PointerNum);
                    m_move.PointerNum = -1;
                }

                Vector3 pos = m_mainCamera.WorldToScreenPoint(transform.position + new Vector3(0, 5.8f, 0));
                FightNumManager.instance.HeadShot(isHeadShot, pos);

                Vector3 pos1 = m_mainCamera.WorldToScreenPoint(transform.position + new Vector3(0, 2, 0));
                Vector3 pos2 = m_mainCamera.WorldToScreenPoint(transform.position + new Vector3(0, 7f, 0));

                StartCoroutine(FightUIManager.instance.CoinMove1(pos1, pos2, m_addCoinNum));

                if (isHeadShot)
                {
                    pos1 = m_mainCamera.WorldToScreenPoint(transform.position + new Vector3(0, 1.5f, 0));
                    pos2 = m_mainCamera.WorldToScreenPoint(transform.position + new Vector3(0, 6.0f, 0));
                    FightUIManager.instance.DiamondMove(pos1, pos2);
                }

                SceneManager.instance.EnemyDeathManager(gameObject, m_move.IsTarget);

                m_move.DeathAnim();
            }
        }
        else
        {
            // About half of surviving hits play a hurt animation.
            if (Random.value <= 0.5f)
            {
                m_move.HurtRandomAnim();
            }

            // The first surviving hit claims a bar; later hits restart its hide timer.
            if (m_healthBarNum < 0)
            {
                m_healthBarNum = FightUIManager.instance.GetAvaliableHealthBar();
            }
            else
            {
                m_timerHealth = 0;
            }
        }
    }

    /// <summary>
    /// Marks the enemy dead and reports the death to SceneManager without effects, rewards or
    /// animation; the bar is released in any case.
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

    public void Dizzy()
    {
        m_electricParticle.SetActive(true);
    }
}
