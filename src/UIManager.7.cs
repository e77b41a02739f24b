/*
 * Handles the UIManager button actions for the gun detail panel, role training, skill unlocking,
 * switching and equipping roles, and buying shop cards. All of them read and write the PlayerState
 * singleton and persist changes with CurDataSave. Training works on the tem* preview arrays:
 * RoleInterfaceInfomationShow fills them, TrainRole and SuccessTrainRole advance them, and only
 * TrainRoleDone copies them back into PlayerState. Paid actions pass a lambda to
 * Payment.self.SetBuy; the lambda grants the reward and logs a ChargeLog through
 * PlayerState.ChargeControl. PlayerState._idOfShowRoleInfo picks the role that the role-page
 * elements refer to, and the expression 1 - id addresses the other of the two roles.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using LitJson;
using DG.Tweening;
using System;


public partial class UIManager : MonoBehaviour {

    /// <summary>
    /// Puts the gun detail panel into its empty-slot state. The no-equipment text and the equip
    /// button are shown, and the replace button, name, grade, rank, damage, upgrade button and gun
    /// image are hidden.
    /// </summary>
    public void WeaponGroveeIsNull()
    {

        _gunDetailInfomation.GetComponent<EquipedState1GunInfo>()._noEquipmentText.SetActive(true);

        _gunDetailInfomation.GetComponent<EquipedState1GunInfo>().EquipmentBtn.SetActive(true);

        _gunDetailInfomation.GetComponent<EquipedState1GunInfo>().ReplaceBtn.SetActive(false);

        _gunDetailInfomation.GetComponent<EquipedState1GunInfo>()._gunName.SetActive(false);

        _gunDetailInfomation.GetComponent<EquipedState1GunInfo>()._gunGrade.SetActive(false);

        _gunDetailInfomation.GetComponent<EquipedState1GunInfo>()._gunRank.SetActive(false);
        _gunDetailInfomation.GetComponent<EquipedState1GunInfo>().GunRank.gameObject.SetActive(false);
        _gunDetailInfomation.GetComponent<EquipedState1GunInfo>()._gunDamage.SetActive(false);

        _gunDetailInfomation.GetComponent<EquipedState1GunInfo>().UpgradeBtn.SetActive(false);

        // The sprite is cleared as well as hidden, so no icon from the last shown gun is left on
        // the image.
        _gunDetailInfomation.GetComponent<EquipedState1GunInfo>().GunImage.sprite = null;
        _gunDetailInfomation.GetComponent<EquipedState1GunInfo>().GunImage.gameObject.SetActive(false);

    }

    /// <summary>
    /// Selects weapon type id (0 pistol, 1 rifle, 2 shotgun, anything else rocket, going by the
    /// trigger called in each branch). It highlights that type's tab, fills the detail panel from
    /// the equipped slots, and switches the held gun if that slot is filled.
    /// </summary>
    public void GunDetailInterfaceTypeBtns(int id)
    {
        audio.PlayOneShot(AudioControl.self._uiAudios[5]);
        // _weaponTypeId is stored for GunDetailInterfaceReplace, which opens the bag filtered by
        // this type.
        _weaponTypeId = id;
        // The slot label is one-based: id 0 shows "1".
        _gunDetailInfomation.GetComponent<EquipedState1GunInfo>()._equipmentState1SerialNumber.text = (id + 1).ToString();
        // Exactly one tab gets the selected look (sprite and size from mark image 1); every other
        // tab gets mark image 0.
        for (int i = 0; i < _gunDetailTypeBtns.Length; i++)
        {
            if (i == id)
            {
                _gunDetailTypeBtns[i].GetComponent<Image>().sprite = _gunDetailTypeBtnMarkImage[1].sprite;
                _gunDetailTypeBtns[i].GetComponent<RectTransform>().sizeDelta = _gunDetailTypeBtnMarkImage[1].GetComponent<RectTransform>().sizeDelta;
            }
            else
            {
                _gunDetailTypeBtns[i].GetComponent<Image>().sprite = _gunDetailTypeBtnMarkImage[0].sprite;
                _gunDetailTypeBtns[i].GetComponent<RectTransform>().sizeDelta = _gunDetailTypeBtnMarkImage[0].GetComponent<RectTransform>().sizeDelta;
            }
        }

        // Scans the equipped slots in order. The first slot whose gun has type id fills the panel
        // and ends the scan. An empty slot met before that resets the panel to empty. A filled
        // slot of another type changes nothing.
        for (int i = 0; i < PlayerState.self._weaponGrovee1.Length; i++)
        {
            if (PlayerState.self._weaponGrovee1[i].gunId != -1)
            {

                if (GunDataManager.self.gundata[PlayerState.self._weaponGrovee1[i].gunId].gunType == id)
                {
                    WeaponGroveeIsNotNull(id);
                    break;
                }
            }
            else if (PlayerState.self._weaponGrovee1[i].gunId == -1)
            {
                WeaponGroveeIsNull();
            }
        }

        if (id == 0)
        {
            // The held gun only changes when slot id is filled and _isTheSameAction differs from
            // id. Pressing the same tab again therefore does not re-fire the trigger or reset the
            // heart state.
            if (PlayerState.self._weaponGrovee1[id].gunId != -1 && _isTheSameAction != 0)
            {
                _isTheSameAction = 0;
                SetPistolTrigger();
                _canShowHeart = false;
                _canAutoShowHeart = false;
                PlayerState.self._gunIdOfHoldByPlayer = PlayerState.self._weaponGrovee1[id].gunId;
            }
        }
        else if (id == 1)
        {
            // Only the rifle branch turns on _canShowHeart and zeroes both heart timers. The other
            // branches switch heart display off.
            if (PlayerState.self._weaponGrovee1[id].gunId != -1 && _isTheSameAction != 1)
            {
                _isTheSameAction = 1;
                SetRifleTrigger();
                _canShowHeart = true;
                _showHeartTimer = 0;
                _showAutoHeartTimer = 0;
                PlayerState.self._gunIdOfHoldByPlayer = PlayerState.self._weaponGrovee1[id].gunId;
            }
        }
        else if (id == 2)
        {
            if (PlayerState.self._weaponGrovee1[id].gunId != -1 && _isTheSameAction != 2)
            {
                _isTheSameAction = 2;
                SetShotGunTrigger();
                _canShowHeart = false;
                _canAutoShowHeart = false;
                PlayerState.self._gunIdOfHoldByPlayer = PlayerState.self._weaponGrovee1[id].gunId;
            }
        }
        else if (PlayerState.self._weaponGrovee1[id].gunId != -1 && _isTheSameAction != 3)
        {
            _isTheSameAction = 3;
            SetRocketTrigger();
            _canShowHeart = false;
            _canAutoShowHeart = false;
            PlayerState.self._gunIdOfHoldByPlayer = PlayerState.self._weaponGrovee1[id].gunId;
        }

        // Runs on every call, including when the held gun did not change.
        ChangeGunModel();
    }




    /// <summary>
    /// Opens the upgrade view for the gun whose GunId the detail panel currently holds.
    /// </summary>
    public void GunDetailInterfaceToUpgrade()
    {

        UpgradeInterfaceShowGunInfomation(_gunDetailInfomation.GetComponent<EquipedState1GunInfo>().GunId);
    }


    public void GunDetailInterfaceReplace()
    {
        // Interface 8 is opened first, then the bag type filter is applied with the _weaponTypeId
        // last set by GunDetailInterfaceTypeBtns.
        ToEveryInterface(8);
        BagInterfaceGunTypeBtnsFun(_weaponTypeId);
    }
    /// <summary>
    /// Rebuilds the role page for role _idOfShowRoleInfo from freshly loaded data, then seeds the
    /// training preview from the stored values and runs TrainRole so the preview reflects the cards
    /// currently held.
    /// </summary>
    public void RoleInterfaceInfomationShow()
    {

        // Reloads saved data first, so every value below comes from the persisted state rather
        // than from unsaved edits.
        PlayerState.self.CurDataGet();
        _rolePage.GetComponent<RoleInfo>()._rolePropeytyPanel.GetComponent<RectTransform>().localPosition = new Vector3(623.5f, 0, 0);
        ChangeRoleButtonChange();

        // DelayBack slides the training panel back into place after 0.2 s, but only for a bought
        // role.
        StartCoroutine("DelayBack");


        _rolePage.GetComponent<RoleInfo>()._roleFightAbi.text = PlayerState.self._roleCurrentFightAbi.ToString();

        _rolePage.GetComponent<RoleInfo>()._trainCardNumText[0].text = PlayerState.self._trainCardNum[0].ToString();
        _rolePage.GetComponent<RoleInfo>()._trainCardNumText[1].text = PlayerState.self._trainCardNum[1].ToString();
        _rolePage.GetComponent<RoleInfo>()._trainCardNumText[2].text = PlayerState.self._trainCardNum[2].ToString();


        // Shows the skill object of the current role and hides the other one; this only works for
        // ids 0 and 1.
        _rolePage.GetComponent<RoleInfo>()._skills[PlayerState.self._idOfShowRoleInfo].SetActive(true);
        _rolePage.GetComponent<RoleInfo>()._skills[1 - PlayerState.self._idOfShowRoleInfo].SetActive(false);

        _rolePage.GetComponent<RoleInfo>()._roleCurrentGrade.text = PlayerState.self._roleCurrentGrade[PlayerState.self._idOfShowRoleInfo].ToString();
        // Damage is base × (1 + 0.1 × grade), truncated to int. With base 100 at grade 6: 100 +
        // 100 × 6 × 0.1 = 160.
        _rolePage.GetComponent<RoleInfo>()._roleCurrentDamage.text = ((int)(RoleDataManager.self.roledata[PlayerState.self._idOfShowRoleInfo].roleDamage + RoleDataManager.self.roledata[PlayerState.self._idOfShowRoleInfo].roleDamage * PlayerState.self._roleCurrentGrade[PlayerState.self._idOfShowRoleInfo] * 0.1f)).ToString();
        // Blood scales by 0.2 per level of _gradeOfRole, not by the per-role grade used for
        // damage, and it is shown without rounding.
        _rolePage.GetComponent<RoleInfo>()._roleBlood.text = (RoleDataManager.self.roledata[PlayerState.self._idOfShowRoleInfo].roleBlood + RoleDataManager.self.roledata[PlayerState.self._idOfShowRoleInfo].roleBlood * PlayerState.self._gradeOfRole * 0.2f).ToString();

        // The result page (got-things page 9) is given the pre-training values so it can show them
        // next to the new ones after TrainRoleDone.
        _gotThingsPageObjs[9].GetComponent<GetThingInfo>()._roleOriginDamage.text = ((int)(RoleDataManager.self.roledata[PlayerState.self._idOfShowRoleInfo].roleDamage + RoleDataManager.self.roledata[PlayerState.self._idOfShowRoleInfo].roleDamage * PlayerState.self._roleCurrentGrade[PlayerState.self._idOfShowRoleInfo] * 0.1f)).ToString();
        _gotThingsPageObjs[9].GetComponent<GetThingInfo>()._roleOriginGrade.text = PlayerState.self._roleCurrentGrade[PlayerState.self._idOfShowRoleInfo].ToString();
        _gotThingsPageObjs[9].GetComponent<GetThingInfo>()._roleOriginFightAbi.text = PlayerState.self._roleCurrentFightAbi.ToString();


        // Copies the per-role progress, grade, damage and next-level requirement into the tem*
        // arrays. TrainRole and SuccessTrainRole then change only these copies.
        temCurrentTrainOfSchdule[PlayerState.self._idOfShowRoleInfo] = PlayerState.self._currentTrainOfSchdule[PlayerState.self._idOfShowRoleInfo];
        temRoleCurrentGrade[PlayerState.self._idOfShowRoleInfo] = PlayerState.self._roleCurrentGrade[PlayerState.self._idOfShowRoleInfo];
        temRolePropertyOfDamage[PlayerState.self._idOfShowRoleInfo] = (int)(RoleDataManager.self.roledata[PlayerState.self._idOfShowRoleInfo].roleDamage + RoleDataManager.self.roledata[PlayerState.self._idOfShowRoleInfo].roleDamage * PlayerState.self._roleCurrentGrade[PlayerState.self._idOfShowRoleInfo] * 0.1f);

        temCurrentTrainNeedOfRoleGrade[PlayerState.self._idOfShowRoleInfo] = PlayerState.self._currentTrainNeedOfRoleGrade[PlayerState.self._idOfShowRoleInfo];

        TrainRole();

    }

    public void ToUnLockInterface()
    {
        // Registers LocakInterfaceCancle through AddPageFun before the lock page opens.
        AddPageFun(LocakInterfaceCancle);
        audio.PlayOneShot(AudioControl.self._uiAudios[5]);
        // Role 1 must be bought before its skill can be unlocked; otherwise only a message is
        // shown and the lock page stays closed.
        if (PlayerState.self._idOfShowRoleInfo == 1 && PlayerState.self._roleIsBuy[1] == 0)
        {
            InfomationShow.self.ShowInfomation("请先购买角色");
        }
        else
        {
            _lockPage.SetActive(true);

        }
    }

    public void LockInterfaceDone()
    {

        // Everything inside the lambda happens only when Payment invokes it for item 11; this
        // method itself changes no state.
        Payment.self.SetBuy(11, () =>
        {
            // Drops the last _forwardPages entry (the one pushed in ToUnLockInterface) and then
            // registers the done button of the skill result page.
            _forwardPages.Remove(_forwardPages[_forwardPages.Count- 1]);
            AddPageFun(GetSkill2DoneBtnFun);
            // Escape handling is turned off here, and DelaySetCanActiveOtherBtn is started with a
            // delay of 0.51 s.
            _canEscActivel = false;
            StartCoroutine(DelaySetCanActiveOtherBtn(0.51f));
            audio.PlayOneShot(AudioControl.self._uiAudios[5]);
            // Opens the skill for the current role, removes its lock image, shows got-things page
            // 11 and saves before logging the charge.
            PlayerState.self._isSkillOpen[PlayerState.self._idOfShowRoleInfo] = 1;
            _rolePage.GetComponent<RoleInfo>()._lockImages[PlayerState.self._idOfShowRoleInfo].SetActive(false);
            _lockPage.SetActive(false);
            audio.PlayOneShot(AudioControl.self._uiAudios[3]);
            ChangeGotThingInterfaceScale(_gotThingsPageObjs[11]);
            ChangeInterfaceScale(_gotThingsPageObjs[11].GetComponent<GetThingInfo>()._doneBtn);
            GetSkill2ShowInfo(PlayerState.self._idOfShowRoleInfo);
            PlayerState.self.CurDataSave();
            // The ChargeLog records uiPos 15 for item 11.
            ChargeLog a = new ChargeLog();
            a.uiPos = 15;
            PlayerState.self.ChargeControl(11, a);
        });


    }

    /// <summary>
    /// Closes the lock page with a click sound; it does not touch _forwardPages.
    /// </summary>
    public void LocakInterfaceCancle()
    {
        audio.PlayOneShot(AudioControl.self._uiAudios[5]);
        _lockPage.SetActive(false);
    }


    /// <summary>
    /// Opens interface 4. TrainRoleDone uses it when there are no cards to spend.
    /// </summary>
    public void AddTrainCard()
    {
        ToEveryInterface(4);
    }

    /// <summary>
    /// Previews training: it spends all held cards on the current role's tem* values and shows the
    /// resulting grade and damage. PlayerState is not changed here.
    /// </summary>
    public void TrainRole()
    {
        // Card values are 200, 500 and 1000 experience. With counts [1, 1, 0]: 200 + 500 = 700.
        temTrainNumber = PlayerState.self._trainCardNum[0] * 200 + PlayerState.self._trainCardNum[1] * 500 + PlayerState.self._trainCardNum[2] * 1000;
        // Leftover progress toward the next level is added to the cards' total.
        temTrainExpNum = temCurrentTrainOfSchdule[PlayerState.self._idOfShowRoleInfo] + temTrainNumber;

        // Each pass that can afford temCurrentTrainNeedOfRoleGrade raises one level. The 99999
        // bound only caps the number of passes.
        for (int i = temRoleCurrentGrade[PlayerState.self._idOfShowRoleInfo]; i < 99999; i++)
        {
            // Example: grade 5 needing 620, progress 100, two 500 cards gives 1100. After one
            // level, 480 remains; grade 6 then needs 640, so the loop stops with progress 480.
            if (temTrainExpNum >= temCurrentTrainNeedOfRoleGrade[PlayerState.self._idOfShowRoleInfo])
            {
                temTrainExpNum = temTrainExpNum - temCurrentTrainNeedOfRoleGrade[PlayerState.self._idOfShowRoleInfo];

                SuccessTrainRole();

                // Stops as soon as the remainder cannot pay for the next level. The modulo leaves
                // the remainder unchanged because it is already below the divisor.
                if (temTrainExpNum < temCurrentTrainNeedOfRoleGrade[PlayerState.self._idOfShowRoleInfo])
                {
                    temCurrentTrainOfSchdule[PlayerState.self._idOfShowRoleInfo] = temTrainExpNum % temCurrentTrainNeedOfRoleGrade[PlayerState.self._idOfShowRoleInfo];
                    break;
                }

            }
            else
            {
                // Reached when the first check already fails. It stores the total as progress, and
                // later passes keep rewriting the same value.
                temCurrentTrainOfSchdule[PlayerState.self._idOfShowRoleInfo] = temTrainExpNum % temCurrentTrainNeedOfRoleGrade[PlayerState.self._idOfShowRoleInfo];
            }

        }


        // Only the "arrive" labels show the preview; the current-grade labels keep the committed
        // values until TrainRoleDone.
        _rolePage.GetComponent<RoleInfo>()._roleArriveDamage.text = temRolePropertyOfDamage[PlayerState.self._idOfShowRoleInfo].ToString();
        _rolePage.GetComponent<RoleInfo>()._roleArriveGrade.text = temRoleCurrentGrade[PlayerState.self._idOfShowRoleInfo].ToString();
    }
    /// <summary>
    /// Raises the preview grade by one and recomputes the damage and level cost that depend on it.
    /// </summary>
    public void SuccessTrainRole()
    {
        temRoleCurrentGrade[PlayerState.self._idOfShowRoleInfo] += 1;
        // Same damage formula as in RoleInterfaceInfomationShow, applied to the preview grade.
        temRolePropertyOfDamage[PlayerState.self._idOfShowRoleInfo] = (int)(RoleDataManager.self.roledata[PlayerState.self._idOfShowRoleInfo].roleDamage + RoleDataManager.self.roledata[PlayerState.self._idOfShowRoleInfo].roleDamage * temRoleCurrentGrade[PlayerState.self._idOfShowRoleInfo] * 0.1f);
        // The cost of the next level is (grade + 1) × 20 + 500. At grade 6 that is 7 × 20 + 500 =
        // 640.
        temCurrentTrainNeedOfRoleGrade[PlayerState.self._idOfShowRoleInfo] = (temRoleCurrentGrade[PlayerState.self._idOfShowRoleInfo] + 1) * 20 + 500;
    }

    /// <summary>
    /// Commits the preview made by TrainRole when cards were spent. Otherwise it plays a different
    /// sound and opens the card purchase interface.
    /// </summary>
    public void TrainRoleDone()
    {

        // temTrainNumber is the card experience from the last TrainRole call; it is 0 when no
        // cards are held.
        if (temTrainNumber > 0)
        {
            audio.PlayOneShot(AudioControl.self._uiAudios[5]);
            // Must run before the stored grade is overwritten below. Each level gained adds a
            // random 20 to 50 fight ability, because Random.Range with ints excludes 51.
            for (int i = PlayerState.self._roleCurrentGrade[PlayerState.self._idOfShowRoleInfo]; i < temRoleCurrentGrade[PlayerState.self._idOfShowRoleInfo]; i++)
            {
                PlayerState.self._roleCurrentFightAbi += UnityEngine.Random.Range(20, 51);
            }
            // At guide step 2, the train button and back button are moved to new parents and the
            // guide finger switches from 9 to 10.
            if (PlayerState.self._guideId == 2)
            {

                _rolePage.GetComponent<RoleInfo>()._roleTrainBtn.transform.SetParent(_rolePage.GetComponent<RoleInfo>()._rolePropeytyPanel.transform);
                _rolePage.GetComponent<RoleInfo>()._backBtn.transform.SetParent(_guideCanvasImages[5].transform);
                _guideFingers[9].SetActive(false);
                _guideFingers[10].SetActive(true);
            }
            // All cards are consumed, and the counters and labels go to 0. A second press will
            // then take the else branch.
            temTrainNumber = 0;
            for (int i = 0; i < PlayerState.self._trainCardNum.Length; i++)
            {
                PlayerState.self._trainCardNum[i] = 0;
                _rolePage.GetComponent<RoleInfo>()._trainCardNumText[i].text = PlayerState.self._trainCardNum[i].ToString();
            }
            audio.PlayOneShot(AudioControl.self._uiAudios[2]);
            _effectOfSuccess[1].SetActive(true);

            _rolePage.GetComponent<RoleInfo>()._roleCurrentGrade.text = temRoleCurrentGrade[PlayerState.self._idOfShowRoleInfo].ToString();

            _rolePage.GetComponent<RoleInfo>()._roleCurrentDamage.text = temRolePropertyOfDamage[PlayerState.self._idOfShowRoleInfo].ToString();
            _rolePage.GetComponent<RoleInfo>()._roleFightAbi.text = PlayerState.self._roleCurrentFightAbi.ToString();

            // Writes the preview progress, grade and next-level cost back into PlayerState, which
            // makes the training permanent.
            PlayerState.self._currentTrainOfSchdule[PlayerState.self._idOfShowRoleInfo] = temCurrentTrainOfSchdule[PlayerState.self._idOfShowRoleInfo];
            PlayerState.self._roleCurrentGrade[PlayerState.self._idOfShowRoleInfo] = temRoleCurrentGrade[PlayerState.self._idOfShowRoleInfo];
            PlayerState.self._currentTrainNeedOfRoleGrade[PlayerState.self._idOfShowRoleInfo] = temCurrentTrainNeedOfRoleGrade[PlayerState.self._idOfShowRoleInfo];


            // Updates the training grade of both roles on the gun show page, not only the current
            // one.
            _gunShowPageObj.GetComponent<EquipedState1GunInfo>()._manTrainGrade.text = PlayerState.self._roleCurrentGrade[0].ToString();
            _gunShowPageObj.GetComponent<EquipedState1GunInfo>()._womanTrainGrade.text = PlayerState.self._roleCurrentGrade[1].ToString();


            // Reaching grade 15 opens the role's skill for free if it was still locked.
            if (PlayerState.self._isSkillOpen[PlayerState.self._idOfShowRoleInfo] == 0 && PlayerState.self._roleCurrentGrade[PlayerState.self._idOfShowRoleInfo] >= 15)
            {
                PlayerState.self._isSkillOpen[PlayerState.self._idOfShowRoleInfo] = 1;
                _rolePage.GetComponent<RoleInfo>()._lockImages[PlayerState.self._idOfShowRoleInfo].SetActive(false);
            }



            //成就...
            if (PlayerState.self._achievementState[43] == 0)
            {
                // Runs only while achievement state 43 is still 0.
                AchievementController.self.TrainRoleOneTimeAchievement(PlayerState.self._idOfShowRoleInfo);
                ShowAchievedInterface();
            }

            _newMarks[0].SetActive(false);

            // Saves before the result page is scaled in, so the page reflects data that is already
            // stored.
            PlayerState.self.CurDataSave();
            ChangeGotThingInterfaceScale(_gotThingsPageObjs[9]);
            ChangeInterfaceScale(_gotThingsPageObjs[9].GetComponent<GetThingInfo>()._doneBtn);
            TrainRoleSuccessShowInfo();
        }
        else
        {
            // Nothing is committed; the player is sent to buy cards instead.
            audio.PlayOneShot(AudioControl.self._uiAudios[4]);
            AddTrainCard();

        }
    }

    /// <summary>
    /// Waits 0.2 s and then shows only the arrow that leads to the other role: role 0 gets the
    /// right arrow, any other id gets the left one.
    /// </summary>
    IEnumerator DelayShowLeftOrRightBtn()
    {
        yield return new WaitForSeconds(0.2f);
        if (PlayerState.self._idOfShowRoleInfo == 0)
        {

            _rolePage.GetComponent<RoleInfo>()._roleLeftArrowBtn.SetActive(false);
            _rolePage.GetComponent<RoleInfo>()._roleRightArrowBtn.SetActive(true);
        }
        else
        {

            _rolePage.GetComponent<RoleInfo>()._roleLeftArrowBtn.SetActive(true);
            _rolePage.GetComponent<RoleInfo>()._roleRightArrowBtn.SetActive(false);
        }
    }


    /// <summary>
    /// Switches to the previous role. The id is changed and saved before the page is rebuilt, so
    /// RoleInterfaceInfomationShow reloads data for the new role.
    /// </summary>
    public void ChangeRoleLeftArrow()
    {
        audio.PlayOneShot(AudioControl.self._uiAudios[5]);
        // There is no lower bound check here; the arrow buttons shown by DelayShowLeftOrRightBtn
        // decide which direction is offered.
        PlayerState.self._idOfShowRoleInfo -= 1;
        PlayerState.self.CurDataSave();
        RoleInterfaceInfomationShow();
        AppearPlayerPlace2(_manPlayer[0]);
        DisappearPlayer(_manPlayer[1]);
        StartCoroutine("DelayShowLeftOrRightBtn");

        // Two yoyo loops move the property panel to x = -7 and back within 0.4 s. The train panel
        // moves once to x = 7, and DelayBack returns it to 0 only if the role is bought.
        _rolePage.GetComponent<RoleInfo>()._rolePropeytyPanel.GetComponent<RectTransform>().DOMoveX(-7, 0.2f).SetLoops(2, LoopType.Yoyo);
        _rolePage.GetComponent<RoleInfo>()._roleTrainPanel.GetComponent<RectTransform>().DOMoveX(7, 0.2f).SetLoops(1, LoopType.Yoyo);


        // Repeats the skill visibility that RoleInterfaceInfomationShow already set.
        _rolePage.GetComponent<RoleInfo>()._skills[PlayerState.self._idOfShowRoleInfo].SetActive(true);
        _rolePage.GetComponent<RoleInfo>()._skills[1 - PlayerState.self._idOfShowRoleInfo].SetActive(false);
        // DelayBack is also started inside RoleInterfaceInfomationShow, so two instances run for
        // each arrow press.
        StartCoroutine("DelayBack");
    }
    /// <summary>
    /// Mirror of ChangeRoleLeftArrow for the next role: it increments the id, shows player 1 and
    /// hides player 0.
    /// </summary>
    public void ChangeRoleRightArrow()
    {
        audio.PlayOneShot(AudioControl.self._uiAudios[5]);
        PlayerState.self._idOfShowRoleInfo += 1;
        PlayerState.self.CurDataSave();
        RoleInterfaceInfomationShow();
        AppearPlayerPlace2(_manPlayer[1]);
        DisappearPlayer(_manPlayer[0]);

        StartCoroutine("DelayShowLeftOrRightBtn");

        _rolePage.GetComponent<RoleInfo>()._rolePropeytyPanel.GetComponent<RectTransform>().DOMoveX(-7, 0.2f).SetLoops(2, LoopType.Yoyo);
        _rolePage.GetComponent<RoleInfo>()._roleTrainPanel.GetComponent<RectTransform>().DOMoveX(7, 0.2f).SetLoops(1, LoopType.Yoyo);

        _rolePage.GetComponent<RoleInfo>()._skills[PlayerState.self._idOfShowRoleInfo].SetActive(true);
        _rolePage.GetComponent<RoleInfo>()._skills[1 - PlayerState.self._idOfShowRoleInfo].SetActive(false);

        StartCoroutine("DelayBack");
    }

    /// <summary>
    /// Reloads saved data and, 0.2 s later, slides the training panel back to x = 0 if the shown
    /// role is bought. An unbought role keeps the panel moved out.
    /// </summary>
    IEnumerator DelayBack()
    {
        // The reload runs immediately, before the wait.
        PlayerState.self.CurDataGet();
        yield return new WaitForSeconds(0.2f);
        if (PlayerState.self._roleIsBuy[PlayerState.self._idOfShowRoleInfo] == 1)
        {

            _rolePage.GetComponent<RoleInfo>()._roleTrainPanel.GetComponent<RectTransform>().DOMoveX(0, 0.2f).SetLoops(1, LoopType.Yoyo);
        }
    }

    /// <summary>
    /// Shows one of three buttons for the current role: buy if not bought, equipped if bought and
    /// equipped, and equip if bought but not equipped.
    /// </summary>
    public void ChangeRoleButtonChange()
    {
        // The three settings right below this check are replaced by the inner branch in both
        // cases; they only matter as a default.
        if (PlayerState.self._roleIsBuy[PlayerState.self._idOfShowRoleInfo] == 1)
        {
            _rolePage.GetComponent<RoleInfo>()._roleEquipmentBtn.SetActive(true);
            _rolePage.GetComponent<RoleInfo>()._roleBuyBtn.SetActive(false);
            _rolePage.GetComponent<RoleInfo>()._roleEquipedBtn.SetActive(false);

            if (PlayerState.self._roleEquiped[PlayerState.self._idOfShowRoleInfo] == 1)
            {
                _rolePage.GetComponent<RoleInfo>()._roleEquipedBtn.SetActive(true);
                _rolePage.GetComponent<RoleInfo>()._roleEquipmentBtn.SetActive(false);
                _rolePage.GetComponent<RoleInfo>()._roleBuyBtn.SetActive(false);
            }
            else
            {
                _rolePage.GetComponent<RoleInfo>()._roleEquipedBtn.SetActive(false);
                _rolePage.GetComponent<RoleInfo>()._roleEquipmentBtn.SetActive(true);
                _rolePage.GetComponent<RoleInfo>()._roleBuyBtn.SetActive(false);
            }
        }
        else
        {
            // An unbought role only offers the buy button.
            _rolePage.GetComponent<RoleInfo>()._roleEquipmentBtn.SetActive(false);
            _rolePage.GetComponent<RoleInfo>()._roleBuyBtn.SetActive(true);
            _rolePage.GetComponent<RoleInfo>()._roleEquipedBtn.SetActive(false);
        }
    }

    //装备人物
    public void EquipmentRole()
    {
        // Moves the equipped flag from whichever role holds it to the shown role and updates the
        // page markers, lights and head image. If no role is flagged, nothing changes.
        audio.PlayOneShot(AudioControl.self._uiAudios[5]);
        // After the first match the shown role is flagged. If its index comes later in the array
        // it matches again and the same steps repeat with the same result, including a second
        // save.
        for (int i = 0; i < PlayerState.self._roleEquiped.Length; i++)
        {
            if (PlayerState.self._roleEquiped[i] == 1)
            {
                _gunShowPageObj.GetComponent<EquipedState1GunInfo>()._roleInfoObjs[PlayerState.self._idOfShowRoleInfo].SetActive(true);
                _gunShowPageObj.GetComponent<EquipedState1GunInfo>()._roleInfoObjs[1 - PlayerState.self._idOfShowRoleInfo].SetActive(false);

                _roleEquipedIds[PlayerState.self._idOfShowRoleInfo].SetActive(true);
                _roleEquipedIds[1 - PlayerState.self._idOfShowRoleInfo].SetActive(false);

                _roleLights[PlayerState.self._idOfShowRoleInfo].SetActive(true);
                _roleLights[1 - PlayerState.self._idOfShowRoleInfo].SetActive(false);

                _rolePage.GetComponent<RoleInfo>()._roleEquipedBtn.SetActive(true);
                _rolePage.GetComponent<RoleInfo>()._roleEquipmentBtn.SetActive(false);

                // Clears the old flag before setting the new one. When i equals the shown role,
                // the result is still 1.
                PlayerState.self._roleEquiped[i] = 0;
                PlayerState.self._roleEquiped[PlayerState.self._idOfShowRoleInfo] = 1;
                ShowRoleHeadImage();


                PlayerState.self.CurDataSave();


            }

        }

    }

    /// <summary>
    /// Buys shop items 5 to 9 by passing thingid + 1 to SetBuy. The rewards are: 5 gives 2 exp
    /// cards, 6 gives 12 exp cards, 7 gives 2 train cards, 8 gives 12 train cards and 9 gives 25 of
    /// each, all of the top tier (index 2). Any other id only saves.
    /// </summary>
    public void ShopInterfaceBuyThing(int thingid)
    {
        switch (thingid)
        {
            case 5:
                // Only the lambda grants the reward. GetExpOrTrainCardShowInfo gets 0, 1, 2, 3 or
                // 4 for items 5, 6, 7, 8 and 9.
                Payment.self.SetBuy(thingid + 1, () =>
                {

                    audio.PlayOneShot(AudioControl.self._uiAudios[3]);
                    PlayerState.self._expCardNum[2] += 2;//2个订奶配方
                    JudgeExpCardNum();
                    GetExpOrTrainCardShowInfo(0);
                    _gotThingsPageObjs[1].GetComponent<GetThingInfo>()._expCardImage.SetActive(true);
                    // A single reward image sits at x = -12. Item 9 shows both images side by
                    // side, the train card at x = -117 and the exp card at x = 92.
                    _gotThingsPageObjs[1].GetComponent<GetThingInfo>()._expCardImage.GetComponent<RectTransform>().localPosition = new Vector3(-12, -5, 0);
                    _gotThingsPageObjs[1].GetComponent<GetThingInfo>()._trainCardImage.SetActive(false);
                    ChargeLog a = new ChargeLog();
                    a.uiPos = 2;
                    PlayerState.self.ChargeControl(thingid + 1, a);
                });
                break;
            case 7:
                Payment.self.SetBuy(thingid + 1, () =>
                {
                    audio.PlayOneShot(AudioControl.self._uiAudios[3]);
                    PlayerState.self._trainCardNum[2] += 2;
                    JudgeTrainCardNum();
                    GetExpOrTrainCardShowInfo(2);
                    _gotThingsPageObjs[1].GetComponent<GetThingInfo>()._expCardImage.SetActive(false);
                    _gotThingsPageObjs[1].GetComponent<GetThingInfo>()._trainCardImage.SetActive(true);
                    _gotThingsPageObjs[1].GetComponent<GetThingInfo>()._trainCardImage.GetComponent<RectTransform>().localPosition = new Vector3(-12, -5, 0);
                    // Buying train cards turns new mark 0 on; TrainRoleDone turns it off again.
                    _newMarks[0].SetActive(true);
                    ChargeLog a = new ChargeLog();
                    a.uiPos = 2;
                    PlayerState.self.ChargeControl(thingid + 1, a);
                });
                break;
            case 6:
                Payment.self.SetBuy(thingid + 1, () =>
                {
                    audio.PlayOneShot(AudioControl.self._uiAudios[3]);
                    PlayerState.self._expCardNum[2] += 12;//12个订奶配方
                    JudgeExpCardNum();
                    GetExpOrTrainCardShowInfo(1);
                    _gotThingsPageObjs[1].GetComponent<GetThingInfo>()._expCardImage.SetActive(true);
                    _gotThingsPageObjs[1].GetComponent<GetThingInfo>()._expCardImage.GetComponent<RectTransform>().localPosition = new Vector3(-12, -5, 0);
                    _gotThingsPageObjs[1].GetComponent<GetThingInfo>()._trainCardImage.SetActive(false);
                    ChargeLog a = new ChargeLog();
                    a.uiPos = 2;
                    PlayerState.self.ChargeControl(thingid + 1, a);
                });
                break;
            case 8:
                Payment.self.SetBuy(thingid + 1, () =>
                {
                    audio.PlayOneShot(AudioControl.self._uiAudios[3]);
                    PlayerState.self._trainCardNum[2] += 12;
                    JudgeTrainCardNum();
                    GetExpOrTrainCardShowInfo(3);
                    _gotThingsPageObjs[1].GetComponent<GetThingInfo>()._expCardImage.SetActive(false);
                    _gotThingsPageObjs[1].GetComponent<GetThingInfo>()._trainCardImage.SetActive(true);
                    _gotThingsPageObjs[1].GetComponent<GetThingInfo>()._trainCardImage.GetComponent<RectTransform>().localPosition = new Vector3(-12, -5, 0);
                    _newMarks[0].SetActive(true);
                    ChargeLog a = new ChargeLog();
                    a.uiPos = 2;
                    PlayerState.self.ChargeControl(thingid + 1, a);
                });
                break;
            case 9:
                Payment.self.SetBuy(thingid + 1, () =>
                {

                    audio.PlayOneShot(AudioControl.self._uiAudios[3]);
                    PlayerState.self._trainCardNum[2] += 25;
                    PlayerState.self._expCardNum[2] += 25;
                    JudgeExpCardNum();
                    JudgeTrainCardNum();
                    GetExpOrTrainCardShowInfo(4);
                    _gotThingsPageObjs[1].GetComponent<GetThingInfo>()._expCardImage.SetActive(true);
                    _gotThingsPageObjs[1].GetComponent<GetThingInfo>()._expCardImage.GetComponent<RectTransform>().localPosition = new Vector3(92, -5, 0);
                    _gotThingsPageObjs[1].GetComponent<GetThingInfo>()._trainCardImage.SetActive(true);
                    _gotThingsPageObjs[1].GetComponent<GetThingInfo>()._trainCardImage.GetComponent<RectTransform>().localPosition = new Vector3(-117, -5, 0);
                    ChargeLog a = new ChargeLog();
                    a.uiPos = 2;
                    PlayerState.self.ChargeControl(thingid + 1, a);
                });
                break;
            default:
                break;
        }
        // Runs right after SetBuy returns, whether or not a purchase callback has run, and for
        // every thingid. None of the lambdas call CurDataSave directly.
        PlayerState.self.CurDataSave();
    }

    /// <summary>
    /// Registers ExitVipPage through AddPageFun and then shows the VIP page owned by
    /// TimeAboutScript.
    /// </summary>
    public void ToVipInterface()
    {
        AddPageFun(ExitVipPage);
        audio.PlayOneShot(AudioControl.self._uiAudios[5]);
        TimeAboutScript.self._vipPage.SetActive(true);
    }
}
