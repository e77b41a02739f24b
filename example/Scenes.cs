// The game's scenes as the Unity player loads them, built from the game's own components. Engine
// scenes are not written: blank placeholders stand for the art, sounds, prefabs and inspector
// references that a scene would hold (Fill), and the fight is one placeholder stage.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using Object = UnityEngine.Object;

public static class Scenes
{
    public const int LevelCount = 48;   // build index of level n is n + 1
    const int Missions = 3;             // missions of the placeholder stage
    const int DefaultLength = 16;       // arrays not in the table: enough for gun ids (16) and digits (10)

    // Inspector arrays: "Class.field" -> the length that the code indexes them with.
    static readonly Dictionary<string, int> Lengths = new Dictionary<string, int>
    {
        // menu: 48 levels in 10 chapters, 16 guns in 4 types, 2 roles, 57 achievements
        ["UIManager._chooseLevelObjs"] = 48, ["UIManager._levelTypes"] = 48, ["UIManager._levelsName"] = 48,
        ["UIManager._chooseLevelChapterObjs"] = 10, ["UIManager._chapeterLocakImages"] = 10,
        ["UIManager._levelDifficultyBtns"] = 20, ["UIManager._interfaceObjs"] = 12,
        ["UIManager._bagInterfaceGunObjs"] = 16, ["UIManager._haveBuiedGunObjs"] = 16, ["UIManager._gunImages"] = 16,
        ["UIManager._gunsName"] = 16, ["UIManager._gunModels"] = 16, ["UIManager._holdGunId"] = 16,
        ["UIManager._holdGunId2"] = 16, ["UIManager._newGunCanBuyMark"] = 16,
        ["UIManager._mainInterfaceEquipedGunInfomation"] = 4, ["UIManager._gunDetailTypeBtns"] = 4,
        ["UIManager._bagGunTypeBtnsObjs"] = 4, ["UIManager._weaponGrovee2Images"] = 3, ["UIManager._giftsBtn"] = 6,
        ["UIManager._manPlayer"] = 2, ["UIManager._roleHeadImages"] = 2, ["UIManager._roleLights"] = 2,
        ["UIManager._roleEquipedIds"] = 2, ["UIManager._controlAudioBtns"] = 2, ["UIManager._starImages"] = 2,
        ["UIManager._gunDetailTypeBtnMarkImage"] = 2, ["UIManager._loadingBackImages"] = 2, ["UIManager._trialGunPage"] = 2,
        ["UIManager._jiguangEffectPosition"] = 2, ["UIManager._fatherOfJiguangEffect"] = 2,
        ["UIManager._homePageButtonObjs"] = 4, ["UIManager._homePageLogoObjs"] = 5, ["UIManager._effectOfSuccess"] = 3,
        ["UIManager._gotThingsPageObjs"] = 12, ["UIManager._guideCanvasImages"] = 8, ["UIManager._guideFingers"] = 20,
        ["UIManager._rotatePlayerBtnObjs"] = 5, ["UIManager._newMarks"] = 4, ["UIManager._roleGiftGunModels"] = 4,
        ["AchievementController._achievementObjs"] = 57, ["AchievementController._rewardImage"] = 8,
        ["AchievementInfo._rewardImages"] = 8, ["AchievementInfo._rewardnum"] = 8, ["AchievementInfo._rewardBackground"] = 8,
        ["AudioControl._uiAudios"] = 19,
        ["LevelInfo._lightStarObjs"] = 3, ["LevelInfo._rewardThingsImage"] = 3, ["LevelInfo._rewardThingsNum"] = 3,
        ["LevelInfo._levelDifficultyValueImages"] = 2, ["LevelInfo._weapongrovee2LockImages"] = 3, ["LevelInfo._bullets"] = 5,
        ["RoleInfo._trainCardNumText"] = 3, ["RoleInfo._trainCard"] = 3, ["RoleInfo._skills"] = 2, ["RoleInfo._lockImages"] = 2,
        ["EquipedState1GunInfo._gunTypeImages"] = 4, ["EquipedState1GunInfo._roleInfoObjs"] = 2,
        ["GetThingInfo._goldOrDiamondNum"] = 5, ["GetThingInfo._expOrTrainCardNum"] = 5,
        ["GetThingInfo._vipThingsText"] = 4, ["GetThingInfo._vipThingsImage"] = 4,
        ["GetThingInfo._gunGiftThingsText"] = 3, ["GetThingInfo._gunGiftThingsImage"] = 3,
        ["GetThingInfo._roleGiftThingsText"] = 3, ["GetThingInfo._roleGiftThingsImage"] = 3,
        ["GetThingInfo._oneElementGiftThingsText"] = 3, ["GetThingInfo._oneElementGiftThingsImage"] = 3,
        ["GetThingInfo._advaceProperties"] = 6, ["GetThingInfo._playerSkill2"] = 2,
        ["GetThingInfo._achievementRewards"] = 8, ["GetThingInfo._achievementRewardNum"] = 8,
        ["GunInfo._rankIntroduction"] = 6, ["GunInfo._usingCardNum"] = 3, ["GunInfo._currentExpCardNumber"] = 3,
        ["LoadingScript._apostrophes"] = 3, ["LoadingBackScript._apostrophes"] = 3, ["LoadingBackScript._backImages"] = 2,
        // fight: enemy prefabs by EnemyType, 3 gun slots, digit sprites 0-9
        ["SceneManager.m_enemy"] = 9, ["SceneManager.m_hostage"] = 1,
        ["SceneManager.m_audioBetweenTwoMission"] = 1, ["SceneManager.m_missionStartAudio"] = 1,
        ["FightUIManager.m_gunButton"] = 3, ["FightUIManager.m_gun"] = 3, ["FightUIManager.m_gunBulletNum"] = 3,
        ["FightUIManager.m_gunBulletNumSprite"] = 10, ["FightUIManager.m_rewardThings"] = 3,
        ["FightUIManager.m_rewardThingsNumText"] = 3, ["FightUIManager.m_rewardThingsSprite"] = 8,
        ["FightUIManager.m_roleHeadImages"] = 2, ["FightUIManager.m_BGM"] = 2, ["FightUIManager.m_strayBulletAudio"] = 2,
        ["FightUIManager.m_coinNumImage"] = 5, ["FightUIManager.m_diamondPreImage"] = 5, ["FightUIManager.m_diamondAfterImage"] = 5,
        ["FightUIManager.m_bulletPreNumImage"] = 3, ["FightUIManager.m_bulletAfterNumImage"] = 3,
        ["FightNumManager.m_normalNumSprite"] = 10, ["FightNumManager.m_criticalHitNumSprite"] = 10,
        ["FightNumManager.m_continuouslyHeadShotNumSprite"] = 10, ["FightHeadShotNum.m_continuouslyHeadShotSprite"] = 10,
        ["PlayerShoot.m_shotSound"] = 6, ["PlayerShoot.m_gunData"] = 0,   // m_gunData: PlayerShoot.Awake sets it
        ["EnemyHealth.m_deadAudio"] = 2, ["DoubleGunHealth.m_deadAudio"] = 2, ["EnemyShoot.m_shellPos"] = 1,
        ["DoubleGunShoot.m_shellPos"] = 2, ["DoubleGunShoot.m_gunFire"] = 2, ["BossIronShoot.m_gunFire"] = 2,
        ["BossIronMove.m_shotGunFire"] = 2,
    };

