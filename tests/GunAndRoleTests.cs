/*
 * Drives the menu's gun, role, player level, achievement and music features by typed taps on the
 * canvas and its controllers. Each test sets its starting values through Given, which writes them
 * into PlayerState and saves them, so taps that reload the save see them. Results are read live
 * from PlayerState and the page components, or after Saved reloads the save file. Some tests
 * restart the program on the same folder to prove the values were stored. As the assertions show,
 * a fresh save holds 10 gold and 21 diamonds.
 */
using System;
using UnityEngine;
using Xunit;

// Jobs 9-14, 16, 21, 22: guns (buy, equip, upgrade, advance), roles (train, switch, equip), player level,
// achievements and the music button, through the menu's taps.
public class GunAndRoleTests : GameTest
{
    /// <summary>
    /// S and Saved() are the same singleton, so a read through S after Saved() sees the values from
    /// disk.
    /// </summary>
    static PlayerState S => PlayerState.self;
    static UIManager U => UIManager.self;

    // Test setup: values put straight into PlayerState and saved (many taps reload the save first).
    static void Given(Action set)
    {
        set();
        // Without the save, a tap that reloads the save first would throw the setup away.
        S.CurDataSave();
    }

    // Reads the save file back into PlayerState: what the taps saved.
    static PlayerState Saved()
    {
        // Overwrites the in-memory values with the file, so any change made to S and not saved is
        // lost here.
        S.CurDataGet();
        return S;
    }

    static GunInfo Info(GameObject page) => page.GetComponent<GunInfo>();

    [Fact]
    public void BuyingAGunFromTheBagSpendsGoldAndSavesIt()
    {
        // Gun 1 costs 200, so 300 gold leaves 100.
        Given(() => S._goldNum = 300);
        // Argument 8 opens the bag page.
        Tap("Canvas ToEveryInterface 8");
        Tap("Canvas BuyGun 1");

        Assert.Equal("", Exceptions());
        Assert.Equal(100, S._goldNum);
        Assert.False(Info(U._bagInterfaceGunObjs[1]).BuyBtn.activeSelf);
        Assert.True(Info(U._bagInterfaceGunObjs[1]).EquipmentBtn.activeSelf);
        // Restarting on the same folder shows the purchase was saved.
        Program.Start(save);
        Assert.Equal(1, S._gunIsBuy[1]);
        Assert.Equal(100, S._goldNum);
    }

    [Fact]
    public void GunsBoughtInAnEarlierSessionShowAsOwnedAfterARestart()
    {
        Given(() => { S._gunIsBuy[1] = 1; S._gunIsBuy[13] = 1; });
        // The restart alone has to show both guns as owned.
        Program.Start(save);
        foreach (int gun in new[] { 1, 13 })
        {
            Assert.False(Info(U._bagInterfaceGunObjs[gun]).BuyBtn.activeSelf);
            Assert.True(Info(U._bagInterfaceGunObjs[gun]).EquipmentBtn.activeSelf);
            // Owned guns' entries are placed under the grid of bought guns.
            Assert.Equal(U._haveBuiedGunGrid.transform, U._haveBuiedGunObjs[gun].transform.parent);
        }
        Assert.True(Info(U._bagInterfaceGunObjs[2]).BuyBtn.activeSelf);   // not bought
        Assert.NotEqual(U._haveBuiedGunGrid.transform, U._haveBuiedGunObjs[2].transform.parent);
        S._goldNum = 900;   // no shown button buys gun 1 again
        // The buy button is hidden, so the command finds nothing to call and returns false; the
        // gold stays at 900.
        Assert.False(Program.Command("Canvas BuyGun 1"));
        Assert.Equal(900, S._goldNum);
    }

