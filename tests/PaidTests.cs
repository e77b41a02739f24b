/*
 * Covers the menu's paid offers and SDK calls: each test taps a buy or SDK button, then reads the
 * log of SDK calls, the balances and the save. PaymentSDK.paidAnswersForTests controls the billing
 * answer. PaidOnce sets it to 1 right before a purchase meant to succeed, and purchases made
 * without it must grant nothing. Grants are read again after Program.Start reloads the save, so
 * each check covers both the change and the write. SDK callbacks are driven by tapping
 * AldeniaManager methods with a JSON answer.
 */
using UnityEngine;
using Xunit;

// Paid and SDK jobs (shared/JOBS.md 15, 17-20, 23-25): every purchase goes through Payment.SetBuy to the
// billing stand-in, which answers unpaid unless the test makes it answer paid once.
public class PaidTests : GameTest
{
    static PlayerState P => PlayerState.self;
    static UIManager UI => UIManager.self;

    /// <summary>
    /// Each test calls this again before each purchase that should succeed.
    /// </summary>
    static void PaidOnce() { PaymentSDK.paidAnswersForTests = 1; }

    // The balances and items that a purchase may change, as one string.
    static string Holdings()
    {
        // Gold and diamonds come first, then every flag and card array, each joined without a
        // separator. Two snapshots are equal only when none of these listed values changed.
        return string.Join(",", P._goldNum, P._diamondNum, string.Join("", P._gunIsBuy), string.Join("", P._expCardNum),
            string.Join("", P._trainCardNum), string.Join("", P._roleIsBuy), string.Join("", P._isSkillOpen), P._isBuyVIP,
            string.Join("", P._giftsIsHaveBuy), string.Join("", P._fourGiftsIsBuy));
    }

    [Fact]
    public void EveryPackAnsweredUnpaidGrantsNothingAndClearsThePayingFlag()
    {
        // The save file text is kept too, to show that unpaid answers neither change memory nor
        // write the save.
        string before = Holdings();
        string file = System.IO.File.ReadAllText(save + "/CurrentPlayerData.dat");
        Tap("Canvas ToEveryInterface 3");
        // The lock page is hidden first, so the later check shows that ToUnLockInterface opened it
        // and the unpaid LockInterfaceDone left it open.
        UI._lockPage.SetActive(false);
        Tap("Canvas ToUnLockInterface");
        Tap("Canvas LockInterfaceDone");
        Assert.True(UI._lockPage.activeSelf);
        // Gold and diamond packs 0 to 4 and shop items 5 to 9 each start a charge.
        for (int i = 0; i <= 4; i++) Tap("Canvas BuyDiamondAndGoldFun " + i);
        for (int i = 5; i <= 9; i++) Tap("Canvas ShopInterfaceBuyThing " + i);
        // Each offer page (hidden, as the scene has it) opens, stays open unbought, and its Exit closes it.
        foreach (var (enter, buy, exit, page) in new[] {
            ("ToVipInterface", "BuyVip", "ExitVipPage", TimeAboutScript.self._vipPage),
            ("EnterGunGift", "GunGiftInterfaceBuyBtnFun", "ExitGunGiftInterface", UI._gunGiftPage),
            ("EnterRoleGift", "RoleGiftInterfaceBuyBtnFun", "ExitRoleGiftPage", UI._roleGiftPage),
            ("EnterOnElementGift", "OneElementInterfaceBuyBtnFun", "ExitOneElementPage", UI._oneElementGiftPage) })
        {
            page.SetActive(false);
            Tap("Canvas " + enter);
            Tap("Canvas " + buy);
            Assert.True(page.activeSelf, enter);
            Tap("Canvas " + exit);
            Assert.False(page.activeSelf, exit);
        }
        // Trial page 0 offers gun 10 and page 1 offers gun 6.
        Tap("Canvas EnterTrialGunInterface 0");
        Tap("Canvas BuyTrialGun 10");
        Tap("Canvas EnterTrialGunInterface 1");
        Tap("Canvas BuyTrialGun 6");
        // These are the 17 charge ids the taps above must have logged. Assert.Contains checks only
        // that each is present, not their order or count.
        foreach (int charge in new[] { 11, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 14, 15, 16, 17, 18, 19 })
            Assert.Contains("PaymentSDK doCharge(" + charge + ")", PlayerLoop.log);
        // isPaying must be cleared after an unpaid answer.
        Assert.False(Payment.self.isPaying);
        Assert.Equal(before, Holdings());
        Assert.Equal(file, System.IO.File.ReadAllText(save + "/CurrentPlayerData.dat"));
        Assert.Equal("", Exceptions());
    }