    // Inspector numbers that a scene sets and the code needs above 0: "Class.field" -> value.
    static readonly Dictionary<string, object> Numbers = new Dictionary<string, object>
    {
        ["PlayerMove.m_moveSpeed"] = 5f, ["EnemyMove.m_moveSpeed"] = 3f, ["EnemyHealth.m_timeHealthHide"] = 2f,
        ["FightNumManager.m_normalNumNum"] = 10f, ["FightNumManager.m_criticalHitNumNum"] = 10f,
        ["FightUIManager.m_coinNum"] = 10f, ["FightUIManager.m_addCoinNum"] = 10f,
        ["PlayerShoot.m_timeReachMaxRecoil"] = 1f, ["EnemyMove.m_timeToFireInTheHole"] = 10f,
        ["EnemyShoot.m_timeBetweenTwoBullets"] = 0.5f, ["RewardStar.m_coinNum"] = 3f,
        ["Bomb.m_speed"] = 10f, ["Bomb.m_damage"] = 10f, ["Bomb.m_radius"] = 3f,
        ["LovingHeartMove.m_scaleTime"] = 0.5f, ["LovingHeartMove.m_alpahTime"] = 0.5f,
        ["FightNum.m_waitTime"] = 0.2f, ["FightNum.m_moveSpeed"] = 1f, ["FightNum.m_fadeSpeed"] = 1f,
        ["FightNum.m_moveTime"] = 1f, ["FightNum.m_hideTime"] = 1f, ["FightHeadShotNum.m_timeToScale"] = 0.3f,
        ["FightUIManager.m_headShotAllAddSpeed"] = 10f, ["FightUIManager.m_continuouslyHeadShotNumAllAddSpeed"] = 10f,
        ["FightUIManager.m_leftHealthNumAddSpeed"] = 100f, ["FightUIManager.m_missionTimeAddSpeed"] = 30f,
        ["Missile.m_missileSpeed"] = 6f, ["Missile.m_radius"] = 3f,   // speed: steps short enough to come within 0.5 of the target
        ["GunDataS.m_shootType"] = ShootTypeS.continuously, ["GunDataS.m_timeBetweenTwoBullets"] = 0.1f,   // the unlimited-fire gun
        // the other enemy kinds
        ["BareHeadedMove.m_distanceBetweenPlayer"] = 3f, ["BareHeadedHealth.m_timeHealthHide"] = 2f,
        ["DoubleGunMove.m_moveSpeed"] = 3f, ["DoubleGunHealth.m_timeHealthHide"] = 2f, ["DoubleGunShoot.m_timeBetweenTwoBullets"] = 0.5f,
        ["EnemyShellMove.m_moveSpeed"] = 3f, ["BossEmitterMove.m_moveSpeed"] = 3f, ["BossEmitterHealth.m_startHealth"] = 3000f,
        ["BossEmitterMove.m_gunPos"] = new[] { new Vector3(-2f, 2f, 0f), new Vector3(2f, 2f, 0f) },
        ["EmitterGun.m_damp"] = 5f, ["EmitterBall.m_damp"] = 5f, ["BulletHide.m_time"] = 5f,
    };

