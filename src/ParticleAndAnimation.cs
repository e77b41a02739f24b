/*
 * Restarts every ParticleSystem and Animation under this object, either once or looping. Start
 * plays them once, and both modes can also be run from the component's Inspector context menu.
 */
using UnityEngine;

public class ParticleAndAnimation : MonoBehaviour 
{
	// Use this for initialization

	void Start () 
	{
		PlayOnce();
	}

	[ContextMenu("Play Loop")]
	public void PlayLoop()
	{
		// Passing true includes inactive children, so disabled effects also get their loop setting
		// changed.
		ParticleSystem[] particles = transform.GetComponentsInChildren<ParticleSystem>(true);
		foreach(ParticleSystem p in particles)
		{
			p.loop = true;
			p.Play();
		}
		
		Animation[] anims= transform.GetComponentsInChildren<Animation>(true);
		foreach(Animation a in anims)
		{
			a.wrapMode = WrapMode.Loop;
			a.Play();
		}
	}
	
	[ContextMenu("Play Once")]
	public void PlayOnce()
	{
		ParticleSystem[] particles = transform.GetComponentsInChildren<ParticleSystem>(true);
		foreach(ParticleSystem p in particles)
		{
			p.loop = false;
			p.Play();
		}
		
		Animation[] anims= transform.GetComponentsInChildren<Animation>(true);
		foreach(Animation a in anims)
		{
			a.wrapMode = WrapMode.Once;
			a.Play();
		}
	}
}
