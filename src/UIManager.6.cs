/*
 * Handles buying guns, equipping them into two sets of slots, unequipping them, changing gold and
 * diamond balances and moving to the loading screen, all on the shared UIManager partial class. A
 * purchase goes through BuyThingsCountMoney, which only deducts when the balance covers the price
 * and does so through SetGoldsAdd or SetDiamondAdd. A gun with a negative gold price is charged in
 * diamonds instead. On success the buttons flip, PlayerState marks the gun as owned and the reward
 * panel, sorting, achievements and a consume log follow; on failure a transfer interface opens.
 * Equipping updates the pre-battle slots (_weaponGrovee2) before the main slots (_weaponGrovee1),
 * and _gunIdOfRoleCanHold keeps at most one held gun per type, with its last entry as the gun in
 * hand. All state lives in PlayerState.self and is saved with CurDataSave after almost every
 * change.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using DG.Tweening;

public partial class UIManager : MonoBehaviour
{
	/// <summary>
	/// 购买对应ID的武器
	/// </summary>
	/// <param name="gunid">武器ID</param>
	public void BuyGun(int gunid)
	{
		// Click sound first, so it plays even when the purchase later fails for lack of money.
		audio.PlayOneShot (AudioControl.self._uiAudios [5]);
		// Guide steps 1 and 2 hide the tutorial copy of the buy button, move the back button under
		// guide canvas image 4 and swap the guide finger to index 3, so the tutorial points at the
		// back button next.
		if (PlayerState.self._guideId == 1) {
			_BagPag.GetComponent<GunInfo> ()._copyBuyBtn.SetActive (false);
			_BagPag.GetComponent<GunInfo> ()._backBtn.transform.SetParent (_guideCanvasImages [4].transform);
			_guideFingers [2].SetActive (false);
			_guideFingers [3].SetActive (true);
		} else if (PlayerState.self._guideId == 2) {
			_BagPag.GetComponent<GunInfo> ()._backBtn.transform.SetParent (_guideCanvasImages [4].transform);
			_guideFingers [11].SetActive (false);
			_guideFingers [3].SetActive (true);
		}

		// A negative gold price marks a diamond gun; for example, gunBuyGold -1 with gunBuyDiamond
		// 50 charges 50 diamonds. A gold price of 0 is not negative, so it goes down the gold
		// branch and always passes the balance check.
		if (GunDataManager.self.gundata [gunid].gunBuyGold < 0) {
			if(BuyThingsCountMoney(GunDataManager.self.gundata[gunid].gunBuyDiamond,false))
			{
				//钻石账
				_bagInterfaceGunObjs[gunid].GetComponent<GunInfo>().BuyBtn.SetActive(false);
				// The bag entry now offers Equip, and the upgrade panel swaps Buy for Upgrade and
				// Advance.
				_bagInterfaceGunObjs[gunid].GetComponent<GunInfo>().EquipmentBtn.SetActive(true);
				
				_upgradeInterfaceGunInfomationObj.GetComponent<GunInfo>().BuyBtn.SetActive(false);
				_upgradeInterfaceGunInfomationObj.GetComponent<GunInfo>().UpgradeBtn.SetActive(true);
				_upgradeInterfaceGunInfomationObj.GetComponent<GunInfo>().AdvanceBtn.SetActive(true);
				//更新信息储存的数据信息
				PlayerState.self._gunIsBuy[gunid]=1;
				//购买后的拿到枪的信息展示
				//部分信息显示获取的武器的额信息状况
				audio.PlayOneShot (AudioControl.self._uiAudios [3]);
				// Scales in reward panel 0 and its done button; GetGunShowInfo then fills the
				// panel with this gun.
				ChangeGotThingInterfaceScale(_gotThingsPageObjs[0]);
				ChangeInterfaceScale(_gotThingsPageObjs[0].GetComponent<GetThingInfo>()._doneBtn);
				
				// _gunIsBuy is set before these calls, so the owned list, its sort order and the
				// pre-battle gun grid all see the new gun.
				GetGunShowInfo(gunid);
				//键入可用的武器的ID
				HaveBuiedGunFun(gunid);
				//枪的拥有的信息排序
				SortHaveBuiedGun();
				//准备出战页面的武器Grid控制
				PrepareInterface2GunGridControl();
				//成就控制
				if(PlayerState.self._achievementState[7]==0)
				{
					// While achievement 7 is still 0 the owned-gun counter grows and is checked;
					// once the state is nonzero, purchases stop counting.
					PlayerState.self._numOfHavedGun+=1;
					AchievementController.self.HavedGunNumAchievement();
					ShowAchievedInterface ();
				}
				// New-mark 2 appears when the gun can still be levelled: grade below the role
				// level and below rank*15+30. For example, rank 1 gives a cap of 45, so grade 44
				// with role level 50 shows the mark.
				if(PlayerState.self._gunIsBuy[gunid]==1&&PlayerState.self._gunCurrentGrade[gunid]<PlayerState.self._gradeOfRole
				   &&PlayerState.self._gunCurrentGrade[gunid]<PlayerState.self._gunCurrentRank[gunid]*15+30)
				{
					_newMarks[2].SetActive(true);
				}
				PlayerState.self.CurDataSave ();
				
				// The log records the amount spent and where the purchase came from: uiPos 2 when
				// the bag page is open, otherwise 12.
				ConsumeLog consumeLog=new ConsumeLog();
				consumeLog.consumeDiamond=GunDataManager.self.gundata[gunid].gunBuyDiamond;
				if(_BagPag.activeSelf)
				{
					consumeLog.uiPos=2;
				}
				else
				{
					consumeLog.uiPos=12;
				}
				PlayerState.self.DiamondConsumeLogControl(consumeLog);

				// Checked after the purchase is saved and logged, so the gift check sees the gun
				// as owned.
				JudgeExistOfGunGift();
			}
			else
			{
				// Not enough diamonds: nothing was deducted or changed, and the player is sent to
				// the diamond transfer screen.
				DiamondTransferInterface();
			}
		} 
		else 
		{
			// The gold branch repeats the diamond flow step for step, paying with gunBuyGold.
			if(BuyThingsCountMoney(GunDataManager.self.gundata[gunid].gunBuyGold,true))
			{
				//金币账
				_bagInterfaceGunObjs[gunid].GetComponent<GunInfo>().BuyBtn.SetActive(false);
				_bagInterfaceGunObjs[gunid].GetComponent<GunInfo>().EquipmentBtn.SetActive(true);
				
				_upgradeInterfaceGunInfomationObj.GetComponent<GunInfo>().BuyBtn.SetActive(false);
				_upgradeInterfaceGunInfomationObj.GetComponent<GunInfo>().UpgradeBtn.SetActive(true);
				_upgradeInterfaceGunInfomationObj.GetComponent<GunInfo>().AdvanceBtn.SetActive(true);
				PlayerState.self._gunIsBuy[gunid]=1;
				
				audio.PlayOneShot (AudioControl.self._uiAudios [3]);
				ChangeGotThingInterfaceScale(_gotThingsPageObjs[0]);
				ChangeInterfaceScale(_gotThingsPageObjs[0].GetComponent<GetThingInfo>()._doneBtn);

				GetGunShowInfo(gunid);
				
				HaveBuiedGunFun(gunid);
				
				SortHaveBuiedGun();
				
				PrepareInterface2GunGridControl();


				if(PlayerState.self._achievementState[7]==0)
				{
					PlayerState.self._numOfHavedGun+=1;
					AchievementController.self.HavedGunNumAchievement();
					ShowAchievedInterface ();
				}

				if(PlayerState.self._gunIsBuy[gunid]==1&&PlayerState.self._gunCurrentGrade[gunid]<PlayerState.self._gradeOfRole
				   &&PlayerState.self._gunCurrentGrade[gunid]<PlayerState.self._gunCurrentRank[gunid]*15+30)
				{
					_newMarks[2].SetActive(true);
				}
				PlayerState.self.CurDataSave ();

				ConsumeLog consumeLog=new ConsumeLog();
				// The gold amount goes into the consumeDiamond field but is passed to
				// GoldConsumeLogControl, which keeps it apart from diamond spending.
				consumeLog.consumeDiamond=GunDataManager.self.gundata[gunid].gunBuyGold;
				if(_BagPag.activeSelf)
				{
					consumeLog.uiPos=2;
				}
				else
				{
					consumeLog.uiPos=12;
				}
				PlayerState.self.GoldConsumeLogControl(consumeLog);

				JudgeExistOfGunGift();
			}
			else
			{
				// Not enough gold: nothing was deducted, and the gold transfer screen opens.
				GoldTransferInterface();
			}
		}
		// This save runs on both success and failure paths.
		PlayerState.self.CurDataSave ();
	}

	/// <summary>
	/// 升级查看时购买当前的武器如果是购买的A、B、C点击按钮时可用武器的ID是错误的【此时的开枪模式都是默认为手枪】
	/// 所以只有【A武器：10 B武器：6】时设置为手枪模式的死屋开枪
	/// </summary>
	public void UpgradeGunInfomationBuyGun()
	{
		// Buys the gun shown in the upgrade view, held in _oldGunId. Ids 10 and 6 open trial
		// interfaces 0 and 1 instead of buying, and id 12 shows gift panel 0.
		audio.PlayOneShot (AudioControl.self._uiAudios [5]);

		if(_oldGunId==10)
		{
			EnterTrialGunInterface(0);
		}
		else if(_oldGunId==6)
		{
			EnterTrialGunInterface(1);
		}
		else if(_oldGunId == 12)
		{
			_fourGifts[0].SetActive(true);
		}
		else if (GunDataManager.self.gundata [_oldGunId].gunBuyGold < 0) {
			// Every other id follows the same purchase flow as BuyGun, except that it is always
			// logged with uiPos 13.
			if(BuyThingsCountMoney(GunDataManager.self.gundata[_oldGunId].gunBuyDiamond,false))
			{
				//钻石账
				_bagInterfaceGunObjs[_oldGunId].GetComponent<GunInfo>().BuyBtn.SetActive(false);
				_bagInterfaceGunObjs[_oldGunId].GetComponent<GunInfo>().EquipmentBtn.SetActive(true);
				
				_upgradeInterfaceGunInfomationObj.GetComponent<GunInfo>().BuyBtn.SetActive(false);
				_upgradeInterfaceGunInfomationObj.GetComponent<GunInfo>().UpgradeBtn.SetActive(true);
				_upgradeInterfaceGunInfomationObj.GetComponent<GunInfo>().AdvanceBtn.SetActive(true);
				PlayerState.self._gunIsBuy[_oldGunId]=1;

				audio.PlayOneShot (AudioControl.self._uiAudios [3]);
				ChangeGotThingInterfaceScale(_gotThingsPageObjs[0]);
				ChangeInterfaceScale(_gotThingsPageObjs[0].GetComponent<GetThingInfo>()._doneBtn);

				GetGunShowInfo(_oldGunId);
				
				HaveBuiedGunFun(_oldGunId);
				
				SortHaveBuiedGun();

				PrepareInterface2GunGridControl();
				if(PlayerState.self._achievementState[7]==0)
				{
					PlayerState.self._numOfHavedGun+=1;
					AchievementController.self.HavedGunNumAchievement();
					ShowAchievedInterface ();
				}
				if(PlayerState.self._gunIsBuy[_oldGunId]==1&&PlayerState.self._gunCurrentGrade[_oldGunId]<PlayerState.self._gradeOfRole
				   &&PlayerState.self._gunCurrentGrade[_oldGunId]<PlayerState.self._gunCurrentRank[_oldGunId]*15+30)
				{
					_newMarks[2].SetActive(true);
				}
				PlayerState.self.CurDataSave ();

				ConsumeLog consumeLog=new ConsumeLog();
				consumeLog.consumeDiamond=GunDataManager.self.gundata[_oldGunId].gunBuyDiamond;
				consumeLog.uiPos=13;
				PlayerState.self.DiamondConsumeLogControl(consumeLog);

				JudgeExistOfGunGift();
			}
			else
			{
				// On failure the 3D model of the gun being viewed is hidden before the diamond
				// transfer screen covers it.
				_gunModels[_oldGunId].SetActive(false);
				DiamondTransferInterface();
			}
		} 
		else {
			if(BuyThingsCountMoney(GunDataManager.self.gundata[_oldGunId].gunBuyGold,true))
			{
				//金币账
				_bagInterfaceGunObjs[_oldGunId].GetComponent<GunInfo>().BuyBtn.SetActive(false);
				_bagInterfaceGunObjs[_oldGunId].GetComponent<GunInfo>().EquipmentBtn.SetActive(true);
				
				_upgradeInterfaceGunInfomationObj.GetComponent<GunInfo>().BuyBtn.SetActive(false);
				_upgradeInterfaceGunInfomationObj.GetComponent<GunInfo>().UpgradeBtn.SetActive(true);
				_upgradeInterfaceGunInfomationObj.GetComponent<GunInfo>().AdvanceBtn.SetActive(true);
				PlayerState.self._gunIsBuy[_oldGunId]=1;

				audio.PlayOneShot (AudioControl.self._uiAudios [3]);
				ChangeGotThingInterfaceScale(_gotThingsPageObjs[0]);
				ChangeInterfaceScale(_gotThingsPageObjs[0].GetComponent<GetThingInfo>()._doneBtn);

				GetGunShowInfo(_oldGunId);
				
				HaveBuiedGunFun(_oldGunId);
				
				SortHaveBuiedGun();

				PrepareInterface2GunGridControl();

				if(PlayerState.self._achievementState[7]==0)
				{
					PlayerState.self._numOfHavedGun+=1;
					AchievementController.self.HavedGunNumAchievement();
					ShowAchievedInterface ();
				}

				if(PlayerState.self._gunIsBuy[_oldGunId]==1&&PlayerState.self._gunCurrentGrade[_oldGunId]<PlayerState.self._gradeOfRole
				   &&PlayerState.self._gunCurrentGrade[_oldGunId]<PlayerState.self._gunCurrentRank[_oldGunId]*15+30)
				{
					_newMarks[2].SetActive(true);
				}
				PlayerState.self.CurDataSave ();
				
				ConsumeLog consumeLog=new ConsumeLog();
				consumeLog.consumeDiamond=GunDataManager.self.gundata[_oldGunId].gunBuyGold;
				consumeLog.uiPos=13;
				PlayerState.self.GoldConsumeLogControl(consumeLog);

				JudgeExistOfGunGift();
			}
			else
			{
				// Same as the diamond case: the model is hidden before the gold transfer screen
				// opens.
				_gunModels[_oldGunId].SetActive(false);
				GoldTransferInterface();
			}
		}
		PlayerState.self.CurDataSave ();
	}

	/// <summary>
	/// 装备武器共有三个入口
	/// 分为三个层级
	/// 并且具有优先级
	/// 1.具有同类型的槽位就进行覆盖其他不考虑
	/// 2.具有一级的武器槽位为空，那么就挂上去不考虑军衔和等级，
	/// 3.具有优先级：没有一级武器槽位空，则考虑二级武器槽位，考虑军衔等级，存在军衔等级最高并且最低的较高等级武器
	/// </summary>
	public void EquipmentGunState1(int thisgunid)
	{
		// Main slots are indexed by gun type, so slot n holds only a gun whose gunType is n.
		audio.PlayOneShot (AudioControl.self._uiAudios [5]);
		//改变存储信息
		EquipmentGunState2 (thisgunid);
		// -1 means no empty slot is waiting to be filled.
		int canBeUse=-1;
		//优先级判定：同类型的武器槽位直接覆盖，对应类型的一级槽位为空时标记该槽位
		
		for (int SaveCount1 = 0; SaveCount1 < PlayerState.self._weaponGrovee1.Length; SaveCount1++) {
			// An empty slot is only marked when its index equals the new gun's type; for example,
			// a type-2 gun can only fill an empty slot 2.
			if(PlayerState.self._weaponGrovee1[SaveCount1].gunId==-1)
			{
				if (SaveCount1 == GunDataManager.self.gundata [thisgunid].gunType) {
					canBeUse = SaveCount1;
				}
			}
			else if(GunDataManager.self.gundata[PlayerState.self._weaponGrovee1[SaveCount1].gunId].gunType==GunDataManager.self.gundata[thisgunid].gunType)
			{
				// An occupied slot holding the same type is replaced in place: the old gun's bag
				// entry reverts to Equip and both the main icon and the detail icon take the new
				// sprite.
				canBeUse=SaveCount1;
				_bagInterfaceGunObjs[PlayerState.self._weaponGrovee1[canBeUse].gunId].GetComponent<GunInfo>().EquipmentBtn.SetActive(true);
				_bagInterfaceGunObjs[PlayerState.self._weaponGrovee1[canBeUse].gunId].GetComponent<GunInfo>().EquipedBtn.SetActive(false);
				PlayerState.self._weaponGrovee1[canBeUse].gunId=thisgunid;
				_bagInterfaceGunObjs[thisgunid].GetComponent<GunInfo>().EquipmentBtn.SetActive(false);
				_bagInterfaceGunObjs[thisgunid].GetComponent<GunInfo>().EquipedBtn.SetActive(true);

				_mainInterfaceEquipedGunInfomation[canBeUse].GetComponent<EquipedState1GunInfo>().GunImage.sprite = _gunImages[thisgunid].sprite;
				// Main-interface and detail icons use 0.4 of the master image size.
				_mainInterfaceEquipedGunInfomation[canBeUse].GetComponent<EquipedState1GunInfo>().GunImage.GetComponent<RectTransform>().sizeDelta=_gunImages[thisgunid].GetComponent<RectTransform>().sizeDelta*0.4f;
				_mainInterfaceEquipedGunInfomation[canBeUse].GetComponent<EquipedState1GunInfo>()._gunTypeNameImages.SetActive(false);
				
				_gunDetailInfomation.GetComponent<EquipedState1GunInfo>()._gunTypeImages[canBeUse].sprite=_gunImages[thisgunid].sprite;
				_gunDetailInfomation.GetComponent<EquipedState1GunInfo>()._gunTypeImages[canBeUse].GetComponent<RectTransform>().sizeDelta=_gunImages[thisgunid].GetComponent<RectTransform>().sizeDelta*0.4f;
				// Reset after the in-place swap so the empty-slot block below is skipped and the
				// full-slots achievement is not counted.
				canBeUse=-1;
				break;
			}
		}
		//对应类型的空槽位装上武器
		if (canBeUse != -1) {
			// Fills the marked empty slot. Unlike the swap path, this also sets the icon to full
			// opacity, since an empty slot's image may be faded, and it counts toward achievement
			// 16.
			PlayerState.self._weaponGrovee1[canBeUse].gunId=thisgunid;
			_bagInterfaceGunObjs[thisgunid].GetComponent<GunInfo>().EquipmentBtn.SetActive(false);
			_bagInterfaceGunObjs[thisgunid].GetComponent<GunInfo>().EquipedBtn.SetActive(true);
			
			_mainInterfaceEquipedGunInfomation[canBeUse].GetComponent<EquipedState1GunInfo>().GunImage.sprite = _gunImages[thisgunid].sprite;
			_mainInterfaceEquipedGunInfomation[canBeUse].GetComponent<EquipedState1GunInfo>().GunImage.GetComponent<RectTransform>().sizeDelta=_gunImages[thisgunid].GetComponent<RectTransform>().sizeDelta*0.4f;
			_mainInterfaceEquipedGunInfomation[canBeUse].GetComponent<EquipedState1GunInfo>().GunImage.color=new Color(1,1,1,1);
			_mainInterfaceEquipedGunInfomation[canBeUse].GetComponent<EquipedState1GunInfo>()._gunTypeNameImages.SetActive(false);

			_gunDetailInfomation.GetComponent<EquipedState1GunInfo>()._gunTypeImages[canBeUse].sprite=_gunImages[thisgunid].sprite;
			_gunDetailInfomation.GetComponent<EquipedState1GunInfo>()._gunTypeImages[canBeUse].GetComponent<RectTransform>().sizeDelta=_gunImages[thisgunid].GetComponent<RectTransform>().sizeDelta*0.4f;
			if(PlayerState.self._achievementState[16]==0)
			{
				PlayerState.self._fullOfWeaponGroove1++;
				AchievementController.self.FullOfWeaponGrooveAchievement();
				ShowAchievedInterface ();
			}
		}
		PlayerState.self.CurDataSave ();
	}
	/// <summary>
	/// 在战前5秒倒计时和登场界面更换枪的模型（数值对）
	/// </summary>
	/// <param name="gunId">触发的具体武器的ID</param>
	public void EquipmentGunState2(int gunId)
	{
		// Scans the pre-battle slots. placeNum takes the first empty slot, but a slot holding a
		// different gun of the same type overrides it and ends the scan. Example: slot 0 holds a
		// type-0 gun, slots 1 and 2 are empty and slot 3 holds another type-1 gun; equipping a
		// type-1 gun records 1, then switches to 3.
		int countNum = 0;
		int placeNum = -1;
		bool place = true;
		for (int SaveCount = 0; SaveCount < PlayerState.self._weaponGrovee2.Length; SaveCount++)
		{
			//记录当前未存有可用武器的槽位
			if (PlayerState.self._weaponGrovee2[SaveCount].gunId == -1)
			{
				if (place == true)
				{
					//记录第一个未存有可用武器的槽位
					placeNum = SaveCount;
					// The flag keeps later empty slots from moving placeNum off the first one
					// found.
					place = false;
				}
			}
			else
			{
				//是否存在相同种类的武器
				if (GunDataManager.self.gundata[PlayerState.self._weaponGrovee2[SaveCount].gunId].gunType == GunDataManager.self.gundata[gunId].gunType && gunId != PlayerState.self._weaponGrovee2[SaveCount].gunId)
				{
					placeNum = SaveCount;
					break;
				}
				//装备相同的武器的话，给出提示
				else if (gunId == PlayerState.self._weaponGrovee2[SaveCount].gunId)
				{
					// Equipping a gun that is already in a slot cancels placement and shows a
					// message.
					placeNum = -1;
					InfomationShow.self.ShowInfomation("武器已装备");
					break;
				}
				else
				{
					// Counts occupied slots that hold other types; the "full" message appears when
					// the third such slot is seen.
					countNum++;
					if (countNum == 3)
					{
						InfomationShow.self.ShowInfomation("战前武器槽已满");
					}
				}
			}
		}
		if (placeNum != -1)
		{
			//游戏引导设置分支控制
			if (PlayerState.self._guideId == 1)
			{
				// Guide steps 1 and 2 move the tutorial on to the start button or the upgrade
				// button once a gun is placed.
				_prepareStartGamePage2.GetComponent<LevelInfo>()._copyGun1Image.SetActive(false);
				_prepareStartGamePage2.GetComponent<LevelInfo>()._startGameBtn.transform.SetParent(_guideCanvasImages[3].transform);
				_guideFingers[7].SetActive(true);
				_guideFingers[6].SetActive(false);
			}
			else if (PlayerState.self._guideId == 2)
			{
				_prepareStartGamePage2.GetComponent<LevelInfo>()._copyGun2Image.SetActive(false);
				_prepareStartGamePage2.GetComponent<LevelInfo>()._copyUpgradeBtn.SetActive(true);
				_guideFingers[14].SetActive(true);
			}
			//为玩家的五个部分赋值枪的ID
			if (placeNum == 0)
			{
				// Bullet labels: slot 0 uses entry 0, and slot n>0 uses entries 2n-1 and 2n, so
				// slot 2 uses 3 and 4. Entry 2n-1 is re-enabled because DischargeGun hides it.
				_prepareStartGamePage2.GetComponent<LevelInfo>()._bullets[placeNum].text = GunDataManager.self.gundata[gunId].gunBullets.ToString();
			}
			else
			{
				_prepareStartGamePage2.GetComponent<LevelInfo>()._bullets[2 * placeNum - 1].gameObject.SetActive(true);
				_prepareStartGamePage2.GetComponent<LevelInfo>()._bullets[2 * placeNum].text = GunDataManager.self.gundata[gunId].gunBullets.ToString();
				_prepareStartGamePage2.GetComponent<LevelInfo>()._bullets[2 * placeNum - 1].text = GunDataManager.self.gundata[gunId].gunBullets.ToString();
			}
			//进行专门存在变量的赋值
			PlayerState.self._weaponGrovee2[placeNum].gunId = gunId;
			//开启对应的武器的种类图片拥有进行设置给出信息
			_weaponGrovee2Images[placeNum].gameObject.SetActive(true);
			//设置图片信息
			_weaponGrovee2Images[placeNum].sprite = _gunImages[gunId].sprite;
			//设置大小
			_weaponGrovee2Images[placeNum].GetComponent<RectTransform>().sizeDelta = _gunImages[gunId].GetComponent<RectTransform>().sizeDelta;
			//设置50%的比例
			_weaponGrovee2Images[placeNum].GetComponent<RectTransform>().localScale = new Vector3(0.5f, 0.5f, 0.5f);

			// Drops held-list entries of the same type as the new gun, then appends it, so the
			// list keeps one gun per type with the newest last.
			for (int i = 0; i < _gunIdOfRoleCanHold.Count; i++)
			{
				if (GunDataManager.self.gundata[_gunIdOfRoleCanHold[i]].gunType == GunDataManager.self.gundata[PlayerState.self._weaponGrovee2[placeNum].gunId].gunType)
				{
					_gunIdOfRoleCanHold.Remove(_gunIdOfRoleCanHold[i]);
				}
			}
			//并且当前可用人物模型开枪武器的ID可用集合进行记录集合添加可用武器(武器集合中仅记录当前存在的一把同类武器)
			_gunIdOfRoleCanHold.Add(PlayerState.self._weaponGrovee2[placeNum].gunId);
			//开枪动作的控制

			PlayerState.self._gunIdOfHoldByPlayer = PlayerState.self._weaponGrovee2 [placeNum].gunId;
			// Runs after _gunIdOfHoldByPlayer is set, so the shown model matches the gun just
			// placed.
			ChangeGunModel();
			// The animation trigger only fires when the type differs from _isTheSameAction, so
			// swapping between guns of one type does not restart it. Only rifles enable the heart
			// display and reset its timers.
			if (GunDataManager.self.gundata[PlayerState.self._gunIdOfHoldByPlayer].gunType == 0 && _isTheSameAction != 0)
			{
				//一种武器一种动画
				_isTheSameAction = 0;
				SetPistolTrigger ();
				_canShowHeart=false;
				_canAutoShowHeart=false;
				_weaponTypeId = 0;
			}
			else if (GunDataManager.self.gundata[PlayerState.self._gunIdOfHoldByPlayer].gunType == 1 && _isTheSameAction != 1)
			{
				_isTheSameAction = 1;
				SetRifleTrigger();
				_canShowHeart=true;
				_showHeartTimer=0;
				_showAutoHeartTimer=0;
				_weaponTypeId = 1;
			}
			else if (GunDataManager.self.gundata[PlayerState.self._gunIdOfHoldByPlayer].gunType == 2 && _isTheSameAction != 2)
			{
				_isTheSameAction = 2;
				SetShotGunTrigger();
				_canAutoShowHeart=false;
				_canShowHeart=false;
				_weaponTypeId = 2;
			}
			else if(GunDataManager.self.gundata[PlayerState.self._gunIdOfHoldByPlayer].gunType == 3 && _isTheSameAction != 3)
			{
				_isTheSameAction = 3;
				SetRocketTrigger();
				_canShowHeart=false;
				_canAutoShowHeart=false;
				_weaponTypeId = 3;
			}
		}
		PlayerState.self.CurDataSave ();
	}

	/// <summary>
	/// 卸下的武器位置id
	/// </summary>
	/// <param name="placeid">Placeid.</param>
	public void DischargeGun(int placeid)
	{
		// Unequips pre-battle slot placeid and hides its second bullet label (entry 2*placeid-1).
		audio.PlayOneShot (AudioControl.self._uiAudios [5]);
		//开启子弹数量控制
		//展示更改
		_prepareStartGamePage2.GetComponent<LevelInfo>()._bullets[2 * placeid-1].gameObject.SetActive(false);
		//卸载的武器是否能开枪控制
		for (int i = 0; i < _gunIdOfRoleCanHold.Count; i++) {
			// If the removed gun is the last list entry, it is the gun in hand, so the hand falls
			// back to the new last entry. If the list is now empty, it falls back to pre-battle
			// slot 0's gun.
			if (PlayerState.self._weaponGrovee2 [placeid].gunId == _gunIdOfRoleCanHold [i]) {
				if(i==_gunIdOfRoleCanHold.Count-1)
				{
					//卸载的是最后一把，那么开枪的使用的武器照常继续
					_gunIdOfRoleCanHold.Remove(_gunIdOfRoleCanHold[i]);

					//新开启最新装上的武器的枪口循环
					//显示的武器改变
					if(_gunIdOfRoleCanHold.Count==0)
					{
						PlayerState.self._gunIdOfHoldByPlayer=PlayerState.self._weaponGrovee2[0].gunId;
					}
					else
					{
						PlayerState.self._gunIdOfHoldByPlayer=_gunIdOfRoleCanHold[_gunIdOfRoleCanHold.Count-1];//集合的最后一位是最新的标记则是最新的可用武器所以递推找到最后一把武器
					}

					//执行开枪循环的选择
					ChangeGunModel();
					// Unlike EquipmentGunState2, the trigger is always reapplied here, and any
					// type other than 0 to 2 falls to the rocket animation.
					if (GunDataManager.self.gundata[PlayerState.self._gunIdOfHoldByPlayer].gunType == 0)
					{
						SetPistolTrigger ();
						_canShowHeart=false;
						_canAutoShowHeart=false;
						_isTheSameAction = 0;
						_weaponTypeId = 0;
					}
					else if (GunDataManager.self.gundata[PlayerState.self._gunIdOfHoldByPlayer].gunType == 1)
					{ 
						SetRifleTrigger();
						_canShowHeart=true;
						_showHeartTimer=0;
						_showAutoHeartTimer=0;
						_isTheSameAction = 1;
						_weaponTypeId = 1;
					}
					else if (GunDataManager.self.gundata[PlayerState.self._gunIdOfHoldByPlayer].gunType == 2)
					{
						SetShotGunTrigger();
						_canShowHeart=false;
						_canAutoShowHeart=false;
						_isTheSameAction = 2;
						_weaponTypeId = 2;
					}
					else
					{
						SetRocketTrigger();
						_canShowHeart=false;
						_canAutoShowHeart=false;
						_isTheSameAction = 3;
						_weaponTypeId = 3;

					}
					
				}
				else
				{
					//如果卸载的不是最后一把（考虑卸载多把）那么移除
					_gunIdOfRoleCanHold.Remove(_gunIdOfRoleCanHold[i]);
				}
			}
		}
		//恢复值的初始
		//变量值初始恢复
		PlayerState.self._weaponGrovee2 [placeid].gunId = -1;
		//更换图片
		_weaponGrovee2Images[placeid].sprite=null;
		//关闭图片显示
		_weaponGrovee2Images [placeid].gameObject.SetActive (false);
		// Saved after the slot is reset to -1 and its image cleared.
		PlayerState.self.CurDataSave ();
	}
	
	
	/// <summary>
	/// 金币储存和UI界面背包界面的显示基本信息的控制
	/// </summary>
	/// <param name="gold">Gold.</param>
	public void SetGoldsAdd(int gold)
	{
		// Negative values spend gold; BuyThingsCountMoney passes -price here.
		PlayerState.self._goldNum += gold;
		//成就信息
		if(PlayerState.self._achievementState[55]==0)
		{
			// The gold achievement is updated before the clamp.
			AchievementController.self.AddGold();
			ShowAchievedInterface();
		}
		if(PlayerState.self._goldNum>999999)
		{
			// Caps gold at 999999; for example, 999900 + 500 stores 999999.
			PlayerState.self._goldNum=999999;
		}
		// Balance changes can make a new gun affordable, so the buy indicators are rechecked
		// before the text updates.
		JudgeHaveNewGunCanBuy();
		_goldText.text = PlayerState.self._goldNum.ToString ();
		PlayerState.self.CurDataSave ();
	}
	/// <summary>
	/// 钻石储存和UI界面背包界面的显示基本信息的控制
	/// </summary>
	/// <param name="diamond">Diamond.</param>
	public void SetDiamondAdd(int diamond)
	{
		// Diamonds cap at 9999999 and have no achievement step.
		PlayerState.self._diamondNum +=diamond;
		if(PlayerState.self._diamondNum>9999999)
		{
			PlayerState.self._diamondNum=9999999;
		}
		JudgeHaveNewGunCanBuy();
		_diamondText.text = PlayerState.self._diamondNum.ToString ();
		PlayerState.self.CurDataSave ();

	}

	/// <summary>
	/// 购物扣减账户，购买东西减少的金币数量
	/// </summary>
	/// <param name="_price">Price.</param>
	public bool BuyThingsCountMoney(int _price,bool Is_gold)
	{
		// Deducts only when the balance is at least the price; a price equal to the balance passes
		// and leaves 0. The returned bool lets callers choose between the success path and the
		// transfer screen.
		if (Is_gold == true) {
			if (PlayerState.self._goldNum >= _price) {
				SetGoldsAdd (-_price);
				PlayerState.self.CurDataSave ();
				return true;
			}
			else
			{
				return false;
			}     
		} else {
			if (PlayerState.self._diamondNum >= _price) {
				SetDiamondAdd(-_price);
				PlayerState.self.CurDataSave ();
				return true;
			}
			else
			{
				return false;
			}
		}
	}

	
	/// <summary>
	/// 主界面的开始按钮功能
	/// </summary>
	public void StartingGame()
	{       //跳转卡关界面
		// The start button goes straight to the loading flow.
		ToLoadingInterface ();
	}

	
	/// <summary>
	/// 跳转到准备界面的对应方法
	/// </summary>
	public void ToLoadingInterface()
	{
		// Leaves UI mode and clears the forward page history before switching screens.
		PlayerState.self._isOnUIPage = false;
		_forwardPages.Clear ();
		// Range with int arguments excludes the upper bound, so this picks background 0 or 1.
		int tempInt = UnityEngine.Random.Range (0, 2);
		LoadingScript.self._backImageImage.sprite = _loadingBackImages [tempInt].sprite;

		PlayerState.self._isFirstTime=false;
		audio.PlayOneShot (AudioControl.self._uiAudios [5]);
		//跳转出现改变了引导的标记
		if (PlayerState.self._guideId == 2) {
			// Leaving during guide step 2 advances the guide to step 3.
			PlayerState.self._guideId = 3;
		}
		// The chapter chosen on the level screen becomes the one to load.
		PlayerState.self._curChapterId = _chooseLevelChapterId;
		// Indexes 1 - id hide the other role too, so both of the two role models are hidden.
		DisappearPlayer (_manPlayer [PlayerState.self._idOfShowRoleInfo]);
		DisappearPlayer (_manPlayer [1 - PlayerState.self._idOfShowRoleInfo]);
		DisappearPart1();
		_prepareStartGamePage2.SetActive (false);

		_loadingPage.SetActive (true);
		// The loading texture size is reset before the coroutine starts. The coroutine runs on
		// this MonoBehaviour, after the data is saved.
		LoadingScript.self._sizeOfLoadingTexture=0;
		PlayerState.self.CurDataSave ();
		StartCoroutine(LoadingScript.self.LoadLevelAsy());
	}

	/// <summary>
	/// Slot index equals weapon type. _gunTypeIdOfClickPlayer and the shown serial number are
	/// 1-based, so slot 2 shows 3.
	/// </summary>
	public void MainGunImageToGunDetail(int weapongrovee)
	{
		_gunTypeIdOfClickPlayer = weapongrovee + 1;
		_weaponTypeId = weapongrovee;
		_gunDetailInfomation.GetComponent<EquipedState1GunInfo> ()._equipmentState1SerialNumber.text = (weapongrovee + 1).ToString ();
		//点击的位置不为空

		if (_mainInterfaceEquipedGunInfomation [weapongrovee].GetComponent<EquipedState1GunInfo> ().GunImage.sprite != null)
		{
			// A non-null sprite in the main slot icon means the slot is occupied.
			WeaponGroveeIsNotNull(weapongrovee);

			//角色动作控制
			if (weapongrovee == 0 && _isTheSameAction != 0)
			{
				//一种武器一种动画
				_isTheSameAction = 0;
				SetPistolTrigger ();
				_canShowHeart=false;
				_canAutoShowHeart=false;
			}
			else if (weapongrovee == 1 && _isTheSameAction != 1)
			{
				_isTheSameAction = 1;
				SetRifleTrigger();
				_canShowHeart=true;
				_showHeartTimer=0;
				_showAutoHeartTimer=0;
			}
			else if (weapongrovee == 2 && _isTheSameAction != 2)
			{
				_isTheSameAction = 2;
				SetShotGunTrigger();
				_canShowHeart=false;
				_canAutoShowHeart=false;
			}
			else if(weapongrovee == 3 && _isTheSameAction != 3)
			{
				_isTheSameAction = 3;
				SetRocketTrigger();
				_canShowHeart=false;
				_canAutoShowHeart=false;
			}
			
			// The held gun is set before ChangeGunModel so the displayed model matches the clicked
			// slot.
			PlayerState.self._gunIdOfHoldByPlayer=PlayerState.self._weaponGrovee1[weapongrovee].gunId;

			ChangeGunModel ();
			
		}
		else
		{
			// An empty slot shows the empty-detail state instead.
			WeaponGroveeIsNull();
		}
		//--->正执行选择设置武器槽
		for (int i = 0; i < _gunDetailTypeBtns.Length; i++) {
			// Highlights the clicked type button with mark image 1 and resets the others to mark
			// image 0.
			if (i == weapongrovee) {
				_gunDetailTypeBtns [i].GetComponent<Image> ().sprite = _gunDetailTypeBtnMarkImage [1].sprite;
				_gunDetailTypeBtns [i].GetComponent<RectTransform> ().sizeDelta = _gunDetailTypeBtnMarkImage [1].GetComponent<RectTransform> ().sizeDelta;
			} else {
				_gunDetailTypeBtns [i].GetComponent<Image> ().sprite = _gunDetailTypeBtnMarkImage [0].sprite;
				_gunDetailTypeBtns [i].GetComponent<RectTransform> ().sizeDelta = _gunDetailTypeBtnMarkImage [0].GetComponent<RectTransform> ().sizeDelta;
			}
		}
	}

	public void WeaponGroveeIsNotNull(int weapongrovee)
	{
		// Reloads saved data before reading grade, rank and rank-reached values for the detail
		// panel.
		PlayerState.self.CurDataGet ();
		_gunDetailInfomation.GetComponent<EquipedState1GunInfo> ()._noEquipmentText.SetActive (false);
		_gunDetailInfomation.GetComponent<EquipedState1GunInfo> ().GunImage.gameObject.SetActive (true);
		_gunDetailInfomation.GetComponent<EquipedState1GunInfo> ().EquipmentBtn.SetActive (false);
		_gunDetailInfomation.GetComponent<EquipedState1GunInfo> ().ReplaceBtn.SetActive (true);
		_gunDetailInfomation.GetComponent<EquipedState1GunInfo> ()._gunName.SetActive (true);
		_gunDetailInfomation.GetComponent<EquipedState1GunInfo> ()._gunGrade.SetActive (true);
		_gunDetailInfomation.GetComponent<EquipedState1GunInfo> ()._gunRank.SetActive (true);
		_gunDetailInfomation.GetComponent<EquipedState1GunInfo> ().GunRank.gameObject.SetActive (true);
		_gunDetailInfomation.GetComponent<EquipedState1GunInfo> ()._gunDamage.SetActive (true);
		_gunDetailInfomation.GetComponent<EquipedState1GunInfo> ().UpgradeBtn.SetActive (true);
		// 设置升级界面的主要数据信息
		_gunDetailInfomation.GetComponent<EquipedState1GunInfo> ().GunId = PlayerState.self._weaponGrovee1 [weapongrovee].gunId;
		_gunDetailInfomation.GetComponent<EquipedState1GunInfo> ().GunImage.sprite = _mainInterfaceEquipedGunInfomation [weapongrovee].GetComponent<EquipedState1GunInfo> ().GunImage.sprite;
		// The main icon is 0.4 of master size, so scaling by 2.5 gives 0.4 × 2.5 = 1, back to the
		// master size.
		_gunDetailInfomation.GetComponent<EquipedState1GunInfo> ().GunImage.GetComponent<RectTransform> ().sizeDelta = _mainInterfaceEquipedGunInfomation [weapongrovee].GetComponent<EquipedState1GunInfo> ().GunImage.GetComponent<RectTransform> ().sizeDelta * 2.5f;
		
		_gunDetailInfomation.GetComponent<EquipedState1GunInfo> ().GunName.text = _gunsName [PlayerState.self._weaponGrovee1 [weapongrovee].gunId].text;

		// Damage is (base + base × 0.1 × grade) × (1 + rankReached × 0.05), truncated to int. For
		// example, base 100, grade 5 and rankReached 2 give 150 × 1.1 = 165.
		_gunDetailInfomation.GetComponent<EquipedState1GunInfo> ().GunDamage.text = (((int)((GunDataManager.self.gundata [PlayerState.self._weaponGrovee1 [weapongrovee].gunId].gunDamage + GunDataManager.self.gundata [PlayerState.self._weaponGrovee1 [weapongrovee].gunId].gunDamage
		                                                                       * 0.1 * PlayerState.self._gunCurrentGrade [PlayerState.self._weaponGrovee1 [weapongrovee].gunId]) * (1 + PlayerState.self._isArriveRank [PlayerState.self._weaponGrovee1 [weapongrovee].gunId] * 0.05f)))).ToString ();
		_gunDetailInfomation.GetComponent<EquipedState1GunInfo> ().GunGrade.text = PlayerState.self._gunCurrentGrade [PlayerState.self._weaponGrovee1 [weapongrovee].gunId].ToString ();
		
		
		// The rank text shows _gunCurrentRank, not the rank-reached value used in the damage
		// formula.
		_gunDetailInfomation.GetComponent<EquipedState1GunInfo> ().GunRank.text = PlayerState.self._gunCurrentRank [PlayerState.self._weaponGrovee1 [weapongrovee].gunId].ToString ();
	}
	
}
