/*
 * Ejects a spent casing with a random relative kick and spin, freezes it once it falls to a given
 * height, then shrinks and deactivates it so it can be reused; Jump starts each cycle and resets
 * the state that Update reads.
 */
using UnityEngine;

public class BulltShellJump : MonoBehaviour {

	[Tooltip("Y轴施加最大力")]
	public float m_maxYForce;
	public float m_minYForce;
	
	[Tooltip("X轴施加最小力")]
	public float m_minXForce;
	[Tooltip("X轴施加最大力")]
	public float m_maxXForce;

	[Tooltip("施加的扭矩力")]
	public float m_torque;
	public float m_hideTime;

	private float m_height;
	private bool m_isMove;
	private float m_timer;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (m_isMove) {
			if (transform.position.y <= m_height) {
				m_isMove = false;
				rigidbody.isKinematic = true;
				Vector3 euler = transform.localEulerAngles;
				euler.x = 0;
				transform.localEulerAngles = euler;
				transform.position = new Vector3(transform.position.x, m_height, transform.position.z);
			}
		} 
		else {
			m_timer += Time.deltaTime;
			// Scale falls linearly over m_hideTime; with 0.5 seconds, after 0.25 seconds it is at
			// half size.
			float scale = Mathf.Lerp(1, 0, m_timer / m_hideTime);
			transform.localScale = new Vector3(scale, scale, scale);
			if(m_timer >= m_hideTime)
			{
				m_timer = 0;
				// Scale is restored before deactivating so a reused casing appears full size.
				transform.localScale = Vector3.one;
				gameObject.SetActive(false);
			}
		}
		
	}

	public void Jump(float height)
	{
		m_height = height;
		transform.localScale = Vector3.one;
		m_isMove = true;
		rigidbody.isKinematic = false;
		rigidbody.AddRelativeForce (Random.Range (m_minXForce, m_maxXForce), Random.Range(m_minYForce, m_maxYForce), 0);
		rigidbody.AddRelativeTorque (Random.Range (0, m_torque), Random.Range (0, m_torque), Random.Range (0, m_torque));
		m_timer = 0;
	}
}
