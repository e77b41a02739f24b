// Stand-in for the billing SDK's bridge (PaymentSDK) (the device SDK isn't here): logs each call; every charge answers unpaid.
using UnityEngine;

public class PaymentSDK
{
    static PaymentSDK instance;
    string handleName;

    // Set only by tests: while > 0, each doCharge uses one up and answers paid ("1") instead of
    // unpaid. The game, the example host and settings never set it.
    public static int paidAnswersForTests;

    public static PaymentSDK getInstance
    {
        get { return instance ?? (instance = new PaymentSDK()); }
    }

    public void initPaymentSDK() { PlayerLoop.Log("PaymentSDK initPaymentSDK()"); }

    // The name of the GameObject that receives handleResult.
    public void setHandleName(string name)
    {
        PlayerLoop.Log("PaymentSDK setHandleName(" + name + ")");
        handleName = name;
    }

    public bool isMusic()
    {
        PlayerLoop.Log("PaymentSDK isMusic()");
        return true;
    }

    // Calls back handleResult on the handle object, as the device SDK does: "2" (CHARGE_FAILED),
    // or "1" (CHARGE_SUCCESS) only while a test has set paidAnswersForTests.
    public void doCharge(int index)
    {
        PlayerLoop.Log("PaymentSDK doCharge(" + index + ")");
        string result = "2";
        if (paidAnswersForTests > 0)
        {
            paidAnswersForTests--;
            result = "1";
        }
        GameObject handle = handleName == null ? null : GameObject.Find(handleName);
        if (handle == null)
        {
            PlayerLoop.Log("PaymentSDK: no object named " + handleName + " for handleResult");
            return;
        }
        handle.SendMessage("handleResult", result);
    }

    public bool haveMoreGame()
    {
        PlayerLoop.Log("PaymentSDK haveMoreGame()");
        return false;
    }

    public void startMoreGame() { PlayerLoop.Log("PaymentSDK startMoreGame()"); }

    public void exitGame() { PlayerLoop.Log("PaymentSDK exitGame()"); }

    public string GetAbout()
    {
        PlayerLoop.Log("PaymentSDK GetAbout()");
        return "";
    }

    public string GetHelp()
    {
        PlayerLoop.Log("PaymentSDK GetHelp()");
        return "";
    }
}
