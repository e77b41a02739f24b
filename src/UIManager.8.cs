/*
 * Handles the VIP and gun gift purchases, role level-ups, switching between the two roles and
 * cycling their weapon poses, the timed home-page intro animation, the delayed gift popup and the
 * button press effect. Each purchase hands Payment.self.SetBuy a product id and a callback, and
 * that callback sets the owned flags on the shared PlayerState.self, syncs the buy, bought and
 * equip buttons, checks achievements, saves, and then passes a ChargeLog to ChargeControl. The
 * intro is a chain of coroutines started by name, where each waits and then starts the next ones.
 * PlayerAction keeps its own cross-call state in _exchangeRoleLightId, _canActiveOtherBtn and
 * _gunTypeIdOfClickPlayer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using LitJson;
using UnityEngine.EventSystems;

public partial class UIManager : MonoBehaviour {

	/// <summary>
	/// Only the callback given to Payment.self.SetBuy with product 14 changes state, so nothing
	/// below runs until Payment invokes it.
	/// </summary>
	public void BuyVip () {

        Payment.self.SetBuy(14, () => {
			GetThingPageEscFun(GetVipGiftDoneBtnFun);
			PlayerState.self._isBuyVIP = 1;
			// Gift slots 0 and 4 both stand for the VIP offer, so both are flagged and hidden.
			// _fourGiftsIsBuy[0] is the flag DelayShowGiftPage checks before it pops up the VIP
			// page.
			PlayerState.self._giftsIsHaveBuy[0] = 1;
            PlayerState.self._giftsIsHaveBuy[4] = 1;
            _giftsBtn [0].SetActive (false);
            _giftsBtn [4].SetActive (false);
			PlayerState.self._fourGiftsIsBuy[0] = 1;

			TimeAboutScript.self._vipPage.GetComponent<RoleInfo>()._vipBuyBtn.SetActive(false);
			TimeAboutScript.self._vipPage.GetComponent<RoleInfo>()._vipBuiedBtn.SetActive(true);

			GetVipGiftShowInfo();

			// Gun 12 is marked owned before HaveBuiedGunFun, the grid refresh and the sort, so
			// those calls already see it as bought.
			PlayerState.self._gunIsBuy[12] = 1;
			HaveBuiedGunFun(12);
			PrepareInterface2GunGridControl ();
			SortHaveBuiedGun ();
			SetDiamondAdd (100000);

			// Brings every view of gun 12 in line with ownership: the bag entry, the
			// recommended-gun buttons on the prepare page and the upgrade info panel.
			_bagInterfaceGunObjs[12].GetComponent<GunInfo>().BuyBtn.SetActive(false);
			_bagInterfaceGunObjs[12].GetComponent<GunInfo>().EquipmentBtn.SetActive(true);

			_prepareStartGamePage1.GetComponent<LevelInfo>()._recommendGunBuiedBtn.SetActive(true);
			_prepareStartGamePage1.GetComponent<LevelInfo>()._recommendGunBuyBtn.SetActive(false);

			_upgradeInterfaceGunInfomationObj.GetComponent<GunInfo>().BuyBtn.SetActive(false);
			_upgradeInterfaceGunInfomationObj.GetComponent<GunInfo>().UpgradeBtn.SetActive(true);
			_upgradeInterfaceGunInfomationObj.GetComponent<GunInfo>().AdvanceBtn.SetActive(true);


            // Runs only while achievement slot 1 is still 0, so the VIP achievement and its popup
            // are not triggered again once that slot has changed.
            if (PlayerState.self._achievementState[1] == 0)
            {
                AchievementController.self.VIPAchievement();
                ShowAchievedInterface();
            }

			// The owned-gun count goes up only while achievement 7 is still 0. Once that slot is
			// set, this grant no longer adds to _numOfHavedGun.
			if (PlayerState.self._achievementState[7] == 0) {
				++PlayerState.self._numOfHavedGun;
				AchievementController.self.HavedGunNumAchievement();

				ShowAchievedInterface();
			}



            AchievementController.self.SortAchievemnt();

            // Shows the upgrade mark when gun 12's grade is below both the role grade and its rank
            // cap of rank*15+30. Example: rank 2 gives a cap of 60, so grade 45 with role grade 50
            // shows the mark, while grade 50 with role grade 50 does not.
            if (PlayerState.self._gunIsBuy[12] == 1 && PlayerState.self._gunCurrentGrade[12] < PlayerState.self._gradeOfRole && PlayerState.self._gunCurrentGrade[12] < PlayerState.self._gunCurrentRank[12] * 15 + 30)
            {
                _newMarks[2].SetActive(true);
            }

			// State is saved before ChargeControl records the charge.
			PlayerState.self.CurDataSave();

			// uiPos 6 goes with product 14 here, and the gun gift uses uiPos 7 with product 15.
			var log = new ChargeLog();
			log.uiPos = 6;
			PlayerState.self.ChargeControl(14, log);
        });
	}

	/// <summary>
	/// Applies the same VIP grant as the BuyVip callback, including gun 12 and the 100000 diamonds.
	/// It skips Payment, GetThingPageEscFun and ChargeControl, and it saves at the end.
	/// </summary>
	public void ShowVipThings () {
		PlayerState.self._isBuyVIP = 1;
		PlayerState.self._giftsIsHaveBuy[0] = 1;
        PlayerState.self._giftsIsHaveBuy[4] = 1;
        _giftsBtn [0].SetActive (false);
        _giftsBtn [4].SetActive (false);
		PlayerState.self._fourGiftsIsBuy[0] = 1;

		TimeAboutScript.self._vipPage.GetComponent<RoleInfo>()._vipBuyBtn.SetActive(false);
		TimeAboutScript.self._vipPage.GetComponent<RoleInfo>()._vipBuiedBtn.SetActive(true);

		GetVipGiftShowInfo();

		PlayerState.self._gunIsBuy[12] = 1;
		HaveBuiedGunFun(12);
		PrepareInterface2GunGridControl ();
		SortHaveBuiedGun ();
		SetDiamondAdd (100000);

		_bagInterfaceGunObjs[12].GetComponent<GunInfo>().BuyBtn.SetActive(false);
		_bagInterfaceGunObjs[12].GetComponent<GunInfo>().EquipmentBtn.SetActive(true);

		_prepareStartGamePage1.GetComponent<LevelInfo>()._recommendGunBuiedBtn.SetActive(true);
		_prepareStartGamePage1.GetComponent<LevelInfo>()._recommendGunBuyBtn.SetActive(false);

		_upgradeInterfaceGunInfomationObj.GetComponent<GunInfo>().BuyBtn.SetActive(false);
		_upgradeInterfaceGunInfomationObj.GetComponent<GunInfo>().UpgradeBtn.SetActive(true);
		_upgradeInterfaceGunInfomationObj.GetComponent<GunInfo>().AdvanceBtn.SetActive(true);


		if (PlayerState.self._achievementState[1] == 0)
		{
			AchievementController.self.VIPAchievement();
			ShowAchievedInterface();
		}

		if (PlayerState.self._achievementState[7] == 0) {
			++PlayerState.self._numOfHavedGun;
			AchievementController.self.HavedGunNumAchievement();

			ShowAchievedInterface();
		}



		AchievementController.self.SortAchievemnt();

		if (PlayerState.self._gunIsBuy[12] == 1 && PlayerState.self._gunCurrentGrade[12] < PlayerState.self._gradeOfRole && PlayerState.self._gunCurrentGrade[12] < PlayerState.self._gunCurrentRank[12] * 15 + 30)
		{
			_newMarks[2].SetActive(true);
		}

		PlayerState.self.CurDataSave();



	}

	/// <summary>
	/// Also registered through AddPageFun by DelayShowGiftPage when the VIP popup is the one shown.
	/// </summary>
	public void ExitVipPage () {
		TimeAboutScript.self._vipPage.SetActive(false);
		GetComponent<AudioSource>().PlayOneShot(AudioControl.self._uiAudios[1]);
	}

	/// <summary>
	/// Levels the role up while its stored experience covers the next level's cost of 500 +
	/// (grade+1)*20. Example: grade 10 with 1300 exp pays 720, leaving grade 11 with 580. The next
	/// cost is 740, so the loop stops with the bar at 580/740 ≈ 0.78. The counter i starts at the
	/// current grade and rises once per level gained, so the grade never passes 120.
	/// </summary>
	public void RoleUpgrade () {

		for (int i = PlayerState.self._gradeOfRole; i < 120; i++) {
			if (PlayerState.self._currentSchduleExpOfRole >= 500 + (PlayerState.self._gradeOfRole + 1) * 20) {
				PlayerState.self._currentSchduleExpOfRole -= 500 + (PlayerState.self._gradeOfRole + 1) * 20;
				PlayerState.self._gradeOfRole++;
                // Checked after every single level gained, so a multi-level jump can call
                // PromoteRoleGradeAchievement several times while slot 56 is still 0.
                if (PlayerState.self._achievementState[56] == 0)
                {
                    AchievementController.self.PromoteRoleGradeAchievement();
                    ShowAchievedInterface();
                }
				// At grade 120 the bar is emptied. i then reaches 120 and the loop exits, so the
				// else branch never overwrites this fill.
				if (PlayerState.self._gradeOfRole == 120) {
					_part1Obj.GetComponent<RoleInfo>()._currentSchduleExpOfRole.fillAmount = 0;
				}
			} else {
				// Multiplying by 1.0f makes the division a float one. Integer division would
				// always give 0 while the exp is below the cost.
				_part1Obj.GetComponent<RoleInfo>()._currentSchduleExpOfRole.fillAmount = PlayerState.self._currentSchduleExpOfRole * 1.0f / (500 + (PlayerState.self._gradeOfRole + 1) * 20);
				break;
			}
		}

		// The label and the save run even when no level was gained.
		_part1Obj.GetComponent<RoleInfo>()._gradeOfRole.text = PlayerState.self._gradeOfRole.ToString();

		PlayerState.self.CurDataSave();
	}

	/// <summary>
	/// Moves the role off to x -1100 at once, with no tween, at the same 170 scale used for the
	/// front spot.
	/// </summary>
	public void DisappearPlayer (GameObject go) {
		go.transform.localPosition = new Vector3(-1100, -575, -250);
		go.transform.localScale = new Vector3(170, 170, 170);
	}

	/// <summary>
	/// Gives identical from and to values to ChangeRolePosition and ChangeRoleScale, which places
	/// the role without visible motion. Places 2 and 3 set the transform directly instead.
	/// </summary>
	public void AppearPlayerPlace1 (GameObject go) {
		ChangeRolePosition(go, -286, -575, -250, -286, -575, -250);
		ChangeRoleScale(go, 170, 170, 170, 170, 170, 170);

	}

	public void AppearPlayerPlace2 (GameObject go) {
		go.transform.localPosition = new Vector3(-84, -575, -250);
		go.transform.localScale = new Vector3(170, 170, 170);
	}

	public void AppearPlayerPlace3 (GameObject go) {
		go.transform.localPosition = new Vector3(221, -575, -250);
		go.transform.localScale = new Vector3(170, 170, 170);
	}

	public void AppearPlayerPlace4 (GameObject go) {
		ChangeRolePosition(go, 250, -575, -250, 250, -575, -250);
		ChangeRoleScale(go, 170, 170, 170, 170, 170, 170);

	}

	/// <summary>
	/// Places 5 and 6 use y -240 and scale 100, the back spot that PlayerAction moves the
	/// unselected role to. Places 1 and 4 use y -575 and scale 170, the front spot.
	/// </summary>
	public void AppearPlayerPlace5 (GameObject go) {
		ChangeRolePosition(go, -286, -240, -250, -286, -240, -250);
		ChangeRoleScale(go, 100, 100, 100, 100, 100, 100);
	}

	public void AppearPlayerPlace6 (GameObject go) {
		ChangeRolePosition(go, 250, -240, -250, 250, -240, -250);
		ChangeRoleScale(go, 100, 100, 100, 100, 100, 100);
	}

	/// <summary>
	/// id must be 0 or 1, since the other role is always 1 - id. State is reloaded with CurDataGet
	/// before reading ownership, and the role is equipped and saved only if it has been bought.
	/// </summary>
	public void PlayerAction (int id) {

		PlayerState.self.CurDataGet();
		_gunShowPageObj.GetComponent<EquipedState1GunInfo>()._roleInfoObjs[id].SetActive(true);
		_gunShowPageObj.GetComponent<EquipedState1GunInfo>()._roleInfoObjs[1 - id].SetActive(false);



		if (PlayerState.self._roleIsBuy[id] == 1) {
			PlayerState.self._idOfShowRoleInfo = id;
			PlayerState.self._roleEquiped[id] = 1;
			PlayerState.self._roleEquiped[1 - id] = 0;


			ShowRoleHeadImage();

			PlayerState.self.CurDataSave();
		}
	

		// Runs only when the clicked role differs from the currently lit one. It widens the light
		// of the other role to 500, collapses the clicked role's light to 0 and blocks other
		// buttons until DelayChangeActiveOtherBtn re-enables them 0.3 s later.
		if (_exchangeRoleLightId != id) {
			_canActiveOtherBtn = false;
			_exchangeRoleLightId = id;
			_isShowRoleLight = true;
			_roleLights[1 - _exchangeRoleLightId].GetComponent<RectTransform>().sizeDelta = new Vector2(500, 937);
			_roleLights[_exchangeRoleLightId].GetComponent<RectTransform>().sizeDelta = new Vector2(0, 937);
			ChangeRoleShade();
			// Uses _idOfShowRoleInfo, which changes only for bought roles. The marker that pops in
			// with the scale tween therefore follows the equipped role, not necessarily the one
			// that was clicked.
			_roleEquipedIds[PlayerState.self._idOfShowRoleInfo].SetActive(true);
			_roleEquipedIds[1-PlayerState.self._idOfShowRoleInfo].SetActive(false);
			_roleEquipedIds[PlayerState.self._idOfShowRoleInfo].GetComponent<TweenScale>().from = Vector3.zero;
			_roleEquipedIds[PlayerState.self._idOfShowRoleInfo].GetComponent<TweenScale>().to = Vector3.one;
			_roleEquipedIds[PlayerState.self._idOfShowRoleInfo].GetComponent<TweenScale>().ResetToBeginning();
			_roleEquipedIds[PlayerState.self._idOfShowRoleInfo].GetComponent<TweenScale>().PlayForward();

			if (_exchangeRoleLightId == 0)
			{
				GetComponent<AudioSource>().PlayOneShot(AudioControl.self._uiAudios[5]);
				GetComponent<AudioSource>().PlayOneShot(AudioControl.self._uiAudios[11]);
			}
			else
			{
				GetComponent<AudioSource>().PlayOneShot(AudioControl.self._uiAudios[5]);
				// The int overload of Random.Range(0, 2) returns 0 or 1, so this plays clip 9 or
				// clip 10.
				GetComponent<AudioSource>().PlayOneShot(AudioControl.self._uiAudios[9 + UnityEngine.Random.Range(0, 2)]);
			}

			// Swaps the two roles' spots while keeping each one's x. The clicked role tweens from
			// the back (y -240, scale 100) to the front (y -575, scale 170), and the other role
			// moves the opposite way.
			ChangeRolePosition(_manPlayer[_exchangeRoleLightId], _manPlayer[_exchangeRoleLightId].transform.localPosition.x, -240, -250, _manPlayer[_exchangeRoleLightId].transform.localPosition.x, -575, -250);
			ChangeRolePosition(_manPlayer[1 - _exchangeRoleLightId], _manPlayer[1 - _exchangeRoleLightId].transform.localPosition.x, -575, -250, _manPlayer[1 - _exchangeRoleLightId].transform.localPosition.x, -240, -250);
			ChangeRoleScale(_manPlayer[_exchangeRoleLightId], 100, 100, 100, 170, 170, 170);
			ChangeRoleScale(_manPlayer[1 - _exchangeRoleLightId], 170, 170, 170, 100, 100, 100);

			StartCoroutine("DelayChangeActiveOtherBtn");
		}

		// The weapon cycling below is skipped while RotatePlayer.self._canClickPlayer is false,
		// but the role switching above has already run.
		if (!RotatePlayer.self._canClickPlayer) {
			return;
		}

		// Cycles through 1, 2, 3, adding 4 only when weapon slot 3 holds a gun (gunId not -1).
		// Example: at step 3 with slot 3 empty, the step becomes 4, which is above 3, so it wraps
		// to 1.
		++_gunTypeIdOfClickPlayer;
		if (PlayerState.self._weaponGrovee1[3].gunId == -1) {
			if (_gunTypeIdOfClickPlayer > 3) {
				_gunTypeIdOfClickPlayer = 1;
			}
		} else {
			if (_gunTypeIdOfClickPlayer > 4) {
				_gunTypeIdOfClickPlayer = 1;
			}
		}
		// Step n sets _isTheSameAction to n-1, fires that weapon's animation trigger and makes
		// slot n-1's gun the held one. Only the rifle step turns the heart on and resets both
		// heart timers.
		if (_gunTypeIdOfClickPlayer == 1) {
			_isTheSameAction = 0;
			SetPistolTrigger();
			_canShowHeart = false;
			_canAutoShowHeart = false;
			PlayerState.self._gunIdOfHoldByPlayer = PlayerState.self._weaponGrovee1[0].gunId;
		} else if (_gunTypeIdOfClickPlayer == 2) {
			_isTheSameAction = 1;
			SetRifleTrigger();
			_canShowHeart = true;
			_showHeartTimer = 0;
			_showAutoHeartTimer = 0;
			PlayerState.self._gunIdOfHoldByPlayer = PlayerState.self._weaponGrovee1[1].gunId;
		} else if (_gunTypeIdOfClickPlayer == 3) {
			_isTheSameAction = 2;
			SetShotGunTrigger();
			_canShowHeart = false;
			_canAutoShowHeart = false;
			PlayerState.self._gunIdOfHoldByPlayer = PlayerState.self._weaponGrovee1[2].gunId;
		} else{
			_isTheSameAction = 3;
			SetRocketTrigger();
			_canShowHeart = false;
			_canAutoShowHeart = false;
			PlayerState.self._gunIdOfHoldByPlayer = PlayerState.self._weaponGrovee1[3].gunId;
		}

		//改变枪模型
		ChangeGunModel();

	}

	/// <summary>
	/// Started by name from PlayerAction to lift the 0.3 s lock on the other buttons.
	/// </summary>
	IEnumerator DelayChangeActiveOtherBtn () {
		yield return new WaitForSeconds(0.3f);
		_canActiveOtherBtn = true;
	}

	public void DisappearDynamicImage (GameObject go) {
		go.SetActive(false);
	}

	/// <summary>
	/// Starts the intro chain. Counted from this call in scaled seconds: logos fade in at 0.5, the
	/// bullet grows at 0.8 and shakes at 0.9, the side images slide in at 1.05 and fade at 1.3, the
	/// white figures appear at 1.4 and turn black at 2.1, logo 2 drops in at 2.4 and shakes at 2.7,
	/// and the play button appears at 3.1.
	/// </summary>
	public IEnumerator DelayCallImageMove () {
		yield return new WaitForSeconds (0.3f);
		StartCoroutine("DelayShowLogo");
	}

	IEnumerator DelayShowLogo () {
		yield return new WaitForSeconds(0.2f);
		// Logo 2 is left out here because DelayShowQiangImage activates and scales it later.
		_homePageLogoObjs[0].GetComponent<Image>().DOFade(1, 1.0f);
		_homePageLogoObjs[1].GetComponent<Image>().DOFade(1, 1.0f);
		_homePageLogoObjs[3].GetComponent<Image>().DOFade(1, 1.0f);
		_homePageLogoObjs[4].GetComponent<Image>().DOFade(1, 1.0f);
		StartCoroutine("DelayShowBullet");
		StartCoroutine("DelayShake");
		StartCoroutine("DelayRotateBullet");
	}

	IEnumerator DelayShake () {
		yield return new WaitForSeconds(0.4f);
		// Plays a single 0.2 s shake with strength 40 on each axis, vibrato 80, randomness 30 and
		// snapping to whole values.
		_homePageBulletObj.transform.DOShakePosition(0.2f, new Vector3 (40, 40, 40), 80, 30, true);
	}

	IEnumerator DelayShowBullet () {
		yield return new WaitForSeconds(0.3f);



        _homePageBulletObj.transform.GetComponent<TweenScale>().from = Vector3.zero;
        _homePageBulletObj.transform.GetComponent<TweenScale>().to = Vector3.one;
        _homePageBulletObj.transform.GetComponent<TweenScale>().ResetToBeginning();
        _homePageBulletObj.transform.GetComponent<TweenScale>().PlayForward();

        StartCoroutine("DelayShowBlood");
	}

	IEnumerator DelayRotateBullet () {
		yield return new WaitForSeconds (0.6f);
		// Enabling AutoRotate at 0.6 s lets the scale-in tween that starts at 0.3 s play before
		// the spin begins.
		_homePageBulletObj.GetComponent<AutoRotate>().enabled = true;
	}

	IEnumerator DelayShowBlood () {
		yield return new WaitForSeconds (0.05f);
		_homePageBloodObj.transform.GetComponent<TweenScale>().from = Vector3.zero;
		_homePageBloodObj.transform.GetComponent<TweenScale>().to = Vector3.one;
		_homePageBloodObj.transform.GetComponent<TweenScale>().ResetToBeginning();
		_homePageBloodObj.transform.GetComponent<TweenScale>().PlayForward();
		StartCoroutine("DelayMovePlayerImage");
	}

	IEnumerator DelayMovePlayerImage () {
		yield return new WaitForSeconds (0.2f);
		// The right image slides in from x 1000 and the left one from x -1478, and both stop at x
		// -239, so they meet in the same place.
		_homePageRightObj.transform.GetComponent<TweenPosition>().from = new Vector3(1000, -35, 0);
		_homePageRightObj.transform.GetComponent<TweenPosition>().to = new Vector3(-239, -35, 0);
		_homePageLeftObj.transform.GetComponent<TweenPosition>().from = new Vector3(-1478, -35, 0);
		_homePageLeftObj.transform.GetComponent<TweenPosition>().to = new Vector3(-239, -35, 0);
		_homePageRightObj.transform.GetComponent<TweenPosition>().ResetToBeginning();
		_homePageRightObj.transform.GetComponent<TweenPosition>().PlayForward();
		_homePageLeftObj.transform.GetComponent<TweenPosition>().ResetToBeginning();
		_homePageLeftObj.transform.GetComponent<TweenPosition>().PlayForward();
		StartCoroutine("DelayPlayerImageDoFade");
		StartCoroutine("DelayWhiteImageDoFade");
	}

	IEnumerator DelayPlayerImageDoFade () {
		yield return new WaitForSeconds (0.25f);
		_homePageRightObj.GetComponent<Image>().DOFade(0, 0.2f);
		_homePageLeftObj.GetComponent<Image>().DOFade(0, 0.2f);
	}

	IEnumerator DelayWhiteImageDoFade () {
		yield return new WaitForSeconds(0.35f);
		_homePageWhiteManImage.GetComponent<Image>().DOFade(1, 0.2f);
		_homePageWhiteWomanImage.GetComponent<Image>().DOFade(1, 0.2f);
		StartCoroutine("DelayGoldImageDoFade");
		StartCoroutine("DelayWhiteImageToBlack");
		StartCoroutine("DelayShowAllImage");
		StartCoroutine("DelayPlayLogoComingAudio");
	}

	IEnumerator DelayGoldImageDoFade () {
		yield return new WaitForSeconds (0.5f);
		// Two yoyo loops fade each gold figure to full alpha over 0.7 s and then back to its
		// starting alpha, about 1.4 s in all.
		_homePageGoldManImage.GetComponent<Image>().DOFade(1, 0.7f).SetLoops(2, LoopType.Yoyo);
		_homePageGoldWomanImage.GetComponent<Image>().DOFade(1, 0.7f).SetLoops(2, LoopType.Yoyo);
		StartCoroutine("DelayShowPlayBtn");
	}

	IEnumerator DelayWhiteImageToBlack () {
		yield return new WaitForSeconds(0.7f);
		_homePageWhiteManImage.GetComponent<Image>().DOColor(Color.black, 0.3f);
		_homePageWhiteWomanImage.GetComponent<Image>().DOColor(Color.black, 0.3f);
		StartCoroutine("DelayShowQiangImage");
	}

	IEnumerator DelayPlayLogoComingAudio () {
		yield return new WaitForSeconds(0.5f);
		GetComponent<AudioSource>().PlayOneShot(AudioControl.self._uiAudios[8]);
	}

	IEnumerator DelayShowQiangImage () {
		yield return new WaitForSeconds(0.3f);
		_homePageLogoObjs[2].SetActive(true);
		// Logo 2 starts at four times its size and shrinks to normal, which gives it a drop-in
		// look before DelayQiangShake shakes it.
		_homePageLogoObjs[2].transform.GetComponent<TweenScale>().from = new Vector3(4, 4, 4);
		_homePageLogoObjs[2].transform.GetComponent<TweenScale>().to = Vector3.one;
		_homePageLogoObjs[2].transform.GetComponent<TweenScale>().ResetToBeginning();
		_homePageLogoObjs[2].transform.GetComponent<TweenScale>().PlayForward();
		StartCoroutine("DelayQiangShake");
	}

	IEnumerator DelayChangeAlphaAllImage () {
		yield return new WaitForSeconds(0.2f);
		_homePageAllImage.GetComponent<AutoAlphaChange>().enabled = true;
	}

	IEnumerator DelayQiangShake () {
		yield return new WaitForSeconds(0.3f);
		_homePageLogoObjs[2].transform.DOShakePosition(0.1f, new Vector3(70, 70, 40), 80, 30, true);
		StartCoroutine("DelayChangeAlphaAllImage");
		StartCoroutine("DelayShowElectronicEffect");
	}

	IEnumerator DelayShowElectronicEffect () {
		yield return new WaitForSeconds(0.2f);
		_homePageElectronicEffect.SetActive(true);
	}

	IEnumerator DelayShowAllImage () {
		yield return new WaitForSeconds(0.5f);
		_homePageAllImage.GetComponent<Image>().DOFade(1, 0.5f);
	}

	IEnumerator DelayShowPlayBtn () {
		yield return new WaitForSeconds(1.2f);
		_homePagePlayBtnObjs.SetActive(true);
	}

	/// <summary>
	/// Waits 3.2 s, then, if _isIniShowWindow is not 1 and AldeniaManager.homePagebananer is true,
	/// shows at most one gift popup. On the first run it shows gift 3 and sets _isFirstShowGift. On
	/// later runs it shows the first unbought entry of _fourGiftsIsBuy in index order, together
	/// with its exit handler. Example: flags [1,0,0,0] open the gun gift page, and all flags set
	/// show nothing.
	/// </summary>
	public IEnumerator DelayShowGiftPage () {
		yield return new WaitForSeconds(3.2f);

        if (PlayerState.self._isIniShowWindow != 1 && AldeniaManager.homePagebananer)
        {
            if (PlayerState.self._isFirstShowGift == 0)
            {
                _fourGifts[3].SetActive(true);
                AddPageFun(ExitOneElementPage);

                PlayerState.self._isFirstShowGift = 1;
                PlayerState.self.CurDataSave();
            }
            else
            {
                for (int i = 0; i < PlayerState.self._fourGiftsIsBuy.Length; i++)
                {
                    if (PlayerState.self._fourGiftsIsBuy[i] == 0)
                    {
                        if (i == 0)
                        {
                            _fourGifts[0].SetActive(true);
                            AddPageFun(ExitVipPage);
                        }
                        else if (i == 1)
                        {
                            _fourGifts[1].SetActive(true);
                            AddPageFun(ExitGunGiftInterface);
                        }
                        else if (i == 2)
                        {
                            _fourGifts[2].SetActive(true);
                            AddPageFun(ExitRoleGiftPage);
                        }
                        else
                        {
                            _fourGifts[3].SetActive(true);
                            AddPageFun(ExitOneElementPage);
                        }
                        break;
                    }
                }
            }
        }

		// This check runs whether or not the popup branch above ran, so it reacts to gift 2 being
		// active for any reason.
		if (_fourGifts [2].activeSelf) {

			ActionOfEnterRoleGiftInterface ();
            
		}
	}

	/// <summary>
	/// GetMouseButtonDown is true only in the frame of the press, so this acts only when called
	/// during that frame. It shrinks the selected button to 0.9 over 0.1 s and then schedules the
	/// restore. Buttons tagged MarkedBtn and disabled Buttons get no effect.
	/// </summary>
	public void ActionOfClikButton () {
		if (Input.GetMouseButtonDown (0) && EventSystem.current.IsPointerOverGameObject ()) {
			try {
				if (EventSystem.current.currentSelectedGameObject.tag != "MarkedBtn" &&  EventSystem.current.currentSelectedGameObject.GetComponent<Button>().enabled) {
					EventSystem.current.currentSelectedGameObject.transform.DOScale (new Vector3 (0.9f, 0.9f, 1), 0.1f);
					StartCoroutine (DelayButtonDoScale (EventSystem.current.currentSelectedGameObject));
				}
			} catch {
			}

		}
	}

	/// <summary>
	/// The 0.15 s wait lets the 0.1 s shrink finish before the button scales back to 1.
	/// </summary>
	IEnumerator DelayButtonDoScale (GameObject go) {
		yield return new WaitForSeconds (0.15f);
		go.transform.DOScale (new Vector3 (1, 1, 1), 0.1f);
	}

    public void ExitGunGiftInterface()
    {
        _gunGiftPage.SetActive(false);
        GetComponent<AudioSource>().PlayOneShot(AudioControl.self._uiAudios[1]);
    }

	/// <summary>
	/// Product 15's callback grants guns 7, 8 and 13, marks gift slots 1 and 5 and
	/// _fourGiftsIsBuy[1], saves, and logs the charge with uiPos 7.
	/// </summary>
	public void GunGiftInterfaceBuyBtnFun () {
        Payment.self.SetBuy(15, () =>
        {
            GetThingPageEscFun(GetGunGiftDoneBtnFun);

            PlayerState.self._fourGiftsIsBuy[1] = 1;
            PlayerState.self._giftsIsHaveBuy[1] = 1;
            PlayerState.self._giftsIsHaveBuy[5] = 1;
            _giftsBtn[1].SetActive(false);
            _giftsBtn[5].SetActive(false);

            GetGunGiftShowInfo();

            PlayerState.self._gunIsBuy[7] = 1;
            PlayerState.self._gunIsBuy[8] = 1;
            PlayerState.self._gunIsBuy[13] = 1;
            HaveBuiedGunFun(7);
            HaveBuiedGunFun(8);
            HaveBuiedGunFun(13);
            PrepareInterface2GunGridControl();
            SortHaveBuiedGun();

            _bagInterfaceGunObjs[7].GetComponent<GunInfo>().BuyBtn.SetActive(false);
            _bagInterfaceGunObjs[7].GetComponent<GunInfo>().EquipmentBtn.SetActive(true);

            _bagInterfaceGunObjs[8].GetComponent<GunInfo>().BuyBtn.SetActive(false);
            _bagInterfaceGunObjs[8].GetComponent<GunInfo>().EquipmentBtn.SetActive(true);

            _bagInterfaceGunObjs[13].GetComponent<GunInfo>().BuyBtn.SetActive(false);
            _bagInterfaceGunObjs[13].GetComponent<GunInfo>().EquipmentBtn.SetActive(true);

            _gunGiftPage.GetComponent<RoleInfo>()._vipBuyBtn.SetActive(false);
            _gunGiftPage.GetComponent<RoleInfo>()._vipBuiedBtn.SetActive(true);

            // Adds all three guns to the count at once, but only while achievement 7 is still 0.
            if (PlayerState.self._achievementState[7] == 0)
            {
                PlayerState.self._numOfHavedGun += 3;
                AchievementController.self.HavedGunNumAchievement();

                ShowAchievedInterface();
            }

            // Scans every bag gun with the same grade and rank-cap rule used for gun 12 in BuyVip,
            // and stops at the first match because one match is enough to show the mark.
            for (int i = 0; i < _bagInterfaceGunObjs.Length; i++)
            {
                if (PlayerState.self._gunIsBuy[i] == 1 && PlayerState.self._gunCurrentGrade[i] < PlayerState.self._gradeOfRole && PlayerState.self._gunCurrentGrade[i] < PlayerState.self._gunCurrentRank[i] * 15 + 30)
                {
                    _newMarks[2].SetActive(true);
                    break;
                }
            }

            PlayerState.self.CurDataSave();

            var log = new ChargeLog();
            log.uiPos = 7;
            PlayerState.self.ChargeControl(15, log);
        });
	}
}