    // Animation clip events: (class of a component on the animated object, state value) -> the method
    // that the state's clip calls and its time into the clip (the stand-in Animator sends them).
    static readonly Dictionary<(Type, int), (string, float)> ClipEvents = new Dictionary<(Type, int), (string, float)>
    {
        [(typeof(EnemyMove), 2)] = ("Shoot", 0.5f), [(typeof(EnemyMove), 20)] = ("Shoot", 0.5f),   // lvBing, Swat, HongTouJin
        [(typeof(EnemyMove), 11)] = ("StartRagdoll", 1f), [(typeof(EnemyMove), 12)] = ("StartRagdoll", 1f), [(typeof(EnemyMove), 13)] = ("StartRagdoll", 1f),
        [(typeof(BareHeadedMove), 3)] = ("WaveSword", 0.5f), [(typeof(EnemyShellMove), 1)] = ("ShowGunFire", 0.3f),
        [(typeof(BossIronMove), 1)] = ("Shoot", 1f), [(typeof(BossIronMove), 2)] = ("LaunchMissile", 0.3f),
        [(typeof(RobotMove), 0)] = ("Shoot", 1f),           // the robot's stand: its gun (BossIronShoot on its prefab)
        [(typeof(EmitterGun), 9)] = ("ShowGunFire", 0.5f),  // the emitter's guns (EnemyShellShoot on their prefab)
    };

    // Prefab fields (GameObjects the code Instantiates whose copies must carry components or a tag from
    // the start): "Class.field" -> the prefab of element i. Other GameObject fields are blank scene objects.
    static readonly Dictionary<string, Func<int, GameObject>> Prefabs = new Dictionary<string, Func<int, GameObject>>
    {
        ["SceneManager.m_enemy"] = i => Head(Prefab("Enemy" + (EnemyType)i, Enemies[i].tag, Enemies[i].parts)),
        ["SceneManager.m_hostage"] = i => Prefab("Hostage", "Hostage", typeof(Animator), typeof(Collider), typeof(HostageMove), typeof(HostageHealth)),
        ["EnemyMove.m_bombPrefab"] = i => Prefab("Bomb", "EnemyBomb", typeof(Collider), typeof(Bomb)),
        ["BossIronShoot.m_missile"] = i => EnemySide(Hit(Prefab("EnemyMissile", "EnemyMissile", typeof(Missile)))),  // shot through its child
        ["BossEmitterMove.m_gun"] = i => Prefab("EmitterGun", "Untagged", typeof(Animator), typeof(EmitterGun), typeof(EnemyShellShoot)),
        ["BossEmitterMove.m_energyBall"] = i => Prefab("EnergyBall", "Untagged", typeof(EmitterBall), typeof(BulletHide)),   // hidden after its time
        ["PlayerShoot.m_missile"] = i => Prefab("Missile", "Untagged", typeof(Missile)),
    };

