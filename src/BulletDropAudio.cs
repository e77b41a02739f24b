using UnityEngine;
using System.Collections;

public class BulletDropAudio : MonoBehaviour {

	public AudioSource m_bulletDropAudio;
	public float m_delayTime = 0.5f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Play()
	{
		// Each call starts its own delayed coroutine, so calls are never merged.
		StartCoroutine (PlayAudio ());
	}

	IEnumerator PlayAudio()
	{
		yield return new WaitForSeconds (m_delayTime);
		m_bulletDropAudio.Play();
	}
}
