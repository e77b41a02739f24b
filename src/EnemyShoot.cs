/*
 * Fires an enemy's gun at its EnemyMove target while m_isShoot is set. Each frame it shows the
 * muzzle flash and loops the shot sound. Once per m_timeBetweenTwoBullets it flashes the gun
 * light, ejects a shell and rolls for a hit. Flash and sound stop when shooting ends or
 * EnemyHealth reports death.
 */
using UnityEngine;

public class EnemyShoot : MonoBehaviour
{
    public float m_b = 5f;
    public GameObject m_gunLight;
    public Transform[] m_shellPos;
    public GameObject m_gunFire;

    public float m_damage;


    private bool m_isAnim;
    public bool IsAnim
    {
        get { return m_isAnim; }
        set { m_isAnim = value; }
    }

    public bool m_isShoot;
    public bool IsShoot
    {
        get { return m_isShoot; }
        set { m_isShoot = value; }
    }

    private float m_timerShoot;
    public float m_timeBetweenTwoBullets;

    public AudioSource m_shootAudio;

    private EnemyMove m_move;
    private EnemyHealth m_health;

    // Use this for initialization
    void Start()
    {
        // With m_b 5, level 3 and difficulty 0.5, the damage is 5 + 3 = 8, then 8 + 4 = 12.
        m_damage = m_b + m_b * 0.2f * PlayerState.self.GetCurLevelId();
        m_damage += m_damage * PlayerState.self.GetLevelDifficultyValue();

        m_move = GetComponent<EnemyMove>();
        m_health = GetComponent<EnemyHealth>();
    }

    // Update is called once per frame
    void Update()
    {
        if (!m_health.IsDead)
        {
            m_timerShoot += Time.deltaTime;

            if (m_isShoot)
            {
                if (!m_shootAudio.isPlaying)
                {
                    m_shootAudio.Play();
                }
                if (m_move.Target)
                {
                    Shoot();
                    Vector3 targetPos = m_move.Target.transform.position;
                    targetPos.y = transform.position.y;
                    transform.LookAt(targetPos);
                }
            }
            else
            {
                m_shootAudio.Stop();
                m_gunFire.SetActive(false);
            }

            // While animating, the enemy keeps turning toward the target on the horizontal plane.
            if (m_isAnim)
            {
                if (m_move.Target)
                {
                    Vector3 targetPos = m_move.Target.transform.position;
                    targetPos.y = transform.position.y;
                    transform.LookAt(targetPos);
                }
            }
        }
        else
        {
            m_gunFire.SetActive(false);
            m_shootAudio.Stop();
        }
    }

    void Shoot()
    {
        m_gunFire.SetActive(true);
        // m_timerShoot counts up every frame, even when not shooting, so the first shot after a
        // pause fires at once.
        if (m_timerShoot >= m_timeBetweenTwoBullets)
        {
            m_gunLight.SetActive(true);
            SceneManager.instance.ShowBulltShell(m_shellPos[0], transform.position.y);

            if (Random.value <= 0.05f)
            {
                FightUIManager.instance.PlayStrayBulletAuido();
            }

            m_timerShoot = 0;

            // Each shot hits 20% of the time, and 5% of shots play a stray bullet sound.
            if (Random.value <= 0.2f)
            {
                m_move.Target.GetComponent<PlayerHealth>().TakeDamage(m_damage);
                DisplayShotManager.instance.Play();
            }
        }
    }
}
