using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Shows a short message to the player in _infomationText and hides it again after _showTime
/// seconds; a new message restarts the wait.
/// </summary>
public class InfomationShow : MonoBehaviour
{
	public static InfomationShow self;

	public Text _infomationText;
	public float _showTime = 2f;

	void Awake()
	{
		self = this;
	}

	public void ShowInfomation(string info)
	{
		_infomationText.text = info;
		_infomationText.gameObject.SetActive(true);
		StopCoroutine("HideInfomation");
		StartCoroutine("HideInfomation");
	}

	IEnumerator HideInfomation()
	{
		yield return new WaitForSeconds(_showTime);
		_infomationText.gameObject.SetActive(false);
	}
}
