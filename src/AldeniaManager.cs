/*
 * Bridges the game to an Android SDK class through static Java calls, held in one persistent
 * instance reachable as self. Awake keeps a single instance, and Start creates the Java class and
 * then requests the pack list. Every later call is skipped while mJavaClass is null, which is
 * always the case off Android. Several calls pass a callback method name as a string, and the
 * matching methods here parse the JSON reply and write into static flags, the UI manager or the
 * player state. The channel id is cached in channelId and drives both JudgeChannel checks.
 */
using UnityEngine;
using LitJson;
using System;

public class AldeniaManager : MonoBehaviour
{
	public int appId =256;
	/// <summary>
	/// These three flags become true only when the pack-list reply has "0" for the matching key,
	/// and nothing here ever sets them back to false.
	/// </summary>
	public static bool homePagebananer;
	public static bool backbananer;
	public static bool fightbananer;
	AndroidJavaClass mJavaClass;
	public static AldeniaManager self;
	string NickName;
	string channelId = string.Empty;
	string callBackStr;
	string s;
	string shows;
	public string[] ChannelIDs;
	void Start()
	{
		// Initialize has to run before getPacksList, because getPacksList does nothing until
		// mJavaClass exists.
		self.Initialize ();
		getPacksList ();
	}

	void Awake()
	{
		///sets this to not be destroyed when reloading scene
		if(self == null)
		{
			self = this;
			DontDestroyOnLoad(this.gameObject);
		}
		else if(self != this)
		{
			Destroy(this.gameObject);
		}
	}
	public void getPacksList(){
		if (mJavaClass != null) {
			// The second argument is the name of getPacksListBack below, passed as a string, so
			// renaming that method means changing this string to match.
			mJavaClass.CallStatic ("getPacksListT", "getPacksListBack");
		}
	}
	public void getPacksListBack(string backStr){
		if (string.IsNullOrEmpty (backStr)) {
			return;
		}
		// Expects a JSON object with a "param" object holding all three keys; for example,
		// {"param":{"homePagebananer":"0","backbananer":"1","fightbananer":"1"}} turns on only
		// homePagebananer.
		JsonData jd = JsonMapper.ToObject (backStr);
		JsonData jd2 = jd ["param"];
		if (jd2 ["homePagebananer"].ToString () == "0") {
			homePagebananer = true;
		}
		if (jd2 ["backbananer"].ToString () == "0") {
			backbananer = true;
		}
		if (jd2 ["fightbananer"].ToString () == "0") {
			fightbananer = true;
		}
	}
	public AndroidJavaClass getCls(){
		return mJavaClass;
	}
    public void Initialize()
	{
		if (Application.platform == RuntimePlatform.Android) {
			Debug.Log ("Aldeniamanager Initialize");
			mJavaClass = new AndroidJavaClass("com.aldenia.gamecenter.sdk.offline.api.SdkAPI");
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
					// Passes the current activity, appId and an empty string to the SDK's init
					// call; the using blocks dispose of both Java references once the call
					// returns.
					mJavaClass.CallStatic("initAPIT", jo,appId,string.Empty );
				}
			}
		}
	}

	public string getNickName(){
		if (mJavaClass != null) {

			NickName = mJavaClass.CallStatic<string> ("getNickNameT");
			Debug.Log(NickName);
			return "玩家昵称："+NickName;

		}
		// Without the Java class, the same label is returned with a masked placeholder in place of
		// a real name.
		return "玩家昵称："+"******";
	}

	public string getChannelID(){
		// Caches the first non-empty channel id; a null or empty result leaves the cache empty, so
		// the next call asks the SDK again.
		if (string.IsNullOrEmpty (channelId)) {
			if(mJavaClass != null){
				channelId = mJavaClass.CallStatic<string>("getChannelId");
			}
		}
		return channelId; 
	}

    //获取userID
    public string GetUserId()
    {
        if (mJavaClass != null)
        {

            return mJavaClass.CallStatic<string>("getUid");
           

        }
        return "******";
    }

	public void updateNickName(string nickName){
		if (mJavaClass != null) {
			mJavaClass.CallStatic ("updateNickNameT",nickName,"updateNameBack");
		}
	}
	public void updateNameBack(string str){
	}
	public void getCdKey(string cdkey){
		if (mJavaClass != null) {
			mJavaClass.CallStatic ("getCDKeyT",cdkey,"getCdkeyBack");
		}
	}
	public void getCdkeyBack(string backStr){
		// Reads an integer status. On 1, each entry of "data" is an underscore-separated string
		// that counts only if its first field is "1", and the texts of the applied rewards are
		// joined into one message.
		JsonData jd = JsonMapper.ToObject (backStr);
		int tag = (int)jd ["status"];
		if (tag == 1) {
			JsonData jdd = jd ["data"];
			shows = string.Empty;
			for (int i = 0; i<jdd.Count; i++) {
				string str= jdd [i].ToString ();
				// For example, "1_2_50" splits into 1, 2 and 50: it passes the check, addData
				// takes the gold branch, adds 50 gold and returns the gold text with 50.
				string [] s1= str.Split ('_');
				if (s1[0]== "1") {
					shows+= addData (s1);
				}
			}
			InfomationShow.self.ShowInfomation (shows);
		} else {
			InfomationShow.self.ShowInfomation ("兑换失败");
		}
	}

	/// <summary>
	/// Splits a comma-separated list and applies each underscore entry whose first field is "1",
	/// like getCdkeyBack, but without collecting the returned text.
	/// </summary>
	private void addDataGive(string giveData){
		string [] giveDatas= giveData.Split (',');
		for (int i = 0; i < giveDatas.Length; i++) {
			string [] s1= giveDatas[i].Split ('_');
			if (s1[0]== "1") {
				addData (s1);
			}
		}
	}

	/// <summary>
	/// Field 1 picks the reward kind and field 2 its count, parsed with int.Parse, so a non-numeric
	/// count throws. The three tiers of each card family map to indexes 0, 1 and 2 of the
	/// PlayerState arrays and are saved at once, while an unknown kind returns an empty string and
	/// changes nothing.
	/// </summary>
	private string addData(string[] data){
		switch (data[1]){
		case "1": //钻石
			s = "钻石*"+ int.Parse(data [2].ToString ()) + "个 ";
			UIManager.self.SetDiamondAdd (int.Parse(data [2]));
			break;
		case "2": // 金币
			s = "金币*"+int.Parse(data [2].ToString ()) + "个 ";
			UIManager.self.SetGoldsAdd (int.Parse(data [2]));
			break;
		case "3": // 初级枪械经验卡
			s = "初级枪械经验卡*"+int.Parse(data [2].ToString ()) + "个 ";
			PlayerState.self._expCardNum[0] += int.Parse(data [2]);
			PlayerState.self.CurDataSave();
			break;
		case "4": // 中级枪械经验卡
			s = "中级枪械经验卡*"+int.Parse(data [2].ToString ()) + "个 ";
			PlayerState.self._expCardNum[1] += int.Parse(data [2]);
			PlayerState.self.CurDataSave();
			break;
		case "5": // 高级枪械经验卡
			s = "高级枪械经验卡*"+int.Parse(data [2].ToString ()) + "个 ";
			PlayerState.self._expCardNum[2] += int.Parse(data [2]);
			PlayerState.self.CurDataSave();
			break;
		case "6": // 初级人物训练卡
			s = "初级人物训练卡*"+int.Parse(data [2].ToString ()) + "个 ";
			PlayerState.self._trainCardNum[0] += int.Parse(data [2]);
			PlayerState.self.CurDataSave();
			break;
		case "7": // 中级人物训练卡
			s = "中级人物训练卡*"+int.Parse(data [2].ToString ()) + "个 ";
			PlayerState.self._trainCardNum[1] += int.Parse(data [2]);
			PlayerState.self.CurDataSave();
			break;
		case "8": // 高级人物训练卡
			s = "高级人物训练卡*"+int.Parse(data [2].ToString ()) + "个 ";
			PlayerState.self._trainCardNum[2] += int.Parse(data [2]);
			PlayerState.self.CurDataSave ();
			break;
		default:
			s = string.Empty;
			break;
		}
		return s;
	}

	public void getAddRank(string type){
		if (mJavaClass != null) {
			mJavaClass.CallStatic ("getAddRankT", type,"getRankBack");
		}
	}

	void getRankBack(string str){

	}

	public void setGameData(int score,int time,int distance,int deadRoadName,int otherScore,int baseScore){
		if (mJavaClass != null) {
			// Sends the upload call first, then passes the six values through separate setters.
			mJavaClass.CallStatic ("uploadRankDataT",string.Empty);
			mJavaClass.CallStatic ("setGameScore",score);
			mJavaClass.CallStatic ("setGameTime",time);
			mJavaClass.CallStatic ("setGameDistance",distance);
			mJavaClass.CallStatic ("setGameDeadRoadName",deadRoadName);
			mJavaClass.CallStatic ("setGameOtherScore",otherScore);
			mJavaClass.CallStatic ("setGameBaseScore",baseScore);
		}
	}

	/// <summary>
	/// Reuses the game-data setters: dayCharge goes through setGameTime, totalPrice through
	/// setGameDistance and level through setGameDeadRoadName.
	/// </summary>
	public void setActivityUI(int score,int dayCharge,int totalPrice,int level,string prop){
		if (mJavaClass != null) {
			mJavaClass.CallStatic ("setGameScore",score);
			mJavaClass.CallStatic ("setGameTime",dayCharge);
			mJavaClass.CallStatic ("setGameDistance",totalPrice);
			mJavaClass.CallStatic ("setGameDeadRoadName",level);
			mJavaClass.CallStatic ("setPlayerDropCount",prop);
		}
	}

	public void getAcyivityUI(){
		if (mJavaClass != null) {
			mJavaClass.CallStatic ("getAdPage");
		}
	}

	/// <summary>
	/// Returns 0 or 1 when the channel equals ChannelIDs[0] or ChannelIDs[1], and 2 for an empty
	/// id, the literal "9999999" or anything else. An empty id returns before the array is read;
	/// otherwise ChannelIDs needs at least two entries.
	/// </summary>
	public int JudgeChannel(){
		channelId = getChannelID();
		if (string.IsNullOrEmpty (channelId)) {
			return 2;
		}
		if (channelId == "9999999") {
			return 2;
		}
		if (channelId == ChannelIDs [0]) {
			return 0;
		}
		if (channelId == ChannelIDs [1]) {
			return 1;
		}
		return 2;
	}

	/// <summary>
	/// Returns false only when the channel matches one of the first four ChannelIDs, so any
	/// non-empty id needs the array to hold at least four entries; an empty id returns true.
	/// </summary>
	public bool JudgeChannel_2(){
		channelId = getChannelID ();
		if (string.IsNullOrEmpty (channelId)) 
		{
			return true;
		}
		if (channelId==ChannelIDs[0]||channelId==ChannelIDs[1]||channelId==ChannelIDs[2]||channelId==ChannelIDs[3])
		{
			return false;
		}

		return true;
	}


	public void showActivityPanel(int uiPos){
		if(mJavaClass != null){
			mJavaClass.CallStatic ("showInitAdByPositionT", uiPos);
		}
	}






}
