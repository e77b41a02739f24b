/*
 * Stores a gold flag, a time value and a day number in TimeData.dat under persistentDataPath.
 * Start loads them and shows the wait state when the flag is 0. When the day number has advanced,
 * it resets PlayerState's diamond count, sets every challenge count to 20 and saves.
 */
using UnityEngine;
using System.IO;

public class TimeAboutScript : MonoBehaviour {


	public static TimeAboutScript self;
	public GameObject _vipPage;
	private long _oldTime;
	private int _canGetGold;
	private int _oldDayTime;
	private int _decreaseMinute;
	private int _decreaseSecond;
	
	void Awake()
	{
		// This is set in Awake so that other scripts can use it in their Start.
		self=this;
	}
	// Use this for initialization
	void Start () 
	{	
		_oldTime=0;
		_canGetGold=1;
		// 864000000000 ticks make one day (10^7 ticks per second times 86400), so this is a
		// whole-day count. CurTimeGet replaces it with the stored value when the file has data.
		_oldDayTime = (int)(System.DateTime.Now.Ticks/864000000000);
		CurTimeGet();
		if(_canGetGold==0)
		{
			_vipPage.GetComponent<GoldInterfaceInfo>()._freeGetGold.SetActive(false);
			_vipPage.GetComponent<GoldInterfaceInfo>()._wait.SetActive(true);
		}

		if(((int)(System.DateTime.Now.Ticks/864000000000) - _oldDayTime)>=1)
		{
			PlayerState.self._currentGotDiamondNum=0;
			for(int i=0;i<PlayerState.self._canChallengeNum.Length;i++)
			{
				PlayerState.self._canChallengeNum[i]=20;
			}
			_oldDayTime = (int)(System.DateTime.Now.Ticks/864000000000);
			CurTimeSave();
			PlayerState.self.CurDataSave();
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ExchangeGold()
	{

	}

	public void CurTimeSave()
	{

		using(FileStream fin=new FileStream(Application.persistentDataPath + "/TimeData.dat",FileMode.OpenOrCreate,FileAccess.ReadWrite))
		{
			using(BinaryWriter br=new BinaryWriter(fin))
			{
				// The write order, Int32 then Int64 then Int32, must match the reads in
				// CurTimeGet.
				br.Write(_canGetGold);
				br.Write(_oldTime);
				br.Write(_oldDayTime);
				br.Close();
			}
			fin.Close();
		}
	}
	public void CurTimeGet()
	{

		using(FileStream fin=new FileStream(Application.persistentDataPath + "/TimeData.dat",FileMode.OpenOrCreate,FileAccess.ReadWrite))
		{
			using(BinaryReader br=new BinaryReader(fin))
			{
				if(fin.Length ==0)
				{
					// The handle is closed before CurTimeSave reopens the same path. An empty file
					// is seeded with the current values, which include today's day number.
					fin.Close();
					CurTimeSave();
				}
				else
				{
				_canGetGold=br.ReadInt32();
				_oldTime=br.ReadInt64();
				_oldDayTime=br.ReadInt32();
				br.Close();
				}
			}
			fin.Close();
		}
	}
}
