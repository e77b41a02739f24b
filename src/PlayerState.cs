/*
 * Holds the player's saved progress in one persistent MonoBehaviour reached through the static
 * self field: currencies, cards, gun grades and slots, role grades and skills, achievement flags,
 * per-level passes and stars, and gift and purchase flags. Awake claims the singleton. Start
 * writes default values and then calls CurDataGet, which either replaces them with the binary save
 * file or writes the defaults out when that file is empty. CurDataSave and CurDataGet walk the
 * same fields in the same order, so the two must change together. InitGameData pushes the loaded
 * state into UIManager widgets, DataCallBack folds a finished battle into the totals, and most
 * setters save straight after changing a field.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.IO;

public class PlayerState : MonoBehaviour { 
    //类对象单例
    public static PlayerState self = null;

    //基础的数据
    public  bool _isFirstTime;                     //用于游戏存档数据初始化用
    /// <summary>
    /// Start seeds 10 gold. SetGoldAdds adds and caps at 999999, while DataCallBack overwrites the
    /// total with the value the battle passes in.
    /// </summary>
    public  int _goldNum;                        //金币数量
    /// <summary>
    /// Start seeds 21. DataCallBack and SetDiamondAdds both cap the total at 999999 after adding.
    /// </summary>
    public  int _diamondNum;                     //钻石数量

    /* 成就领奖状态 */
    public int[] _achievementState;               //成就领奖状态 

    /// <summary>
    /// Three card kinds, indexed 0 to 2. Start gives one each of the first two kinds and none of
    /// index 2.
    /// </summary>
    public int[] _expCardNum = new int[3];          //装备经验卡数量
    public int[] _trainCardNum = new int[3];        //角色训练卡数量

    /// <summary>
    /// Start seeds 3000. A value from the save file replaces it on load.
    /// </summary>
    public int _roleCurrentFightAbi;              //角色外围的战斗力


    //枪械相关的数据
    public int[] _gunCurrentGrade = new int[16];          //枪械当前的等级
    public int[] _gunCurrentRank = new int[16];           //当前的阶级
    /// <summary>
    /// Start seeds (grade + 1) * 100 + 500, so a grade-1 gun needs 700. After that, save and load
    /// keep the stored number rather than recomputing the formula.
    /// </summary>
    public int[] _currentExpNeedOfGunUpgrade = new int[16];//枪械当前升级需要的经验
    public int[] _currentExpOfSchdule = new int[16];       //枪械当前进度经验
    /// <summary>
    /// GetGunIsBuy treats any nonzero entry as bought. Start sets index 0 to 1 so the player begins
    /// with gun 0.
    /// </summary>
    public int[] _gunIsBuy = new int[16];                //枪械购买状态

    //枪械选中序号
    public int _gunIdOfHoldByPlayer;                     //表示玩家当前手持枪械的编号,用于处理监听点击返回button的监听

    //枪械的子弹间隔，暴击概率
    public float[] _subReloadTime = new float[16];                     //枪械激活技能减少的子弹填充时间
    /// <summary>
    /// Added per gun to the table crit rate in GetGunData and GetOneGunData. _subReloadTime is
    /// added to the table reload time in the same way.
    /// </summary>
    public float[] _subCRI = new float[16];                            //枪械激活技能增加的暴击概率
    public float[] _subPenetration = new float[16];                    //枪械激活技能增加的穿透
    /// <summary>
    /// Copied into m_criTimes for each gun. Start seeds 2.0 for all 16 guns.
    /// </summary>
    public float[] _CRIDamageTimes = new float[16];                    //枪械暴击时候的倍数
    /// <summary>
    /// Used as the rank step in the damage formulas: each step adds 5%, so a value of 2 scales the
    /// gun part of the damage by 1.10.
    /// </summary>
    public int[] _isArriveRank = new int[16];                    //枪械是否到达进阶,0代表没有，1代表初级，2代表裁真决规，3代表 reseverd，4代表2个reserved

    //安装枪械的数据，四个种类
    public GunData[] _weaponGrovee1 = new GunData[4];                  //表示安装到四种枪械对应位置的枪械信息 pistle;rifle;sniper;machinegun
    /// <summary>
    /// Battle slots: slot 0 is the main weapon and slots 1 and 2 are the side ones. In both groove
    /// arrays a gunId of -1 marks an empty slot, and GetGunData builds entries only from filled
    /// slots.
    /// </summary>
    public GunData[] _weaponGrovee2 = new GunData[3];                  //表示安装到战斗中的三种道具枪械对应位置的枪械信息
    /// <summary>
    /// A 1 unlocks a slot. Start unlocks slot 0 only, and InitGameData hides the lock image of
    /// every slot set to 1.
    /// </summary>
    public int[] _isLockWeaponGrovee2 = new int[3];                    //表示战斗中的三种道具枪械槽位是否解锁

    //角色数据

    public int _isBuyVIP;                        //是否购买了vip
    /// <summary>
    /// Index 0 is the male role, which starts as owned. InitGameData shows the buy-role button
    /// while index 1 is still 0.
    /// </summary>
    public int[] _roleIsBuy = new int[2];          //用于成就判断的条件

    /// <summary>
    /// Chooses the role whose table damage and grade feed the damage formulas in GetGunData and
    /// GetOneGunData. This can differ from the equipped role that GetEquipedRoldId finds.
    /// </summary>
    public int _idOfShowRoleInfo;                //点击按钮的时候赋值，查看角色用
    /// <summary>
    /// GetEquipedRoldId returns the last index holding 1, or 0 when no index does.
    /// </summary>
    public int[] _roleEquiped = new int[2];        //角色装备穿套与否状态，默认都不穿套
    public int[] _roleCurrentGrade = new int[2];   //角色等级
    public int[] _roleCurrentRank = new int[2];    //角色进阶阶级

    /// <summary>
    /// Start seeds (grade + 1) * 20 + 500, which gives 540 for the male role at grade 1 and 920 for
    /// the female role at grade 20. GetNeedExpOfNextGrade uses the same formula.
    /// </summary>
    public int[] _currentTrainNeedOfRoleGrade = new int[2];//角色训练当前等级需要的经验  
    public int[] _currentTrainOfSchdule = new int[2];      //角色进阶进度经验

    /* 角色技能 */
    public int _manSkill1NUm;                //表示某一角色技能的提升次数
    public int _manSkill2Num;
    public int _womanSkill1Num;
    public int _womanSkill2Num;

    /// <summary>
    /// SetManSkill2Unlock sets index 0. GetSkillIsUnLock reads the entry of the equipped role.
    /// </summary>
    public int[] _isSkillOpen = new int[2];        //男角色3级普通技能开放，女角色3级手气技能开放

    /// <summary>
    /// Feeds GetRoleBlood and is the 120 limit that stops exp gain in DataCallBack.
    /// </summary>
    public int _gradeOfRole;                        //玩家角色默认的初始等级 
    /// <summary>
    /// Grows in DataCallBack, tripled for VIP players, and stops growing once _gradeOfRole reaches
    /// 120.
    /// </summary>
    public int _currentSchduleExpOfRole;          //角色当前的进度经验

    /* 成就记录 */
    public int _doubleKillHighest;//双杀最高数量
    public int _killCRINum;       //暴击杀死敌人数量
    public int _hitGrenadesNum;   //空中击中手雷数量
    public int _numOfHavedGun;    //拥有枪械数量
    public int _killEnemyNum;     //消杀敌人数量
    public int _gotHeartNum;      //吃到血包数量
    public int _haveTopGunNum;    //满级武器槽数量
    public int _fullOfWeaponGroove1; //拥有完整一个武器槽
    /// <summary>
    /// Only seeded in Start and read by GetAllCanGetDiamondNum. It is not part of the save record,
    /// so every launch resets it to 10000.
    /// </summary>
    public int _everydayCanGetDiamondNum;//每天领取钻石的上限
    /// <summary>
    /// Running total of diamonds won in battle, added in DataCallBack without the 999999 cap that
    /// _diamondNum gets.
    /// </summary>
    public int _currentGotDiamondNum;//其他地方获得钻石，用于领取钻石的计算

    //关卡
    public int[] _canChallengeNum = new int[96];                //48个关卡都是3种模式26个可挑战，新手地图2关，累计到5，7，9
    /// <summary>
    /// Star rating per level, from 0 to 3. DataCallBack only ever raises it, and InitGameData
    /// lights that many of each level's three star images.
    /// </summary>
    public int[] _everyLevelStars = new int[48];                //关卡等级评价，以数量完成度为条件，数量为0，1，2，3
    /// <summary>
    /// A 1 means passed. InitGameData reads every fifth entry to unlock a chapter, and the log
    /// methods count the 1s as the furthest-level figure.
    /// </summary>
    public int[] _levelIsPass = new int[48];                    //关卡通关条件，额外增加一个基础关卡
    /// <summary>
    /// Two entries per level. InitGameData checks the even one, so level i reads index i * 2.
    /// </summary>
    public int[] _everyDifficultyValueOfLevelIsPass = new int[96]; //每一个关卡下的是否通关的数据
    /// <summary>
    /// Read by GetLevelRewards as (id, code) pairs at indexes 0 to 5. It is not part of the save
    /// record.
    /// </summary>
    public List<int> _levelRewards=new List<int>();           //获得关卡奖励

    public int _curChapterId;       // 玩家当前访问的关卡章节
    /// <summary>
    /// Indexes _everyLevelStars in DataCallBack and the LevelDataManager rows used for exp and
    /// gold.
    /// </summary>
    public int _curLevelId;         // 当前挑战的关卡ID, 结算的时候用的到
    /// <summary>
    /// Zero selects the simple exp and gold columns; any other value selects the nightmare columns.
    /// </summary>
    public int _levelDifficultyValue;//关卡难度值，0代表普通，1代表精英，2代表噩梦

    /// <summary>
    /// DataCallBack sets this to true after a battle, and Start resets it to false.
    /// </summary>
    public bool _isToSelectInterface;//默认一直是false,只有当选关界面才是True，当结算界面使用
    /// <summary>
    /// Start sets -1 before loading, and DataCallBack then overwrites it with the battle result.
    /// Only 1 advances the guide stage.
    /// </summary>
    public int _isVectory;          //表示胜利与否,0表示失败，1表示胜利

    public int _gunGiftIsBuy;            //用于礼包的显示，0代表未弹出，1代表已弹出
    public int _vectoryTimes;            //胜利的次数
    public int _showGiftTimes;           //计数，达到一定要求弹出礼包

    //辅助其他类用的变量
    public int _toBagOrROlePage;                 //记录初始page的变量，0代表背包页面；1代表角色页面；默认为0
    /// <summary>
    /// DataCallBack raises the stage by one on each win while it is 3 or less, so it stops at 4.
    /// Start schedules the gift page once the stage is 3 or more.
    /// </summary>
    public int _guideId;                         //进入游戏的时候的各个引导阶段
    public int _loadingId;                       //表示切换加载进度条的时候的序列号
    /// <summary>
    /// Set together with _willEquipmentPos by SetGunBuyId and saved, so a pending equip survives a
    /// restart.
    /// </summary>
    public int _willEquipmentGunId;              //购买枪械安装到位置的信号源
    public int _willEquipmentPos;

    /// <summary>
    /// Set alongside _isBuyVIP by SetVipIsBuy. Both are saved, but GetIsVip reads only _isBuyVIP.
    /// </summary>
    public int _vipIsBuy;                        //的刚打开游戏的时候的

    public bool _controlIsGuide;                 //当前游戏是否属于引导过程
    /// <summary>
    /// InitGameData uses this as an index into UIManager._controlAudioBtns and assigns it to the
    /// AudioSource volume.
    /// </summary>
    public int _controlAudioId = 1;              //当前配置的游戏音量的大小

    public int _billingId;

    public bool _isOnUIPage;                     //表示游戏状态是否在主界面
    public int _isFirstShowGift;

    /// <summary>
    /// Awake sets this to 1 when the channel id matches one of four listed values. It is not saved.
    /// </summary>
    public int _isIniShowWindow;                 //是否首次显示礼包

    /// <summary>
    /// Read once in Awake from AldeniaManager and never saved.
    /// </summary>
    public string _channelId;
    
    /// <summary>
    /// Working list that GetLevelRewards returns. Each call clears and refills it, so a caller
    /// holding an earlier result sees it change.
    /// </summary>
    public List<int> temlevelrewards=new List<int>();//获得关卡奖励

    //Sdk支付所需要的价格
    //新手基金 1， 周卡 2，月卡 3，入门礼包 4， 白银礼包 5， 枪械礼包 6， 土豪金 7，黄金 8， 死神 9， 普通vip 10， 普通技能 11， 
    //手气技能 12， 技能升级 13， 训练卡 14，  30000 15 ， 3000 16， 3500 17， 体验卡 18，  arpu 19 ， 群 20

    public int[] _sdkPrice = new int[]{ 200, 1000, 200, 1500, 3000, 100, 500, 100, 500, 1800, 200, 200, 200, 2500, 2500, 1500, 10, 600, 1200, 200 };
    /// <summary>
    /// A 1 means visited. Start marks all six as visited before loading, and SetVisitSolider sets
    /// one entry and saves.
    /// </summary>
    private int[] _soldierId = new int[6];
    /// <summary>
    /// One flag per button in UIManager._giftsBtn. A 1 hides that button in InitGameData.
    /// </summary>
    public int[] _giftsIsHaveBuy = new int[6];              // 判断是否已经购买礼包 0表示未购买，1表示购买
    /// <summary>
    /// One flag per entry in UIManager._fourGifts. A 1 swaps the buy button for the bought one.
    /// </summary>
    public int[] _fourGiftsIsBuy = new int[4];      //在玩家状态栏中增加判断是否已经购买四个礼包的数组。

	/// <summary>
	/// The first instance becomes self and survives scene loads. A later instance schedules its own
	/// destruction, but Awake still runs to the end, and the channel lines below write through
	/// self, so they reach the kept instance.
	/// </summary>
	void Awake(){
        //如果是第一次进入，就直接赋值
        if (self == null)
        {
            self = this;
            DontDestroyOnLoad(this.gameObject);
        }
        //如果销毁对象与本对象不相等，则自毁
        else if (self != this)
            Destroy(gameObject);

        _isFirstTime = true;
        //得到ChannelId
        self._channelId = AldeniaManager.self.getChannelID();
        // When the channel id equals any one of these four strings, _isIniShowWindow becomes 1.
        // Otherwise it keeps its default of 0.
        if(self._channelId== "0002160" || self._channelId== "1000000"
            || self._channelId== "2000000" || self._channelId== "0001582")
        {
            self._isIniShowWindow = 1;
        }
	}

	// Use this for initialization
	void Start () {
        // Seeds the values of a new player. CurDataGet at the end replaces every saved field with
        // the file's values, so these numbers last only on a first run or for fields the file does
        // not reach.
        _controlIsGuide = false;               //默认为不是一个引导过程

        _controlAudioId = 1;

        // -1 marks that no target page is chosen until SetTargetPage sets one.
        _toBagOrROlePage = -1;                 //初始化的时候赋值为-1，
        _goldNum = 10;                        //金币数量
        _diamondNum = 21;                     //钻石数量

        // This array is allocated here rather than at its declaration, so CurDataSave and
        // CurDataGet need Start to have run first. All 57 entries are written and read, so this
        // length fixes part of the save layout.
        _achievementState = new int[57];       //版本50， 55+2 = 57
        _roleCurrentFightAbi = 3000;           //角色战斗力300,8.14让角色的最低战斗力为3000

        _expCardNum[0] = 1;                     //经验卡类型1
        _expCardNum[1] = 1;                     //经验卡类型2
        _expCardNum[2] = 0;                     //高级经验卡

        _trainCardNum[0] = 0;
        _trainCardNum[1] = 0;
        _trainCardNum[2] = 0;

        _curChapterId = 0; //玩家当前所在的周目 1 - 4周目

        _loadingId = 0;
        // All six start as visited, so GetIsVisitSolider returns true for each of them until a
        // loaded file holds 0.
        for (int i = 0; i < _soldierId.Length; i++) {
            //0 表示还未访问，1表示访问过
            _soldierId[i]=1;
        }

        /* 枪械数据初始化 1-15 */
        for (int i = 0; i < _gunCurrentGrade.Length; i++ )
        {
            _gunCurrentGrade[i] = 1;                  //枪械等级初始化为1
        }

        //初始化枪械升级需要的经验值等数据
        for (int i = 0; i < _currentExpNeedOfGunUpgrade.Length; i++ )
        {   
            //当前等级的经验条件+500
            _currentExpNeedOfGunUpgrade[i] = (_gunCurrentGrade[i] + 1) * 100+500; 
        }

        // Gun 0 starts as owned, matching slot 0 of both groove arrays below.
        _gunIsBuy[0] = 1;                       //虚拟的B型手枪是默认的

        //枪械安装序列，默认第一个槽拥有B型手枪
        for (int i = 0; i < _weaponGrovee1.Length; i++) {
            // Each slot needs its own GunData object before gunId can be set. CurDataGet later
            // writes into these objects instead of creating new ones.
            _weaponGrovee1[i]=new GunData();
        }
        _weaponGrovee1[0].gunId = 0;
        // -1 marks an empty slot. The save loop writes -1 as it is, and InitGameData and
        // GetGunData skip such slots.
        _weaponGrovee1[1].gunId = -1;
        _weaponGrovee1[2].gunId = -1;
        _weaponGrovee1[3].gunId = -1;

        for (int i = 0; i < _weaponGrovee2.Length; i++)
        {
            _weaponGrovee2[i] = new GunData();
        }
        _weaponGrovee2[0].gunId = 0;
        _weaponGrovee2[1].gunId = -1;
        _weaponGrovee2[2].gunId = -1;

        /* 角色数据的初始化 */
        _roleIsBuy[0] = 1;                          //玩家默认已经购买男角色
        _roleEquiped[0] = 1;                        //玩家默认男角色是装备的

        _roleCurrentGrade[0] = 1;                   //默认男角色的等级为1
        _roleCurrentGrade[1] = 20;                  //默认的女角色的等级为20

        for (int i = 0; i < _currentTrainNeedOfRoleGrade.Length; i++) {
            // Grade 1 gives (1 + 1) * 20 + 500 = 540, and grade 20 gives 920.
            _currentTrainNeedOfRoleGrade[i] = (_roleCurrentGrade[i] + 1) * 20+500;
        }


        for (int i = 0; i < _CRIDamageTimes.Length; i++ )
        {
            _CRIDamageTimes[i] = 2.0f;                //开始将暴击的倍数赋值为2,升级暴击5% 
        }

        _numOfHavedGun = 1;
        _fullOfWeaponGroove1 = 1;
        _gradeOfRole = 1;    
        _everydayCanGetDiamondNum=10000;                      //每天领取钻石的上限

        //对关卡？
        for (int i = 0; i < _canChallengeNum.Length; i++)
        {
            _canChallengeNum[i] = 20;               //初始化0代表20次机会
        }

            if (_controlIsGuide)
            {
                for (int i = 0; i < _levelIsPass.Length; i++)
                {
                    _levelIsPass[i] = 1;
                }

                for (int i = 0; i < _everyDifficultyValueOfLevelIsPass.Length; i++)
                {
                    _everyDifficultyValueOfLevelIsPass[i] = 1;
                }
                _guideId = 4;
            }

            else
            {
                // A fresh save opens only level 0 and starts the guide at stage 0. A loaded file
                // replaces both values.
                _levelIsPass[0] = 1;                            //当不是引导状态之下的时候设置第一关的开启状态
                _guideId = 0;
            }

        _isToSelectInterface = false;                   //默认的进入的状态时false不是进入SelectInterface界面
        // -1 is neither 0 nor 1, so no battle result counts until DataCallBack runs.
        _isVectory = -1;                                //默认赋值为-1未非法，
        _isLockWeaponGrovee2[0] = 1;
        // The coroutine starts before CurDataGet, so any part of it that runs before its first
        // yield sees the defaults above.
        StartCoroutine(UIManager.self.DelayCallImageMove());
        // A missing or empty file gets the defaults above written to it; otherwise the saved
        // values replace them.
        CurDataGet();                               //获取相应的本地数据

        //加载完数据之后
        if (_guideId >= 3)
        {
            // This uses the loaded guide stage, so the gift page is scheduled only for players at
            // stage 3 or beyond.
            StartCoroutine(UIManager.self.DelayShowGiftPage());                         //将该函数设置为协同的程序
        }
	}

    // Update is called once per frame
    void Update()
    {

    }

    //第一步：在游戏中存储相关游戏数据（核心）
    public void CurDataSave () {
        //通FileStream和BinaryWriter这两个类对二进制文件进行读写操作
        FileStream fs = new FileStream(Application.persistentDataPath + "/CurrentPlayerData.dat",FileMode.OpenOrCreate,FileAccess.ReadWrite);
        // Writes every persisted field in a fixed order: ints as four-byte Int32 values and the
        // four float arrays as four-byte singles. OpenOrCreate does not truncate, so writing
        // starts at byte 0 and overwrites in place. With the current array sizes the record is 582
        // values, or 2328 bytes. Adding a field means appending it here and at the same point in
        // CurDataGet.
        BinaryWriter br = new BinaryWriter(fs);
        //使用bw的Write()方式写入数据
        br.Write(_goldNum);
        br.Write(_diamondNum);
        for (int i = 0; i < _achievementState.Length; i++) {
            br.Write(_achievementState[i]);
        }
        for (int i = 0; i < _expCardNum.Length; i++) {
            br.Write(_expCardNum[i]);
        }

        for (int i = 0; i < _trainCardNum.Length;i++ ) {
            br.Write(_trainCardNum[i]);
        }

        br.Write(_curChapterId);
        

        for (int i = 0; i < _gunCurrentGrade.Length; i++) {
            br.Write(_gunCurrentGrade[i]);
        }
        for (int i = 0; i < _currentExpNeedOfGunUpgrade.Length; i++) {
            br.Write(_currentExpNeedOfGunUpgrade[i]);
        }
        for (int i = 0; i < _currentExpOfSchdule.Length; i++) {
            br.Write(_currentExpOfSchdule[i]);
        }

        for  (int i = 0; i < _gunIsBuy.Length ; i++) {
            br.Write(_gunIsBuy[i]);
        }

        for (int i = 0; i < _weaponGrovee1.Length; i++) {
            // Only each slot's gun id is stored, so the GunData objects must already exist.
            br.Write(_weaponGrovee1[i].gunId);
        }
        for (int i = 0; i < _weaponGrovee2.Length; i++) {
            br.Write(_weaponGrovee2[i].gunId);
        }
        for (int i = 0; i < _gunCurrentRank.Length; i++) {
            br.Write(_gunCurrentRank[i]);
        }


        for (int i = 0; i < _roleIsBuy.Length; i++) {
            br.Write(_roleIsBuy[i]);
        }

        for (int i = 0; i < _roleEquiped.Length; i++) {
            br.Write(_roleEquiped[i]);
        }
        br.Write(_idOfShowRoleInfo);

        for (int i = 0; i < _roleCurrentGrade.Length; i++) {
            br.Write(_roleCurrentGrade[i]);
        }
        for (int i = 0; i < _roleCurrentRank.Length; i++) {
            br.Write(_roleCurrentRank[i]);
        }

        for (int i = 0; i < _currentTrainNeedOfRoleGrade.Length; i++) {
            br.Write(_currentTrainNeedOfRoleGrade[i]);
        }
        for (int i = 0; i < _currentTrainOfSchdule.Length;i++ ) {
            br.Write(_currentTrainOfSchdule[i]);
        }

        br.Write(_gradeOfRole);
        // The four float arrays sit between _gradeOfRole and _isArriveRank. CurDataGet reads them
        // with ReadSingle at the same point.
        for (int i = 0; i < _subReloadTime.Length; i++) {
            br.Write(_subReloadTime[i]);
        }
        for (int i = 0; i < _subCRI.Length; i++) {
            br.Write(_subCRI[i]);
        }
        for (int i = 0; i < _subPenetration.Length; i++) {
            br.Write(_subPenetration[i]);
        }
        for (int i = 0; i < _CRIDamageTimes.Length; i++) {
            br.Write(_CRIDamageTimes[i]);
        }
        for (int i = 0; i < _isArriveRank.Length; i++) {
            br.Write(_isArriveRank[i]);
        }


        br.Write(_isBuyVIP);
        br.Write(_doubleKillHighest);
        br.Write(_killCRINum);
        br.Write(_hitGrenadesNum);
        br.Write(_numOfHavedGun);
        br.Write(_killEnemyNum);
        br.Write(_gotHeartNum);
        br.Write(_haveTopGunNum);
        br.Write(_fullOfWeaponGroove1);
        br.Write(_currentSchduleExpOfRole);

        br.Write(_currentGotDiamondNum);

        for (int i = 0; i < _canChallengeNum.Length; i++) {
            br.Write(_canChallengeNum[i]);
        }

        for (int i = 0; i < _everyLevelStars.Length; i++) {
            br.Write(_everyLevelStars[i]);
        }


        for (int i = 0; i < _levelIsPass.Length; i++) {
            br.Write(_levelIsPass[i]);
        }


        for (int i = 0; i < _everyDifficultyValueOfLevelIsPass.Length; i++) {
            br.Write(_everyDifficultyValueOfLevelIsPass[i]);
        }


        for (int i = 0; i < _isSkillOpen.Length; i++) {
            br.Write(_isSkillOpen[i]);
        }
        for (int i = 0; i < _isLockWeaponGrovee2.Length; i++) {
            br.Write(_isLockWeaponGrovee2[i]);
        }
        br.Write(_gunGiftIsBuy);

        for (int i = 0; i < _fourGiftsIsBuy.Length; i++) {
            br.Write(_fourGiftsIsBuy[i]);
        }



        br.Write(_guideId);
        for (int i = 0; i < _soldierId.Length;i++) {
            br.Write(_soldierId[i]);
        }
        br.Write(_isVectory);
        br.Write(_levelDifficultyValue);
        br.Write(_curLevelId);
        br.Write(_controlAudioId);
        br.Write(_roleCurrentFightAbi);
        br.Write(_willEquipmentGunId);
        br.Write(_willEquipmentPos);
        br.Write(_manSkill1NUm);
        br.Write(_manSkill2Num);
        br.Write(_womanSkill1Num);
        br.Write(_womanSkill2Num);
        br.Write(_vipIsBuy);

        br.Write(_isFirstShowGift);

        for (int i = 0; i < _giftsIsHaveBuy.Length; i++) {
            br.Write(_giftsIsHaveBuy[i]);
        }

        // Closing the writer flushes its buffer before the stream itself is closed.
        br.Close();
        fs.Close();
    }

    //第二步：从本地存储中获得相关数据（核心）
    public void CurDataGet() {
        // Uses the same path and mode as CurDataSave, so a missing file is created empty and
        // handled by the branch below.
        FileStream fs = new FileStream(Application.persistentDataPath + "/CurrentPlayerData.dat", FileMode.OpenOrCreate, FileAccess.ReadWrite);
        BinaryReader bw = new BinaryReader(fs);
        //判断是否是一个空的文件存储，如果是，那么按初始化的数据重新写入一次
        if (fs.Length == 0) {
            // The stream is closed before CurDataSave reopens the same path. The in-memory
            // defaults are written out and kept unchanged.
            fs.Close();
            CurDataSave();
        }

        else {
            // Read order and types must mirror CurDataSave field for field. The four float arrays
            // are read with ReadSingle and everything else with ReadInt32, each taking four bytes.
            // Array lengths come from the current field sizes, not from the file. A shorter file
            // (an earlier layout) fills the fields it holds; the rest keep their values.
            try {
            _goldNum = bw.ReadInt32();
            _diamondNum = bw.ReadInt32();
            for (int i = 0; i < _achievementState.Length; i++) {
                _achievementState[i] = bw.ReadInt32();
            }
            for (int i = 0; i < _expCardNum.Length; i++) {
                _expCardNum[i] = bw.ReadInt32();
            }
            for (int i = 0; i < _trainCardNum.Length; i++) {
                _trainCardNum[i] = bw.ReadInt32();
            }


            _curChapterId = bw.ReadInt32();

            for (int i = 0; i < _gunCurrentGrade.Length; i++) {
                _gunCurrentGrade[i] = bw.ReadInt32();
            }
            for (int i = 0; i < _currentExpNeedOfGunUpgrade.Length; i++) {
                _currentExpNeedOfGunUpgrade[i] = bw.ReadInt32();
            }
            for (int i = 0; i < _currentExpOfSchdule.Length; i++) {
                _currentExpOfSchdule[i] = bw.ReadInt32();
            }

            for (int i = 0; i < _gunIsBuy.Length; i++) {
                _gunIsBuy[i] = bw.ReadInt32();
            }

            for (int i = 0; i < _weaponGrovee1.Length; i++) {
                // Writes into the existing slot objects, so Start must have filled both arrays
                // with GunData beforehand.
                _weaponGrovee1[i].gunId = bw.ReadInt32();
            }
            for (int i = 0; i < _weaponGrovee2.Length; i++) {
                _weaponGrovee2[i].gunId = bw.ReadInt32();
            }
            for (int i = 0; i < _gunCurrentRank.Length; i++) {
                _gunCurrentRank[i] = bw.ReadInt32();
            }

            for (int i = 0; i < _roleIsBuy.Length; i++) {
                _roleIsBuy[i] = bw.ReadInt32();
            }

            for (int i = 0; i < _roleEquiped.Length; i++) {
                _roleEquiped[i] = bw.ReadInt32();
            }
            _idOfShowRoleInfo = bw.ReadInt32();

            for (int i = 0; i < _roleCurrentGrade.Length; i++) {
                _roleCurrentGrade[i] = bw.ReadInt32();
            }

            for (int i = 0; i < _roleCurrentRank.Length; i++) {
                _roleCurrentRank[i] = bw.ReadInt32();
            }

            for (int i = 0; i < _currentTrainNeedOfRoleGrade.Length; i++) {
                _currentTrainNeedOfRoleGrade[i] = bw.ReadInt32();
            }
            for (int i = 0; i < _currentTrainOfSchdule.Length; i++) {
                _currentTrainOfSchdule[i] = bw.ReadInt32();
            }

            _gradeOfRole = bw.ReadInt32();

            for (int i = 0; i < _subReloadTime.Length; i++) {
                _subReloadTime[i] = bw.ReadSingle();
            }
            for (int i = 0; i < _subCRI.Length; i++) {
                _subCRI[i] = bw.ReadSingle();
            }
            for (int i = 0; i < _subPenetration.Length; i++) {
                _subPenetration[i] = bw.ReadSingle();
            }
            for (int i = 0; i < _CRIDamageTimes.Length; i++) {
                _CRIDamageTimes[i] = bw.ReadSingle();
            }
            for (int i = 0; i < _isArriveRank.Length; i++) {
                _isArriveRank[i] = bw.ReadInt32();
            }


            _isBuyVIP = bw.ReadInt32();
            _doubleKillHighest = bw.ReadInt32();
            _killCRINum = bw.ReadInt32();
            _hitGrenadesNum = bw.ReadInt32();
            _numOfHavedGun = bw.ReadInt32();
            _killEnemyNum = bw.ReadInt32();
            _gotHeartNum = bw.ReadInt32();
            _haveTopGunNum = bw.ReadInt32();
            _fullOfWeaponGroove1 = bw.ReadInt32();
            _currentSchduleExpOfRole = bw.ReadInt32();

            _currentGotDiamondNum = bw.ReadInt32();


            for (int i = 0; i < _canChallengeNum.Length; i++) {
                _canChallengeNum[i] = bw.ReadInt32();
            }

            for (int i = 0; i < _everyLevelStars.Length; i++) {
                _everyLevelStars[i] = bw.ReadInt32();
            }

            for (int i = 0; i < _levelIsPass.Length; i++) {
                _levelIsPass[i] = bw.ReadInt32();
            }


            for (int i = 0; i < _everyDifficultyValueOfLevelIsPass.Length; i++) {
                _everyDifficultyValueOfLevelIsPass[i] = bw.ReadInt32();
            }


            for (int i = 0; i < _isSkillOpen.Length; i++) {
                _isSkillOpen[i] = bw.ReadInt32();
            }


            for (int i = 0; i < _isLockWeaponGrovee2.Length; i++) {
                _isLockWeaponGrovee2[i] = bw.ReadInt32();
            }

            _gunGiftIsBuy = bw.ReadInt32();

            for (int i = 0; i < _fourGiftsIsBuy.Length; i++) {
                _fourGiftsIsBuy[i] = bw.ReadInt32();
            }
            _guideId = bw.ReadInt32();

            for (int i = 0; i < _soldierId.Length; i++) {
                _soldierId[i] = bw.ReadInt32();
            }
            _isVectory = bw.ReadInt32();
            _levelDifficultyValue = bw.ReadInt32();
            _curLevelId = bw.ReadInt32();
            _controlAudioId = bw.ReadInt32();
            _roleCurrentFightAbi = bw.ReadInt32();
            _willEquipmentGunId = bw.ReadInt32();
            _willEquipmentPos = bw.ReadInt32();
            _manSkill1NUm = bw.ReadInt32();
            _manSkill2Num = bw.ReadInt32();
            _womanSkill1Num = bw.ReadInt32();
            _womanSkill2Num = bw.ReadInt32();
            _vipIsBuy = bw.ReadInt32();

            //判断是否弹出礼包
            //从本地数据中弹出礼包的数
            _isFirstShowGift = bw.ReadInt32();

            for (int i = 0; i < _giftsIsHaveBuy.Length; i++) {
                _giftsIsHaveBuy[i] = bw.ReadInt32();
            }
            } catch (EndOfStreamException) {
            }
            // Reached whether the read finished or ran out of bytes, because the end-of-stream
            // exception is swallowed above.
            bw.Close();
        }
        fs.Close();
    }

    //初始化游戏数据，用于进入主界面进行初始化的赋值
    public void InitGameData() {
        
            // Reloads from disk first, so any field changed since the last CurDataSave is replaced
            // by the file's value before the UI is built.
            CurDataGet();                   //从本地获得数据,并根据数据进行赋值,再原有的基础上，先对数据进行赋值
        
        UIManager.self.JudgeHaveNewGunCanBuy();           //进入游戏的主界面，判断是否有枪械可购买

        //根据玩家音量数值初始化button按钮的suo状态
        UIManager.self._controlAudioBtns[_controlAudioId].SetActive(true);
        //根据玩家音量的数值初始化相关按键的音量
        //如果玩家设置了音量调整，那么音量会改变
        UIManager.self.gameObject.GetComponent<AudioSource>().volume = _controlAudioId;

        // Shows both role grades on the gun page: index 0 is the male role and index 1 the female
        // one.
        UIManager.self._gunShowPageObj.GetComponent<EquipedState1GunInfo>()._manTrainGrade.text = _roleCurrentGrade[0].ToString();
        UIManager.self._gunShowPageObj.GetComponent<EquipedState1GunInfo>()._womanTrainGrade.text = _roleCurrentGrade[1].ToString();

        //当游戏进入游戏的时候如果玩家已经购买了小礼包
        for (int i = 0; i < _giftsIsHaveBuy.Length; i++) {
            // Hides the button of each bought gift. Buttons of unbought gifts are left as they
            // are, not forced visible.
            if (_giftsIsHaveBuy[i] == 1) {
                UIManager.self._giftsBtn[i].SetActive(false);
            }
        }

        //打开游戏的时候，如果vip礼包没有购买，那么vip礼包的按钮可见
        if (_roleIsBuy[1]==0)
        {
            // The button for buying the second role shows only while that role is unbought.
            UIManager.self._gunShowPageObj.GetComponent<EquipedState1GunInfo>()._buyRoleBtn.SetActive(true);
        }
        else
        {
            UIManager.self._gunShowPageObj.GetComponent<EquipedState1GunInfo>()._buyRoleBtn.SetActive(false); 
        }

        //打开游戏的时候根据本地的通关数据选择前两个章节的开启
        for (int i = 0; i < UIManager.self._chooseLevelObjs.Length; i++ )
        {
            // Every fifth level starts a chapter, so a pass at index 0 unlocks chapter image 0 and
            // a pass at index 5 unlocks image 1. The loop runs over _chooseLevelObjs, so that
            // array can have at most 48 entries to stay inside _levelIsPass.
            if (_levelIsPass[i]==1 && i%5==0)
            {
                UIManager.self._chapeterLocakImages[i / 5].SetActive(false);
            }
        }


        //根据难度是否通关，来控制关卡等级的遮罩是否出现
        //如果其中普通模式通关了，那么可挑战下一个关卡 
        for (int i = 0; i < UIManager.self._chooseLevelObjs.Length; i++) {
            // Each level owns two entries in the 96-slot pass array, and this reads the even one,
            // so level 3 checks index 6.
            if (_everyDifficultyValueOfLevelIsPass[i * 2] == 1) {
                UIManager.self._chooseLevelObjs[i].GetComponent<LevelInfo>()._unPassLevelImage.SetActive(false);
                UIManager.self._chooseLevelObjs[i].GetComponent<LevelInfo>()._passedLevelImage.SetActive(true);


                //将难度图片设置为可见
               UIManager.self._levelTypes[i].SetActive(true);
               //将难度图片不在闪动
               UIManager.self._levelTypes[i].GetComponent<GameObjectAction>().enabled=false;


                //而且设置下一个关卡默认开启
                if (i < UIManager.self._chooseLevelObjs.Length - 1) {
                    // The guard keeps i + 1 inside _chooseLevelObjs, so clearing the last level
                    // opens nothing further.
                    UIManager.self._chooseLevelObjs[i + 1].SetActive(true);
                    //将难度图片设置为可见
                    UIManager.self._levelTypes[i+1].SetActive(true);
                }
            }
        }

        //根据是否解锁，设置道具栏相应为解锁
        for (int i = 0; i < _isLockWeaponGrovee2.Length; i++) {
            if (_isLockWeaponGrovee2[i] == 1) {
                //选择界面道具栏三个位置的图片只有两个可见
                UIManager.self._prepareStartGamePage1.GetComponent<LevelInfo>()._weapongrovee2LockImages[i].SetActive(false);
            }
        }

        // Guns bought in an earlier session: as each purchase path leaves them.
        for (int i = 0; i < UIManager.self._bagInterfaceGunObjs.Length; i++) {
            // Indexes _gunIsBuy by bag position, so the bag can hold at most 16 gun objects, and
            // position i must be gun i.
            if (_gunIsBuy[i] == 1) {
                UIManager.self._bagInterfaceGunObjs[i].GetComponent<GunInfo>().BuyBtn.SetActive(false);
                UIManager.self._bagInterfaceGunObjs[i].GetComponent<GunInfo>().EquipmentBtn.SetActive(true);
                UIManager.self.HaveBuiedGunFun(i);
            }
        }

        //根据数据状态，查找Image资源加载到游戏主界面
        //目前枪械装备的状态需要该变
        for (int i = 0; i < _weaponGrovee1.Length; i++) {
            // -1 marks an empty slot. Otherwise the gun id also serves as an index into
            // _bagInterfaceGunObjs, and that gun's button switches to the equipped state.
            if (_weaponGrovee1[i].gunId != -1)
            {
                UIManager.self._bagInterfaceGunObjs[_weaponGrovee1[i].gunId].GetComponent<GunInfo>().EquipmentBtn.SetActive(false);
                UIManager.self._bagInterfaceGunObjs[_weaponGrovee1[i].gunId].GetComponent<GunInfo>().EquipedBtn.SetActive(true);
            }
            
        }

        //根据数据状态，查找Image资源加载到游戏主界面
        for (int i = 0; i < _weaponGrovee1.Length; i++) {
            // The main-page and detail images take the equipped gun's sprite at 0.4 of its
            // reference size, so a 200 by 100 source shows as 80 by 40.
            if (_weaponGrovee1[i].gunId != -1) {
                
                
                //设置主页面的上的枪械的图片
                UIManager.self._mainInterfaceEquipedGunInfomation[i].GetComponent<EquipedState1GunInfo>().GunImage.sprite = 
                    UIManager.self._gunImages[_weaponGrovee1[i].gunId].sprite;
                //设置图片的缩放大小
                UIManager.self._mainInterfaceEquipedGunInfomation[i].GetComponent<EquipedState1GunInfo>().GunImage.GetComponent<RectTransform>().sizeDelta
                    = UIManager.self._gunImages[_weaponGrovee1[i].gunId].GetComponent<RectTransform>().sizeDelta * 0.4f;

                UIManager.self._mainInterfaceEquipedGunInfomation[i].GetComponent<EquipedState1GunInfo>()._gunTypeNameImages.SetActive(false);
                //设置详细信息界面上面图片的样式
                UIManager.self._gunDetailInfomation.GetComponent<EquipedState1GunInfo>()._gunTypeImages[i].sprite = 
                    UIManager.self._gunImages[_weaponGrovee1[i].gunId].sprite;
                //设置图片的缩放大小
                UIManager.self._gunDetailInfomation.GetComponent<EquipedState1GunInfo>()._gunTypeImages[i].GetComponent<RectTransform>().sizeDelta =
                    UIManager.self._gunImages[_weaponGrovee1[i].gunId].GetComponent<RectTransform>().sizeDelta * 0.4f;
            }
            else {
                // An empty slot gets no sprite and a fully transparent white colour.
                UIManager.self._mainInterfaceEquipedGunInfomation[i].GetComponent<EquipedState1GunInfo>().GunImage.sprite = null;
                
                //原来如果没有安装枪械的时候直接设置未null，照成图片比较大，现在将他的颜色RGB的A设置成为0直接进行隐藏
                UIManager.self._mainInterfaceEquipedGunInfomation[i].GetComponent<EquipedState1GunInfo>().
                                                    GunImage.GetComponent<Image>().color = new Color(1, 1, 1, 0);
                
            }
        }

        //根据数据状态，查找Image资源加载到游戏开始界面
        //有数据的时候将界面上的数据显示
        for (int i = 0; i < _weaponGrovee2.Length; i++) {
            if (_weaponGrovee2[i].gunId != -1) {
                //1个主武器加2个副武器
                if (i == 0) {
                    // Slot 0 writes its magazine size to _bullets[0]. A slot i above 0 writes it
                    // to _bullets[2i - 1] and _bullets[2i], so slot 1 uses entries 1 and 2 and
                    // slot 2 uses entries 3 and 4.
                    UIManager.self._prepareStartGamePage2.GetComponent<LevelInfo>()._bullets[i].text =GunDataManager.self.gundata[_weaponGrovee2[i].gunId].gunBullets.ToString();
                }
                else
                {
                    //副武器的第一个子弹量还需要设置活跃
                    UIManager.self._prepareStartGamePage2.GetComponent<LevelInfo>()._bullets[2 * i - 1].gameObject.SetActive(true);
                    UIManager.self._prepareStartGamePage2.GetComponent<LevelInfo>()._bullets[2 * i].text = GunDataManager.self.gundata[_weaponGrovee2[i].gunId].gunBullets.ToString();
                    UIManager.self._prepareStartGamePage2.GetComponent<LevelInfo>()._bullets[2 * i - 1].text = GunDataManager.self.gundata[_weaponGrovee2[i].gunId].gunBullets.ToString();
                }

                UIManager.self._weaponGrovee2Images[i].gameObject.SetActive(true);
                //设置图片
                UIManager.self._weaponGrovee2Images[i].sprite = UIManager.self._gunImages[_weaponGrovee2[i].gunId].sprite;
                //设置图片的大小按照原图的一半大
                UIManager.self._weaponGrovee2Images[i].GetComponent<RectTransform>().sizeDelta = UIManager.self._gunImages[_weaponGrovee2[i].gunId].GetComponent<RectTransform>().sizeDelta;
                // The image copies the source size, then halves it through localScale rather than
                // through sizeDelta.
                UIManager.self._weaponGrovee2Images[i].GetComponent<RectTransform>().localScale = new Vector3(0.5f,0.5f,0.5f);                

            }

            else {
                UIManager.self._weaponGrovee2Images[i].sprite = null;
            }
            
        }

        //礼物是否购买的系数赋值
        for (int i = 0; i < UIManager.self._fourGifts.Length;i++ ) {
            // Each bought gift shows the bought button in place of the buy button.
            if (_fourGiftsIsBuy[i] == 1) {
                UIManager.self._fourGifts[i].GetComponent<RoleInfo>()._vipBuyBtn.SetActive(false);
                UIManager.self._fourGifts[i].GetComponent<RoleInfo>()._vipBuiedBtn.SetActive(true);
            }
            
        }
        //设置关卡开启状态
        //根据数据状态，设置每个关卡的开启状态
        for (int i = 0; i < _everyLevelStars.Length; i++) {
            //当通关的等级不为0的时候设置相应的星的氟钻
            if (_everyLevelStars[i] != 0) {
                // Lights the first n stars and greys the rest: 2 stars lights stars 0 and 1 and
                // greys star 2, while 0 stars greys all three in the else branch. This loop covers
                // all 48 entries of _everyLevelStars and uses them to index _chooseLevelObjs, so
                // together with the loops above, that array needs exactly 48 entries.
                for (int j = 0; j < _everyLevelStars[i]; j++) {
                    //设置  _lightStarObj对应的星星状态
                    UIManager.self._chooseLevelObjs[i].GetComponent<LevelInfo>()._lightStarObjs[j].GetComponent<Image>().sprite = UIManager.self._starImages[1].sprite;
                    

                }

                //剩下的等级不足的星星置灰
                for (int j = _everyLevelStars[i]; j < 3; j++) {
                    //设置  _lightStarObj对应的星星状态
                    UIManager.self._chooseLevelObjs[i].GetComponent<LevelInfo>()._lightStarObjs[j].GetComponent<Image>().sprite = UIManager.self._starImages[0].sprite;
                    
                }
            }
            //如果为0，那么就是三颗星未开启,设置三个关卡为暗色
            else {
                for (int j = 0; j < 3; j++) {
                    //设置  _lightStarObj对应的星星状态
                    UIManager.self._chooseLevelObjs[i].GetComponent<LevelInfo>()._lightStarObjs[j].GetComponent<Image>().sprite = UIManager.self._starImages[0].sprite;
                    
                }
            }
        }


        //添加枪械id跟物体的对应图片,初始化赋值
        
        _gunIdOfHoldByPlayer = _weaponGrovee1[0].gunId;


        // The held-gun markers are indexed by slot 0's gun id, so slot 0 must hold a gun at this
        // point; -1 would index out of range.
        UIManager.self._holdGunId[_weaponGrovee1[0].gunId].SetActive(true);
        UIManager.self._holdGunId2[_weaponGrovee1[0].gunId].SetActive(true);

        for (int i = 0; i < _isSkillOpen.Length; i++) {

            // Each open skill hides its lock image on the role page.
            if (_isSkillOpen[i] == 1) {

                UIManager.self._rolePage.GetComponent<RoleInfo>()._lockImages[i].SetActive(false);
            }
        }



	}

    //传入游戏数据进行处理
    public void DataCallBack(int ispass, int doublekill, int killcri, int hitgrenadesnum, int killenemynum,
                             int getheartnum, int goldnum, int roleexp, int gotdiamond, int gotstarnum) {
        


        // Folds one battle into the saved state. The settlement flag and the result are set first,
        // and goldnum replaces the gold total rather than adding to it.
        _isToSelectInterface = true;
        _isVectory = ispass;

        //如果新手阶段完成了新手阶段的第一个关卡的，那么就不在递增引导值
        if (_isVectory == 1&&self._guideId<=3) {
            // Wins advance the guide stage only while it is 3 or less, so a win at stage 3 moves
            // it to 4 and later wins leave it there. This save is repeated at the end of the
            // method.
            self._guideId++;
            self.CurDataSave();
        }

        //双杀记录
        if (doublekill > self._doubleKillHighest) {
            // Keeps the best double-kill count rather than a sum. Headshots, grenades, kills and
            // hearts below are added to running totals.
            self._doubleKillHighest = doublekill;
        }

        //爆炸头击杀记录
        self._killCRINum = self._killCRINum + killcri;

        //空中击中手雷
        self._hitGrenadesNum = self._hitGrenadesNum + hitgrenadesnum;

        //击杀敌人
        self._killEnemyNum = self._killEnemyNum + killenemynum;

        //捡到血包
        self._gotHeartNum = self._gotHeartNum + getheartnum;

        
        //金币赋值
        self._goldNum = goldnum;

        
        //当前角色的精验的进度增长
        if (_gradeOfRole < 120)
        {
            //如果没有购买vip，那么就获得当前的角色的原来的经验
            if (_isBuyVIP == 0)
            {
                // Exp grows only while _gradeOfRole is below 120. A non-VIP player gains roleexp
                // unchanged.
                self._currentSchduleExpOfRole += roleexp;
            }
            //如果本来就购买了vip，那么再基础上增加相应的倍数
            else
            {
                // VIP triples the gain, so 100 battle exp adds 300.
                self._currentSchduleExpOfRole += (roleexp * 3);
            }
        }
        
          //获取钻石
          _currentGotDiamondNum += gotdiamond;
          // The diamond total is capped at 999999 after adding, while _currentGotDiamondNum above
          // keeps the uncapped sum.
          _diamondNum += gotdiamond;

          if (_diamondNum >= 999999) {
              _diamondNum = 999999;
          }
       
        

        

        //只有当通过之后关卡的星星的数量更多的时候才会刷新数据
        if (_everyLevelStars[_curLevelId] < gotstarnum) {
            // Stars only rise: a stored 2 stays 2 after a 1-star clear and becomes 3 after a
            // 3-star clear.
            _everyLevelStars[_curLevelId] = gotstarnum;
        }

        //加载完数据之后保存到本地目录文件中
        self.CurDataSave();
    }

    /***********        *************       **************        ***********           ***************/
    /* 获得玩家当前的游戏引导方法 */
    public int GetGuideId() {
        return _guideId;
    }

    //设置目标页面
    public void SetTargetPage(int targetid) {
        _toBagOrROlePage = targetid;
    }

    //索取是否vip
    public bool GetIsVip() {

        // Any nonzero _isBuyVIP counts as VIP, not only 1.
        bool temReslut = false;
        //如果购买了vip，
        if (_isBuyVIP == 0)
        {
            temReslut = false;
        }
        else
        {
            temReslut = true;
        }

        return temReslut;
    }



    //索取玩家的钻石的数量
    public int GetCanGetDiamondNum() {
        // Returns the diamonds won so far, the sum that DataCallBack keeps.
        return _currentGotDiamondNum;
    }

    //索取当天已经得到的钻石数量
    public int GetAllCanGetDiamondNum() {
        return _everydayCanGetDiamondNum;
    }

    //获得技能1的解锁情况
    public bool GetSkillIsUnLock() {
        bool temskillState = false;

        // Reads the skill flag of the equipped role, so with role 0 equipped it checks index 0.
        if (_isSkillOpen[GetEquipedRoldId()] == 1) {
           
                temskillState = true;
                   
        }
        else {
            temskillState = false;
        }

        return temskillState;
    }

    //获得当前的角色等级
    public int GetCurrentGradeOfRole() {
        return _gradeOfRole;
    }

    //获得角色的进度经验
    public int GetExpOfSchdule() {
        return _currentSchduleExpOfRole;
    }

    //获得角色到达下一个等级需要的经验
    public int GetNeedExpOfNextGrade(int tempgradeofrole) {
        // Grade 1 needs 500 + 2 * 20 = 540 exp, and grade 10 needs 720.
        return (500 + (tempgradeofrole + 1) * 20);
    }

    //索取金币
    public int GetGoldNum() {
        return _goldNum;
    }

    //索取当前穿套角色的序列
    public int GetEquipedRoldId() {
        // Scans every role and keeps the last one flagged 1. It returns 0 if none is flagged and 1
        // if both are.
        int temid = 0;
        for (int i = 0; i < _roleEquiped.Length; i++) {
            if (_roleEquiped[i] == 1) {
                temid = i;
            }
        }
        return temid;
    }

    //得到角色的血量
    public int GetRoleBlood() {
        // Returns the equipped role's table blood plus 50 plus 20 per role grade, so at grade 5
        // the bonus is 150.
        return (RoleDataManager.self.roledata[GetEquipedRoldId()].roleBlood + 50 + _gradeOfRole * 20);
    }

    //获得当前挑战的关卡值
    public int GetCurLevelId() {
        return _curLevelId;
    }

    //获得当前的难度
    public int GetLevelDifficultyValue() {
        return _levelDifficultyValue;
    }

    //获得关卡的经验
    public int GetLevelExp() {

        // Difficulty 0 uses the simple column. Difficulties 1 and 2 both take the else branch and
        // the nightmare column; GetLevelGold follows the same rule.
        int tempgetexp = 0;
        //如过是简单模式
        if (_levelDifficultyValue == 0) {
                 tempgetexp = LevelDataManager.self.leveldata[_curLevelId].simplelevelExp;
        }

        //如果是噩梦模式
        else {
            tempgetexp = LevelDataManager.self.leveldata[_curLevelId].nightmarelevelExp;
        }

        return tempgetexp;
    }

    //获得关卡的金币
    public int GetLevelGold() {
        int tempgetgold=0;
        //如过是简单模式
        if (_levelDifficultyValue == 0) {
            tempgetgold = LevelDataManager.self.leveldata[_curLevelId].simplelevelGold;
        }

        //如果是噩梦模式
        else {
            tempgetgold = LevelDataManager.self.leveldata[_curLevelId].nightmarelevelGold;
        }

        return tempgetgold;
    }

    //设置关卡的奖励
    public List<int> GetLevelRewards(int starnum) {
        // Builds up to starnum reward pairs from the first three (id, code) pairs in
        // _levelRewards, ordered by the last digit of each code. Code % 10 is the order slot, and
        // code / 10 is the value added after the id. For example, {7, 31, 9, 20, 4, 52} with
        // starnum 2 gives {9, 2, 7, 3}: code 20 fills slot 0, code 31 fills slot 1, and 52 is
        // skipped once temnum reaches 2. _levelRewards needs at least six entries.
        int temnum=0;
        //清除表中的数据
        temlevelrewards.Clear();

            // Makes at most three passes, each adding one pair. If no code matches the current
            // slot, that pass adds nothing, and the later slots can never be reached.
            for (int j = 0; j < 3; j++) {

                for (int i = 0; i < 3; i++) {

                    //如果是第一个数
                    if (_levelRewards[i * 2 + 1] % 10 == temnum && temnum < starnum) {

                        //那么赋值当前id
                        temlevelrewards.Add(_levelRewards[i * 2]);
                        //赋值当前等级的id
                        temlevelrewards.Add(_levelRewards[i * 2 + 1] / 10);
                        // Advancing temnum makes the next pass look for the next last digit.
                        temnum++;
                        //跳过剩下的循环
                        break;
                    }
                }
            }

        return temlevelrewards;
    }

    //枪械数据处理
    //获得玩家拥有的枪械
    public List<GunDataS> GetGunData() {
        // Builds a GunDataS for each filled slot of _weaponGrovee2 in slot order, combining
        // GunDataManager table values with this player's grade, rank and skill bonuses. Empty
        // slots are skipped, so the list holds 0 to 3 entries, and with slot 1 empty the second
        // entry comes from slot 2.
        List<GunDataS> temlist = new List<GunDataS>();

        temlist.Clear();
        //通过获得受益变量，查找数据，得到数据
        for (int i = 0; i < _weaponGrovee2.Length; i++) {
            if (_weaponGrovee2[i].gunId != -1) {
                GunDataS temgundata = new GunDataS();
                //数值重新写入
                temgundata.m_gunID = _weaponGrovee2[i].gunId;
                temgundata.m_gunType = (GunType)GunDataManager.self.gundata[_weaponGrovee2[i].gunId].gunType;
                temgundata.m_shootType = (ShootTypeS)GunDataManager.self.gundata[_weaponGrovee2[i].gunId].gunFireMode;

                // Damage is the gun's damage grown by 10% per gun grade and 5% per rank, floored,
                // plus the role's damage grown by 10% per role grade, floored. Gun damage 100 at
                // grade 5 and rank 1 gives 150 * 1.05 = 157, and role damage 20 at grade 2 gives
                // 24, for a sum of 181. Types 1 and 2 divide the sum by 4 in integer math, giving
                // 45.
                if (GunDataManager.self.gundata[_weaponGrovee2[i].gunId].gunType == 1) {
                    temgundata.m_damage = ((int)((GunDataManager.self.gundata[_weaponGrovee2[i].gunId].gunDamage 
                                                + GunDataManager.self.gundata[_weaponGrovee2[i].gunId].gunDamage * 0.1 * _gunCurrentGrade[_weaponGrovee2[i].gunId])
                                                 * (1 + _isArriveRank[_weaponGrovee2[i].gunId] * 0.05f))                                             
                                                + (int)(RoleDataManager.self.roledata[_idOfShowRoleInfo].roleDamage 
                                                + (RoleDataManager.self.roledata[_idOfShowRoleInfo].roleDamage * _roleCurrentGrade[_idOfShowRoleInfo] * 0.1f)))/4;
                }
                //手雷伤害
                else if (GunDataManager.self.gundata[_weaponGrovee2[i].gunId].gunType == 2) {
                    temgundata.m_damage = ((int)((GunDataManager.self.gundata[_weaponGrovee2[i].gunId].gunDamage 
                                                + GunDataManager.self.gundata[_weaponGrovee2[i].gunId].gunDamage * 0.1 * _gunCurrentGrade[_weaponGrovee2[i].gunId])
                                                 * (1 + _isArriveRank[_weaponGrovee2[i].gunId] * 0.05f))
                                                + (int)(RoleDataManager.self.roledata[_idOfShowRoleInfo].roleDamage 
                                                + (RoleDataManager.self.roledata[_idOfShowRoleInfo].roleDamage * _roleCurrentGrade[_idOfShowRoleInfo] * 0.1f)))/4;
                }
                else {
                    // All other gun types keep the full sum, 181 in the example above.
                    temgundata.m_damage = (int)((GunDataManager.self.gundata[_weaponGrovee2[i].gunId].gunDamage
                                                + GunDataManager.self.gundata[_weaponGrovee2[i].gunId].gunDamage * 0.1 * _gunCurrentGrade[_weaponGrovee2[i].gunId])
                                                * (1 + _isArriveRank[_weaponGrovee2[i].gunId] * 0.05f))

                                                + (int)(RoleDataManager.self.roledata[_idOfShowRoleInfo].roleDamage
                                                + (RoleDataManager.self.roledata[_idOfShowRoleInfo].roleDamage * _roleCurrentGrade[_idOfShowRoleInfo] * 0.1f));
                }

                // Crit rate and reload time add the per-gun bonuses to the table values. Magazine
                // size, fire interval, accuracy, recoil and priority are copied from the table
                // unchanged.
                temgundata.m_criticalHitRate = GunDataManager.self.gundata[_weaponGrovee2[i].gunId].gunCRI + _subCRI[_weaponGrovee2[i].gunId];
                temgundata.m_magazineSize = GunDataManager.self.gundata[_weaponGrovee2[i].gunId].gunBullets;
                temgundata.m_timeBetweenTwoBullets = GunDataManager.self.gundata[_weaponGrovee2[i].gunId].gunSpeed;
                temgundata.m_changeMagazineTime = GunDataManager.self.gundata[_weaponGrovee2[i].gunId].gunReloadTime + _subReloadTime[_weaponGrovee2[i].gunId];
                temgundata.m_accurate = GunDataManager.self.gundata[_weaponGrovee2[i].gunId].gunPrecise;
                temgundata.m_recoil = GunDataManager.self.gundata[_weaponGrovee2[i].gunId].gunRecoil;
                //添加的优先级
                temgundata.m_priorityLevel = GunDataManager.self.gundata[_weaponGrovee2[i].gunId].gunPriority;
                //添加暴击倍数
                temgundata.m_criTimes = _CRIDamageTimes[_weaponGrovee2[i].gunId];
                //将临时创建的类型对象添加到列表中去
                temlist.Add(temgundata);
            }
        }
        return temlist;
    }

    //获得某一个枪类的GunData
    public GunDataS GetOneGunData(int gunId) {
        // Performs the same calculation as GetGunData for any gun id, owned or not, taking the
        // role from _idOfShowRoleInfo. gunId must index both the gun table and the 16-entry
        // arrays.
        GunDataS temgundata = new GunDataS();
        temgundata.m_gunID = gunId;
        temgundata.m_gunType = (GunType)GunDataManager.self.gundata[gunId].gunType;
        temgundata.m_shootType = (ShootTypeS)GunDataManager.self.gundata[gunId].gunFireMode;

        if (GunDataManager.self.gundata[gunId].gunType == 1)
        {
            temgundata.m_damage = ((int)((GunDataManager.self.gundata[gunId].gunDamage
                                        + GunDataManager.self.gundata[gunId].gunDamage * 0.1 * _gunCurrentGrade[gunId]) 
                                        * (1 + _isArriveRank[gunId] * 0.05f))
                                        + (int)(RoleDataManager.self.roledata[_idOfShowRoleInfo].roleDamage 
                                        + (RoleDataManager.self.roledata[_idOfShowRoleInfo].roleDamage * _roleCurrentGrade[_idOfShowRoleInfo] * 0.1f)))/4;
        }
        //手雷伤害
        else if (GunDataManager.self.gundata[gunId].gunType == 2)
        {
            temgundata.m_damage = ((int)((GunDataManager.self.gundata[gunId].gunDamage
                                        + GunDataManager.self.gundata[gunId].gunDamage * 0.1 * _gunCurrentGrade[gunId]) 
                                        * (1 + _isArriveRank[gunId] * 0.05f))
                                        + (int)(RoleDataManager.self.roledata[_idOfShowRoleInfo].roleDamage 
                                        + (RoleDataManager.self.roledata[_idOfShowRoleInfo].roleDamage * _roleCurrentGrade[_idOfShowRoleInfo] * 0.1f)))/4;
        }
        else
        {
            temgundata.m_damage = (int)((GunDataManager.self.gundata[gunId].gunDamage
                                        + GunDataManager.self.gundata[gunId].gunDamage * 0.1 * _gunCurrentGrade[gunId]) 
                                        * (1 + _isArriveRank[gunId] * 0.05f))
                                        + (int)(RoleDataManager.self.roledata[_idOfShowRoleInfo].roleDamage 
                                        + (RoleDataManager.self.roledata[_idOfShowRoleInfo].roleDamage * _roleCurrentGrade[_idOfShowRoleInfo] * 0.1f));
        }

        temgundata.m_criticalHitRate = GunDataManager.self.gundata[gunId].gunCRI + _subCRI[gunId];
        temgundata.m_magazineSize = GunDataManager.self.gundata[gunId].gunBullets;
        temgundata.m_timeBetweenTwoBullets = GunDataManager.self.gundata[gunId].gunSpeed;
        temgundata.m_changeMagazineTime = GunDataManager.self.gundata[gunId].gunReloadTime + _subReloadTime[gunId];
        temgundata.m_accurate = GunDataManager.self.gundata[gunId].gunPrecise;
        temgundata.m_recoil = GunDataManager.self.gundata[gunId].gunRecoil;
        //添加的优先级
        temgundata.m_priorityLevel = GunDataManager.self.gundata[gunId].gunPriority;
        //添加暴击倍数
        temgundata.m_criTimes = _CRIDamageTimes[gunId];

        return temgundata;
    }

    //获得访问某个雇佣兵的状态
    public bool GetIsVisitSolider(int type) {
        bool visitstate;
        // Only 0 counts as not visited; any other value counts as visited.
        if (_soldierId[type] == 0) {
            visitstate = false;
        }
        else {
            visitstate = true;
        }

        return visitstate;
    }

    //设置访问某个兵种
    public void SetVisitSolider(int type) {
        // Saves at once so the visit survives a restart.
        _soldierId[type] = 1;
        CurDataSave();
    }

    //索取枪械的购买状态
    public bool GetGunIsBuy(int gunId) {
        bool tembuystate=false;
        // Only 0 counts as unbought; any other value counts as bought.
        if (_gunIsBuy[gunId] == 0) {
            tembuystate = false;
        }
        else {
            tembuystate = true;
        }

        return tembuystate;
    }

    /* 获得成就状态，进行返回，返回这次为获得的状态，获得之后 */
    //空中击落对方手雷的成就
    public int GetHitGrenadesNumAchievement(int hitgrenadesnum) {

        // Adds this battle's count to the stored total and checks that sum without storing it. The
        // checker stores the sum only when it grants an achievement.
        int getachievement = 0;
        //数据的计算放放到该方法进行处理
        getachievement = _hitGrenadesNum + hitgrenadesnum;

        return HitGrenadesNumAchievement(getachievement);
    }

    //判断空中击落手雷的成就，返回本次达成的成就序号，没有达成返回-1
    private int HitGrenadesNumAchievement(int hitgrenadesnum) {
        // Grants every unclaimed achievement whose threshold the total meets and returns the id of
        // the last one granted, or -1. A total of 11 with ids 6 and 8 unclaimed grants both and
        // returns 8. The total is stored only when something is granted, and the file is saved
        // either way.
        int temachievementid = -1;
        int[] temids = new int[] { 6, 8, 22, 32, 39 };
        int[] temneednums = new int[] { 3, 10, 30, 60, 100 };

        for (int i = 0; i < temids.Length; i++) {
            if (self._achievementState[temids[i]] == 0 && hitgrenadesnum >= temneednums[i]) {
                self._achievementState[temids[i]] = 1;
                _hitGrenadesNum = hitgrenadesnum;
                temachievementid = temids[i];
            }
        }

        self.CurDataSave();
        return temachievementid;
    }

    //击杀爆头的成就
    public int GetKillCRIAchievement(int killcrinum) {
        // Follows the same pattern as the grenade check: the stored total plus the new count,
        // tested against thresholds from 10 to 1000.
        int getachievement = 0;
        //数据的计算放放到该方法进行处理
        getachievement = _killCRINum + killcrinum;
        return KillCRIAchievement(getachievement);
    }

    //判断爆头击杀的成就，返回本次达成的成就序号，没有达成返回-1
    private int KillCRIAchievement(int killcrinum) {
        // Thresholds pair with ids by position, so 50 headshots grants id 19 and also id 5 if it
        // is still unclaimed.
        int temachievementid = -1;
        int[] temids = new int[] { 5, 19, 30, 38, 49 };
        int[] temneednums = new int[] { 10, 50, 100, 500, 1000 };

        for (int i = 0; i < temids.Length; i++) {
            if (self._achievementState[temids[i]] == 0 && killcrinum >= temneednums[i]) {
                self._achievementState[temids[i]] = 1;
                _killCRINum = killcrinum;
                temachievementid = temids[i];
            }
        }

        self.CurDataSave();
        return temachievementid;
    }

    //犄角敌人数量的成就
    public int GetKillEnemyNumAchievement(int killenemynum) {
        // Sums the stored kill total with this battle's kills before checking.
        int getachievement = 0;
        //数据的计算放放到该方法进行处理
        getachievement = _killEnemyNum + killenemynum;

        return KillEnemyNumAchievement(getachievement);
    }

    //判断击杀敌人数量的成就，返回本次达成的成就序号，没有达成返回-1
    private int KillEnemyNumAchievement(int killenemynum) {
        int temachievementid = -1;
        // Eight tiers: a total of 1200 meets 300, 500 and 1000, granting ids 12, 18 and 24 if they
        // are unclaimed and returning 24.
        int[] temids = new int[] { 12, 18, 24, 31, 36, 42, 46, 52 };
        int[] temneednums = new int[] { 300, 500, 1000, 3000, 5000, 10000, 100000, 500000 };

        for (int i = 0; i < temids.Length; i++) {
            if (self._achievementState[temids[i]] == 0 && killenemynum >= temneednums[i]) {
                self._achievementState[temids[i]] = 1;
                _killEnemyNum = killenemynum;
                temachievementid = temids[i];
            }
        }

        self.CurDataSave();
        return temachievementid;
    }

    //双杀记录数量成就
    public int GetHighestDoubleKillAchievement(int highestdoublekillnum) {
        // Unlike the other checks, this one uses the argument directly as the record and does not
        // add it to a stored total.
        int getachievement = 0;
        //数据的计算放放到该方法进行处理
        getachievement = highestdoublekillnum;

        return HighestDoubleKillAchievement(getachievement);
    }

    //判断双杀记录的成就，返回本次达成的成就序号，没有达成返回-1
    private int HighestDoubleKillAchievement(int highestdoublekillnum) {
        int temachievementid = -1;
        // A record of 12 meets the thresholds 5 and 10, so it returns 11 if ids 0 and 11 were both
        // unclaimed.
        int[] temids = new int[] { 0, 11, 28, 37, 47 };
        int[] temneednums = new int[] { 5, 10, 20, 35, 50 };

        for (int i = 0; i < temids.Length; i++) {
            if (self._achievementState[temids[i]] == 0 && highestdoublekillnum >= temneednums[i]) {
                self._achievementState[temids[i]] = 1;
                _doubleKillHighest = highestdoublekillnum;
                temachievementid = temids[i];
            }
        }

        self.CurDataSave();
        return temachievementid;
    }

    //获得血包数量的成就
    public int GetHeartAchievement(int heartnum) {
        // Sums the stored heart total with this battle's hearts before checking.
        int getachievement = 0;
        //数据的计算放放到该方法进行处理
        getachievement = _gotHeartNum + heartnum;

        return HeartAchievement(getachievement);

    }

    //判断捡到血包数量的成就，返回本次达成的成就序号，没有达成返回-1
    private int HeartAchievement(int heartnum) {
        int temachievementid = -1;
        // Five tiers at every 5 hearts, from 5 to 25.
        int[] temids = new int[] { 15, 26, 34, 45, 50 };
        int[] temneednums = new int[] { 5, 10, 15, 20, 25 };

        for (int i = 0; i < temids.Length; i++) {
            if (self._achievementState[temids[i]] == 0 && heartnum >= temneednums[i]) {
                self._achievementState[temids[i]] = 1;
                _gotHeartNum = heartnum;
                temachievementid = temids[i];
            }
        }

        self.CurDataSave();
        return temachievementid;
    }


    //获得玩家点击跳转到哪个页面，默认0，背包界面 1：角色界面 2错误界面
    public void SetLoadingId(int loadingid) {
        _loadingId = loadingid;
    }

    //设置购买枪械的序列
    public void SetGunBuyId(int gunid, int weaponpos) {
        // Records which gun and position to equip, marks the gun bought, and saves. Neither weapon
        // slot array is changed here.
        _willEquipmentGunId = gunid;
        _willEquipmentPos = weaponpos;

        _gunIsBuy[gunid] = 1;

        CurDataSave();
    }

    //设置金币增加
    public void SetGoldAdds(int addnum) {
        // Caps gold at 999999 after adding, so adding 500 to 999800 stores 999999.
        _goldNum += addnum;

        if (_goldNum > 999999) {
            _goldNum = 999999;
        }

        CurDataSave();



    }

    //设置钻石增加
    public void SetDiamondAdds(int addnum) {
        // Caps diamonds at 999999 after adding, in the same way as gold.
        _diamondNum += addnum;

        if (_diamondNum > 999999) {
            _diamondNum = 999999;
        }

        CurDataSave();
    }

    //设置男角色的技能
    public void SetManSkill1Num(int num) {
        // Each skill setter replaces the count rather than adding to it, then saves at once.
        _manSkill1NUm = num;
        CurDataSave();
    }

    public void SetManSkill2Num(int num) {
        _manSkill2Num = num;
        CurDataSave();
    }

    //设置女角色的技能
    public void SetWomanSkill1Num(int num) {
        _womanSkill1Num = num;
        CurDataSave();
    }
    public void SetWomanSkill2Num(int num) {
        _womanSkill2Num = num;
        CurDataSave();
    }


    //获取man技能数量
    public int GetManSkill1Num() {
        return _manSkill1NUm;
    }
    //游戏战斗中获得man的技能数
    public int GetManSkill2Num() {
        return _manSkill2Num;
    }
    //游戏战斗中获得woman的技能数
    public int GetWomanSkill1Num() {
        return _womanSkill1Num;
    }
    //游戏战斗中获得woman的技能数
    public int GetWomanSkill2Num() {
        return _womanSkill2Num;
    }



    //设置购买vip的状态
    public void SetVipIsBuy() {
        //当玩家购买了vip礼包之后，设置状态
        _vipIsBuy = 1;
        //购买了vip
        _isBuyVIP = 1;

        //全局记录
        CurDataSave();
    }

    //设置解锁男角色的技能1
    public void SetManSkill2Unlock() {
        // Opens the flag at index 0, which GetSkillIsUnLock reads while role 0 is equipped.
        _isSkillOpen[0] = 1;
        CurDataSave();
    }

    //购买金币的功能
    public void BuyGoldOfFight() {
        // Adds a fixed 4000 gold and saves. Unlike SetGoldAdds, this path applies no 999999 cap.
        self._goldNum = self._goldNum + 4000;
        CurDataSave();
    }

