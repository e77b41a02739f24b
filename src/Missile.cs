/*
 * Homing missile used by both sides. Move stores the damage, target and skill flag and starts
 * MissileMove, which curves toward the target each frame and calls Detective on arrival. Detective
 * applies area damage, plays the explosion sound and deactivates the missile instead of destroying
 * it, so Move can launch it again. Update caps the lifetime at ten seconds by deactivating it,
 * which also stops the coroutine. HitMissile is a separate path that removes the missile in flight
 * with an effect and no area damage.
 */
using UnityEngine;
using System.Collections;

public class Missile : MonoBehaviour
{
    [Tooltip("导弹速度")]
    public float m_missileSpeed;
    public GameObject m_explodeEffect;

    /// <summary>
    /// Flat area damage. Move overwrites it on every launch, and skill missiles replace it per
    /// target with a share of StartHealth.
    /// </summary>
    [Tooltip("导弹爆炸半径")]
    public float m_damage;

    [Tooltip("导弹爆炸半径")]
    public float m_radius;

    /// <summary>
    /// When true, each enemy type takes its StartHealth times the matching percent below instead of
    /// m_damage.
    /// </summary>
    private bool m_isSkillMissile;

    /// <summary>
    /// Shares of StartHealth dealt by a skill missile. 1.0 removes the full starting health of
    /// normal and bare-headed enemies, 0.2 a fifth of a robot's or iron boss's. Hostages always
    /// take flat m_damage.
    /// </summary>
    public float m_hitNormalEnemyPercent = 1.0f;
    public float m_hitShellEnemyPercent = 0.8f;
    public float m_hitDoubleGunEnemyPercent = 0.6f;
    public float m_hitRobotPercent = 0.2f;
    public float m_hitIronManPercent = 0.2f;

    private GameObject m_targetFollow;
    /// <summary>
    /// Player missiles hit enemies, bombs and hostages. Others only test the MainCamera-tagged
    /// object and fly with half the pitch arc.
    /// </summary>
    public bool m_isPlayer = true;

    /// <summary>
    /// Set when any enemy or hostage is inside the radius; it decides whether the explosion effect
    /// is shown.
    /// </summary>
    private bool m_isHitPerson;

    private bool m_isMove;
    private float m_timer;

    void Start()
    {

    }

    void Update()
    {
        m_timer += Time.deltaTime;

        // Counted from Move, so a missile that never arrives is switched off after 10 s.
        if (m_timer >= 10)
        {
            m_timer = 0;
            gameObject.SetActive(false);
        }
    }

    public void Move(float damage, GameObject target, bool isSkillMissile)
    {
        m_isSkillMissile = isSkillMissile;
        m_damage = damage;
        m_targetFollow = target;
        m_isMove = true;
        // Per-flight state is reset because the same object can be launched again.
        m_isHitPerson = false;
        m_timer = 0;
        StartCoroutine(MissileMove());
    }
    
    IEnumerator MissileMove()
    {
        // With no target the missile switches off at once, with no explosion.
        if (m_targetFollow == null)
        {
            gameObject.SetActive(false);
            yield break;
        }
        // Reference distance: the fraction current/start drives both the curve and the speed-up.
        float startDistance= Vector3.Distance(transform.position, m_targetFollow.transform.position);
        float angle = 0;
        float angleY = 0;
        float currentDistance = 0;
        bool isLeft = true;
        if (Random.value < 0.5f)
        {
            isLeft = false;
        }

        // Integer Random.Range excludes the upper bound, so the yaw arc is 20 to 29 degrees,
        // mirrored left or right by isLeft.
        float targetAngleY = Random.Range(20, 30);

        float targetAngleX = 30;
        if (!m_isPlayer)
        {
            targetAngleX = 15;
        }
        Vector3 targetPos = Vector3.zero;
        while (m_isMove)
        {
            if (m_targetFollow != null)
            {
                targetPos = m_targetFollow.transform.position;
            }
            else
            {
                // Deactivating ends the coroutine at its next yield, but this frame still steps
                // toward the last known position.
                gameObject.SetActive(false);
            }
            // Aims straight at the target, then bends away by an offset that shrinks with
            // distance. The path bows out early and straightens on approach.
            transform.LookAt(targetPos);

            if (isLeft)
            {
                angleY=Mathf.Min(1,Vector3.Distance(transform.position, targetPos) / (startDistance))* targetAngleY;
                
            }
            else
            {
                angleY = Mathf.Min(1, Vector3.Distance(transform.position, targetPos) / (startDistance)) * -targetAngleY;
            }

            // Example: launched from 30 m and now at 15 m, the factor is 0.5. That gives a pitch
            // offset of 15° for a player missile, 7.5° otherwise, and a yaw of 10 to 14.5°. Beyond
            // the start distance the factor stays at 1.
            angle =Mathf.Min(1, Vector3.Distance(transform.position, targetPos) / (startDistance)) * targetAngleX;


            // Offsets are applied in local axes on top of LookAt. Negative x pitches the nose up,
            // and both axes are clamped to ±30°.
            transform.rotation = transform.rotation * Quaternion.Euler(Mathf.Clamp(-angle,-30,30), Mathf.Clamp(angleY,-30,30), 0);
            currentDistance = Vector3.Distance(transform.position, targetPos);

            // Triple speed once within two thirds of the start distance, for example inside 20 m
            // of a 30 m launch.
            if (currentDistance <= startDistance / 3 * 2)
            {
                transform.Translate(Vector3.forward * m_missileSpeed * Time.deltaTime * 3);
            }
            else
            {
                transform.Translate(Vector3.forward * m_missileSpeed * Time.deltaTime);
            }
            // Arrival threshold of 0.5 units triggers detonation at the current position.
            if (currentDistance < 0.5f)
            {
                m_isMove = false;
                Detective();
            }
            yield return null;
        }

        
    }

