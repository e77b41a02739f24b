/*
 * Drives the in-fight HUD as a singleton MonoBehaviour: Start builds pools of UI objects, and the
 * touch panel passes pointer input to PlayerShoot. Ammo, coins, diamonds and skill counts are
 * drawn with digit sprites, while other scripts call the public methods to show pointers, health
 * bars, popups and achievements. Update polls flags for skill timers, the trial gun, the boss
 * countdown, dialog and the win-screen tallies. Awake must set instance and
 * PlayerShoot.instance.m_gunData must exist before Start, which runs InitGun before InitBullet and
 * SelectGun. Results go out in order: CaculateAccountData, then Account, then
 * StartAccountCheckData, CheckAccountData, CheckAccountCoinExp and ShowAccountStar.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Xml;

public class FightUIManager : MonoBehaviour
{
    public Text m_levelText;
    public GameObject m_inChangeMagazineImage;//是否正在换弹
    public GameObject[] m_gunButton;
    public Image[] m_bulletPreNumImage;
    public Image[] m_bulletAfterNumImage;
    public GameObject m_bulletInfinityImage;
    public Sprite[] m_gunSprite;
    public Sprite[] m_gunBulletNumSprite;
    public Image[] m_gun;
    public Image m_halfCircle;
    /// <summary>
    /// Maps each on-screen gun slot to an index in m_gunData; slot 0 holds the gun last handed to
    /// PlayerShoot.SelectGun. InitGun fills it as 0, 1, 2…, SelectGun swaps entries and
    /// UpdateGunData can append one, so selecting slot 2 from [0, 1, 2] leaves [2, 1, 0].
    /// SetBulletsNum searches it to find which slot a gun's digits belong to.
    /// </summary>
    private int[] m_gunOrder;
    public GameObject[] m_gunBulletNum;
    /// <summary>
    /// Seconds each dialog line stays on screen before AutoDialog moves on; SkipDialog also uses it
    /// to work out how much of the current line is left.
    /// </summary>
    public float m_maxTextExistTime = 1.0f;

    //头顶的感叹号
    public GameObject m_excalmatoryMark;
    public GameObject m_lovingHeart;
    /// <summary>
    /// Exclamation-mark pool: the scene template at index 0 plus 10 clones from
    /// InitExcalmatoryMark, so indices 0 to 10 are valid.
    /// </summary>
    private List<GameObject> m_excalmatoryMarkList = new List<GameObject>();
    /// <summary>
    /// Indices currently handed out; GetAvaliableExcalmatoryMark adds to it and
    /// SetEnemyExcalmatory(false, …) removes from it, so a number present here means some caller
    /// owns that mark.
    /// </summary>
    private List<int> m_excalmatoryMarkNumList = new List<int>();
    //敌人指示器
    public GameObject m_enemyPointer;
    /// <summary>
    /// Template plus 15 clones from InitEnemyPointer, giving 16 pointers addressed by index.
    /// </summary>
    private List<GameObject> m_enemyPointerList = new List<GameObject>();
    /// <summary>
    /// Pointer indices handed out by GetAvaliableEnemyPointer and released by SetEnemyPointer(bool,
    /// int).
    /// </summary>
    private List<int> m_enemyPointerNumList = new List<int>();

    public Camera m_uiCamera;	//UI摄像机
    private Camera m_mainCamera; //主摄像机
    public GameObject m_touchPanel;//触摸开火的范围
    public GameObject m_accountPanel;//结算画面
    public GameObject m_accountText;//结算画面的文本
    /// <summary>
    /// Single-shot latch for guns whose shoot type is ShootTypeS.once: the first contact sets it,
    /// Shoot and DragShoot then ignore contacts until StopShoot clears it on release.
    /// </summary>
    private bool m_isClickOnce;
    /// <summary>
    /// True from pointer down to pointer up; DragShoot ignores drags that did not begin with a
    /// press. StopShowGuideCircle also sets it so a tap on a guide circle counts as a press.
    /// </summary>
    private bool m_isPressShoot;
    public float m_bulletGap;
    /// <summary>
    /// Number of icons built per bullet row in InitBullet; row indices run from 0 to this value
    /// minus one, and larger magazines are drawn only up to this many icons.
    /// </summary>
    public int m_maxShowBulletNum;//最大显示弹孔数;
    /// <summary>
    /// Ejected-shell copies pooled per gun type; when every copy is in flight, further shots spawn
    /// no shell.
    /// </summary>
    public int m_extraBulltNum;//额外子弹的个数
    public GameObject m_pistolBullet;
    /// <summary>
    /// Row icons stacked by InitBullet and turned on or off by SetBulletsNum; each gun type below
    /// has the same pair of lists.
    /// </summary>
    private List<GameObject> m_pistolBulletList = new List<GameObject>();
    /// <summary>
    /// Physics shells thrown off the row when a bullet is spent; each carries a BulletHide with
    /// m_time set to 2.0.
    /// </summary>
    private List<GameObject> m_pistolBulletTempList = new List<GameObject>();
    public GameObject m_assaultRifleBullet;
    private List<GameObject> m_assaultRifleBulletList = new List<GameObject>();
    private List<GameObject> m_assaultRifleBulletTempList = new List<GameObject>();
    public GameObject m_gatlinBullet;
    private List<GameObject> m_gatlinBulletList = new List<GameObject>();
    private List<GameObject> m_gatlinBulletTempList = new List<GameObject>();
    public GameObject m_missileBullet;
    private List<GameObject> m_missileBulletList = new List<GameObject>();
    private List<GameObject> m_missileBulletTempList = new List<GameObject>();
    public GameObject m_shotGunBullet;
    private List<GameObject> m_shotGunBulletList = new List<GameObject>();
    private List<GameObject> m_shotGunBulletTempList = new List<GameObject>();
    public GameObject m_pistolBulletParent;
    public GameObject m_assaultRifleBulletParent;
    public GameObject m_gatlinBulletParent;
    public GameObject m_shotGunBulletParent;
    public GameObject m_missileBulletParent;
    private int m_currentChooseGun;

    //对话
    private bool m_isStartDialog;
    private int m_currentDialogPhaseNum;
    private int m_dialogPhaseLength;
    private int m_currentDialogNum;
    public GameObject m_dialogPanel;
    public Text m_dialogText;
    public Text m_dialogNameText;
    private float m_timerDialog;

    //钻石
    private List<GameObject> m_diamondMoveList = new List<GameObject>();
    public GameObject m_diamondMove;
    /// <summary>
    /// Starting value only; Start replaces it with PlayerState.GetAllCanGetDiamondNum, and
    /// DiamondMove stops adding once m_currentDiamondNum reaches it.
    /// </summary>
    private int m_allDiamondNum = 10;
    private int m_currentDiamondNum;
    public Image[] m_diamondPreImage;
    public Image[] m_diamondAfterImage;

    //金币
    public int m_addCoinSpeed;
    /// <summary>
    /// Displayed coin value kept as a float so per-frame fractions of m_addCoinSpeed add up;
    /// CheckCoinNumS moves it toward m_coinAllNum each frame.
    /// </summary>
    private float m_currentCoinNum;
    /// <summary>
    /// Largest value the coin digit images can show, computed by InitMaxCoinNum; SetCoinNum clamps
    /// to it.
    /// </summary>
    private int m_maxShowCoinNum;
    private int m_coinAllNum;
    /// <summary>
    /// Coin total read at Start plus gold bought during the fight; on a loss CaculateAccountData
    /// puts m_coinAllNum back to this, so changes that touch only m_coinAllNum, such as bullet
    /// purchases and level gold, do not carry over.
    /// </summary>
    public int m_tempCoinAllNum;
    public Transform m_coinPanel;
    public Vector3 m_minCoinScale;
    public Vector3 m_maxCoinScale;
    public Image[] m_coinNumImage;
    public float m_coinScaleDamp;
    public GameObject m_coin;
    public float m_coinDelayTime;
    public int m_coinNum;
    public Vector3 m_addCoinOffset = Vector3.one;
    private List<GameObject> m_addCoinList = new List<GameObject>();
    public GameObject m_addCoin;
    public int m_addCoinNum;
    private List<GameObject> m_coinList = new List<GameObject>();
    private GunDataS[] m_gunData;
    private List<GameObject> m_healthBarList = new List<GameObject>();
	private List<GameObject> m_touchList = new List<GameObject>();
	public GameObject m_touchParticle;//切水果的粒子
	public GameObject m_MG4TouchParticle;//MG4开火
	public GameObject m_yelloShotGunTouchParticle;//土豪战士开火
	public GameObject m_gatlinTouchParticle;//开火
	/// <summary>
	/// Extra touch-effect pools keyed by gun ID; InitTouchParticle fills keys 10 and 6 only, and
	/// SetTouchParticle(Vector3, int) prints a message and returns for any other ID.
	/// </summary>
	public Dictionary<int, List<GameObject>> m_touchParticleDic = new Dictionary<int, List<GameObject>>();
    public GameObject m_healthBar;
	private List<GameObject> m_gatlinTouchList = new List<GameObject>();
    public GameObject m_shotGunParticle;
    private List<GameObject> m_shotGunParticleList = new List<GameObject>();

    /// <summary>
    /// Seconds unlimited fire lasts; UnlimitedFireTimer checks m_timerUnlimitedFire against it and
    /// then starts the m_timeUnlimitedFireCoolDown cooldown.
    /// </summary>
    public float m_timeUnlimitedFire = 5;
    private float[] m_timerChangeMagazine;
    public float m_timeUnlimitedFireCoolDown = 40;
    /// <summary>
    /// Shared by the active phase and the cooldown of unlimited fire and reset to 0 between them;
    /// because Update checks the cooldown flag after the active one, the frame that ends the effect
    /// also runs the first cooldown step.
    /// </summary>
    private float m_timerUnlimitedFire;
    public float m_timeCureCoolDown = 45;
    public float m_timeMissileHitCoolDown = 35;
    public float m_timeTrialGun = 6.0f;
    public float m_timeFlashBomb = 5;
    public float m_timeFlashBombCoolDown = 20;
    public int m_assaultRifleBulletPrice = 50;//消耗金币
    public int m_shotGunBulletPrice = 40;//消耗金币
    private bool m_isUnlimitedFire;
    private bool m_isUnlimitedFireInCoolDown;
    public GameObject m_unlimitedFireParticle;
    public GameObject m_unlimitedFireImage;
    public Image m_unlimitedFireCoolDownImage;
    public Text m_unlimitedFireCoolDownText;

    private List<GameObject> m_addAssaultRifleBulletList = new List<GameObject>();
    private List<GameObject> m_addShotGunBulletList = new List<GameObject>();
    private List<GameObject> m_coinMinusList = new List<GameObject>();
    public GameObject m_flashBombParticle;
    private bool m_isCureInCoolDown;
    private float m_timerCureCoolDown;
    public Image m_cureImageCoolDown;
    public Text m_cureTextCoolDown;
    private bool m_isMissileHitInCoolDown;
    private float m_timerMissileCoolDown;
    public Image m_missileHitImageCoolDown;
    public Text m_missileHitTextCoolDown;
    //技能button
    public GameObject m_cureBT;
    public GameObject m_missileBT;
    public GameObject m_flashBombBT;
    public GameObject m_unlimitedFireBT;
    public GameObject m_flashBombLock;
    public GameObject m_buyFlashBombSkill;

    public Text m_cureNumText;//治疗针剂技能数量
    public Text m_missileNumText;//导弹技能数量
    public Text m_flashBombNumText;//闪光弹技能数量
    public Text m_unlimitedFireNumText;//不限子弹技能数量
    //试用中
    private bool m_isTrialGun;
    private float m_timerTrialGun;
    //闪光弹
    private bool m_isFlashBomb;
    /// <summary>
    /// Shared in the same way by the flash bomb effect and its cooldown, with the same same-frame
    /// handover in Update.
    /// </summary>
    private float m_timerFlashBomb;
    private bool m_isFlashBombInCoolDown;
    public Image m_flashBombCoolDownImage;
    public Text m_flashBombCoolDownText;
    //刀光
    public GameObject m_swordSlice;
    //获得枪
    public GameObject m_addAssaultRifleBullet;
    public GameObject m_addShotGunBullet;
    public GameObject m_coinMinus;
    //结算
    private int m_accountStarNum;
    private int m_accountAllMoney;
    public float m_headShotAllAddSpeed;
    public float m_continuouslyHeadShotNumAllAddSpeed;
    public float m_leftHealthNumAddSpeed;
    public float m_missionTimeAddSpeed;
    public GameObject m_winPanel;
    public GameObject m_losePanel;
    public GameObject m_coinNumText;
    public GameObject m_oneStar;
    public GameObject m_twoStar;
    public GameObject m_threeStar;
    public GameObject m_accountContinueButton;
    public Text m_degreeText;
    public Text m_headShotText;
    public Text m_continuouslyHeadShotText;
    public Text m_leftHealthNumText;
    public Text m_missionTimeText;
    public Image m_degreeImage;
    public Sprite[] m_rewardThingsSprite;
    public Image[] m_rewardThings;
    public GameObject[] m_rewardThingsNumText;
    public Text m_loseKillEnemyNumText;
    public Text m_loseMissionTimeText;
    private float m_timerGame;
    private int m_headShotNumAll;
    private int m_tempHeadShotNum;
    private int m_continuouslyHeadShotNumAll;
    private int m_leftHealthNum;
    private int m_enemyDownAllNum;
    private float m_missionTime;
    private int m_hitBombNum;
    private int m_lovingHeartNum;
    private int m_currentDegree;
    private float m_currentExp;
    private float m_currentDegreeAllExp;
    //成就
    private List<GameObject> m_achievementLogoList = new List<GameObject>();
    public GameObject m_achievementLogo;
    private List<string> m_achievementName = new List<string>();
    private List<int> m_achievementIDList = new List<int>();
    private bool m_isInAchievementCheck;

    //流弹
    public GameObject[] m_strayBulletAudio;
    private List<GameObject> m_strayBulletAudioList = new List<GameObject>();
    public GameObject m_pausePanel;
    //引导
    private List<GameObject> m_guideCircleList = new List<GameObject>();
    public GameObject m_guideCircle;
    public GameObject m_guideShootText;
    public GameObject m_guidePanel;
    public GameObject m_guideChangeMagazine;
    public GameObject m_guideChangeGun;
    public GameObject m_guideUnlimitedFire;
    private int m_guideID;
    private bool m_isFirstDialog = true;
    //敌人介绍
    public GameObject m_introducePanel;
    public GameObject m_introduceTextPanel;
    public Text m_introduceText;
    //计时
    public GameObject m_bossBloodUpBar;//老王血条
    public GameObject m_bossBloodDownBar;//老王血条
    public GameObject m_bossBloodBar;
    public Text m_bossTimeText;//计时Text
    private bool m_isStartBossTimer;
    private float m_bossTimer;//BOSS计时
    public float m_bossTime = 120;//BOSS计时时间
    public float m_bossTimeTextFlashTime = 0.5f;//BOSS计时
    //声音开关
    public GameObject m_soundOpen;
    public GameObject m_soundClose;
    //复活
    public GameObject m_revivePanel;
    public Image m_reviveTimeImage;
    private float m_reviceTimer;
    public static FightUIManager instance = null;
    public GameObject m_tip;
    private List<GameObject> m_tipList = new List<GameObject>();
    //购买技能面板
    public GameObject m_skillPanelBuy;
    public GameObject m_manSkillBuy;
    //技能道具赠送
    private int m_flashBombSendNum = 1;
    private int m_unlimitedFireSendNum = 1;
    private int m_cureSendNum = 1;
    private int m_missileHitSendNum = 1;
    public GameObject m_femaleSkillBuy;
    /// <summary>
    /// Stored counts read from PlayerState in SetSkillOfRole, changed by use and by in-fight
    /// purchases, and saved again by SkillNumAccount.
    /// </summary>
    private int m_flashBombNum;
    private int m_unlimitedFireNum;
    private int m_cureNum;
    private int m_missileHitNum;
    public GameObject m_vipPanel;//VIP界面

    public AudioSource m_flashBombAudio;
    public AudioSource m_unlimitedFireStartManYellAudio;
    public AudioSource m_unlimitedFireBGM;
    public AudioSource m_chooseGunAudio;
    public AudioSource m_winAudio;
    public AudioSource[] m_BGM;
    public AudioSource m_coinAduio;
    public AudioSource m_achievementAudio;
    public AudioSource m_accountStarAudio;
    public Image m_leftSideGunImage;

    public GameObject[] m_roleHeadImages;

    public int m_billingId;
    public GameObject _buyGoldPage;
    //经验
    public Text m_passExpNum;
    /// <summary>
    /// First win-screen phase: set by StartAccountCheckData, polled through CheckAccountData, and
    /// cleared once all four tallies reach their targets, which turns on
    /// m_isAccountCoinExpCaculate.
    /// </summary>
    private bool m_isAccountCaculate;
    private bool m_isAccountCoinExpCaculate;
    /// <summary>
    /// Animated values shown on the win screen; each climbs toward its real counterpart at its own
    /// per-second speed.
    /// </summary>
    private float m_tempHeadShotNumAll;
    private float m_tempContinuouslyHeadShotNumAll;
    private float m_tempLeftHealthNum;
    private float m_tempMissionTime;
    private float m_tempCoinNum;
    private float m_tempExpNum;
    private float m_accountTempCoinNum;

    private int m_currentBGMNum;

    public float m_accountAddCoinSpeed = 40.0f;
    //经验
    private float m_addExpNum = 300f;
    public float m_addExpSpeed = 30.0f;
    public float m_accountWinAnimTime = 2.55f;

    public Image m_playerHPBar;
    private int m_trialGunID;
    public GameObject m_trialGunSellPanel;
    public GameObject m_shotGunTrialPanel;
    public GameObject m_assaultRifleTrialPanel;

    public GameObject m_yongShi;
    public GameObject m_tuMo;

    /// <summary>
    /// AudioListener volume saved before a pausing panel mutes the game, restored by the matching
    /// close handler or purchase callback.
    /// </summary>
    private float m_tempVolume;

    private int m_volumeNum;

    /// <summary>
    /// Index into m_gunData of the assault rifle found by ShowGuideChangeGun, later passed to
    /// SelectGun as a slot position by StopShowGuideChangeGun.
    /// </summary>
    private int _num = 0;
    public int[] GunOrder
    {
        get { return m_gunOrder; }
    }

    private int m_reviveTimes;
    /// <summary>
    /// Set to 1 while a revive purchase is pending; ReviveCountDown holds its countdown while this
    /// is non-zero.
    /// </summary>
    public int m_onClickRevive;

    public int CoinAllNum
    {
        get { return m_coinAllNum; }
        set { m_coinAllNum = value; }
    }

    void Awake()
    {
        // Static reference used by other scripts; set in Awake so it exists before any Start runs.
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        // Random.Range with int arguments excludes the upper bound, so the pick is a valid index;
        // m_BGM needs at least one entry.
        m_currentBGMNum = UnityEngine.Random.Range(0, m_BGM.Length);
        m_BGM[m_currentBGMNum].Play();
        // Pointer down starts firing, pointer up stops it and drag moves the aim, all through the
        // EventTriggerListener on the touch panel.
        EventTriggerListener.Get(m_touchPanel).onDown = Shoot;
        EventTriggerListener.Get(m_touchPanel).onUp = StopShoot;
        EventTriggerListener.Get(m_touchPanel).onDrag = DragShoot;
        m_mainCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
        m_accountContinueButton.SetActive(false);
        m_levelText.text = PlayerState.self.GetCurrentGradeOfRole().ToString();
        m_isClickOnce = false;
        // Must run before SetCoinNum below, since SetCoinNum clamps to the maximum computed here.
        InitMaxCoinNum();
        InitEnemyPointer();
        InitHealthBar();
        InitTouchParticle();
        InitCoin();
        // InitGun copies PlayerShoot's gun array and builds m_gunOrder, which InitBullet's closing
        // SetBulletsNum calls and the SelectGun call further down both read.
        InitGun();
        InitBullet();
        InitShotGunTouchParticle();
        InitExcalmatoryMark();
        InitAddBullet();
        InitCoinMinus();
        InitDiamond();
        InitAchievementLogo();
        InitStrayBulletAuido();
        InitGuideCircle();
        InitTip();
        // Diamond counters come from PlayerState before the first draw, replacing the field
        // default.
        m_currentDiamondNum = PlayerState.self.GetCanGetDiamondNum();
        m_allDiamondNum = PlayerState.self.GetAllCanGetDiamondNum();
        ShowDiamondNum();
        int gunOrder = 0;
        // From guide step 4 on, the fight opens on the first assault rifle in m_gunData; if none
        // is found, or it sits at index 0, the search goes on to the first shotgun, and with
        // neither slot 0 stays. Example: [Pistol, ShotGun, AssaultRifle] gives 2, [Pistol,
        // ShotGun] gives 1.
        if (PlayerState.self.GetGuideId() >= 4)
        {
            for (int i = 0; i < m_gunData.Length; i++)
            {
                if (m_gunData[i].m_gunType == GunType.AssaultRifle)
                {
                    gunOrder = i;
                    break;
                }
            }
            if (gunOrder <= 0)
            {
                for (int i = 0; i < m_gunData.Length; i++)
                {
                    if (m_gunData[i].m_gunType == GunType.ShotGun)
                    {
                        gunOrder = i;
                        break;
                    }
                }
            }
        }
        SelectGun(gunOrder);
        // Display value and loss snapshot both start at the stored gold, so CheckCoinNumS has
        // nothing to count on the first frame and a loss can return to this value.
        m_coinAllNum = PlayerState.self.GetGoldNum();
        m_tempCoinAllNum = m_coinAllNum;
        m_currentCoinNum = m_coinAllNum;
        SetCoinNum(m_coinAllNum);
        m_guideID = PlayerState.self.GetGuideId();

        // Guide steps 0 and 3 open with dialog, so the touch panel stays off until EndDialog turns
        // it back on.
        if (m_guideID == 0 || m_guideID == 3)//0表示开始引导，3表示第一个关卡的第一句话
        {
            m_touchPanel.SetActive(false);
            m_dialogPanel.SetActive(true);
        }

        SetSkillOfRole();
        // On level 1 without gun 10 owned, both this UI and PlayerShoot enter trial mode for it;
        // this comes after SelectGun above because SelectGun refuses calls while a trial is on.
        // Update ends the trial after m_timeTrialGun seconds.
        if (PlayerState.self.GetCurLevelId() == 1 && !PlayerState.self.GetGunIsBuy(10))
        {
            SetTrialGun(true, 10);
            PlayerShoot.instance.SetTrialGun(true, 10);
        }
        if (PlayerState.self.GetCurLevelId() == 0)
        {
            m_dialogPanel.SetActive(true);
        }
        if (PlayerState.self.GetCurLevelId() == 2)
        {
            m_dialogPanel.SetActive(true);
        }

    }

    void Update()
    {
        // Scaled time for the whole fight; CaculateAccountData truncates it to whole seconds for
        // the mission time.
        m_timerGame += Time.deltaTime;
        if (m_isStartBossTimer)
        {
            m_bossTimer += Time.deltaTime;
            CheckBossTime();
            // In the last 15 seconds the timer text blinks: the remaining time is cut into
            // m_bossTimeTextFlashTime slices and odd slices show the text. With 0.5, 14.6 s left
            // gives slice 29 and shows it; 14.3 s gives 28 and hides it.
            if (Mathf.Abs(m_bossTimer - m_bossTime) <= 15)
            {
                if ((int)((Mathf.Abs(m_bossTimer - m_bossTime) / m_bossTimeTextFlashTime) % 2) == 1)
                {
                    m_bossTimeText.gameObject.SetActive(true);
                }
                else
                {
                    m_bossTimeText.gameObject.SetActive(false);
                }
            }
            // Running out of time counts as a loss; the flag is cleared in the same frame so the
            // account coroutine starts only once.
            if (m_bossTimer >= m_bossTime)
            {
                StartCoroutine(SceneManager.instance.Account(false));
                m_isStartBossTimer = false;
                m_bossTimeText.gameObject.SetActive(false);
            }
        }
        // Win-screen phases are polled in order here; the frame that finishes the first phase also
        // runs the first coin and experience step.
        if (m_isAccountCaculate)
        {
            CheckAccountData();
        }
        if (m_isAccountCoinExpCaculate)
        {
            CheckAccountCoinExp();
        }
        // Runs every frame, so any change to m_coinAllNum from purchases or rewards shows up as a
        // counting animation.
        CheckCoinNumS();
        if (m_isUnlimitedFire)
        {
            UnlimitedFireTimer();
        }
        if (m_isUnlimitedFireInCoolDown)
        {
            UnlimitedFireCoolDown();
        }
        //试玩
        if (m_isTrialGun)
        {
            // Order on expiry: m_isTrialGun is cleared before SelectGun(0), because SelectGun
            // returns at once while a trial is on; SetTrialGun(false, …) may then open the sell
            // panel.
            m_timerTrialGun += Time.deltaTime;
            if (m_timerTrialGun >= m_timeTrialGun)
            {
                m_isTrialGun = false;
                PlayerShoot.instance.SetTrialGun(false, 0);
                m_timerTrialGun = 0;
                SelectGun(0);
                SetTrialGun(false, m_trialGunID);
            }
        }

        if (m_isFlashBomb)
        {
            FlashBombTimer();
        }
        if (m_isFlashBombInCoolDown)
        {
            FlashBombCoolDown();
        }
        if (m_isCureInCoolDown)
        {
            CureCoolDown();
        }
        if (m_isMissileHitInCoolDown)
        {
            MissileHitCoolDown();
        }
        if (m_isStartDialog)
        {
            AutoDialog();
        }
    }

    #region 初始化
    /// <summary>
    /// Adds 9 times 10 to the power i for each digit image, giving the all-nines number they can
    /// show: five images give 9 + 90 + 900 + 9000 + 90000 = 99999.
    /// </summary>
    private void InitMaxCoinNum()
    {
        m_maxShowCoinNum = 0;
        int index = 1;
        for (int i = 0; i < m_coinNumImage.Length; i++)
        {
            m_maxShowCoinNum += 9 * index;
            index *= 10;
        }
    }
    private void InitEnemyPointer()
    {
        // The template counts as entry 0 and keeps its scene state; the 15 clones start hidden,
        // for 16 pointers in all.
        m_enemyPointerList.Add(m_enemyPointer);
        for (int i = 0; i < 15; i++)
        {
            GameObject go = Instantiate(m_enemyPointer) as GameObject;
            go.transform.SetParent(m_enemyPointer.transform.parent);
            go.transform.localScale = Vector3.one;
            go.SetActive(false);
            m_enemyPointerList.Add(go);
        }
    }
    private void InitHealthBar()
    {
        // Here the template is not added, so the 15 clones are indices 0 to 14 for
        // GetAvaliableHealthBar.
        for (int i = 0; i < 15; i++)
        {
            GameObject go = Instantiate(m_healthBar) as GameObject;
            go.transform.SetParent(m_healthBar.transform.parent);
            go.transform.localScale = Vector3.one;
            go.SetActive(false);
            m_healthBarList.Add(go);
        }
    }
    //枪
    private void InitGun()
    {
        // Holds the same array object PlayerShoot uses, so later changes to its entries are seen
        // here; UpdateGunData takes it again when the array is replaced.
        m_gunData = PlayerShoot.instance.m_gunData;
        m_halfCircle.fillAmount = 1;
        // The HUD has three gun slots; slots past the number of guns are hidden with their small
        // ammo digits. Icons come from m_gunSprite indexed by gun ID, not by slot.
        for (int i = 0; i < 3; i++)
        {
            if (i >= m_gunData.Length)
            {
                m_gun[i].gameObject.SetActive(false);
                m_gunBulletNum[i].gameObject.SetActive(false);
                continue;
            }

            m_gun[i].sprite = m_gunSprite[m_gunData[i].m_gunID];
        }
        // Identity order at start: slot i holds m_gunData[i].
        m_gunOrder = new int[m_gunData.Length];
        for (int i = 0; i < m_gunData.Length; i++)
        {
            m_gunOrder[i] = i;
        }
    }
    private void InitExcalmatoryMark()
    {
        // Template hidden and kept at index 0, so the pool holds 11 marks.
        m_excalmatoryMark.SetActive(false);
        m_excalmatoryMarkList.Add(m_excalmatoryMark);
        for (int i = 0; i < 10; i++)
        {
            GameObject go = Instantiate(m_excalmatoryMark) as GameObject;
            go.transform.SetParent(m_excalmatoryMark.transform.parent);
            go.transform.localScale = Vector3.one;
            go.SetActive(false);
            m_excalmatoryMarkList.Add(go);
        }
    }
    private void InitCoin()
    {
        // Bad inspector counts are only logged; with a count of 0 the pool is just the template.
        if (m_coinNum <= 0 || m_addCoinNum <= 0)
        {
            Debug.LogError("请填写正确参数");
        }
        m_coin.SetActive(false);
        m_coinList.Add(m_coin);
        for (int i = 0; i < m_coinNum; i++)
        {
            GameObject go = Instantiate(m_coin) as GameObject;
            go.transform.SetParent(m_coin.transform.parent);
            go.SetActive(false);
            // SetParent keeps world-space values by default, so local scale is copied again from
            // the template.
            go.transform.localScale = m_coin.transform.localScale;
            m_coinList.Add(go);
        }
        m_addCoin.SetActive(false);
        m_addCoinList.Add(m_addCoin);
        for (int i = 0; i < m_addCoinNum; i++)
        {
            GameObject go = Instantiate(m_addCoin) as GameObject;
            go.transform.SetParent(m_addCoin.transform.parent);
            go.SetActive(false);
            go.transform.localScale = m_addCoin.transform.localScale;
            m_addCoinList.Add(go);
        }
    }
    private void InitDiamond()
    {
        // Template plus 10 clones for diamond flights.
        m_diamondMove.SetActive(false);
        m_diamondMoveList.Add(m_diamondMove);
        for (int i = 0; i < 10; i++)
        {
            GameObject go = Instantiate(m_diamondMove) as GameObject;
            go.transform.SetParent(m_diamondMove.transform.parent);
            go.SetActive(false);
            go.transform.localScale = m_diamondMove.transform.localScale;
            m_diamondMoveList.Add(go);
        }
    }
    private void InitAddBullet()
    {
        // Rifle and shotgun pickup popups: template plus 15 clones each, built in one loop.
        m_addAssaultRifleBullet.SetActive(false);
        m_addAssaultRifleBulletList.Add(m_addAssaultRifleBullet);
        m_addShotGunBullet.SetActive(false);
        m_addShotGunBulletList.Add(m_addShotGunBullet);
        for (int i = 0; i < 15; i++)
        {
            GameObject go = Instantiate(m_addAssaultRifleBullet) as GameObject;
            go.transform.SetParent(m_addAssaultRifleBullet.transform.parent);
            go.transform.localScale = Vector3.one;
            go.SetActive(false);
            m_addAssaultRifleBulletList.Add(go);

            go = Instantiate(m_addShotGunBullet) as GameObject;
            go.transform.SetParent(m_addShotGunBullet.transform.parent);
            go.transform.localScale = Vector3.one;
            go.SetActive(false);
            m_addShotGunBulletList.Add(go);

        }
    }
    private void InitCoinMinus()
    {
        // Coin-spend popups for CoinBuyBullet: template plus 10 clones.
        m_coinMinus.SetActive(false);
        m_coinMinusList.Add(m_coinMinus);
        for (int i = 0; i < 10; i++)
        {
            GameObject go = Instantiate(m_coinMinus) as GameObject;
            go.transform.SetParent(m_coinMinus.transform.parent);
            go.transform.localScale = Vector3.one;
            go.SetActive(false);
            m_coinMinusList.Add(go);
        }
    }
    private void InitAchievementLogo()
    {
        // The template stays hidden and out of the list, so the 10 clones are the only logos
        // ShowAchievement can use, at most 10 on screen at once.
        m_achievementLogo.SetActive(false);
        for (int i = 0; i < 10; i++)
        {
            GameObject go = Instantiate(m_achievementLogo) as GameObject;
            go.SetActive(false);
            go.transform.SetParent(m_achievementLogo.transform.parent);
            go.transform.localScale = m_achievementLogo.transform.localScale;
            m_achievementLogoList.Add(go);
        }

        // Names load from the AchievementName text resource as XML children N0, N1, N2… of the
        // root, reading each value attribute and stopping at the first missing number, so list
        // position equals the achievement ID ShowAchievement looks up. A gap such as N0, N1, N3
        // stops after N1.
        int count = 0;
        //查询成就名字
        TextAsset t = Resources.Load("AchievementName") as TextAsset;
        XmlDocument xmlDoc = new XmlDocument();
        // A null XmlResolver keeps XmlDocument from fetching external entities or DTDs while
        // parsing.
        xmlDoc.XmlResolver = null;
        xmlDoc.LoadXml(t.text);
        XmlElement root = xmlDoc.DocumentElement;
        XmlNode node = root.SelectSingleNode("N" + count);
        while (node != null)
        {
            XmlElement e = (XmlElement)node;
            m_achievementName.Add(e.GetAttribute("value"));
            count++;
            node = root.SelectSingleNode("N" + count);
        }
    }
    private void InitStrayBulletAuido()
    {
        // No prefabs means no pool; PlayStrayBulletAuido then does nothing because the list stays
        // empty.
        if (m_strayBulletAudio.Length <= 0) return;
        // Four copies of each prefab go under a new root-level object, so three prefabs give 12
        // sources.
        GameObject root = new GameObject("StrayBulletParent");
        for (int i = 0; i < 4; i++)
        {
            for (int j = 0; j < m_strayBulletAudio.Length; j++)
            {
                GameObject go = Instantiate(m_strayBulletAudio[j]) as GameObject;
                go.transform.SetParent(root.transform);
                m_strayBulletAudioList.Add(go);
            }
        }
    }
    private void InitGuideCircle()
    {
        m_guidePanel.SetActive(false);
        m_guideCircle.SetActive(false);
        // Every circle, template included, sends clicks to StopShowGuideCircle, which treats the
        // tap as a shot.
        EventTriggerListener.Get(m_guideCircle).onClick = StopShowGuideCircle;

        m_guideCircleList.Add(m_guideCircle);
        for(int i = 0; i < 10; i++)
        {
            GameObject ci = Instantiate(m_guideCircle) as GameObject;
            ci.transform.SetParent(m_guideCircle.transform.parent);
            ci.transform.localScale = m_guideCircle.transform.localScale;
            ci.SetActive(false);
            EventTriggerListener.Get(ci).onClick = StopShowGuideCircle;
            m_guideCircleList.Add(ci);
        }
    }
    private void InitTip()
    {
        // Template plus 10 clones; ShowTip drops a tip when all 11 are showing.
        m_tip.SetActive(false);
        m_tipList.Add(m_tip);
        for (int i = 0; i < 10; i++)
        {

            GameObject go = Instantiate(m_tip) as GameObject;
            go.transform.SetParent(m_tip.transform.parent);
            go.transform.localScale = m_tip.transform.localScale;
            go.SetActive(false);
            m_tipList.Add(go);
        }
    }
    /// <summary>
    /// 设置角色被动技能数量
    /// </summary>
    private void SetSkillOfRole()
    {
        // Role ID also indexes m_roleHeadImages. All skill buttons start hidden and only this
        // role's ones are turned back on.
        int roleId = PlayerState.self.GetEquipedRoldId();
        m_roleHeadImages[roleId].SetActive(true);
        m_missileBT.SetActive(false);
        m_flashBombBT.SetActive(false);
        m_cureBT.SetActive(false);
        m_unlimitedFireBT.SetActive(false);
        m_flashBombLock.SetActive(false);
        // Role 0 gets unlimited fire and flash bomb, except at guide step 0; while the skill is
        // locked the flash bomb shows its lock and hides its count.
        if (roleId == 0)//男人，解锁无限子弹和清场
        {
            if (m_guideID == 0)//引导开始不显示技能
            {

            }
            else
            {
                m_unlimitedFireBT.SetActive(true);
                m_flashBombBT.SetActive(true);
                if (!PlayerState.self.GetSkillIsUnLock())
                {
                    m_flashBombLock.SetActive(true);
                    m_flashBombNumText.gameObject.SetActive(false);
                }
            }

        }
        else//女人，解锁治疗和滞空
        {
            // Any other role gets missile hit, and cure only once the skill is unlocked.
            m_missileBT.SetActive(true);
            if (PlayerState.self.GetSkillIsUnLock())
            {
                m_cureBT.SetActive(true);
            }
        }
        // All four counts load whatever the role, so SkillNumAccount can save them all back.
        m_unlimitedFireNum = PlayerState.self.GetManSkill1Num();
        m_flashBombNum = PlayerState.self.GetManSkill2Num();
        m_missileHitNum = PlayerState.self.GetWomanSkill1Num();
        m_cureNum = PlayerState.self.GetWomanSkill2Num();
        SetSkillNum();
    }
    /// <summary>
    /// 设置技能数量
    /// </summary>
    private void SetSkillNum()
    {
        // Labels show stored plus free uses, capped at 99: 120 stored plus 1 free shows 99. Only
        // the text is capped; the counts keep their values.
        int testFlash = m_flashBombNum + m_flashBombSendNum;
        int testUnli = m_unlimitedFireNum + m_unlimitedFireSendNum;
        int testCure = m_cureNum + m_cureSendNum;
        int testMissile = m_missileHitNum + m_missileHitSendNum;

        if (testFlash >= 99) testFlash = 99;
        if (testUnli >= 99) testUnli = 99;
        if (testCure >= 99) testCure = 99;
        if (testMissile >= 99) testMissile = 99;

        m_flashBombNumText.text = testFlash.ToString();
        m_unlimitedFireNumText.text = testUnli.ToString();
        m_cureNumText.text = testCure.ToString();
        m_missileNumText.text = testMissile.ToString();
    }

    #endregion
    #region 设置金币
    private void SetCoinNum(int num)
    {
        // Clamps to 0 to m_maxShowCoinNum, then puts each decimal digit from the left on a digit
        // image and hides the rest. With five images, 305 lights images 0 to 2 with 3, 0 and 5 and
        // hides 3 and 4.
        if (num >= m_maxShowCoinNum)
        {
            num = m_maxShowCoinNum;
        }
        if (num <= 0)
        {
            num = 0;
        }
        char[] nums = num.ToString().ToCharArray();
        for (int i = 0; i < m_coinNumImage.Length; i++)
        {
            if (i >= nums.Length)
            {
                m_coinNumImage[i].gameObject.SetActive(false);
            }
            else
            {
                m_coinNumImage[i].sprite = FightNumManager.instance.m_continuouslyHeadShotNumSprite[int.Parse(nums[i].ToString())];
                m_coinNumImage[i].gameObject.SetActive(true);
            }
        }
    }
    private void CheckCoinNum()
    {
        // Count-up-only variant: moves toward m_coinAllNum and grows the panel while moving, then
        // snaps and shrinks. Update calls CheckCoinNumS instead.
        if (m_currentCoinNum < m_coinAllNum)
        {
            m_currentCoinNum += Time.deltaTime * m_addCoinSpeed;
            int testNum = (int)m_currentCoinNum;
            SetCoinNum(testNum);
            float scale = m_maxCoinScale.x;
            scale = Mathf.Lerp(m_coinPanel.transform.localScale.x, scale, Time.deltaTime * m_coinScaleDamp);
            m_coinPanel.transform.localScale = new Vector3(scale, scale, scale);
        }
        else
        {
            m_currentCoinNum = m_coinAllNum;
            int testNum = (int)m_currentCoinNum;
            SetCoinNum(testNum);
            float scale = m_minCoinScale.x;
            scale = Mathf.Lerp(m_coinPanel.transform.localScale.x, scale, Time.deltaTime * m_coinScaleDamp);
            m_coinPanel.transform.localScale = new Vector3(scale, scale, scale);
        }
    }
    private void CheckCoinNumS()
    {
        // Two-way counter: at or below the target it counts up, above it counts down, at
        // m_addCoinSpeed units per second, with the panel easing toward m_maxCoinScale while
        // moving.
        int testNum = 0;
        if (m_currentCoinNum <= m_coinAllNum)
        {
            m_currentCoinNum += Time.deltaTime * m_addCoinSpeed;
            testNum = (int)m_currentCoinNum;
            SetCoinNum(testNum);
            float scale = m_maxCoinScale.x;
            scale = Mathf.Lerp(m_coinPanel.transform.localScale.x, scale, Time.deltaTime * m_coinScaleDamp);
            m_coinPanel.transform.localScale = new Vector3(scale, scale, scale);
            // Reaching the target or the display limit snaps to m_coinAllNum and eases back toward
            // m_minCoinScale. At rest this branch runs each frame, adds a step and snaps back at
            // once. Example: shown 100, target 130, speed 60, a 0.5 s frame reaches 130 and snaps.
            if (testNum >= m_coinAllNum || testNum >= m_maxShowCoinNum)
            {
                testNum = m_coinAllNum;
                m_currentCoinNum = m_coinAllNum;
                SetCoinNum(testNum);
                scale = m_minCoinScale.x;
                scale = Mathf.Lerp(m_coinPanel.transform.localScale.x, scale, Time.deltaTime * m_coinScaleDamp);
                m_coinPanel.transform.localScale = new Vector3(scale, scale, scale);
            }
        }
        else
        {
            // Spending makes the display count down the same way until it is at or below the
            // target.
            m_currentCoinNum -= Time.deltaTime * m_addCoinSpeed;
            testNum = (int)m_currentCoinNum;
            SetCoinNum(testNum);
            float scale = m_maxCoinScale.x;
            scale = Mathf.Lerp(m_coinPanel.transform.localScale.x, scale, Time.deltaTime * m_coinScaleDamp);
            m_coinPanel.transform.localScale = new Vector3(scale, scale, scale);
            if (testNum <= m_coinAllNum || testNum <= 0)
            {
                testNum = m_coinAllNum;
                m_currentCoinNum = m_coinAllNum;
                SetCoinNum(testNum);
                scale = m_minCoinScale.x;
                scale = Mathf.Lerp(m_coinPanel.transform.localScale.x, scale, Time.deltaTime * m_coinScaleDamp);
                m_coinPanel.transform.localScale = new Vector3(scale, scale, scale);
            }
        }
    }
    #endregion

    //超级弹药
    private void UnlimitedFireTimer()
    {
        // After m_timeUnlimitedFire seconds the chosen BGM returns and PlayerShoot is told.
        // m_isUnlimitedFire must be false before SelectGun(0), which returns while it is set;
        // re-selecting slot 0 swaps the gatlin row back to the gun in hand.
        m_timerUnlimitedFire += Time.deltaTime;
        if (m_timerUnlimitedFire >= m_timeUnlimitedFire)
        {
            m_unlimitedFireBGM.Stop();
            m_BGM[m_currentBGMNum].Play();
            m_isUnlimitedFire = false;
            PlayerShoot.instance.SetUnlimitedFire(m_isUnlimitedFire);
            m_timerUnlimitedFire = 0;
            m_unlimitedFireImage.SetActive(false);
            SelectGun(0);
            StartUnlimitedFireCoolDown();
        }
    }
    private void StartUnlimitedFireCoolDown()
    {
        // The cooldown reuses m_timerUnlimitedFire, starting from zero.
        m_timerUnlimitedFire = 0;
        m_isUnlimitedFireInCoolDown = true;
        m_unlimitedFireCoolDownImage.gameObject.SetActive(true);
        m_unlimitedFireCoolDownText.gameObject.SetActive(true);
    }
    private void UnlimitedFireCoolDown()
    {
        m_timerUnlimitedFire += Time.deltaTime;
        // Fill runs from 1 to 0 and the label shows seconds left rounded by "f0": with a 40 s
        // cooldown and 12.6 s passed, fill is 0.685 and 27.4 shows as "27s".
        m_unlimitedFireCoolDownImage.fillAmount = 1 - m_timerUnlimitedFire / m_timeUnlimitedFireCoolDown;
        m_unlimitedFireCoolDownText.text = (m_timeUnlimitedFireCoolDown - m_timerUnlimitedFire).ToString("f0") + "s";
        if (m_timerUnlimitedFire >= m_timeUnlimitedFireCoolDown)
        {
            m_isUnlimitedFireInCoolDown = false;
            m_timerUnlimitedFire = 0;
            m_unlimitedFireCoolDownImage.gameObject.SetActive(false);
            m_unlimitedFireCoolDownText.gameObject.SetActive(false);
        }
    }

    private void FlashBombTimer()
    {
        // The effect lasts m_timeFlashBomb seconds; the cooldown starts only after that.
        m_timerFlashBomb += Time.deltaTime;
        if (m_timerFlashBomb >= m_timeFlashBomb)
        {
            m_isFlashBomb = false;
            m_timerFlashBomb = 0;
            StartFlashBombCoolDown();
        }
    }
    private void FlashBombCoolDown()
    {
        // Same fill and label scheme as the unlimited-fire cooldown, over m_timeFlashBombCoolDown.
        m_timerFlashBomb += Time.deltaTime;
        m_flashBombCoolDownImage.fillAmount = 1 - m_timerFlashBomb / m_timeFlashBombCoolDown;
        m_flashBombCoolDownText.text = (m_timeFlashBombCoolDown - m_timerFlashBomb).ToString("f0") + "s";
        if (m_timerFlashBomb >= m_timeFlashBombCoolDown)
        {
            m_isFlashBombInCoolDown = false;
            m_timerFlashBomb = 0;
            m_flashBombCoolDownImage.gameObject.SetActive(false);
            m_flashBombCoolDownText.gameObject.SetActive(false);
        }
    }
    private void StartCureCoolDown()
    {
        // Cure has no active phase; its cooldown starts the moment it is used.
        m_timerCureCoolDown = 0;
        m_isCureInCoolDown = true;
        m_cureImageCoolDown.gameObject.SetActive(true);
        m_cureTextCoolDown.gameObject.SetActive(true);
    }
    private void CureCoolDown()
    {
        // Fill and label as in the other cooldowns, over m_timeCureCoolDown.
        m_timerCureCoolDown += Time.deltaTime;
        m_cureImageCoolDown.fillAmount = 1 - m_timerCureCoolDown / m_timeCureCoolDown;
        m_cureTextCoolDown.text = (m_timeCureCoolDown - m_timerCureCoolDown).ToString("f0") + "s";
        if (m_timerCureCoolDown >= m_timeCureCoolDown)
        {
            m_isCureInCoolDown = false;
            m_timerCureCoolDown = 0;
            m_cureImageCoolDown.gameObject.SetActive(false);
            m_cureTextCoolDown.gameObject.SetActive(false);
        }
    }
    private void StartFlashBombCoolDown()
    {
        m_timerFlashBomb = 0;
        m_isFlashBombInCoolDown = true;
        m_flashBombCoolDownImage.gameObject.SetActive(true);
        m_flashBombCoolDownText.gameObject.SetActive(true);
    }
    //导弹
    private void StartMissileHitCoolDown()
    {
        // Missile hit also goes straight into cooldown on use.
        m_timerMissileCoolDown = 0;
        m_isMissileHitInCoolDown = true;
        m_missileHitImageCoolDown.gameObject.SetActive(true);
        m_missileHitTextCoolDown.gameObject.SetActive(true);
    }
    private void MissileHitCoolDown()
    {
        m_timerMissileCoolDown += Time.deltaTime;
        m_missileHitImageCoolDown.fillAmount = 1 - m_timerMissileCoolDown / m_timeMissileHitCoolDown;
        m_missileHitTextCoolDown.text = (m_timeMissileHitCoolDown - m_timerMissileCoolDown).ToString("f0") + "s";
        if (m_timerMissileCoolDown >= m_timeMissileHitCoolDown)
        {
            m_timerMissileCoolDown = 0;
            m_isMissileHitInCoolDown = false;
            m_missileHitImageCoolDown.gameObject.SetActive(false);
            m_missileHitTextCoolDown.gameObject.SetActive(false);
        }
    }
    //获得子弹
    public void CoinBuyBullet(GunType gunType, int gunNum, int bulletNum)
    {
        // Rifle and shotgun use their inspector prices, missile leaves without buying, and any
        // other type keeps price 0, so that purchase goes through at no cost.
        int price = 0;
        if (gunType == GunType.AssaultRifle)
        {
            price = m_assaultRifleBulletPrice;
        }
        else if (gunType == GunType.ShotGun)
        {
            price = m_shotGunBulletPrice;
        }
        else if (gunType == GunType.Missile)
        {
            return;
        }
        // The price comes off m_coinAllNum only, so CheckCoinNumS counts the display down while
        // m_tempCoinAllNum stays. PlayerShoot adds the bullets and the first free minus popup
        // shows the price at a fixed local position; with no popup free the purchase still
        // happens.
        if (m_coinAllNum >= price)
        {
            m_coinAllNum -= price;
            PlayerShoot.instance.AddBullet(gunNum, bulletNum);
            for (int i = 0; i < m_coinMinusList.Count; i++)
            {
                if (!m_coinMinusList[i].activeSelf)
                {
                    m_coinMinusList[i].SetActive(true);
                    m_coinMinusList[i].transform.localPosition = new Vector3(0, -180, 0);
                    m_coinMinusList[i].GetComponent<AddBulletFade>().StartFade(price, TextType.ContinusoulyHeadShot);
                    break;
                }
            }
        }
        else
        {
            // Not enough coins: the VIP panel opens when PlayerState._isIniShowWindow is not 1 and
            // AldeniaManager.fightbananer is set, otherwise the gold panel. Both pause the game.
            if (PlayerState.self._isIniShowWindow != 1 && AldeniaManager.fightbananer)
            {
                ShowVIPPanel();
            }
            else
            {
                ShowBuyGoldPanel();
            }
        }
    }

    public void ShowBuyGoldPanel()
    {
        // Pauses by time scale and mutes; OnClickCloseGoldPanel sets both back to 1 rather than to
        // a saved volume.
        Time.timeScale = 0;
        AudioListener.volume = 0f;
        _buyGoldPage.SetActive(true);
    }

    public void OnClickBuyGold()
    {
        // The callback runs on a successful purchase: it unpauses, tells PlayerState, closes the
        // panel, then adds 4000 to both the live total and the loss snapshot so the gold survives
        // a loss, and sets the display straight to the new total with no count-up.
        Payment.self.SetBuy(1, () =>
        {
            Time.timeScale = 1;
            AudioListener.volume = 1;
            PlayerState.self.BuyGoldOfFight();
            OnClickCloseGoldPanel();
            m_coinAllNum += 4000;
            m_tempCoinAllNum += 4000;
            m_currentCoinNum = m_coinAllNum;
            ChargeLog log = new ChargeLog();
            log.uiPos = 2;
            PlayerState.self.ChargeControl2(1, log);
        });
    }

    public void OnClickCloseGoldPanel()
    {
        _buyGoldPage.SetActive(false);
        Time.timeScale = 1;
        AudioListener.volume = 1f;
    }

    public void ShowVIPPanel()
    {
        // Same pause and mute as the gold panel.
        Time.timeScale = 0;
        AudioListener.volume = 0f;
        m_vipPanel.SetActive(true);
    }

    public void OnClickBuyVIP()
    {
        // On success it unpauses, records VIP in PlayerState and closes the panel; SetBulletsNum
        // then shows 9999 reserve for non-missile guns and CaculateAccountData triples the shown
        // experience.
        Payment.self.SetBuy(14, () =>
        {
            Time.timeScale = 1;
            AudioListener.volume = 1;
            PlayerState.self.SetVipIsBuy();
            OnClickCloseVIPPanel();
            ChargeLog log = new ChargeLog();
            log.uiPos = 6;
            PlayerState.self.ChargeControl2(14, log);
        });
    }

    public void OnClickCloseVIPPanel()
    {
        m_vipPanel.SetActive(false);
        Time.timeScale = 1;
        AudioListener.volume = 1f;
    }

    public void AddRewardBullet(GunType gunType, int bulletsNum, Vector3 pos)
    {
        // Only rifle and shotgun pickups get a popup, placed at the screen point converted by the
        // UI camera; other types or a full pool show nothing.
        if (gunType == GunType.AssaultRifle)
        {
            for (int i = 0; i < m_addAssaultRifleBulletList.Count; i++)
            {
                if (!m_addAssaultRifleBulletList[i].activeSelf)
                {
                    m_addAssaultRifleBulletList[i].SetActive(true);
                    m_addAssaultRifleBulletList[i].transform.position = m_uiCamera.ScreenToWorldPoint(pos);
                    m_addAssaultRifleBulletList[i].GetComponent<AddBulletFade>().StartFade(bulletsNum, TextType.ContinusoulyHeadShot);
                    break;
                }
            }
        }
        else if (gunType == GunType.ShotGun)
        {
            for (int i = 0; i < m_addShotGunBulletList.Count; i++)
            {
                if (!m_addShotGunBulletList[i].activeSelf)
                {
                    m_addShotGunBulletList[i].SetActive(true);
                    m_addShotGunBulletList[i].transform.position = m_uiCamera.ScreenToWorldPoint(pos);
                    m_addShotGunBulletList[i].GetComponent<AddBulletFade>().StartFade(bulletsNum, TextType.ContinusoulyHeadShot);
                    break;
                }
            }
        }
    }

    public void CoinAudioPlay()
    {
        m_coinAduio.Play();
    }

    //金币
    public IEnumerator CoinMove1(Vector3 startPos, Vector3 upPos, int coinNum)
    {
        // Waits m_coinDelayTime of scaled time, then launches the first idle coin from startPos.
        // upPos.z is set to 500 before conversion because ScreenToWorldPoint reads z as distance
        // from the camera, which fixes the depth of the flight target.
        yield return new WaitForSeconds(m_coinDelayTime);
        for (int i = 0; i < m_coinList.Count; i++)
        {
            if (!m_coinList[i].activeSelf)
            {
                m_coinList[i].transform.position = m_uiCamera.GetComponent<Camera>().ScreenToWorldPoint(startPos);
                upPos.z = 500;
                m_coinList[i].SetActive(true);
                upPos = m_uiCamera.GetComponent<Camera>().ScreenToWorldPoint(upPos);
                m_coinList[i].GetComponent<CoinMove>().StartMove(upPos, coinNum);
                break;
            }
        }
    }

    //钻石
    public void DiamondMove(Vector3 startPos, Vector3 upPos)
    {
        // Each call adds 100 until the current count reaches the total, e.g. 200 of 300 becomes
        // 300 and the next call returns. The digit images are not redrawn here.
        if (m_currentDiamondNum >= m_allDiamondNum)
        {
            return;
        }
        m_currentDiamondNum += 100;
        for (int i = 0; i < m_diamondMoveList.Count; i++)
        {
            if (!m_diamondMoveList[i].activeSelf)
            {
                m_diamondMoveList[i].transform.position = m_uiCamera.GetComponent<Camera>().ScreenToWorldPoint(startPos);
                m_diamondMoveList[i].SetActive(true);
                upPos = m_uiCamera.GetComponent<Camera>().ScreenToWorldPoint(upPos);
                m_diamondMoveList[i].GetComponent<DiamondMove>().StartMove(upPos);
                break;
            }
        }
    }
    public void ShowDiamondNum()
    {
        // Draws current and total with the bullet digit sprites; digits fill images from the left
        // and spare images hide.
        char[] nums = m_currentDiamondNum.ToString().ToCharArray();
        for (int i = 0; i < m_diamondPreImage.Length; i++)
        {
            if (i >= nums.Length)
            {
                m_diamondPreImage[i].gameObject.SetActive(false);
                continue;
            }
            m_diamondPreImage[i].gameObject.SetActive(true);
            m_diamondPreImage[i].sprite = m_gunBulletNumSprite[int.Parse(nums[i].ToString())];
        }
        nums = m_allDiamondNum.ToString().ToCharArray();
        for (int i = 0; i < m_diamondAfterImage.Length; i++)
        {
            if (i >= nums.Length)
            {
                m_diamondAfterImage[i].gameObject.SetActive(false);
                continue;
            }
            m_diamondAfterImage[i].gameObject.SetActive(true);
            m_diamondAfterImage[i].sprite = m_gunBulletNumSprite[int.Parse(nums[i].ToString())];
        }
    }
    //金币上方动画
    public void ShowAddCoin(Vector3 pos, int num)
    {
        // Every coin popup adds to m_accountAllMoney, the sum the win screen counts up to.
        // Placement is pos plus m_addCoinOffset in world space, with no camera conversion.
        m_accountAllMoney += num;
        for (int i = 0; i < m_addCoinList.Count; i++)
        {
            if (!m_addCoinList[i].activeSelf)
            {
                m_addCoinList[i].transform.position = pos + m_addCoinOffset;
                m_addCoinList[i].SetActive(true);
                m_addCoinList[i].GetComponent<AddCoinFade>().StartFade(num);
                break;
            }
        }
    }

    //子弹
    private void InitBullet()
    {
        // First the shell pools: m_extraBulltNum inactive copies per type, each given a BulletHide
        // with m_time 2.0.
        for (int i = 0; i < m_extraBulltNum; i++)
        {
            GameObject tempBulletObject = Instantiate(m_pistolBullet) as GameObject;
            tempBulletObject.transform.parent = m_pistolBullet.transform.parent;
            tempBulletObject.SetActive(false);
            tempBulletObject.transform.localScale = m_pistolBullet.transform.localScale;
            tempBulletObject.AddComponent<BulletHide>();
            tempBulletObject.GetComponent<BulletHide>().m_time = 2.0f;
            m_pistolBulletTempList.Add(tempBulletObject);
            tempBulletObject = Instantiate(m_assaultRifleBullet) as GameObject;
            tempBulletObject.transform.parent = m_assaultRifleBullet.transform.parent;
            tempBulletObject.SetActive(false);
            tempBulletObject.transform.localScale = m_assaultRifleBullet.transform.localScale;
            tempBulletObject.AddComponent<BulletHide>();
            tempBulletObject.GetComponent<BulletHide>().m_time = 2.0f;
            m_assaultRifleBulletTempList.Add(tempBulletObject);
            tempBulletObject = Instantiate(m_gatlinBullet) as GameObject;
            tempBulletObject.transform.parent = m_gatlinBullet.transform.parent;
            tempBulletObject.SetActive(false);
            tempBulletObject.transform.localScale = m_gatlinBullet.transform.localScale;
            tempBulletObject.AddComponent<BulletHide>();
            tempBulletObject.GetComponent<BulletHide>().m_time = 2.0f;
            m_gatlinBulletTempList.Add(tempBulletObject);
            tempBulletObject = Instantiate(m_shotGunBullet) as GameObject;
            tempBulletObject.transform.parent = m_shotGunBullet.transform.parent;
            tempBulletObject.SetActive(false);
            tempBulletObject.transform.localScale = m_shotGunBullet.transform.localScale;
            tempBulletObject.AddComponent<BulletHide>();
            tempBulletObject.GetComponent<BulletHide>().m_time = 2.0f;
            m_shotGunBulletTempList.Add(tempBulletObject);
            tempBulletObject = Instantiate(m_missileBullet) as GameObject;
            tempBulletObject.transform.parent = m_missileBullet.transform.parent;
            tempBulletObject.SetActive(false);
            tempBulletObject.transform.localScale = m_missileBullet.transform.localScale;
            tempBulletObject.AddComponent<BulletHide>();
            tempBulletObject.GetComponent<BulletHide>().m_time = 2.0f;
            m_missileBulletTempList.Add(tempBulletObject);
        }
        GunDataS[] gunData = PlayerShoot.instance.m_gunData;
        GunDataS unlimitedFireData = PlayerShoot.instance.m_unlimitedFireGunData;
        // Then the rows: m_maxShowBulletNum active icons each for pistol, rifle, shotgun and
        // missile, each m_bulletGap above the last. With a gap of 12 the icon at i = 3 sits 36
        // units above the template.
        for (int i = 0; i < m_maxShowBulletNum; i++)
        {
            GameObject tempBulletObject = Instantiate(m_pistolBullet) as GameObject;
            tempBulletObject.transform.parent = m_pistolBullet.transform.parent;
            tempBulletObject.SetActive(true);
            tempBulletObject.transform.localScale = m_pistolBullet.transform.localScale;
            tempBulletObject.transform.localPosition = m_pistolBullet.transform.localPosition + new Vector3(0, i * m_bulletGap, 0);
            m_pistolBulletList.Add(tempBulletObject);
            tempBulletObject = Instantiate(m_assaultRifleBullet) as GameObject;
            tempBulletObject.transform.parent = m_assaultRifleBullet.transform.parent;
            tempBulletObject.SetActive(true);
            tempBulletObject.transform.localScale = m_assaultRifleBullet.transform.localScale;
            tempBulletObject.transform.localPosition = m_assaultRifleBullet.transform.localPosition + new Vector3(0, i * m_bulletGap, 0);
            m_assaultRifleBulletList.Add(tempBulletObject);
            tempBulletObject = Instantiate(m_shotGunBullet) as GameObject;
            tempBulletObject.transform.parent = m_shotGunBullet.transform.parent;
            tempBulletObject.SetActive(true);
            tempBulletObject.transform.localScale = m_shotGunBullet.transform.localScale;
            tempBulletObject.transform.localPosition = m_shotGunBullet.transform.localPosition + new Vector3(0, i * m_bulletGap, 0);
            m_shotGunBulletList.Add(tempBulletObject);
            tempBulletObject = Instantiate(m_missileBullet) as GameObject;
            tempBulletObject.transform.parent = m_missileBullet.transform.parent;
            tempBulletObject.SetActive(true);
            tempBulletObject.transform.localScale = m_missileBullet.transform.localScale;
            tempBulletObject.transform.localPosition = m_missileBullet.transform.localPosition + new Vector3(0, i * m_bulletGap, 0);
            m_missileBulletList.Add(tempBulletObject);
        }

        // The gatlin row matches the unlimited-fire magazine capped at m_maxShowBulletNum: a 200
        // magazine with a cap of 30 gives 30 icons, a 20 magazine gives 20.
        for (int i = 0; i < unlimitedFireData.m_magazineSize; i++)
        {
            if (i >= m_maxShowBulletNum) break;
            GameObject tempBulletObject = Instantiate(m_gatlinBullet) as GameObject;
            tempBulletObject.transform.parent = m_gatlinBullet.transform.parent;
            tempBulletObject.SetActive(true);
            tempBulletObject.transform.localScale = m_gatlinBullet.transform.localScale;
            tempBulletObject.transform.localPosition = m_gatlinBullet.transform.localPosition + new Vector3(0, i * m_bulletGap, 0);
            m_gatlinBulletList.Add(tempBulletObject);
        }
        // Full magazine for every gun without consumption, so only visibility changes and no
        // shells fly.
        for (int i = 0; i < m_gunData.Length; i++)
        {
            SetBulletsNum(i, m_gunData[i].m_magazineSize, m_gunData[i].m_magazineSize, false);
        }
    }

    private void InitTouchParticle()
    {
        // Generic and gatlin pools: template plus 20 clones each.
        m_touchParticle.SetActive(false);
        m_touchList.Add(m_touchParticle);

        for (int i = 0; i < 20; i++)
        {
            GameObject go = Instantiate(m_touchParticle) as GameObject;
            go.transform.SetParent(m_touchParticle.transform.parent);
            go.SetActive(false);
            m_touchList.Add(go);
        }

        m_gatlinTouchParticle.SetActive(false);
        m_gatlinTouchList.Add(m_gatlinTouchParticle);

        for (int i = 0; i < 20; i++)
        {
            GameObject go = Instantiate(m_gatlinTouchParticle) as GameObject;
            go.transform.SetParent(m_gatlinTouchParticle.transform.parent);
            go.SetActive(false);
            m_gatlinTouchList.Add(go);
        }

		// Pools for gun IDs 10 and 6, template plus 20 clones each, stored in m_touchParticleDic.
		List<GameObject> list1 = new List<GameObject>();
		m_MG4TouchParticle.SetActive(false);
		list1.Add(m_MG4TouchParticle);
		for (int i = 0; i < 20; i++)
		{
            GameObject go = Instantiate(m_MG4TouchParticle) as GameObject;
			go.transform.SetParent(m_MG4TouchParticle.transform.parent);
			go.SetActive(false);
			list1.Add(go);
		}

		m_touchParticleDic.Add(10, list1);
		List<GameObject> list2 = new List<GameObject>();
		m_yelloShotGunTouchParticle.SetActive(false);
		list2.Add(m_yelloShotGunTouchParticle);
		for (int i = 0; i < 20; i++)
		{
            GameObject go = Instantiate(m_yelloShotGunTouchParticle) as GameObject;
			go.transform.SetParent(m_yelloShotGunTouchParticle.transform.parent);
			go.SetActive(false);
			list2.Add(go);
		}

        m_touchParticleDic.Add(6, list2);
    }
    public void SetTouchParticle(Vector3 viewPort, GunType gunType)
    {
		// Viewport fractions (0 to 1) are scaled by the parent rect size to get a local position
		// from the parent's pivot: on a 1280 by 720 rect, (0.5, 0.25) gives (640, 180). Gatlin
		// uses its own pool, every other type the generic one.
		if (gunType != GunType.Gatlin)
		{
			for (int i = 0; i < m_touchList.Count; i++)
			{
				if (!m_touchList[i].activeSelf)
				{
					RectTransform rt = m_touchParticle.transform.parent.GetComponent<RectTransform>();
					m_touchList[i].transform.localPosition = new Vector3(rt.rect.width * viewPort.x, rt.rect.height * viewPort.y, 0);
					m_touchList[i].SetActive(true);
					break;
				}
			}
		}
		else if (gunType == GunType.Gatlin)
		{
			for (int i = 0; i < m_gatlinTouchList.Count; i++)
			{
				if (!m_gatlinTouchList[i].activeSelf)
				{
					RectTransform rt = m_gatlinTouchParticle.transform.parent.GetComponent<RectTransform>();
					m_gatlinTouchList[i].transform.localPosition = new Vector3(rt.rect.width * viewPort.x, rt.rect.height * viewPort.y, 0);
					m_gatlinTouchList[i].SetActive(true);
					break;
				}
			}
		}
	}

	public void SetTouchParticle(Vector3 viewPort, int gunID)
	{
		// Unknown IDs show nothing; known ones use the first idle effect in that gun's list,
		// placed the same way.
		if (!m_touchParticleDic.ContainsKey(gunID))
		{
			print("不存在ID为" + gunID + "的枪");
			return;
		}
		for (int i = 0; i < m_touchParticleDic[gunID].Count; i++)
		{
			if (!m_touchParticleDic[gunID][i].activeSelf)
			{
				RectTransform rt = m_touchParticleDic[gunID][i].transform.parent.GetComponent<RectTransform>();
				m_touchParticleDic[gunID][i].transform.localPosition = new Vector3(rt.rect.width * viewPort.x, rt.rect.height * viewPort.y, 0);
				m_touchParticleDic[gunID][i].SetActive(true);
				break;
			}
		}
	}

	private void InitShotGunTouchParticle()
    {
        // Template plus 15 clones.
        m_shotGunParticle.SetActive(false);
        m_shotGunParticleList.Add(m_shotGunParticle);
        for (int i = 0; i < 15; i++)
        {
            GameObject go = Instantiate(m_shotGunParticle) as GameObject;
            go.transform.SetParent(m_shotGunParticle.transform.parent);
            go.transform.localScale = Vector3.one;
            go.SetActive(false);
            m_shotGunParticleList.Add(go);
        }
    }
    public void SetShotGunTouchParticle(Vector3 viewPort)
    {
        // Same placement rule as SetTouchParticle, using the shotgun pool.
        for (int i = 0; i < m_shotGunParticleList.Count; i++)
        {
            if (!m_shotGunParticleList[i].activeSelf)
            {
                RectTransform rt = m_shotGunParticle.transform.parent.GetComponent<RectTransform>();
                m_shotGunParticleList[i].transform.localPosition = new Vector3(rt.rect.width * viewPort.x, rt.rect.height * viewPort.y, 0);
                m_shotGunParticleList[i].SetActive(true);
                break;
            }
        }
    }



    //结算
    public void CaculateAccountData(bool state)
    {
        // Must run before Account, which reads m_missionTime for the loss screen. Mission time is
        // whole seconds of m_timerGame; level, progress and the experience needed for the next
        // level come from PlayerState.
        m_missionTime = (int)m_timerGame;
        m_leftHealthNum = (int)PlayerHealth.instance.CurrentHealthNum;
        m_currentDegree = PlayerState.self.GetCurrentGradeOfRole();
        m_currentExp = PlayerState.self.GetExpOfSchdule();
        m_currentDegreeAllExp = PlayerState.self.GetNeedExpOfNextGrade(m_currentDegree);
        m_addExpNum = PlayerState.self.GetLevelExp();
        m_tempExpNum = m_addExpNum;
        // Only the shown and animated reward is tripled for VIP; m_addExpNum, which goes to
        // DataCallBack, stays as read.
        if (PlayerState.self.GetIsVip())
        {
            m_tempExpNum *= 3;
        }
        m_passExpNum.text = m_tempExpNum.ToString();

        m_degreeText.text = m_currentDegree.ToString();
        m_degreeImage.fillAmount = m_currentExp / m_currentDegreeAllExp;
        // Level gold goes to both the win-screen tally and the live coin total.
        m_accountAllMoney += PlayerState.self.GetLevelGold();
        m_coinAllNum += PlayerState.self.GetLevelGold();
        int chargeNum = 0;
        if (!state)
        {
            // On a loss, coins go back to the total read at Start (plus gold paid for in the fight)
            // and no experience is given.
            m_coinAllNum = m_tempCoinAllNum;
            m_addExpNum = 0;
        }
        else
        {
            // On a win chargeNum is the diamonds gained this fight over the stored count. Stars:
            // one for winning, one for ending with at least 40% health, and a third on a boss
            // level for finishing within half the boss time, elsewhere for a headshot share of
            // kills at or above 0.1 + 0.02 times the level ID, capped at 0.6.
            chargeNum = m_currentDiamondNum - PlayerState.self.GetCanGetDiamondNum();
            m_accountStarNum++;
            float percent = PlayerHealth.instance.GetHealthPercent();
            if (percent >= 0.4f)
            {
                m_accountStarNum++;
            }
            if (SceneManager.instance.m_isBossScene)
            {
                if (m_bossTimer <= m_bossTime / 2)
                {
                    m_accountStarNum++;
                }
            }
            else
            {
                // Example: level 10 needs 0.3, so 12 headshots in 40 kills earns the star. With no
                // kills counted, zero headshots give NaN and no star, while any headshots give
                // infinity and a star.
                float killPercent = m_headShotNumAll / (float)m_enemyDownAllNum;
                float percentTemp = 0.1f + PlayerState.self.GetCurLevelId() * 0.02f;
                if (percentTemp >= 0.6f) percentTemp = 0.6f;
                if (killPercent >= percentTemp)
                {
                    m_accountStarNum++;
                }
            }
        }
        int win = 0;
        if (state) win = 1;


        // Stored skill counts are saved before the results go to PlayerState.DataCallBack with win
        // as 1 or 0.
        SkillNumAccount();
        PlayerState.self.DataCallBack(win, m_continuouslyHeadShotNumAll,m_headShotNumAll,
            m_hitBombNum, m_enemyDownAllNum, m_lovingHeartNum, m_coinAllNum, (int)m_addExpNum, chargeNum, m_accountStarNum);
    }
    public void Account(bool state)
    {
        // Stops every BGM track and input before showing the win or lose panel.
        for (int i = 0; i < m_BGM.Length; i++)
        {
            m_BGM[i].Stop();
        }
        m_touchPanel.SetActive(false);
        PlayerShoot.instance.StopAttack();
        m_accountPanel.SetActive(true);
        m_winPanel.SetActive(state);
        m_losePanel.SetActive(!state);
        if (!state)
        {
            m_loseKillEnemyNumText.text = m_enemyDownAllNum.ToString();
            // Loss time as zero-padded minutes and seconds: 125 s gives "02:05".
            int minutes = (int)m_missionTime / 60;
            int seconds = (int)m_missionTime % 60;
            if (minutes < 10)
            {
                m_loseMissionTimeText.text = "0" + minutes;
            }
            else
            {
                m_loseMissionTimeText.text = minutes.ToString();
            }
            m_loseMissionTimeText.text += ":";
            if (seconds < 10)
            {
                m_loseMissionTimeText.text += "0" + seconds;
            }
            else
            {
                m_loseMissionTimeText.text += seconds.ToString();
            }
        }
        else
        {
            // Rewards come as flat pairs of sprite index and count; up to three pairs fill slots
            // and the rest hide. [2, 50, 0, 3] fills two slots: sprite 2 with "50", sprite 0 with
            // "3".
            List<int> rewards = new List<int>();
            rewards = PlayerState.self.GetLevelRewards(m_accountStarNum);
            for (int i = 0; i < 3; i++)
            {
                if (i < rewards.Count / 2)
                {
                    m_rewardThings[i].gameObject.SetActive(true);
                    m_rewardThings[i].sprite = m_rewardThingsSprite[rewards[2 * i]];
                    m_rewardThingsNumText[i].GetComponent<Text>().text = rewards[2 * i + 1].ToString();
                }
                else m_rewardThings[i].gameObject.SetActive(false);
            }
            // Win tallies begin only after m_accountWinAnimTime, when Update starts calling
            // CheckAccountData; a loss never starts this chain.
            StartCoroutine(StartAccountCheckData());
            m_winAudio.Play();
        }
    }
    private IEnumerator StartAccountCheckData()
    {
        // WaitForSeconds uses scaled time, so a zero time scale holds the tallies back.
        yield return new WaitForSeconds(m_accountWinAnimTime);
        m_isAccountCaculate = true;
    }
    private void CheckAccountData()
    {
        // Each tally climbs at its own speed and is set exactly to its target once it gets there,
        // which lets the equality test below become true.
        if (m_tempHeadShotNumAll < m_headShotNumAll)
        {
            m_tempHeadShotNumAll += Time.deltaTime * m_headShotAllAddSpeed;
        }
        else
        {
            m_tempHeadShotNumAll = m_headShotNumAll;
        }
        if (m_tempContinuouslyHeadShotNumAll < m_continuouslyHeadShotNumAll)
        {
            m_tempContinuouslyHeadShotNumAll += Time.deltaTime * m_continuouslyHeadShotNumAllAddSpeed;
        }
        else
        {
            m_tempContinuouslyHeadShotNumAll = m_continuouslyHeadShotNumAll;
        }
        if (m_tempLeftHealthNum < m_leftHealthNum)
        {
            m_tempLeftHealthNum += Time.deltaTime * m_leftHealthNumAddSpeed;
        }
        else
        {
            m_tempLeftHealthNum = m_leftHealthNum;
        }
        if (m_tempMissionTime < m_missionTime)
        {
            m_tempMissionTime += Time.deltaTime * m_missionTimeAddSpeed;
        }
        else
        {
            m_tempMissionTime = m_missionTime;
        }
        m_headShotText.text = ((int)m_tempHeadShotNumAll).ToString();
        m_continuouslyHeadShotText.text = ((int)m_tempContinuouslyHeadShotNumAll).ToString();
        m_leftHealthNumText.text = ((int)m_tempLeftHealthNum).ToString();
        // Mission time drawn as zero-padded minutes and seconds, as on the loss screen.
        int minutes = (int)m_tempMissionTime / 60;
        int seconds = (int)m_tempMissionTime % 60;
        if (minutes < 10)
        {
            m_missionTimeText.text = "0" + minutes;
        }
        else
        {
            m_missionTimeText.text = minutes.ToString();
        }
        m_missionTimeText.text += ":";
        if (seconds < 10)
        {
            m_missionTimeText.text += "0" + seconds;
        }
        else
        {
            m_missionTimeText.text += seconds.ToString();
        }
        // When all four match, the coin and experience phase takes over and the coin text appears.
        if (m_tempHeadShotNumAll == m_headShotNumAll &&
            m_tempContinuouslyHeadShotNumAll == m_continuouslyHeadShotNumAll &&
            m_tempLeftHealthNum == m_leftHealthNum &&
            m_tempMissionTime == m_missionTime)
        {
            m_isAccountCaculate = false;
            m_isAccountCoinExpCaculate = true;
            m_coinNumText.SetActive(true);
            print("结算完毕");
        }
    }
    private void CheckAccountCoinExp()
    {
        // Coin tally climbs at m_accountAddCoinSpeed until it reaches m_accountAllMoney.
        if (m_accountTempCoinNum < m_accountAllMoney)
        {
            m_accountTempCoinNum += Time.deltaTime * m_accountAddCoinSpeed;
        }
        else
        {
            m_accountTempCoinNum = m_accountAllMoney;
        }
        // Experience moves from the reward pool into the bar at three times m_addExpSpeed: speed
        // 30 over a 0.02 s frame moves 1.8 points. At the threshold the bar resets to 0, the level
        // rises and both level labels update; points past the threshold in that frame are not
        // carried.
        if (m_tempExpNum > 0)
        {
            float tempa = Time.deltaTime * m_addExpSpeed * 3;
            m_tempExpNum -= tempa;
            m_currentExp += tempa;
            if (m_currentExp >= m_currentDegreeAllExp)
            {
                m_currentExp = 0;
                m_currentDegree++;
                m_currentDegreeAllExp = PlayerState.self.GetNeedExpOfNextGrade(m_currentDegree);
                m_degreeText.text = m_currentDegree.ToString();
                m_levelText.text = m_currentDegree.ToString();
            }
        }
        m_coinNumText.GetComponent<Text>().text = ((int)m_accountTempCoinNum).ToString();
        m_degreeImage.fillAmount = m_currentExp / m_currentDegreeAllExp;
        // Both finished: polling stops and the stars play.
        if (m_tempExpNum <= 0 && m_accountTempCoinNum >= m_accountAllMoney)
        {
            m_isAccountCoinExpCaculate = false;
            StartCoroutine(ShowAccountStar());
        }
    }
    private IEnumerator ShowAccountStar()
    {
        // Picks the 1, 2 or 3 star group; each star scales from 8 down to 1 with a sound, shakes
        // after 0.2 s, and the next follows. The continue button appears after the last star.
        GameObject[] stars = new GameObject[m_accountStarNum];
        int index = 0;
        if (m_accountStarNum == 1)
        {
            m_oneStar.SetActive(true);
            stars = m_oneStar.GetComponent<ObjectThing>().m_object;
        }
        else if (m_accountStarNum == 2)
        {
            m_twoStar.SetActive(true);
            stars = m_twoStar.GetComponent<ObjectThing>().m_object;
        }
        else if (m_accountStarNum == 3)
        {
            m_threeStar.SetActive(true);
            stars = m_threeStar.GetComponent<ObjectThing>().m_object;
        }
        while (index < stars.Length)
        {
            stars[index].SetActive(true);
            stars[index].transform.GetComponent<TweenScale>().from = new Vector3(8, 8, 8);
            stars[index].transform.GetComponent<TweenScale>().to = Vector3.one;
            stars[index].transform.GetComponent<TweenScale>().ResetToBeginning();
            stars[index].transform.GetComponent<TweenScale>().PlayForward();
            m_accountStarAudio.Play();
            yield return new WaitForSeconds(0.2f);
            stars[index].transform.DOShakePosition(0.2f, new Vector3(30, 30, 40), 80, 30, true);
            index++;
        }
        m_accountContinueButton.SetActive(true);
    }
    //刀光
    public void ShowSwordSlice()
    {
        m_swordSlice.SetActive(true);
    }
    //开火
    public void Shoot(PointerEventData ped)
    {
        // Auto-shoot ignores touches and single-shot guns fire once per press. The screen point
        // becomes a viewport fraction, (540, 960) on 1080 by 1920 giving (0.5, 0.5); PlayerShoot
        // reads the press flag and ViewPort to fire.
        if (PlayerShoot.instance.IsAutoShoot)
        {
            return;
        }
        m_isPressShoot = true;
        if (PlayerShoot.instance.GetCurrentGunShootType() == ShootTypeS.once)
        {
            if (m_isClickOnce) return;
            m_isClickOnce = true;
        }
        Vector2 pos = ped.position;
        Vector3 viewPort = new Vector3(pos.x / Screen.width, pos.y / Screen.height, 0);
        if (PlayerShoot.instance != null)
        {
            PlayerShoot.instance.m_isPressShoot = true;
            PlayerShoot.instance.ViewPort = viewPort;
        }
    }
    public void DragShoot(PointerEventData ped)
    {
        if (PlayerShoot.instance.IsAutoShoot)
        {
            return;
        }
        // Drags only aim while a press is held.
        if (!m_isPressShoot) return;
        if (PlayerShoot.instance.GetCurrentGunShootType() == ShootTypeS.once)
        {
            if (m_isClickOnce) return;
            m_isClickOnce = true;
        }
        Vector2 pos = ped.position;
        Vector3 viewPort = new Vector3(pos.x / Screen.width, pos.y / Screen.height, 0);
        if (PlayerShoot.instance != null)
        {
            PlayerShoot.instance.m_isPressShoot = true;
            PlayerShoot.instance.ViewPort = viewPort;
        }

    }
    //停止开火
    public void StopShoot(PointerEventData ped)
    {
        // Release clears both latches and stops PlayerShoot's attack.
        m_isPressShoot = false;
        if (PlayerShoot.instance.GetCurrentGunShootType() == ShootTypeS.once)
        {
            m_isClickOnce = false;
        }
        if (PlayerShoot.instance != null)
        {
            PlayerShoot.instance.StopAttack();
        }
        else
        {
            Debug.LogError("playershoot未初始化");
        }
    }
    //爱心
    public void ShowLovingHeart(Vector3 pos)
    {
        // Counts the heart toward its achievement, then moves the single heart object to the
        // screen point and starts its animation.
        UpdateLovingHeartNum();
        m_lovingHeart.transform.position = m_uiCamera.GetComponent<Camera>().ScreenToWorldPoint(pos);
        m_lovingHeart.SetActive(true);
        m_lovingHeart.GetComponent<LovingHeartMove>().Move();
    }
    //自动开火
    public void SetAutoFire()
    {
        if (PlayerShoot.instance != null)
        {
            PlayerShoot.instance.SetAutoFire();
        }
        else
        {
            Debug.LogError("PlayerShoot为初始化玩成");
        }
    }
    //不限子弹
    public void OnClickUnlimitedFire()
    {
        // Check order: with no uses left the buy panel opens even during a cooldown; an active or
        // cooling skill ignores the click; otherwise a free use goes before a stored one.
        if ((m_unlimitedFireNum + m_unlimitedFireSendNum) <= 0)
        {
            ShowBuyManSkill();
            return;
        }
        if (m_isUnlimitedFire || m_isUnlimitedFireInCoolDown) return;

        if (m_unlimitedFireSendNum > 0)
        {
            m_unlimitedFireSendNum -= 1;
        }
        else
        {
            m_unlimitedFireNum -= 1;
        }
        SetSkillNum();
        // Plays the yell and the special BGM, stops every normal track and swaps the bullet row to
        // gatlin while PlayerShoot runs unlimited fire; UnlimitedFireTimer reverses this.
        if (!m_unlimitedFireStartManYellAudio.isPlaying)
        {
            m_unlimitedFireStartManYellAudio.Play();

        }
        if (!m_unlimitedFireBGM.isPlaying)
        {
            m_unlimitedFireBGM.Play();
        }
        for (int i = 0; i < m_BGM.Length; i++)
        {
            m_BGM[i].Stop();
        }
        m_unlimitedFireImage.SetActive(true);
        m_isUnlimitedFire = true;
        m_unlimitedFireParticle.SetActive(true);
        PlayerShoot.instance.SetUnlimitedFire(m_isUnlimitedFire);
        m_timerUnlimitedFire = 0;
        m_pistolBulletParent.SetActive(false);
        m_assaultRifleBulletParent.SetActive(false);
        m_gatlinBulletParent.SetActive(true);
        m_shotGunBulletParent.SetActive(false);
        m_missileBulletParent.SetActive(false);
    }
    //闪光弹
    public void OnClickFlashBomb()
    {
        // Lock first, then uses, then active or cooling state; the effect runs for m_timeFlashBomb
        // seconds through FlashBombTimer while SceneManager dizzies every enemy at once.
        if (!PlayerState.self.GetSkillIsUnLock())
        {
            ShowBuyFlashBombSkillPanel();
            return;
        }
        if ((m_flashBombNum + m_flashBombSendNum) <= 0)
        {
            ShowBuyManSkill();
            return;
        }
        if (m_isFlashBomb || m_isFlashBombInCoolDown) return;

        if (m_flashBombSendNum > 0)
        {
            m_flashBombSendNum -= 1;
        }
        else
        {
            m_flashBombNum -= 1;
        }
        SetSkillNum();
        if (!m_flashBombAudio.isPlaying)
        {
            m_flashBombAudio.Play();
        }
        m_isFlashBomb = true;
        PlayerShoot.instance.ThrowFlashBomb();
        m_flashBombParticle.SetActive(true);
        SceneManager.instance.DizzyAllEnemy();
    }
    private void ShowBuyFlashBombSkillPanel()
    {
        m_buyFlashBombSkill.SetActive(true);
        Time.timeScale = 0;
        m_tempVolume = AudioListener.volume;
        AudioListener.volume = 0;
    }
    public void CloseUnlockFlashBombSkillPanel()
    {
        m_buyFlashBombSkill.SetActive(false);
        Time.timeScale = 1;
        AudioListener.volume = m_tempVolume;
    }
    public void UnlockFlashBombSkill()
    {
        // On purchase success: hide the lock, show the count, unlock in PlayerState and close the
        // panel, which also unpauses.
        Payment.self.SetBuy(11, () =>
        {
            m_flashBombLock.SetActive(false);
            m_flashBombNumText.gameObject.SetActive(true);
            PlayerState.self.SetManSkill2Unlock();
            CloseUnlockFlashBombSkillPanel();
            ChargeLog log = new ChargeLog();
            log.uiPos = 15;
            PlayerState.self.ChargeControl2(11, log);
        });
    }
    //导弹
    public void OnClickMissileHitEnemy()
    {
        // Uses are checked before cooldown; the cooldown starts at once and SceneManager hits
        // every enemy.
        if ((m_missileHitNum + m_missileHitSendNum) <= 0)
        {
            ShowBuyFemaleSkill();
            return;
        }
        if (m_isMissileHitInCoolDown) return;

        if (m_missileHitSendNum > 0)
        {
            m_missileHitSendNum -= 1;
        }
        else
        {
            m_missileHitNum -= 1;
        }

        SetSkillNum();
        StartMissileHitCoolDown();
        SceneManager.instance.MissileHitAllEnemy();
        PlayerShoot.instance.PlayLaunchMissileAudio();
    }
    //关闭试玩界面
    public void OnClickCloseTrialGun()
    {
        // Closes the sell panel opened by SetTrialGun(false, …) and restores the volume saved
        // there.
        m_trialGunSellPanel.SetActive(false);
        Time.timeScale = 1;
        AudioListener.volume = m_tempVolume;
    }
    //治疗
    public void OnClickCureHealth()
    {

        // Same spending order as missile hit; heals 500 through PlayerHealth and starts the
        // cooldown.
        if ((m_cureNum + m_cureSendNum) <= 0)
        {
            ShowBuyFemaleSkill();
            return;
        }
        if (m_isCureInCoolDown) return;

        if (m_cureSendNum > 0)
        {
            m_cureSendNum -= 1;
        }
        else
        {
            m_cureNum -= 1;
        }
        SetSkillNum();
        StartCureCoolDown();
        PlayerHealth.instance.AddHp(500);
    }
    public void OnClickGunStrenthOrRoleStrenthOrBackHomePage(int num)
    {
        // Saves the target page and unpauses before LoadLevel; Application.LoadLevel switches
        // scene at the end of the frame, so the code below still runs. num 2 returns without
        // refreshing data or logging.
        PlayerState.self.SetTargetPage(num);
        Time.timeScale = 1;
        Application.LoadLevel("LoadingScene");
        if (num == 2)//返回主城
        {
            return;
        }
        else//枪升级或者角色升级,打开背包和装备界面
        {
            // Other pages refresh PlayerState data and send a DeathLog.
            PlayerState.self.CurDataGet();
            //死亡打点B
            DeathLog  dlog = new DeathLog();
            dlog.score = 0;
            dlog.distance = 0;
            dlog.capterLevel = PlayerState.self.GetCurLevelId();
            dlog.reviveCnt = m_reviveTimes;
            dlog.itemConsume = "0";
            dlog.diamond = PlayerState.self._diamondNum;
            dlog.result = PlayerState.self._isVectory;
            dlog.itemHave = "0";
            dlog.achieveStar = m_accountStarNum;
            dlog.coinGet = (int)m_accountTempCoinNum;
            // (t % 60) + (t / 60 * 60) equals t for whole non-negative t: 125 gives 5 + 120 = 125.
            dlog.capterTime = (int)m_missionTime % 60 + (int)m_missionTime / 60 * 60;
            dlog.hard = PlayerState.self.GetLevelDifficultyValue();
            dlog.heroProperty = "0";
            Logment.self.setDeathLog(dlog);
        }
    }
    public void OnClickPause()
    {
        // Pausing zeroes both time scale and volume.
        m_pausePanel.SetActive(true);
        Time.timeScale = 0;
        AudioListener.volume = 0;
    }
    public void OnClickContinue()
    {
        m_pausePanel.SetActive(false);
        Time.timeScale = 1;
        // Volume comes back only while the sound-on icon shows, so a muted player stays muted;
        // OnClickMusicToggle only swaps icons and takes effect here.
        if (m_soundOpen.activeSelf)
        {
            AudioListener.volume = 1;
        }
    }
    public void OnClickMusicToggle(bool state)
    {
        m_soundClose.SetActive(!state);
        m_soundOpen.SetActive(state);
    }
    //示例枪
    public void SetTrialGun(bool state, int gunID)
    {
        // Records trial state and ID, resets the trial timer, and looks up the gun's data in
        // PlayerState by ID.
        m_isTrialGun = state;
        GunDataS gun = PlayerState.self.GetOneGunData(gunID);
        m_timerTrialGun = 0;
        m_trialGunID = gunID;
        if (state)
        {
            // Guns 10 and 6 each play their own congratulation object; the bullet row then
            // switches to the trial gun's type.
            if (gunID == 10)
            {
                m_yongShi.SetActive(state);
                m_yongShi.GetComponent<CongratulationGetTrialGun>().Play();
            }
            else if (gunID == 6)
            {
                m_tuMo.SetActive(true);
                m_tuMo.GetComponent<CongratulationGetTrialGun>().Play();
            }
            m_pistolBulletParent.SetActive(false);
            m_assaultRifleBulletParent.SetActive(false);
            m_gatlinBulletParent.SetActive(false);
            m_shotGunBulletParent.SetActive(false);
            m_missileBulletParent.SetActive(false);
            if (gun.m_gunType == GunType.Pistol)
            {
                m_pistolBulletParent.SetActive(true);
            }
            else if (gun.m_gunType == GunType.AssaultRifle)
            {
                m_assaultRifleBulletParent.SetActive(true);
            }
            else if (gun.m_gunType == GunType.ShotGun)
            {
                m_shotGunBulletParent.SetActive(true);
            }
            else if (gun.m_gunType == GunType.Missile)
            {
                m_missileBulletParent.SetActive(true);
            }
            else if (gun.m_gunType == GunType.Gatlin)
            {
                m_gatlinBulletParent.SetActive(true);
            }
            // Starting a trial ends unlimited fire with no cooldown and without restarting the
            // normal BGM.
            if (m_isUnlimitedFire)
            {
                m_unlimitedFireBGM.Stop();
                m_isUnlimitedFire = false;
                PlayerShoot.instance.SetUnlimitedFire(m_isUnlimitedFire);
                m_timerUnlimitedFire = 0;
                m_unlimitedFireImage.SetActive(false);
            }
        }
        else if (PlayerState.self._isIniShowWindow != 1 && AldeniaManager.fightbananer)
        {
            // End of trial: when PlayerState._isIniShowWindow is not 1 and
            // AldeniaManager.fightbananer is set, a sell panel with the rifle or shotgun variant
            // pauses the game, saving volume for OnClickCloseTrialGun.
            m_trialGunSellPanel.SetActive(true);
            m_shotGunTrialPanel.SetActive(false);
            m_assaultRifleTrialPanel.SetActive(false);
            if (gun.m_gunType == GunType.AssaultRifle)
            {
                m_assaultRifleTrialPanel.SetActive(true);
            }
            else if (gun.m_gunType == GunType.ShotGun)
            {
                m_shotGunTrialPanel.SetActive(true);
            }
            Time.timeScale = 0;
            m_tempVolume = AudioListener.volume;
            AudioListener.volume = 0;

        }
    }
    //换枪
    public void SelectGun(int i)
    {
        // i is a slot position, not an m_gunData index. Calls are refused during a trial, for
        // slots past the gun count, during unlimited fire and while PlayerShoot's double-touch
        // lock is set; this method sets that lock, so another call returns until it is cleared.
        if (m_isTrialGun)
        {
            return;
        }
        if (i >= m_gunData.Length)
        {
            return;
        }
        if (m_isUnlimitedFire)
        {
            return;
        }
		if (PlayerShoot.instance.IsLimitedDoubleTouch)
		{
			return;
		}
        if (i != 0)
        {
            m_chooseGunAudio.Play();
        }
        if (PlayerShoot.instance != null)
        {
			PlayerShoot.instance.IsLimitedDoubleTouch = true;
			bool temp = false;
            // PlayerShoot gets the gun index from the slot plus a flag that is true for slot 0,
            // the gun already in hand; only other slots play the switch sound and the scale tween.
            if (i == 0)
            {
                temp = true;
            }
            PlayerShoot.instance.SelectGun(m_gunOrder[i], temp);
        }
        else
        {
            Debug.Log("PlayerShoot未初始化完成");
        }
        // Swaps the chosen slot into slot 0: [0, 1, 2] with i = 2 becomes [2, 1, 0], so the
        // previous gun takes the emptied slot.
        int num = m_gunOrder[0];
        m_gunOrder[0] = m_gunOrder[i];
        m_gunOrder[i] = num;
        PlayerShoot.instance.SetBulletsNum();
        // Redraws slot icons from the new order, then shows only the bullet row of the gun now in
        // slot 0.
        for (int j = 0; j < m_gunData.Length; j++)
        {
            m_gun[j].sprite = m_gunSprite[m_gunData[m_gunOrder[j]].m_gunID];
        }
        if (i != 0)
        {
            m_gun[0].GetComponent<TweenScaleS>().DoScale();
        }
        //换子弹
        m_pistolBulletParent.SetActive(false);
        m_assaultRifleBulletParent.SetActive(false);
        m_gatlinBulletParent.SetActive(false);
        m_shotGunBulletParent.SetActive(false);
        m_missileBulletParent.SetActive(false);
        if (m_gunData[m_gunOrder[0]].m_gunType == GunType.Pistol)
        {
            m_pistolBulletParent.SetActive(true);
        }
        else if (m_gunData[m_gunOrder[0]].m_gunType == GunType.AssaultRifle)
        {
            m_assaultRifleBulletParent.SetActive(true);
        }
        else if (m_gunData[m_gunOrder[0]].m_gunType == GunType.Gatlin)
        {
            m_gatlinBulletParent.SetActive(true);
        }
        else if (m_gunData[m_gunOrder[0]].m_gunType == GunType.ShotGun)
        {
            m_shotGunBulletParent.SetActive(true);
        }
        else if (m_gunData[m_gunOrder[0]].m_gunType == GunType.Missile)
        {
            m_missileBulletParent.SetActive(true);
        }
    }

    public void SetGatlinBullet()
    {
        // Ejects a shell from the top gatlin icon, the last in the list, with fixed force and
        // spin; nothing happens when every shell is in flight.
        for (int i = 0; i < m_gatlinBulletTempList.Count; i++)
        {
            if (!m_gatlinBulletTempList[i].activeSelf)
            {
                m_gatlinBulletTempList[i].transform.localPosition = m_gatlinBulletList[m_gatlinBulletList.Count - 1].transform.localPosition;
                m_gatlinBulletTempList[i].transform.localRotation = m_gatlinBulletList[m_gatlinBulletList.Count - 1].transform.localRotation;
                m_gatlinBulletTempList[i].SetActive(true);
                m_gatlinBulletTempList[i].GetComponent<Rigidbody>().isKinematic = false;
                m_gatlinBulletTempList[i].GetComponent<Rigidbody>().AddForce(-50, 150, 0);
                m_gatlinBulletTempList[i].GetComponent<Rigidbody>().AddRelativeTorque(0, 0, 200);
                break;
            }
        }
    }

    public void SetBulletsNum(int order, int bulletsNum, int allBulletsNum, bool isConsume)
    {
        // Clamps the magazine to three digits and the reserve to four; VIP players see 9999
        // reserve for every type except missile.
        if (bulletsNum > 999)
        {
            bulletsNum = 999;
        }
        GunDataS[] gunData = PlayerShoot.instance.m_gunData;
        if (allBulletsNum > 9999)
        {
            allBulletsNum = 9999;
        }
        if (PlayerState.self.GetIsVip() && m_gunData[order].m_gunType != GunType.Missile)
        {
            allBulletsNum = 9999;
        }
        int index = 0;
        // order is an m_gunData index; its slot is found in m_gunOrder, defaulting to slot 0 when
        // absent.
        for (int i = 0; i < m_gunOrder.Length; i++)
        {
            if (m_gunOrder[i] == order)
            {
                index = i;
                break;
            }
        }
        if (index == 0)
        {
            // Slot 0 also drives the big display: the half circle fills by magazine share, 12 of
            // 30 giving 0.4.
            m_halfCircle.fillAmount = (float)bulletsNum / m_gunData[order].m_magazineSize;
            // index is 0 here, so this holds only for m_gunData[0], which shows the infinity image
            // instead of a reserve count.
            if (order == index)
            {
                for (int i = 0; i < m_bulletAfterNumImage.Length; i++)
                {
                    m_bulletAfterNumImage[i].gameObject.SetActive(false);
                }
                m_bulletInfinityImage.gameObject.SetActive(true);
            }
            else
            {
                m_bulletInfinityImage.gameObject.SetActive(false);
                char[] num1 = allBulletsNum.ToString().ToCharArray();
                for (int i = 0; i < m_bulletAfterNumImage.Length; i++)
                {
                    if (i >= num1.Length)
                    {
                        m_bulletAfterNumImage[i].gameObject.SetActive(false);
                    }
                    else
                    {
                        int numTemp = int.Parse(num1[i].ToString());
                        m_bulletAfterNumImage[i].sprite = m_gunBulletNumSprite[numTemp];
                        m_bulletAfterNumImage[i].gameObject.SetActive(true);
                    }
                }
            }
            // Magazine digits fill the big counter from the left.
            char[] nums = bulletsNum.ToString().ToCharArray();
            for (int i = 0; i < m_bulletPreNumImage.Length; i++)
            {
                if (i >= nums.Length)
                {
                    m_bulletPreNumImage[i].gameObject.SetActive(false);
                }
                else
                {
                    int numTemp = int.Parse(nums[i].ToString());
                    m_bulletPreNumImage[i].sprite = m_gunBulletNumSprite[numTemp];
                    m_bulletPreNumImage[i].gameObject.SetActive(true);
                }
            }
        }

        // Every slot, current or not, shows its magazine on its own small digit row from
        // ObjectThing.m_object.
        ObjectThing objTemp = m_gunBulletNum[index].GetComponent<ObjectThing>();
        char[] temp = bulletsNum.ToString().ToCharArray();
        for (int i = 0; i < objTemp.m_object.Length; i++)
        {
            if (i >= temp.Length)
            {
                objTemp.m_object[i].SetActive(false);
            }
            else
            {
                int num = int.Parse(temp[i].ToString());
                objTemp.m_object[i].GetComponent<Image>().sprite = m_gunBulletNumSprite[num];
                objTemp.m_object[i].SetActive(true);
            }
        }
        // On a shot the count has already dropped, so bulletsNum indexes the icon that just
        // emptied: with 7 left, icon 7 throws the shell and icons 7 and up hide.
        if (isConsume)
        {
            if (gunData[order].m_gunType == GunType.Pistol)
            {
                for (int i = 0; i < m_pistolBulletTempList.Count; i++)
                {
                    if (!m_pistolBulletTempList[i].activeSelf)
                    {
                        m_pistolBulletTempList[i].transform.localPosition = m_pistolBulletList[bulletsNum].transform.localPosition;
                        m_pistolBulletTempList[i].transform.localRotation = m_pistolBulletList[bulletsNum].transform.localRotation;
                        m_pistolBulletTempList[i].SetActive(true);
                        m_pistolBulletTempList[i].GetComponent<Rigidbody>().isKinematic = false;
                        m_pistolBulletTempList[i].GetComponent<Rigidbody>().AddForce(-50, 150, 0);
                        m_pistolBulletTempList[i].GetComponent<Rigidbody>().AddRelativeTorque(0, 0, 200);
                        break;
                    }
                }
                for (int i = bulletsNum; i < m_pistolBulletList.Count; i++)
                {
                    m_pistolBulletList[i].SetActive(false);
                }
            }
            else if (gunData[order].m_gunType == GunType.AssaultRifle)
            {
                // Rifle magazines above the row size throw from the top icon and leave the row
                // full until the count drops below m_maxShowBulletNum.
                if (bulletsNum >= m_maxShowBulletNum)
                {
                    for (int i = 0; i < m_assaultRifleBulletTempList.Count; i++)
                    {
                        if (!m_assaultRifleBulletTempList[i].activeSelf)
                        {
                            m_assaultRifleBulletTempList[i].transform.localPosition = m_assaultRifleBulletList[m_maxShowBulletNum - 1].transform.localPosition;
                            m_assaultRifleBulletTempList[i].transform.localRotation = m_assaultRifleBulletList[m_maxShowBulletNum - 1].transform.localRotation;
                            m_assaultRifleBulletTempList[i].SetActive(true);
                            m_assaultRifleBulletTempList[i].GetComponent<Rigidbody>().isKinematic = false;
                            m_assaultRifleBulletTempList[i].GetComponent<Rigidbody>().AddForce(-50, 150, 0);
                            m_assaultRifleBulletTempList[i].GetComponent<Rigidbody>().AddRelativeTorque(0, 0, 200);
                            break;
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < m_assaultRifleBulletTempList.Count; i++)
                    {
                        if (!m_assaultRifleBulletTempList[i].activeSelf)
                        {
                            m_assaultRifleBulletTempList[i].transform.localPosition = m_assaultRifleBulletList[bulletsNum].transform.localPosition;
                            m_assaultRifleBulletTempList[i].transform.localRotation = m_assaultRifleBulletList[bulletsNum].transform.localRotation;
                            m_assaultRifleBulletTempList[i].SetActive(true);
                            m_assaultRifleBulletTempList[i].GetComponent<Rigidbody>().isKinematic = false;
                            m_assaultRifleBulletTempList[i].GetComponent<Rigidbody>().AddForce(-50, 150, 0);
                            m_assaultRifleBulletTempList[i].GetComponent<Rigidbody>().AddRelativeTorque(0, 0, 200);
                            break;
                        }
                    }
                }
                if (bulletsNum < m_maxShowBulletNum)
                {
                    for (int i = bulletsNum; i < m_assaultRifleBulletList.Count; i++)
                    {
                        m_assaultRifleBulletList[i].SetActive(false);
                    }
                }
            }
            else if (gunData[order].m_gunType == GunType.Gatlin)
            {
                // Gatlin follows the same rule as the rifle.
                if (bulletsNum >= m_maxShowBulletNum)
                {
                    for (int i = 0; i < m_gatlinBulletTempList.Count; i++)
                    {
                        if (!m_gatlinBulletTempList[i].activeSelf)
                        {
                            m_gatlinBulletTempList[i].transform.localPosition = m_gatlinBulletList[m_maxShowBulletNum - 1].transform.localPosition;
                            m_gatlinBulletTempList[i].transform.localRotation = m_gatlinBulletList[m_maxShowBulletNum - 1].transform.localRotation;
                            m_gatlinBulletTempList[i].SetActive(true);
                            m_gatlinBulletTempList[i].GetComponent<Rigidbody>().isKinematic = false;
                            m_gatlinBulletTempList[i].GetComponent<Rigidbody>().AddForce(-50, 150, 0);
                            m_gatlinBulletTempList[i].GetComponent<Rigidbody>().AddRelativeTorque(0, 0, 200);
                            break;
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < m_gatlinBulletTempList.Count; i++)
                    {
                        if (!m_gatlinBulletTempList[i].activeSelf)
                        {
                            m_gatlinBulletTempList[i].transform.localPosition = m_gatlinBulletList[bulletsNum].transform.localPosition;
                            m_gatlinBulletTempList[i].transform.localRotation = m_gatlinBulletList[bulletsNum].transform.localRotation;
                            m_gatlinBulletTempList[i].SetActive(true);
                            m_gatlinBulletTempList[i].GetComponent<Rigidbody>().isKinematic = false;
                            m_gatlinBulletTempList[i].GetComponent<Rigidbody>().AddForce(-50, 150, 0);
                            m_gatlinBulletTempList[i].GetComponent<Rigidbody>().AddRelativeTorque(0, 0, 200);
                            break;
                        }
                    }
                    for (int i = bulletsNum; i < m_gatlinBulletList.Count; i++)
                    {
                        m_gatlinBulletList[i].SetActive(false);
                    }
                }
            }
            else if (gunData[order].m_gunType == GunType.ShotGun)
            {
                // Shotgun and missile only log an error at or above the row size; below it they
                // behave like the pistol.
                if (bulletsNum >= m_maxShowBulletNum)
                {
                    Debug.LogError("请填写此处代码");
                }
                else
                {
                    for (int i = 0; i < m_shotGunBulletTempList.Count; i++)
                    {
                        if (!m_shotGunBulletTempList[i].activeSelf)
                        {
                            m_shotGunBulletTempList[i].transform.localPosition = m_shotGunBulletList[bulletsNum].transform.localPosition;
                            m_shotGunBulletTempList[i].transform.localRotation = m_shotGunBulletList[bulletsNum].transform.localRotation;
                            m_shotGunBulletTempList[i].SetActive(true);
                            m_shotGunBulletTempList[i].GetComponent<Rigidbody>().isKinematic = false;
                            m_shotGunBulletTempList[i].GetComponent<Rigidbody>().AddForce(-50, 150, 0);
                            m_shotGunBulletTempList[i].GetComponent<Rigidbody>().AddRelativeTorque(0, 0, 200);
                            break;
                        }
                    }
                    for (int i = bulletsNum; i < m_shotGunBulletList.Count; i++)
                    {
                        m_shotGunBulletList[i].SetActive(false);
                    }
                }
            }
            else if (gunData[order].m_gunType == GunType.Missile)
            {
                if (bulletsNum >= m_maxShowBulletNum)
                {
                    Debug.LogError("请填写此处代码");
                }
                else
                {
                    for (int i = 0; i < m_missileBulletTempList.Count; i++)
                    {
                        if (!m_missileBulletTempList[i].activeSelf)
                        {
                            m_missileBulletTempList[i].transform.localPosition = m_missileBulletList[bulletsNum].transform.localPosition;
                            m_missileBulletTempList[i].transform.localRotation = m_missileBulletList[bulletsNum].transform.localRotation;
                            m_missileBulletTempList[i].SetActive(true);
                            m_missileBulletTempList[i].GetComponent<Rigidbody>().isKinematic = false;
                            m_missileBulletTempList[i].GetComponent<Rigidbody>().AddForce(-50, 150, 0);
                            m_missileBulletTempList[i].GetComponent<Rigidbody>().AddRelativeTorque(0, 0, 200);
                            break;
                        }
                    }
                    for (int i = bulletsNum; i < m_missileBulletList.Count; i++)
                    {
                        m_missileBulletList[i].SetActive(false);
                    }
                }
            }
        }
        else
        {
            // Without consumption (reload, start, switch) the row is redrawn, icons below
            // bulletsNum on and the rest off, with no shell.
            if (gunData[order].m_gunType == GunType.Pistol)
            {
                for (int i = 0; i < m_pistolBulletList.Count; i++)
                {
                    if (i < bulletsNum)
                    {
                        m_pistolBulletList[i].SetActive(true);
                    }
                    else
                    {
                        m_pistolBulletList[i].SetActive(false);
                    }
                }
            }
            else if (gunData[order].m_gunType == GunType.AssaultRifle)
            {
                for (int i = 0; i < m_assaultRifleBulletList.Count; i++)
                {
                    if (i < m_maxShowBulletNum)
                    {
                        if (i < bulletsNum)
                        {
                            m_assaultRifleBulletList[i].SetActive(true);
                        }
                        else
                        {
                            m_assaultRifleBulletList[i].SetActive(false);
                        }
                    }
                }
            }
            else if (gunData[order].m_gunType == GunType.Gatlin)
            {
                for (int i = 0; i < m_gatlinBulletList.Count; i++)
                {
                    if (i < m_maxShowBulletNum)
                    {
                        if (i < bulletsNum)
                        {
                            m_gatlinBulletList[i].SetActive(true);
                        }
                        else
                        {
                            m_gatlinBulletList[i].SetActive(false);
                        }
                    }
                }
            }
            else if (gunData[order].m_gunType == GunType.ShotGun)
            {
                for (int i = 0; i < m_shotGunBulletList.Count; i++)
                {
                    if (i < m_maxShowBulletNum)
                    {
                        if (i < bulletsNum)
                        {
                            m_shotGunBulletList[i].SetActive(true);
                        }
                        else
                        {
                            m_shotGunBulletList[i].SetActive(false);
                        }
                    }
                }
            }
            else if (gunData[order].m_gunType == GunType.Missile)
            {
                for (int i = 0; i < m_missileBulletList.Count; i++)
                {
                    if (i < m_maxShowBulletNum)
                    {
                        if (i < bulletsNum)
                        {
                            m_missileBulletList[i].SetActive(true);
                        }
                        else
                        {
                            m_missileBulletList[i].SetActive(false);
                        }
                    }
                }
            }
        }

    }
    //示例枪的子弹数量
    public void SetTrialGunBulletsNum(GunType gunType, int bulletsNum, int allBulletsNum, bool isConsume)
    {
        // Keyed by gun type rather than slot: same clamps, pistol shows infinity and others their
        // reserve, with no VIP override and no small slot digits.
        if (bulletsNum > 999)
        {
            bulletsNum = 999;
        }
        if (allBulletsNum > 9999)
        {
            allBulletsNum = 9999;
        }
        if (gunType == GunType.Pistol)
        {
            for (int i = 0; i < m_bulletAfterNumImage.Length; i++)
            {
                m_bulletAfterNumImage[i].gameObject.SetActive(false);
            }
            m_bulletInfinityImage.gameObject.SetActive(true);
        }
        else
        {
            m_bulletInfinityImage.gameObject.SetActive(false);
            char[] num1 = allBulletsNum.ToString().ToCharArray();
            for (int i = 0; i < m_bulletAfterNumImage.Length; i++)
            {
                if (i >= num1.Length)
                {
                    m_bulletAfterNumImage[i].gameObject.SetActive(false);
                }
                else
                {
                    int numTemp = int.Parse(num1[i].ToString());
                    m_bulletAfterNumImage[i].sprite = m_gunBulletNumSprite[numTemp];
                    m_bulletAfterNumImage[i].gameObject.SetActive(true);
                }
            }
        }
        char[] nums = bulletsNum.ToString().ToCharArray();
        for (int i = 0; i < m_bulletPreNumImage.Length; i++)
        {
            if (i >= nums.Length)
            {
                m_bulletPreNumImage[i].gameObject.SetActive(false);
            }
            else
            {
                int numTemp = int.Parse(nums[i].ToString());
                m_bulletPreNumImage[i].sprite = m_gunBulletNumSprite[numTemp];
                m_bulletPreNumImage[i].gameObject.SetActive(true);
            }
        }

        // Rows are redrawn first; a shot then throws a shell from the emptied icon, or from the
        // top icon when the count is at or above the row size. Only pistol, rifle and shotgun rows
        // change; other types update only the digits.
        if (gunType == GunType.Pistol)
        {
            for (int i = 0; i < m_pistolBulletList.Count; i++)
            {
                if (i < bulletsNum)
                {
                    m_pistolBulletList[i].SetActive(true);
                }
                else
                {
                    m_pistolBulletList[i].SetActive(false);
                }
            }
            if (isConsume)
            {
                for (int i = 0; i < m_pistolBulletTempList.Count; i++)
                {
                    if (!m_pistolBulletTempList[i].activeSelf)
                    {
                        if (bulletsNum < m_maxShowBulletNum)
                        {
                            m_pistolBulletTempList[i].transform.localPosition = m_pistolBulletList[bulletsNum].transform.localPosition;
                            m_pistolBulletTempList[i].transform.localRotation = m_pistolBulletList[bulletsNum].transform.localRotation;
                        }
                        else
                        {
                            m_pistolBulletTempList[i].transform.localPosition = m_pistolBulletList[m_maxShowBulletNum - 1].transform.localPosition;
                            m_pistolBulletTempList[i].transform.localRotation = m_pistolBulletList[m_maxShowBulletNum - 1].transform.localRotation;
                        }

                        m_pistolBulletTempList[i].SetActive(true);
                        m_pistolBulletTempList[i].GetComponent<Rigidbody>().isKinematic = false;
                        m_pistolBulletTempList[i].GetComponent<Rigidbody>().AddForce(-50, 150, 0);
                        m_pistolBulletTempList[i].GetComponent<Rigidbody>().AddRelativeTorque(0, 0, 200);
                        break;
                    }
                }
            }
        }
        else if (gunType == GunType.AssaultRifle)
        {
            for (int i = 0; i < m_assaultRifleBulletList.Count; i++)
            {
                if (i < bulletsNum)
                {
                    m_assaultRifleBulletList[i].SetActive(true);
                }
                else
                {
                    m_assaultRifleBulletList[i].SetActive(false);
                }
            }
            if (isConsume)
            {
                for (int i = 0; i < m_assaultRifleBulletTempList.Count; i++)
                {
                    if (!m_assaultRifleBulletTempList[i].activeSelf)
                    {
                        if (bulletsNum < m_maxShowBulletNum)
                        {
                            m_assaultRifleBulletTempList[i].transform.localPosition = m_assaultRifleBulletList[bulletsNum].transform.localPosition;
                            m_assaultRifleBulletTempList[i].transform.localRotation = m_assaultRifleBulletList[bulletsNum].transform.localRotation;
                        }
                        else
                        {
                            m_assaultRifleBulletTempList[i].transform.localPosition = m_assaultRifleBulletList[m_maxShowBulletNum - 1].transform.localPosition;
                            m_assaultRifleBulletTempList[i].transform.localRotation = m_assaultRifleBulletList[m_maxShowBulletNum - 1].transform.localRotation;
                        }
                        m_assaultRifleBulletTempList[i].SetActive(true);
                        m_assaultRifleBulletTempList[i].GetComponent<Rigidbody>().isKinematic = false;
                        m_assaultRifleBulletTempList[i].GetComponent<Rigidbody>().AddForce(-50, 150, 0);
                        m_assaultRifleBulletTempList[i].GetComponent<Rigidbody>().AddRelativeTorque(0, 0, 200);
                        break;
                    }
                }
            }
        }
        else if (gunType == GunType.ShotGun)
        {
            for (int i = 0; i < m_shotGunBulletList.Count; i++)
            {
                if (i < bulletsNum)
                {
                    m_shotGunBulletList[i].SetActive(true);
                }
                else
                {
                    m_shotGunBulletList[i].SetActive(false);
                }
            }
            if (isConsume)
            {
                for (int i = 0; i < m_shotGunBulletTempList.Count; i++)
                {
                    if (!m_shotGunBulletTempList[i].activeSelf)
                    {
                        if (bulletsNum < m_maxShowBulletNum)
                        {
                            m_shotGunBulletTempList[i].transform.localPosition = m_shotGunBulletList[bulletsNum].transform.localPosition;
                            m_shotGunBulletTempList[i].transform.localRotation = m_shotGunBulletList[bulletsNum].transform.localRotation;
                        }
                        else
                        {
                            m_shotGunBulletTempList[i].transform.localPosition = m_shotGunBulletList[m_maxShowBulletNum - 1].transform.localPosition;
                            m_shotGunBulletTempList[i].transform.localRotation = m_shotGunBulletList[m_maxShowBulletNum - 1].transform.localRotation;
                        }
                        m_shotGunBulletTempList[i].SetActive(true);
                        m_shotGunBulletTempList[i].GetComponent<Rigidbody>().isKinematic = false;
                        m_shotGunBulletTempList[i].GetComponent<Rigidbody>().AddForce(-50, 150, 0);
                        m_shotGunBulletTempList[i].GetComponent<Rigidbody>().AddRelativeTorque(0, 0, 200);
                        break;
                    }
                }
            }
        }

    }

    //获得可用的感叹号
    public int GetAvaliableExcalmatoryMark()
    {
        // Returns the lowest index not yet handed out and reserves it; an empty list returns 0.
        // With [0, 2] reserved, 0 is skipped and 1, matching neither, is taken. With all 11
        // reserved it logs and returns -1.
        int index = -1;
        bool tempBool = false;
        if (m_excalmatoryMarkNumList.Count > 0)
        {
            for (int i = 0; i < m_excalmatoryMarkList.Count; i++)
            {
                for (int j = 0; j < m_excalmatoryMarkNumList.Count; j++)
                {
                    // Already reserved; try the next index.
                    if (m_excalmatoryMarkNumList[j] == i)
                    {
                        break;
                    }
                    // Reached the last entry without a match, so i is free. Adding grows the list,
                    // and the next inner pass meets the new entry and breaks.
                    if (j >= m_excalmatoryMarkNumList.Count - 1)
                    {
                        index = i;
                        tempBool = true;
                        m_excalmatoryMarkNumList.Add(index);
                    }
                }
                if (tempBool)
                {
                    break;
                }
            }
        }
        else
        {
            index = 0;
            m_excalmatoryMarkNumList.Add(index);
        }
        if (index == -1)
        {
            Debug.LogError("感叹号不够用了");
        }
        return index;
    }
    //设置敌方
    public void SetEnemyExcalmatory(bool state, int num, Vector3 pos)
    {
        // Showing places the mark at the screen point converted by the UI camera with z flattened
        // to 0; hiding also frees the index.
        m_excalmatoryMarkList[num].SetActive(state);
        if (state)
        {
            Vector3 posTemp = m_uiCamera.GetComponent<Camera>().ScreenToWorldPoint(pos);
            posTemp.z = 0;
            m_excalmatoryMarkList[num].transform.position = posTemp;
        }
        else
        {
            m_excalmatoryMarkNumList.Remove(num);
        }
    }
    public void SetEnemyPointer(bool state, int pointerNum)
    {
        // Frees the pointer index whether it is being shown or hidden.
        m_enemyPointerList[pointerNum].SetActive(state);
        m_enemyPointerNumList.Remove(pointerNum);
    }
    public int GetAvaliableEnemyPointer()
    {
        // Same lowest-free scheme as GetAvaliableExcalmatoryMark, stopping the outer loop once
        // found; -1 when all 16 are taken.
        int index = -1;
        if (m_enemyPointerNumList.Count > 0)
        {
            for (int i = 0; i < m_enemyPointerList.Count; i++)
            {
                if (index >= 0)
                {
                    break;
                }
                for (int j = 0; j < m_enemyPointerNumList.Count; j++)
                {
                    if (m_enemyPointerNumList[j] == i)
                    {
                        break;
                    }
                    if (j >= m_enemyPointerNumList.Count - 1)
                    {
                        index = i;
                        m_enemyPointerNumList.Add(index);
                    }
                }
            }
        }
        else
        {
            index = 0;
            m_enemyPointerNumList.Add(index);
        }
        if (index == -1)
        {
            Debug.LogError("没有足够的敌人指示器");
        }
        return index;
    }
    //敌人指示器
    public void SetEnemyPointer(int num, Vector3 pos, float distance)
    {
        // Only on first show: end scale by distance, 0.6 below 10, 0.5 strictly between 10 and 20,
        // 0.4 otherwise, so exactly 10 gets 0.4; then scale and rotate animations play. Position
        // updates on every call.
        if (!m_enemyPointerList[num].activeSelf)
        {
            Vector3 scale = Vector3.one;

            if (distance < 10)
            {
                scale = Vector3.one * 0.6f;
            }
            else if (distance > 10 && distance < 20)
            {
                scale = new Vector3(0.5f, 0.5f, 0.5f);
            }
            else
            {
                scale = new Vector3(0.4f, 0.4f, 0.4f);
            }
            m_enemyPointerList[num].GetComponent<TweenScaleS>().m_endSize = scale;
            m_enemyPointerList[num].SetActive(true);
            m_enemyPointerList[num].GetComponent<TweenScaleS>().DoScale();
            m_enemyPointerList[num].GetComponent<QuadraticFunctionRotate>().DoRotate();
        }
        Vector3 uiPos = m_uiCamera.GetComponent<Camera>().ScreenToWorldPoint(pos);
        uiPos.z = 0;
        m_enemyPointerList[num].transform.position = uiPos;
    }
    //血条
    public void SetHealthBar(bool state, int healthBarNum)
    {
        m_healthBarList[healthBarNum].SetActive(state);
    }
    public int GetAvaliableHealthBar()
    {
        // Returns the first inactive bar without reserving it, so callers must turn it on before
        // asking again or get the same index; -1 with an error when all 15 are on.
        for (int i = 0; i < m_healthBarList.Count; i++)
        {
            if (!m_healthBarList[i].activeSelf)
            {
                return i;
            }
        }
        Debug.LogError("没有足够的血条");
        return -1;
    }
    public void SetPlayerHPPercent(float percent)
    {
        m_playerHPBar.fillAmount = percent;
    }
    public void SetHealthBar(int num, Vector3 pos, float percent)
    {
        // Turns the bar on, sets the fill of the "green/red" child and places it at the screen
        // point via the UI camera with z at 0.
        m_healthBarList[num].SetActive(true);
        m_healthBarList[num].transform.FindChild("green/red").GetComponent<Image>().fillAmount = percent;
        Vector3 posTemp = m_uiCamera.GetComponent<Camera>().ScreenToWorldPoint(pos);
        posTemp.z = 0;
        m_healthBarList[num].transform.position = posTemp;
    }

    //再试一把界面按钮
    public void FirstScene()
    {
        // Unpauses, queues the loading scene and logs the run the same way as
        // OnClickGunStrenthOrRoleStrenthOrBackHomePage does for non-home pages.
        Time.timeScale = 1;
        Application.LoadLevel("LoadingScene");
        PlayerState.self.CurDataGet();
        //死亡打点B
        DeathLog  dlog = new DeathLog();
        dlog.score = 0;
        dlog.distance = 0;
        dlog.capterLevel = PlayerState.self.GetCurLevelId();
        dlog.reviveCnt = m_reviveTimes;
        dlog.itemConsume = "0";
        dlog.diamond = PlayerState.self._diamondNum;
        dlog.result = PlayerState.self._isVectory;
        dlog.itemHave = "0";
        dlog.achieveStar = m_accountStarNum;
        dlog.coinGet = (int)m_accountTempCoinNum;
        dlog.capterTime = (int)m_missionTime % 60 + (int)m_missionTime / 60 * 60;
        dlog.hard = PlayerState.self.GetLevelDifficultyValue();
        dlog.heroProperty = "0";
        Logment.self.setDeathLog(dlog);
    }

    public void StartDialog(int dialogPhase)
    {
        PlayerShoot.instance.StopAttack();
        m_touchPanel.SetActive(false);
        m_dialogPanel.SetActive(true);
        m_timerDialog = 0;
        m_currentDialogNum = 0;
        m_currentDialogPhaseNum = dialogPhase;
        m_dialogPhaseLength = DialogManager.instance.GetDialogLength(m_currentDialogPhaseNum);
        m_isStartDialog = true;
        string nameText = DialogManager.instance.GetNameText(m_currentDialogPhaseNum, m_currentDialogNum);
        // An empty speaker name hides the name label.
        if (nameText.Length > 0)
        {
            m_dialogNameText.gameObject.SetActive(true);
            m_dialogNameText.text = nameText;
        }
        else
        {
            m_dialogNameText.gameObject.SetActive(false);
        }
        m_dialogText.gameObject.SetActive(true);
        m_dialogText.text = DialogManager.instance.GetText(m_currentDialogPhaseNum, m_currentDialogNum);
    }

    private void AutoDialog()
    {
        // Advances every m_maxTextExistTime seconds and calls EndDialog after the last line: three
        // lines at 2 s show at 0, 2 and 4 s and end at 6 s.
        m_timerDialog += Time.deltaTime;
        if (m_timerDialog >= m_maxTextExistTime)
        {
            m_timerDialog = 0;
            m_currentDialogNum++;
            if (m_currentDialogNum >= m_dialogPhaseLength)
            {
                EndDialog();
            }
            else
            {
                string nameText = DialogManager.instance.GetNameText(m_currentDialogPhaseNum, m_currentDialogNum);
                if (nameText.Length > 0)
                {
                    m_dialogNameText.gameObject.SetActive(true);
                    m_dialogNameText.text = nameText;
                }
                else
                {
                    m_dialogNameText.gameObject.SetActive(false);
                }
                m_dialogText.text = DialogManager.instance.GetText(m_currentDialogPhaseNum, m_currentDialogNum);
            }
        }
    }

    public void SkipDialog()
    {
        // Forces the next AutoDialog call to advance and passes the time cut from this line to
        // SceneManager: a 2.0 s line shown for 0.7 s passes 1.3.
        float tempDialogTime = m_maxTextExistTime - m_timerDialog;
        m_timerDialog = m_maxTextExistTime;
        SceneManager.instance.SkipDialog(tempDialogTime);
    }

    public void EndDialog()
    {
        // Returns input. At guide step 0 the first dialog leads into the shoot guide, at step 3
        // into the gun-change guide; m_isFirstDialog makes each happen once.
        m_isStartDialog = false;
        m_dialogPanel.SetActive(false);
        m_touchPanel.SetActive(true);
        m_dialogNameText.gameObject.SetActive(false);
        m_dialogText.gameObject.SetActive(false);
        if (m_guideID == 0)
        {
            if (m_isFirstDialog)
            {
                m_isFirstDialog = false;
                m_guidePanel.SetActive(true);
                m_guideShootText.SetActive(true);
                StartCoroutine(SceneManager.instance.ShowGuideCircle());
            }
        }
        else if (m_guideID == 3)//更换武器引导
        {
            if (m_isFirstDialog)
            {
                m_isFirstDialog = false;
                ShowGuideChangeGun();
            }
        }
    }

    //成就
    public void UpdateHitBomb()
    {
        // When PlayerState returns an ID of 0 or more the achievement is queued and the display
        // coroutine starts if idle; subtracting the copy returns the counter to 0, so DataCallBack
        // later receives hits since the last such achievement.
        m_hitBombNum++;
        int tempHitBombNum = m_hitBombNum;
        int achievementsID = PlayerState.self.GetHitGrenadesNumAchievement(tempHitBombNum);
        if (achievementsID >= 0)
        {
            m_achievementIDList.Add(achievementsID);
            if (!m_isInAchievementCheck)
            {
                StartCoroutine(ShowAchievement());
            }
            m_hitBombNum -= tempHitBombNum;
        }
    }
    public void UpdateEnemyDownAllNum()
    {
        // Same scheme for kills; m_enemyDownAllNum also feeds the loss screen and the
        // headshot-share star, and restarts at 0 after each achievement it triggers.
        m_enemyDownAllNum++;
        int tempEnemyDownAllNum = m_enemyDownAllNum;
        int achievementsID = PlayerState.self.GetKillEnemyNumAchievement(tempEnemyDownAllNum);
        if (achievementsID >= 0)
        {
            print("成就" + achievementsID + "完成");
            m_achievementIDList.Add(achievementsID);
            if (!m_isInAchievementCheck)
            {
                StartCoroutine(ShowAchievement());
            }
            m_enemyDownAllNum -= tempEnemyDownAllNum;
        }
    }
    public void UpdateContinuouslyHeadShotNum(int conHeadShotNum)
    {
        // Takes the caller's current streak as given rather than counting; nothing resets here.
        m_continuouslyHeadShotNumAll = conHeadShotNum;
        int achievementsID = PlayerState.self.GetHighestDoubleKillAchievement(conHeadShotNum);
        if (achievementsID >= 0)
        {
            print("成就" + achievementsID + "完成");
            m_achievementIDList.Add(achievementsID);
            if (!m_isInAchievementCheck)
            {
                StartCoroutine(ShowAchievement());
            }
        }
    }
    public void UpdateHeadShotNum()
    {
        // The account total keeps growing while the separate temp counter restarts after each
        // headshot achievement.
        m_headShotNumAll++;
        m_tempHeadShotNum++;
        int tempHeadShotNum = m_tempHeadShotNum;
        int achievementsID = PlayerState.self.GetKillCRIAchievement(tempHeadShotNum);
        if (achievementsID >= 0)
        {
            print("成就" + achievementsID + "完成");
            m_achievementIDList.Add(achievementsID);
            if (!m_isInAchievementCheck)
            {
                StartCoroutine(ShowAchievement());
            }
            m_tempHeadShotNum -= tempHeadShotNum;
        }

    }
    public void UpdateLovingHeartNum()
    {
        // Same reset scheme for hearts.
        m_lovingHeartNum++;
        int tempLovingHeartNum = m_lovingHeartNum;
        int achievementsID = PlayerState.self.GetHeartAchievement(tempLovingHeartNum);
        if (achievementsID >= 0)
        {
            print("成就" + achievementsID + "完成");
            m_achievementIDList.Add(achievementsID);
            if (!m_isInAchievementCheck)
            {
                StartCoroutine(ShowAchievement());
            }
            m_lovingHeartNum -= tempLovingHeartNum;
        }

    }
    private IEnumerator ShowAchievement()
    {
        // One queue runner at a time. Each ID shows its XML name on the first free logo, then
        // waits 0.8 s of scaled time; the ID is dropped even when no logo is free.
        if (m_isInAchievementCheck) yield break;
        m_isInAchievementCheck = true;
        while (m_achievementIDList.Count > 0)
        {
            string name = m_achievementName[m_achievementIDList[0]];
            for (int i = 0; i < m_achievementLogoList.Count; i++)
            {
                if (!m_achievementLogoList[i].activeSelf)
                {
                    m_achievementLogoList[i].SetActive(true);
                    m_achievementLogoList[i].GetComponent<ObjectThing>().m_object[0].GetComponent<Text>().text = name;
                    m_achievementAudio.Play();
                    break;
                }
            }
            // Remove deletes the first matching value, which is element 0 here.
            m_achievementIDList.Remove(m_achievementIDList[0]);
            yield return new WaitForSeconds(0.8f);
        }
        m_isInAchievementCheck = false;
    }
    public void SetInChangeMagazine(bool state)
    {
        m_inChangeMagazineImage.SetActive(state);
    }

    public void PlayStrayBulletAuido()
    {
        if (m_strayBulletAudioList.Count > 0)
        {
            // Random.Range with ints excludes the upper bound, so any pooled source can play.
            int index = Random.Range(0, m_strayBulletAudioList.Count);
            m_strayBulletAudioList[index].GetComponent<BulletDropAudio>().Play();
        }
    }
    //引导圆圈
    public void ShowGuideCircle(Vector3 pos, int num)
    {
        // Only circle num is shown; its world point goes through the main camera to screen space,
        // then through the UI camera into UI space. A negative num hides every circle; other shown
        // circles are left as they are.
        for (int i = 0; i < m_guideCircleList.Count; i++)
        {
            if(i == num)
            {
                m_guideCircleList[i].SetActive(true);
				pos = m_mainCamera.WorldToScreenPoint(pos);
				m_guideCircleList[i].transform.position = m_uiCamera.ScreenToWorldPoint(pos);
            }
        }
        if(num < 0)
        {
            for(int i = 0; i< m_guideCircleList.Count; i++)
            {
                m_guideCircleList[i].SetActive(false);
            }
        }
    }
    public void StopShowGuideCircle(PointerEventData ped)
    {
        // Tapping a circle ends the shoot guide and fires at the tap, giving PlayerShoot the press
        // flag and viewport as Shoot does.
        SceneManager.instance.StopShowGuideCircle();
        m_guidePanel.SetActive(false);
        m_guideShootText.SetActive(false);
        m_isPressShoot = true;
        Vector3 viewPort = Vector3.zero;
        Vector2 pos = ped.position;
        viewPort = new Vector3(pos.x / Screen.width, pos.y / Screen.height, 0);
        PlayerShoot.instance.m_isPressShoot = true;
        PlayerShoot.instance.ViewPort = viewPort;
    }
    //面板引导
    public void ShowGuideChangeMagazine()
    {
        // Pauses the game under the guide panel dimmed to alpha 0.6 until
        // StopShowGuideChangeMagazine.
        Time.timeScale = 0;
        m_guidePanel.SetActive(true);
        Color color = m_guidePanel.GetComponent<Image>().color;
        color.a = 0.6f;
        m_guidePanel.GetComponent<Image>().color = color;
        m_guideChangeMagazine.SetActive(true);
    }
    public void StopShowGuideChangeMagazine(int num)
    {
        // Unpauses before SelectGun switches to the guided slot.
        Time.timeScale = 1;
        SelectGun(num);
        m_guidePanel.SetActive(false);
        m_guideChangeMagazine.SetActive(false);
    }
    public void ShowGuideChangeGun()
    {
        // Does not pause. Looks for an assault rifle among the first three guns and moves the
        // guide to the third slot when it is there; the index it keeps is used as a slot by
        // StopShowGuideChangeGun, which matches while m_gunOrder keeps its start order.
        m_guidePanel.SetActive(true);
        Color color = m_guidePanel.GetComponent<Image>().color;
        color.a = 0.6f;
        m_guidePanel.GetComponent<Image>().color = color;
        m_guideChangeGun.SetActive(true);
        for(int i = 0; i < 3; i++)
        {
            if(m_gunData[i].m_gunType == GunType.AssaultRifle)
            {
                m_leftSideGunImage.sprite = m_gunSprite[m_gunData[i].m_gunID];
                if(i == 2)
                {
                    m_guideChangeGun.GetComponent<RectTransform>().localPosition = new Vector3(169f,-298.8f,0);
                }
                _num = i;
                break;
            }
        }
    }

    public void StopShowGuideChangeGun()
    {
        // Closes the guide and switches to the guided gun.
        m_guidePanel.SetActive(false);
        m_guideChangeGun.SetActive(false);
        SelectGun(_num);
    }
    public void ShowGuideUnlimitedFire()
    {
        // Dims the screen and forces the unlimited-fire button on, which SetSkillOfRole keeps
        // hidden at guide step 0.
        m_guidePanel.SetActive(true);
        Color color = m_guidePanel.GetComponent<Image>().color;
        color.a = 0.6f;
        m_guidePanel.GetComponent<Image>().color = color;
        m_guideUnlimitedFire.SetActive(true);
        m_unlimitedFireBT.SetActive(true);
    }

    public void StopShowGuideUnlimitedFire()
    {
        // Dismissing the guide fires the skill through the normal handler, spending a use and
        // starting the effect.
        m_guidePanel.SetActive(false);
        m_guideUnlimitedFire.SetActive(false);
        OnClickUnlimitedFire();
    }

    public void ShowEnemyIntroducePanel(bool state)
    {
        m_introducePanel.SetActive(state);
    }

    public void ShowEnemyIntroduce(bool state, string text)
    {
        m_introduceText.text = text;
        m_introduceTextPanel.SetActive(state);
    }

    public void ShowBossBloodBar(float percent)
    {
        // A value of 0 or below hides the bar. On first show the lower bar's x scale resets to 1;
        // the upper bar's x scale then takes the percent.
        if (percent <= 0)
        {
            m_bossBloodBar.SetActive(false);
            return;
        }
        if (!m_bossBloodBar.activeSelf)
        {
            m_bossBloodDownBar.transform.localScale = new Vector3(1, m_bossBloodDownBar.transform.localScale.y, m_bossBloodDownBar.transform.localScale.z);
            m_bossBloodBar.SetActive(true);
        }
        m_bossBloodUpBar.transform.localScale = new Vector3(percent, m_bossBloodUpBar.transform.localScale.y, m_bossBloodUpBar.transform.localScale.z);
    }

    public void StartBossTimer()
    {
        // From here Update counts toward m_bossTime and redraws the timer.
        m_isStartBossTimer = true;
        m_bossTimeText.gameObject.SetActive(true);
    }

    private void CheckBossTime()
    {
        // Remaining time as zero-padded minutes and seconds, negatives shown as 0: 75.4 s gives
        // "01:15".
        float time = m_bossTime - m_bossTimer;
        int minutes = (int)(time / 60);
        int seconds = (int)(time % 60);
        if (minutes <= 0) minutes = 0;
        if (seconds <= 0) seconds = 0;
        string timeText = string.Empty;
        if (minutes < 10)
        {
            timeText += "0" + minutes.ToString();
        }
        else
        {
            timeText += minutes.ToString();
        }
        timeText += ":";
        if (seconds < 10)
        {
            timeText += "0" + seconds.ToString();
        }
        else
        {
            timeText += seconds.ToString();
        }
        m_bossTimeText.text = timeText;
    }

    public void ShowRevivePanel()
    {
        // Pauses and mutes, saving the volume; the countdown coroutine advances per frame rather
        // than on scaled time.
        m_revivePanel.SetActive(true);
        StartCoroutine(ReviveCountDown());
        Time.timeScale = 0;
        m_tempVolume = AudioListener.volume;
        AudioListener.volume = 0;
    }

    private IEnumerator ReviveCountDown()
    {
        // Counts nine seconds with RealTime.deltaTime rather than Time.deltaTime while the time
        // scale is 0; the sprite shows the whole seconds left, 9 down to 0. It holds while a
        // revive purchase is pending and ends early once the player is no longer dead.
        float seconds = 9f;
        while (seconds > 0 && PlayerHealth.instance.IsDead)
        {
            m_reviveTimeImage.sprite = FightNumManager.instance.m_continuouslyHeadShotNumSprite[(int)seconds];
            if (m_onClickRevive == 0)
            {
                seconds -= RealTime.deltaTime;
            }
            yield return new WaitForEndOfFrame();
        }
        // Still dead when time runs out: a loss starts. The panel hides either way.
        if (PlayerHealth.instance.IsDead)
        {
            StartCoroutine(SceneManager.instance.Account(false));
        }
        m_revivePanel.SetActive(false);
    }

    public void OnClickReviveImmediately()
    {
        // Pauses the countdown first. On success: count the revive, revive, hit every enemy,
        // unpause and restore volume. On failure the countdown resumes unless
        // PlayerState._isOnUIPage is set.
        m_onClickRevive = 1;
        Payment.self.SetBuy(20, () =>
        {
            m_reviveTimes++;
            m_onClickRevive = 0;
            m_revivePanel.SetActive(false);
            PlayerHealth.instance.Revive();
            SceneManager.instance.MissileHitAllEnemy();
            Time.timeScale = 1;
            AudioListener.volume = m_tempVolume;
            ChargeLog log = new ChargeLog();
            log.uiPos = 19;
            PlayerState.self.ChargeControl2(20, log);
        }, () =>
        {
            if (!PlayerState.self._isOnUIPage) instance.m_onClickRevive = 0;
        });
    }

    public void OnClickBuyTrialGun()
    {
        PlayerShoot.instance.BuyTrialGun();
    }

    public void UpdateGunData(int gunID)
    {
        // Takes PlayerShoot's current array; when it has grown, one slot with the last index is
        // appended, so [1, 0] with three guns becomes [1, 0, 2]. Each gun's icon slot is shown,
        // then the slot holding gunID is selected.
        m_gunData = new GunDataS[PlayerShoot.instance.m_gunData.Length];
        m_gunData = PlayerShoot.instance.m_gunData;
        if (m_gunData.Length > m_gunOrder.Length)
        {
            List<int> list = new List<int>();
            for (int i = 0; i < m_gunOrder.Length; i++)
            {
                list.Add(m_gunOrder[i]);
            }
            list.Add(m_gunData.Length - 1);
            m_gunOrder = new int[m_gunData.Length];
            m_gunOrder = list.ToArray();
        }
        for (int i = 0; i < m_gunData.Length; i++)
        {
            m_gun[i].gameObject.SetActive(true);
        }
        for (int i = 0; i < m_gunOrder.Length; i++)
        {
            if (m_gunData[m_gunOrder[i]].m_gunID == gunID)
            {
                SelectGun(i);
                break;
            }
        }
    }

    public void ShowTip(string text)
    {
        // The first idle tip plays the text; when all are busy the text is dropped.
        for (int i = 0; i < m_tipList.Count; i++)
        {
            if (!m_tipList[i].activeSelf)
            {
                m_tipList[i].SetActive(true);
                m_tipList[i].GetComponent<TipShow>().Play(text);
                return;
            }
        }
    }

    private void ShowBuyManSkill()
    {
        // Pauses, saves the volume and mutes; CloseBuyManSkill restores both.
        m_skillPanelBuy.SetActive(true);
        m_manSkillBuy.SetActive(true);
        Time.timeScale = 0;
        m_tempVolume = AudioListener.volume;
        AudioListener.volume = 0;
    }
    public void CloseBuyManSkill()
    {
        m_manSkillBuy.SetActive(false);
        m_skillPanelBuy.SetActive(false);
        Time.timeScale = 1;
        AudioListener.volume = m_tempVolume;
    }
    private void ShowBuyFemaleSkill()
    {
        m_skillPanelBuy.SetActive(true);
        m_femaleSkillBuy.SetActive(true);
        Time.timeScale = 0;
        m_tempVolume = AudioListener.volume;
        AudioListener.volume = 0;
    }
    public void CloseBuyFemaleSkill()
    {
        m_skillPanelBuy.SetActive(false);
        m_femaleSkillBuy.SetActive(false);
        Time.timeScale = 1;
        AudioListener.volume = m_tempVolume;
    }
    public void OnClickBuyManSkill()
    {
        // On success adds three of each man skill, refreshes the labels, closes the panel and
        // saves the counts to PlayerState at once.
        Payment.self.SetBuy(12, () =>
        {
            m_flashBombNum += 3;
            m_unlimitedFireNum += 3;
            SetSkillNum();
            CloseBuyManSkill();
            SkillNumAccount();
            ChargeLog log = new ChargeLog();
            log.uiPos = 16;
            PlayerState.self.ChargeControl2(12, log);
        });
    }
    public void OnClickBuyFemaleSkill()
    {
        // Same for cure and missile hit.
        Payment.self.SetBuy(13, () =>
        {
            m_cureNum += 3;
            m_missileHitNum += 3;
            SetSkillNum();
            CloseBuyFemaleSkill();
            SkillNumAccount();
            ChargeLog log = new ChargeLog();
            log.uiPos = 17;
            PlayerState.self.ChargeControl2(13, log);
        });
    }

    private void SkillNumAccount()
    {
        // Saves stored counts only; free uses are not written back.
        PlayerState.self.SetManSkill1Num(m_unlimitedFireNum);
        PlayerState.self.SetManSkill2Num(m_flashBombNum);
        PlayerState.self.SetWomanSkill1Num(m_missileHitNum);
        PlayerState.self.SetWomanSkill2Num(m_cureNum);
    }
}
