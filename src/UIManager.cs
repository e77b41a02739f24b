/*
 * Drives the menu scene. On start it loads saved player, gun, role, achievement and level data
 * through singleton managers. It then rebuilds the UI according to how the last battle ended,
 * applying card rewards, unlocking levels and chapters and choosing which gift panel to open.
 * Close actions for opened pages are registered through AddPageFun, and Escape calls
 * DeletePageFun. Each frame Update resizes the role lights, fires the heart effects on timers,
 * advances the laser timer and moves the rocket. Most state lives in PlayerState.self and is
 * written back with CurDataSave after each change.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public partial class UIManager : MonoBehaviour
{	
	/// <summary>
	/// Assigned in Awake, so other scripts can reach this instance only after this object's Awake
	/// has run.
	/// </summary>
	public static UIManager self;
	
	/// <summary>
	/// Start appends the gun show page here once all data is loaded.
	/// </summary>
	public List<GameObject> _interfaceId = new List<GameObject>();
	
	public GameObject _canvasObj;
	
	public GameObject _gunShowPageObj;
	
	public GameObject _part1Obj;
	
	public GameObject[] _roleHeadImages;
	
	public GameObject _part3Obj;
	
	public GameObject _downCanvasObj;

	public GameObject _headPortraitbtnObj;

	public GameObject _fightOptionbtnsObj;
	
	public GameObject _taskObj;
	
	public GameObject _shopPageObj;
	
	public GameObject _BagPag;
	
	public GameObject[] _interfaceObjs;

	public GameObject[] _bagViewThings;
	
	public GameObject _bagGunGrid;
	
	public GameObject[] _bagGunTypeBtnsObjs;
	
	public GameObject _bagCanvasImage;
	
	private bool _canClickLeftOrRightBtn = true;
	
	public GameObject[] _homePageButtonObjs;
	
	public GameObject[] _homePageButtonsObjs;
	
	public GameObject _homepage;
	
	public GameObject _gunDetailPageObj;
	
	public GameObject _unAchievementPanel;
	
	public GameObject _achievementPanel;

	public GameObject _loadingPage;
	
	//金币钻石增加面板
	public GameObject _diamondTransferPage;

	public GameObject _goldTransferPage;

	public Text _goldText;
	
	public Text _diamondText;
	
	public GameObject _diamondPage;

	public GameObject _fightChooseLevelObj;
	
	public GameObject[] _chooseLevelChapterObjs;
	
	public GameObject[] _chooseLevelObjs;
	
	public GameObject _chooseLeftArrowObj;
	
	public GameObject _chooseRightArrowObj;
	
	public int _chooseLevelChapterId;
	
	public Text[] _levelsName;

	private bool _canShowLevelDifficultyValueBtn;

	public GameObject[] _levelDifficultyBtns;
	
	public Text _showChapterIdText;
	
	public GameObject[] _levelTypes;
	
	public GameObject[] _chapeterLocakImages;
	
	public GameObject[] _fireEffectObjs;
	
	public Image[] _starImages;
	
	public GameObject[] _haveBuiedGunObjs;
	
	public GameObject[] _bagInterfaceGunObjs;
	
	public GameObject _upgradeInterfaceGunInfomationObj;
	
	private int _oldGunId;

	public GameObject _expSchdule;
		
	private int[] _temCardNum = new int[3];
	
	private int temexpnum = 0;
	
	private bool _isReachUpperLimit = false;
	
	private int _limitGrade = 1;
	
	public GameObject _UpgradePageObj;
	
	public GameObject _gunInfomationUpgradePageObj;
	
	private int[] temcurrentExpOfSchdule = new int[16];
	
	private int[] temgunCurrentGrade = new int[16];
	
	private int[] temcurrentExpNeedOfGunUpgrade = new int[16];
		
	private int _gotExp;
		
	private int _usedGold;
	
	private int[] temexpcardnum = new int[3];
		
	public GameObject[] _setBtns;
	
	private bool _canShow;
	
	public GameObject _equipedGunImage;
	
	private int _theIdOfEquipedGun;
	
	public Image[] _gunImages;
	
	public GameObject[] _mainInterfaceEquipedGunInfomation;

	private int[] temgunPropertyOfDamage = new int[16];

	private int[] _diamondOfGunAdvance = new int[] {30000, 50000, 100000, 180000, 300000, 500000, 500000};
	
	public GameObject _gunDetailInfomation;
	
	public GameObject[] _gunDetailTypeBtns;
	
	private int _weaponTypeId;
	
	public Image[] _gunDetailTypeBtnMarkImage;
	
	public GameObject _rolePage;

	private int[] temCurrentTrainOfSchdule = new int[2];
	
	private int[] temCurrentTrainNeedOfRoleGrade = new int[2];
	
	private int[] temRoleCurrentGrade = new int[2];
	
	private int[] temRolePropertyOfDamage = new int[2];

	private int origindamage = 0;

	private int temTrainExpNum;

	private int temTrainNumber;

	/// <summary>
	/// Start fills both slots from _manPlayer[0] and _manPlayer[1] and sets the "pistolaim" trigger
	/// on each.
	/// </summary>
	private Animator[] ani = new Animator[2];

	public GameObject _haveBuiedGunGrid;
	
	public Image[] _weaponGrovee2Images;

	public GameObject[] _gunModels;
	
	public GameObject[] _manPlayer;
	
	public GameObject _manPlayerFather;
	
	private int _gunTypeIdOfClickPlayer = 1;

	public GameObject _prepareStartGamePage2;
	
	public GameObject _prepareStartGamePage1;
	
	public Text[] _gunsName;
	
	public GameObject _lockPage;
	
	public GameObject _lockWeaponGroveePage;
//==============================编码新增游戏界面======================================
	//礼包界面
	public GameObject _gunGiftPage;
	
	public GameObject _roleGiftPage;

	public GameObject _oneElementGiftPage;

	/// <summary>
	/// Start clears this list and registers ExitGameFun first, so it sits at index 0 below any
	/// close action that Start adds later for a gift panel.
	/// </summary>
	public List<System.Action> _forwardPages = new List<System.Action>();


	public GameObject[] _homePageLogoObjs;
	
	public GameObject _homePageBulletObj;

	public GameObject _homePagePlayBtnObjs;

	public GameObject _homePageBloodObj;

	public GameObject _homePageLeftObj;
	
	public GameObject _homePageRightObj;

	public GameObject _homePageWhiteManImage;

	public GameObject _homePageWhiteWomanImage;

	public GameObject _homePageGoldManImage;

	public GameObject _homePageGoldWomanImage;

	public GameObject _homePageAllImage;

	public GameObject _homePageElectronicEffect;
	
	public GameObject[] _effectOfSuccess;

	//作用：可以切换游戏中角色
	public bool _canExchangePlayer = false;
	
	/// <summary>
	/// -1 means no achievement is pending, and Start resets it to that value.
	/// </summary>
	public int _justAchievedId = -1;
	
	public GameObject _achievedPage;
	
	public Text _designationText;
	
	public GameObject[] _gotThingsPageObjs;
	
	private int _giftThingsId;

	public GameObject[] _guideCanvasImages;

	public GameObject[] _guideFingers;

    public GameObject[] _rotatePlayerBtnObjs;
	
	public Image[] _loadingBackImages;

	private int _isTheSameAction = 0;

	public GameObject[] _controlAudioBtns;

	public GameObject[] _holdGunId;

	public GameObject[] _holdGunId2;

	public GameObject[] _trialGunPage;

	public GameObject[] _manRender;

	public GameObject[] _womanRender;

	public GameObject[] _roleLights;

	public GameObject[] _roleEquipedIds;
	
	private bool _isShowRoleLight = false;

	/// <summary>
	/// Index 0 or 1 of the role light that grows in Update, while the light at 1 minus this index
	/// shrinks.
	/// </summary>
	private int _exchangeRoleLightId;

	private List<int> _gunIdOfRoleCanHold = new List<int>();

	/// <summary>
	/// Start opens these four gift panels in rotation, picking one with _showGiftTimes % 4.
	/// </summary>
	public GameObject[] _fourGifts = new GameObject[4];

	public GameObject[] _newMarks;
	
	public GameObject[] _newGunCanBuyMark;
	
	private bool _canActiveOtherBtn = true;

	public GameObject _heartPosition;

	public GameObject _heartPosition2;
	
	public GameObject _heartObj;
	
	/// <summary>
	/// Together with the two timers below, these drive the first heart effect: it fires once after
	/// 1 second, then repeats every 14.06 seconds at _heartPosition.
	/// </summary>
	private bool _canShowHeart = false;
	
	private bool _canAutoShowHeart = false;
	
	private float _showHeartTimer = 0;
	
	private float _showAutoHeartTimer = 0;

	private bool _isShowRole = false;

	public GameObject[] _homePagePartModel;
	
	public GameObject[] _roleGiftGunModels;
	
	private bool _isEnterRoleGiftPage = false;
	
	/// <summary>
	/// The second heart effect works the same way at _heartPosition2: first after 9.15135 seconds,
	/// then every 12.19135 seconds.
	/// </summary>
	private bool _canShowHeart2 = false;
	
	private bool _canAutoShowHeart2 = false;
	
	private float _showHeartTimer2 = 0;
	
	private float _showAutoHeartTimer2 = 0;
//极光武器		----镭炮技能
	public GameObject[] _jiguangEffectPosition;
	
	public GameObject[] _fatherOfJiguangEffect;
	
	/// <summary>
	/// Grows only while _canPlayJiguangEffect is true, and DelayPlayJiguangEffect stops once this
	/// reaches 1.2 seconds.
	/// </summary>
	public float _jiguangEffectTimer = 0;

	private bool _canPlayJiguangEffect = false;
	
	public GameObject _jiguangEffectObj;
	
	public GameObject _huoJianDanObj;

	private bool _canLunchHuoJianDan = false;

	/// <summary>
	/// The rocket's local position and rotation, captured in Start before any launch.
	/// </summary>
	private Vector3 _oldHuoJianDanPosition;

	private Quaternion _oldHuoJianDanRotation;

	public GameObject _fatherOfHuoJianDan;
	
	public GameObject _TuoWei;

	public GameObject _huoJianTongEffectPosition;
	
	/// <summary>
	/// Escape is handled only while this is true and the guide id is at least 3.
	/// </summary>
	public bool _canEscActivel = false;

	public int _billingId = 0;

	public GameObject _helpPage;
	
	public GameObject _aboutPage;

	public Text _aboutText;
	
	public Text _helpText;
	
//=========================关于兑换码==========================	
	public GameObject _duiHuanPage;
	
	public string _duiHuanCdk = "";
	
	public Text _inputCdk;
	
	public GameObject[] _giftsBtn;
	//=========================================================

	void Awake()
	{
		// Set in Awake rather than Start so that other components can use it from their own Start.
		self = this;
	}
	// Use this for initialization
	void Start () {
		
		// Reads the rocket's transform before anything in the scene moves it.
		_oldHuoJianDanPosition = _huoJianDanObj.transform.localPosition;
		_oldHuoJianDanRotation = _huoJianDanObj.transform.localRotation;
		_gunTypeIdOfClickPlayer = 1;
		_canLunchHuoJianDan = false;
		_canEscActivel = true;
		_isShowRole = false;
		_canShowHeart = false;
		_canAutoShowHeart = false;
		_canShowHeart2 = false;
		_canAutoShowHeart2 = false;
		_canActiveOtherBtn = true;
		
		_canPlayJiguangEffect = false;
		
		_isTheSameAction = 0;
		
		_justAchievedId = -1;
		
		_canShow = true;
		
		_canExchangePlayer = true;

		_canShowLevelDifficultyValueBtn = true;
		
		// One slot per gun, matching the size of the other 16-entry gun arrays.
		temgunPropertyOfDamage = new int[16]; //临时数组，用于计算武器升级时伤害属性增加值
	
		// Saved data must be loaded before the managers initialise, because everything after this
		// reads PlayerState arrays.
		PlayerState.self.CurDataGet();
	
		GunDataManager.self.InitGunData();
		
		RoleDataManager.self.InitRoleData();
		
		RoleDataManager.self.InitAchievementData();
		
		LevelDataManager.self.InitLevelData();
		
		PlayerState.self.InitGameData();
		
		// The gun lists are built only after the data is ready, and the prepare grid is sized by
		// its current child count.
		BagInterfaceShowGunsData();
		
		PrepareInterface2GunGridControl();
		
		SortHaveBuiedGun();
		
		//关闭界面按钮功能函数
		_forwardPages.Clear();
		AddPageFun(ExitGameFun);

		//暂时做法，这里是为了显示用户选择的游戏角色服装
		for(int g = 0; g < PlayerState.self._roleEquiped.Length; g++)
		{
			// The first role whose equipped flag is 1 becomes the shown role, and the choice is
			// saved at once. If no flag is 1, the loaded _idOfShowRoleInfo stays.
			if(PlayerState.self._roleEquiped[g] == 1)
			{
				PlayerState.self._idOfShowRoleInfo = g;
				
				ShowRoleHeadImage();
			
				PlayerState.self.CurDataSave();
				
				break;
			}
		}
		
		
		//设置动画
		ani[0] = _manPlayer[0].GetComponent<Animator>();
		ani[1] = _manPlayer[1].GetComponent<Animator>();
		
		//设置角色界面的箭头显示
		if(PlayerState.self._idOfShowRoleInfo == 0)
		{
			// Two roles: id 0 shows only the right arrow, and any other id shows only the left
			// arrow.
			_rolePage.GetComponent<RoleInfo>()._roleLeftArrowBtn.SetActive(false);
			_rolePage.GetComponent<RoleInfo>()._roleRightArrowBtn.SetActive(true);
		}
		else
		{
			_rolePage.GetComponent<RoleInfo>()._roleLeftArrowBtn.SetActive(true);
			_rolePage.GetComponent<RoleInfo>()._roleRightArrowBtn.SetActive(false);
		}
		
		//设置成就退出之后存储成就数据，以便下次进入还能记得之前的状态
		AchievementController.self.AchievementJudge();
		
		// Achievements are judged first so that the counters, buttons and grid sizes that follow
		// reflect the new states.
		AchievementController.self.AchievementInterfaceShowSchduleNum();
		
		AchievementInterfaceControl();
		
		AchievementController.self.AchievementGridSizeControl();

		_interfaceId.Add(_gunShowPageObj);
		
		// _isVectory is -1 when no battle result is pending, 1 after a win and 0 after a return
		// without a win. The 1 and 0 branches reset it to -1 and save, so each result is handled
		// only once.
		if(PlayerState.self._isVectory == -1)
		{
			//新游戏初次进入游戏（没有下下完一个关卡）
			//该条件判断是因为，有一个按钮强制用户点击进入游戏，而此时的isVectory还是为-1默认值
			if(PlayerState.self._toBagOrROlePage == 2)
			{
				//播放背景音乐
				audio.Play();
				
				PlayerState.self._isToSelectInterface = true;
				HomePagePlayGame();
				PlayerState.self._toBagOrROlePage = -1;
			}
		}
		else if(PlayerState.self._isVectory == 1)
		{
			//播放背景音乐
			audio.Play();
			
			//这一句用于第一次进入游戏是的胜利状态（即闯了第一个关卡但是返回主界面）
			if(PlayerState.self._isFirstTime == false)
			{			
				HomePagePlayGame();
			
				//闯完第一个关卡后弹出礼包界面（游戏引导时屏蔽）
				if(PlayerState.self._guideId == 1 && PlayerState.self._isIniShowWindow != 1 && AldeniaManager.backbananer == true)
				{
					_fourGifts[2].SetActive(true);
					ActionOfEnterRoleGiftInterface();
					AddPageFun(ExitRoleGiftPage);
				}
				// _vectoryTimes is reset to 0 as soon as it reaches 1, so the gift check runs on
				// every qualifying return.
				if(PlayerState.self._guideId >= 3 && PlayerState.self._isIniShowWindow != 1 && AldeniaManager.backbananer == true)
				{
					PlayerState.self._vectoryTimes++;
					if(PlayerState.self._vectoryTimes == 1)
					{
						for(int k = 0; k < _fourGifts.Length; k++)
						{	
							// Starting at _showGiftTimes % 4, bought panels are skipped and the
							// counter advances each time. The first unbought panel is shown and
							// the counter moves past it. Example: counter 5 with panel 1 bought
							// goes to 6, panel 2 opens, and the counter ends at 7. If all four are
							// bought, nothing opens and the counter grows by 4.
							if(PlayerState.self._fourGiftsIsBuy[PlayerState.self._showGiftTimes%4] == 0)
							{
								_fourGifts[PlayerState.self._showGiftTimes%4].SetActive(true);
								
								// Slot 2 is the role gift and also runs its enter action. Slot 0
								// registers ExitVipPage, slot 1 ExitGunGiftInterface and slot 3
								// ExitOneElementPage.
								if(PlayerState.self._showGiftTimes%4 == 2)
								{
									ActionOfEnterRoleGiftInterface();		//有角色进阶礼包	
									
									AddPageFun(ExitRoleGiftPage);
								}
								else if(PlayerState.self._showGiftTimes%4 == 0)
								{
									AddPageFun(ExitVipPage);
								}
								else if(PlayerState.self._showGiftTimes%4 == 1)
								{
									AddPageFun(ExitGunGiftInterface);
								}
								else
								{
									AddPageFun(ExitOneElementPage);
								}
								
								PlayerState.self._showGiftTimes++;
								
								break;
							}
							else
							{				
								PlayerState.self._showGiftTimes += 1;
						
							}
						}
						
						PlayerState.self._vectoryTimes = 0;
					}		
				}
			}
			
			//游戏胜利闯关奖励卡片更新=================================================
			for(int m = 0; m < PlayerState.self.temlevelrewards.Count/2; m++)
			{
				if(PlayerState.self.temlevelrewards[m*2] < 3)
				{
					PlayerState.self._expCardNum[PlayerState.self.temlevelrewards[m*2]] +=  PlayerState.self.temlevelrewards[m*2 + 1];
				}
				else
				{
					PlayerState.self._trainCardNum[PlayerState.self.temlevelrewards[m*2] - 3] += PlayerState.self.temlevelrewards[m*2 + 1];
				}
			}
			//=======================================================================

			//这个条件成立表示，挑战次数已经用完，为变灰状态了
			if(PlayerState.self._everyDifficultyValueOfLevelIsPass[PlayerState.self._curLevelId*2 + PlayerState.self._levelDifficultyValue] == 1 && PlayerState.self._canChallengeNum[PlayerState.self._curLevelId*2 + PlayerState.self._levelDifficultyValue] > 0)
			{
				PlayerState.self._canChallengeNum[PlayerState.self._curLevelId*2 + PlayerState.self._levelDifficultyValue] -= 1;
				
				_prepareStartGamePage1.GetComponent<LevelInfo>()._challengeTimes.text = PlayerState.self._canChallengeNum[PlayerState.self._curLevelId*2 + PlayerState.self._levelDifficultyValue].ToString();
			}
			
			// The card checks run after the rewards above have been added.
			JudgeExpCardNum();
			JudgeTrainCardNum();
			
			
			PlayerState.self._everyDifficultyValueOfLevelIsPass[PlayerState.self._curLevelId*2 + PlayerState.self._levelDifficultyValue] = 1;
		
			//当前关卡胜利后，下个关卡则解锁	
			if(PlayerState.self._levelDifficultyValue == 0 && PlayerState.self._curLevelId < 47)
			{
				PlayerState.self._levelIsPass[PlayerState.self._curLevelId + 1] = 1;
				
				_chooseLevelObjs[PlayerState.self._curLevelId + 1].SetActive(true);
				_levelTypes[PlayerState.self._curLevelId + 1].SetActive(true);
				
				_chooseLevelObjs[PlayerState.self._curLevelId].GetComponent<LevelInfo>()._unPassLevelImage.SetActive(false);
				_chooseLevelObjs[PlayerState.self._curLevelId].GetComponent<LevelInfo>()._passedLevelImage.SetActive(true);
				_levelTypes[PlayerState.self._curLevelId].SetActive(true);
				// Turns off the GameObjectAction on the cleared level's marker.
				_levelTypes[PlayerState.self._curLevelId].GetComponent<GameObjectAction>().enabled = false;
			}
		
			//解锁备战界面时解锁枪械分组2的特定枪械
			if(PlayerState.self._curLevelId == 0 && PlayerState.self._levelDifficultyValue == 0)
			{
				PlayerState.self._isLockWeaponGrovee2[1] = 1;
				
				_prepareStartGamePage1.GetComponent<LevelInfo>()._weapongrovee2LockImages[1].SetActive(false);
			}
			if(PlayerState.self._curLevelId == 1 && PlayerState.self._levelDifficultyValue == 0)
			{
				PlayerState.self._isLockWeaponGrovee2[2] = 1;
				
				_prepareStartGamePage1.GetComponent<LevelInfo>()._weapongrovee2LockImages[2].SetActive(false);
			}
		
		
			//胜利解锁更多关卡
			if(PlayerState.self._curLevelId == PlayerState.self._curChapterId*5 + 4)
			{
				PlayerState.self._curChapterId++;
				
				_chapeterLocakImages[PlayerState.self._curChapterId].SetActive(false);
			}
		
			PlayerState.self._isVectory = -1;
			
			PlayerState.self.CurDataSave();
		}
		else if(PlayerState.self._isVectory == 0)
		{
			//播放背景音乐
			audio.Play();
			
			//退回到角色界面
			if(PlayerState.self._toBagOrROlePage == 0)
			{
				_isShowRole = true;
				HomePagePlayGame();
				ToEveryInterface(8);
				PlayerState.self._toBagOrROlePage = -1;
				_isShowRole = false;
			}
			//退回到battle界面
			else if(PlayerState.self._toBagOrROlePage == 1)
			{
				_isShowRole = true;
				HomePagePlayGame();
				ToEveryInterface(3);
				PlayerState.self._toBagOrROlePage = -1;
				_isShowRole = false;
			}
			else	//返回主界面
			{
				HomePagePlayGame();
				// Same gift rotation as the victory branch, without the first-level role gift.
				if(PlayerState.self._guideId >= 3 && PlayerState.self._isIniShowWindow != 1 && AldeniaManager.backbananer == true)
				{
					PlayerState.self._vectoryTimes++;
					
					if(PlayerState.self._vectoryTimes == 1)
					{
						for(int k = 0; k < _fourGifts.Length; k++)
						{	
							if(PlayerState.self._fourGiftsIsBuy[PlayerState.self._showGiftTimes%4] == 0)
							{
								_fourGifts[PlayerState.self._showGiftTimes%4].SetActive(true);
								
								if(PlayerState.self._showGiftTimes%4 == 2)
								{
									ActionOfEnterRoleGiftInterface();		//有角色进阶礼包	
									
									AddPageFun(ExitRoleGiftPage);
								}
								else if(PlayerState.self._showGiftTimes%4 == 0)
								{
									AddPageFun(ExitVipPage);
								}
								else if(PlayerState.self._showGiftTimes%4 == 1)
								{
									AddPageFun(ExitGunGiftInterface);
								}
								else
								{
									AddPageFun(ExitOneElementPage);
								}
								
								PlayerState.self._showGiftTimes++;
								
								break;
							}
							else
							{				
								PlayerState.self._showGiftTimes += 1;
						
							}
						}
						
						PlayerState.self._vectoryTimes = 0;
					}		
				}
			}
			
			PlayerState.self._isVectory = -1;
			
			PlayerState.self.CurDataSave();
		}
		
		// Level choice opens on the player's current chapter. Chapter 0 hides the left arrow by
		// alpha, and any later chapter hides the right arrow.
		_chooseLevelChapterId = PlayerState.self._curChapterId;
		
		if(_chooseLevelChapterId == 0)
		{
			_chooseRightArrowObj.GetComponent<Image>().color = new Color(1f,1f,1f,1f);
			_chooseLeftArrowObj.GetComponent<Image>().color = new Color(1f,1f,1f,0);
		}
		else
		{
			_chooseRightArrowObj.GetComponent<Image>().color = new Color(1f,1f,1f,0);
			_chooseLeftArrowObj.GetComponent<Image>().color = new Color(1f,1f,1f,1f);
		}
		
		ani[0].SetTrigger("pistolaim");
		ani[1].SetTrigger("pistolaim");
		
		// Starts the light toggle on the role that is currently shown.
		_exchangeRoleLightId = PlayerState.self._idOfShowRoleInfo;
		
		// State 1 is the state that AchievementInterfaceControl shows with a claim button. Any
		// such achievement lights new mark 1.
		for(int a = 0; a < AchievementController.self._achievementObjs.Length; a++)
		{
			if(PlayerState.self._achievementState[a] == 1)
			{
				_newMarks[1].SetActive(true);
				
				break;
			}
			else
			{
				continue;
			}
		}
		
		// New mark 0 appears while any training card is held.
		if(PlayerState.self._trainCardNum[0] + PlayerState.self._trainCardNum[1] + PlayerState.self._trainCardNum[2] > 0)
		{
			_newMarks[0].SetActive(true);
		}
		
		//枪械进阶内容添加
		for(int b = 0; b < _bagInterfaceGunObjs.Length; b++)
		{
			// New mark 2 appears when a bought gun is below both the role grade and its rank cap
			// of rank*15 + 30. Example: a rank 2 gun caps at 60.
			if(PlayerState.self._gunIsBuy[b] == 1 && PlayerState.self._gunCurrentGrade[b] < PlayerState.self._gradeOfRole && PlayerState.self._gunCurrentGrade[b] < PlayerState.self._gunCurrentRank[b]*15 + 30)
			{
				_newMarks[2].SetActive(true);
				
				break;
			}
			else
			{
				continue;
			}
		}
		
		for(int h = 0; h < _homePagePartModel.Length; h++)
		{
			// Gives each home page part model the "Unlit/Transparent Cutout" shader.
			_homePagePartModel[h].GetComponent<Renderer>().material.shader = Shader.Find("Unlit/Transparent Cutout");
			
		}
		
		// The VIP flag is consumed here, reset to 0 and saved after ShowVipThings, so its rewards
		// are shown once.
		if(PlayerState.self._vipIsBuy == 1)
		{
			PlayerState.self._vipIsBuy = 0;
			ShowVipThings();
			PlayerState.self.CurDataSave();
		}
		
		//隐性问题的解决
		PlayerState.self._isOnUIPage = true;
		// Only on Android is the about and help text filled from the payment SDK. Other platforms
		// keep the text they already have.
		if(Application.platform == RuntimePlatform.Android)
		{
			_aboutText.text = PaymentSDK.getInstance.GetAbout();
			_helpText.text = PaymentSDK.getInstance.GetHelp();
		}
	}


	/// <summary>
	/// Spawns a pair of laser effects every 0.1 seconds, each destroyed after 5 seconds. The
	/// counter b cycles 0 to 2 so the loop keeps running until Update has pushed
	/// _jiguangEffectTimer to 1.2, after which the flag and timer are cleared. The timer grows only
	/// while _canPlayJiguangEffect is true.
	/// </summary>
	IEnumerator DelayPlayJiguangEffect()
	{
		int b = 0;
		while(b < 3)
		{
			GameObject go1 = (GameObject)Instantiate(_jiguangEffectObj, _jiguangEffectPosition[0].transform.position, transform.rotation);
			go1.transform.SetParent(_fatherOfJiguangEffect[0].transform);
			GameObject go2 = (GameObject)Instantiate(_jiguangEffectObj, _jiguangEffectPosition[1].transform.position, transform.rotation);
			go2.transform.SetParent(_fatherOfJiguangEffect[1].transform);
			
			Destroy(go1, 5);
			Destroy(go2, 5);
			
			yield return new WaitForSeconds(0.1f);

			b++;

			if(_jiguangEffectTimer < 1.2f)
			{
				if(b >= 3)
				{
					b = 0;
				}
			}
			else
			{
				_canPlayJiguangEffect = false;
				
				_jiguangEffectTimer = 0;
				
				break;
			}
		}
	}
	
	void Update ()
	{
		// Escape is ignored until the guide reaches step 3.
		if(_canEscActivel == true && PlayerState.self._guideId >= 3)
		{
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				DeletePageFun();
			}
		}
		
		
		//主界面角色转换
		ActionOfClikButton();
		
		if(_isShowRoleLight == true)
		{
			_roleLights[0].SetActive(true);
			
			_roleLights[1].SetActive(true);
			
			// Widths change at 1000 units per second while the height stays at 937, about 16.7
			// units a frame at 60 fps. The toggle ends when the shrinking light reaches a width of
			// 0 or less.
			_roleLights[(1 - _exchangeRoleLightId)].GetComponent<RectTransform>().sizeDelta = new Vector2(_roleLights[(1 - _exchangeRoleLightId)].GetComponent<RectTransform>().sizeDelta.x - 1000 * Time.deltaTime, 937);
			
			_roleLights[_exchangeRoleLightId].GetComponent<RectTransform>().sizeDelta = new Vector2(_roleLights[_exchangeRoleLightId].GetComponent<RectTransform>().sizeDelta.x + 1000 * Time.deltaTime, 937);
			
			if(_roleLights[(1 - _exchangeRoleLightId)].GetComponent<RectTransform>().sizeDelta.x <= 0)
			{
				_isShowRoleLight = false;
			}
		}
		
		if(_canShowHeart == true)
		{
			_showHeartTimer += Time.deltaTime;
			
			if(_showHeartTimer >= 1)
			{
				_canAutoShowHeart = true;
				
				_canShowHeart = false;
				
				_showHeartTimer = 0;
				
				// Maps the anchor to screen space and back through the canvas "Camera", and the
				// next line pins z to -20.
				_heartObj.transform.position = _canvasObj.transform.FindChild("Camera").GetComponent<Camera>().ScreenToWorldPoint(_canvasObj.transform.FindChild("Camera").GetComponent<Camera>().WorldToScreenPoint(_heartPosition.transform.position));

				_heartObj.transform.position = new Vector3(_heartObj.transform.position.x, _heartObj.transform.position.y, -20);
				
				_heartObj.SetActive(true);
				
				_heartObj.GetComponent<LovingHeartMove>().Move();
			}
		}
		
		if(_canAutoShowHeart == true)
		{
			_showAutoHeartTimer += Time.deltaTime;
			
			// After the first show, the heart repeats on this longer period.
			if(_showAutoHeartTimer >= 14.06f)
			{
				_showAutoHeartTimer = 0;
				
				_heartObj.transform.position = _canvasObj.transform.FindChild("Camera").GetComponent<Camera>().ScreenToWorldPoint(_canvasObj.transform.FindChild("Camera").GetComponent<Camera>().WorldToScreenPoint(_heartPosition.transform.position));

				_heartObj.transform.position = new Vector3(_heartObj.transform.position.x, _heartObj.transform.position.y, -20);
							
				_heartObj.SetActive(true);

				_heartObj.GetComponent<LovingHeartMove>().Move();
			}
		}
		
		if(_canShowHeart2 == true)
		{
			_showHeartTimer2 += Time.deltaTime;
			
			if(_showHeartTimer2 >= 9.15135f)
			{
				_canAutoShowHeart2 = true;
				
				_canShowHeart2 = false;
				
				_showHeartTimer2 = 0;
				
				_heartObj.transform.position = _canvasObj.transform.FindChild("Camera").GetComponent<Camera>().ScreenToWorldPoint(_canvasObj.transform.FindChild("Camera").GetComponent<Camera>().WorldToScreenPoint(_heartPosition2.transform.position));

				_heartObj.transform.position = new Vector3(_heartObj.transform.position.x, _heartObj.transform.position.y, -20);
				
				_heartObj.SetActive(true);
				
				_heartObj.GetComponent<LovingHeartMove>().Move();
			}
		}
		
		if(_canAutoShowHeart2 == true)
		{
			_showAutoHeartTimer2 += Time.deltaTime;
			
			if(_showAutoHeartTimer2 >= 12.19135f)
			{
				_showAutoHeartTimer2 = 0;
				
				_heartObj.transform.position = _canvasObj.transform.FindChild("Camera").GetComponent<Camera>().ScreenToWorldPoint(_canvasObj.transform.FindChild("Camera").GetComponent<Camera>().WorldToScreenPoint(_heartPosition2.transform.position));

				_heartObj.transform.position = new Vector3(_heartObj.transform.position.x, _heartObj.transform.position.y, -20);
							
				_heartObj.SetActive(true);

				_heartObj.GetComponent<LovingHeartMove>().Move();
			}
			
		}
		
	
		//播放极光武器镭炮发射特效
		if(_canPlayJiguangEffect == true)
		{
			// This is the timer that DelayPlayJiguangEffect checks in order to stop.
			_jiguangEffectTimer += Time.deltaTime;
		}
		
		//火箭筒
		if(_canLunchHuoJianDan == true)
		{
			// Runs every frame while a launch is active.
			DelayControlHuoJianDanMove();
		}
	}
	
	/// <summary>
	/// State 2 shows the achieved button and moves the item into the achieved grid, and state 1
	/// shows the claim button. Other states are left as they are. Then the grids are scrolled: an
	/// unachieved grid with 4 to 15 children sits at y = -79*(n-3), so 10 children give -553, and
	/// more than 15 sit at -947.
	/// </summary>
	public void AchievementInterfaceControl()
	{
		for(int a = 0; a < PlayerState.self._achievementState.Length; a++)
		{
			if(PlayerState.self._achievementState[a] == 2)
			{
				AchievementController.self._achievementObjs[a].GetComponent<AchievementInfo>()._unAchievedBtn.SetActive(false);
				AchievementController.self._achievementObjs[a].GetComponent<AchievementInfo>()._achievedBtn.SetActive(true);
				AchievementController.self._achievementObjs[a].transform.SetParent(AchievementController.self._achievementGrid.transform);	//这一步是为了，如果有已经领取的成就，就把他先拿出来
			}
			else if(PlayerState.self._achievementState[a] == 1)
			{
				AchievementController.self._achievementObjs[a].GetComponent<AchievementInfo>()._unAchievedBtn.SetActive(false);
				AchievementController.self._achievementObjs[a].GetComponent<AchievementInfo>()._getRewardBtn.SetActive(true);
			}
		}
		
		if(AchievementController.self._unAchievementGrid.GetComponent<RectTransform>().childCount > 3 && AchievementController.self._unAchievementGrid.GetComponent<RectTransform>().childCount < 16)		//控制好grid中容器在scrollview中的位置
		{
			AchievementController.self._unAchievementGrid.GetComponent<RectTransform>().localPosition = new Vector3(0, -79 * (AchievementController.self._unAchievementGrid.GetComponent<RectTransform>().childCount - 3) , 0);
		}
		else if(AchievementController.self._unAchievementGrid.GetComponent<RectTransform>().childCount > 15)
		{
			AchievementController.self._unAchievementGrid.GetComponent<RectTransform>().localPosition = new Vector3(0, -947, 0);
		}
		
		// An achieved grid with more than three children gets the same step, offset by 20.5.
		if(AchievementController.self._achievementGrid.GetComponent<RectTransform>().childCount > 3)
		{
			AchievementController.self._achievementGrid.GetComponent<RectTransform>().localPosition = new Vector3(0, -79 * (AchievementController.self._achievementGrid.GetComponent<RectTransform>().childCount - 3) + 20.5f, 0);
		}
		
		// With nothing claimed yet, the button for the achieved page is hidden.
		if(AchievementController.self._achievementGrid.transform.childCount == 0)
		{
			_taskObj.GetComponent<AchievementInfo>()._achievedPageBtn.SetActive(false);
		}
	}
	
	//控制备战界面枪械列表，每一次进入备战界面都会更新备战枪械数量决定容量
    public void PrepareInterface2GunGridControl()
	{
		// Fewer than 5 guns keep a height of 760, and otherwise each gun adds 190. Example: 6 guns
		// give a height of 1140 and y = -95*2 - 45 = -235, while 4 or fewer stay at y = -45.
		if(_haveBuiedGunGrid.transform.childCount < 5)
		{	
			_haveBuiedGunGrid.GetComponent<RectTransform>().sizeDelta = new Vector2(400, 760);
		}
		else
		{
			_haveBuiedGunGrid.GetComponent<RectTransform>().sizeDelta = new Vector2(400, _haveBuiedGunGrid.transform.childCount * 190);
		}
		
		if(_haveBuiedGunGrid.transform.childCount <= 4)
		{
			_haveBuiedGunGrid.GetComponent<RectTransform>().localPosition = new Vector3(-63, -45, 0);
		}
		else
		{
			_haveBuiedGunGrid.GetComponent<RectTransform>().localPosition = new Vector3(-63, -95 * (_haveBuiedGunGrid.transform.childCount - 4) - 45, 0);
		}
	}	
}
