/*
 * Flies a grenade toward m_endPos on an arched path. On arrival it damages the MainCamera-tagged
 * object if that object is within m_radius, then destroys itself. FireInTheHole must run after
 * m_endPos is set, because it records the start distance that the arc depends on. A ten-second
 * timer started in Start destroys the grenade regardless, and HitDestroy ends it with effects but
 * no damage.
 */
using UnityEngine;
using System.Collections;

public class Bomb : MonoBehaviour {

	[Tooltip("手雷类型")]
	public BombType m_type;
	[Tooltip("爆炸伤害")]
	public float m_damage;
	[Tooltip("爆炸半径")]
	public float m_radius;
	[Tooltip("爆炸力")]
	public float m_power;
	[Tooltip("手雷移动速度")]
	public float m_speed;
	//手雷移动起始位置
	public Vector3 m_startPos;
	//手雷移动终点位置/
	public Vector3 m_endPos;
	//手雷爆炸特效预设
	public GameObject m_explodeEffect;
	//手雷爆炸音效预设
	public GameObject m_explodeAudio;
	
	private float m_distance;
	//判断手雷是否在移动
	private bool m_isMove = true;
	

	// Use this for initialization
	void Start () {
		StartCoroutine (SelfDestruction ());
	}

	IEnumerator BombMove()
	{
		Vector3 targetPos = Vector3.zero;
		float angle = 0;
		float currentDistance = 0;
		while (m_isMove) {
			targetPos = m_endPos;
			transform.LookAt(targetPos);
			// Upward tilt scales with the remaining fraction of the start distance, up to 30
			// degrees. With 10 units at throw and 5 left, the tilt is 15 degrees, easing to zero
			// at the target.
			angle = Mathf.Min(1,Vector3.Distance(transform.position, targetPos) / m_distance) * 30;
			transform.rotation = transform.rotation * Quaternion.Euler(Mathf.Clamp(-angle, -30f, 30f), 0f, 0f);
			currentDistance = Vector3.Distance(transform.position, m_endPos);
			if(currentDistance < 0.5f)
			{
				m_isMove = false;
				DetectiveDistance(); 
			}
			// The step is capped at the remaining distance so the grenade never overshoots. It
			// still runs on the arrival frame, since Destroy only takes effect after the frame.
			transform.Translate(Vector3.forward * Mathf.Min(m_speed * Time.deltaTime, currentDistance));
			yield return null;
		}
	}

	//抛出手雷
	public void FireInTheHole()
	{
		m_isMove = true;
		m_distance = Vector3.Distance(transform.position, m_endPos);
		StartCoroutine (BombMove());
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.transform.root.tag == "MainCamera")
		{
			print("YES");
		}
	}

	void DetectiveDistance()
	{
		GameObject player = GameObject.FindGameObjectWithTag ("MainCamera");
		if (player != null) {
			if (Vector3.Distance (player.transform.position, transform.position) < m_radius) {
				player.GetComponent<PlayerHealth> ().TakeDamage (m_damage);
				print ("被手雷击中");
			}
		}
		Destroy(gameObject);
	}

	//击中目标后销毁
	public void HitDestroy()
	{
		FightUIManager.instance.UpdateHitBomb ();
		SceneManager.instance.ShowHitBombAudio (transform.position);
		GameObject boom = Instantiate(m_explodeEffect, transform.position, Quaternion.identity) as GameObject;
		Destroy (gameObject);
	}

	void OnDrawGizmos()
	{
		Gizmos.DrawWireSphere (transform.position, m_radius);
	}

	IEnumerator SelfDestruction()
	{
		yield return new WaitForSeconds (10);
		Destroy (gameObject);
	}
}
