using UnityEngine;

public class BulletHide : MonoBehaviour {

	public float m_time;

	private float m_timer;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		m_timer += Time.deltaTime;
		if (m_timer >= m_time) {
			m_timer = 0;
			// Velocity is cleared so a reused bullet does not keep its old speed when re-enabled.
			rigidbody.velocity = Vector3.zero;
			gameObject.SetActive(false);
		}
	}
}