    // Enemy prefabs by EnemyType: the tag the code checks and the components it gets from a copy
    // (each also with an Animator and a Collider, so that a shot can hit it).
    static readonly (string tag, Type[] parts)[] Enemies =
    {
        Enemy("Enemy", typeof(EnemyMove), typeof(EnemyHealth), typeof(EnemyShoot)),                       // lvBing_0
        Enemy("EnemyBareHead", typeof(BareHeadedMove), typeof(BareHeadedHealth)),                         // guangTou_1
        Enemy("EnemyBossEmitter", typeof(BossEmitterMove), typeof(BossEmitterHealth)),                    // BossEmitter_2
        Enemy("EnemyDoubleGun", typeof(DoubleGunMove), typeof(DoubleGunHealth), typeof(DoubleGunShoot)),  // DoubleGun_3
        Enemy("Enemy", typeof(EnemyMove), typeof(EnemyHealth), typeof(EnemyShoot)),                       // Swat_4
        Enemy("EnemyRoit", typeof(EnemyShellMove), typeof(EnemyShellHealth), typeof(EnemyShellShoot)),    // RoitPolice_5
        Enemy("Enemy", typeof(EnemyMove), typeof(EnemyHealth), typeof(EnemyShoot)),                       // HongTouJin_6
        Enemy("EnemyRobot", typeof(RobotMove), typeof(RobotHealth), typeof(BossIronShoot)),               // Robot_7
        Enemy("EnemyBossIron", typeof(BossIronMove), typeof(BossIronHealth), typeof(BossIronShoot)),      // BossIron_8
    };

    // The stage's enemies by level, at Mission1/Enemy1, Enemy2, Mission2/Enemy1, ... (soldiers past the
    // list and on the other levels). On the boss levels each mission's Enemy1 is the target.
    static readonly Dictionary<int, EnemyType[]> LevelEnemies = new Dictionary<int, EnemyType[]>
    {
        [4] = new[] { EnemyType.Swat_4, EnemyType.HongTouJin_6, EnemyType.guangTou_1, EnemyType.RoitPolice_5, EnemyType.DoubleGun_3, EnemyType.BossEmitter_2 },
        [5] = new[] { EnemyType.Robot_7 },
        [6] = new[] { EnemyType.BossIron_8 },
    };
    static readonly HashSet<int> BossLevels = new HashSet<int> { 5, 6 };
    const int EndlessLevel = 7;   // waves at Mission1 of the kinds SceneManager draws

    static (string, Type[]) Enemy(string tag, params Type[] scripts)
    {
        var parts = new List<Type> { typeof(Animator), typeof(Collider) };
        parts.AddRange(scripts);
        return (tag, parts.ToArray());
    }

    static readonly Dictionary<string, GameObject> prefabCache = new Dictionary<string, GameObject>();
    // Buttons (or the panels that hold them) that the code shows and hides, by the tap they send ("BuyGun 1":
    // bag tile 1's Buy); a tap that takes the touch point, or no argument, by its method name alone.
    public static readonly Dictionary<string, GameObject> Buttons = new Dictionary<string, GameObject>();

    // PlayerLoop.sceneLoader: build index 0 = menu, "LoadingScene", index n + 1 = fight of level n.
    public static void Build(int index, string name)
    {
        if (name == "LoadingScene") Loading();
        else if (name == null && index == 0) Menu();
        else if (name == null && index >= 1 && index <= LevelCount) Fight();   // every level: the same stage
        else Debug.LogError("Scene '" + (name ?? index.ToString()) + "' couldn't be loaded");
    }

