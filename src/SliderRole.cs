/*
 * While player exchange is allowed and rotate button 4 is selected, a horizontal drag of more than
 * 10 px in either direction calls UIManager.ExchangePlayer once per press. _canSlide is armed on
 * press and cleared after the call.
 */
using UnityEngine;
using UnityEngine.UI;

public class SliderRole : MonoBehaviour {


	private Vector3 originMousePos;
	private Vector3 currentMousePos;
	private bool _canSlide;

	void Start()
	{
		_canSlide=false;
	}
	
	void Update () 
	{
		try{
			if(UIManager.self._canExchangePlayer && (UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject == UIManager.self._rotatePlayerBtnObjs[4]))
			{
				if(Input.GetMouseButtonDown(0))
				{
					_canSlide=true;
					originMousePos=Input.mousePosition;
					currentMousePos=Input.mousePosition;
				}
				if(Input.GetMouseButton(0))
				{	
					currentMousePos=Input.mousePosition;
					HandleSlide();
				}
			}
		}catch{}
	}
	
	
	void HandleSlide()
	{
		if(_canSlide)
		{
			if((currentMousePos.x - originMousePos.x) >10)
			{
				UIManager.self.ExchangePlayer();
				_canSlide=false;
				
			}
			else if((originMousePos.x - currentMousePos.x) >10)
			{
				UIManager.self.ExchangePlayer();
				_canSlide=false;
			}
		}
	}
}
