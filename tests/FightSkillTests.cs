using System;
using UnityEngine;
using Xunit;

// Jobs 29-32: combat skills and skill packs, ammo and gold in a fight, the trial gun, revive.
public class FightSkillTests : GameTest
{
    static FightUIManager Ui { get { return FightUIManager.instance; } }

    // From a save past the guide, with the role equipped, the menu starts the level; enemies of
    // the first mission have spawned.
    static void EnterFight(int level, int role)
    {
        PlayerState.self._guideId = 4;
        PlayerState.self._roleEquiped[role] = 1;
        PlayerState.self._roleEquiped[1 - role] = 0;
        Tap("Canvas ToPrepartStartGamePage1 " + level);
        Tap("Canvas StartingGame");
        Tap("frames 90");
        Assert.Equal(level + 1, Application.loadedLevel);
    }

    // "x,y" on the screen where the object is seen.
    static string At(GameObject go)
    {
        Vector3 p = GameObject.Find("Main Camera").GetComponent<Camera>().WorldToScreenPoint(go.transform.position);
        return p.x.ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + p.y.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }

    // The value as the save file holds it: PlayerState read back from it.
    static int SavedAfterReload(Func<int> value)
    {
        PlayerState.self.CurDataGet();
        return value();
    }

    // Mission1's opening dialog (at the player's second point) has run and ended: touch fire is on again.
    static void AfterTheDialog()
    {
        for (int i = 0; i < 600 && (Ui.m_dialogText.text == "" || Ui.m_dialogPanel.activeSelf); i++) Tap("frames 1");
        Assert.True(Ui.m_touchPanel.activeSelf);
    }

    // Fires the selected gun until its magazine is empty.
    static void EmptyTheMagazine()
    {
        Tap("FightCanvas Shoot 640,360");
        Tap("frames 100");
        Tap("FightCanvas StopShoot 640,360");
    }

    // The loaded rounds as the screen shows them: digit sprites named after their digit.
    static string Loaded()
    {
        string shown = "";
        foreach (UnityEngine.UI.Image digit in Ui.m_bulletPreNumImage)
            if (digit.gameObject.activeSelf) shown += digit.sprite.name[digit.sprite.name.Length - 1];
        return shown;
    }

    // The SDK's pack-list answer that turns on the fight's offers (AldeniaManager.fightbananer).
    const string FightBanner = "AldeniaManager getPacksListBack {\"param\":{\"homePagebananer\":\"1\",\"backbananer\":\"1\",\"fightbananer\":\"0\"}}";