    static void Menu()
    {
        Make("Main Camera", "MainCamera", typeof(Camera), typeof(AudioSource));
        Make("EventSystem", null, typeof(EventSystem));
        // These keep themselves across loads (DontDestroyOnLoad): made once, AldeniaManager before PlayerState.
        if (!AldeniaManager.self) Make("AldeniaManager", null, typeof(AldeniaManager));
        if (!Logment.self) Make("Logment", null, typeof(Logment));
        if (!PlayerState.self) Make("PlayerState", null, typeof(PlayerState));
        // Started before UIManager, whose Start reads them.
        Make("GunDataManager", null, typeof(GunDataManager));
        Make("RoleDataManager", null, typeof(RoleDataManager));
        Make("LevelDataManager", null, typeof(LevelDataManager));
        Make("AudioControl", null, typeof(AudioControl));
        Make("InfomationShow", null, typeof(InfomationShow));
        var achievements = Make("AchievementController", null, typeof(AchievementController)).GetComponent<AchievementController>();
        Make("TimeAboutScript", null, typeof(TimeAboutScript));
        Make("SlideChapter", null, typeof(SlideChapter));
        Make("RotatePlayer", null, typeof(RotatePlayer));
        Make("LoadingScript", null, typeof(LoadingScript));
        GameObject canvas = Make("Canvas", null, typeof(Canvas), typeof(AudioSource), typeof(UIManager));
        UIManager ui = canvas.GetComponent<UIManager>();
        ui._canvasObj = canvas;
        // The pages by number (ToEveryInterface(id)): the code fixes 1, 3, 4, 7, 8, 9 and 11; the others are the host's.
        ui._interfaceObjs[0] = ui._gunShowPageObj;
        ui._interfaceObjs[1] = ui._fightChooseLevelObj;
        ui._interfaceObjs[2] = ui._taskObj;
        ui._interfaceObjs[3] = ui._rolePage;
        ui._interfaceObjs[4] = ui._shopPageObj;
        ui._interfaceObjs[5] = ui._gunDetailPageObj;
        ui._interfaceObjs[6] = ui._gunInfomationUpgradePageObj;
        ui._interfaceObjs[7] = ui._diamondPage;
        ui._interfaceObjs[8] = ui._BagPag;
        ui._interfaceObjs[9] = ui._prepareStartGamePage1;
        ui._interfaceObjs[10] = ui._UpgradePageObj;
        ui._interfaceObjs[11] = ui._prepareStartGamePage2;
        // The four offers (VIP, gun, role, one-element gift) are the pages that their Exit handlers close.
        ui._fourGifts[0] = TimeAboutScript.self._vipPage; ui._fourGifts[1] = ui._gunGiftPage; ui._fourGifts[2] = ui._roleGiftPage; ui._fourGifts[3] = ui._oneElementGiftPage;
        TimeAboutScript.self._vipPage.transform.SetParent(canvas.transform, false);
        // Pages that the scene holds hidden until the code opens them; the home page shows.
        var hidden = new List<GameObject>(ui._interfaceObjs);
        hidden.AddRange(ui._fourGifts);
        hidden.AddRange(ui._trialGunPage);
        hidden.AddRange(ui._gotThingsPageObjs);
        hidden.AddRange(new[] { ui._diamondTransferPage, ui._goldTransferPage, ui._lockPage, ui._helpPage, ui._aboutPage, ui._duiHuanPage });
        foreach (GameObject page in hidden) page.SetActive(false);
        // Each bag gun tile as the scene holds it: Buy shown, the equip buttons hidden, outside the owned grid.
        foreach (GameObject tile in ui._bagInterfaceGunObjs)
        {
            Buttons["BuyGun " + Array.IndexOf(ui._bagInterfaceGunObjs, tile)] = tile.GetComponent<GunInfo>().BuyBtn;
            tile.GetComponent<GunInfo>().EquipmentBtn.SetActive(false);
            tile.GetComponent<GunInfo>().EquipedBtn.SetActive(false);
        }
        Buttons["EquipmentRole"] = ui._rolePage.GetComponent<RoleInfo>()._roleEquipmentBtn;
        Buttons["EquipmentRole"].SetActive(false);
        // Each achievement's reward button, hidden until the code shows it (reached).
        for (int i = 0; i < achievements._achievementObjs.Length; i++)
        {
            Buttons["GetReward " + i] = achievements._achievementObjs[i].GetComponent<AchievementInfo>()._getRewardBtn;
            Buttons["GetReward " + i].SetActive(false);
        }
        // Payment.Awake saves PlayerState's data, so it comes after PlayerState has started; the SDK calls
        // back to the object named "JavaInterface".
        if (!Payment.self) AfterStarts(() => Make("JavaInterface", null, typeof(Payment)));
    }

    static void Loading()
    {
        Make("Main Camera", "MainCamera", typeof(Camera), typeof(AudioSource));
        Make("Canvas", null, typeof(Canvas), typeof(LoadingBackScript));
    }

