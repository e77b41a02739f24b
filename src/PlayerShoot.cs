/*
 * Turns the player's taps into shots fired from the camera on this GameObject. It keeps ammunition
 * and reload state for the owned guns, a temporary trial gun and an unlimited-fire mode, and
 * drives the camera kick that follows each shot or hit. Each frame Update advances the flash-bomb
 * timer and any reloads, adds to the shot timer, lets auto-fire aim, then calls Shoot while the
 * press flag is set. Shoot picks the active weapon mode, checks cooldown and ammunition, and hands
 * off to a per-type method that raycasts, applies damage through DamageApply, shows a pooled
 * tracer and refreshes the fight UI. Ammo and reload state live in arrays indexed like m_gunData,
 * so any change to the gun list must resize them together.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System;

public class PlayerShoot : MonoBehaviour
{

    /// <summary>
    /// Found with GetComponent on this same GameObject in Start, so its transform is this
    /// component's transform; the shake methods mix the two freely for that reason.
    /// </summary>
    Camera m_mainCamera; //主相机

    /// <summary>
    /// Holds the ray of the most recent shot; the fire-line methods read its direction after the
    /// raycast, so a shot method must build it before showing any tracer.
    /// </summary>
    Ray m_ray;  //射线

    /// <summary>
    /// Filled by the most recent successful Physics.Raycast and read by DamageApply, which is only
    /// called right after such a hit.
    /// </summary>
    RaycastHit m_hit;  //击中点

    /// <summary>
    /// Index into m_gunData and the parallel ammo and reload arrays for the gun the player is using
    /// when neither trial nor unlimited fire is active.
    /// </summary>
    int m_currentChooseGunNum;  //所选中枪支的索引

    /// <summary>
    /// Replaced in Awake by the guns from PlayerState, so any value set in the Inspector does not
    /// survive; the order here defines every index used by the ammo arrays and the UI calls.
    /// </summary>
    public GunDataS[] m_gunData;  //所有枪支数据

    /// <summary>
    /// Stands in for the selected gun while unlimited fire is on: its fire interval, recoil,
    /// accuracy, critical rate and shoot type are used, but no ammunition is counted.
    /// </summary>
    public GunDataS m_unlimitedFireGunData;
    /// <summary>
    /// Filled from PlayerState by SetTrialGun; while m_isTrialGun is true it overrides the selected
    /// gun in Shoot, GetRecoil, DamageApply and GetCurrentGunShootType.
    /// </summary>
    GunDataS m_trialGunData;  //试用枪支
    /// <summary>
    /// Seconds spent in the current trial reload; reset to zero when the reload completes and when
    /// SetTrialGun is called.
    /// </summary>
    float m_trialGunTimerChangeMagazine;
    /// <summary>
    /// Rounds left in the trial gun's magazine; the trial gun has no reserve, so a reload always
    /// refills it to its full magazine size.
    /// </summary>
    int m_trialGunLeFTBulletsNum;  //试用枪没余弹药
    /// <summary>
    /// While true, Shoot refuses to fire the trial gun, and ChangingMagazine advances only the
    /// trial reload, leaving every owned gun's reload timer paused.
    /// </summary>
    bool m_istrialGunInChangeMagazine = false;
    bool m_isTrialGun = false;
    /// <summary>
    /// Rounds in each owned gun's magazine, indexed like m_gunData; set to zero when a reload
    /// starts and to the loaded count when it ends.
    /// </summary>
    int[] m_currentGunArrLeftBulletsNum;  //每个枪支弹夹内弹药

    /// <summary>
    /// Reserve rounds for each owned gun outside the magazine; ChangeMagazine returns unfired
    /// magazine rounds to it and ChangingMagazine charges the reload from it.
    /// </summary>
    int[] m_gunArrAllBulletNum;

    /// <summary>
    /// One flag per owned gun; several guns can be mid-reload at once because ChangeMagazine starts
    /// a reload on every gun that is not full.
    /// </summary>
    public bool[] m_isInChangeMagazine;  //是否在换弹夹

    /// <summary>
    /// Allocated with three slots in Start while ChangingMagazine indexes it by gun, so the gun
    /// list must never grow beyond three entries; the purchase code keeps to that cap.
    /// </summary>
    float[] m_timerChangeMagazine;  //数组换弹夹计时器
    /// <summary>
    /// Allocated alongside the reload timers but not read in the shown code.
    /// </summary>
    float[] m_timerPerBulletChangeTime;  //数组枪支间隔时间计时器

    public static PlayerShoot instance;  //单例对象
    /// <summary>
    /// Seconds since the last shot; every shot method resets it to zero, and Shoot compares it with
    /// the gun's interval between bullets before firing.
    /// </summary>
    float m_timerShoot = 0;  //射击计时器

    /// <summary>
    /// Point to aim at in viewport space, written by callers through ViewPort and overwritten each
    /// frame by AutoShoot while auto-fire is on.
    /// </summary>
    Vector3 m_viewPort;  //点击屏幕点的viewPort坐标

    [Tooltip("被击中抖动")]
    public float m_beingHitBounce;  //被击中抖动

    [Tooltip("被击中抖动恢复速度")]
    public float m_beingHitBounceRecoverSpeed;  //被击中抖动恢复速度

    /// <summary>
    /// Accumulated pitch kick from hits; BeingHitShake raises it up to m_maxBeingHitBounce and
    /// Update drains it back to zero at the recover speed.
    /// </summary>
    float m_currentBeingHitBounce;
    public float m_maxBeingHitBounce;  //最大抖动
    bool m_isBeingHitShake;  //是否被击中抖动

    [Tooltip("突击步枪单次弹跳数")]
    public float m_assaultRifleBounce;

    [Tooltip("突击步枪抖动恢复速度")]
    public float m_assaultRifleBounceRecoverSpeed;  //突击步枪抖动恢复速度

    /// <summary>
    /// Runs from zero down to -m_maxAssaultRifleBounce; Update adds it to a base field of view of
    /// 60, so each shot briefly narrows the view before it recovers.
    /// </summary>
    float m_currentAssaultRifleBounce;
    [Tooltip("突击步枪最大弹跳数")]
    public float m_maxAssaultRifleBounce;  //最大弹跳数
    /// <summary>
    /// Set by GunShake and cleared by Update once the field-of-view offset is back at or above
    /// zero.
    /// </summary>
    bool m_isAssaultRifleRecoverShake;  //是否恢复过程中

    [Tooltip("突击步枪单次上下弹跳数")]
    public float m_assaultRifleUpDownBounce;

    [Tooltip("突击步枪上下弹跳恢复速度")]
    public float m_assaultRifleUpDownRecoverSpeed;  //突击步枪抖动恢复速度

    /// <summary>
    /// Negative while the rifle's upward pitch kick is being undone; it is clamped at
    /// -m_maxAssaultRifleUpDownBounce and climbs back to zero in Update.
    /// </summary>
    float m_currentAssaultRifleUpDownBounce;
    [Tooltip("突击步枪最大上下弹跳数")]
    public float m_maxAssaultRifleUpDownBounce;  //最大弹跳数
    [Tooltip("突击步枪是否上下抖动")]
    bool m_isAssaultRifleUpDownShake;

    [Tooltip("散弹枪单次抖动数")]
    public float m_shotGunBounce;

    [Tooltip("散弹枪抖动恢复速度")]
    public float m_shotGunBounceReconverSpeed;  //散弹抖动恢复速度

    [Tooltip("散弹枪二次抖动数")]
    public float m_shotGunSecondBounce;  //散弹二次抖动数

    [Tooltip("散弹枪二次抖动速度")]
    public float m_shotGunSecondBounceRecoverSpeed;  //散弹二次抖动恢复速度

    /// <summary>
    /// Positive pitch kick shared by pistol, shotgun and missile shots, capped at
    /// m_maxShotGunBounce and drained in Update.
    /// </summary>
    float m_currentShotGunBounce;
    [Tooltip("散弹枪最大抖动数")]
    public float m_maxShotGunBounce;  //最大弹跳数
    bool m_isShotGunRecoverShake;
    bool m_isShotGunSecondRecoverShake;

    [Tooltip("加特林单次抖动数")]
    public float m_gatlingBounce;
    [Tooltip("加特林抖动恢复速度")]
    public float m_gatlingRecoverSpeed;  //加特林抖动恢复速度
    [Tooltip("加特林二次弹跳")]
    public float m_gatlingSecondBounce;  //加特林二次弹跳
    [Tooltip("加特林二次恢复速度")]
    public float m_gatlingSecondRecoverSpeed;  //加特林二次恢复速度

    /// <summary>
    /// Gatling pitch kick: rises by m_gatlingBounce per shot, then Update drives it down past zero
    /// to -m_gatlingSecondBounce and back up, giving an overshoot before it settles.
    /// </summary>
    float m_gatlingCurrentBounce;
    [Tooltip("加特林最大抖动数")]
    public float m_gatlingMaxBounce;  //加特林最大弹跳数
    bool m_isGatlingRecoverShake;
    bool m_isGatlingSecondRecoverShake;

    //----枪支长按连射-------
    public bool m_isPressShoot;  //是否长按
    /// <summary>
    /// Exposed through IsLimitedDoubleTouch and cleared by SelectGun; nothing else in the class
    /// reads it.
    /// </summary>
    bool m_islimitedDoubleTouch;  //是否限制双指点击
    /// <summary>
    /// Time the fire button has been held, capped at m_timeReachMaxRecoil; GetRecoil divides it by
    /// that cap, so spread grows from the gun's base accuracy to accuracy plus full recoil.
    /// </summary>
    float m_timerPressShot;
    /// <summary>
    /// Used as a divisor in GetRecoil, so it must be greater than zero.
    /// </summary>
    public float m_timeReachMaxRecoil;  //达到最大后坐力的时间
    bool m_isAutoShoot = false;  //自动开火
    /// <summary>
    /// Kept across frames while it stays a valid target, so auto-fire does not switch targets every
    /// frame.
    /// </summary>
    GameObject m_autoShootTarget;  //自动开火的目标
    /// <summary>
    /// Set only through SetUnlimitedFire; when on, Shoot skips all ammunition and reload checks and
    /// always fires as a gatling.
    /// </summary>
    bool m_isUnlimitedFire = false;  //无限火力
    /// <summary>
    /// Seconds since the flash bomb started; while m_isFlashBomb is set, DamageApply forces every
    /// shot to be critical.
    /// </summary>
    float m_timerFlashBomb;
    bool m_isFlashBomb;

    //枪支线
    public GameObject m_fireLine;
    public GameObject m_pistolFireLine;
    public GameObject m_assaultRifleFireLine;
    public GameObject[] m_gatlinFireLine;
    public Transform m_gatlinFireParent;

    //霰弹破片枪
    public GameObject m_shotGunFire;

    public GameObject m_shotGunFireLine;
    public GameObject m_MG4FireLine;
    public GameObject m_yellowShotGunFireLine;

    /// <summary>
    /// Gun indices ordered from highest to lowest m_priorityLevel, built once in Awake; SetAutoFire
    /// walks it to choose which gun to switch to.
    /// </summary>
    int[] m_gunPriorityLevel;

    //导弹
    public GameObject m_missile;

    //弹孔
    public GameObject m_bulletHole;

    List<GameObject> m_shotGunHitEnemy = new List<GameObject>();

    //闪光弹
    public GameObject m_flashBomb;
    /// <summary>
    /// Length of the flash-bomb effect in seconds, compared against m_timerFlashBomb in
    /// FlashBombTimer.
    /// </summary>
    public float m_timeBomb = 5f;

    /// <summary>
    /// Tracer pools: each list holds the scene template plus inactive clones, and each Show method
    /// activates the first inactive entry; if every entry is active the shot shows no tracer.
    /// </summary>
    List<GameObject> m_fireLineList = new List<GameObject>();
    List<GameObject> m_pistolFireLineList = new List<GameObject>();
    List<GameObject> m_assaultRifleFireLineList = new List<GameObject>();
    List<GameObject> m_gatlinFireLineList1 = new List<GameObject>();
    List<GameObject> m_gatlinFireLineList2 = new List<GameObject>();
    List<GameObject> m_shotGunFireLineList = new List<GameObject>();
    List<GameObject> m_MG4FireLineList = new List<GameObject>();
    List<GameObject> m_yellowShotGunFireLineList = new List<GameObject>();
    List<GameObject> m_missileList = new List<GameObject>();


    public GameObject m_bulletDropAudioObject;
    /// <summary>
    /// Pool of shell-drop sound objects, used the same way as the tracer pools by
    /// PlayBulletDropAudio.
    /// </summary>
    List<GameObject> m_bulletDropAudioObjectList = new List<GameObject>();

    List<GunDataS> m_gunDataS = new List<GunDataS>();

    //----新手引导-----
    bool m_isFirstChangeMagazine = false;

    /// <summary>
    /// Read from PlayerState in Start; a value of zero makes the first empty magazine show the
    /// reload guide instead of reloading.
    /// </summary>
    int m_guideID;
    /// <summary>
    /// Unlimited fire adds a share of the target's starting health to the damage: with StartHealth
    /// 1000 and 0.08, a normal enemy takes 80 per hit before critical scaling.
    /// </summary>
    public float m_unlimitedFireHitNormalPercent = 0.08f;
    public float m_unlimitedFireHitShellManPercent = 0.03f;
    public float m_unlimitedFireHitDoubleGunPercent = 0.04f;
    public float m_unlimitedFireHitRobotPercent = 0.02f;
    public float m_unlimitedFireHitIronManPercent = 0.02f;
    /// <summary>
    /// Critical multiplier used under unlimited fire in place of the gun's own m_criTimes.
    /// </summary>
    public float m_unlimitedFireCirticalTimes = 1.5f;

    /// <summary>
    /// Indexed by weapon: 0 pistol, 1 assault rifle, 3 gatling, 4 missile, 5 shotgun; AudioStop
    /// stops only entry 3, since gatling fire is the one held down.
    /// </summary>
    public AudioSource[] m_shotSound;  //射击声音
    public AudioSource m_changeMagazineAudioSource;  //换弹夹

    /// <summary>
    /// Read when the delayed reload sound fires; SelectGun can clear it so that reloads started by
    /// switching guns stay silent, while AutoChangeMagazine sets it back.
    /// </summary>
    bool m_isChooseCurrentGun = true;  //换弹夹时是否为当前选中的枪

    public GunDataS TrialGunData {
        get { return m_trialGunData; }
    }

    public bool IsTrialGunInChangeMagazine {
        get { return m_istrialGunInChangeMagazine; }
    }

    public bool IsTrialGun {
        get { return m_isTrialGun; }
    }

    /// <summary>
    /// Write-only: callers set the aim point in viewport space before or while shooting.
    /// </summary>
    public Vector3 ViewPort { set { m_viewPort = value; } }

    public bool IsLimitedDoubleTouch {
        set { m_islimitedDoubleTouch = value; }
        get { return m_islimitedDoubleTouch; }
    }

    public bool IsAutoShoot {
        get { return m_isAutoShoot; }
    }

    /// <summary>
    /// Runs before Start, so other components can reach instance and the ammo arrays before the
    /// first frame.
    /// </summary>
    private void Awake()
    {
        instance = this;

        // Copies the gun list from PlayerState into an array; every ammo and reload array below is
        // sized from it.
        m_gunData = new GunDataS[PlayerState.self.GetGunData().Count];
        m_gunData = PlayerState.self.GetGunData().ToArray();

        m_currentGunArrLeftBulletsNum = new int[m_gunData.Length];
        m_isInChangeMagazine = new bool[m_gunData.Length];

        //枪支弹药
        for (int i = 0; i < m_gunData.Length; i++) {
            // Each gun starts with a full magazine and, below, one magazine's worth in reserve.
            m_currentGunArrLeftBulletsNum[i] = m_gunData[i].m_magazineSize;
            m_isInChangeMagazine[i] = false;
        }

        //枪支全弹药数
        m_gunArrAllBulletNum = new int[m_gunData.Length];
        // Both branches add one magazine, so every gun type, missile included, starts with a
        // reserve equal to its magazine size.
        for (int j = 0; j < m_gunArrAllBulletNum.Length; j++) {
            if (m_gunData[j].m_gunType != GunType.Missile) {
                m_gunArrAllBulletNum[j] += m_gunData[j].m_magazineSize;
            } else {
                m_gunArrAllBulletNum[j] += m_gunData[j].m_magazineSize;
            }
        }
        // Needs m_gunData filled, so it must stay after the copy above.
        GunPrioritySort();
    }



    // Use this for initialization
    void Start()
    {
        // The pools built below need the scene templates to exist, so they are created here rather
        // than in Awake; Start still runs before the first Update.
        m_mainCamera = GetComponent<Camera>();

        InitFireLine();
        InitBulletDropAudio();
        InitMissile();

        // Fixed at three slots, one per possible owned gun.
        m_timerChangeMagazine = new float[3];
        for (int i = 0; i < m_timerChangeMagazine.Length; i++) {
            m_timerChangeMagazine[i] = 0f;
        }

        m_timerPerBulletChangeTime = new float[3];
        for (int i = 0; i < m_timerPerBulletChangeTime.Length; i++) {
            m_timerPerBulletChangeTime[i] = 0f;
        }


        // Read once; changes to the guide state during the fight are not seen here.
        m_guideID = PlayerState.self.GetGuideId();
    }

    // Update is called once per frame
    void Update()
    {
        //闪光弹时间
        if (m_isFlashBomb) {
            // Runs before shooting so the flash bomb can expire on the same frame as a shot.
            FlashBombTimer();
        }

        //换子弹
        ChangingMagazine();



        // Accumulates until a shot method resets it; this is what throttles fire to the gun's
        // interval.
        m_timerShoot += Time.deltaTime;

        // AutoShoot may set m_isPressShoot, so it runs before the check below and the shot happens
        // on the same frame the target is chosen.
        if (m_isAutoShoot) {
            AutoShoot();
        }

        if (m_isPressShoot) {
            Shoot();
        }

        // The press timer is capped so the recoil factor in GetRecoil never exceeds 1.
        if (m_isPressShoot) {
            m_timerPressShot += Time.deltaTime;

            if (m_timerPressShot >= m_timeReachMaxRecoil) {
                m_timerPressShot = m_timeReachMaxRecoil;
            }
        }


        //人物被击中
        if (m_isBeingHitShake) {
            // Counter and camera pitch fall at the same rate, so the camera returns by as much as
            // BeingHitShake kicked it, give or take the last frame's overshoot.
            m_currentBeingHitBounce -= Time.deltaTime * m_beingHitBounceRecoverSpeed;
            m_mainCamera.transform.eulerAngles -= new Vector3(Time.deltaTime * m_beingHitBounceRecoverSpeed, 0, 0);
            if (m_currentBeingHitBounce <= 0) {
                m_isBeingHitShake = false;
            }
        }

        //突击步枪抖动恢复
        if (m_isAssaultRifleRecoverShake) {
            // Counter starts negative after GunShake; with recover speed 10 and a counter of -2,
            // the field of view climbs from 58 back to 60 in about 0.2 seconds.
            m_currentAssaultRifleBounce += Time.deltaTime * m_assaultRifleBounceRecoverSpeed;
            m_mainCamera.fieldOfView = 60 + m_currentAssaultRifleBounce;
            if (m_currentAssaultRifleBounce >= 0) {
                m_isAssaultRifleRecoverShake = false;
            }
        }

        // Undoes GunShake's downward pitch step by step until the counter is back at zero.
        if (m_isAssaultRifleUpDownShake) {
            m_currentAssaultRifleUpDownBounce += Time.deltaTime * m_assaultRifleUpDownRecoverSpeed;
            m_mainCamera.transform.eulerAngles += new Vector3(Time.deltaTime * m_assaultRifleUpDownRecoverSpeed, 0, 0);
            if (m_currentAssaultRifleUpDownBounce >= 0) {
                m_isAssaultRifleUpDownShake = false;
            }
        }




        // Pistol, shotgun and missile kicks tilt the camera up by reducing its x angle; this adds
        // it back as the counter drains.
        if (m_isShotGunRecoverShake) {
            m_currentShotGunBounce -= Time.deltaTime * m_shotGunBounceReconverSpeed;
            m_mainCamera.transform.eulerAngles += new Vector3(Time.deltaTime * m_shotGunBounceReconverSpeed, 0, 0);
            if (m_currentShotGunBounce <= 0) {
                m_isShotGunRecoverShake = false;
            }
        }

        // First phase of gatling recovery: the pitch returns past its rest point until the counter
        // reaches -m_gatlingSecondBounce, then the second phase takes over.
        if (m_isGatlingRecoverShake) {
            m_gatlingCurrentBounce -= Time.deltaTime * m_gatlingRecoverSpeed;
            m_mainCamera.transform.eulerAngles += new Vector3(Time.deltaTime * m_gatlingRecoverSpeed, 0, 0);
            if (m_gatlingCurrentBounce <= -m_gatlingSecondBounce) {
                m_isGatlingRecoverShake = false;
                m_isGatlingSecondRecoverShake = true;
            }
        }

        // Second phase: reverses direction at its own speed until the counter is back at zero,
        // ending the overshoot.
        if (m_isGatlingSecondRecoverShake) {
            m_gatlingCurrentBounce += Time.deltaTime * m_gatlingSecondRecoverSpeed;
            m_mainCamera.transform.eulerAngles += new Vector3(-Time.deltaTime * m_gatlingSecondRecoverSpeed, 0, 0);
            if (m_gatlingCurrentBounce >= 0) {
                m_isGatlingSecondRecoverShake = false;
            }
        }
    }

    void FixedUpdate()
    {
    }


    /// <summary>
    /// 换子弹
    /// </summary>
    void ChangingMagazine()
    {
        // Stays zero when nothing is reloading, so no UI update is sent.
        int bulletNumInChangeMagazine = 0;

        if (m_istrialGunInChangeMagazine) {
            m_trialGunTimerChangeMagazine += Time.deltaTime;

            // Mathf.Lerp clamps its ratio to 0..1 and the cast truncates: with a 30-round magazine
            // and a 2-second reload, at 1 second this shows 15 rounds.
            bulletNumInChangeMagazine = (int)(Mathf.Lerp(0, m_trialGunData.m_magazineSize, m_trialGunTimerChangeMagazine / m_trialGunData.m_changeMagazineTime));

            FightUIManager.instance.SetTrialGunBulletsNum(m_trialGunData.m_gunType, bulletNumInChangeMagazine, 99, false);

            // The trial gun has no reserve, so it always ends with a full magazine.
            if (m_trialGunTimerChangeMagazine >= m_trialGunData.m_changeMagazineTime) {

                m_trialGunTimerChangeMagazine = 0;

                m_istrialGunInChangeMagazine = false;

                m_trialGunLeFTBulletsNum = m_trialGunData.m_magazineSize;

                FightUIManager.instance.SetTrialGunBulletsNum(m_trialGunData.m_gunType, m_trialGunLeFTBulletsNum, 99, false);
            }
        } else {
            // Runs every owned gun, not just the selected one, so a gun switched away from still
            // finishes its reload.
            for (int i = 0; i < m_gunData.Length; i++) {
                if (m_isInChangeMagazine[i]) {
                    m_timerChangeMagazine[i] += Time.deltaTime;

                    // Same interpolation as the trial reload, giving the UI a magazine count that
                    // fills over the reload time.
                    bulletNumInChangeMagazine = (int)(Mathf.Lerp(0, m_gunData[i].m_magazineSize, m_timerChangeMagazine[i] / m_gunData[i].m_changeMagazineTime));

                    // Non-VIP reloads never show more than the reserve holds: with 10 in reserve
                    // and a 30-round magazine, the count stops at 10. Index 0 is not capped.
                    if (!PlayerState.self.GetIsVip()) {
                        if (i != 0 && bulletNumInChangeMagazine > m_gunArrAllBulletNum[i]) {
                            bulletNumInChangeMagazine = m_gunArrAllBulletNum[i];
                        }
                        // Shows the reserve as if the shown rounds had already left it, although
                        // the reserve field itself is only charged when the reload completes.
                        FightUIManager.instance.SetBulletsNum(i, bulletNumInChangeMagazine, m_gunArrAllBulletNum[i] - bulletNumInChangeMagazine, false);
                    } else {
                        FightUIManager.instance.SetBulletsNum(i, bulletNumInChangeMagazine, m_gunArrAllBulletNum[i], false);
                    }

                    // The reserve is charged only here, once, by the rounds that actually went in.
                    // The magazine was emptied into the reserve when the reload started, so rounds
                    // are never lost or counted twice. For VIP players the reserve can go
                    // negative. Index 0, the unlimited gun, is never charged.
                    if (m_timerChangeMagazine[i] >= m_gunData[i].m_changeMagazineTime) {

                        m_timerChangeMagazine[i] = 0;

                        m_isInChangeMagazine[i] = false;
                        // The loaded count is the final interpolated value, which is the full
                        // magazine unless the reserve cap above applied.
                        m_currentGunArrLeftBulletsNum[i] = bulletNumInChangeMagazine;
                        if (i != 0) {
                            m_gunArrAllBulletNum[i] -= bulletNumInChangeMagazine;
                        }

                        FightUIManager.instance.SetBulletsNum(i, bulletNumInChangeMagazine, m_gunArrAllBulletNum[i], false);
                    }


                }
            }
        }



    }

    /// <summary>
    /// 优先级排序逻辑
    /// </summary>
    void GunPrioritySort()
    {
        // Maps priority level to gun index; Dictionary.Add throws on a repeated key, so every
        // gun's m_priorityLevel must be distinct.
        Dictionary<int, int> gunTempDic = new Dictionary<int, int>();

        int[] priorityArr = new int[m_gunData.Length];

        for (int i = 0; i < m_gunData.Length; i++) {
            gunTempDic.Add(m_gunData[i].m_priorityLevel, i);
            priorityArr[i] = m_gunData[i].m_priorityLevel;
        }


        //冒泡排序
        m_gunPriorityLevel = new int[m_gunData.Length];
        // After each outer pass the smallest value left in 0..i sits at i, giving descending
        // order: [2,5,3] becomes [3,5,2], then [5,3,2].
        for (int i = m_gunData.Length - 1; i > 0; i--) {
            for (int j = i - 1; j >= 0; j--) {
                if (priorityArr[j] < priorityArr[i]) {
                    int temp = priorityArr[i];
                    priorityArr[i] = priorityArr[j];
                    priorityArr[j] = temp;
                }
            }
        }

        // Turns sorted priorities back into gun indices, so the first entry is the gun with the
        // highest priority.
        for (int i = 0; i < priorityArr.Length; i++) {
            m_gunPriorityLevel[i] = gunTempDic[priorityArr[i]];
        }

    }

    /// <summary>
    /// 初始化枪火花特效
    /// 子弹击中物体后的特效
    /// </summary>
    void InitGunHitParticle()
    {
    }

    /// <summary>
    /// 枪线初始化
    /// </summary>
    void InitFireLine()
    {
        //突击步枪枪线
        m_fireLine.SetActive(false);
        // The template is deactivated first because Instantiate copies the active state, so every
        // clone starts hidden; the template itself is also pooled.
        m_fireLineList.Add(m_fireLine);
        // Twenty clones plus the template make 21 assault-rifle tracers that can be visible at
        // once.
        for (int i = 0; i < 20; i++) {
            GameObject gatlin = Instantiate(m_fireLine, m_fireLine.transform.position, m_fireLine.transform.rotation) as GameObject;
            gatlin.transform.SetParent(m_fireLine.transform.parent);
            gatlin.SetActive(false);
            m_fireLineList.Add(gatlin);
        }

        // Fifteen clones plus the template give 16 pistol tracers.
        m_pistolFireLine.SetActive(false);
        m_pistolFireLineList.Add(m_pistolFireLine);
        for (int i = 0; i < 15; i++) {
            GameObject pistol = Instantiate(m_pistolFireLine, m_pistolFireLine.transform.position, m_pistolFireLine.transform.rotation) as GameObject;
            pistol.transform.SetParent(m_pistolFireLine.transform.parent);
            pistol.SetActive(false);
            m_pistolFireLineList.Add(pistol);
        }

        //加特林枪线
        for (int i = 0; i < m_gatlinFireLine.Length; i++) {
            // Entry 0 of m_gatlinFireLine feeds the first pool and every other entry feeds the
            // second; each entry contributes itself and 20 clones.
            m_gatlinFireLine[i].SetActive(false);
            if (i == 0) {
                m_gatlinFireLineList1.Add(m_gatlinFireLine[i]);
            } else {
                m_gatlinFireLineList2.Add(m_gatlinFireLine[i]);
            }
            for (int j = 0; j < 20; j++) {
                GameObject assaultRifle = Instantiate(m_gatlinFireLine[i], m_gatlinFireLine[i].transform.position, m_gatlinFireLine[i].transform.rotation) as GameObject;
                assaultRifle.transform.SetParent(m_gatlinFireLine[i].transform.parent);
                assaultRifle.SetActive(false);
                if (i == 0) {
                    m_gatlinFireLineList1.Add(assaultRifle);
                } else {
                    m_gatlinFireLineList2.Add(assaultRifle);
                }

            }
        }

        //散弹枪枪线
        m_shotGunFireLine.SetActive(false);
        // Sixteen shotgun tracers in all; a shotgun shot uses five at once, so about three shots'
        // worth can be on screen together.
        m_shotGunFireLineList.Add(m_shotGunFireLine);
        for (int i = 0; i < 15; i++) {
            GameObject MG42 = Instantiate(m_shotGunFireLine, m_shotGunFireLine.transform.position, m_shotGunFireLine.transform.rotation) as GameObject;
            MG42.transform.SetParent(m_shotGunFireLine.transform.parent);
            // Clones take the template's parent, and their local scale is then set to one.
            MG42.transform.localScale = Vector3.one;
            m_shotGunFireLineList.Add(MG42);
        }

        //MG4枪线
        m_MG4FireLine.SetActive(false);
        m_MG4FireLineList.Add(m_MG4FireLine);
        for (int i = 0; i < 20; i++) {
            GameObject MG4 = Instantiate(m_MG4FireLine, m_MG4FireLine.transform.position, m_MG4FireLine.transform.rotation) as GameObject;
            MG4.transform.SetParent(m_MG4FireLine.transform.parent);
            MG4.transform.localScale = m_MG4FireLine.transform.localScale;
            m_MG4FireLineList.Add(MG4);
        }

        //黄色霰弹枪枪线
        m_yellowShotGunFireLine.SetActive(false);
        m_yellowShotGunFireLineList.Add(m_yellowShotGunFireLine);
        for (int i = 0; i < 20; i++) {
            GameObject yellowShotGun = Instantiate(m_yellowShotGunFireLine, m_yellowShotGunFireLine.transform.position, m_yellowShotGunFireLine.transform.rotation) as GameObject;
            yellowShotGun.transform.SetParent(m_yellowShotGunFireLine.transform.parent);
            yellowShotGun.transform.localScale = m_yellowShotGunFireLine.transform.localScale;
            m_yellowShotGunFireLineList.Add(yellowShotGun);
        }
    }
    /// <summary>
    /// 枪弹殻掉在地上声效初始化
    /// </summary>
    void InitBulletDropAudio()
    {

        // Fifty clones plus the template make 51 sound objects available at once.
        m_bulletDropAudioObject.SetActive(false);
        m_bulletDropAudioObjectList.Add(m_bulletDropAudioObject);
        for (int i = 0; i < 50; i++) {
            GameObject temp = Instantiate(m_bulletDropAudioObject) as GameObject;
            temp.SetActive(false);
            temp.transform.SetParent(m_bulletDropAudioObject.transform.parent);
            m_bulletDropAudioObjectList.Add(temp);
        }
    }

    /// <summary>
    /// 导弹初始化
    /// </summary>
    void InitMissile()
    {
        // The template itself is not pooled; the 50 clones are parented to this camera so they
        // start from its position.
        for (int i = 0; i < 50; i++) {
            GameObject missile = Instantiate(m_missile, transform.position, transform.rotation) as GameObject;
            missile.transform.SetParent(transform);
            missile.SetActive(false);
            m_missileList.Add(missile);
        }
    }



    /// <summary>
    /// Adds one full magazine to the chosen gun's reserve, then runs ChangeMagazine, which stops
    /// firing and starts a reload on every gun whose magazine is not full.
    /// </summary>
    public void AddBullet(int chooseGunNum, int bulletNum)
    {
        m_gunArrAllBulletNum[chooseGunNum] += m_gunData[chooseGunNum].m_magazineSize;
        ChangeMagazine();
    }


    //增加奖励子弹
    public void AddRewardBullet(Vector3 pos, int assaultRifleBulletNum, int shotGunNum)
    {
        // Raised 5 units above the world point before projecting, so the reward popup appears
        // above the pickup in screen space.
        pos = m_mainCamera.WorldToScreenPoint(pos + new Vector3(0, 5f, 0));

        int index = 0;
        List<int> chooseGunIndex = new List<int>();
        chooseGunIndex.Clear();
        // Only guns other than missile and pistol can receive reward ammunition.
        for (int i = 0; i < m_gunData.Length; i++) {
            if (m_gunData[i].m_gunType != GunType.Missile && m_gunData[i].m_gunType != GunType.Pistol) {
                chooseGunIndex.Add(i);
            }
        }

        // One candidate is taken directly and two are picked with equal chance; with no candidate
        // or more than two, index stays 0.
        if (chooseGunIndex.Count == 1) {
            index = chooseGunIndex[0];
        } else if (chooseGunIndex.Count == 2) {
            if (UnityEngine.Random.value <= 0.5f) {
                index = chooseGunIndex[0];
            } else {
                index = chooseGunIndex[1];
            }
        }

        // Only assault rifles and shotguns receive rounds; any other type at the chosen index gets
        // nothing and no popup.
        if (m_gunData[index].m_gunType == GunType.AssaultRifle) {
            m_gunArrAllBulletNum[index] += assaultRifleBulletNum;
            FightUIManager.instance.AddRewardBullet(m_gunData[index].m_gunType, assaultRifleBulletNum, pos);
            FightUIManager.instance.SetBulletsNum(index, m_currentGunArrLeftBulletsNum[index], m_gunArrAllBulletNum[index], false);
        } else if (m_gunData[index].m_gunType == GunType.ShotGun) {
            m_gunArrAllBulletNum[index] += shotGunNum;
            FightUIManager.instance.AddRewardBullet(m_gunData[index].m_gunType, shotGunNum, pos);
            FightUIManager.instance.SetBulletsNum(index, m_currentGunArrLeftBulletsNum[index], m_gunArrAllBulletNum[index], false);
        }
    }

    //增加弹夹数
    IEnumerator AddMagazine(Vector3 pos)
    {
        // Projected 3 units above the pickup so each popup shows just above it.
        pos = m_mainCamera.WorldToScreenPoint(pos + new Vector3(0, 3f, 0));

        if (m_gunData.Length > 1) {
            // Starts at 1, so gun 0 never receives magazines from a pickup, and missile guns are
            // skipped.
            for (int i = 1; i < m_gunData.Length; i++) {

                if (m_gunData[i].m_gunType != GunType.Missile) {
                    //枪支数据
                    int bulletNum = m_gunData[i].m_magazineSize;
                    //增加弹药
                    m_gunArrAllBulletNum[i] += bulletNum;

                    FightUIManager.instance.AddRewardBullet(m_gunData[i].m_gunType, bulletNum, pos);
                    FightUIManager.instance.SetBulletsNum(i, m_currentGunArrLeftBulletsNum[i], m_gunArrAllBulletNum[i], false);

                    // Half a second between guns staggers the popups; the coroutine runs on this
                    // component, so destroying the pickup does not stop it.
                    yield return new WaitForSeconds(0.5f);
                }
            }
        }

    }

    /// <summary>
    /// 射击方法
    /// </summary>
    public void Shoot()
    {
        //此时是试用枪
        if (m_isTrialGun) {
            // Trial fire uses the trial gun's own interval and ignores the selected gun's reload
            // state entirely.
            if (m_timerShoot < m_trialGunData.m_timeBetweenTwoBullets) {
                return;
            }
            if (m_istrialGunInChangeMagazine) {
                return;
            }
            // Every trial shot wakes all enemies, whether or not it hits anything.
            SceneManager.instance.WakeUpAllEnemy();
            // Only assault-rifle and shotgun trial guns fire here; any other trial type passes the
            // checks but shoots nothing.
            if (m_trialGunData.m_gunType == GunType.AssaultRifle) {//判断枪的类型决定是用哪个射击方法
                TrialAssaultRifleShoot();
            } else if (m_trialGunData.m_gunType == GunType.ShotGun) {
                TrialShotGunShoot();
            }

        } else if (m_isUnlimitedFire) {//无限火力
            // Unlimited fire only checks the interval: no magazine, no reload and no ammunition
            // cost.
            if (m_timerShoot < m_unlimitedFireGunData.m_timeBetweenTwoBullets) {
                return;
            }
            SceneManager.instance.WakeUpAllEnemy();
            GatlingShoot();
        } else {//其他类型
            // A gun mid-reload cannot fire; the shot timer keeps growing, so the first shot after
            // reload is never throttled.
            if (m_isInChangeMagazine[m_currentChooseGunNum]) {//当前在换弹则不能射击
                return;
            }

            if (m_timerShoot < m_gunData[m_currentChooseGunNum].m_timeBetweenTwoBullets)//时间检测
            { return; }
            //非vip没有子弹时的处理
            if (!PlayerState.self.GetIsVip()) {
                // An empty missile launcher only shows a tip, whether or not the player is VIP,
                // and never opens the purchase or starts a reload here.
                if (m_gunData[m_currentChooseGunNum].m_gunType == GunType.Missile && m_currentGunArrLeftBulletsNum[m_currentChooseGunNum] <= 0) {
                    //导弹没有子弹时提示切换枪支
                    FightUIManager.instance.ShowTip("弹药已用完，请切换枪支");
                    StopAttack();
                    return;
                } else if (m_currentGunArrLeftBulletsNum[m_currentChooseGunNum] <= 0) {//如果枪没有子弹则提示购买子弹
                    // Firing stops before the purchase prompt so a held button does not keep
                    // re-triggering it each frame.
                    StopAttack();
                    FightUIManager.instance.CoinBuyBullet(m_gunData[m_currentChooseGunNum].m_gunType, m_currentChooseGunNum, m_gunData[m_currentChooseGunNum].m_magazineSize);
                    return;
                }
            } else {
                if (m_gunData[m_currentChooseGunNum].m_gunType == GunType.Missile && m_currentGunArrLeftBulletsNum[m_currentChooseGunNum] <= 0) {
                    FightUIManager.instance.ShowTip("弹药已用完，请切换枪支");
                    StopAttack();
                    return;
                } else if (m_currentGunArrLeftBulletsNum[m_currentChooseGunNum] <= 0) {//vip此时没有子弹则自动换弹夹
                    // VIP players reload automatically instead of being offered a purchase.
                    AutoChangeMagazine();
                    return;
                }
            }

            // Missile shots do not wake enemies here; MissileShoot does so only once a valid
            // target is confirmed.
            if (m_gunData[m_currentChooseGunNum].m_gunType == GunType.Pistol) {
                SceneManager.instance.WakeUpAllEnemy();
                PistolShoot();
            } else if (m_gunData[m_currentChooseGunNum].m_gunType == GunType.AssaultRifle) {
                SceneManager.instance.WakeUpAllEnemy();
                AssaultRifleShoot();
            } else if (m_gunData[m_currentChooseGunNum].m_gunType == GunType.Gatlin) {
                SceneManager.instance.WakeUpAllEnemy();
                GatlingShoot();
            } else if (m_gunData[m_currentChooseGunNum].m_gunType == GunType.Missile) {
                MissileShoot();
            } else if (m_gunData[m_currentChooseGunNum].m_gunType == GunType.ShotGun) {
                SceneManager.instance.WakeUpAllEnemy();
                ShotGunShoot();
            }
        }


    }


    /// <summary>
    /// 手枪射击方法
    /// </summary>
    void PistolShoot()
    {
        // Each single-shot method follows the same order: aim with spread, raycast and damage,
        // effects and sound, camera kick, ammo count, timer reset, UI refresh, then an
        // empty-magazine check.
        Vector3 newPort = m_viewPort + GetRecoil();

        // Viewport coordinates are bounded to -1..1 on each axis, so large spread cannot push the
        // ray arbitrarily far off screen.
        newPort.x = Mathf.Clamp(newPort.x, -1, 1);
        newPort.y = Mathf.Clamp(newPort.y, -1, 1);

        m_ray = m_mainCamera.ViewportPointToRay(newPort);

        // DamageApply reads m_hit, so it is only called when this raycast has hit something.
        if (Physics.Raycast(m_ray, out m_hit, Mathf.Infinity)) {

            DamageApply();
        }

        ShowPistolFireLine();

        FightUIManager.instance.SetTouchParticle(newPort, GunType.Pistol);

        m_shotSound[0].Play();

        PlayBulletDropAudio();

        // Clearing the press flag after one shot makes the pistol fire once per tap rather than
        // continuously.
        StopAttack();

        ShotGunShake();

        // The magazine is decremented only after the shot, so a shot with one round left goes
        // through and leaves zero.
        m_currentGunArrLeftBulletsNum[m_currentChooseGunNum]--;

        m_timerShoot = 0;

        FightUIManager.instance.SetBulletsNum(m_currentChooseGunNum, m_currentGunArrLeftBulletsNum[m_currentChooseGunNum], m_gunArrAllBulletNum[m_currentChooseGunNum], true);

        AutoChangeMagazine();
    }


    /// <summary>
    /// 试用手枪开火
    /// </summary>
    void TrialPistolShoot()
    {
        Vector3 newPort = m_viewPort + GetRecoil();

        newPort.x = Mathf.Clamp(newPort.x, -1, 1);
        newPort.y = Mathf.Clamp(newPort.y, -1, 1);

        m_ray = m_mainCamera.ViewportPointToRay(newPort);

        if (Physics.Raycast(m_ray, out m_hit, Mathf.Infinity)) {

            DamageApply();
        }


        ShowPistolFireLine();

        FightUIManager.instance.SetTouchParticle(newPort, GunType.Pistol);

        m_shotSound[0].Play();

        StopAttack();

        ShotGunShake();

        m_trialGunLeFTBulletsNum--;

        m_timerShoot = 0;

        FightUIManager.instance.SetTrialGunBulletsNum(GunType.Pistol, m_trialGunLeFTBulletsNum, 99, true);

        AutoChangeMagazine();
    }

    /// <summary>
    /// 突击步枪射击方法
    /// </summary>
    void AssaultRifleShoot()
    {
        // Unlike the pistol, this never calls StopAttack, so holding the button keeps firing at
        // the gun's interval while the press timer raises the spread.
        Vector3 newPort = m_viewPort + GetRecoil();

        newPort.x = Mathf.Clamp(newPort.x, -1, 1);
        newPort.y = Mathf.Clamp(newPort.y, -1, 1);

        m_ray = m_mainCamera.ViewportPointToRay(newPort);

        if (Physics.Raycast(m_ray, out m_hit, Mathf.Infinity)) {

            DamageApply();
        }

        // Gun ID 10 gets its own tracer pool and its touch effect is chosen by gun ID; every other
        // assault rifle uses the common tracer.
        if (m_gunData[m_currentChooseGunNum].m_gunID == 10) { //机枪
            ShowMG4FireLine();
            FightUIManager.instance.SetTouchParticle(newPort, m_gunData[m_currentChooseGunNum].m_gunID);
        } else {
            ShowFireLine();
            FightUIManager.instance.SetTouchParticle(newPort, GunType.AssaultRifle);
        }

        m_shotSound[1].Play();

        PlayBulletDropAudio();

        // Narrows the field of view and kicks the pitch down; Update undoes both over the
        // following frames.
        GunShake();

        m_currentGunArrLeftBulletsNum[m_currentChooseGunNum]--;

        m_timerShoot = 0;

        FightUIManager.instance.SetBulletsNum(m_currentChooseGunNum, m_currentGunArrLeftBulletsNum[m_currentChooseGunNum], m_gunArrAllBulletNum[m_currentChooseGunNum], true);

        AutoChangeMagazine();
    }

    /// <summary>
    /// 试用突击步枪开火
    /// </summary>
    void TrialAssaultRifleShoot()
    {
        // Same flow as AssaultRifleShoot but counts the trial magazine, and restarts the rifle
        // sound only when it is not already playing.
        Vector3 newPort = m_viewPort + GetRecoil();

        newPort.x = Mathf.Clamp(newPort.x, -1, 1);
        newPort.y = Mathf.Clamp(newPort.y, -1, 1);

        m_ray = m_mainCamera.ViewportPointToRay(newPort);

        if (Physics.Raycast(m_ray, out m_hit, Mathf.Infinity)) {

            DamageApply();
        }

        if (m_isTrialGun && m_trialGunData.m_gunID == 10) { //机枪
            ShowMG4FireLine();
            FightUIManager.instance.SetTouchParticle(newPort, m_trialGunData.m_gunID);
        } else {
            ShowFireLine();
            FightUIManager.instance.SetTouchParticle(newPort, GunType.AssaultRifle);
        }

        if (!m_shotSound[1].isPlaying) {
            m_shotSound[1].Play();
        }


        GunShake();

        m_trialGunLeFTBulletsNum--;

        m_timerShoot = 0;

        FightUIManager.instance.SetTrialGunBulletsNum(GunType.AssaultRifle, m_trialGunLeFTBulletsNum, 99, true);

        AutoChangeMagazine();
    }

    /// <summary>
    /// 加特林射击方法
    /// </summary>
    void GatlingShoot()
    {
        // Used for both the gatling gun and unlimited fire; it never decrements any magazine and
        // never triggers a reload.
        Vector3 newPort = m_viewPort + GetRecoil();

        newPort.x = Mathf.Clamp(newPort.x, -1, 1);
        newPort.y = Mathf.Clamp(newPort.y, -1, 1);

        m_ray = m_mainCamera.ViewportPointToRay(newPort);

        if (Physics.Raycast(m_ray, out m_hit, Mathf.Infinity)) {

            DamageApply();
        }

        ShowGatlinFireLine();

        FightUIManager.instance.SetTouchParticle(newPort, GunType.Gatlin);

        // This sound is stopped in AudioStop whenever firing stops, so continuous fire sounds only
        // while held.
        m_shotSound[3].Play();

        GatlingShake();

        m_timerShoot = 0;

        // The UI is told about the shot without a count, since no ammunition is tracked here.
        FightUIManager.instance.SetGatlinBullet();
    }

    /// <summary>
    /// 火箭炮射击方法
    /// </summary>
    void MissileShoot()
    {

        // The missile needs an aimed target; a miss or a non-enemy hit shows a tip and returns
        // before any round is used.
        Vector3 newPort = m_viewPort + GetRecoil();

        newPort.x = Mathf.Clamp(newPort.x, -1, 1);
        newPort.y = Mathf.Clamp(newPort.y, -1, 1);

        m_ray = m_mainCamera.ViewportPointToRay(newPort);

        if (Physics.Raycast(m_ray, out m_hit, Mathf.Infinity)) {
            // Tags are read from the hit collider's root, so hitting any child part of an enemy
            // counts as hitting that enemy.
            GameObject target = m_hit.collider.transform.root.gameObject;
            if (target.tag == "Enemy" || target.tag == "EnemyBomb" || target.CompareTag("Hostage") || target.CompareTag("EnemyBareHead") || target.CompareTag("EnemyBossEmitter")
                || target.CompareTag("EnemyRoit") || target.CompareTag("EnemyDoubleGun") || target.CompareTag("EnemyRobot") || target.CompareTag("EnemyBossIron")) {
                SceneManager.instance.WakeUpAllEnemy();
                // Takes the first inactive missile from the pool; when all 50 are active, no
                // missile is launched.
                for (int i = 0; i < m_missileList.Count; i++) {
                    if (m_missileList[i].activeSelf == false) {
                        m_missileList[i].SetActive(true);
                        m_missileList[i].transform.position = transform.position + transform.forward * 2f;
                        m_missileList[i].transform.rotation = transform.rotation;
                        m_missileList[i].GetComponent<Missile>().Move(m_gunData[m_currentChooseGunNum].m_damage, target, false);
                        break;
                    }
                }
            } else {
                StopAttack();
                FightUIManager.instance.ShowTip("请先选中目标");
                return;
            }
        } else {
            StopAttack();
            FightUIManager.instance.ShowTip("请先选中目标");
            return;
        }

        // Reached only when a valid target was found, so the ammo below is charged only for aimed
        // launches.
        FightUIManager.instance.SetTouchParticle(newPort, GunType.Missile);

        m_shotSound[4].Play();

        StopAttack();

        ShotGunShake();

        m_currentGunArrLeftBulletsNum[m_currentChooseGunNum]--;

        m_timerShoot = 0;

        FightUIManager.instance.SetBulletsNum(m_currentChooseGunNum, m_currentGunArrLeftBulletsNum[m_currentChooseGunNum], m_gunArrAllBulletNum[m_currentChooseGunNum], true);

        AutoChangeMagazine();
    }


    /// <summary>
    /// Launches a pooled missile at a target chosen by another component, with the caller's damage
    /// and the last argument set to true; no ammunition is charged.
    /// </summary>
    public void MissileHitEnemy(float damage, GameObject enemy)
    {
        for (int i = 0; i < m_missileList.Count; i++) {
            if (m_missileList[i].activeSelf == false) {
                m_missileList[i].SetActive(true);
                m_missileList[i].transform.position = transform.position + transform.forward * 2f;
                m_missileList[i].transform.rotation = transform.rotation;
                m_missileList[i].GetComponent<Missile>().Move(damage, enemy, true);
                break;
            }
        }
    }

    public void PlayLaunchMissileAudio()
    {
        m_shotSound[4].Play();
    }
    /// <summary>
    /// 散弹枪射击方法
    /// </summary>
    void ShotGunShoot()
    {
        // Five rays share one shot: the first goes exactly where the player aimed, and the other
        // four add random spread from GetRecoil.
        m_shotGunHitEnemy.Clear();

        //射击五次
        for (int i = 0; i < 5; i++) {

            Vector3 newPort = Vector3.zero;

            // Each pellet calls DamageApply independently, so an enemy hit by several pellets
            // takes damage once per pellet.
            if (i != 0) {
                newPort = m_viewPort + GetRecoil();

                newPort.x = Mathf.Clamp(newPort.x, -1, 1);
                newPort.y = Mathf.Clamp(newPort.y, -1, 1);
            } else {
                newPort = m_viewPort;
            }



            m_ray = m_mainCamera.ViewportPointToRay(newPort);

            if (Physics.Raycast(m_ray, out m_hit, Mathf.Infinity)) {
                DamageApply();


            }

            // Gun ID 6 uses the yellow tracer and its touch effect is chosen by gun ID; other
            // shotguns use the common shotgun tracer and effect.
            if (m_gunData[m_currentChooseGunNum].m_gunID == 6) {
                ShowYellowShotGunFireLine();
                FightUIManager.instance.SetTouchParticle(newPort, m_gunData[m_currentChooseGunNum].m_gunID);
            } else {
                ShowShotGunFireLine();
                FightUIManager.instance.SetShotGunTouchParticle(newPort);
            }
        }

        // The muzzle flash is activated once per shot after all five pellets.
        m_shotGunFire.SetActive(true);


        m_shotSound[5].Play();

        StopAttack();

        ShotGunShake();

        // A shot costs one round no matter how many pellets landed.
        m_currentGunArrLeftBulletsNum[m_currentChooseGunNum]--;

        m_timerShoot = 0;

        FightUIManager.instance.SetBulletsNum(m_currentChooseGunNum, m_currentGunArrLeftBulletsNum[m_currentChooseGunNum], m_gunArrAllBulletNum[m_currentChooseGunNum], true);

        AutoChangeMagazine();
    }

    /// <summary>
    /// 试用散弹枪开火
    /// </summary>
    void TrialShotGunShoot()
    {
        // Same as ShotGunShoot, but charges the trial magazine and reports the count to the
        // trial-gun UI.
        m_shotGunHitEnemy.Clear();

        //射击五次
        for (int i = 0; i < 5; i++) {

            Vector3 newPort = Vector3.zero;

            if (i != 0) {
                newPort = m_viewPort + GetRecoil();

                newPort.x = Mathf.Clamp(newPort.x, -1, 1);
                newPort.y = Mathf.Clamp(newPort.y, -1, 1);
            } else {
                newPort = m_viewPort;
            }



            m_ray = m_mainCamera.ViewportPointToRay(newPort);

            if (Physics.Raycast(m_ray, out m_hit, Mathf.Infinity)) {
                DamageApply();


            }


            if (m_isTrialGun && m_trialGunData.m_gunID == 6) {
                ShowYellowShotGunFireLine();
                FightUIManager.instance.SetTouchParticle(newPort, m_trialGunData.m_gunID);
            } else {
                ShowShotGunFireLine();
                FightUIManager.instance.SetShotGunTouchParticle(newPort);
            }

        }

        m_shotGunFire.SetActive(true);


        m_shotSound[5].Play();

        StopAttack();

        ShotGunShake();

        // When this reaches zero, AutoChangeMagazine below starts the trial reload.
        m_trialGunLeFTBulletsNum--;

        m_timerShoot = 0;

        FightUIManager.instance.SetTrialGunBulletsNum(GunType.ShotGun, m_trialGunLeFTBulletsNum, 99, true);

        AutoChangeMagazine();
    }

    //弹壳声音
    void PlayBulletDropAudio()
    {
        // Activates the first idle drop-sound object; with all 51 busy, the shot plays no drop
        // sound.
        for (int i = 0; i < m_bulletDropAudioObjectList.Count; i++) {
            if (m_bulletDropAudioObjectList[i].activeSelf == false) {
                m_bulletDropAudioObjectList[i].SetActive(true);
                m_bulletDropAudioObjectList[i].GetComponent<BulletDropAudio>().Play();
                break;
            }
        }
    }

    /// <summary>
    /// 子弹打完自动换弹夹
    /// </summary>
    void AutoChangeMagazine()
    {
        // Set here so the delayed reload sound plays for reloads triggered by firing.
        m_isChooseCurrentGun = true;

        // Trial guns skip the guide check and reload as soon as their magazine is empty.
        if (m_isTrialGun) {
            if (m_trialGunLeFTBulletsNum <= 0) {
                ChangeMagazine();
            }
        } else if (m_currentGunArrLeftBulletsNum[m_currentChooseGunNum] <= 0) {
            //新手引导第一次换弹夹
            if (m_guideID == 0 && !m_isFirstChangeMagazine) {
                // Only the first empty magazine during the guide shows the hint and skips the
                // reload; the flag keeps later empty magazines reloading normally.
                m_isFirstChangeMagazine = true;
                FightUIManager.instance.ShowGuideChangeMagazine();
                return;
            }
            // Starts reloads on every owned gun that qualifies, not only the one just emptied.
            ChangeMagazine();
        }
    }

    /// <summary>
    /// 闪光弹计时
    /// </summary>
    void FlashBombTimer()
    {
        // Counts only while the flash bomb is active, since Update calls this only then.
        m_timerFlashBomb += Time.deltaTime;

        if (m_timerFlashBomb >= m_timeBomb) {
            m_isFlashBomb = false;
            m_timerFlashBomb = 0;
        }
    }

    /// <summary>
    /// 开始闪光弹效果
    /// </summary>
    public void StartFlashBomb()
    {
        // Restarting resets the timer, so a second bomb extends the effect to a full m_timeBomb
        // from now.
        m_isFlashBomb = true;
        m_timerFlashBomb = 0;
    }

    /// <summary>
    /// 计算并施加伤害
    /// </summary>
    void DamageApply()
    {
        // Picks the gun stats by the same precedence as Shoot: unlimited fire, then trial gun,
        // then the selected gun.
        GunType gunType;
        float damage = 0;
        float criticalRate = 0;
        // Used unchanged only if no branch below sets it, which every branch does.
        float criticalTimes = 2f;

        // Unlimited fire starts from zero damage; the real damage is the share of the target's
        // starting health added per enemy type below.
        if (m_isUnlimitedFire) {
            gunType = GunType.Gatlin;
            damage = 0;
            criticalRate = m_unlimitedFireGunData.m_criticalHitRate;
            criticalTimes = m_unlimitedFireCirticalTimes;
        } else if (m_isTrialGun) {
            gunType = m_trialGunData.m_gunType;
            // Trial guns get a flat bonus: a trial gun with 40 damage hits for 90 before any other
            // change.
            damage = m_trialGunData.m_damage + 50f;
            criticalRate = m_trialGunData.m_criticalHitRate;
            criticalTimes = m_trialGunData.m_criTimes;
        } else {
            gunType = m_gunData[m_currentChooseGunNum].m_gunType;
            damage = m_gunData[m_currentChooseGunNum].m_damage;
            criticalRate = m_gunData[m_currentChooseGunNum].m_criticalHitRate;
            criticalTimes = m_gunData[m_currentChooseGunNum].m_criTimes;
        }

        //加攻击力
        if (PlayerHealth.instance.IsAddForce) {
            // A 10 percent bonus: 100 damage becomes 110. It is applied before the unlimited-fire
            // health share, which is added unboosted.
            damage += damage * 0.1f;
        }

        //闪光弹期间必定暴击
        if (m_isFlashBomb) {
            // Forces critical hits on every enemy type that rolls for one; head shots already
            // count as critical.
            criticalRate = 1f;
        }

        // Valid only right after a successful raycast, which is the only situation in which the
        // shot methods call this.
        Collider hitCollider = m_hit.collider;
        Transform root = hitCollider.transform.root;
        Transform parent = hitCollider.transform.parent;

        // The branch is chosen by the root's tag, the component is fetched from the root, and a
        // head collider always counts as critical.
        if (root.tag == "Enemy") {
            EnemyHealth enemyHealth = root.GetComponent<EnemyHealth>();
            if (m_isUnlimitedFire) {
                damage += enemyHealth.StartHealth * m_unlimitedFireHitNormalPercent;
            }
            // Example: 110 damage with a multiplier of 2 deals 220 on a head hit; a body hit also
            // deals 220 only if the random roll falls within the critical rate.
            if (hitCollider.tag == "Head") {
                enemyHealth.TakeDamage(damage * criticalTimes, true, true, gunType);
            } else if (UnityEngine.Random.value <= criticalRate) {
                enemyHealth.TakeDamage(damage * criticalTimes, false, true, gunType);
            } else {
                enemyHealth.TakeDamage(damage, false, false, gunType);
            }
        } else if (root.tag == "EnemyRobot") {
            // Robots have no head check; only the random roll decides a critical.
            RobotHealth robotHealth = root.GetComponent<RobotHealth>();
            if (m_isUnlimitedFire) {
                damage += robotHealth.StartHealth * m_unlimitedFireHitRobotPercent;
            }
            if (UnityEngine.Random.value <= criticalRate) {
                robotHealth.TakeDamage(damage * criticalTimes, false, gunType);
            } else {
                robotHealth.TakeDamage(damage, false, gunType);
            }
        } else if (root.CompareTag("EnemyBossIron")) {
            BossIronHealth bossIronHealth = root.GetComponent<BossIronHealth>();
            if (m_isUnlimitedFire) {
                damage += bossIronHealth.StartHealth * m_unlimitedFireHitIronManPercent;
            }
            if (UnityEngine.Random.value <= criticalRate) {
                bossIronHealth.TakeDamage(damage * criticalTimes);
            } else {
                bossIronHealth.TakeDamage(damage);
            }
        } else if (root.CompareTag("EnemyBossEmitter")) {
            // This boss always takes plain damage: no critical roll, no head bonus and no
            // unlimited-fire health share.
            root.GetComponent<BossEmitterHealth>().TakeDamage(damage);
        } else if (root.tag == "EnemyBomb") {
            // Any hit destroys a bomb, regardless of damage.
            root.GetComponent<Bomb>().HitDestroy();
        } else if (root.CompareTag("EnemyBareHead")) {
            BareHeadedHealth bareHeadedHealth = root.GetComponent<BareHeadedHealth>();
            if (m_isUnlimitedFire) {
                damage += bareHeadedHealth.StartHealth * m_unlimitedFireHitNormalPercent;
            }
            if (hitCollider.tag == "Head") {
                bareHeadedHealth.TakeDamage(damage * criticalTimes, true, true);
            } else if (UnityEngine.Random.value <= criticalRate) {
                bareHeadedHealth.TakeDamage(damage * criticalTimes, false, true);
            } else {
                bareHeadedHealth.TakeDamage(damage, false, false);
            }
        } else if (root.CompareTag("EnemyDoubleGun")) {
            DoubleGunHealth doubleGunHealth = root.GetComponent<DoubleGunHealth>();
            if (m_isUnlimitedFire) {
                damage += doubleGunHealth.StartHealth * m_unlimitedFireHitDoubleGunPercent;
            }
            if (hitCollider.CompareTag("Head")) {
                doubleGunHealth.TakeDamage(damage * criticalTimes, true, true, gunType);
            } else if (UnityEngine.Random.value <= criticalRate) {
                doubleGunHealth.TakeDamage(damage * criticalTimes, false, true, gunType);
            } else {
                doubleGunHealth.TakeDamage(damage, false, false, gunType);
            }
        } else if (root.CompareTag("EnemyRoit")) {
            EnemyShellHealth shellHealth = root.GetComponent<EnemyShellHealth>();
            if (m_isUnlimitedFire) {
                damage += shellHealth.StartHealth * m_unlimitedFireHitShellManPercent;
            }
            if (hitCollider.CompareTag("Head")) {
                shellHealth.TakeDamage(damage * criticalTimes, true, true);
            } else if (hitCollider.CompareTag("Shell")) {
                // Hits on the shield collider deal a fixed 1 damage with no critical, whatever the
                // gun.
                shellHealth.TakeDamage(1f, false, false);
            } else if (UnityEngine.Random.value < criticalRate) {
                shellHealth.TakeDamage(damage * criticalTimes, false, true);
            } else {
                shellHealth.TakeDamage(damage, false, false);
            }
        } else if (!hitCollider.CompareTag("Ground")) {
            // Everything not on an enemy or the ground falls through here: hostages take damage,
            // and the other props react to being shot.
            if (root.tag == "Hostage") {
                root.GetComponent<HostageHealth>().TakeDamage(damage);
            } else if (parent != null && parent.CompareTag("RewardStar")) {
                hitCollider.GetComponent<RewardStar>().StartReward();
            } else if (parent != null && parent.CompareTag("Magazine")) {
                // The pickup's position is passed by value before the pickup is destroyed, so the
                // coroutine can still place its popups.
                StartCoroutine(AddMagazine(parent.position));
                Destroy(parent.gameObject);
            } else if (parent != null && parent.CompareTag("EnemyMissile")) {
                parent.GetComponent<Missile>().HitMissile();
            } else if (parent != null && parent.CompareTag("WoodenBox")) {
                parent.GetComponent<WoodenBox>().TakeDamage();
            } else if (hitCollider.CompareTag("OilTank")) {
                hitCollider.GetComponent<OilTank>().TakeDamage();
            } else if (parent != null && parent.CompareTag("Gun")) {
                hitCollider.GetComponent<TrialGun>().StartGetGun();
            }
        }
    }

    void ShowPistolFireLine()
    {
        // Aims the first idle tracer along the last ray; the tracer takes its position from the
        // template's parent.
        for (int i = 0; i < m_pistolFireLineList.Count; i++) {
            if (m_pistolFireLineList[i].activeSelf == false) {
                m_pistolFireLineList[i].SetActive(true);
                m_pistolFireLineList[i].transform.forward = m_ray.direction;
                break;
            }
        }
    }


    void ShowGatlinFireLine()
    {
        // Both gatling pools hang under this parent, so turning the parent along the ray aims one
        // line from each pool.
        m_gatlinFireParent.gameObject.SetActive(true);
        m_gatlinFireParent.forward = m_ray.direction;
        for (int i = 0; i < m_gatlinFireLineList1.Count; i++) {
            if (m_gatlinFireLineList1[i].activeSelf == false) {
                m_gatlinFireLineList1[i].SetActive(true);
                break;
            }
        }

        // A second line is taken from the other pool so each gatling shot shows two tracers.
        for (int i = 0; i < m_gatlinFireLineList2.Count; i++) {
            if (m_gatlinFireLineList2[i].activeSelf == false) {
                m_gatlinFireLineList2[i].SetActive(true);
                break;
            }
        }

    }

    void ShowFireLine()
    {
        for (int i = 0; i < m_fireLineList.Count; i++) {
            if (m_fireLineList[i].activeSelf == false) {
                m_fireLineList[i].SetActive(true);
                m_fireLineList[i].transform.forward = m_ray.direction;
                break;
            }
        }
    }

    void ShowMG4FireLine()
    {
        for (int i = 0; i < m_MG4FireLineList.Count; i++) {
            if (m_MG4FireLineList[i].activeSelf == false) {
                m_MG4FireLineList[i].SetActive(true);
                m_MG4FireLineList[i].transform.forward = m_ray.direction;
                break;
            }
        }
    }

    void ShowYellowShotGunFireLine()
    {
        for (int i = 0; i < m_yellowShotGunFireLineList.Count; i++) {
            if (m_yellowShotGunFireLineList[i].activeSelf == false) {
                m_yellowShotGunFireLineList[i].SetActive(true);
                m_yellowShotGunFireLineList[i].transform.forward = m_ray.direction;
                break;
            }
        }
    }

    void ShowShotGunFireLine()
    {

        for (int i = 0; i < m_shotGunFireLineList.Count; i++) {
            if (m_shotGunFireLineList[i].activeSelf == false) {
                // The direction is tilted slightly upward before activation, so the pellet tracers
                // show a slight upward lift.
                m_shotGunFireLineList[i].transform.forward = m_ray.direction + Vector3.up * 0.1f;
                m_shotGunFireLineList[i].SetActive(true);
                break;
            }
        }

    }

    /// <summary>
    ///突击步枪枪移动抖动
    /// </summary> 
    void GunShake()
    {
        // The kick accumulates over rapid shots: with a bounce of 1 and a maximum of 3, the field
        // of view goes 59, 58, 57, then stays at 57 until shots stop.
        m_isAssaultRifleRecoverShake = true;

        m_currentAssaultRifleBounce -= m_assaultRifleBounce;

        if (Mathf.Abs(m_currentAssaultRifleBounce) >= m_maxAssaultRifleBounce) {
            m_currentAssaultRifleBounce = -m_maxAssaultRifleBounce;
        }

        // The base of 60 is fixed here and in Update, so the camera's own field of view setting is
        // overwritten.
        m_mainCamera.fieldOfView = 60 + m_currentAssaultRifleBounce;


        //上下抖动
        m_isAssaultRifleUpDownShake = true;
        // The pitch kick shrinks as the counter nears its cap: with a kick of 0.5 and a cap of 1,
        // shots pitch by 0.5, then 0.5, then 0, keeping the total rise bounded.
        m_currentAssaultRifleUpDownBounce -= m_assaultRifleUpDownBounce;
        float down = -m_assaultRifleUpDownBounce;

        if (Mathf.Abs(m_currentAssaultRifleUpDownBounce) >= m_maxAssaultRifleUpDownBounce) {
            // Applies only the part of the kick that still fits under the cap, then pins the
            // counter at the cap.
            down = -(m_assaultRifleUpDownBounce - (Mathf.Abs(m_currentAssaultRifleUpDownBounce) - m_maxAssaultRifleUpDownBounce));
            m_currentAssaultRifleUpDownBounce = -m_maxAssaultRifleUpDownBounce;
        }

        // Since the camera sits on this GameObject, this adds the kick to the current rotation.
        m_mainCamera.transform.eulerAngles = transform.eulerAngles + new Vector3(down, 0, 0);
    }

    //霰弹枪枪抖动
    void ShotGunShake()
    {
        // Pistol, shotgun and missile share this counter, so mixed rapid fire builds toward one
        // shared cap.
        m_isShotGunRecoverShake = true;

        float lastBounce = m_currentShotGunBounce;
        float myBounce = m_shotGunBounce;

        m_currentShotGunBounce += m_shotGunBounce;

        // Example: kick 2 and cap 5 give kicks of 2, 2, then 1 as the counter hits 5, and 0 after
        // that.
        if (Mathf.Abs(m_currentShotGunBounce) >= m_maxShotGunBounce) {
            myBounce = m_maxShotGunBounce - lastBounce;
            m_currentShotGunBounce = m_maxShotGunBounce;
        }

        // Subtracting from the x angle pitches the camera up; Update then adds it back.
        m_mainCamera.transform.eulerAngles = transform.eulerAngles - new Vector3(myBounce, 0, 0);
    }

    void GatlingShake()
    {
        // Works like ShotGunShake but with gatling values, and it starts the two-phase recovery in
        // Update.
        m_isGatlingRecoverShake = true;

        float lastBounce = m_gatlingCurrentBounce;
        float myBounce = m_gatlingBounce;

        m_gatlingCurrentBounce += m_gatlingBounce;

        if (Mathf.Abs(m_gatlingCurrentBounce) >= m_gatlingMaxBounce) {
            // Only the remainder up to the cap is applied, so sustained fire holds the camera at
            // most m_gatlingMaxBounce above rest.
            myBounce = m_gatlingMaxBounce - lastBounce;
            m_gatlingCurrentBounce = m_gatlingMaxBounce;
        }

        m_mainCamera.transform.eulerAngles = transform.eulerAngles - new Vector3(myBounce, 0, 0);
    }

    /// <summary>
    /// 玩家被击中后的抖动
    /// </summary>
    public void BeingHitShake()
    {
        // Kicks accumulate toward m_maxBeingHitBounce while Update drains them at the recover
        // speed.
        m_isBeingHitShake = true;
        m_currentBeingHitBounce += m_beingHitBounce;

        // Once the counter is already at the cap, a further hit pushes it to cap plus one kick;
        // this branch pins it back with no camera movement.
        if (m_currentBeingHitBounce >= m_maxBeingHitBounce + m_beingHitBounce)
        {
            m_currentBeingHitBounce = m_maxBeingHitBounce;
        }
        else
        {
            float myBounce = m_beingHitBounce;

            // Example: kick 2, cap 5, counter at 4 goes to 6; the applied kick becomes 2 - (6 - 5)
            // = 1 and the counter is pinned at 5.
            if (Mathf.Abs(m_currentBeingHitBounce) >= m_maxBeingHitBounce)
            {
                myBounce = m_beingHitBounce - (Mathf.Abs(m_currentBeingHitBounce) - m_maxBeingHitBounce);
                m_currentBeingHitBounce = m_maxBeingHitBounce;
            }

            // Adding to the x angle pitches the camera down; Update raises it back as the counter
            // drains.
            m_mainCamera.transform.eulerAngles += new Vector3(myBounce, 0, 0);
        }
    }
    /// <summary>
    /// 选择枪支
    /// </summary>
    /// <param name="i"></param>
    public void SelectGun(int i, bool isChooseCurrentGun)
    {
        // Only the index changes here; the magazines stay as they were, so each gun keeps its own
        // count.
        m_currentChooseGunNum = i;

        m_isChooseCurrentGun = isChooseCurrentGun;

        // Switching guns also stops firing and starts reloads on every gun that is not full.
        ChangeMagazine();

        m_islimitedDoubleTouch = false;
    }

    /// <summary>
    /// 设置弹药数
    /// </summary>
    public void SetBulletsNum()
    {
        // Pushes every gun's magazine and reserve to the UI without the shot flag.
        for (int i = 0; i < m_gunData.Length; i++) {
            FightUIManager.instance.SetBulletsNum(i, m_currentGunArrLeftBulletsNum[i], m_gunArrAllBulletNum[i], false);
        }
    }

    public void SetUnlimitedFire(bool state)
    {
        // Trial fire still has precedence, since Shoot checks the trial flag first.
        m_isUnlimitedFire = state;
    }

    /// <summary>
    /// 设置试用枪
    /// </summary>
    /// <param name="state"></param>
    public void SetTrialGun(bool state, int gunID)
    {
        // Clearing the trial magazine, together with the AutoChangeMagazine call below, makes a
        // newly granted trial gun start with a reload.
        m_isTrialGun = state;
        // Done even when the trial ends, so a later trial never inherits rounds.
        m_trialGunLeFTBulletsNum = 0;
        m_trialGunTimerChangeMagazine = 0;
        if (state) {
            //枪支数据
            m_trialGunData = PlayerState.self.GetOneGunData(gunID);
        }
        //换弹夹隐藏所有的枪
        ChangeMagazineManager.instance.HideAllGun();

        // With the trial on, this starts the trial reload because the magazine is now zero; with
        // it off, it checks the selected owned gun instead.
        AutoChangeMagazine();

    }

    /// <summary>
    /// 投掷闪光弹
    /// </summary>
    public void ThrowFlashBomb()
    {
        // Critical hits are forced from the moment of the throw, not from when the bomb object
        // lands.
        StartFlashBomb();

        // The bomb object is reset to its parent's origin each throw, so it can be reused.
        m_flashBomb.transform.localPosition = Vector3.zero;
        m_flashBomb.transform.localRotation = Quaternion.Euler(0, 0, 0);
        m_flashBomb.SetActive(true);
    }

    /// <summary>
    /// 换弹夹
    /// </summary>
    void ChangeMagazine()
    {
        // Firing always stops first, even when no reload actually starts.
        StopAttack();
        if (m_isTrialGun) {
            // The trial gun reloads whenever it is not full; with no reserve to check, unfired
            // rounds are simply discarded.
            if (m_trialGunLeFTBulletsNum < m_trialGunData.m_magazineSize && m_istrialGunInChangeMagazine == false) {

                StartCoroutine(PlayChangeMagazineAudio(0.2f));
                m_trialGunLeFTBulletsNum = 0;
                m_istrialGunInChangeMagazine = true;
            }
        } else {
            for (int i = 0; i < m_gunData.Length; i++) {

                // Gun 0 reloads whenever its magazine is short, with no reserve check and nothing
                // returned to the reserve; its sound uses a longer delay.
                if (i == 0) {
                    if (m_currentGunArrLeftBulletsNum[i] < m_gunData[i].m_magazineSize && m_isInChangeMagazine[i] == false) {
                        StartCoroutine(PlayChangeMagazineAudio(0.3f));
                        m_isInChangeMagazine[i] = true;
                        m_currentGunArrLeftBulletsNum[i] = 0;
                    }
                } else {

                    // For VIP players, only missiles need reserve ammunition to start a reload;
                    // other guns reload with an empty reserve.
                    if (PlayerState.self.GetIsVip()) {

                        if (m_gunData[i].m_gunType == GunType.Missile) {
                            if (m_currentGunArrLeftBulletsNum[i] < m_gunData[i].m_magazineSize && m_gunArrAllBulletNum[i] > 0 && m_isInChangeMagazine[i] == false) {

                                StartCoroutine(PlayChangeMagazineAudio(0.2f));
                                m_isInChangeMagazine[i] = true;
                                // Unfired rounds go back to the reserve: with 12 left, 60 in
                                // reserve and a 30-round magazine, the reserve becomes 72, and
                                // after the reload 30 are loaded and 42 remain.
                                m_gunArrAllBulletNum[i] += m_currentGunArrLeftBulletsNum[i];
                                m_currentGunArrLeftBulletsNum[i] = 0;
                            }
                        } else {
                            if (m_currentGunArrLeftBulletsNum[i] < m_gunData[i].m_magazineSize && m_isInChangeMagazine[i] == false) {

                                StartCoroutine(PlayChangeMagazineAudio(0.2f));
                                m_isInChangeMagazine[i] = true;
                                m_gunArrAllBulletNum[i] += m_currentGunArrLeftBulletsNum[i];
                                m_currentGunArrLeftBulletsNum[i] = 0;
                            }
                        }


                    } else {
                        // Non-VIP players need at least one reserve round to start any reload.
                        if (m_currentGunArrLeftBulletsNum[i] < m_gunData[i].m_magazineSize && m_gunArrAllBulletNum[i] > 0 && m_isInChangeMagazine[i] == false) {

                            StartCoroutine(PlayChangeMagazineAudio(0.2f));
                            m_isInChangeMagazine[i] = true;
                            m_gunArrAllBulletNum[i] += m_currentGunArrLeftBulletsNum[i];
                            m_currentGunArrLeftBulletsNum[i] = 0;
                        }
                    }

                }
            }
        }



    }

    /// <summary>
    /// 得到枪的不准
    /// </summary>
    /// <returns></returns>
    Vector3 GetRecoil()
    {
        // Returns a random offset in viewport units added to the aim point; a value of zero means
        // perfect aim.
        float recoil = 0;

        if (m_isTrialGun) {

            // The trial gun scales recoil by time since the last shot, whereas the others use how
            // long the button has been held.
            recoil = m_timerShoot / m_timeReachMaxRecoil * m_trialGunData.m_recoil + m_trialGunData.m_accurate;

        } else if (m_isUnlimitedFire) {
            // Example: held 0.5 s of 1 s to full recoil, with recoil 0.2 and accuracy 0.01, gives
            // 0.5 × 0.2 + 0.01 = 0.11.
            recoil = m_timerPressShot / m_timeReachMaxRecoil * m_unlimitedFireGunData.m_recoil + m_unlimitedFireGunData.m_accurate;
        } else {
            recoil = m_timerPressShot / m_timeReachMaxRecoil * m_gunData[m_currentChooseGunNum].m_recoil + m_gunData[m_currentChooseGunNum].m_accurate;
        }
        // With zero spread it returns no offset and skips the random calls.
        if (recoil == 0) {
            return new Vector3(0, 0, 0);
        } else {
            // Each axis is picked independently in the range minus to plus the spread, so the shot
            // lands in a square around the aim point.
            return new Vector3(UnityEngine.Random.Range(-recoil, recoil), UnityEngine.Random.Range(-recoil, recoil), 0);
        }


    }

    /// <summary>
    /// 延迟播放音效
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    IEnumerator PlayChangeMagazineAudio(float time)
    {
        // The flag is checked after the delay, so SelectGun changing it during the wait decides
        // whether the sound plays.
        yield return new WaitForSeconds(time);
        // Only one reload sound source exists, so overlapping reloads restart the same sound.
        if (m_isChooseCurrentGun) {
            m_changeMagazineAudioSource.Play();
        }

    }

    /// <summary>
    /// 重置长按射击时间
    /// </summary>
    void ResetPressShotTime()
    {
        m_timerPressShot = 0;
    }

    /// <summary>
    /// 停止开枪
    /// </summary>
    public void StopAttack()
    {
        // Clears the press flag so Update stops calling Shoot; AutoShoot sets it again next frame
        // if it still has a target.
        m_isPressShoot = false;
        AudioStop();
        // Resetting the hold timer returns spread to the gun's base accuracy for the next burst.
        ResetPressShotTime();
    }

    void AudioStop()
    {
        // Only the gatling sound is stopped; single-shot sounds are left to finish.
        m_shotSound[3].Stop();
    }
    public ShootTypeS GetCurrentGunShootType()
    {
        // Same precedence as Shoot and DamageApply: trial gun, then unlimited fire, then the
        // selected gun.
        if (m_isTrialGun) {
            return m_trialGunData.m_shootType;
        } else if (m_isUnlimitedFire) {
            return m_unlimitedFireGunData.m_shootType;
        } else {
            return m_gunData[m_currentChooseGunNum].m_shootType;
        }
    }

    //开启自动射击
    public void SetAutoFire()
    {
        // Toggles, so calling it twice returns to manual fire.
        m_isAutoShoot = !m_isAutoShoot;

        if (m_isAutoShoot) {
            // Picks the highest-priority gun not currently reloading; if every gun is reloading,
            // the selection is left as it was.
            for (int i = 0; i < m_gunPriorityLevel.Length; i++) {
                if (m_isInChangeMagazine[m_gunPriorityLevel[i]] == false) {
                    // The UI selects by slot, so the gun index is converted to its slot through
                    // the UI's gun order before the UI passes the choice on.
                    FightUIManager.instance.SelectGun(Array.IndexOf(FightUIManager.instance.GunOrder, m_gunPriorityLevel[i]));
                    break;
                }
            }
        } else {
            // Turning auto-fire off also stops any shooting it started.
            StopAttack();
        }

    }

    /// <summary>
    /// 自动开火：按住视野内存活的敌人所在的点开火，没有目标时停火
    /// </summary>
    void AutoShoot()
    {
        // The current target is kept while it stays alive and on screen; only then is a new one
        // searched for.
        if (!IsAutoShootTarget(m_autoShootTarget)) {
            // List.Find returns the first enemy in list order that passes the check, or null if
            // none does.
            m_autoShootTarget = SceneManager.instance.EnemyList.Find(IsAutoShootTarget);
        }
        // With no valid target, firing stops every frame until one appears.
        if (m_autoShootTarget == null) {
            StopAttack();
            return;
        }
        // Aims at the target's transform position, not at any particular collider.
        Vector3 screenPos = m_mainCamera.WorldToScreenPoint(m_autoShootTarget.transform.position);
        // Dividing by the screen size turns pixel coordinates into the 0..1 viewport range that
        // the shot methods use.
        m_viewPort = new Vector3(screenPos.x / Screen.width, screenPos.y / Screen.height, 0);
        // Setting the press flag lets Update's Shoot call this frame fire at the new aim point.
        m_isPressShoot = true;
    }

    //敌人存活且在相机视野内
    bool IsAutoShootTarget(GameObject enemy)
    {
        // Inactive or destroyed objects are rejected before any component lookup.
        if (enemy == null || !enemy.activeInHierarchy) {
            return false;
        }
        Vector3 screenPos = m_mainCamera.WorldToScreenPoint(enemy.transform.position);
        // A depth at or below zero means the point is behind the camera; the other tests reject
        // points off screen.
        if (screenPos.z <= 0 || screenPos.x < 0 || screenPos.x > Screen.width || screenPos.y < 0 || screenPos.y > Screen.height) {
            return false;
        }
        // Tags are checked on the listed object itself, and only these enemy kinds qualify, so
        // bombs and hostages are never auto-targeted.
        if (enemy.CompareTag("Enemy")) {
            return !enemy.GetComponent<EnemyHealth>().IsDead;
        } else if (enemy.CompareTag("EnemyBareHead")) {
            return !enemy.GetComponent<BareHeadedHealth>().IsDead;
        } else if (enemy.CompareTag("EnemyBossEmitter")) {
            return !enemy.GetComponent<BossEmitterHealth>().IsDead;
        } else if (enemy.CompareTag("EnemyDoubleGun")) {
            return !enemy.GetComponent<DoubleGunHealth>().IsDead;
        } else if (enemy.CompareTag("EnemyRoit")) {
            return !enemy.GetComponent<EnemyShellHealth>().IsDead;
        } else if (enemy.CompareTag("EnemyRobot")) {
            return !enemy.GetComponent<RobotHealth>().IsDead;
        } else if (enemy.CompareTag("EnemyBossIron")) {
            return !enemy.GetComponent<BossIronHealth>().IsDead;
        }
        // Any other tag is treated as not a target.
        return false;
    }

    /// <summary>
    /// 游戏结束重置状态
    /// </summary>
    public void GameOver()
    {

        // Auto-fire is disabled first so AutoShoot cannot restart shooting after StopAttack.
        m_isAutoShoot = false;

        StopAttack();
    }
    #region 买枪

    public void BuyTrialGun()
    {
        // Only gun IDs 6 and 10 can be bought here; for any other trial gun this does nothing.
        if (m_trialGunData.m_gunID == 6) {
            // The callback applies the gun to the loadout, grants 120 diamonds, closes the trial
            // panel and records the charge.
            Payment.self.SetBuy(19, () => {
                ApplyTrialGunPurchase();
                PlayerState.self.SetDiamondAdds(120);
                FightUIManager.instance.OnClickCloseTrialGun();
                ChargeLog g = new ChargeLog();
                g.uiPos = 11;
                PlayerState.self.ChargeControl2(19, g);
            });
        } else if (m_trialGunData.m_gunID == 10) {
            // Same flow for gun ID 10, granting 2888 gold and adding it to both of the UI's coin
            // counters as well.
            Payment.self.SetBuy(18, () => {
                ApplyTrialGunPurchase();
                PlayerState.self.SetGoldAdds(2888);
                FightUIManager.instance.OnClickCloseTrialGun();
                FightUIManager.instance.CoinAllNum += 2888;
                FightUIManager.instance.m_tempCoinAllNum += 2888;
                ChargeLog g = new ChargeLog();
                g.uiPos = 10;
                PlayerState.self.ChargeControl2(18, g);
            });
            
        }
    }

    void ApplyTrialGunPurchase()
    {
        // Set when the bought gun's type matches an owned gun, which decides between replacing and
        // adding.
        bool isWoning = false;

        // A gun of the same type is replaced in place, with its magazine and reserve both reset to
        // one magazine.
        for (int i = 0; i < m_gunData.Length; i++) {
            if (m_trialGunData.m_gunType == m_gunData[i].m_gunType) {//替换已拥有的枪
                isWoning = true;
                m_gunData[i] = m_trialGunData;//先替换数据
                m_gunArrAllBulletNum[i] = m_gunData[i].m_magazineSize;
                m_currentGunArrLeftBulletsNum[i] = m_gunData[i].m_magazineSize;
                FightUIManager.instance.UpdateGunData(m_trialGunData.m_gunID);
                PlayerState.self.SetGunBuyId(m_trialGunData.m_gunID, i);
                break;
            }
        }
        if (!isWoning) {
            // Below three guns the new gun is appended, keeping within the three reload timer
            // slots allocated in Start.
            if (m_gunData.Length < 3) {//买的枪没有没到上限
                // The gun array is rebuilt from PlayerState's list with the trial gun added at the
                // end, so its index is the old length.
                m_gunData = new GunDataS[m_gunData.Length + 1];
                List<GunDataS> newData = PlayerState.self.GetGunData();
                newData.Add(m_trialGunData);
                m_gunData = newData.ToArray();
                print(m_gunData.Length);
                List<int> gunArrAllBulletNum = new List<int>();
                // Each parallel array is grown by one with its old values kept, so existing guns
                // keep their ammo and reload state.
                for (int i = 0; i < m_gunArrAllBulletNum.Length; i++) {
                    gunArrAllBulletNum.Add(m_gunArrAllBulletNum[i]);
                }
                gunArrAllBulletNum.Add(m_trialGunData.m_magazineSize);//更新数据
                m_gunArrAllBulletNum = new int[m_gunData.Length];
                m_gunArrAllBulletNum = gunArrAllBulletNum.ToArray();

                gunArrAllBulletNum.Clear();
                for (int i = 0; i < m_currentGunArrLeftBulletsNum.Length; i++) {
                    gunArrAllBulletNum.Add(m_currentGunArrLeftBulletsNum[i]);
                }
                gunArrAllBulletNum.Add(m_trialGunData.m_magazineSize);
                m_currentGunArrLeftBulletsNum = new int[m_gunData.Length];
                m_currentGunArrLeftBulletsNum = gunArrAllBulletNum.ToArray();

                List<bool> myIsInChangeMagazine = new List<bool>();
                for (int j = 0; j < m_isInChangeMagazine.Length; j++) {
                    myIsInChangeMagazine.Add(m_isInChangeMagazine[j]);
                }
                myIsInChangeMagazine.Add(false);
                m_isInChangeMagazine = new bool[m_gunData.Length];
                m_isInChangeMagazine = myIsInChangeMagazine.ToArray();

                //告诉player更改
                PlayerState.self.SetGunBuyId(m_trialGunData.m_gunID, m_gunData.Length - 1);
                FightUIManager.instance.UpdateGunData(m_trialGunData.m_gunID);

            } else {
                // At three guns, the first missile launcher is replaced; with no missile in the
                // list, the purchase changes no slot here.
                for (int j = 0; j < m_gunData.Length; j++) {
                    if (m_gunData[j].m_gunType == GunType.Missile) {//已达上限则替换导弹
                        m_gunData[j] = m_trialGunData;//先替换数据
                        m_currentGunArrLeftBulletsNum[j] = m_trialGunData.m_magazineSize;
                        m_gunArrAllBulletNum[j] = m_trialGunData.m_magazineSize;
                        PlayerState.self.SetGunBuyId(m_trialGunData.m_gunID, j);
                        FightUIManager.instance.UpdateGunData(m_trialGunData.m_gunID);
                        break;
                    }
                }
            }

        }


        // Runs in every case so the reload display matches the updated gun list.
        ChangeMagazineManager.instance.UpdateGunData();
    }
    #endregion
}
