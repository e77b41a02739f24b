/*
 * Wraps a payment SDK singleton and an Android Java class for purchases, exiting, info text and a
 * more-games link, in one persistent instance reachable as self. SetBuy stores success and failure
 * actions and starts a charge; the SDK later reports through handleResult, which runs one of them
 * and clears isPaying. Only one purchase can be pending at a time, and off Android a purchase
 * succeeds at once without the SDK. Awake also copies the SDK's music setting into the player
 * state and saves it.
 */
using UnityEngine;

public class Payment : MonoBehaviour
{
	public static Payment self;
	public bool isMusic;
	System.Action paySucceedAction;
	System.Action payLoseAction;
    [System.NonSerialized]
    public bool isPaying;//正在支付中

    int payPointI;

    // Use this for initialization
    void Awake()
	{
		if (self == null) {
			self = this;
			DontDestroyOnLoad (this.gameObject);
		} else if (self != this) {
			Destroy (this.gameObject);
		}
		if (Application.platform == RuntimePlatform.Android) {
			PaymentSDK.getInstance.initPaymentSDK ();//初始化
			PaymentSDK.getInstance.setHandleName("JavaInterface");//设置回调的类名

			//获取当前是否开启了音乐
			isMusic = PaymentSDK.getInstance.isMusic ();
			if (isMusic) {
				// Stores 1 when the SDK reports music on and 0 otherwise.
				PlayerState.self._controlAudioId = 1;
			} else {
				PlayerState.self._controlAudioId = 0;
			}
			PlayerState.self.CurDataSave ();
		
		}
	}

	/// <summary>
	/// 支付结果回调
	/// </summary>
	/// <param name="result">Result.</param>
	public void handleResult(string result)
	{
        // Only the string "1" counts as success. The success action is invoked without a null
        // check, while the failure action may be null. isPaying is cleared on either result, so a
        // new purchase can start.
        if (result == "1") {
			paySucceedAction ();
		} else  {
            if (payLoseAction!=null)
            {
                payLoseAction();
            }
		}
        isPaying = false;
	}

	/// <summary>
	/// 获取应该得到的钻石数量
	/// </summary>
	/// <param name="i">I.</param>
	private int GetRmb(int payPointI)
	{
		// Maps a pay point index to a fixed amount: for example, 6 gives 20, and any index outside
		// 1 to 10 gives 0.
		switch (payPointI) {
		case 1:
			return 3;
		case 2:
			return 10;
		case 3:
			return 1;
		case 4:
			return 5;
		case 5:
			return 10;
		case 6:
			return 20;
		case 7:
			return 20;
		case 8:
			return 30;
		case 9:
			return 1;
		case 10:
			return 5;
		default:
			return 0;
		}
	}

    /// <summary>
    /// 出发支付int回调
    /// </summary>
    /// <param name="index"></param>
    /// <param name="succeedAction"></param>
    public void SetBuy(int index, System.Action succeedAction)
    {
        // A call made while another charge is pending returns without invoking either action.
        if (isPaying)
        {
            return;
        }
        if (Application.platform == RuntimePlatform.Android)
        {
            paySucceedAction = succeedAction;
            // This overload clears any earlier failure action so a stale one cannot run, and it
            // does not record payPointI.
            payLoseAction = null;
            isPaying = true;
            PaymentSDK.getInstance.doCharge(index);
        }
        else
        {
            succeedAction();
        }
    }

    /// <summary>
    /// 出发支付回调
	/// </summary>
	/// <param name="index">Index.</param>
	/// <param name="succeedAction">Succeed action.</param>
	public void SetBuy(int index, System.Action succeedAction,System.Action loseAction)
	{
		if (isPaying) {
			return;
		}
		if (Application.platform == RuntimePlatform.Android) {
			paySucceedAction = succeedAction;
            payLoseAction = loseAction;
            isPaying = true;
			payPointI = index;
            PaymentSDK.getInstance.doCharge(index);
		} else {
			succeedAction();
		}


	}


	/// <summary>
	/// 关闭游戏之前调用
	/// </summary>
	public void ExitGame()
	{
		// Unlike SetBuy, this method and the next two make their Java calls without a platform
		// check, so they need the Android runtime.
		AndroidJavaClass jc = new AndroidJavaClass ("com.aldenia.PaymentSdkV2.PaymentJoy"); 
		using (AndroidJavaClass jc2 = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
			using (AndroidJavaObject jo = jc2.GetStatic<AndroidJavaObject> ("currentActivity")) {
				jc.CallStatic("exitGame",jo);
			}
		}
	}


	/// <summary>
	/// 获取（关于信息，Q群等等）
	/// </summary>
	/// <returns>The about.</returns>
	public string GetAbout()
	{
		AndroidJavaClass jc = new AndroidJavaClass ("com.aldenia.PaymentSdkV2.PaymentJoy"); 
		using (AndroidJavaClass jc2 = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
			using (AndroidJavaObject jo = jc2.GetStatic<AndroidJavaObject> ("currentActivity")) {
				// The current activity is fetched but not passed, since getaboutstr is called with
				// no arguments.
				return jc.CallStatic<string>("getaboutstr");
			}
		}
	}

	/// <summary>
	/// 获取Help 操作指南 到SDK调用
	/// </summary>
	/// <returns>The help.</returns>
	public string GetHelp ()
	{
		AndroidJavaClass jc = new AndroidJavaClass ("com.aldenia.PaymentSdkV2.PaymentJoy"); 
		using (AndroidJavaClass jc2 = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
			using (AndroidJavaObject jo = jc2.GetStatic<AndroidJavaObject> ("currentActivity")) {
				return jc.CallStatic<string>("gethelpstr");
			}
		}
	}


	/// <summary>
	/// 是否有下一个游戏
	/// </summary>
	/// <returns>The is more game.</returns>
	public bool GetIsMoreGame()
	{
		if (Application.platform == RuntimePlatform.Android) {
			return PaymentSDK.getInstance.haveMoreGame ();
		}
		return false;
	}






	/// <summary>
	/// 到官网调用更多游戏
	/// </summary>
	public void SetMoreGame()
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			// Opens the more-games page only when the SDK reports that more games exist.
			if (GetIsMoreGame ()) {
				PaymentSDK.getInstance.startMoreGame ();
			}
        }
            }
}
