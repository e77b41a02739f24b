/*
 * Loads every dialog from the Dialogs XML text resource once at Start and serves lines by dialog
 * and line number. Lines are stored whole and split on demand at the first colon, ASCII or
 * full-width, into a speaker name and the spoken text.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public class DialogManager : MonoBehaviour {

	public static DialogManager instance;

	//存储对话的字典
	private Dictionary<int,List<string>> m_dialogDic = new Dictionary<int,List<string>>();

	void Awake(){
		instance = this;
	}

	// Use this for initialization
	void Start () {
		InitDialog ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	//初始化对话
	private void InitDialog(){
		int i = 1;

		TextAsset textAsset = Resources.Load ("Dialogs") as TextAsset;

		XmlDocument xmlDoc = new XmlDocument ();
		// With no resolver set, the parser fetches no external entities or DTDs.
		xmlDoc.XmlResolver = null;
		xmlDoc.LoadXml (textAsset.text);
		XmlElement node = xmlDoc.DocumentElement;

		XmlNode tmpNode = node.SelectSingleNode ("D" + i);


		// Dialogs are read as D1, D2, D3 and so on, stopping at the first missing number, so with
		// D1, D2 and D4 present, D4 is never loaded.
		while (tmpNode != null) {

			List<string> dialogList = new List<string> ();
			dialogList.Clear ();

			XmlNodeList dialogNodeList = tmpNode.SelectNodes ("Dia");

			foreach (XmlElement tmpDiaNode in dialogNodeList){
				dialogList.Add (tmpDiaNode.GetAttribute ("value"));
			}

			m_dialogDic.Add (i, dialogList);
			i ++;
			tmpNode = node.SelectSingleNode ("D" + i);
		}
	}

	//获得对话内容
	public string GetText(int dialogNum,int textNum)
	{

		string text = string.Empty;
		if (m_dialogDic.ContainsKey (dialogNum)) {
			string allText = m_dialogDic [dialogNum] [textNum];
			// The ASCII colon is tried first: "A：B:C" gives "C" here and "A：B" from GetNameText. A
			// line with no colon comes back whole here and as an empty name.
			if (allText.Contains(":")) {
				int index = allText.IndexOf (":") + 1;
				text = allText.Substring (index, allText.Length - index);
			} else if(allText.Contains("：")) {
				int index = allText.IndexOf ("：") + 1;
				text = allText.Substring (index, allText.Length - index);
			} else {
				text = m_dialogDic [dialogNum] [textNum];
			}
		} else {
			Debug.LogError ("对话号码错误，不存在对话" + dialogNum);
		}

		return text;
	}

	//获得名称文本
	public string GetNameText(int dialogNum,int textNum)
	{
		
		string text = string.Empty;
		if (m_dialogDic.ContainsKey (dialogNum)) {
			string allText = m_dialogDic [dialogNum] [textNum];
			if (allText.Contains(":")) {
				int index = allText.IndexOf (":");
				text = allText.Substring (0, index);
			} else if(allText.Contains("：")) {
				int index = allText.IndexOf ("：");
				text = allText.Substring (0, index);
			} 
		} else {
			Debug.LogError ("对话号码错误，不存在对话" + dialogNum);
		}

		return text;
	}

	//获取某段对话的长度
	public int GetDialogLength(int dialogNum)
	{
		return m_dialogDic [dialogNum].Count;
	}
}