    static void Fight()
    {
        int level = PlayerState.self._curLevelId;
        Stage(level);
        Animator.clipEvents = ClipEvents;
        Make("GameController", "GameController", typeof(AnimatorHashID));
        var manager = Make("SceneManager", null, typeof(SceneManager)).GetComponent<SceneManager>();
        manager.m_isBossScene = BossLevels.Contains(level);
        manager.m_isUnlimitedScene = level == EndlessLevel;
        // The player is the main camera: SceneManager and PlayerMove move it, enemies aim at it.
        Make("Main Camera", "MainCamera", typeof(Camera), typeof(AudioSource), typeof(PlayerHealth), typeof(PlayerShoot), typeof(PlayerMove));
        Make("ChangeMagazineManager", null, typeof(ChangeMagazineManager));
        Make("FightNumManager", null, typeof(FightNumManager));
        Make("DialogManager", null, typeof(DialogManager));
        Make("EnemyIntroduce", null, typeof(Camera), typeof(EnemyIntroduce));
        Make("DisplayShotManager", null, typeof(DisplayShotManager));
        Make("ActionManager", null, typeof(ActionManager)).GetComponent<ActionManager>().m_firstObjectInfo = Actors();
        GameObject canvas = Make("FightCanvas", null, typeof(Canvas));
        Make("Camera", null, typeof(Camera)).transform.SetParent(canvas.transform, false);
        var ui = canvas.AddComponent<FightUIManager>();
        // Panels that the scene holds hidden until the code opens them.
        foreach (GameObject panel in new[] { ui._buyGoldPage, ui.m_vipPanel, ui.m_revivePanel, ui.m_skillPanelBuy, ui.m_manSkillBuy, ui.m_femaleSkillBuy, ui.m_buyFlashBombSkill, ui.m_trialGunSellPanel,
                                             ui.m_pausePanel, ui.m_accountPanel, ui.m_winPanel, ui.m_losePanel, ui.m_guideChangeMagazine, ui.m_guideChangeGun })
            panel.SetActive(false);
        foreach (string touch in new[] { "Shoot", "DragShoot", "StopShoot" }) Buttons[touch] = ui.m_touchPanel;
        Buttons["OnClickReviveImmediately"] = ui.m_revivePanel;
        Buttons["OnClickBuyTrialGun"] = ui.m_trialGunSellPanel;
        Make("EventSystem", null, typeof(EventSystem));
    }

    // The placeholder stage: Scene/Mission1..3, each with PlayerPosition/p1, p2 and the spawn points
    // Enemy1, Enemy2 (each with its path points p1, p2 and stroll point x1). Plain objects, not
    // placeholders: the code walks p1, p2, ... until one is missing.
    static void Stage(int level)
    {
        EnemyType[] types = LevelEnemies.TryGetValue(level, out EnemyType[] listed) ? listed : new EnemyType[0];
        var scene = new GameObject("Scene");
        for (int m = 1; m <= Missions; m++)
        {
            float z = 40f * (m - 1);
            GameObject mission = Node("Mission" + m, scene, new Vector3(0f, 0f, z));
            GameObject path = Node("PlayerPosition", mission, new Vector3(0f, 0f, z));
            Point(Node("p1", path, new Vector3(0f, 1.5f, z)));
            Point(Node("p2", path, new Vector3(0f, 1.5f, z + 5f)));
            Transform next = null;
            for (int e = 2; e >= 1; e--)
            {
                GameObject spawn = Node("Enemy" + e, mission, new Vector3(e == 1 ? -3f : 3f, 0f, z + 20f));
                Point(Node("p1", spawn, spawn.transform.position));
                Point(Node("p2", spawn, spawn.transform.position + new Vector3(0f, 0f, -4f)));   // comes at the player
                Point(Node("x1", spawn, spawn.transform.position + new Vector3(0f, 0f, -8f)));
                var info = spawn.AddComponent<EnemyStartInfo>();
                int n = 2 * (m - 1) + e - 1;
                info.m_type = n < types.Length ? types[n] : EnemyType.lvBing_0;
                info.m_isTarget = e == 1 && BossLevels.Contains(level);
                info.m_next = next;
                info.m_timeToCreateNext = 1f;
                next = spawn.transform;
            }
            if (m == 1) TrialGunPickup(mission, new Vector3(-1.5f, 4f, z + 12f));   // above the lines of fire, seen from both player points
            var missionInfo = mission.AddComponent<MissionInfo>();
            missionInfo.m_timeToSpawnEnemy = 1f;
            missionInfo.m_firstEnemy = next;
            missionInfo.m_enemyNum = m == 1 && level != EndlessLevel ? 3 : 2;   // Mission1's trial gun counts as a kill (none shows on the endless level)
            missionInfo.m_missionTime = 30f;   // on a boss level the player moves on after it
            if (m == 1) Pickups(mission, missionInfo, z);
        }
    }