#region LOG
    //Sdk支付所需要的价格
    //新手基金 1， 周卡 2， 月卡 3， 入门礼包 4， 白银礼包 5， 枪械礼包 6， 土豪金 7， 黄金 8， 死神 9， 普通vip 10，

    public void ChargeControl(int sdkid, ChargeLog chargeLog)
    {
        // Reloads from disk first, so in-memory changes not yet saved are replaced by the file's
        // values before the log is filled.
        CurDataGet();

        //关卡数
        var i = 0;
        // Counts the entries equal to 1, so with levels 0 to 4 passed the furthest-level figure is
        // 5.
        for (var j = 0 ; j < _levelIsPass.Length ; j++) {
            if (_levelIsPass[j]==1){
                i++;
            }
        }
        // sdkid is 1-based: sdkid 1 reads _sdkPrice[0], and sdkid 20 reads the last of the 20
        // prices.
        chargeLog.chargeCnt = _sdkPrice[sdkid-1];
        chargeLog.sdkId = sdkid;
        chargeLog.capterLevel = 9999;
        chargeLog.capterMaxLevel = i;
        chargeLog.consumeItem = "0";
        //当前购买礼包的id传入方法
        Logment.self.setCharge(chargeLog);

    }

    /// <summary>
    /// Works the same as ChargeControl, except that capterLevel carries the current level id
    /// instead of a fixed value.
    /// </summary>
    public void ChargeControl2(int sdkid, ChargeLog chargeLog)
    {
        CurDataGet();

        //关卡数
        var i = 0;
        for (var j = 0 ; j < _levelIsPass.Length ; j++) {
            if (_levelIsPass[j]==1){
                i++;
            }
        }
        chargeLog.chargeCnt = _sdkPrice[sdkid-1];
        chargeLog.sdkId = sdkid;
        chargeLog.capterLevel = GetCurLevelId();
        chargeLog.capterMaxLevel = i;
        chargeLog.consumeItem = "0";
        //当前购买礼包的id传入方法
        Logment.self.setCharge(chargeLog);

    }


    /// <summary>
    /// Reloads from disk, then fills a diamond-spend log with item id 0 and the passed-level count.
    /// </summary>
    public void DiamondConsumeLogControl(ConsumeLog consumeLog){

        CurDataGet();

        //关卡数
        var i = 0;
        for (var j = 0 ; j < _levelIsPass.Length ; j++) {
            if (_levelIsPass[j]==1){
                i++;
            }
        }
        consumeLog.itemID = 0;
        consumeLog.capterLevel = 9999;
        consumeLog.capterMaxLevel = i;
        consumeLog.ConsumeCardNum = 0;
        consumeLog.consumeItem = "0";

        Logment.self.setConsumeLog(consumeLog);

    }

    /// <summary>
    /// Works the same as the diamond log, with item id 1.
    /// </summary>
    public void GoldConsumeLogControl(ConsumeLog consumeLog){

        CurDataGet();

        //关卡数
        var i = 0;
        for (var j = 0 ; j < _levelIsPass.Length ; j++) {
            if (_levelIsPass[j]==1){
                i++;
            }
        }
        consumeLog.itemID = 1;
        consumeLog.capterLevel = 9999;
        consumeLog.capterMaxLevel = i;
        consumeLog.ConsumeCardNum = 0;
        consumeLog.consumeItem = "0";

        Logment.self.setConsumeLog(consumeLog);

    }


#endregion
}
