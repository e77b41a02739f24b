/*
 * Drives the menu scene through taps and frame waits, then checks PlayerState and UIManager fields
 * after each step. Veteran writes the save with guide id 4 plus any changes the test makes, then
 * restarts the program, so later taps see a menu that is past the guide. Saved values are checked
 * by reloading with CurDataGet or Program.Start, and each test ends by asserting that no exception
 * text was recorded. WinAndGoHome finishes a fight from inside it. WriteDay and ReadDay set and
 * read the stored day number that the daily reset compares against.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The menu's jobs: daily reset, pages and the back key, the guide, level choice, mop-up, loadout, level start.
public class MenuTests : GameTest
{
    /// <summary>
    /// These shorthands are expression-bodied, so they read the static singletons on every use and
    /// pick up whatever those fields hold after a restart.
    /// </summary>
    static PlayerState P => PlayerState.self;
    static UIManager UI => UIManager.self;
    static string Info => InfomationShow.self._infomationText.text;
    /// <summary>
    /// True only for a direct child. The guide tests use it to check which guide overlay image
    /// currently parents a highlighted button.
    /// </summary>
    static bool Under(GameObject go, GameObject parent) => go.transform.parent == parent.transform;

    // A player past the guide (guide id 4), started again from the save.
    void Veteran(Action set = null)
    {
        // The callback runs after the guide id is set, so it can override it, as the guide tests
        // do with 2 or 1. It also runs before the save is written, so its changes survive the
        // restart.
        P._guideId = 4;
        set?.Invoke();
        P.CurDataSave();
        Program.Start(save);
    }

    // The fight's own end of a won level, then its "back home" button: LOADING, then MENU.
    static void WinAndGoHome()
    {
        // The fight's Account coroutine is started with true, as a won level, on the SceneManager,
        // so it advances with the simulated frames.
        SceneManager.instance.StartCoroutine(SceneManager.instance.Account(true));
        Tap("frames 200");
        Tap("FightCanvas OnClickGunStrenthOrRoleStrenthOrBackHomePage 2");
        Tap("frames 200");
        // The two 200-frame waits cover the loading scene. The fight is over only once scene index
        // 0, the menu, is loaded again.
        Assert.Equal(0, Application.loadedLevel);
    }

    static void WriteDay(int day)
    {
        // File.Create truncates any existing file, so the whole record is replaced: an int, a
        // long, then the day count as an int.
        using var w = new BinaryWriter(File.Create(PlayerLoop.persistentDataPath + "/TimeData.dat"));
        w.Write(1); w.Write(0L); w.Write(day);
    }

    static int ReadDay()
    {
        // Reads the layout that WriteDay writes: it skips the leading int and long and returns the
        // third field.
        using var r = new BinaryReader(File.OpenRead(PlayerLoop.persistentDataPath + "/TimeData.dat"));
        r.ReadInt32(); r.ReadInt64();
        return r.ReadInt32();
    }

    [Fact]
    public void ANewDayResetsTheChallengesAndTheCollectedDiamonds()
    {
        // A tick is 100 ns, so a day is 10,000,000 × 86,400 = 864,000,000,000 ticks, and this is
        // the number of whole days since DateTime's zero. For example, 739,000 days plus a few
        // hours of ticks gives 739,000.
        int today = (int)(DateTime.Now.Ticks / 864000000000);
        // The first start must already have stored today's day number before the test changes
        // anything.
        Assert.Equal(today, ReadDay());
        P._canChallengeNum[3] = 7;
        P._currentGotDiamondNum = 50;
        P.CurDataSave();
        Program.Start(save);                    // the same day: kept
        Assert.Equal(7, P._canChallengeNum[3]);
        Assert.Equal(50, P._currentGotDiamondNum);

        // Storing yesterday makes the next start see a new day. The reset restores 20 challenges
        // and sets the collected diamonds to 0.
        WriteDay(today - 1);
        Program.Start(save);                    // the next day
        Assert.Equal(20, P._canChallengeNum[3]);
        Assert.Equal(0, P._currentGotDiamondNum);
        // The reset also writes today back. CurDataGet reloading 20 shows that the reset values
        // were saved and were not only set in memory.
        Assert.Equal(today, ReadDay());
        P.CurDataGet();
        Assert.Equal(20, P._canChallengeNum[3]);
        Assert.Equal("", Exceptions());
    }

    [Fact]
    public void PagesOpenAndCloseByButtonAndBackKeyAndTheLastBackExits()
    {
        // Before Veteran is called the save is still in the guide, so play leads to the gun page
        // and Escape is ignored.
        Tap("Canvas HomePagePlayGame");
        Tap("key Escape");                      // no back key during the guide
        Assert.True(UI._gunShowPageObj.activeSelf);
        Assert.False(UI._homepage.activeSelf);

        Veteran();
        Tap("Canvas HomePagePlayGame");
        // Past the guide, the play buttons hide as soon as play is tapped.
        Assert.False(UI._homePagePlayBtnObjs.activeSelf);
        // Interface 8 opens the bag and interface 3 the role page. Each open hides the page below
        // it, and each Escape pops one page and shows the one under it.
        Tap("Canvas ToEveryInterface 8");
        Tap("Canvas ToEveryInterface 3");
        Assert.True(UI._rolePage.activeSelf);
        Assert.False(UI._BagPag.activeSelf);
        Assert.False(UI._gunShowPageObj.activeSelf);
        Tap("key Escape");
        Assert.True(UI._BagPag.activeSelf);
        Assert.False(UI._rolePage.activeSelf);
        Tap("key Escape");
        Assert.True(UI._gunShowPageObj.activeSelf);
        Assert.False(UI._BagPag.activeSelf);
        Tap("key Escape");                      // ToHomePage: the title intro again
        Assert.True(UI._homepage.activeSelf);
        Assert.False(UI._gunShowPageObj.activeSelf);
        // The play buttons come back only after the intro has run for about 100 frames.
        Tap("frames 100");
        Assert.True(UI._homePagePlayBtnObjs.activeSelf);
        // With only the home page left, Escape calls the SDK's exitGame instead of navigating. The
        // first check shows that none of the earlier Escapes called it.
        Assert.DoesNotContain("PaymentSDK exitGame()", PlayerLoop.log);
        Tap("key Escape");
        Assert.Contains("PaymentSDK exitGame()", PlayerLoop.log);

        // BackToUpLevelInterface pops the shop, interface 4, and leaves the gun page as the only
        // entry in _interfaceId.
        Tap("Canvas HomePagePlayGame");
        Tap("Canvas ToEveryInterface 4");
        Tap("Canvas BackToUpLevelInterface");
        Assert.True(UI._gunShowPageObj.activeSelf);
        Assert.False(UI._shopPageObj.activeSelf);
        Assert.Equal(new[] { UI._gunShowPageObj }, UI._interfaceId);
        Assert.Equal("", Exceptions());
    }

    [Fact]
    public void TheGuideLeadsThroughThreeLevelsAndEndsAtStepFour()
    {
        // Guide step 0 puts home button 3 under overlay image 0. The fight button then goes
        // straight to scene 1, which is level 0, without the level list.
        Tap("Canvas HomePagePlayGame");
        Assert.True(Under(UI._homePageButtonObjs[3], UI._guideCanvasImages[0]));
        Tap("Canvas MainPageFightBtnFun");      // step 0: straight into level 0
        Tap("frames 30");
        Assert.Equal(1, Application.loadedLevel);
        WinAndGoHome();
        Assert.Equal(1, P._guideId);

        // In step 1 the player buys gun 1 in the bag, backs out and plays level 1 with it. The
        // highlight moves through overlay images 4, 1 and 3 in that order.
        Tap("Canvas ToEveryInterface 8");
        Tap("Canvas BuyGun 1");
        Assert.Equal(1, P._gunIsBuy[1]);
        Assert.True(Under(UI._BagPag.GetComponent<GunInfo>()._backBtn, UI._guideCanvasImages[4]));
        Tap("Canvas BackToUpLevelInterface");
        Tap("Canvas MainPageFightBtnFun");
        Tap("frames 10");
        Assert.True(Under(UI._chooseLevelObjs[1], UI._guideCanvasImages[1]));
        Tap("Canvas ToPrepartStartGamePage1 1");
        Tap("Canvas ToPrepareStartGame2Page");
        Tap("Canvas EquipmentGunState2 1");
        Assert.True(Under(UI._prepareStartGamePage2.GetComponent<LevelInfo>()._startGameBtn, UI._guideCanvasImages[3]));
        Tap("Canvas StartingGame");
        Tap("frames 30");
        WinAndGoHome();
        Assert.Equal(2, P._guideId);

        Assert.True(Under(UI._homePageButtonObjs[0], UI._guideCanvasImages[0]));   // train cards won: the role page
        Tap("Canvas ToEveryInterface 3");
        Tap("Canvas TrainRoleDone");
        // TrainRoleDone uses up every train card the two wins gave.
        Assert.Equal(0, P._trainCardNum.Sum());
        Assert.True(Under(UI._rolePage.GetComponent<RoleInfo>()._backBtn, UI._guideCanvasImages[5]));
        Tap("Canvas BackToUpLevelInterface");
        Tap("Canvas ToEveryInterface 8");
        Tap("Canvas BuyGun 2");
        Tap("Canvas BackToUpLevelInterface");
        Tap("Canvas MainPageFightBtnFun");
        Tap("Canvas ToPrepartStartGamePage1 2");
        Tap("Canvas ToPrepareStartGame2Page");
        Tap("Canvas EquipmentGunState2 2");
        Tap("Canvas UpgradeInterfaceShowGunInfomation 2");
        Tap("Canvas ToUpgradeInterface");
        Tap("Canvas UpgradeOneGun");
        Tap("Canvas SelectUpgradeDone");
        Assert.True(P._gunCurrentGrade[2] > 1);   // the two wins' exp raised the role, so the guided upgrade takes
        Assert.True(Under(UI._UpgradePageObj.GetComponent<GunInfo>()._backBtn, UI._guideCanvasImages[7]));
        Tap("Canvas StartingGame");
        // Step 3 is set when the third guided level starts, not when it is won. The win then gives
        // step 4, and CurDataGet shows that value was saved.
        Assert.Equal(3, P._guideId);
        Tap("frames 30");
        // Level 2's fight is scene 3, one past its level number, as level 0 is scene 1.
        Assert.Equal(3, Application.loadedLevel);
        WinAndGoHome();
        Assert.Equal(4, P._guideId);
        P.CurDataGet();
        Assert.Equal(4, P._guideId);
        Assert.Equal("", Exceptions());
    }

    [Fact]
    public void TheGuideUpgradesForFreeAndKeepsTheHeroAlive()
    {
        // At step 2 with 0 gold, the upgrade raises gun 2 and the gold stays at 0.
        Veteran(() => { P._guideId = 2; P._gradeOfRole = 5; P._gunIsBuy[2] = 1; P._goldNum = 0; });
        Tap("Canvas UpgradeInterfaceShowGunInfomation 2");
        Tap("Canvas ToUpgradeInterface");
        Tap("Canvas UpgradeOneGun");
        Tap("Canvas SelectUpgradeDone");
        Assert.True(P._gunCurrentGrade[2] > 1);
        Assert.Equal(0, P._goldNum);

        // Veteran restores guide 4 and gold is still 0. Past the guide the upgrade is refused, the
        // grade stays at 1 and the gold transfer page opens instead.
        Veteran(() => { P._gunCurrentGrade[2] = 1; P._expCardNum[2] = 3; });
        Tap("Canvas UpgradeInterfaceShowGunInfomation 2");
        Tap("Canvas ToUpgradeInterface");
        Tap("Canvas UpgradeOneGun");
        Tap("Canvas SelectUpgradeDone");
        Assert.Equal(1, P._gunCurrentGrade[2]);
        Assert.True(UI._goldTransferPage.activeSelf);

        // Guide 1 against guide 4: a 1e6 hit leaves the hero at 10% of its starting health during
        // the guide and kills it after the guide. The final 3 is the precision for Assert.Equal.
        foreach (int guide in new[] { 1, 4 })
        {
            Veteran(() => P._guideId = guide);
            Tap("Canvas ToPrepartStartGamePage1 1");
            Tap("Canvas StartingGame");
            Tap("frames 30");
            PlayerHealth.instance.TakeDamage(1e6f);
            if (guide < 4) Assert.Equal(0.1f * PlayerHealth.instance.m_startHealth, PlayerHealth.instance.CurrentHealthNum, 3);
            else Assert.True(PlayerHealth.instance.IsDead);
        }
        Assert.Equal("", Exceptions());
    }

    [Fact]
    public void ChoosingChapterDifficultyAndLevelShowsItsRewardsAndChallenges()
    {
        Veteran();
        Tap("Canvas HomePagePlayGame");
        Tap("Canvas MainPageFightBtnFun");
        Assert.True(UI._fightChooseLevelObj.activeSelf);
        Assert.Equal("1", UI._showChapterIdText.text);
        // The left arrow moves to the next chapter and the right arrow moves back. The chapter
        // text is 1-based while _chooseLevelChapterId is 0-based, so pressing right at chapter 1
        // leaves the id at 0.
        Tap("Canvas ChooseLevelInterfaceLeftArrowbtn");
        Assert.Equal("2", UI._showChapterIdText.text);
        Tap("Canvas ChooseLevelInterfaceRightArrowbtn");
        Assert.Equal("1", UI._showChapterIdText.text);
        Tap("Canvas ChooseLevelInterfaceRightArrowbtn");   // no chapter before the first
        Assert.Equal(0, UI._chooseLevelChapterId);

        // While level 15 is unpassed the tap is refused. Setting _levelIsPass[15] in memory is
        // enough for the second tap to switch to difficulty 1.
        Tap("Canvas SelectDifficultyFun");      // hell needs level 15 passed
        Assert.Equal("通关前三章可以开启地狱模式", Info);
        Assert.Equal(0, P._levelDifficultyValue);
        P._levelIsPass[15] = 1;
        Tap("Canvas SelectDifficultyFun");
        Assert.Equal(1, P._levelDifficultyValue);

        // A challenge counter is indexed by level × 2 + difficulty, so level 5 in hell is 5 × 2 +
        // 1 = 11, and the page shows the 13 set here.
        P._canChallengeNum[11] = 13;
        Tap("Canvas ToPrepartStartGamePage1 5");
        LevelInfo page = UI._prepareStartGamePage1.GetComponent<LevelInfo>();
        Assert.True(UI._prepareStartGamePage1.activeSelf);
        Assert.Equal("1600", page._rewardGold.text);   // level 5's hell gold and exp
        Assert.Equal("1000", page._rewardExp.text);
        Assert.Equal("13", page._challengeTimes.text);
        Assert.Equal(new[] { "1", "1", "1" }, page._rewardThingsNum.Select(t => t.text));
        // Opening the level page saved both the chosen level and the difficulty.
        P.CurDataGet();
        Assert.Equal(5, P._curLevelId);
        Assert.Equal(1, P._levelDifficultyValue);
        Assert.Equal("", Exceptions());
    }

    [Fact]
    public void MopUpSpends2000DiamondsAndAChallengeForTheLevelsRewards()
    {
        // Index 10 is level 5 at normal difficulty (5 × 2 + 0), so this marks it passed and makes
        // mop-up possible.
        Veteran(() => { P._everyDifficultyValueOfLevelIsPass[10] = 1; P._diamondNum = 2500; });
        Tap("Canvas ToPrepartStartGamePage1 5");
        Tap("Canvas MopUp");
        Assert.Equal("扫荡成功", Info);
        Assert.Equal(500, P._diamondNum);
        // Gold goes from the starting 10 up by level 5's 800. Diamonds go from 2,500 down by the
        // 2,000 price to 500, and the challenges fall from 20 to 19.
        Assert.Equal(10 + 800, P._goldNum);
        Assert.Equal(500, P._currentSchduleExpOfRole);
        Assert.Equal(new[] { 2, 2, 0 }, P._expCardNum);
        Assert.Equal(new[] { 1, 0, 0 }, P._trainCardNum);
        Assert.Equal(19, P._canChallengeNum[10]);
        Assert.Equal("19", UI._prepareStartGamePage1.GetComponent<LevelInfo>()._challengeTimes.text);
        Assert.Equal("500", UI._diamondText.text);
        // CurDataGet shows that the diamond cost and the used challenge were saved.
        P.CurDataGet();
        Assert.Equal(500, P._diamondNum);
        Assert.Equal(19, P._canChallengeNum[10]);
        Assert.Equal("", Exceptions());
    }

    [Fact]
    public void MopUpIsRefusedForAnUnpassedLevelNoChallengesOrTooFewDiamonds()
    {
        // The three refusals come in order: level not passed at this difficulty, no challenges
        // left, then too few diamonds. Each Veteran rewrites the save so that only one condition
        // fails at a time.
        Veteran(() => P._diamondNum = 2500);
        Tap("Canvas ToPrepartStartGamePage1 5");
        Tap("Canvas MopUp");
        Assert.Equal("请先通过该难度级别关卡", Info);

        Veteran(() => { P._everyDifficultyValueOfLevelIsPass[10] = 1; P._canChallengeNum[10] = 0; P._diamondNum = 2500; });
        Tap("Canvas ToPrepartStartGamePage1 5");
        Tap("Canvas MopUp");
        Assert.Equal("挑战次数不足，请明天再来", Info);
        Assert.Equal(2500, P._diamondNum);

        Veteran(() => { P._canChallengeNum[10] = 20; P._diamondNum = 1999; });
        Tap("Canvas ToPrepartStartGamePage1 5");
        Tap("Canvas MopUp");
        // At 1,999 diamonds, one short of the price, the diamond transfer page opens and no
        // balance or challenge count changes.
        Assert.True(UI._diamondTransferPage.activeSelf);
        Assert.Equal(1999, P._diamondNum);
        Assert.Equal(10, P._goldNum);
        Assert.Equal(20, P._canChallengeNum[10]);
        Assert.Equal("", Exceptions());
    }

    [Fact]
    public void TheLoadoutTakesOneGunOfEachTypeAndIsSaved()
    {
        // With guns 1 to 4 bought, _weaponGrovee2 has three slots, one per gun type, and the
        // pistol's slot is first.
        Veteran(() => { P._gunIsBuy[1] = P._gunIsBuy[2] = P._gunIsBuy[3] = P._gunIsBuy[4] = 1; });
        Tap("Canvas ToPrepartStartGamePage1 5");
        Tap("Canvas ToPrepareStartGame2Page");
        Assert.True(UI._prepareStartGamePage2.activeSelf);
        Tap("Canvas EquipmentGunState2 1");
        Tap("Canvas EquipmentGunState2 2");
        Tap("Canvas EquipmentGunState2 4");     // a pistol: takes the pistol's slot
        // Guns 1 and 2 fill the later slots and pistol 4 takes slot 0, giving 4, 1, 2. Gun 3's
        // slot is then taken, and equipping gun 1 again is refused.
        Assert.Equal(new[] { 4, 1, 2 }, P._weaponGrovee2.Select(g => g.gunId));
        Tap("Canvas EquipmentGunState2 3");
        Assert.Equal("战前武器槽已满", Info);
        Tap("Canvas EquipmentGunState2 1");
        Assert.Equal("武器已装备", Info);
        // Unequipping leaves -1 in the third slot, and CurDataGet shows that this state was saved.
        Tap("Canvas DischargeGun 2");
        Assert.Equal(new[] { 4, 1, -1 }, P._weaponGrovee2.Select(g => g.gunId));
        P.CurDataGet();
        Assert.Equal(new[] { 4, 1, -1 }, P._weaponGrovee2.Select(g => g.gunId));

        LevelInfo page2 = UI._prepareStartGamePage2.GetComponent<LevelInfo>();
        Tap("Canvas ExchangePlayer");           // role 1 isn't bought: shown, not equipped
        Tap("frames 20");
        // _roleEquiped stays 1, 0, and the page swaps the start button for a buy button. Going
        // back restores the start button for the next visit.
        Assert.Equal(new[] { 1, 0 }, P._roleEquiped);
        Assert.True(page2._buyRoleBtn.activeSelf);
        Assert.False(page2._startGameBtn.activeSelf);
        Tap("Canvas PrepareStartGame2Back");
        Assert.True(UI._prepareStartGamePage1.activeSelf);
        Assert.False(UI._prepareStartGamePage2.activeSelf);
        Assert.True(page2._startGameBtn.activeSelf);

        // Once role 1 is bought, the same exchange equips it, making _roleEquiped 0, 1, and saves
        // it together with the shown role id.
        Veteran(() => P._roleIsBuy[1] = 1);
        Tap("Canvas ToPrepartStartGamePage1 5");
        Tap("Canvas ToPrepareStartGame2Page");
        Tap("Canvas ExchangePlayer");
        P.CurDataGet();
        Assert.Equal(new[] { 0, 1 }, P._roleEquiped);
        Assert.Equal(1, P._idOfShowRoleInfo);
        Assert.Equal("", Exceptions());
    }

    [Fact]
    public void StartingALevelLoadsItsFightSceneUnlessNoChallengesAreLeft()
    {
        // With no challenges left, moving on to the loadout is refused and page 1 stays on top of
        // the _interfaceId stack.
        Veteran(() => { P._everyDifficultyValueOfLevelIsPass[10] = 1; P._canChallengeNum[10] = 0; });
        Tap("Canvas ToPrepartStartGamePage1 5");
        Tap("Canvas ToPrepareStartGame2Page");
        Assert.Equal("挑战次数不足，请明天再来", Info);
        Assert.Equal(UI._prepareStartGamePage1, UI._interfaceId.Last());

        // One challenge is enough. Level 5's fight is scene 6, and _isOnUIPage is off once the
        // fight is loaded.
        P._canChallengeNum[10] = 1;
        Tap("Canvas ToPrepareStartGame2Page");
        Tap("Canvas StartingGame");
        Tap("frames 10");
        Assert.Equal(6, Application.loadedLevel);
        Assert.NotNull(FightUIManager.instance);
        Assert.False(P._isOnUIPage);
        Assert.Equal("", Exceptions());
    }
}