    // Mission1's opening dialog (on reaching p2), its pickups and its hostage, off the lines of fire
    // at the enemies: each pickup an object tagged as the code checks, its child "Body" what a shot
    // hits (the oil tank is hit itself).
    static void Pickups(GameObject mission, MissionInfo info, float z)
    {
        mission.transform.FindChild("PlayerPosition/p2").GetComponent<PointInfo>().m_dialogNum = PlayerState.self._curLevelId + 1;   // the level's own group, D(level + 1)
        Pickup(mission, "RewardStar", new Vector3(-6f, 2f, z + 15f), typeof(AutoRotate), typeof(RewardStar));
        Pickup(mission, "Magazine", new Vector3(5f, 1.5f, z + 13f));
        Pickup(mission, "WoodenBox", new Vector3(-8f, 2.5f, z + 22f)).AddComponent<WoodenBox>();
        GameObject tank = Child(mission.transform, "OilTank");
        tank.tag = "OilTank";
        tank.transform.position = new Vector3(-4.5f, 0.5f, z + 13.5f);
        tank.AddComponent<Collider>();
        tank.AddComponent<OilTank>();
        info.m_timeToSpawnHostage = 3f;
        GameObject hostage = Node("Hostage", mission, new Vector3(6f, 0f, z + 18f));
        Point(Node("p1", hostage, new Vector3(6f, 0f, z + 18f)));
        Point(Node("p2", hostage, new Vector3(6f, 0f, z + 14f)));
        Point(Node("x1", hostage, new Vector3(4f, 0f, z + 11f)));
        Point(Node("x2", hostage, new Vector3(8f, 0f, z + 16f)));
    }

    // The stage's actors, off the lines of fire: a soldier walks Scene/Action1's path p1, p2; 1 s after
    // it starts (while it lives), one walks Action2's spline SplinePoint/p1..p3. Returns the first start point.
    static Transform Actors()
    {
        GameObject actor = Prefab("Actor", "Untagged", typeof(Animator));
        ActionStartPointInfo spline = Action("Action2", actor, "SplinePoint", new Vector3(14f, 0f, 24f), new Vector3(16f, 0f, 28f), new Vector3(14f, 0f, 32f));
        spline.m_isOpenSpline = true;
        ActionStartPointInfo path = Action("Action1", actor, null, new Vector3(12f, 0f, 20f), new Vector3(12f, 0f, 26f));
        path.m_nextObjectInfo = spline.transform;
        path.m_nextObjectCreateTime = 1f;
        return path.transform;
    }

    // A start point of an actor with its points (under the child group, if one is named), walked in 1 s each.
    static ActionStartPointInfo Action(string name, GameObject actor, string group, params Vector3[] points)
    {
        GameObject start = Node(name, GameObject.Find("Scene"), points[0]);
        GameObject parent = group == null ? start : Node(group, start, points[0]);
        for (int i = 0; i < points.Length; i++)
        {
            var point = Node("p" + (i + 1), parent, points[i]).AddComponent<ActionPathPointInfo>();
            point.m_actionType = ActionType.Walk;
            point.m_isSmoothRotate = true;
        }
        var info = start.AddComponent<ActionStartPointInfo>();
        info.m_iObject = actor;
        return info;
    }

    static GameObject Pickup(GameObject mission, string tag, Vector3 position, params Type[] parts)
    {
        GameObject go = Node(tag, mission, position);
        go.tag = tag;
        GameObject body = Child(go.transform, "Body");
        body.AddComponent<Collider>();
        foreach (Type t in parts) body.AddComponent(t);
        return go;
    }