    [Fact]
    public void PaidSkillUnlockOpensTheShownRolesSkillAndSavesIt_AnUnboughtRoleIsRefused()
    {
        // Interface 3 is the role page showing role 0. The paid unlock opens skill 0, closes the
        // lock page and shows got-things page 11.
        Tap("Canvas ToEveryInterface 3");
        Tap("Canvas ToUnLockInterface");
        PaidOnce();
        Tap("Canvas LockInterfaceDone");
        Assert.Equal(1, P._isSkillOpen[0]);
        Assert.False(UI._lockPage.activeSelf);
        Assert.True(UI._gotThingsPageObjs[11].activeSelf);

        // With unbought role 1 shown, the unlock page does not open and a message appears in the
        // info text.
        P._idOfShowRoleInfo = 1;
        Tap("Canvas ToUnLockInterface");
        Assert.False(UI._lockPage.activeSelf);
        Assert.Equal("请先购买角色", InfomationShow.self._infomationText.text);

        // After the restart only role 0's skill is open.
        Program.Start(save);
        Assert.Equal(1, P._isSkillOpen[0]);
        Assert.Equal(0, P._isSkillOpen[1]);
        Assert.Equal("", Exceptions());
    }

    [Fact]
    public void PaidGoldAndDiamondPackAddsBothAndSaves_TransferPagesOpenAndClose()
    {
        // Pack 4 adds 68,888 gold and 888,888 diamonds to the starting 10 and 21.
        PaidOnce();
        Tap("Canvas BuyDiamondAndGoldFun 4");
        Assert.Equal(10 + 68888, P._goldNum);
        Assert.Equal(21 + 888888, P._diamondNum);
        Program.Start(save);
        Assert.Equal(10 + 68888, P._goldNum);
        Assert.Equal(21 + 888888, P._diamondNum);

        // The diamond transfer page hides the gun page and its exit shows it again. Confirming the
        // gold transfer closes that page and opens the diamond page.
        Tap("Canvas DiamondTransferInterface");
        Assert.True(UI._diamondTransferPage.activeSelf);
        Assert.False(UI._gunShowPageObj.activeSelf);
        Tap("Canvas ExitDiamondTransferInterface");
        Assert.False(UI._diamondTransferPage.activeSelf);
        Assert.True(UI._gunShowPageObj.activeSelf);
        Tap("Canvas GoldTransferInterface");
        Assert.True(UI._goldTransferPage.activeSelf);
        Tap("Canvas GoldTransferInterfaceDone");
        Assert.False(UI._goldTransferPage.activeSelf);
        Assert.True(UI._diamondPage.activeSelf);
        Assert.Equal("", Exceptions());
    }

    [Fact]
    public void PaidCardPackAddsBothKindsUpToTheirCapsAndSaves()
    {
        // Exp card 2 starts 9 below its cap of 9,999, so the pack is cut off there. Train card 2
        // goes 100 → 125 with item 9 and → 137 with item 8, below its cap.
        P._expCardNum[2] = 9990;
        P._trainCardNum[2] = 100;
        P.CurDataSave();
        PaidOnce();
        Tap("Canvas ShopInterfaceBuyThing 9");
        Assert.Equal(9999, P._expCardNum[2]);
        Assert.Equal(125, P._trainCardNum[2]);
        PaidOnce();
        Tap("Canvas ShopInterfaceBuyThing 8");
        Assert.Equal(137, P._trainCardNum[2]);
        Program.Start(save);
        Assert.Equal(9999, P._expCardNum[2]);
        Assert.Equal(137, P._trainCardNum[2]);
        Assert.Equal("", Exceptions());
    }

    [Fact]
    public void PaidVipGivesGun12AndDiamondsAndMarksTheOffersBought()
    {
        // The VIP page closes on a paid answer. After the restart the VIP grants gun 12 and
        // 100,000 diamonds on top of the starting 21, and marks gift flags 0 and 4 and four-gift
        // flag 0.
        Tap("Canvas ToVipInterface");
        PaidOnce();
        Tap("Canvas BuyVip");
        Assert.False(TimeAboutScript.self._vipPage.activeSelf);
        Program.Start(save);
        Assert.Equal(1, P._isBuyVIP);
        Assert.Equal(1, P._gunIsBuy[12]);
        Assert.Equal(21 + 100000, P._diamondNum);
        Assert.Equal(1, P._giftsIsHaveBuy[0]);
        Assert.Equal(1, P._giftsIsHaveBuy[4]);
        Assert.Equal(1, P._fourGiftsIsBuy[0]);
        Assert.Equal("", Exceptions());
    }