    [Fact]
    public void TooLittleMoneyOpensTheTopUpPageAndOtherBuyButtonsFollowTheirRules()
    {
        // Recommended gun of level 3 (gun 1, 200 gold) with 10 gold: the gold page, nothing bought.
        Given(() => S._curLevelId = 3);
        // The level page's LevelInfo holds the recommended gun's buttons.
        var level = U._prepareStartGamePage1.GetComponent<LevelInfo>();
        Tap("Canvas PreparePage1BuyGunFun");
        Assert.True(U._goldTransferPage.activeSelf);
        Assert.Equal(0, S._gunIsBuy[1]);
        Assert.Equal(10, S._goldNum);
        Tap("Canvas ExitGoldTransferInterface");
        // Exactly the price: 200 gold goes to 0 and the gun is bought.
        S._goldNum = 200;
        Tap("Canvas PreparePage1BuyGunFun");
        Assert.Equal(0, S._goldNum);
        // The recommended gun now shows its bought button in place of buy.
        Assert.True(level._recommendGunBuiedBtn.activeSelf);
        Assert.False(level._recommendGunBuyBtn.activeSelf);

        // Gun 13 is priced in diamonds (40000): with 21 the diamond page opens and the model hides.
        Tap("Canvas UpgradeInterfaceShowGunInfomation 13");
        // Buy is offered for a gun not yet owned.
        Assert.True(Info(U._upgradeInterfaceGunInfomationObj).BuyBtn.activeSelf);
        Tap("Canvas UpgradeGunInfomationBuyGun");
        Assert.True(U._diamondTransferPage.activeSelf);
        Assert.False(U._gunModels[13].activeSelf);
        Assert.Equal(0, S._gunIsBuy[13]);
        Tap("Canvas ExitDiamondTransferInterface");
        // 40021 diamonds less the 40000 price leaves 21; the gold is not touched.
        Given(() => { S._diamondNum = 40021; S._goldNum = 500; });
        Tap("Canvas UpgradeGunInfomationBuyGun");
        Assert.Equal(21, S._diamondNum);
        Assert.Equal(500, S._goldNum);
        // The purchase is in the save file, not only in memory.
        Assert.Equal(1, Saved()._gunIsBuy[13]);
        // A gun already bought shows upgrade and advance, no buy button.
        Tap("Canvas UpgradeInterfaceShowGunInfomation 13");
        Assert.False(Info(U._upgradeInterfaceGunInfomationObj).BuyBtn.activeSelf);
        Assert.True(Info(U._upgradeInterfaceGunInfomationObj).UpgradeBtn.activeSelf);

        // Gun 10 is sold as a trial pack: its buy button opens the trial page and spends nothing.
        Tap("Canvas UpgradeInterfaceShowGunInfomation 10");
        Tap("Canvas UpgradeGunInfomationBuyGun");
        Assert.True(U._trialGunPage[0].activeSelf);
        Assert.Equal(0, S._gunIsBuy[10]);
        Assert.Equal(21, S._diamondNum);
        Assert.Equal("", Exceptions());
    }

    [Fact]
    public void EquippingGunsFillsTheSlotOfTheirTypeAndTheDetailsShowThem()
    {
        Given(() => { S._gunIsBuy[1] = 1; S._gunIsBuy[4] = 1; });
        Tap("Canvas ToEveryInterface 8");
        Tap("Canvas EquipmentGunState1 1");   // rifle: the empty slot 1
        Tap("Canvas EquipmentGunState1 4");   // pistol: replaces gun 0 in slot 0
        // After the two taps, the first slot group holds pistol 4, then rifle 1, and -1 in the
        // empty slots.
        Assert.Equal(new[] { 4, 1, -1, -1 }, Array.ConvertAll(Saved()._weaponGrovee1, g => g.gunId));
        // Gun 0, no longer equipped, shows its equip button again.
        Assert.True(Info(U._bagInterfaceGunObjs[0]).EquipmentBtn.activeSelf);
        Assert.False(Info(U._bagInterfaceGunObjs[0]).EquipedBtn.activeSelf);

        Tap("Canvas ToHomePage");
        Tap("Canvas MainGunImageToGunDetail 1");
        var detail = U._gunDetailInfomation.GetComponent<EquipedState1GunInfo>();
        Assert.Equal("35", detail.GunDamage.text);   // 32 * (1 + 0.1 * grade 1)
        Assert.Equal("1", detail.GunGrade.text);
        // Opening slot 1's details makes gun 1 the held gun.
        Assert.Equal(1, S._gunIdOfHoldByPlayer);
        Tap("Canvas GunDetailInterfaceTypeBtns 2");   // no shotgun equipped
        Assert.True(detail._noEquipmentText.activeSelf);
        Tap("Canvas GunDetailInterfaceTypeBtns 0");
        // The pistol tab shows slot 0's gun 4.
        Assert.Equal(4, detail.GunId);
        Assert.False(detail._noEquipmentText.activeSelf);

        // Tapping the shown role cycles the held gun through the slots: after slot 0 comes slot 1.
        Tap("Canvas MainGunImageToGunDetail 0");
        Tap("Canvas PlayerAction 0");
        Assert.Equal(1, S._gunIdOfHoldByPlayer);
        Assert.Equal("", Exceptions());
    }