    static GameObject Node(string name, GameObject parent, Vector3 position)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        go.transform.position = position;
        return go;
    }

    static void Point(GameObject go)
    {
        var p = go.AddComponent<PointInfo>();
        p.m_waitTime = 2f;
        p.m_timeToRotate = 1f;
        p.m_timeMoveToNextPoint = 2f;
    }

    // A trial gun to pick up (gun 6, off the lines of fire at the enemies): the object tagged "Gun"
    // holds its id, its child is what a shot hits.
    static void TrialGunPickup(GameObject mission, Vector3 position)
    {
        GameObject gun = Node("TrialGun", mission, position);
        gun.tag = "Gun";
        gun.AddComponent<IDScript>().id = 6;
        GameObject body = Child(gun.transform, "Body");
        foreach (Type t in new[] { typeof(Collider), typeof(UpDownFly), typeof(AutoRotate) }) body.AddComponent(t);
        body.AddComponent<TrialGun>().m_gunID = 6;
    }

    // A placeholder scene object carrying the given components, added in order (each filled, then awoken).
    static GameObject Make(string name, string tag, params Type[] parts)
    {
        var go = new GameObject(name);
        PlayerLoop.SetPlaceholder(go, true);
        if (tag != null) go.tag = tag;
        foreach (Type t in parts) go.AddComponent(t);
        return go;
    }

    static GameObject Prefab(string name, string tag, params Type[] parts)
    {
        GameObject go = PlayerLoop.NewPrefab(name);
        PlayerLoop.SetPlaceholder(go, true);
        go.tag = tag;
        foreach (Type t in parts) go.AddComponent(t);
        return go;
    }

    // An enemy's missile: it hurts the player, not the enemies.
    static GameObject EnemySide(GameObject missile)
    {
        missile.GetComponent<Missile>().m_isPlayer = false;
        return missile;
    }

    // A prefab that a shot hits through a child (the code checks the hit collider's parent).
    static GameObject Hit(GameObject prefab)
    {
        Child(prefab.transform, "Body").AddComponent<Collider>();
        return prefab;
    }

    // An enemy prefab with a child "Head" (tagged Head) just above its body's collider: a shot there is a headshot.
    static GameObject Head(GameObject prefab)
    {
        GameObject head = Child(prefab.transform, "Head");
        head.tag = "Head";
        head.transform.localPosition = new Vector3(0f, 1f, 0f);
        head.AddComponent<Collider>();
        return prefab;
    }

    // Runs the action at its Start, i.e. after the Starts of the objects made before it.
    static void AfterStarts(Action action)
    {
        new GameObject("AfterStarts").AddComponent<AfterStart>().action = action;
    }

    class AfterStart : MonoBehaviour
    {
        public Action action;
        void Start() { action(); Destroy(gameObject); }
    }

    static int depth;

    // PlayerLoop.fieldFiller: the inspector references of a scene component. Each public field (the
    // game marks none [SerializeField]) of an engine-object type that is empty gets a blank placeholder;
    // arrays of them get the table's length; other arrays and strings are empty rather than null, as
    // Unity's serializer leaves them. List<> fields stay as the code makes them.
    public static void Fill(Component c)
    {
        if (depth > 8) return;
        depth++;
        try
        {
            for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute))) continue;
                    string key = t.Name + "." + f.Name;
                    Type type = f.FieldType;
                    if (Numbers.TryGetValue(key, out object number)) f.SetValue(c, number.GetType() == type ? number : System.Convert.ChangeType(number, type));
                    if (type.IsArray && typeof(Object).IsAssignableFrom(type.GetElementType()))
                    {
                        var array = (Array)f.GetValue(c);
                        if (array == null)
                        {
                            array = Array.CreateInstance(type.GetElementType(), Lengths.TryGetValue(key, out int n) ? n : DefaultLength);
                            f.SetValue(c, array);
                        }
                        for (int i = 0; i < array.Length; i++)
                            if ((Object)array.GetValue(i) == null) array.SetValue(Blank(type.GetElementType(), f.Name + i, c, key, i), i);
                    }
                    else if (typeof(Object).IsAssignableFrom(type) && (Object)f.GetValue(c) == null)
                        f.SetValue(c, Blank(type, f.Name, c, key, 0));
                    else if (type.IsArray && f.GetValue(c) == null)   // Unity's serializer leaves no array or string null
                        f.SetValue(c, Array.CreateInstance(type.GetElementType(), 0));
                    else if (type == typeof(string) && f.GetValue(c) == null)
                        f.SetValue(c, "");
                }
        }
        finally { depth--; }
    }

    static Object Blank(Type type, string name, Component owner, string key, int index)
    {
        if (Prefabs.TryGetValue(key, out Func<int, GameObject> make))
        {
            string id = key + index;
            if (!prefabCache.TryGetValue(id, out GameObject prefab) || !prefab) prefabCache[id] = prefab = make(index);
            return prefab;
        }
        if (type == typeof(GameObject)) return Child(owner, name);
        if (typeof(Component).IsAssignableFrom(type))
        {
            if (type.IsAbstract) return null;
            Component existing = Singleton(type);
            if (existing) return existing;
            return Child(owner, name).AddComponent(type);
        }
        if (type.IsAbstract || type.GetConstructor(Type.EmptyTypes) == null) return null;
        var blank = (Object)Activator.CreateInstance(type);   // AudioClip, Sprite, Material, ...
        blank.name = name;
        return blank;
    }

    // A placeholder child of the owner's object, named after the field.
    static GameObject Child(Component owner, string name)
    {
        var go = new GameObject(name);
        PlayerLoop.SetPlaceholder(go, true);
        go.transform.SetParent(owner.transform, false);
        return go;
    }

    // A field typed as one of the game's singletons (static self/instance) points at the one in the scene.
    static Component Singleton(Type type)
    {
        const BindingFlags statics = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
        FieldInfo f = type.GetField("self", statics) ?? type.GetField("instance", statics);
        if (f == null || f.FieldType != type) return null;
        var current = f.GetValue(null) as Component;
        if (current) return current;
        foreach (GameObject go in PlayerLoop.AllObjects())
            foreach (Component c in go.GetComponents<Component>())
                if (type.IsInstanceOfType(c)) return c;
        return null;
    }
}