    [Fact]
    public void PaidGiftPacksGrantTheirItemsAndMarkTheGiftBought()
    {
        // Each of the three gifts gets its own PaidOnce, since each one is a separate charge.
        Tap("Canvas EnterGunGift");
        PaidOnce();
        Tap("Canvas GunGiftInterfaceBuyBtnFun");
        Assert.False(UI._gunGiftPage.activeSelf);
        Tap("Canvas EnterRoleGift");
        PaidOnce();
        Tap("Canvas RoleGiftInterfaceBuyBtnFun");
        Tap("Canvas EnterOnElementGift");
        PaidOnce();
        Tap("Canvas OneElementInterfaceBuyBtnFun");
        Program.Start(save);
        Assert.Equal(new[] { 1, 1, 1 }, new[] { P._gunIsBuy[7], P._gunIsBuy[8], P._gunIsBuy[13] });
        Assert.Equal(1, P._roleIsBuy[1]);
        Assert.Equal(1, P._isSkillOpen[1]);
        Assert.Equal(1, P._gunIsBuy[4]);
        Assert.Equal(10 + 2, P._trainCardNum[2]);
        // The diamonds are the starting 21 plus 100,000 and 1,000 from these packs.
        Assert.Equal(21 + 100000 + 1000, P._diamondNum);
        // Four-gift flag 0 and gift flags 0 and 4 stay unset here, because the VIP test shows
        // those belong to the VIP offer.
        Assert.Equal(new[] { 0, 1, 1, 1 }, P._fourGiftsIsBuy);
        Assert.Equal(new[] { 0, 1, 1, 1, 0, 1 }, P._giftsIsHaveBuy);
        Assert.Equal("", Exceptions());
    }

    [Fact]
    public void PaidTrialPacksBuyGun10WithGoldAndGun6WithDiamonds()
    {
        // Pack 0 grants gun 10 and 2,888 gold; pack 1 grants gun 6 and 120,000 diamonds.
        Tap("Canvas EnterTrialGunInterface 0");
        PaidOnce();
        Tap("Canvas BuyTrialGun 10");
        Assert.False(UI._trialGunPage[0].activeSelf);
        Tap("Canvas EnterTrialGunInterface 1");
        PaidOnce();
        Tap("Canvas BuyTrialGun 6");
        Program.Start(save);
        Assert.Equal(1, P._gunIsBuy[10]);
        Assert.Equal(1, P._gunIsBuy[6]);
        Assert.Equal(10 + 2888, P._goldNum);
        Assert.Equal(21 + 120000, P._diamondNum);
        Assert.Equal("", Exceptions());
    }

    [Fact]
    public void CdkAnswerAddsItsItemsAndAFailedCodeAddsNothing()
    {
        // Confirming a code closes the page and passes the typed code to the SDK's getCDKeyT, with
        // getCdkeyBack as the callback name.
        Tap("Canvas ShowDuiHuanInterface");
        UI._inputCdk.text = "ABC123";
        Tap("Canvas DuiHuanDoneBtn");
        Assert.False(UI._duiHuanPage.activeSelf);
        Assert.Contains(PlayerLoop.log, l => l.EndsWith("getCDKeyT(\"ABC123\", \"getCdkeyBack\")"));

        // Each entry is three numbers joined by underscores. The entries starting with 1 are
        // granted and listed in the info text, and 0_1_999 adds nothing. Diamonds become 21 + 100
        // = 121, gold 10 + 500 = 510, and train card 2 gets 3.
        Tap("AldeniaManager getCdkeyBack {\"status\":1,\"data\":[\"1_1_100\",\"1_2_500\",\"1_8_3\",\"0_1_999\"]}");
        Assert.Equal("钻石*100个 金币*500个 高级人物训练卡*3个 ", InfomationShow.self._infomationText.text);
        Assert.Equal(121, P._diamondNum);
        Assert.Equal(510, P._goldNum);
        Assert.Equal(3, P._trainCardNum[2]);

        // Status 0 shows a failure message and grants nothing. The restart shows that the earlier
        // grant was saved.
        Tap("AldeniaManager getCdkeyBack {\"status\":0}");
        Assert.Equal("兑换失败", InfomationShow.self._infomationText.text);
        Program.Start(save);
        Assert.Equal(121, P._diamondNum);
        Assert.Equal(510, P._goldNum);
        Assert.Equal(3, P._trainCardNum[2]);
        Assert.Equal("", Exceptions());
    }

