/*
 * Sends analytics logs to an Android SDK class through static Java calls. ConsumeLog and ChargeLog
 * are plain field holders that callers fill in. Logment, kept as one persistent instance in self,
 * turns a record into a fixed sequence: initLogT with a LogParam type, one setter per field, then
 * sendLogT with the same type. Each send method runs only on Android, where Initialize has created
 * mJavaClass.
 */
using LitJson;
using UnityEngine;

public class ConsumeLog{
     public int itemID;
     public int capterLevel;
     public int capterMaxLevel;
     public int ConsumeCardNum;
     public int consumeDiamond;
     public string consumeItem;
	 public int uiPos;
    public ConsumeLog (){
       
    }
    /// <summary>
    /// Only ItemId and ConsumeNum are stored. ConsumeCardNum copies the item id when it is 1 or 2
    /// and is 0 otherwise, so item 2 gives 2 and item 5 gives 0.
    /// </summary>
    public ConsumeLog (int ItemId ,int ConsumeNum,int ConsumeType,int ConsumeItemId ,int ConsumeItemLevel)
    {
        this.itemID = ItemId;
        this.ConsumeCardNum=this.itemID==1||this.itemID==2 ? this.itemID:0;
        this.consumeDiamond = ConsumeNum;
    }
}
public class ChargeLog{
    public float chargeCnt;
    public int sdkId;
     public int capterLevel;
     public int capterMaxLevel;
     public string consumeItem;
	 public int uiPos;
    public ChargeLog(){
       
        }
    /// <summary>
    /// Leaves every field at its default value, so callers have to set the fields after
    /// construction.
    /// </summary>
    public ChargeLog(int SdkId){
    }
     }

