/*
 * Explosive tank. TakeDamage spawns the m_oilExplodeAudio object, has SceneManager show the
 * explosion, damages nearby enemies, then deactivates the tank.
 */
using UnityEngine;

public class OilTank : MonoBehaviour
{
    public GameObject m_oilExplodeAudio;

    public float m_radius = 5;
    public float m_damage = 9999;

    void Start()
    {

    }

    void Update()
    {

    }

    public void TakeDamage()
    {
        //爆炸音效
        GameObject effect = Instantiate(m_oilExplodeAudio, transform.position, transform.rotation) as GameObject;
		SceneManager.instance.ShowOilTankExplode(transform.position);
        DamageApply();
        gameObject.SetActive(false);
    }

    //绘制爆炸波及范围
    void OnDrawGizmos()
    {
        Gizmos.DrawWireSphere(transform.position, m_radius);
    }
    //附近造成的伤害
    private void DamageApply()
    {
        GameObject[] enemys = GameObject.FindGameObjectsWithTag("Enemy");
        if (enemys.Length > 0)
        {
            for (int i = 0; i < enemys.Length; i++)
            {
                // Only Enemy-tagged objects are hit, and <= includes one exactly at m_radius. The
                // default 9999 damage is passed with GunType.Missile.
                if (Vector3.Distance(transform.position, enemys[i].transform.position) <= m_radius)
                {
                    enemys[i].GetComponent<EnemyHealth>().TakeDamage(m_damage, false,true, GunType.Missile);
                }
            }
        }
    }
}
