/*
 * Spins a player model around its Y axis when the user drags horizontally. On mouse press, the
 * button selected in the EventSystem picks which model is spun. While the button is held, the
 * horizontal mouse delta drives the rotation and _canClickPlayer stays false. On release the drag
 * state clears and clicks are allowed again.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;

public class RotatePlayer : MonoBehaviour {

	public static RotatePlayer self;

	private Vector3 currentMousePos;
	private int moveDistance;
	private Vector3 spinMenuRotation;
	enum SpinDirection {None,Left,Right};
	private SpinDirection direction=SpinDirection.None;
	
	public GameObject _go;
	public bool _canClickPlayer;
	
	void Start () {
		self=this;
		_canClickPlayer=true;
	}
	
	void Update () {
		
		// Any exception here, such as an unset UIManager or a missing array slot, is swallowed, so
		// _go keeps its old value.
		try{
			if (Input.GetMouseButtonDown(0))
			{
				// Buttons 0 and 1 map to models 0 and 1. Buttons 2 to 4 map to the model chosen by
				// PlayerState. Any other selection sets _go to null, so dragging spins nothing.
				if( EventSystem.current.currentSelectedGameObject == UIManager.self._rotatePlayerBtnObjs[0])
				{
					_go=UIManager.self._manPlayer[0];
				}
				else if(EventSystem.current.currentSelectedGameObject == UIManager.self._rotatePlayerBtnObjs[1]) 
				{
					_go=UIManager.self._manPlayer[1];
				}
				else if((EventSystem.current.currentSelectedGameObject == UIManager.self._rotatePlayerBtnObjs[2])
				        || (EventSystem.current.currentSelectedGameObject == UIManager.self._rotatePlayerBtnObjs[3])
				        || (EventSystem.current.currentSelectedGameObject == UIManager.self._rotatePlayerBtnObjs[4]) )
				{
					_go=UIManager.self._manPlayer[PlayerState.self._idOfShowRoleInfo];
				}
				else
				{
					_go=null;
				}
				currentMousePos=Input.mousePosition;
				
			}
		}catch{}
		if (Input.GetMouseButton(0))
		{
			if ((int)(currentMousePos.x-Input.mousePosition.x) != 0)  
			{
				// The delta is the previous x minus the current x, so a rightward drag of 5 px
				// gives -5 and the direction Left. Saving the new position makes each frame's
				// delta incremental.
				moveDistance=(int)(currentMousePos.x-Input.mousePosition.x);
				if(moveDistance<0)
				{
					direction = SpinDirection.Left;
				}
				else
				{
					direction = SpinDirection.Right;
				}
				currentMousePos=Input.mousePosition;
			}
			else
			{
				moveDistance=0;
			}
			
		}
		
		if(_go != null)
		{
			if(moveDistance !=0)
			{
				// A delta of 5 at a deltaTime of 0.02 s adds 5*10*0.02 = 1 degree.
				_go.transform.eulerAngles+= Vector3.up * moveDistance * 10 * Time.deltaTime;
				_canClickPlayer=false;
			}
			
			
			if(Input.GetMouseButtonUp(0))
			{
				currentMousePos=Vector3.zero;
				moveDistance=0;
				_canClickPlayer=true;
			}
			if(direction == SpinDirection.Left)
			{
				spinMenuRotation=_go.transform.eulerAngles;
				spinMenuRotation.y-=1;
				_go.transform.eulerAngles=spinMenuRotation;
			}
			else if(direction == SpinDirection.Right)
			{
				spinMenuRotation=_go.transform.eulerAngles;
				spinMenuRotation.y+=1;
				_go.transform.eulerAngles=spinMenuRotation;
			}
			
			// Any int modulo 1 is 0, so direction is cleared right after the single one-degree
			// nudge.
			if((int)spinMenuRotation.y %1 ==0)
			{
				direction = SpinDirection.None;
			}
		}
		
	}


}
