/*
 * Turns a horizontal swipe on the open level chooser into one chapter change through UIManager's
 * arrow methods. A press arms _canSlide. Each held frame compares the pointer with the press
 * point, and the first accepted move disarms it, so there is one change per press.
 */
using UnityEngine;
using UnityEngine.UI;

public class SlideChapter : MonoBehaviour {

	public static SlideChapter self;

	private Vector3 originMousePos;
	private Vector3 currentMousePos;
	public bool _canSlide;
	
	void Start () 
	{
		self=this;
		_canSlide=false;
	}
	
	void Update () 
	{
		try{
			// Swipes count only while the level chooser is open, also when nothing is selected.
			if(UIManager.self._fightChooseLevelObj.activeSelf && (UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject == null || UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.tag!="SlidePage"))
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
			// A rightward drag of more than 10 px calls the right-arrow handler only when the
			// chapter id is above 0. A leftward drag calls the left-arrow handler only below the
			// last index. At either bound _canSlide stays armed for the rest of the press.
			if((currentMousePos.x - originMousePos.x) >10)
			{
				if(UIManager.self._chooseLevelChapterId >0)
				{
					UIManager.self.ChooseLevelInterfaceRightArrowbtn();
					_canSlide=false;
				}
			}
			else if((originMousePos.x - currentMousePos.x) >10)
			{
				if(UIManager.self._chooseLevelChapterId < (UIManager.self._chooseLevelChapterObjs.Length-1))
				{
					UIManager.self.ChooseLevelInterfaceLeftArrowbtn();
					_canSlide=false;
				}
			}
		}
	}
}
