using UnityEngine;

public class AnimatorHashID : MonoBehaviour {
	public int m_state;
	// Use this for initialization
	void Awake () {
	   // The hash is computed once, so Animator calls can pass an int instead of hashing the name
	   // each time.
	   m_state = Animator.StringToHash("StateI");
	}
}
