/*
 * Keeps the scrollbar handle fully opaque while the scrollbar value is changing. After 0.5 s with
 * no change, it fades the handle out over 0.3 s.
 */
using UnityEngine;
using DG.Tweening;

public class ScrollBarControl : MonoBehaviour {

	public GameObject _handle;
	public GameObject _scrollBar;
	private float _oldValue;
	public float _timer;
	// Use this for initialization
	void Start () 
	{
		_oldValue=_scrollBar.GetComponent<UnityEngine.UI.Scrollbar>().value;
	}
	
	// Update is called once per frame
	void Update () 
	{
		DiamondInterfaceScrollBarControl();
	}
	public void DiamondInterfaceScrollBarControl()
	{
		if(_oldValue!= _scrollBar.GetComponent<UnityEngine.UI.Scrollbar>().value)
		{
			_handle.GetComponent<UnityEngine.UI.Image>().color=new Color(1,1,1,1);
			_timer=0;
		}
		else
		{
			_timer += Time.deltaTime;
			if(_timer>=0.5f)
			{
				// This starts a new fade tween on every frame that the value stays still past the
				// threshold.
				_handle.GetComponent<UnityEngine.UI.Image>().DOFade(0,0.3f);	
			}
		}
		_oldValue= _scrollBar.GetComponent<UnityEngine.UI.Scrollbar>().value;
	}
}
