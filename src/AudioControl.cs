using UnityEngine;

/// <summary>
/// Holds the UI sound clips; the menus play them with PlayOneShot on their own AudioSource.
/// </summary>
public class AudioControl : MonoBehaviour
{
	public static AudioControl self;

	public AudioClip[] _uiAudios;

	void Awake()
	{
		self = this;
	}
}
