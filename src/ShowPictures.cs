/*
 * Carousel that waits 3 s and then, every 5 s, tweens every picture 500 units left. After 0.1 s it
 * moves the current picture to the starting position of the last picture, then advances _chapterId
 * and wraps it to 0.
 */
using UnityEngine;
using System.Collections;

public class ShowPictures : MonoBehaviour {

	public static ShowPictures showpictures;
	public GameObject[]_pictureObjs;
	
	private int _chapterId;
	private Vector3 _lastPositon;
	
	void Start () 
	{
		showpictures=this;
		// This is captured once, so each recycled picture lands at the last picture's original
		// slot.
		_lastPositon=_pictureObjs[_pictureObjs.Length-1].GetComponent<RectTransform>().position;
		StartCoroutine("DelayCall");
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	
	IEnumerator DelayChangePosition()
	{
		yield return new WaitForSeconds(0.1f);
		_pictureObjs[_chapterId].transform.position=_lastPositon;
		_chapterId++;
		if(_chapterId==_pictureObjs.Length)
		{
			_chapterId=0;
		}
	}
	
	IEnumerator DelayChangePicture()
	{
		int k=0;
		// k wraps back to 0, so this loop never ends on its own; it runs until the coroutine or
		// its object is stopped.
		while(k < _pictureObjs.Length)
		{
			for(int i=0;i< _pictureObjs.Length;i++)
			{
				_pictureObjs[i].GetComponent<TweenPosition>().from=_pictureObjs[i].transform.localPosition;
				_pictureObjs[i].GetComponent<TweenPosition>().to=new Vector3(_pictureObjs[i].transform.localPosition.x-500,_pictureObjs[i].transform.localPosition.y,0);
				_pictureObjs[i].GetComponent<TweenPosition>().ResetToBeginning();
				_pictureObjs[i].GetComponent<TweenPosition>().PlayForward();
			}
			StartCoroutine("DelayChangePosition");
			yield return new WaitForSeconds(5);
			k++;
			if(k==_pictureObjs.Length)
			{
				k=0;
			}
		}
		
	}
	
	IEnumerator DelayCall()
	{
		yield return new WaitForSeconds(3);
		StartCoroutine("DelayChangePicture");
	}
}
