/*
 * Drives navigation between the menu screens: leaving the home page for the gun show page, going
 * back home, stepping back one screen, and opening any screen by index. `_interfaceId` acts as a
 * history stack whose last entry is the visible screen and whose second-to-last is the one a back
 * step returns to; ToEveryInterface pushes or reorders it and BackToUpLevelInterface pops it. Each
 * step also moves the two role models through the AppearPlayerPlace/DisappearPlayer helpers, reads
 * `PlayerState.self`, and during tutorial steps (`_guideId` 0–2) moves the relevant button under a
 * guide canvas image and shows a finger. `_canEscActivel` is cleared on some transitions and set
 * again by a short coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using DG.Tweening;
using UnityEngine.UI;

public partial class UIManager : MonoBehaviour
{
	/// <summary>
	/// Slides every home page button 218 units left from wherever it is now, keeping y and z; a
	/// button at x 785 ends at 567. Because `from` is the current position, a second call without a
	/// reset shifts it further, which is why ToHomePage puts the buttons back at fixed positions.
	/// </summary>
	public void DelayTweenPosition1 ()
	{
		for (int i = 0; i < _homePageButtonObjs.Length; i++) {
			_homePageButtonObjs[i].GetComponent<TweenPosition>().from = _homePageButtonObjs[i].transform.localPosition;
			_homePageButtonObjs[i].GetComponent<TweenPosition>().to = new Vector3(_homePageButtonObjs[i].transform.localPosition.x - 218.0f , _homePageButtonObjs[i].transform.localPosition.y , _homePageButtonObjs[i].transform.localPosition.z);
			_homePageButtonObjs[i].GetComponent<TweenPosition>().ResetToBeginning();
			_homePageButtonObjs[i].GetComponent<TweenPosition>().PlayForward();
		}
	}

	/// <summary>
	/// Pairs with callers that clear `_canEscActivel` first: it stays false for `time` seconds
	/// (0.16 when entering the gun show page, 0.21 for the task page) and is then set true.
	/// </summary>
	IEnumerator DelaySetCanActiveOtherBtn(float time)
	{
		yield return new WaitForSeconds(time);
		_canEscActivel = true;
	}

	public void HomePagePlayGame()
	{
		_goldText.text = PlayerState.self._goldNum.ToString();
		_diamondText.text = PlayerState.self._diamondNum.ToString();
		AddPageFun(ToHomePage);
		_canEscActivel = false;
		StartCoroutine(DelaySetCanActiveOtherBtn(0.16f));

		PlayerState.self.CurDataGet();

		// `_idOfShowRoleInfo` picks one of two roles: it and `1 - id` address the shown and the
		// other entry in each pair, so a value outside 0..1 indexes out of range (2 gives -1).
		_gunShowPageObj.GetComponent<EquipedState1GunInfo>()._roleInfoObjs[PlayerState.self._idOfShowRoleInfo].SetActive(true);
		_gunShowPageObj.GetComponent<EquipedState1GunInfo>()._roleInfoObjs[1 - PlayerState.self._idOfShowRoleInfo].SetActive(false);
		_roleLights[PlayerState.self._idOfShowRoleInfo].SetActive(true);
		_roleLights[1 - PlayerState.self._idOfShowRoleInfo].SetActive(false);
		_roleEquipedIds[PlayerState.self._idOfShowRoleInfo].SetActive(true);
		_roleEquipedIds[1 - PlayerState.self._idOfShowRoleInfo].SetActive(false);
		_exchangeRoleLightId = PlayerState.self._idOfShowRoleInfo;
		ChangeRoleShade();
		for (int i = 0; i < _manPlayer.Length; i++) {
			_manPlayer[i].transform.eulerAngles = new Vector3(0.0f , -180.0f , 0.0f); 
		}
		// Role 0 puts player 0 at place 1 and player 1 at place 6; role 1 uses places 4 and 5 with
		// the players swapped.
		if (_isShowRole == false) {
			if (PlayerState.self._idOfShowRoleInfo == 0) {
				AppearPlayerPlace1(_manPlayer[0]);
				AppearPlayerPlace6(_manPlayer[1]);
			}
			else {
				AppearPlayerPlace4(_manPlayer[1]);
				AppearPlayerPlace5(_manPlayer[0]);
			}
		}

		// Tutorial step 0 always points at button 3 with finger 0; step 1 points at button 2
		// (finger 1) until gun 1 is bought, then at button 3.
		if (PlayerState.self._guideId == 0) {
			_guideCanvasImages[0].SetActive(true);
			_homePageButtonObjs[3].transform.SetParent(_guideCanvasImages[0].transform);
			_guideFingers[0].SetActive(true);
		}
		else if (PlayerState.self._guideId == 1) {
			_guideCanvasImages[0].SetActive(true);
			if (PlayerState.self._gunIsBuy[1] == 0) {
				_homePageButtonObjs[2].transform.SetParent(_guideCanvasImages[0].transform);
				_guideFingers[1].SetActive(true);
			}
			else {
				_homePageButtonObjs[3].transform.SetParent(_guideCanvasImages[0].transform);
				_guideFingers[0].SetActive(true);
			}
		}
		else if (PlayerState.self._guideId == 2) {
			_guideCanvasImages[0].SetActive(true);
			// Step 2 first points at button 0 with finger 8 while any training cards exist (counts
			// 0, 0, 2 sum to 2), then at button 2 until gun 2 is bought, then at button 3.
			if (PlayerState.self._trainCardNum[0] + PlayerState.self._trainCardNum[1] + PlayerState.self._trainCardNum[2] != 0) {
				_homePageButtonObjs[0].transform.SetParent(_guideCanvasImages[0].transform);
				_guideFingers[8].SetActive(true);
			}
			else if (PlayerState.self._gunIsBuy[2] == 0) {
				_homePageButtonObjs[2].transform.SetParent(_guideCanvasImages[0].transform);
				_guideFingers[1].SetActive(true);
			}
			else {
				_homePageButtonObjs[3].transform.SetParent(_guideCanvasImages[0].transform);
				_guideFingers[0].SetActive(true);
			}
		}


		// The click sound is skipped when `_isToSelectInterface` is true.
		if (PlayerState.self._isToSelectInterface == false) {
			audio.PlayOneShot(AudioControl.self._uiAudios[0]);
		}
			

		_homepage.SetActive(false);
		_gunShowPageObj.SetActive(true);
		// The equipped gun image rises from y -150 to 0 at a fixed z of -300.
		_equipedGunImage.GetComponent<TweenPosition>().from = new Vector3(0.0f , -150.0f , -300.0f);
		_equipedGunImage.GetComponent<TweenPosition>().to = new Vector3(0.0f , 0.0f , -300.0f);
		_equipedGunImage.GetComponent<TweenPosition>().ResetToBeginning();
		_equipedGunImage.GetComponent<TweenPosition>().PlayForward();
		DelayTweenPosition1();
		_downCanvasObj.SetActive(true);

		AppearPart1();

		// Returns the home page visuals to their start state: overlay images fully transparent,
		// blood and bullet objects at zero scale, side panels at x -1478 and 1000, logos 0, 1, 3
		// and 4 transparent and logo 2 disabled.
		_homePageAllImage.GetComponent<AutoAlphaChange>().enabled = false;
		_homePageAllImage.GetComponent<Image>().color = new Color(1.0f , 1.0f , 1.0f , 0.0f);
		_homePageGoldManImage.GetComponent<Image>().color = new Color(1.0f , 1.0f , 1.0f , 0.0f);
		_homePageGoldWomanImage.GetComponent<Image>().color = new Color(1.0f , 1.0f , 1.0f , 0.0f);
		_homePageWhiteManImage.GetComponent<Image>().color = new Color(1.0f , 1.0f , 1.0f , 0.0f);
		_homePageWhiteWomanImage.GetComponent<Image>().color = new Color(1.0f , 1.0f , 1.0f , 0.0f);


		_homePageBloodObj.GetComponent<RectTransform>().localScale = Vector3.zero;
		_homePageBulletObj.GetComponent<RectTransform>().localScale = Vector3.zero;
		_homePageBulletObj.GetComponent<AutoRotate>().enabled = false;
		_homePageLeftObj.GetComponent<RectTransform>().localPosition = new Vector3(-1478.0f , -35.0f , 0.0f);
		_homePageLeftObj.GetComponent<Image>().color = new Color(1.0f , 1.0f , 1.0f , 1.0f);
		_homePageRightObj.GetComponent<RectTransform>().localPosition = new Vector3(1000.0f , -35.0f , 0.0f);
		_homePageRightObj.GetComponent<Image>().color = new Color(1.0f , 1.0f , 1.0f , 1.0f);
		_homePageLogoObjs[0].GetComponent<Image>().color = new Color(1.0f , 1.0f , 1.0f , 0.0f);
		_homePageLogoObjs[1].GetComponent<Image>().color = new Color(1.0f , 1.0f , 1.0f , 0.0f);
		_homePageLogoObjs[3].GetComponent<Image>().color = new Color(1.0f , 1.0f , 1.0f , 0.0f);
		_homePageLogoObjs[4].GetComponent<Image>().color = new Color(1.0f , 1.0f , 1.0f , 0.0f);
		_homePageLogoObjs[2].SetActive(false);
		_homePageElectronicEffect.GetComponent<HideSuper>().m_timer = 0.0f;
		_homePageElectronicEffect.SetActive(false);
		_homePagePlayBtnObjs.SetActive(false);

		// A non-zero `_willEquipmentGunId` marks a queued equip. The id is copied before the field
		// is zeroed, the target slot is cleared to -1 before EquipmentGunState1 runs, and the
		// result is saved.
		if (PlayerState.self._willEquipmentGunId != 0) {
			int equipedGunId = PlayerState.self._willEquipmentGunId;
			PlayerState.self._weaponGrovee2[PlayerState.self._willEquipmentPos].gunId = -1;
			EquipmentGunState1(PlayerState.self._willEquipmentGunId);
			PlayerState.self._willEquipmentGunId = 0;
			PlayerState.self.CurDataSave();
			// New mark 2 appears only for a bought gun whose grade is below both the role grade
			// and its rank cap of rank × 15 + 30; at rank 1 the cap is 45, so grade 40 with role
			// grade 50 shows it.
			if (PlayerState.self._gunIsBuy[equipedGunId] == 1 && PlayerState.self._gunCurrentGrade[equipedGunId] < PlayerState.self._gradeOfRole && PlayerState.self._gunCurrentGrade[equipedGunId] < PlayerState.self._gunCurrentRank[equipedGunId] * 15 + 30) {
				_newMarks[2].SetActive(true);
			}
		}

	}

	/// <summary>
	/// Does nothing unless `_canActiveOtherBtn` is set. It restores the four home buttons to fixed
	/// positions, undoing DelayTweenPosition1, hides both role models, starts DelayCallImageMove
	/// and collapses every settings button to zero scale.
	/// </summary>
	public void ToHomePage()
	{
		if (_canActiveOtherBtn) {
			audio.PlayOneShot(AudioControl.self._uiAudios[1]);
			PlayerState.self._isToSelectInterface = false;
			_homePageButtonObjs[0].GetComponent<RectTransform>().localPosition = new Vector3(785.0f , 200.0f , -605.0f);
			_homePageButtonObjs[1].GetComponent<RectTransform>().localPosition = new Vector3(785.0f , 82.0f , -605.0f);
			_homePageButtonObjs[2].GetComponent<RectTransform>().localPosition = new Vector3(775.0f , -36.0f , -605.0f);
			_homePageButtonObjs[3].GetComponent<RectTransform>().localPosition = new Vector3(754.0f , -227.0f , -605.0f);
			_gunShowPageObj.SetActive(false);
			DisappearPart1();

			DisappearPlayer(_manPlayer[PlayerState.self._idOfShowRoleInfo]);
			DisappearPlayer(_manPlayer[1 - PlayerState.self._idOfShowRoleInfo]);

			StartCoroutine(DelayCallImageMove());

			_homepage.SetActive(true);
			_canShow = true;
			for (int i = 0; i < _setBtns.Length; i++) {
				_setBtns[i].GetComponent<RectTransform>().localScale = Vector3.zero;
			}
		}
	}

	/// <summary>
	/// Treats `_interfaceId` as a stack: the last entry is the screen being left and Count - 2 is
	/// the destination, so at least two entries are required. Every check below reads the old top,
	/// which is popped only at the end.
	/// </summary>
	public void BackToUpLevelInterface()
	{
		for (int i = 0; i < _manPlayer.Length; i++) {
			_manPlayer[i].transform.eulerAngles = new Vector3(0.0f , -180.0f , 0.0f);
		}
		audio.PlayOneShot(AudioControl.self._uiAudios[1]);

		// Leaving the bag restores the head portrait button; before step 3 of the tutorial the
		// highlight moves from button 2 back to button 3 with finger 0.
		if (_interfaceId[_interfaceId.Count - 1] == _BagPag) {
			_headPortraitbtnObj.SetActive(true);
			if (PlayerState.self._guideId < 3) {
				_homePageButtonObjs[2].transform.SetParent(_part3Obj.transform);
				_homePageButtonObjs[3].transform.SetParent(_guideCanvasImages[0].transform);
				_guideFingers[1].SetActive(false);
				_guideFingers[8].SetActive(false);
				_guideFingers[0].SetActive(true);
			}
		}
		// Leaving the role page resets `_idOfShowRoleInfo` to the equipped role. If several flags
		// are 1, the last one wins; the value is saved on each match.
		if (_interfaceId[_interfaceId.Count - 1] == _rolePage) {
			if (PlayerState.self._guideId == 2) {
				_homePageButtonObjs[0].transform.SetParent(_part3Obj.transform);
				_homePageButtonObjs[2].transform.SetParent(_guideCanvasImages[0].transform);
				_guideFingers[8].SetActive(false);
				_guideFingers[1].SetActive(true);
			}
			for (int i = 0; i < PlayerState.self._roleEquiped.Length; i++) {
				if (PlayerState.self._roleEquiped[i] == 1) {
					PlayerState.self._idOfShowRoleInfo = i;
					PlayerState.self.CurDataSave();
				}
			}
		}
		// The task page is never deactivated; its panels go back to parked positions and its grid
		// cell size to 800×148. Any other current screen is simply turned off.
		if (_interfaceId[_interfaceId.Count - 1] == _taskObj) {
			_taskObj.GetComponent<AchievementInfo>()._rightPart.GetComponent<RectTransform>().localPosition = new Vector3(1120.0f , -60.0f , 0.0f);
			_taskObj.GetComponent<AchievementInfo>()._unAchievedPageBtn.GetComponent<RectTransform>().localPosition = new Vector3(-800.0f , 167.0f , 0.0f);
			_taskObj.GetComponent<AchievementInfo>()._achievedPageBtn.GetComponent<RectTransform>().localPosition = new Vector3(-800.0f , 73.0f , 0.0f);
			AchievementController.self._unAchievementGrid.GetComponent<GridLayoutGroup>().cellSize = new Vector2(800.0f ,148.0f);
		}
		else {
			_interfaceId[_interfaceId.Count - 1].SetActive(false);
		}
		// When the VIP page is left, the screen beneath is not reactivated, because
		// ToEveryInterface leaves that screen active when it opens the VIP page.
		if (_interfaceId[_interfaceId.Count - 1] != TimeAboutScript.self._vipPage) {
			_interfaceId[_interfaceId.Count - 2].SetActive(true);
		}
		// Returning to the task page repeats the slide-in and re-sorts achievements, as opening it
		// does.
		if (_interfaceId[_interfaceId.Count - 2] == _taskObj) {
			MoveTaskInterface(_taskObj.GetComponent<AchievementInfo>()._rightPart , 1120.0f , 80.0f);
			MoveTaskInterface(_taskObj.GetComponent<AchievementInfo>()._unAchievedPageBtn , -800.0f , -422.0f);
			MoveTaskInterface(_taskObj.GetComponent<AchievementInfo>()._achievedPageBtn , -800.0f , -422.0f);
			AchievementController.self.SortAchievemnt();
		}
		// In tutorial step 2 the back button of the upgrade info page is moved under guide canvas
		// 6, and finger 15 is swapped for 19. Gun models stay visible only on this destination.
		if (_interfaceId[_interfaceId.Count - 2] == _gunInfomationUpgradePageObj) {
			if (PlayerState.self._guideId == 2) {
				_upgradeInterfaceGunInfomationObj.GetComponent<GunInfo>()._copyUpgradeBtn.SetActive(false);
				_upgradeInterfaceGunInfomationObj.GetComponent<GunInfo>()._backBtn.transform.SetParent(_guideCanvasImages[6].transform);
				_guideFingers[15].SetActive(false);
				_guideFingers[19].SetActive(true);
			}
			UpgradeInterfaceShowGunInfomation(_oldGunId);
		}
		else {
			for (int i = 0; i < _gunModels.Length; i++) {
				_gunModels[i].SetActive(false);
			}
		}

		if (_interfaceId[_interfaceId.Count - 1] == _shopPageObj && _interfaceId[_interfaceId.Count - 2] == _UpgradePageObj) {
			ToUpgradeInterface();
		}
		// The cost label turns red when current gold is below `_usedGold`, otherwise white.
		if (_interfaceId[_interfaceId.Count - 2] == _UpgradePageObj) {
			if (PlayerState.self._goldNum < _usedGold) {
				_UpgradePageObj.GetComponent<GunInfo>()._usedGold.GetComponent<Text>().color = Color.red;
			}
			else {
				_UpgradePageObj.GetComponent<GunInfo>()._usedGold.GetComponent<Text>().color = Color.white;
			}
		}
		if (_interfaceId[_interfaceId.Count - 2] == _rolePage) {
				RoleInterfaceInfomationShow();
		}
		if (_interfaceId[_interfaceId.Count - 2] == _BagPag) {
			_headPortraitbtnObj.SetActive(false);
		}
		// A destination's tag decides whether the shared part-1 UI is shown or hidden.
		if (_interfaceId[_interfaceId.Count - 2].tag == "AppearPart1") {
			AppearPart1();
		}
		else if (_interfaceId[_interfaceId.Count - 2].tag == "DisappearPart1") {
			DisappearPart1();
		}
		// Returning to the gun show page rebuilds the role lights and model placement as
		// HomePagePlayGame does. Any other destination hides the shown role and the bottom canvas.
		if (_interfaceId[_interfaceId.Count - 2] == _gunShowPageObj) {
			PlayerState.self.CurDataGet();
			_roleLights[PlayerState.self._idOfShowRoleInfo].SetActive(true);
			_roleLights[1 - PlayerState.self._idOfShowRoleInfo].SetActive(false);
			_roleLights[PlayerState.self._idOfShowRoleInfo].GetComponent<RectTransform>().sizeDelta = new Vector2(500.0f , 937.0f);
			_exchangeRoleLightId = PlayerState.self._idOfShowRoleInfo;
			ChangeRoleShade();
			if (PlayerState.self._idOfShowRoleInfo == 0) {
				AppearPlayerPlace1(_manPlayer[0]);
				AppearPlayerPlace6(_manPlayer[1]);
			}
			else {
				AppearPlayerPlace4(_manPlayer[1]);
				AppearPlayerPlace5(_manPlayer[0]);
			}
			_downCanvasObj.SetActive(true);
		}
		else {
			DisappearPlayer(_manPlayer[PlayerState.self._idOfShowRoleInfo]);
			_downCanvasObj.SetActive(false);
		}
		if (_interfaceId[_interfaceId.Count - 2] == _rolePage) {
			AppearPlayerPlace2(_manPlayer[PlayerState.self._idOfShowRoleInfo]);
		}
		if (_interfaceId[_interfaceId.Count - 2] == _prepareStartGamePage1) {
			_prepareStartGamePage2.GetComponent<LevelInfo>()._buyRoleBtn.SetActive(false);
			_prepareStartGamePage2.GetComponent<LevelInfo>()._startGameBtn.SetActive(true);
		}
		// The current chapter panel is parked at y 792 when the chapter select screen is left.
		if (_interfaceId[_interfaceId.Count - 1] == _fightChooseLevelObj) {
			_chooseLevelChapterObjs[_chooseLevelChapterId].GetComponent<RectTransform>().localPosition = new Vector3(100.0f , 792.0f , 0.0f);
		}
		if (_interfaceId[_interfaceId.Count - 2] == _fightChooseLevelObj) {
			SlideChapter.self._canSlide = false;
			for (int i = 0; i < _prepareStartGamePage1.GetComponent<LevelInfo>()._rewardThingsImage.Length; i++) {
				_prepareStartGamePage1.GetComponent<LevelInfo>()._rewardThingsImage[i].gameObject.SetActive(false);
			}
		}
		// On returning to prepare page 2, tutorial step 2 highlights its start button with finger
		// 7 instead of 14. The other role model is parked off to the side at x 1400.
		if (_interfaceId[_interfaceId.Count - 2] == _prepareStartGamePage2) {
			_prepareStartGamePage2.GetComponent<LevelInfo>()._buyRoleBtn.SetActive(false);
			_prepareStartGamePage2.GetComponent<LevelInfo>()._startGameBtn.SetActive(true);
			PlayerState.self.CurDataGet();
			if (PlayerState.self._guideId == 2) {
				_prepareStartGamePage2.GetComponent<LevelInfo>()._copyUpgradeBtn.SetActive(false);
				_prepareStartGamePage2.GetComponent<LevelInfo>()._startGameBtn.transform.SetParent(_guideCanvasImages[3].transform);
				_guideFingers[7].SetActive(true);
				_guideFingers[14].SetActive(false);
			}
			AppearPlayerPlace3(_manPlayer[PlayerState.self._idOfShowRoleInfo]);
			_manPlayer[1 - PlayerState.self._idOfShowRoleInfo].transform.localPosition = new Vector3(1400.0f , -575.0f , -250.0f); 

			// Damage shown is base × (1 + 0.1 × grade) × (1 + 0.05 × rank flag), truncated; base
			// 100, grade 5 and flag 1 give 150 × 1.05 = 157.5, shown as 157.
			for (int i = 0; i < _bagInterfaceGunObjs.Length; i++) {
				if (PlayerState.self._gunIsBuy[i] == 1) {
					_haveBuiedGunObjs[i].GetComponent<GunInfo>().Name.text = self._gunsName[i].text;
					_haveBuiedGunObjs[i].GetComponent<GunInfo>()._currentGunGrade.text = PlayerState.self._gunCurrentGrade[i].ToString();
					_haveBuiedGunObjs[i].GetComponent<GunInfo>().Damage.text = ((int)((GunDataManager.self.gundata[i].gunDamage + GunDataManager.self.gundata[i].gunDamage * 0.1 * PlayerState.self._gunCurrentGrade[i]) * (1.0f + PlayerState.self._isArriveRank[i] * 0.05f))).ToString();
				}
			}
		}

		if (_interfaceId[_interfaceId.Count - 2] == _gunDetailPageObj) {
			AppearPlayerPlace1(_manPlayer[PlayerState.self._idOfShowRoleInfo]);
			MainGunImageToGunDetail(_weaponTypeId);
		}
			
		// Pops the top entry. Remove takes the first match, which is the top because
		// ToEveryInterface moves an existing entry to the end instead of adding a duplicate.
		_interfaceId.Remove(_interfaceId[_interfaceId.Count - 1]);
	}

	/// <summary>
	/// Opens `_interfaceObjs[id]` over the current top of `_interfaceId`, only while both
	/// `_canExchangePlayer` and `_canActiveOtherBtn` are set. The list must be non-empty, since its
	/// last entry is read straight away.
	/// </summary>
	public void ToEveryInterface(int id)
	{
		if (_canExchangePlayer && _canActiveOtherBtn) {
		for (int i = 0; i < _manPlayer.Length; i++) {
			_manPlayer[i].transform.eulerAngles = new Vector3(0.0f , -180.0f , 0.0f);
		}
		DisappearPlayer(_manPlayer[1 - PlayerState.self._idOfShowRoleInfo]);
		// The task page is parked rather than turned off. Opening the VIP page leaves the current
		// screen active, so the VIP page lies over it.
		if (_interfaceId[_interfaceId.Count - 1] == _taskObj && _interfaceObjs[id] != TimeAboutScript.self._vipPage) {
			_taskObj.GetComponent<AchievementInfo>()._rightPart.GetComponent<RectTransform>().localPosition = new Vector3(1120.0f , -60.0f , 0.0f);
			_taskObj.GetComponent<AchievementInfo>()._unAchievedPageBtn.GetComponent<RectTransform>().localPosition = new Vector3(-800.0f , 167.0f , 0.0f);
			_taskObj.GetComponent<AchievementInfo>()._achievedPageBtn.GetComponent<RectTransform>().localPosition = new Vector3(-800.0f , 73.0f , 0.0f);
			AchievementController.self._unAchievementGrid.GetComponent<GridLayoutGroup>().cellSize = new Vector2(800.0f ,148.0f);
		}
		else {
			if (_interfaceObjs[id] != TimeAboutScript.self._vipPage) {
				_interfaceId[_interfaceId.Count - 1].SetActive(false);
			}
		}
		// Opening the task page blocks `_canEscActivel` for 0.21 seconds while its panels slide
		// in.
		if (_interfaceObjs[id] == _taskObj) {
			_canEscActivel = false;
			StartCoroutine(DelaySetCanActiveOtherBtn(0.21f));
			audio.PlayOneShot(AudioControl.self._uiAudios[4]);
			AchievementController.self.SortAchievemnt();
			MoveTaskInterface(_taskObj.GetComponent<AchievementInfo>()._rightPart , 1120.0f , 80.0f);
			MoveTaskInterface(_taskObj.GetComponent<AchievementInfo>()._unAchievedPageBtn , -800.0f , -422.0f);
			MoveTaskInterface(_taskObj.GetComponent<AchievementInfo>()._achievedPageBtn , -800.0f , -422.0f);
		}
		_interfaceObjs[id].SetActive(true);
		if (_interfaceObjs[id] == _shopPageObj) {
			audio.PlayOneShot(AudioControl.self._uiAudios[4]);
			ChangeInterfaceScale(_shopPageObj);
		}
		// Gun models stay enabled only when the upgrade info page is the target.
		if (_interfaceObjs[id] != _gunInfomationUpgradePageObj) {
			for (int i = 0; i < _gunModels.Length; i++) {
				_gunModels[i].SetActive(false);
			}
		}
		if (_interfaceObjs[id] == _BagPag) {
			audio.PlayOneShot(AudioControl.self._uiAudios[4]);
			_headPortraitbtnObj.SetActive(false);
			// Tutorial step 1 highlights the buy button of gun 1 with finger 2. Step 2 first
			// switches the bag to gun type 2, then highlights gun 2's buy button with finger 11.
			if (PlayerState.self._guideId == 1) {
				_guideCanvasImages[4].SetActive(true);
				_bagInterfaceGunObjs[1].GetComponent<GunInfo>().BuyBtn.transform.SetParent(_guideCanvasImages[4].transform);
				_guideFingers[2].SetActive(true);
			}
			else if (PlayerState.self._guideId == 2) {
				BagInterfaceGunTypeBtnsFun(2);
				_guideCanvasImages[4].SetActive(true);
				_bagInterfaceGunObjs[2].GetComponent<GunInfo>().BuyBtn.transform.SetParent(_guideCanvasImages[4].transform);
				_guideFingers[11].SetActive(true);
			}
		}
		if (_interfaceObjs[id] == _gunDetailPageObj) {
			PlayerState.self.CurDataGet();
			audio.PlayOneShot(AudioControl.self._uiAudios[5]);
			AppearPlayerPlace1(_manPlayer[PlayerState.self._idOfShowRoleInfo]);
			DisappearPlayer(_manPlayer[1 - PlayerState.self._idOfShowRoleInfo]);
			_downCanvasObj.SetActive(true);
		}
		else {
			DisappearPlayer(_manPlayer[PlayerState.self._idOfShowRoleInfo]);
			_downCanvasObj.SetActive(false);
		}
		if (_interfaceObjs[id] == _rolePage) {
			PlayerState.self.CurDataGet();
			// With `_isShowRole` set, the role model is placed at (-84, -575, -250) at scale 170.
			if (_isShowRole) {
				ChangeRolePosition(_manPlayer[PlayerState.self._idOfShowRoleInfo] , -84.0f , -575.0f , -250.0f , -84.0f , -575.0f , -250.0f);
				ChangeRoleScale(_manPlayer[PlayerState.self._idOfShowRoleInfo] , 170.0f , 170.0f , 170.0f , 170.0f , 170.0f , 170.0f);
			}
			audio.PlayOneShot(AudioControl.self._uiAudios[4]);
			if (PlayerState.self._guideId == 2) {
				_guideCanvasImages[5].SetActive(true);
				_rolePage.GetComponent<RoleInfo>()._roleTrainBtn.transform.SetParent(_guideCanvasImages[5].transform);
				_guideFingers[9].SetActive(true);
			}
				ChangeInterfaceRotation(_rolePage.transform.FindChild("LeftPart").gameObject);
			AppearPlayerPlace2(_manPlayer[PlayerState.self._idOfShowRoleInfo]);
			// Role 0 shows only the right arrow and role 1 only the left, so the arrows step
			// between the two roles.
			for (int i = 0; i < PlayerState.self._roleEquiped.Length; i++) {
				if (PlayerState.self._roleEquiped[i] == 1) {
					PlayerState.self._idOfShowRoleInfo = i;
					PlayerState.self.CurDataSave();
					if (i == 0) {
						_rolePage.GetComponent<RoleInfo>()._roleLeftArrowBtn.SetActive(false);
						_rolePage.GetComponent<RoleInfo>()._roleRightArrowBtn.SetActive(true);
					}
					else {
						_rolePage.GetComponent<RoleInfo>()._roleLeftArrowBtn.SetActive(true);
						_rolePage.GetComponent<RoleInfo>()._roleRightArrowBtn.SetActive(false);
					}
				}
			}
			RoleInterfaceInfomationShow();
		}
		// Leaving the gun show page sets the first material of every role renderer to the shader
		// found as "Unlit/Texture".
		if (_interfaceId[_interfaceId.Count - 1] == _gunShowPageObj) {
			for (int i = 0; i < _womanRender.Length; i++) {
				_womanRender[i].renderer.materials[0].shader = Shader.Find("Unlit/Texture");
			}
			for (int i = 0; i < _manRender.Length; i++) {
				_manRender[i].renderer.materials[0].shader = Shader.Find("Unlit/Texture");
			}
		}

		// Prepare page 2 registers PrepareStartGame2Back as its back action; every other screen
		// registers BackToUpLevelInterface.
		if (_interfaceObjs[id] == _prepareStartGamePage2) {
			AddPageFun(PrepareStartGame2Back);
			PlayerState.self.CurDataGet();
			AppearPlayerPlace3(_manPlayer[PlayerState.self._idOfShowRoleInfo]);
			_manPlayer[1 - PlayerState.self._idOfShowRoleInfo].transform.localPosition = new Vector3(1400.0f , -575.0f , -250.0f); 

			for (int i = 0; i < _bagInterfaceGunObjs.Length; i++) {
				if (PlayerState.self._gunIsBuy[i] == 1) {
					_haveBuiedGunObjs[i].GetComponent<GunInfo>().Name.text = self._gunsName[i].text;
					_haveBuiedGunObjs[i].GetComponent<GunInfo>()._currentGunGrade.text = PlayerState.self._gunCurrentGrade[i].ToString();
					_haveBuiedGunObjs[i].GetComponent<GunInfo>().Damage.text = ((int)((GunDataManager.self.gundata[i].gunDamage + GunDataManager.self.gundata[i].gunDamage * 0.1 * PlayerState.self._gunCurrentGrade[i]) * (1.0f + PlayerState.self._isArriveRank[i] * 0.05f))).ToString();
				}
			}
		}
		else {
			AddPageFun(BackToUpLevelInterface);
		}
		// Reopening the diamond page while it is already on top skips the sound and scale-in and
		// drops the last `_forwardPages` entry instead.
		if (_interfaceObjs[id] == _diamondPage) {
			if (_interfaceId[_interfaceId.Count - 1] != _diamondPage) {
				audio.PlayOneShot(AudioControl.self._uiAudios[4]);
				_headPortraitbtnObj.SetActive(true);
				ChangeInterfaceScale(_diamondPage);
			}
			else {
				_forwardPages.Remove(_forwardPages[_forwardPages.Count - 1]);
			}
		}
		if (_interfaceObjs[id].tag == "AppearPart1") {
			AppearPart1();
		}
		else if (_interfaceObjs[id].tag == "DisappearPart1") {
			DisappearPart1();
		}
		if (_interfaceObjs[id] == _fightChooseLevelObj) {
			SlideChapter.self._canSlide = false;
			ToFightInterface();
		}
			// Updates the history: a target not found by the last index is appended, while a
			// target found at i has later entries shifted down and is placed last. For example
			// [Home, Bag, Shop] opening Bag becomes [Home, Shop, Bag]. After an append, the next
			// pass meets the new last entry and leaves it in place.
			for (int i = 0; i < _interfaceId.Count; i++) {
				if (_interfaceId[i] != _interfaceObjs[id]) {
					if (i != _interfaceId.Count - 1)
						continue;
					_interfaceId.Add(_interfaceObjs[id]);
				}
				else if (_interfaceId[i] == _interfaceObjs[id]) {
					GameObject tempInterface = _interfaceId[i];
					for (int j = i; j < _interfaceId.Count - 1; j++) {
						_interfaceId[j] = _interfaceId[j + 1];
					}
					_interfaceId[_interfaceId.Count - 1] = tempInterface;
				}
			}
		}
	}

	/// <summary>
	/// Pops in from double size down to normal scale, restarting any running tween.
	/// </summary>
	public void ChangeGotThingInterfaceScale(GameObject go)
	{
		go.GetComponent<TweenScale>().from = new Vector3(2.0f , 2.0f , 2.0f);
		go.GetComponent<TweenScale>().to = Vector3.one;
		go.GetComponent<TweenScale>().ResetToBeginning();
		go.GetComponent<TweenScale>().PlayForward();
	}

	/// <summary>
	/// Grows from nothing to normal scale, restarting any running tween.
	/// </summary>
	public void ChangeInterfaceScale(GameObject go)
	{
		go.GetComponent<TweenScale>().from = Vector3.zero;
		go.GetComponent<TweenScale>().to = Vector3.one; 
		go.GetComponent<TweenScale>().ResetToBeginning();
		go.GetComponent<TweenScale>().PlayForward();
	}
	
}