    [Fact]
    public void ManSkillsTakeEffectAndAPackIsGrantedOnlyWhenPaid()
    {
        PlayerState.self._isSkillOpen[0] = 1;
        EnterFight(3, 0);
        GameObject[] enemies = SceneManager.instance.EnemyList.ToArray();
        Assert.Equal(2, enemies.Length);

        Tap("FightCanvas OnClickFlashBomb");
        Assert.Equal("0", Ui.m_flashBombNumText.text);
        Assert.All(enemies, e => Assert.True(e.GetComponent<EnemyHealth>().m_electricParticle.activeSelf));

        Tap("FightCanvas OnClickUnlimitedFire");
        Assert.Equal("0", Ui.m_unlimitedFireNumText.text);
        Assert.True(Ui.m_unlimitedFireImage.activeSelf);
        Assert.Equal(ShootTypeS.continuously, PlayerShoot.instance.GetCurrentGunShootType());
        Assert.True(Ui.m_gatlinBulletParent.activeSelf);
        Tap("frames 150");
        Assert.False(Ui.m_unlimitedFireImage.activeSelf);
        Assert.Equal(ShootTypeS.once, PlayerShoot.instance.GetCurrentGunShootType());

        // No use left: the pack offer opens and pauses; unpaid it grants nothing.
        Tap("FightCanvas OnClickUnlimitedFire");
        Assert.True(Ui.m_manSkillBuy.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Tap("FightCanvas OnClickBuyManSkill");
        Assert.Equal("0", Ui.m_unlimitedFireNumText.text);
        Assert.Equal(0, SavedAfterReload(() => PlayerState.self._manSkill1NUm));

        PaymentSDK.paidAnswersForTests = 1;
        Tap("FightCanvas OnClickBuyManSkill");
        Assert.Equal("3", Ui.m_unlimitedFireNumText.text);
        Assert.False(Ui.m_manSkillBuy.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(3, SavedAfterReload(() => PlayerState.self._manSkill1NUm));
        Assert.Equal(3, PlayerState.self._manSkill2Num);
        Assert.Equal("", Exceptions());
    }

    [Fact]
    public void MissilesHitEveryEnemyCureHealsAndSpentCountsAreSaved()
    {
        PlayerState.self._isSkillOpen[1] = 1;
        PlayerState.self._womanSkill1Num = 2;
        EnterFight(3, 1);
        GameObject[] enemies = SceneManager.instance.EnemyList.ToArray();
        Assert.Equal(2, enemies.Length);

        Tap("frames 30");   // the soldiers on their way at the player
        Tap("FightCanvas OnClickMissileHitEnemy");
        Tap("frames 30");
        Assert.All(enemies, e => Assert.True(e.GetComponent<EnemyHealth>().IsDead));
        Assert.Equal("2", Ui.m_missileNumText.text);   // the free use goes first

        PlayerHealth.instance.TakeDamage(100);
        Tap("FightCanvas OnClickCureHealth");
        Assert.Equal(1f, PlayerHealth.instance.GetHealthPercent());
        Assert.Equal("0", Ui.m_cureNumText.text);

        // After the cool-down an owned missile is spent; the fight's end saves the counts left.
        Tap("frames 1050");
        Tap("FightCanvas OnClickMissileHitEnemy");
        Assert.Equal("1", Ui.m_missileNumText.text);
        PlayerHealth.instance.TakeDamage(10000);
        Tap("frames 300");
        Assert.True(Ui.m_losePanel.activeSelf);
        Assert.Equal(1, SavedAfterReload(() => PlayerState.self._womanSkill1Num));
    }

    [Fact]
    public void TheFlashBombStaysLockedUntilItsUnlockIsPaid()
    {
        EnterFight(3, 0);
        Assert.True(Ui.m_flashBombLock.activeSelf);
        Tap("FightCanvas OnClickFlashBomb");
        Assert.True(Ui.m_buyFlashBombSkill.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Tap("FightCanvas UnlockFlashBombSkill");
        Assert.True(Ui.m_flashBombLock.activeSelf);
        Assert.Equal(0, SavedAfterReload(() => PlayerState.self._isSkillOpen[0]));

        PaymentSDK.paidAnswersForTests = 1;
        Tap("FightCanvas UnlockFlashBombSkill");
        Assert.False(Ui.m_flashBombLock.activeSelf);
        Assert.False(Ui.m_buyFlashBombSkill.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1, SavedAfterReload(() => PlayerState.self._isSkillOpen[0]));
        Tap("FightCanvas OnClickFlashBomb");
        Assert.Equal("0", Ui.m_flashBombNumText.text);
        Assert.Equal("", Exceptions());
    }

    [Fact]
    public void OutOfAmmoCoinsBuyAMagazineAndGoldIsBoughtOnlyWhenPaid()
    {
        PlayerState.self._gunIsBuy[1] = 1;
        PlayerState.self._weaponGrovee2[1].gunId = 1;   // a rifle: its reserve is one magazine
        EnterFight(3, 0);
        AfterTheDialog();
        EmptyTheMagazine();
        Tap("frames 60");
        EmptyTheMagazine();   // magazine and reserve empty
        Assert.Equal(0f, Ui.m_halfCircle.fillAmount);
        Assert.Equal(10, Ui.CoinAllNum);

        // Too few coins (10 for 50): with the SDK's fight banner the VIP offer opens, else the gold page.
        try
        {
            Tap(FightBanner);
            Tap("FightCanvas Shoot 640,360");
            Assert.True(Ui.m_vipPanel.activeSelf);
            Tap("FightCanvas OnClickBuyVIP");
            Assert.Equal(0, SavedAfterReload(() => PlayerState.self._isBuyVIP));
            Tap("FightCanvas OnClickCloseVIPPanel");
        }
        finally { AldeniaManager.fightbananer = false; }
        Tap("FightCanvas Shoot 640,360");
        Assert.True(Ui._buyGoldPage.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Tap("FightCanvas OnClickBuyGold");
        Assert.Equal(10, Ui.CoinAllNum);
        Assert.Equal(10, SavedAfterReload(() => PlayerState.self._goldNum));

        PaymentSDK.paidAnswersForTests = 1;
        Tap("FightCanvas OnClickBuyGold");
        Assert.False(Ui._buyGoldPage.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(4010, Ui.CoinAllNum);
        Assert.Equal(4010, SavedAfterReload(() => PlayerState.self._goldNum));

        Tap("FightCanvas Shoot 640,360");   // 50 coins buy a magazine
        Assert.Equal(3960, Ui.CoinAllNum);
        Tap("frames 60");
        Assert.Equal(1f, Ui.m_halfCircle.fillAmount);

        // A lost fight gives back the coins of its start, and keeps the gold that was paid for.
        PlayerHealth.instance.TakeDamage(10000);
        Tap("frames 300");
        Assert.True(Ui.m_losePanel.activeSelf);
        Assert.Equal(4010, SavedAfterReload(() => PlayerState.self._goldNum));
    }

    [Fact]
    public void LevelOneLendsGunTenWhichIsBoughtOnlyWhenPaid()
    {
        try
        {
            Tap(FightBanner);
            EnterFight(1, 0);
            Assert.True(PlayerShoot.instance.IsTrialGun);
            Assert.Equal(10, PlayerShoot.instance.TrialGunData.m_gunID);
            Assert.Equal("40", Loaded());
            Tap("FightCanvas Shoot 640,360");
            Tap("FightCanvas StopShoot 640,360");
            Assert.True(int.Parse(Loaded()) < 40);

            Tap("frames 120");   // the trial's 6 s are over: the offer to buy the gun
            Assert.False(PlayerShoot.instance.IsTrialGun);
            Assert.True(Ui.m_trialGunSellPanel.activeSelf);
            Assert.True(Ui.m_assaultRifleTrialPanel.activeSelf);   // gun 10 is the machine gun
            Tap("FightCanvas OnClickBuyTrialGun");
            Assert.Equal(0, SavedAfterReload(() => PlayerState.self._gunIsBuy[10]));

            PaymentSDK.paidAnswersForTests = 1;
            Tap("FightCanvas OnClickBuyTrialGun");
            Assert.False(Ui.m_trialGunSellPanel.activeSelf);
            Assert.Contains(PlayerShoot.instance.m_gunData, g => g.m_gunID == 10);
            Assert.Equal(1, SavedAfterReload(() => PlayerState.self._gunIsBuy[10]));
            Assert.Equal(2898, PlayerState.self._goldNum);

            PlayerHealth.instance.TakeDamage(10000);   // a lost fight keeps what was paid for
            Tap("frames 300");
            Assert.Equal(2898, SavedAfterReload(() => PlayerState.self._goldNum));
        }
        finally { AldeniaManager.fightbananer = false; }
    }

    [Fact]
    public void ShootingTheTrialGunPickupLendsItsGun()
    {
        try
        {
            Tap(FightBanner);
            EnterFight(3, 0);
            GameObject pickup = GameObject.Find("Scene/Mission1/TrialGun/Body");
            Tap("FightCanvas Shoot " + At(pickup));
            Tap("FightCanvas StopShoot " + At(pickup));
            Tap("frames 45");
            Assert.True(PlayerShoot.instance.IsTrialGun);
            Assert.Equal(6, PlayerShoot.instance.TrialGunData.m_gunID);
            Assert.True(Ui.m_tuMo.activeSelf);

            for (int i = 0; i < 600 && !Ui.m_trialGunSellPanel.activeSelf; i++) Tap("frames 1");   // the trial is over: the offer
            Assert.True(Ui.m_shotGunTrialPanel.activeSelf);
            int charges = PlayerLoop.log.FindAll(l => l.Contains("setChargeId")).Count;
            Tap("FightCanvas OnClickBuyTrialGun");
            Assert.Equal(0, SavedAfterReload(() => PlayerState.self._gunIsBuy[6]));
            Assert.Equal(charges, PlayerLoop.log.FindAll(l => l.Contains("setChargeId")).Count);
            Assert.Equal("", Exceptions());
        }
        finally { AldeniaManager.fightbananer = false; }
    }

    [Fact]
    public void ARevivePaidForRevivesElseTheCountdownLosesTheFight()
    {
        EnterFight(3, 0);
        GameObject[] enemies = SceneManager.instance.EnemyList.ToArray();
        PlayerHealth.instance.TakeDamage(10000);
        Assert.True(Ui.m_revivePanel.activeSelf);
        Assert.Equal(0f, Time.timeScale);

        PaymentSDK.paidAnswersForTests = 1;
        Tap("FightCanvas OnClickReviveImmediately");
        Assert.False(PlayerHealth.instance.IsDead);
        Assert.Equal(1f, PlayerHealth.instance.GetHealthPercent());
        Assert.False(Ui.m_revivePanel.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Tap("frames 30");
        Assert.All(enemies, e => Assert.True(e.GetComponent<EnemyHealth>().IsDead));

        PlayerHealth.instance.TakeDamage(10000);
        Tap("frames 90");   // 3 s of the 9 s countdown, counted in real time
        Tap("FightCanvas OnClickReviveImmediately");   // unpaid: the countdown goes on
        Assert.True(PlayerHealth.instance.IsDead);
        Assert.True(Ui.m_revivePanel.activeSelf);
        Tap("frames 200");
        Assert.False(Ui.m_revivePanel.activeSelf);
        Assert.True(Ui.m_losePanel.activeSelf);
        Assert.Equal(0, PlayerState.self._isVectory);
        Assert.Equal("", Exceptions());
    }
}
