/*
 * Runs the same bar and dot display as the other loading screen, but Start only runs the dots.
 * Another script must start the public LoadLevelAsy, which loads the scene one build index above
 * PlayerState.self._curLevelId.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LoadingScript : MonoBehaviour 
{
	public static LoadingScript self;

	public GameObject _loadingTexture;
	public GameObject[] _apostrophes;
	public float _sizeOfLoadingTexture;
	private AsyncOperation ao = null;

	public Image	_backImageImage;
	// Use this for initialization
	void Start () 
	{
		self = this;
		StartCoroutine ("DelayFlicker");
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	IEnumerator DelayFlicker()
	{
		int flickerID = 0;

		while(flickerID <  _apostrophes.Length)
		{
			_apostrophes[flickerID].SetActive(true);
			yield return new WaitForSeconds(0.6f);

			flickerID += 1;
			if(flickerID > 2)
			{
				int i = 0;
				while(i < _apostrophes.Length)
				{
					_apostrophes[i].SetActive(false);
					++i;
				}
				flickerID = 0;
			}
		}
	}
	public IEnumerator LoadLevelAsy()
	{
		// For example, a _curLevelId of 3 loads build index 4, and its activation is held until
		// the bar is drawn full.
		ao = Application.LoadLevelAsync (PlayerState.self._curLevelId + 1);
		ao.allowSceneActivation = false;

		while (ao.progress < 0.9f) 
		{
			_sizeOfLoadingTexture = ao.progress * 1000.0f;
			_loadingTexture.GetComponent<RectTransform>().sizeDelta = new Vector2(_sizeOfLoadingTexture, 45.0f);

			yield return new WaitForEndOfFrame();
		}
		// Set to 990 after the loop because progress stays at 0.9 here; the extra frame lets the
		// full bar render before the scene switches.
		_sizeOfLoadingTexture = 990.0f;
		_loadingTexture.GetComponent<RectTransform>().sizeDelta = new Vector2(_sizeOfLoadingTexture, 45.0f);
		
		yield return new WaitForEndOfFrame ();
		ao.allowSceneActivation = true;
	}
}
