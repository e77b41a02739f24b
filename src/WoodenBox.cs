/*
 * Builds a breakable box from physics pieces. Start makes the collider on the box and on each
 * child a trigger, and makes each rigidbody kinematic. The first TakeDamage turns physics back on,
 * pushes every piece outward from the box centre and destroys the box three seconds later.
 */
using UnityEngine;

public class WoodenBox : MonoBehaviour {
	private bool m_isBreak;
	
	private Transform[] m_bones;
	
	void Start () {
		m_bones = GetComponentsInChildren<Transform>();
		EndRagdoll();
	}
	
	public void TakeDamage() {
		if (!m_isBreak) {
			m_isBreak = true;
			StartRagdoll();
			foreach (Transform go in m_bones) {
				if (go.rigidbody) {
					go.rigidbody.AddExplosionForce(500, transform.position, 5);
				}
			}
			Destroy(gameObject,3);
		}
	}
	
	private void EndRagdoll()
	{
		foreach(Transform bone in m_bones)
		{ 
			if (bone.collider) {
				bone.collider.isTrigger = true;
			}
			if (bone.rigidbody) {
				bone.rigidbody.isKinematic = true;
			}
		}
	}
	
	private void StartRagdoll()
	{
		foreach(Transform bone in m_bones)
		{ 
			if (bone.collider) {
				bone.collider.isTrigger = false;
			}
			if (bone.rigidbody) {
				bone.rigidbody.isKinematic = false;
			}
		}
	}
}