public class Logment :MonoBehaviour
     {
	public static Logment self;
	AndroidJavaClass mJavaClass;
	void Awake()
	{
		if(self == null)
		{
			self = this;
			DontDestroyOnLoad(this.gameObject);
		}
		else if(self != this)
		{
			Destroy(this.gameObject);
		}
		// This runs after the duplicate check, so on a duplicate instance self still points at the
		// first one, and that first instance is initialized again.
		self.Initialize ();
	}
	public void Initialize()
	{

		if (Application.platform == RuntimePlatform.Android) {
			// mJavaClass stays null on other platforms, which is why every send method below
			// checks the platform before using it.
			mJavaClass = new AndroidJavaClass("com.aldenia.gamecenter.sdk.offline.api.LogAPI");
			using (new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
			}
		}
	}


	public void setDeathLog(DeathLog deathlog){
		if (Application.platform == RuntimePlatform.Android) {
			// The literal 1 equals LogParam.DEATH_TYPE, so the init and send calls here use the
			// same type.
			mJavaClass.CallStatic ("initLogT", 1);
			mJavaClass.CallStatic ("setDeathScore", deathlog.score);
			mJavaClass.CallStatic ("setDeathDistance", deathlog.distance);
			mJavaClass.CallStatic ("setDeathRoadName",deathlog.capterLevel);
			mJavaClass.CallStatic ("setDeathRevieveCount",deathlog.reviveCnt);
			mJavaClass.CallStatic ("setDeathItemCosts", deathlog.itemConsume);
			mJavaClass.CallStatic ("setDeathDiamondNum", deathlog.diamond);
			mJavaClass.CallStatic ("setDeathResult", deathlog.result);
			mJavaClass.CallStatic ("setDeathItems", deathlog.itemHave);
			mJavaClass.CallStatic ("setDeathGameStar", deathlog.achieveStar);
			mJavaClass.CallStatic ("setDeathCoinCollection", deathlog.coinGet);
			mJavaClass.CallStatic ("setDeathGameTime", deathlog.capterTime);
			mJavaClass.CallStatic ("setDeathPath", deathlog.hard);
			mJavaClass.CallStatic ("setDeathHeroId", deathlog.heroProperty);
			mJavaClass.CallStatic ("sendLogT", (int)LogParam.DEATH_TYPE,string.Empty );
		}
	}
    public void setConsumeLog(ConsumeLog consumelog)
     {
           if(Application.platform==RuntimePlatform.Android)
           {
			// capterLevel goes to the distance setter, consumeItem to the hero-id setter and uiPos
			// to the path setter.
			mJavaClass.CallStatic ("initLogT", (int)LogParam.CONSUME_TYPE);
			mJavaClass.CallStatic ("setConsumeItemId", consumelog.itemID);
			mJavaClass.CallStatic ("setConsumeDistance", consumelog.capterLevel);
			mJavaClass.CallStatic ("setConsumeMaxLevel", consumelog.capterMaxLevel);
			mJavaClass.CallStatic ("setConsumeCardNum", consumelog.ConsumeCardNum);
			mJavaClass.CallStatic ("setConsumeDiamondNum", consumelog.consumeDiamond);
			mJavaClass.CallStatic ("setConsumeHeroId", consumelog.consumeItem);
			mJavaClass.CallStatic ("setConsumePath", consumelog.uiPos);
			mJavaClass.CallStatic ("sendLogT", (int)LogParam.CONSUME_TYPE,string.Empty ); 
			}
   }
    public void setCharge(ChargeLog chargelog)
   {
           if(Application.platform==RuntimePlatform.Android)
           {
	         // Follows the same init, setters and send order as the other logs, with CHARGE_TYPE
	         // at both ends.
	         mJavaClass.CallStatic ("initLogT", (int)LogParam.CHARGE_TYPE);
			mJavaClass.CallStatic ("setChargeMoney", chargelog.chargeCnt);
			mJavaClass.CallStatic ("setChargeId", chargelog.sdkId);
			mJavaClass.CallStatic ("setChargeLevel", chargelog.capterLevel);
			mJavaClass.CallStatic ("setChargeMaxLevel", chargelog.capterMaxLevel);
			mJavaClass.CallStatic ("setChargeHeroId", chargelog.consumeItem);
			mJavaClass.CallStatic ("setChargePath", chargelog.uiPos);
			mJavaClass.CallStatic ("sendLogT", (int)LogParam.CHARGE_TYPE,string.Empty ); 
			}
   }

   public  void setPageGoto(PageLog pageLog)
   {
           if(Application.platform==RuntimePlatform.Android)
           {
	         mJavaClass.CallStatic ("initLogT", (int)LogParam.PAGE_TYPE);
			mJavaClass.CallStatic ("setPageType", pageLog.type);
			mJavaClass.CallStatic ("setPageFrom", pageLog.OriPage);
			mJavaClass.CallStatic ("setPageTo", pageLog.GoalPage);
			mJavaClass.CallStatic ("setPageRemark", pageLog.remark);
			mJavaClass.CallStatic ("sendLogT", (int)LogParam.PAGE_TYPE,string.Empty ); 
			}
   }

   /// <summary>
   /// Values are cast to int when passed to the SDK, so the numbers matter: DEATH is 1, CONSUME 2
   /// and CHARGE 3, then 5 to 8 follow, with no member at 4.
   /// </summary>
   public enum LogParam
     {
          DEATH_TYPE=1 ,//日志类型 PLAYER_DEATH 1
          CONSUME_TYPE, //日志类型 PLAYER_CONSUME 2
          CHARGE_TYPE   ,//日志类型 PLAYER_CHARGE 3
          OUTPUT_TYPE  = 5   , // 日志类型 PLAYER_OUTPUT  5
          SNAP_TYPE    = 6  ,   //日志类型 PLAYER_SNAP_OCCOR 6
          CLICK_TYPE  ,  // 日志类型 PLAYER_CLICK_LOG 7
          PAGE_TYPE  ,   //日志类型 PLAYER_PAGE_GOTO 8
        }
}