    [Fact]
    public void ExpCardsUpgradeAGunForGold()
    {
        // Role grade 10 lifts the grade cap so gun 0 can rise.
        Given(() => { S._guideId = 4; S._gradeOfRole = 10; S._goldNum = 10000; S._expCardNum[0] = 5; S._expCardNum[1] = 2; });
        Tap("Canvas UpgradeInterfaceShowGunInfomation 0");
        Tap("Canvas ToUpgradeInterface");
        // Two cards of type 0 and one of type 1 are added; SumNumOfCard 0 then takes one type 0
        // card back, leaving one of each.
        Tap("Canvas AddNumOfCard 0");
        Tap("Canvas AddNumOfCard 0");
        Tap("Canvas AddNumOfCard 1");
        Tap("Canvas SumNumOfCard 0");   // 200 + 500 = 700 exp: grade 1 -> 2 for 700 gold
        var page = Info(U._UpgradePageObj);
        Assert.Equal("700", page._gotExp.text);
        Assert.Equal("700", page._usedGold.text);
        Assert.Equal("2", page._currentGunGrade.text);
        Tap("Canvas SelectUpgradeDone");

        Assert.Equal("", Exceptions());
        PlayerState saved = Saved();
        Assert.Equal(2, saved._gunCurrentGrade[0]);
        // 800 is the exp needed from grade 2.
        Assert.Equal(800, saved._currentExpNeedOfGunUpgrade[0]);
        // 10000 - 700 = 9300.
        Assert.Equal(9300, saved._goldNum);
        // One card of each type is used: 5 becomes 4 and 2 becomes 1.
        Assert.Equal(4, saved._expCardNum[0]);
        Assert.Equal(1, saved._expCardNum[1]);
    }

    [Fact]
    public void UpgradesStopAtTheCapsAndNeedCardsAndGold()
    {
        // The role grade caps the gun grade: at role grade 1 no card is taken.
        Given(() => { S._guideId = 4; S._expCardNum = new[] { 0, 0, 20 }; S._goldNum = 5; });
        Tap("Canvas UpgradeInterfaceShowGunInfomation 0");
        Tap("Canvas ToUpgradeInterface");
        Tap("Canvas AddNumOfCard 2");
        // At the role's cap the card count stays 0.
        Assert.Equal("0", Info(U._UpgradePageObj)._usingCardNum[2].text);
        Tap("Canvas SelectUpgradeDone");
        Assert.Equal("请先选择经验卡", InfomationShow.self._infomationText.text);

        // Rank 0 caps it at 30: from grade 29 (3500 exp needed) the one-key choice takes 4 of the 20
        // cards and stops there; with 5 gold the upgrade opens the gold page and changes nothing.
        Given(() => { S._gradeOfRole = 50; S._gunCurrentGrade[0] = 29; S._currentExpNeedOfGunUpgrade[0] = 3500; });
        Tap("Canvas ToUpgradeInterface");
        Tap("Canvas UpgradeOneGun");
        // The one-key choice picks the cards.
        Assert.Equal("4", Info(U._UpgradePageObj)._usingCardNum[2].text);
        Assert.Equal("30", Info(U._UpgradePageObj)._currentGunGrade.text);
        Assert.Equal("枪械需要进阶才能继续升级", InfomationShow.self._infomationText.text);
        Tap("Canvas SelectUpgradeDone");
        // Five gold is too little, so the gold page opens and neither the grade nor the cards
        // change.
        Assert.True(U._goldTransferPage.activeSelf);
        Assert.Equal(29, Saved()._gunCurrentGrade[0]);
        Assert.Equal(20, S._expCardNum[2]);

        // Exactly 3500 gold covers this upgrade.
        Given(() => S._goldNum = 3500);
        Tap("Canvas ExitGoldTransferInterface");
        Tap("Canvas SelectUpgradeDone");
        Assert.Equal(30, Saved()._gunCurrentGrade[0]);
        // The four chosen cards are spent: 20 becomes 16.
        Assert.Equal(16, S._expCardNum[2]);
        Assert.Equal(0, S._goldNum);
        Assert.Equal("", Exceptions());
    }

