/*
 * Shows a loading screen that starts an asynchronous load of the scene at build index
 * PlayerState.self._loadingId, stretches a bar with its progress and cycles dots meanwhile. Start
 * launches both coroutines, so PlayerState.self must already exist.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LoadingBackScript : MonoBehaviour 
{
	public static LoadingBackScript self;

	public GameObject _loadingTexture;
	public GameObject[] _apostrophes;
	public float _sizeOfLoadingTexture;
	private AsyncOperation ao = null;

	public Image _backImageObj;

	public Image[] _backImages;
	// Use this for initialization
	void Start () 
	{
		self = this;
		StartCoroutine ("LoadLevelAsy");
		StartCoroutine ("DelayFlicker");

		// The int overload excludes the upper bound, giving 0 or 1, so _backImages needs at least
		// two entries.
		int Randnum = Random.Range (0, 2);

		_backImageObj.sprite = _backImages [Randnum].sprite;
		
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
			// After the third dot shows, all dots hide and the cycle restarts; with fewer than
			// three, the loop ends once all are shown.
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
		ao = Application.LoadLevelAsync (PlayerState.self._loadingId);

		
		ao.allowSceneActivation = false;
		
		// With activation held off, progress stops at 0.9, so this loop ends there; for example,
		// 0.45 gives a bar 450 wide.
		while (ao.progress < 0.9f) 
		{
			_sizeOfLoadingTexture = ao.progress * 1000.0f;
			_loadingTexture.GetComponent<RectTransform>().sizeDelta = new Vector2(_sizeOfLoadingTexture, 45.0f);
			
			yield return new WaitForEndOfFrame();
		}
		_sizeOfLoadingTexture = 990.0f;
		_loadingTexture.GetComponent<RectTransform>().sizeDelta = new Vector2(_sizeOfLoadingTexture, 45.0f);
		
		yield return new WaitForEndOfFrame ();
		AudioListener.volume = 1f;
		ao.allowSceneActivation = true;
	}
}