    /// <summary>
    /// Enemy missiles only test the MainCamera-tagged object against m_radius. Player missiles scan
    /// each enemy tag, skip null entries, and hit every object strictly inside the radius. Bombs
    /// are destroyed through HitDestroy without counting as a person hit.
    /// </summary>
    void Detective()
    {
        if(!m_isPlayer){
            GameObject player = GameObject.FindGameObjectWithTag("MainCamera");
            if (Vector3.Distance(player.transform.position, transform.position) < m_radius)
            {
                player.GetComponent<PlayerHealth>().TakeDamage(m_damage);
            }
        }else{
            GameObject[] enemys = GameObject.FindGameObjectsWithTag("Enemy");
            if (enemys.Length > 0)
            {
                for (int i = 0; i < enemys.Length; i++)
                {
                    if(enemys[i]==null)
                        continue;
                    if (Vector3.Distance(enemys[i].transform.position, transform.position) < m_radius)
                    {
                        m_isHitPerson = true;
                        float damage = m_damage;
                        if (m_isSkillMissile)
                        {
                            damage = enemys[i].GetComponent<EnemyHealth>().StartHealth * m_hitNormalEnemyPercent;
                        }
                        enemys[i].GetComponent<EnemyHealth>().TakeDamage(damage,false,false,GunType.Missile);

                    }

                }
            }
             GameObject[] robots = GameObject.FindGameObjectsWithTag("EnemyRobot");
            if(robots.Length>0){
                for (int i = 0; i < robots.Length; i++)
                {
                    if(robots[i]==null)
                        continue;
                    if (Vector3.Distance(robots[i].transform.position, transform.position) < m_radius)
                    {
                        m_isHitPerson=true;
                        float damage=m_damage;
                        if(m_isSkillMissile){
                            // Example: a robot with StartHealth 500 takes 500 × 0.2 = 100 from a
                            // skill missile.
                            damage=robots[i].GetComponent<RobotHealth>().StartHealth*m_hitRobotPercent;
                        }
                        robots[i].GetComponent<RobotHealth>().TakeDamage(damage, false, GunType.Missile);

                    }
                }
            }
            GameObject[] bossIrons = GameObject.FindGameObjectsWithTag("EnemyBossIron");
            if(bossIrons.Length>0){
                for(int i=0;i<bossIrons.Length;i++)
                {
                    if(bossIrons[i]==null)
                        continue;
                    if (Vector3.Distance(bossIrons[i].transform.position, transform.position) < m_radius)
                    {
                        m_isHitPerson = true;
                        float damage = m_damage;
                        if (m_isSkillMissile)
                        {
                            damage = bossIrons[i].GetComponent<BossIronHealth>().StartHealth * m_hitIronManPercent;
                        }
                        bossIrons[i].GetComponent<BossIronHealth>().TakeDamage(damage);
                    }
                }
            }

            GameObject[] roits = GameObject.FindGameObjectsWithTag("EnemyRoit");
            if (roits.Length > 0)
            {
                for (int i = 0; i < roits.Length; i++)
                {
                    if(roits[i]==null)
                        continue;
                    if (Vector3.Distance(roits[i].transform.position, transform.position) < m_radius)
                    {
                        m_isHitPerson = true;
                        float damage = m_damage;
                        if (m_isSkillMissile)
                        {
                            damage=roits[i].GetComponent<EnemyShellHealth>().StartHealth*m_hitShellEnemyPercent;

                        }
                        roits[i].GetComponent<EnemyShellHealth>().TakeDamage(damage, false, false);

                    }
                }
            }

            GameObject[] doubleGuns = GameObject.FindGameObjectsWithTag("EnemyDoubleGun");
            if (doubleGuns.Length > 0)
            {
                for (int i = 0; i < doubleGuns.Length; i++)
                {
                    if(doubleGuns[i]==null)
                        continue;
                    if (Vector3.Distance(doubleGuns[i].transform.position, transform.position) < m_radius)
                    {
                        m_isHitPerson = true;
                        float damage = m_damage;
                        if (m_isSkillMissile)
                        {
                            damage = doubleGuns[i].GetComponent<DoubleGunHealth>().StartHealth * m_hitDoubleGunEnemyPercent;
                        }
                        doubleGuns[i].GetComponent<DoubleGunHealth>().TakeDamage(damage,false,false,GunType.Missile);  //杀死双枪敌人，记录被导弹击杀
                    }

                }
            }
            GameObject[] bombs = GameObject.FindGameObjectsWithTag("EnemyBomb");
            if (bombs.Length > 0)
            {
                for (int i = 0; i < bombs.Length; i++)
                {
                    if(bombs[i]==null)
                        continue;
                    if (Vector3.Distance(bombs[i].transform.position, transform.position) < m_radius)
                    {
                        bombs[i].GetComponent<Bomb>().HitDestroy();
                    }

                }
            }
            // 炸伤人质
                GameObject[] hostages = GameObject.FindGameObjectsWithTag("Hostage");
                if (hostages.Length > 0)
                {
                    for (int i = 0; i < hostages.Length; i++)
                    {
                        if(hostages[i]==null)
                            continue;
                        if (Vector3.Distance(hostages[i].transform.position, transform.position) < m_radius)
                        {
                            m_isHitPerson = true;
                            // Flat m_damage even from skill missiles.
                            hostages[i].GetComponent<HostageHealth>().TakeDamage(m_damage);
                        }

                    }
                }
                GameObject[] bareHeadeds = GameObject.FindGameObjectsWithTag("EnemyBareHead");
            if (bareHeadeds.Length > 0)
            {
                for (int i = 0; i < bareHeadeds.Length; i++)
                {
                    if(bareHeadeds[i]==null)
                        continue;
                    if (Vector3.Distance(bareHeadeds[i].transform.position, transform.position) < m_radius)
                    {
                        m_isHitPerson = true;
                        float damage = m_damage;
                        if (m_isSkillMissile)
                        {
                            damage = bareHeadeds[i].GetComponent<BareHeadedHealth>().StartHealth * m_hitNormalEnemyPercent;
                        }

                        bareHeadeds[i].GetComponent<BareHeadedHealth>().TakeDamage(damage, false, false);
                    }

                }
            }
			// The explosion visual appears only for player missiles that hit someone; the sound
			// below plays on every detonation.
			if(m_isHitPerson){
				SceneManager.instance.ShowMissileExplode(transform.position);
			}
        }
		SceneManager.instance.ShowMissileExplodeAudio(transform.position);

		m_timer = 0;
		
        // Deactivation replaces destruction, leaving the object ready for another Move.
        gameObject.SetActive(false);

    }

    /// <summary>
    /// Missile shot down: it deactivates, plays the bomb-hit sound and spawns m_explodeEffect with
    /// no area damage. The rest of the method still runs after SetActive(false).
    /// </summary>
    public void HitMissile()
    {
        gameObject.SetActive(false);
        SceneManager.instance.ShowHitBombAudio(transform.position);
        GameObject effect = Instantiate(m_explodeEffect, transform.position, Quaternion.identity) as GameObject;
    }
    /// <summary>
    /// Editor wire sphere showing the blast radius.
    /// </summary>
    void OnDrawGizmos()
    {
        Gizmos.DrawWireSphere(transform.position, m_radius);
    }
  
}