    [Fact]
    public void AdvancingAGunRaisesItsRankForDiamondsWithItsBonuses()
    {
        // 30000 + 50000 for the two ranks leaves 21.
        Given(() => S._diamondNum = 80021);
        Tap("Canvas UpgradeInterfaceShowGunInfomation 0");
        Tap("Canvas AdvanceGun");   // rank 1 for 30000: reload time -30 %
        Tap("Canvas AdvanceGun");   // rank 2 for 50000: damage +10 %
        Assert.Equal("", Exceptions());
        PlayerState saved = Saved();
        Assert.Equal(2, saved._gunCurrentRank[0]);
        Assert.Equal(21, saved._diamondNum);
        // Compared to 4 decimal places.
        Assert.Equal(-0.36f, saved._subReloadTime[0], 4);
        Assert.Equal(2, saved._isArriveRank[0]);
        Assert.Equal("24", Info(U._upgradeInterfaceGunInfomationObj).Damage.text);   // 22 * 1.1
        // Advancing sets achievement 25's state to 1.
        Assert.Equal(1, saved._achievementState[25]);
    }

    [Fact]
    public void AdvancingNeedsDiamondsAndStopsAtRankSix()
    {
        Tap("Canvas UpgradeInterfaceShowGunInfomation 0");
        // The default 21 diamonds are too few, so the diamond page opens and nothing changes.
        Tap("Canvas AdvanceGun");
        Assert.True(U._diamondTransferPage.activeSelf);
        Assert.Equal(0, S._gunCurrentRank[0]);
        Assert.Equal(21, S._diamondNum);

        Given(() => { S._gunCurrentRank[0] = 6; S._diamondNum = 999999; });
        Tap("Canvas AdvanceGun");
        // At rank 6 the tap only shows this message; the rank and the diamonds stay as they were.
        Assert.Equal("已达到最大品阶", InfomationShow.self._infomationText.text);
        Assert.Equal(6, S._gunCurrentRank[0]);
        Assert.Equal(999999, S._diamondNum);
    }

    [Fact]
    public void TrainingARoleSpendsAllTrainingCardsForGrades()
    {
        Given(() => { S._trainCardNum[0] = 3; S._trainCardNum[1] = 1; });
        Tap("Canvas ToEveryInterface 3");
        Tap("Canvas RoleInterfaceInfomationShow");   // 3 * 200 + 500 = 1100 exp: 540 + 560 -> grade 3
        var role = U._rolePage.GetComponent<RoleInfo>();
        Assert.Equal("3", role._roleArriveGrade.text);
        // The damage shown for grade 3.
        Assert.Equal("13", role._roleArriveDamage.text);
        Tap("Canvas TrainRoleDone");

        Assert.Equal("", Exceptions());
        PlayerState saved = Saved();
        Assert.Equal(3, saved._roleCurrentGrade[0]);
        // 580 is the training needed for grade 4, as in the player level steps.
        Assert.Equal(580, saved._currentTrainNeedOfRoleGrade[0]);
        // Every card type is emptied.
        Assert.Equal(new[] { 0, 0, 0 }, saved._trainCardNum);
        // The fight ability grows by 20 to 50 per grade gained, and two grades were gained.
        Assert.InRange(saved._roleCurrentFightAbi, 3000 + 2 * 20, 3000 + 2 * 50);
        Assert.Equal(1, saved._achievementState[4]);
    }

    [Fact]
    public void TrainingWithoutCardsOpensTheShopAndGradeFifteenOpensTheSkill()
    {
        Tap("Canvas ToEveryInterface 3");
        Tap("Canvas RoleInterfaceInfomationShow");
        Tap("Canvas TrainRoleDone");
        // With no cards, training opens the shop and the grade stays 1.
        Assert.True(U._shopPageObj.activeSelf);
        Assert.Equal(1, S._roleCurrentGrade[0]);

        Given(() => S._trainCardNum[2] = 20);
        Tap("Canvas BackToUpLevelInterface");
        Tap("Canvas TrainRoleDone");
        // Twenty type-2 cards take the role to grade 26, past 15, so the skill opens.
        Assert.Equal(26, Saved()._roleCurrentGrade[0]);
        Assert.Equal(1, S._isSkillOpen[0]);
    }

