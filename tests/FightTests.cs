/*
 * Drives the fight from the menu the way a player does, by typed commands, then steps frames with
 * Until and taps the touch panel at the enemies' screen points. Each test checks scene objects,
 * PlayerState and the record of loaded scenes. The constructor hooks the scene loader so that
 * every test instance keeps its own list of scene loads. The helpers build on one another: Fire
 * turns a world position into a pointer down and up; Shots and Kill repeat Fire until the target
 * dies; KillAllEnemies repeats kills inside Until, mission after mission. Every test relies on
 * GameTest's constructor having started the menu on a fresh save.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The fight (jobs 26, 27, 28, 33, 34, 35), entered from the menu as a player does: level page, then start.
public class FightTests : GameTest
{
    /// <summary>
    /// Holds the scene loads in order; the tests compare only the tail of this list after leaving a
    /// fight.
    /// </summary>
    readonly List<string> scenes = new List<string>();

    public FightTests()
    {
        // A load with no name is recorded by its index's text, so the menu shows up as "0".
        PlayerLoop.sceneLoader += (index, name) => scenes.Add(name ?? index.ToString());
    }

    // A save past the guide (guide steps 0-3 end with the first fights).
    static void PastTheGuide() { PlayerState.self._guideId = 4; }

    /// <summary>
    /// The level page button takes the level number, then start is tapped. The test fails unless,
    /// within 900 frames, the fight's singletons exist and the loaded scene index is level + 1
    /// (level 0 gives scene 1, level 6 gives scene 7).
    /// </summary>
    static void StartLevel(int level)
    {
        Tap("Canvas ToPrepartStartGamePage1 " + level);
        Tap("Canvas StartingGame");
        Assert.True(Until(() => SceneManager.instance && PlayerShoot.instance && Application.loadedLevel == level + 1), "fight loaded");
    }

    /// <summary>
    /// Checks done before each frame and runs one frame while it is false, up to frames frames,
    /// then checks once more. done may run many times, so predicates with side effects (Shots,
    /// Kill, fought.Add) act on every check.
    /// </summary>
    static bool Until(Func<bool> done, int frames = 900)
    {
        // A predicate that is true at once steps no frames at all.
        for (int i = 0; i < frames && !done(); i++) PlayerLoop.RunFrames(1);
        return done();
    }

    /// <summary>
    /// GameObject.Find returns only active objects, so this is null whenever the panel is switched
    /// off (touch disabled); the tests use it as a bool through Unity's implicit conversion.
    /// </summary>
    static GameObject TouchPanel => GameObject.Find("FightCanvas/m_touchPanel");

    // Level 0's opening dialog (at the player's second point) has ended and touch is on again.
    static bool DialogOver() => !FightUIManager.instance.m_dialogPanel.activeSelf && TouchPanel;

    /// <summary>
    /// Builds a new list on each read, so an index taken now may point at a different enemy after
    /// frames run. It fits only enemies that carry EnemyHealth; the boss levels use EnemyList and
    /// Kill instead.
    /// </summary>
    static List<GameObject> Alive => SceneManager.instance.EnemyList.Where(e => !e.GetComponent<EnemyHealth>().IsDead).ToList();

    // A finger down and up on the touch panel at the screen point of the target (plus an offset).
    static void Fire(GameObject target, float up = 0f)
    {
        // up lifts the aim point in world units above the target's origin; Shots with 1f aims at
        // the head.
        Vector3 p = Camera.main.WorldToScreenPoint(target.transform.position + new Vector3(0f, up, 0f));
        // The invariant culture keeps the decimal point as a dot. A locale that writes decimals
        // with a comma would otherwise break the "x,y" pair apart.
        string at = p.x.ToString(CultureInfo.InvariantCulture) + "," + p.y.ToString(CultureInfo.InvariantCulture);
        // Down and up are sent in the same frame, with no frame stepped between them.
        Tap("FightCanvas/m_touchPanel OnPointerDown " + at);
        Tap("FightCanvas/m_touchPanel OnPointerUp " + at);
    }

    // Shots at the body until it dies (false so that Until goes on).
    static bool Shots(GameObject enemy, float up = 0f)
    {
        while (!enemy.GetComponent<EnemyHealth>().IsDead) Fire(enemy, up);
        return false;
    }

    static void KillAllEnemies()
    {
        // Each check is true once CurrentMissionNum reaches 3. Otherwise, when touch is on and an
        // enemy lives, it kills the first living enemy; Shots returns false, so frames keep
        // running while the next mission's enemies arrive. When touch is off or no enemy is alive,
        // one frame simply passes.
        Assert.True(Until(() => SceneManager.instance.CurrentMissionNum >= 3 || (TouchPanel && Alive.Count > 0 && Shots(Alive[0]))), "all missions fought");
    }

    /// <summary>
    /// Reads the fill fraction of the red image in the single active health bar clone. Single
    /// throws if none or several are active, so it is read right after hitting the only enemy on
    /// screen.
    /// </summary>
    static float HealthBar => PlayerLoop.AllObjects().Where(g => g.name == "m_healthBar(Clone)" && g.activeSelf)
        .Select(g => g.transform.Find("green/red").GetComponent<Image>().fillAmount).Single();

    [Fact]
    public void EnemiesComeFromTheSpawnPointsAndAShotOnTheTouchPanelDamagesWhatItAimsAt()
    {
        StartLevel(0);   // a first start: guide 0, touch is off until the opening dialog ends
        Assert.Null(TouchPanel);
        // Level 0's first mission sends one enemy at the start.
        Assert.True(Until(() => Alive.Count == 1));
        GameObject first = Alive[0];
        // It spawns exactly at Mission1/Enemy1's p1 point.
        Assert.Equal(GameObject.Find("Scene/Mission1/Enemy1/p1").transform.position, first.transform.position);
        Assert.True(Until(() => FightUIManager.instance.m_dialogText.text == " Welcome to the squad, soldier."));   // the line after "Captain:"
        // While the dialog runs, the panel is inactive, so the command finds no target and returns
        // false.
        Assert.False(Program.Command("FightCanvas/m_touchPanel OnPointerDown 640,360"));
        Assert.True(Until(() => TouchPanel != null));
        Vector3 x1 = GameObject.Find("Scene/Mission1/Enemy1/x1").transform.position;   // 8 nearer the player than p1
        // Unity's Vector3 == compares within a small tolerance, so this waits until the enemy has
        // arrived at x1.
        Assert.True(Until(() => first.transform.position == x1), "came at the player");

        Fire(first);
        Assert.False(first.GetComponent<EnemyHealth>().IsDead);
        // One pistol shot takes part of its health but not all of it, so the fill lies strictly
        // between 1 % and 99 %.
        Assert.InRange(HealthBar, 0.01f, 0.99f);
        Shots(first);
        // One kill in, the mission counter still reads 0.
        Assert.Equal(0, SceneManager.instance.CurrentMissionNum);
        Assert.True(Until(() => Alive.Count == 1 && TouchPanel));
        Shots(Alive[0], 1f);   // at its head
        // The headshot kill shows the headshot streak mark.
        Assert.True(FightNumManager.instance.m_continuouslyHeadShot.activeSelf);
        Fire(GameObject.Find("Scene/Mission1/TrialGun/Body"));   // the trial gun pickup counts as Mission1's third kill
        Assert.True(Until(() => SceneManager.instance.CurrentMissionNum == 1));
        // Mission2 sends two enemies, and the first listed stands at its own p1.
        Assert.True(Until(() => Alive.Count == 2));
        Assert.Equal(GameObject.Find("Scene/Mission2/Enemy1/p1").transform.position, Alive[0].transform.position);
        Assert.Equal("", Exceptions());
    }

    [Fact]
    public void PickupsAreCountedAndTheHostagesHeartNamesItsAchievement()
    {
        PastTheGuide();
        PlayerState.self._gotHeartNum = 4;   // the fifth heart completes achievement 15
        StartLevel(0);
        // Waits for the opening dialog to end so the panel takes taps.
        Assert.True(Until(DialogOver));
        FightUIManager ui = FightUIManager.instance;
        // Waits without firing for an active achievement logo whose first Text shows the heart
        // achievement at count 5.
        Assert.True(Until(() => PlayerLoop.AllObjects().Any(g => g.name == "m_achievementLogo(Clone)" && g.activeSelf
            && g.GetComponent<ObjectThing>().m_object[0].GetComponent<Text>().text == "Hearts Picked Up 5")));

        int coins = ui.CoinAllNum;
        Fire(GameObject.Find("Scene/Mission1/RewardStar/Body"));
        Assert.True(Until(() => ui.CoinAllNum >= coins + 30));   // three bursts of 10-19 coins
        Fire(GameObject.Find("Scene/Mission1/Magazine/Body"));
        // Shooting the magazine removes it within the same tap, with no frame stepped.
        Assert.Null(GameObject.Find("Scene/Mission1/Magazine"));
        Fire(GameObject.Find("Scene/Mission1/WoodenBox/Body"));
        Assert.True(Until(() => GameObject.Find("Scene/Mission1/WoodenBox") == null, 120));   // broken, gone after 3 s
        // Picked before the blast: the first listed enemy left of x = 0, the one beside the tank.
        GameObject nextToTank = SceneManager.instance.EnemyList.First(e => e.transform.position.x < 0f);
        Fire(GameObject.Find("Scene/Mission1/OilTank"));
        Assert.Null(GameObject.Find("Scene/Mission1/OilTank"));
        // The tank's blast kills it without any shot at that enemy.
        Assert.True(nextToTank.GetComponent<EnemyHealth>().IsDead);
        Assert.Equal("", Exceptions());
    }

    [Fact]
    public void WinningTheLastMissionShowsTheResultsAndTheMenuAppliesTheRewards()
    {
        PastTheGuide();
        PlayerState.self._gunIsBuy[6] = 1;   // owned: Mission1's trial gun pickup stays hidden and counts as a kill
        // The starting gold and exp are kept to compare with after the win and after a restart.
        int gold = PlayerState.self._goldNum, exp = PlayerState.self._currentSchduleExpOfRole;
        int trainCards = PlayerState.self._trainCardNum[0];
        StartLevel(0);
        KillAllEnemies();
        FightUIManager ui = FightUIManager.instance;
        // The results page is up once its continue button shows.
        Assert.True(Until(() => ui.m_accountContinueButton.activeSelf));
        Assert.True(ui.m_winPanel.activeSelf && !ui.m_losePanel.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        int won = PlayerState.self._goldNum;
        // Strictly more than the start plus the level's gold, since the kills add coins too; the
        // gold is already in PlayerState before returning to the menu.
        Assert.True(won > gold + LevelDataManager.self.leveldata[0].simplelevelGold, "coins of the kills and the level's gold");
        Assert.Equal(2, PlayerState.self._everyLevelStars[0]);   // a win and 40 % health; too few headshots for the third

        // Argument 2 of this results button goes back to the menu.
        Tap("FightCanvas OnClickGunStrenthOrRoleStrenthOrBackHomePage 2");
        Assert.True(Until(() => Application.loadedLevel == 0 && UIManager.self));
        // The return loads LoadingScene and then scene 0.
        Assert.Equal(new[] { "LoadingScene", "0" }, scenes.Skip(scenes.Count - 2));
        // The next level's pass flag is set.
        Assert.Equal(1, PlayerState.self._levelIsPass[1]);
        Assert.Equal(1, PlayerState.self._everyDifficultyValueOfLevelIsPass[0]);
        Assert.Equal(trainCards + 1, PlayerState.self._trainCardNum[0]);   // the level's two-star reward
        // The victory flag is back at -1 once the menu has applied the result.
        Assert.Equal(-1, PlayerState.self._isVectory);
        // Restarting on the same save folder reloads from disk, so the checks below prove the
        // results were saved.
        Program.Start(save);
        Assert.Equal(1, PlayerState.self._levelIsPass[1]);
        Assert.Equal(won, PlayerState.self._goldNum);
        // The save holds the starting exp plus exactly the level's exp.
        Assert.Equal(exp + LevelDataManager.self.leveldata[0].simplelevelExp, PlayerState.self._currentSchduleExpOfRole);
        Assert.Equal(2, PlayerState.self._everyLevelStars[0]);
    }

    [Fact]
    public void PauseStopsTheFightAndRetryGoesThroughLoadingBackToTheMenu()
    {
        PastTheGuide();
        StartLevel(0);
        // Mission enemies are on the field before pausing.
        Assert.True(Until(() => Alive.Count == 2));
        Tap("FightCanvas OnClickPause");
        Assert.True(FightUIManager.instance.m_pausePanel.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Vector3 before = Alive[0].transform.position;
        // Sixty frames at time scale 0 leave the enemy exactly where it was.
        Tap("frames 60");
        Assert.Equal(before, Alive[0].transform.position);
        Tap("FightCanvas OnClickContinue");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(FightUIManager.instance.m_pausePanel.activeSelf);

        int gold = PlayerState.self._goldNum;
        Tap("FightCanvas OnClickPause");
        // Quitting from the pause panel.
        Tap("FightCanvas FirstScene");
        Assert.True(Until(() => Application.loadedLevel == 0 && UIManager.self));
        // The fight scene "1", then LoadingScene, then the menu "0".
        Assert.Equal(new[] { "1", "LoadingScene", "0" }, scenes.Skip(scenes.Count - 3));
        Assert.Equal(1f, Time.timeScale);
        Assert.True(UIManager.self._homepage.activeSelf);
        // Quitting keeps the gold unchanged and leaves the next level locked.
        Assert.Equal(gold, PlayerState.self._goldNum);
        Assert.Equal(0, PlayerState.self._levelIsPass[1]);
    }

    [Fact]
    public void AfterALossTheRoleStrengthenButtonOpensTheRolePage()
    {
        PastTheGuide();
        int gold = PlayerState.self._goldNum;
        StartLevel(0);
        Assert.True(Until(() => Alive.Count == 2 && DialogOver()));
        // One kill before the fatal hit.
        Shots(Alive[0]);
        PlayerHealth.instance.TakeDamage(1000f);   // enemy fire would take a while: the fatal hit lands here
        Assert.Equal(0f, Time.timeScale);   // the revive offer
        Assert.True(Until(() => PlayerState.self._isVectory == 0, 400));   // its 9 s countdown ran out
        Assert.True(FightUIManager.instance.m_losePanel.activeSelf && !FightUIManager.instance.m_winPanel.activeSelf);
        Assert.Equal(gold, PlayerState.self._goldNum);   // a loss keeps no coins

        // Argument 1 of the same results button opens role strengthening in the menu.
        Tap("FightCanvas OnClickGunStrenthOrRoleStrenthOrBackHomePage 1");
        Assert.True(Until(() => Application.loadedLevel == 0 && UIManager.self));
        Assert.Equal("LoadingScene", scenes[scenes.Count - 2]);
        Assert.True(UIManager.self._rolePage.activeSelf);
        // The page choice is reset to -1 once the menu has used it.
        Assert.Equal(-1, PlayerState.self._toBagOrROlePage);
        Assert.Equal(1f, Time.timeScale);
    }

    // A save whose role is trained far up: a pistol shot does about 1000.
    static void StrongRole() { PlayerState.self._roleCurrentGrade[0] = 1000; }

    // Shots at an enemy of any kind until it is no longer on the fight's list or its health says dead.
    static bool Kill(GameObject enemy)
    {
        // Takes the first Behaviour whose type name ends in "Health" and reads its IsDead by
        // reflection, so one helper fits EnemyHealth and the boss's own health type alike. First
        // throws if there is none. The loop also ends when the enemy leaves EnemyList.
        Behaviour health = enemy.GetComponents<Behaviour>().First(c => c.GetType().Name.EndsWith("Health"));
        while (SceneManager.instance.EnemyList.Contains(enemy) && !(bool)health.GetType().GetProperty("IsDead").GetValue(health)) Fire(enemy);
        return false;
    }

    [Fact]
    public void EnemyFireLowersThePlayersHealth()
    {
        PastTheGuide();
        StartLevel(0);
        // Waits, without any taps, until enemy fire brings the player below full health.
        Assert.True(Until(() => PlayerHealth.instance.GetHealthPercent() < 1f));
        Assert.DoesNotContain("被手雷击中", PlayerLoop.log);   // shot, not hit by a grenade
    }

    [Fact]
    public void ABossLevelIsWonByKillingItsTarget()
    {
        PastTheGuide();
        StrongRole();
        StartLevel(6);
        // On level 6, EnemyList holds the boss first and a soldier second.
        Assert.True(Until(() => SceneManager.instance.EnemyList.Count == 2 && DialogOver()));
        GameObject boss = SceneManager.instance.EnemyList[0], soldier = SceneManager.instance.EnemyList[1];
        // The boss carries its tag, and the boss timer text is shown.
        Assert.True(boss.CompareTag("EnemyBossIron") && FightUIManager.instance.m_bossTimeText.gameObject.activeSelf);
        float health = PlayerHealth.instance.GetHealthPercent();
        boss.GetComponent<BossIronShoot>().m_hitPlyerRate = 0f;   // a boss gun set never to hit
        boss.GetComponent<BossIronShoot>().Shoot();
        // A Shoot call at hit rate 0 leaves the player's health unchanged.
        Assert.Equal(health, PlayerHealth.instance.GetHealthPercent());
        boss.GetComponent<BossIronShoot>().LaunchMissile();
        Assert.NotEmpty(GameObject.FindGameObjectsWithTag("EnemyMissile"));   // from the boss's pool
        Kill(boss);
        // Killing the boss alone wins the level.
        Assert.True(Until(() => PlayerState.self._isVectory == 1));
        // The soldier is still alive at the win.
        Assert.False(soldier.GetComponent<EnemyHealth>().IsDead);
        Assert.Equal("", Exceptions());
    }

    [Fact]
    public void KillingAnotherEnemyOnABossLevelMovesOnToAStageWithItsOwnTime()
    {
        PastTheGuide();
        StrongRole();
        StartLevel(6);
        Assert.True(Until(() => SceneManager.instance.EnemyList.Count == 2 && DialogOver()));
        Kill(SceneManager.instance.EnemyList[1]);   // the soldier, not the target
        // That kill moves the fight on to mission 1.
        Assert.True(Until(() => SceneManager.instance.CurrentMissionNum == 1));
        Tap("frames 890");   // the stage's 30 s start again on the way there
        // After 890 frames the stage is still running.
        Assert.Equal(1, SceneManager.instance.CurrentMissionNum);
        // Within 300 more frames it ends and mission 2 begins.
        Assert.True(Until(() => SceneManager.instance.CurrentMissionNum == 2, 300));
    }

    [Fact]
    public void TheReloadSignShowsWhileTheGunInFrontReloads()
    {
        PastTheGuide();
        PlayerState.self._gunIsBuy[1] = 1;            // the rifle in the slot after the pistol
        PlayerState.self._weaponGrovee2[1].gunId = 1;
        StartLevel(0);
        Assert.True(Until(() => Alive.Count == 2 && DialogOver()));
        // Tapping SelectGun 1 swaps the guns, bringing the pistol (gun 0) to the front.
        Tap("FightCanvas SelectGun 1");
        Assert.Equal(0, FightUIManager.instance.GunOrder[0]);
        // Taps up to 30 times at a fixed screen point without stepping frames, and stops as soon
        // as the front slot starts changing its magazine.
        for (int shots = 0; shots < 30 && !PlayerShoot.instance.m_isInChangeMagazine[0]; shots++)
        {
            Tap("FightCanvas/m_touchPanel OnPointerDown 640,700");
            Tap("FightCanvas/m_touchPanel OnPointerUp 640,700");
        }
        // Only the front slot is reloading, not the rifle behind it.
        Assert.True(PlayerShoot.instance.m_isInChangeMagazine[0] && !PlayerShoot.instance.m_isInChangeMagazine[1]);
        Assert.True(FightUIManager.instance.m_inChangeMagazineImage.activeSelf);
    }

    [Fact]
    public void AnEndlessLevelEndsAfterItsWaves()
    {
        PastTheGuide();
        StrongRole();
        StartLevel(7);
        // Each enemy fought is counted once.
        var fought = new HashSet<GameObject>();
        // Each check records the first listed enemy and kills it. Add returns false for an enemy
        // already seen, which ends that check. Kill returns false, so Until keeps running frames
        // until the victory flag is 1.
        Assert.True(Until(() => PlayerState.self._isVectory == 1 || (TouchPanel && SceneManager.instance.EnemyList.Count > 0
            && fought.Add(SceneManager.instance.EnemyList[0]) && Kill(SceneManager.instance.EnemyList[0]))));
        Assert.Equal(2 * 5, fought.Count);   // 2 a wave, 5 waves
        // The waves never advance the mission counter.
        Assert.Equal(0, SceneManager.instance.CurrentMissionNum);
        Assert.Equal("", Exceptions());
    }

    [Fact]
    public void TheStageActorsWalkAPathThenASpline()
    {
        StartLevel(0);
        // True when any Actor clone stands within 0.01 of the named scene point.
        Func<string, bool> reached = point => PlayerLoop.AllObjects().Any(g => g.name == "Actor(Clone)"
            && Vector3.Distance(g.transform.position, GameObject.Find("Scene/" + point).transform.position) < 0.01f);
        // The actor reaches Action1's p1, then p2, then Action2's spline point p3, in that order.
        Assert.True(Until(() => reached("Action1/p1")));
        Assert.True(Until(() => reached("Action1/p2")));
        Assert.True(Until(() => reached("Action2/SplinePoint/p3")));
        Assert.Equal("", Exceptions());
    }

    [Fact]
    public void AutoFireTakesTheHighestPriorityGunAndShootsTheEnemiesInView()
    {
        PastTheGuide();
        PlayerState.self._gunIsBuy[1] = 1;            // a save with the rifle (priority 2) beside the pistol (1)
        PlayerState.self._weaponGrovee2[1].gunId = 1;
        StartLevel(0);
        Assert.True(Until(() => Alive.Count == 2 && DialogOver()));
        FightUIManager ui = FightUIManager.instance;
        Assert.Equal(1, ui.GunOrder[0]);   // a fight past the guide starts on the rifle

        Tap("FightCanvas SetAutoFire");
        // Auto fire is on, and the front gun stays the rifle.
        Assert.True(PlayerShoot.instance.IsAutoShoot);
        Assert.Equal(1, ui.GunOrder[0]);
        Assert.True(Until(() => Alive.Count == 1), "one shot down with no touch");
        Tap("FightCanvas SetAutoFire");
        // Tapping SetAutoFire a second time turns auto fire off.
        Assert.False(PlayerShoot.instance.IsAutoShoot);
        Tap("frames 30");
        Assert.False(PlayerShoot.instance.m_isPressShoot);   // off: it holds no fire
        Tap("FightCanvas/m_touchPanel OnPointerDown 640,360");
        // With auto fire off, touch fire works again.
        Assert.True(PlayerShoot.instance.m_isPressShoot);
        Tap("FightCanvas/m_touchPanel OnPointerUp 640,360");

        Tap("FightCanvas SetAutoFire");
        Assert.True(Until(() => Alive.Count == 0), "the other shot down");
        Tap("frames 5");
        Assert.False(PlayerShoot.instance.m_isPressShoot);   // none left in view: it stops
        Tap("FightCanvas/m_touchPanel OnPointerDown 640,360");
        Assert.False(PlayerShoot.instance.m_isPressShoot);   // touch fire stays off meanwhile
        // Auto fire is turned off before SelectGun 1 brings the pistol to the front.
        Tap("FightCanvas SetAutoFire");
        Tap("FightCanvas SelectGun 1");
        Assert.Equal(0, ui.GunOrder[0]);
        Assert.Equal("", Exceptions());
    }
}
