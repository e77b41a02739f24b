/*
 * Holds a shell enemy's damage per shot, scaled in Start by level and difficulty, and applies it
 * straight to the player each time ShowGunFire turns on the muzzle flash.
 */
using UnityEngine;

public class EnemyShellShoot : MonoBehaviour
{
    public float m_b = 2;
    public GameObject m_gunFire;

    private float m_damage = 1f;

    // Use this for initialization
    void Start()
    {
        // The damage is 2 + 0.4 per level with the default m_b, before the difficulty factor.
        m_damage = m_b + m_b * 0.2f * PlayerState.self.GetCurLevelId();
        m_damage += m_damage * PlayerState.self.GetLevelDifficultyValue();
    }

    // Update is called once per frame
    void Update()
    {
    }
    public void ShowGunFire()
    {
        m_gunFire.SetActive(true);
        Shoot();
    }
    void Shoot()
    {
        PlayerHealth.instance.TakeDamage(m_damage);
    }
}