    [Fact]
    public void AnUnboughtRoleCanBeShownButNotEquipped()
    {
        // Before a battle: swapping to role 1 (not bought) shows its buy button and keeps role 0 equipped.
        Tap("Canvas ExchangePlayer");
        Assert.Equal(1, S._idOfShowRoleInfo);
        // One flag per role: role 0 stays marked as equipped.
        Assert.Equal(new[] { 1, 0 }, Saved()._roleEquiped);
        Assert.True(U._prepareStartGamePage2.GetComponent<LevelInfo>()._buyRoleBtn.activeSelf);

        // The role page: role 1 shows a buy button, no equip button; tapping it keeps role 0 equipped.
        Tap("frames 20");
        Tap("Canvas ToEveryInterface 3");
        Tap("Canvas ChangeRoleRightArrow");
        // The right arrow shows role 1, and the shown role is saved.
        Assert.Equal(1, Saved()._idOfShowRoleInfo);
        var role = U._rolePage.GetComponent<RoleInfo>();
        Assert.True(role._roleBuyBtn.activeSelf);
        Assert.False(role._roleEquipmentBtn.activeSelf);
        Tap("Canvas PlayerAction 1");
        // Tapping the unbought role leaves the equipped flags unchanged.
        Assert.Equal(new[] { 1, 0 }, Saved()._roleEquiped);

        // Once bought, the shown role is equipped by the equip button.
        Given(() => S._roleIsBuy[1] = 1);
        // Stepping left and back right shows role 1 again, so its buttons reflect the purchase.
        Tap("Canvas ChangeRoleLeftArrow");
        Tap("Canvas ChangeRoleRightArrow");
        Assert.True(role._roleEquipmentBtn.activeSelf);
        Tap("Canvas EquipmentRole");
        // The flags swap to mark role 1 as equipped.
        Assert.Equal(new[] { 0, 1 }, Saved()._roleEquiped);
        Assert.Equal(1, S._idOfShowRoleInfo);
        Assert.Equal("", Exceptions());
    }

    [Fact]
    public void ExperienceRaisesThePlayerLevelAtTheMenuStartUpToLevel120()
    {
        // 1500 exp at grade 1: 540 for grade 2, 560 for grade 3, 400 left (grade 4 needs 580).
        Given(() => S._currentSchduleExpOfRole = 1500);
        Program.Start(save);
        // The level-up is applied when the menu starts.
        Assert.Equal(3, Saved()._gradeOfRole);
        Assert.Equal(400, S._currentSchduleExpOfRole);
        Assert.Equal("3", U._part1Obj.GetComponent<RoleInfo>()._gradeOfRole.text);
        Assert.Equal(1, S._achievementState[3]);

        Given(() => { S._gradeOfRole = 119; S._currentSchduleExpOfRole = 5000; });
        Tap("AchievementController AchievementJudge");
        Assert.Equal(120, Saved()._gradeOfRole);
        // Only one grade is gained: grade 120 takes 2900, the rest is kept, and the grade stops at
        // 120.
        Assert.Equal(5000 - 2900, S._currentSchduleExpOfRole);
    }

    [Fact]
    public void AReachedAchievementGivesItsRewardOnce()
    {
        Given(() => S._killEnemyNum = 300);
        // The restart judges the achievements against 300 kills.
        Program.Start(save);
        var info = AchievementController.self._achievementObjs[12].GetComponent<AchievementInfo>();
        Assert.Equal(1, S._achievementState[12]);
        Assert.True(info._getRewardBtn.activeSelf);
        Assert.Equal(0, S._achievementState[18]);   // 500 kills

        Tap("AchievementController GetReward 12");   // 1 exp card and 200 gold
        Assert.Equal("", Exceptions());
        PlayerState saved = Saved();
        // State 2 means the reward has been taken.
        Assert.Equal(2, saved._achievementState[12]);
        // 10 starting gold + 200 reward.
        Assert.Equal(210, saved._goldNum);
        Assert.Equal(2, saved._expCardNum[0]);
        // The reward button hides, and the entry is placed in the achievement grid.
        Assert.False(info._getRewardBtn.activeSelf);
        Assert.Equal(AchievementController.self._achievementGrid.transform, info.transform.parent);

        Tap("Canvas TaskInterfaceAchievementBtn");
        // The two task buttons move the achievement panel between sibling places 1 and 0.
        Assert.Equal(1, U._achievementPanel.transform.GetSiblingIndex());
        Tap("Canvas TaskInterfaceUnAchievementBtn");
        Assert.Equal(0, U._achievementPanel.transform.GetSiblingIndex());
    }

    [Fact]
    public void TheMusicButtonTurnsTheMenuMusicOffAndOn()
    {
        var music = U.GetComponent<AudioSource>();
        Tap("Canvas HomePageControlAudioBtnFun");
        // The first tap saves 0 and mutes the menu music; the second saves 1 and restores full
        // volume.
        Assert.Equal(0, Saved()._controlAudioId);
        Assert.Equal(0f, music.volume);
        Assert.True(U._controlAudioBtns[0].activeSelf);
        Assert.False(U._controlAudioBtns[1].activeSelf);
        Tap("Canvas HomePageControlAudioBtnFun");
        Assert.Equal(1, Saved()._controlAudioId);
        Assert.Equal(1f, music.volume);
    }
}
