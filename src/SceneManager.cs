/*
 * Runs a level of numbered missions under "Scene/MissionN". Start puts the MainCamera-tagged
 * player at Mission1's PlayerPosition/p1, starts spawning the first enemy and an optional hostage,
 * hides every prop with one of five tags and re-shows those under the current mission, and fills
 * fixed pools of effects and sounds that the Show methods reuse. EnemyDeathManager counts reported
 * deaths against the mission's quota, then calls InitNextMission to move the player on and spawn
 * again, or Account when no mission is left. Boss scenes advance on a timer or a non-target kill
 * instead, and unlimited scenes repeat waves of one mission.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SceneManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it points at the last manager to wake; other scripts reach the level
    /// through it.
    /// </summary>
    public static SceneManager instance;

    /// <summary>
    ///Boss关卡是否包含对话 
    /// </summary>
    public bool m_isBossScene;

    /// <summary>
    /// 是否是无限关卡
    /// </summary>
    public bool m_isUnlimitedScene;

    /// <summary>
    /// 无限模式敌人个数是一样的
    /// </summary>
    public bool m_isUnlimitedSceneNumConstant;

    /// <summary>
    /// Source of the quota, spawn times, wave count, mission time and player speed; InitNextMission
    /// replaces it when the level moves to another mission.
    /// </summary>
    MissionInfo m_currentMissionInfo;

    public GameObject m_cameraIntroduce; //载入时的摄像机动画预设

    public GameObject m_missile;

    public GameObject m_rewardStar;

    public GameObject m_rewardBullet;
    
    /// <summary>
    /// The object tagged MainCamera, which is moved and rotated as the player.
    /// </summary>
    GameObject m_player;

    public GameObject[] m_enemy;

    public GameObject[] m_hostage;

    public GameObject m_missileExplodeParticle;

    public GameObject m_bulletShell;

    public GameObject m_oilTankExplodeParticle;

    /// <summary>
    /// Kills counted toward the current quota, plus one for each trial gun already owned. Normal
    /// and unlimited advances reset it to 0; in unlimited constant mode it instead runs across all
    /// waves up to m_enemyNum * m_enemyTimes.
    /// </summary>
    int m_enemyDownNum = 0;

    /// <summary>
    /// The five prop arrays are filled by tag once in Start, all hidden there, and re-shown per
    /// mission by SetRewardAndETC.
    /// </summary>
    GameObject[] m_rewardStarArr;

    GameObject[] m_magazineBoxArr;

    GameObject[] m_woodenBoxArr;

    GameObject[] m_oilTankArr;

    GameObject[] m_trailGunArr;

    /// <summary>
    /// Wave number for unlimited scenes, starting at 1. With m_enemyTimes 3, waves 1 to 3 are
    /// played, and clearing the third raises it to 4, which is above 3 and calls Account.
    /// </summary>
    int m_currentEnemyTimes = 1;

    /// <summary>
    /// Every pool in this class treats an inactive object as free; a Show method takes the first
    /// inactive entry and activates it.
    /// </summary>
    List<GameObject> m_missileExplodeParticleList = new List<GameObject>(); //当前阶段记录所有导弹爆炸

    List<GameObject> m_bulletsShellList = new List<GameObject>();

    List<GameObject> m_oilTankExplodeParticleList = new List<GameObject>();

    /// <summary>
    /// Live enemies made by GenerateEnemy; the unlimited and normal death branches remove an enemy
    /// here before destroying it.
    /// </summary>
    List<GameObject> m_enemyL = new List<GameObject>();

    int m_currentMissionNum;
    public int CurrentMissionNum
    {
        get { return m_currentMissionNum; }
    }

    /// <summary>
    /// Seconds spent in the current boss mission, counted by Update only while
    /// m_isStartMissionTimer is true.
    /// </summary>
    float m_timerMission;

    /// <summary>
    /// Write-only from outside; the boss timer does not run until something sets this true, and
    /// Update and InitNextMission clear it again.
    /// </summary>
    bool m_isStartMissionTimer;
    public bool IsStartMissionTimer
    {
        set { m_isStartMissionTimer = value; }
    }

    public bool IsUnlimitedSceneNumConstatn
    {
        get { return m_isUnlimitedSceneNumConstant; }
    }

    /// <summary>
    /// Set true by StartDialog; SkipDialog and EndDialog leave it unchanged.
    /// </summary>
    bool m_isDialog;
    public bool IsDialog
    {
        get { return m_isDialog; }
    }

    /// <summary>
    /// Set once by Account; after that Update stops the boss timer, and InitNextMission and Account
    /// return at once.
    /// </summary>
    bool m_isGameOver;

    public GameObject m_hitBombAudio;

    public GameObject m_missileExplodeAudio;

    /// <summary>
    /// Pools of 15 hit sounds and 20 missile sounds, filled by InitHitBombAudio.
    /// </summary>
    List<GameObject> m_hitBombAudioList = new List<GameObject>();

    List<GameObject> m_missileExplodeAudioList = new List<GameObject>();

    public List<GameObject> EnemyList
    {
        get { return m_enemyL; }
    }

    /// <summary>
    /// Guide step read from PlayerState at the end of Start. GenerateEnemy always yields once
    /// before reading it, so the first spawn already sees this value. Value 0 in the first mission
    /// collects enemies for the guide circle; value 3 in the fourth mission starts a PlayerMove
    /// guide.
    /// </summary>
    int m_guideID;
    /// <summary>
    /// Enemies that ShowGuideCircle cycles through; clearing it ends that coroutine.
    /// </summary>
    List<GameObject> m_tempGuideEnemyList = new List<GameObject>();

    public AudioSource[] m_audioBetweenTwoMission;
    public AudioSource[] m_missionStartAudio;

    void Awake()
    {
        instance = this;
        // Resets global volume to full each time a level manager wakes.
        AudioListener.volume = 1f;
    }

    void Start()
    {
        m_currentMissionNum = 0;
        // Mission paths use m_currentMissionNum + 1, so counter 0 means "Scene/Mission1" and
        // counter 2 means "Scene/Mission3".
        GameObject position = GameObject.Find("Scene/Mission" + (m_currentMissionNum + 1) + "/PlayerPosition/p1");
        if (position == null)
        {
            Debug.LogError("找不到p1");
        }
        m_player = GameObject.FindGameObjectWithTag("MainCamera");

        // The player starts on the first mission's p1 with the same position and rotation.
        m_player.transform.position = position.transform.position;
        m_player.transform.rotation = position.transform.rotation;

        GameObject cameraIntroduceP = Instantiate(m_cameraIntroduce) as GameObject;

        GameObject scene = GameObject.Find("Scene/Mission1");
        if (scene)
        {
            m_currentMissionInfo = scene.GetComponent<MissionInfo>();
        }
        else
        {
            Debug.LogError("can't find Scene/Mission1");
        }

        // GenerateEnemy spawns a single enemy from the mission's m_firstEnemy start point after
        // m_timeToSpawnEnemy seconds.
        StartCoroutine(GenerateEnemy(m_currentMissionInfo.m_timeToSpawnEnemy, m_currentMissionInfo.m_firstEnemy));
        // A negative m_timeToSpawnHostage means the mission has no hostage.
        if (m_currentMissionInfo && m_currentMissionInfo.m_timeToSpawnHostage >= 0)
        {
            GameObject hostage = GameObject.Find("Scene/Mission" + (m_currentMissionNum + 1) + "/Hostage");
            StartCoroutine(GenerateHostage(m_currentMissionInfo.m_timeToSpawnHostage, hostage.transform));
        }

        // Props are gathered once, so objects tagged later are not in these arrays.
        m_rewardStarArr = GameObject.FindGameObjectsWithTag("RewardStar"); //Star现在改成RewardStar了
        m_magazineBoxArr = GameObject.FindGameObjectsWithTag("Magazine");
        m_woodenBoxArr = GameObject.FindGameObjectsWithTag("WoodenBox");
        m_oilTankArr = GameObject.FindGameObjectsWithTag("OilTank");
        m_trailGunArr = GameObject.FindGameObjectsWithTag("Gun");
        // Every prop is hidden first, so only the ones SetRewardAndETC picks for the current
        // mission appear.
        if (m_rewardStarArr.Length > 0)
        {
            for (int i = 0; i < m_rewardStarArr.Length; i++)
            {
                m_rewardStarArr[i].SetActive(false);
            }
        }

        if (m_magazineBoxArr.Length > 0)
        {
            for (int i = 0; i < m_magazineBoxArr.Length; i++)
            {
                m_magazineBoxArr[i].SetActive(false);
            }
        }

        if (m_woodenBoxArr.Length > 0)
        {
            for (int i = 0; i < m_woodenBoxArr.Length; i++)
            {
                m_woodenBoxArr[i].SetActive(false);
            }
        }

        if (m_oilTankArr.Length > 0)
        {
            for (int i = 0; i < m_oilTankArr.Length; i++)
            {
                m_oilTankArr[i].SetActive(false);
            }
        }

        if (m_trailGunArr.Length > 0)
        {
            for (int i = 0; i < m_trailGunArr.Length; i++)
            {
                m_trailGunArr[i].SetActive(false);
            }
        }
        // Shows only props whose direct parent is the Mission1 object.
        SetRewardAndETC(scene.transform);

        // Pool sizes are fixed here: 10 missile explosions, 50 shells, 10 oil tank explosions, 15
        // hit sounds and 20 missile sounds. A Show call with its pool fully active does nothing.
        InitMissileExplode();
        InitBulletShell();
        InitOilTankExplode();
        InitHitBombAudio();

        if (m_missionStartAudio.Length >= 1)
        {
            // Random.Range with int bounds excludes the upper bound, so any start clip can be
            // chosen and the index stays in range.
            m_missionStartAudio[Random.Range(0, m_missionStartAudio.Length)].Play();
        }

        m_guideID = PlayerState.self.GetGuideId();
    }

    /// <summary>
    /// Only boss scenes use the mission timer. With m_missionTime 30, the mission advances after 30
    /// seconds of scaled time once the timer has been started.
    /// </summary>
    void Update()
    {
        if (m_isBossScene)
        {
            if (!m_isGameOver && m_isStartMissionTimer)
            {
                m_timerMission += Time.deltaTime;
                if (m_timerMission >= m_currentMissionInfo.m_missionTime)
                {
                    m_isStartMissionTimer = false;
                    m_timerMission = 0f;
                    StartCoroutine(InitNextMission());
                }
            }
        }
    }

    #region 初始化奖励物体，防止奖励物体对象池

    /// <summary>
    /// Places one star at each of "Scene/Star1", "Scene/Star2" and so on, stopping at the first
    /// missing name; with Star1, Star2 and Star4 only two stars are made.
    /// </summary>
    void InitRewardStar()
    {
        int i = 0;
        GameObject starPos = GameObject.Find("Scene/Star" + (i + 1));
        while (starPos != null)
        {
            GameObject star = Instantiate(m_rewardStar) as GameObject;
            star.transform.position = starPos.transform.position;
            star.transform.localRotation = Quaternion.Euler(0, 0, 0);
            i++;
            starPos = GameObject.Find("Scene/Star" + (i + 1));
        }
    }

    /// <summary>
    /// Same numbering rule as InitRewardStar, using "Scene/Bullet1", "Scene/Bullet2" and so on with
    /// the bullet reward prefab.
    /// </summary>
    void InitMagazine() //弹夹（补充子弹奖励）
    {
        int i = 0;
        GameObject bulletPos = GameObject.Find("Scene/Bullet" + (i + 1));
        while (bulletPos != null)
        {
            GameObject magazine = Instantiate(m_rewardBullet) as GameObject;
            magazine.transform.position = bulletPos.transform.position;
            magazine.transform.localRotation = Quaternion.Euler(0, 0, 0);
            i++;
            bulletPos = GameObject.Find("Scene/Bullet" + (i + 1));
        }
    }

    void InitMissileExplode()
    {
        // Ten explosions can play at once; an eleventh request while all ten are active is
        // dropped.
        for (int i = 0; i < 10; i++)
        {
            GameObject missileExplode = Instantiate(m_missileExplodeParticle) as GameObject;
            missileExplode.SetActive(false);
            m_missileExplodeParticleList.Add(missileExplode);
        }
    }

    void InitOilTankExplode()
    {
        for (int i = 0; i < 10; i++)
        {
            GameObject oilExplode = Instantiate(m_oilTankExplodeParticle) as GameObject;
            oilExplode.SetActive(false);
            m_oilTankExplodeParticleList.Add(oilExplode);
        }
    }

    void InitBulletShell()
    {
        for (int i = 0; i < 50; i++)
        {
            GameObject bulletShell = Instantiate(m_bulletShell) as GameObject;
            bulletShell.SetActive(false);
            m_bulletsShellList.Add(bulletShell);
        }
    }

    /// <summary>
    /// Both sound pools are parented under one new "HitBombAudioParent" object, 15 hit sounds
    /// followed by 20 missile sounds.
    /// </summary>
    void InitHitBombAudio()//子弹打在墙上一类音效池初始化
    {
        GameObject a = new GameObject("HitBombAudioParent");

        for (int i = 0; i < 15; i++)
        {
            GameObject hitBomb = Instantiate(m_hitBombAudio) as GameObject;
            hitBomb.transform.SetParent(a.transform);
            hitBomb.SetActive(false);
            m_hitBombAudioList.Add(hitBomb);
        }

        for (int i = 0; i < 20; i++)
        {
            GameObject hitBomb = Instantiate(m_missileExplodeAudio) as GameObject;
            hitBomb.transform.SetParent(a.transform);
            hitBomb.SetActive(false);
            m_missileExplodeAudioList.Add(hitBomb);
        }
    }

    #endregion

    /// <summary>
    /// Shows the props that belong to one mission. A prop matches only when its direct parent is
    /// the given transform, and destroyed entries compare equal to null and are skipped.
    /// </summary>
    void SetRewardAndETC(Transform parent)
    {
        // Unlimited scenes return here, so the props Start hid stay hidden there.
        if (m_isUnlimitedScene)
        {
            return;
        }

        if (m_rewardStarArr.Length > 0)
        {
            for (int i = 0; i < m_rewardStarArr.Length; i++)
            {
                if (m_rewardStarArr[i] != null && m_rewardStarArr[i].transform.parent == parent)
                {
                    m_rewardStarArr[i].SetActive(true);
                }
            }
        }

        if(m_magazineBoxArr.Length>0)
        {
            for (int i = 0; i < m_magazineBoxArr.Length;i++ )
            {
                if(m_magazineBoxArr[i]!=null&&m_magazineBoxArr[i].transform.parent==parent)
                {
                    m_magazineBoxArr[i].SetActive(true);
                }
            }
        }

        if(m_woodenBoxArr.Length>0)
        {
            for(int i=0;i<m_woodenBoxArr.Length;i++)
            {
                if (m_woodenBoxArr[i] != null && m_woodenBoxArr[i].transform.parent == parent)
                {
                    m_woodenBoxArr[i].SetActive(true);
                }
            }
        }

        if(m_oilTankArr.Length>0)
        {
            for(int i=0;i<m_oilTankArr.Length;i++)
            {
                if(m_oilTankArr[i]!=null&&m_oilTankArr[i].transform.parent==parent)
                {
                    m_oilTankArr[i].SetActive(true);
                }
            }
        }

        if(m_trailGunArr.Length>0)
        {
            for (int i = 0; i < m_trailGunArr.Length; i++)
            {
                if (m_trailGunArr[i] != null && m_trailGunArr[i].transform.parent == parent)
                {
                    // A trial gun the player already owns stays hidden and counts as one kill:
                    // with m_enemyNum 5, the quota is then met after 4 kills. An unowned gun is
                    // shown, and GetTrialGun adds the same single count.
                    if (PlayerState.self.GetGunIsBuy(m_trailGunArr[i].GetComponent<IDScript>().id))
                    {
                        m_enemyDownNum++;
                    }
                    else
                    {
                        m_trailGunArr[i].SetActive(true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Takes the first inactive shell, copies the given transform's position and rotation, and
    /// calls Jump with the height. A shell is reused only after it becomes inactive again.
    /// </summary>
    public void ShowBulltShell(Transform tran, float height)
    {
        for (int i = 0; i < m_bulletsShellList.Count; i++)
        {
            if (!m_bulletsShellList[i].activeSelf)
            {
                m_bulletsShellList[i].transform.position = tran.position;
                m_bulletsShellList[i].transform.rotation = tran.rotation;
                m_bulletsShellList[i].SetActive(true);
                m_bulletsShellList[i].GetComponent<BulltShellJump>().Jump(height);
                break;
            }
        }
    }

    public void ShowMissileExplode(Vector3 pos)
    {
        for (int i = 0; i < m_missileExplodeParticleList.Count; i++)
        {
            if (!m_missileExplodeParticleList[i].activeSelf)
            {
                m_missileExplodeParticleList[i].transform.position = pos;
                m_missileExplodeParticleList[i].SetActive(true);
                break;
            }
        }
    }

    public void ShowHitBombAudio(Vector3 pos)
    {
        for (int i = 0; i < m_hitBombAudioList.Count; i++)
        {
            if (!m_hitBombAudioList[i].activeSelf)
            {
                // The sound object is activated before it is moved and played.
                m_hitBombAudioList[i].SetActive(value: true);
                m_hitBombAudioList[i].transform.position = pos;
                m_hitBombAudioList[i].GetComponent<BulletDropAudio>().Play();
                break;
            }
        }
    }

    public void ShowMissileExplodeAudio(Vector3 pos)
    {
        for (int i = 0; i < m_missileExplodeAudioList.Count; i++)
        {
            if (!m_missileExplodeAudioList[i].activeSelf)
            {
                m_missileExplodeAudioList[i].SetActive(value: true);
                m_missileExplodeAudioList[i].transform.position = pos;
                m_missileExplodeAudioList[i].GetComponent<BulletDropAudio>().Play();
                break;
            }
        }
    }

    /// <summary>
    /// Same first-free search as ShowMissileExplode, over the ten oil tank explosions.
    /// </summary>
    public void ShowOilTankExplode(Vector3 pos)
    {
        for (int i = 0; i < m_oilTankExplodeParticleList.Count; i++)
        {
            if (!m_oilTankExplodeParticleList[i].activeSelf)
            {
                m_oilTankExplodeParticleList[i].transform.position = pos;
                m_oilTankExplodeParticleList[i].SetActive(true);
                break;
            }
        }
    }

    /// <summary>
    /// Wakes enemies first, turns on the pointer for those tagged "Enemy", then passes each listed
    /// enemy to PlayerShoot with damage 1000.
    /// </summary>
    public void MissileHitAllEnemy()
    {
        WakeUpAllEnemy();

        for (int i = 0; i < m_enemyL.Count; i++)
        {
            if (m_enemyL[i].CompareTag("Enemy"))
            {
                m_enemyL[i].GetComponent<EnemyMove>().StartPointer();//引导箭头
            }
            PlayerShoot.instance.MissileHitEnemy(1000f, m_enemyL[i]);
        }
    }

    /// <summary>
    /// Sends each guide enemy's position raised by 3 units to the UI in turn, about every 0.005 s,
    /// with its index: for three enemies the indexes go 0, 1, 2, 0. Once the list is emptied the
    /// loop ends and (zero, -1) is sent.
    /// </summary>
    public IEnumerator ShowGuideCircle()
    {
        int num = 0;

        while (m_tempGuideEnemyList.Count > 0)
        {
            FightUIManager.instance.ShowGuideCircle(m_tempGuideEnemyList[num].transform.position + new Vector3(0f, 3f, 0f), num);
            yield return new WaitForSeconds(0.005f);
            num++;
            if (num >= m_tempGuideEnemyList.Count)
            {
                num = 0;
            }
        }

        FightUIManager.instance.ShowGuideCircle(Vector3.zero, -1);
    }

    public void StopShowGuideCircle()
    {
        m_tempGuideEnemyList.Clear();
    }

    /// <summary>
    /// Spawns one enemy at the "p1" child of t after waiting time seconds; a missing t ends it at
    /// once.
    /// </summary>
    public IEnumerator GenerateEnemy(float time, Transform t)
    {
        if (!t)
        {
            yield break;
        }

        yield return new WaitForSeconds(time);

        // Unlimited constant mode caps spawns. With m_enemyNum 4 and m_enemyTimes 3, at most 4
        // enemies are alive, and spawning stops once kills plus live enemies reach 12.
        if (m_isUnlimitedScene)
        {
            if (m_isUnlimitedSceneNumConstant && m_enemyL.Count >= m_currentMissionInfo.m_enemyNum)
            {
                yield break;
            }
            if (m_isUnlimitedSceneNumConstant && m_enemyDownNum + m_enemyL.Count >= m_currentMissionInfo.m_enemyTimes * m_currentMissionInfo.m_enemyNum)
            {
                yield break;
            }
            Transform point = t.FindChild("p1");
            
            // Picks a type by ranges of Random.value: up to 0.3 lvBing_0, up to 0.6 HongTouJin_6,
            // up to 0.9 Swat_4, anything else DoubleGun_3, including exactly 0. For example 0.45
            // gives HongTouJin_6.
            float rate = Random.value;
            EnemyType enemyType = EnemyType.lvBing_0;
            if (rate > 0 && rate <= 0.3f)
            {
                enemyType = EnemyType.lvBing_0;
            }
            else if (rate > 0.3f && rate <= 0.6f)
            {
                enemyType = EnemyType.HongTouJin_6;
            }
            else if (rate > 0.6f && rate <= 0.9f)
            {
                enemyType = EnemyType.Swat_4;
            }
            else
            {
                enemyType = EnemyType.DoubleGun_3;
            } 

            // The enum value indexes m_enemy, so the prefab array must follow EnemyType's order.
            GameObject enemy = Instantiate(m_enemy[(int)enemyType], point.position, point.rotation) as GameObject;

            // Chooses the movement component by type and hands it the start transform. On the
            // random path only DoubleGun_3 reaches DoubleGunMove; the other three types use
            // EnemyMove.
            if (enemyType == EnemyType.guangTou_1)
            {
                enemy.GetComponent<BareHeadedMove>().SetInfo(t);
            }
            else if (enemyType == EnemyType.BossEmitter_2)
            {
                enemy.GetComponent<BossEmitterMove>().SetInfo(t);
            }
            else if (enemyType == EnemyType.DoubleGun_3)
            {
                enemy.GetComponent<DoubleGunMove>().SetInfo(t);
            }
            else if (enemyType == EnemyType.RoitPolice_5)
            {
                enemy.GetComponent<EnemyShellMove>().SetInfo(t);
            }
            else if (enemyType == EnemyType.Robot_7)
            {
                enemy.GetComponent<RobotMove>().SetInfo(t);
            }
            else if (enemyType == EnemyType.BossIron_8)
            {
                enemy.GetComponent<BossIronMove>().SetInfo(t);
            }
            else
            {
                enemy.GetComponent<EnemyMove>().SetInfo(t);
            }
            m_enemyL.Add(enemy);
            // In the first mission of guide step 0, new enemies also join the guide circle list.
            if (m_guideID == 0 && m_currentMissionNum == 0)//引导特殊处理
            {
                m_tempGuideEnemyList.Add(enemy);
            }
        }
        else
        {
            // Outside unlimited scenes, the type comes from the EnemyStartInfo on the start
            // transform, and the same component choice follows.
            EnemyStartInfo info = t.GetComponent<EnemyStartInfo>();
            EnemyType e = info.m_type;
            Transform point = t.FindChild("p1");
            GameObject enemy = Instantiate(m_enemy[(int)e], point.transform.position, point.rotation) as GameObject;
            if (e == EnemyType.guangTou_1)
            {
                enemy.GetComponent<BareHeadedMove>().SetInfo(t);
            }
            else if (e == EnemyType.BossEmitter_2)
            {
                enemy.GetComponent<BossEmitterMove>().SetInfo(t);
            }
            else if (e == EnemyType.DoubleGun_3)
            {
                enemy.GetComponent<DoubleGunMove>().SetInfo(t);
            }
            else if (e == EnemyType.RoitPolice_5)
            {
                enemy.GetComponent<EnemyShellMove>().SetInfo(t);
            }
            else if (e == EnemyType.Robot_7)
            {
                enemy.GetComponent<RobotMove>().SetInfo(t);
            }
            else if (e == EnemyType.BossIron_8)
            {
                enemy.GetComponent<BossIronMove>().SetInfo(t);
            }
            else
            {
                enemy.GetComponent<EnemyMove>().SetInfo(t);
            }
            m_enemyL.Add(enemy);
            if (m_guideID == 0 && m_currentMissionNum == 0)//引导特殊处理
            {
                m_tempGuideEnemyList.Add(enemy);
            }
        }
    }

    IEnumerator GenerateHostage(float time, Transform t)
    {
        yield return new WaitForSeconds(time);
        Transform point = t.FindChild("p1");
        // Always uses the first hostage prefab and gives it t so it can build its path.
        GameObject hostage = Instantiate(m_hostage[0], point.position, point.rotation) as GameObject;
        hostage.GetComponent<HostageMove>().InitPath(t);
    }

    /// <summary>
    /// The UI total is updated for every death. Boss scenes neither count nor remove the enemy: a
    /// target ends the game with a win, any other death advances the mission.
    /// </summary>
    public void EnemyDeathManager(GameObject enemy, bool m_isTarget)
    {
        FightUIManager.instance.UpdateEnemyDownAllNum();
        
        if (m_isBossScene)
        {
            if (m_isTarget)
            {
                StartCoroutine(Account(true));//有暗杀目标且击毙暗杀目标Boss
            }
            else
            {
                StartCoroutine(InitNextMission());
            }
        }
        else if (m_isUnlimitedScene)
        {
            m_enemyDownNum++;
            m_enemyL.Remove(enemy);
            // Destroyed after 5 seconds; it is already out of m_enemyL.
            Destroy(enemy, 5);
            if (m_isUnlimitedSceneNumConstant)
            {
                // In constant mode the win comes when total kills reach m_enemyNum * m_enemyTimes,
                // for example 4 * 3 = 12. Before that each death brings an immediate replacement
                // at the dead enemy's start transform.
                if (m_enemyDownNum >= m_currentMissionInfo.m_enemyNum*m_currentMissionInfo.m_enemyTimes)
                {
                    StartCoroutine(Account(true));
                }
                else
                {
                    // Only the three tags below yield a start transform; any other tag leaves t
                    // null, and GenerateEnemy then spawns nothing.
                    Transform t = null;
                    if (enemy.CompareTag("Enemy"))
                    {
                        t = enemy.GetComponent<EnemyMove>().GetInfo();
                    }
                    else if (enemy.CompareTag("EnemyRoit"))
                    {
                        t = enemy.GetComponent<EnemyShellMove>().GetInfo();
                    }
                    else if (enemy.CompareTag("EnemyDoubleGun"))
                    {
                        t = enemy.GetComponent<DoubleGunMove>().GetInfo();
                    }
                    StartCoroutine(GenerateEnemy(0f, t));
                }
            }
            else if (m_enemyDownNum >= m_currentMissionInfo.m_enemyNum)
            {
                StartCoroutine(InitNextMission());
            }
        }
        else
        {
            m_enemyDownNum++;
            m_enemyL.Remove(enemy);
            Destroy(enemy, 5);
            if (m_enemyDownNum >= m_currentMissionInfo.m_enemyNum)
            {
                StartCoroutine(InitNextMission());
            }
        }
    }

    /// <summary>
    /// Adds one to the kill count, the same count SetRewardAndETC adds for an owned gun, and
    /// advances when the quota is met.
    /// </summary>
    public void GetTrialGun()
    {
        m_enemyDownNum++;
        if (m_enemyDownNum >= m_currentMissionInfo.m_enemyNum)
        {
            StartCoroutine(InitNextMission());
        }
    }

    /// <summary>
    /// Advances to the next wave or mission, or ends the game. Does nothing after game over.
    /// </summary>
    IEnumerator InitNextMission()
    {
        if (m_isGameOver) yield break;
        // Plays one randomly chosen between-mission clip; the array needs at least one entry.
        m_audioBetweenTwoMission[Random.Range(0, m_audioBetweenTwoMission.Length)].Play();
        if (m_isUnlimitedScene)
        {
            yield return new WaitForSeconds(0f);
            // An unlimited scene stays on one mission: the kill count resets, the wave number
            // rises, and the first enemy spawns again.
            m_enemyDownNum = 0;
            m_currentEnemyTimes += 1;
            if (m_currentEnemyTimes > m_currentMissionInfo.m_enemyTimes)
            {
                StartCoroutine(Account(true));
                yield break;
            }
            StartCoroutine(GenerateEnemy(m_currentMissionInfo.m_timeToSpawnEnemy, m_currentMissionInfo.m_firstEnemy));
        }
        else if (m_isBossScene)
        {
            // The next stage's timer starts from 0 when the player reaches it.
            m_isStartMissionTimer = false;
            m_timerMission = 0f;
            yield return new WaitForSeconds(0f);
            // In boss scenes the counter wraps: with counter 2 it looks for Mission3, and if that
            // is missing it goes back to 0 and Mission1.
            m_currentMissionNum += 1;
            GameObject mission = GameObject.Find("Scene/Mission" + (m_currentMissionNum + 1));
            if (!mission)
            {
                MonoBehaviour.print("Mission" + m_currentMissionNum + "已结束，自动跳转到Mission0");
                m_currentMissionNum = 0;
                mission = GameObject.Find("Scene/Mission" + (m_currentMissionNum + 1));
                if (!mission)
                {
                    Debug.LogError("不存在Mission" + (m_currentMissionNum + 1));
                }
            }
            if (mission)
            {
                // The speed is read before m_currentMissionInfo is replaced, so the player travels
                // at the speed of the mission being left.
                float playerSpeed = m_currentMissionInfo.m_playerMoveSpeed;
                m_currentMissionInfo = mission.GetComponent<MissionInfo>();
                Transform p1 = mission.transform.FindChild("PlayerPosition/p1");
                if (!p1)
                {
                    Debug.LogError("can't find Scene/Mission" + (m_currentMissionNum + 1) + "PlayerPosition/p1");
                    yield return null;
                }

                PlayerMove.instance.InitPoint();
                // Moves the player from its current pose to the next mission's p1 through
                // PlayerMove.
                PlayerMove.instance.SetDestination(m_player.transform.position, p1.position, m_player.transform.rotation, p1.rotation, playerSpeed);
                
                // Live enemies are sent on to the new mission by tag; bare-headed enemies and the
                // double-gun and riot tags are left where they are.
                for (int i = 0; i < m_enemyL.Count; i++)//刷新具体哪一关
                {
                    if (m_enemyL[i].CompareTag("Enemy"))
                    {
                        m_enemyL[i].GetComponent<EnemyMove>().RefreshPosandRunToNextMission(m_currentMissionNum + 1);
                    }
                    else if (m_enemyL[i].CompareTag("EnemyBareHead"))
                    {
                        continue;
                    }
                    else if (m_enemyL[i].CompareTag("EnemyBossEmitter"))
                    {
                        m_enemyL[i].GetComponent<BossEmitterMove>().RefreshPosAndRunToNextMission(m_currentMissionNum + 1);
                    }
                    else if (m_enemyL[i].CompareTag("EnemyRobot"))
                    {
                        m_enemyL[i].GetComponent<RobotMove>().RefreshPosAndRunToNextMission(m_currentMissionNum + 1);
                    }
                    else if (m_enemyL[i].CompareTag("EnemyBossIron"))
                    {
                        m_enemyL[i].GetComponent<BossIronMove>().RefreshPosAndRunToNextMission(m_currentMissionNum + 1);
                    }
                }
            }
        }
        else
        {
            // Normal scenes reset the count and raise the counter before the lookup, so counter 1
            // looks for Mission2.
            m_enemyDownNum = 0;
            m_currentMissionNum += 1;
            GameObject mission = GameObject.Find("Scene/Mission" + (m_currentMissionNum + 1));
            float playerSpeed = m_currentMissionInfo.m_playerMoveSpeed;
            if (mission)
            {
                // Waits one second before the new mission's props appear and the player moves.
                yield return new WaitForSeconds(1f);

                // Props are shown before m_currentMissionInfo switches; SetRewardAndETC may add
                // owned trial guns to the count that was just reset.
                SetRewardAndETC(mission.transform);

                m_currentMissionInfo = mission.GetComponent<MissionInfo>();
                Transform p1 = mission.transform.FindChild("PlayerPosition/p1");
                if (!p1)
                {
                    Debug.LogError("can't find Scene/Mission" + (m_currentMissionNum + 1) + "PlayerPosition/p1");
                    yield return null;
                }

                PlayerMove.instance.InitPoint();
                PlayerMove.instance.SetDestination(m_player.transform.position, p1.position, m_player.transform.rotation, p1.rotation, playerSpeed);
                // Guide step 3 starts its PlayerMove guide when the level reaches the fourth
                // mission (counter 3).
                if (m_guideID==3&&m_currentMissionNum==3)//热身引导第三关
                {
                    PlayerMove.instance.ReadyToShowGuideUnlimitedFire(true);
                }
                StartCoroutine(GenerateEnemy(m_currentMissionInfo.m_timeToSpawnEnemy, m_currentMissionInfo.m_firstEnemy));
                if (m_currentMissionInfo && m_currentMissionInfo.m_timeToSpawnHostage >= 0)
                {
                    GameObject hostageTransform = GameObject.Find("Scene/Mission" + (m_currentMissionNum + 1) + "/Hostage");
                    StartCoroutine(GenerateHostage(m_currentMissionInfo.m_timeToSpawnHostage, hostageTransform.transform));
                }
            }
            else
            {
                // No further Mission object means the level is complete and ends in a win.
                StartCoroutine(Account(true));
            }
        }
    }

    /// <summary>
    /// Only the "Enemy", "EnemyDoubleGun" and "EnemyRoit" tags are woken; other enemies are
    /// skipped.
    /// </summary>
    public void WakeUpAllEnemy()
    {
        for (int i = 0; i < m_enemyL.Count; i++)
        {
            if (m_enemyL[i].CompareTag("Enemy"))
            {
                m_enemyL[i].GetComponent<EnemyMove>().WakeUp();
            }
            else if (m_enemyL[i].CompareTag("EnemyDoubleGun"))
            {
                m_enemyL[i].GetComponent<DoubleGunMove>().WakeUp();
            }
            else if (m_enemyL[i].CompareTag("EnemyRoit"))
            {
                m_enemyL[i].GetComponent<EnemyShellMove>().WakeUp();
            }
            else
            {
                continue;
            }
        }
    }

    /// <summary>
    /// Only "Enemy" and "EnemyBareHead" enemies are stunned; every other tag is skipped.
    /// </summary>
    public void DizzyAllEnemy()
    {
        for (int i = 0; i < m_enemyL.Count; i++)
        {
            if (m_enemyL[i].CompareTag("Enemy"))
            {
                m_enemyL[i].GetComponent<EnemyMove>().Dizzy();
            }
            else if (m_enemyL[i].CompareTag("EnemyBareHead"))
            {
                m_enemyL[i].GetComponent<BareHeadedMove>().Dizzy();
            }
            else
            {
                continue;
            }
        }

    }

    /// <summary>
    /// Ends the game once; state is passed to the UI result, and true also plays a slow-motion
    /// pause.
    /// </summary>
    public IEnumerator Account(bool state)
    {
        // The game-over flag is set before the slow motion, so the boss stage timer, stage changes
        // and another result stop at once.
        if (m_isGameOver) yield break;
        m_isGameOver = true;
        FightUIManager.instance.CaculateAccountData(state);

        if (state)
        {
            // WaitForSeconds uses scaled time, so 0.8 s at a scale of 0.15 lasts about 0.8 / 0.15
            // ≈ 5.3 real seconds before the normal scale returns.
            Time.timeScale = 0.15f;
            yield return new WaitForSeconds(0.8f);
            Time.timeScale = 1f;
        }
        // The player's shooting is stopped before the result UI is shown.
        PlayerShoot.instance.GameOver();
        
        FightUIManager.instance.Account(state);
    }

    public void StartDialog(int dialogPhaseNum)
    {
        // Marks the dialog as running and passes the phase number to the UI.
        m_isDialog = true;
        FightUIManager.instance.StartDialog(dialogPhaseNum);
    }

    public void SkipDialog(float skipTime)
    {

    }

    public void EndDialog()
    {

    }
}
