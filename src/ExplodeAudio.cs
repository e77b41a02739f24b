using UnityEngine;

public class ExplodeAudio : MonoBehaviour {

	public AudioSource m_explodeAudio;
	// Use this for initialization
	void Start () {
		m_explodeAudio.Play ();
		// The object is removed 2 seconds after spawning, which cuts off any longer clip.
		Destroy(gameObject, 2.0f);
	}
}