    [Fact]
    public void PacksListAnswerTurnsOnTheGiftOfferAtTheNextStart()
    {
        // homePagebananer is static, so the finally resets it and it is not left set for other
        // tests.
        try
        {
            // Guide step 3 is saved before the answer arrives.
            P._guideId = 3;
            P.CurDataSave();
            Tap("AldeniaManager getPacksListBack {\"param\":{\"homePagebananer\":\"0\",\"backbananer\":\"1\",\"fightbananer\":\"1\"}}");
            Assert.True(AldeniaManager.homePagebananer);
            Assert.False(AldeniaManager.backbananer || AldeniaManager.fightbananer);
            // At the next start the flag turns on _isFirstShowGift, and DeletePageFun closes the
            // one-element gift page.
            Program.Start(save);
            Assert.Equal(1, P._isFirstShowGift);
            Tap("Canvas DeletePageFun");
            Assert.False(UI._oneElementGiftPage.activeSelf);
            Assert.Equal("", Exceptions());
        }
        finally { AldeniaManager.homePagebananer = false; }
    }

    [Fact]
    public void HelpAndAboutPagesShowTheSdkTextsAndMoreGamesAsksTheSdk()
    {
        // GetHelp and GetAbout are already logged before any tap, so the texts are fetched at
        // start and the pages only show and hide.
        Assert.Contains("PaymentSDK GetHelp()", PlayerLoop.log);
        Assert.Contains("PaymentSDK GetAbout()", PlayerLoop.log);
        Tap("Canvas ShowHelpInterface");
        Assert.True(UI._helpPage.activeSelf);
        Tap("Canvas ExitHelpInterface");
        Assert.False(UI._helpPage.activeSelf);
        Tap("Canvas ShowAboutInterface");
        Assert.True(UI._aboutPage.activeSelf);
        Tap("Canvas DeletePageFun");
        Assert.False(UI._aboutPage.activeSelf);
        Tap("Canvas MoreGameBtnFun");
        Assert.Contains("PaymentSDK haveMoreGame()", PlayerLoop.log);
        Assert.Equal("", Exceptions());
    }

    [Fact]
    public void ChargeAndConsumeLogsReachTheAnalyticsSdk()
    {
        // This is the prefix of every logged call to the analytics Java class.
        const string api = "AndroidJavaClass com.aldenia.gamecenter.sdk.offline.api.LogAPI.";
        // 500 gold is saved so that gun 1 can be bought. The purchase logs item 1, 200 under
        // setConsumeDiamondNum and sendLogT type 2.
        P._goldNum = 500;
        P.CurDataSave();
        Tap("Canvas BuyGun 1");
        Assert.Equal(1, P._gunIsBuy[1]);
        Assert.Contains(api + "setConsumeItemId(1)", PlayerLoop.log);
        Assert.Contains(api + "setConsumeDiamondNum(200)", PlayerLoop.log);
        Assert.Contains(api + "sendLogT(2, \"\")", PlayerLoop.log);

        // A paid pack 0 logs charge id 1, 200 as the money, then sendLogT type 3.
        PaidOnce();
        Tap("Canvas BuyDiamondAndGoldFun 0");
        Assert.Contains(api + "setChargeId(1)", PlayerLoop.log);
        Assert.Contains(api + "setChargeMoney(200)", PlayerLoop.log);
        Assert.Contains(api + "sendLogT(3, \"\")", PlayerLoop.log);

        // Leaving a fight by "try again" sends the death log.
        Tap("Canvas StartingGame");
        // 300 frames let the fight run. FirstScene then logs road 0 and sendLogT type 1.
        Tap("frames 300");
        Tap("FightCanvas FirstScene");
        Assert.Contains(api + "setDeathRoadName(0)", PlayerLoop.log);
        Assert.Contains(api + "sendLogT(1, \"\")", PlayerLoop.log);
        Assert.Equal("", Exceptions());
    }
}
