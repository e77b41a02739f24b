/*
 * Runs the gift-pack purchase flows, the reward popups, the settings buttons and the switching of
 * the held-gun model. Each purchase button calls Payment.self.SetBuy with a product id and a
 * callback. That callback registers the reward popup's handler, updates PlayerState flags and
 * counters, refreshes the affected UI objects, saves with CurDataSave and logs the charge through
 * ChargeControl. Reward popups are entries of _gotThingsPageObjs picked by index: each Show method
 * registers its Done handler through AddPageFun, and the multi-step gift popups share
 * _giftThingsId as their step counter. The role gift page plays a chain of named coroutines, and
 * ExitRoleGiftAction stops that chain and restores the scene objects it moved.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using LitJson;
using DG.Tweening;

/*
 *	这个脚本是主要UI脚本
 */

public partial class UIManager : MonoBehaviour
{
    #region 25炫彩炮礼包
    /// <summary>
    /// 现役选择礼包界面，购买按钮执行的函数
    /// </summary>
    public void RoleGiftInterfaceBuyBtnFun()
    {
        // All the grant work for product 16 sits in the delegate handed to SetBuy, so pressing the
        // button changes nothing by itself. The same id 16 is passed to ChargeControl at the end
        // of the delegate.
        Payment.self.SetBuy(16, delegate
        {
            // Passes GetRoleGiftDoneBtnFun, the step handler of the role-gift reward popup that
            // GetRoleGiftShowInfo opens further down in this delegate.
            GetThingPageEscFun(GetRoleGiftDoneBtnFun);
            //购买成功后，将美女设置为玩家装备的角色，并解锁游戏中美女角色的技能，解锁美女

            _gunShowPageObj.GetComponent<EquipedState1GunInfo>()._buyRoleBtn.SetActive(false);
            // Role index 1 is the purchased role and index 0 the other one, so the info object for
            // 1 is shown and the one for 0 hidden.
            _gunShowPageObj.GetComponent<EquipedState1GunInfo>()._roleInfoObjs[1].SetActive(true);
            _gunShowPageObj.GetComponent<EquipedState1GunInfo>()._roleInfoObjs[0].SetActive(false);

            _rolePage.GetComponent<RoleInfo>()._roleEquipedBtn.SetActive(true);
            _rolePage.GetComponent<RoleInfo>()._roleBuyBtn.SetActive(false);
            // With a single loop the yoyo never plays back, so the panel just moves to world x 0
            // over 0.2 seconds.
            _rolePage.GetComponent<RoleInfo>()._roleTrainPanel.GetComponent<RectTransform>().DOMoveX(0, 0.2f).SetLoops(1, LoopType.Yoyo);

            // The two equip flags are written as a pair so that only role 1 is marked as equipped.
            // _idOfShowRoleInfo becomes 1, and the indexing below depends on that value.
            PlayerState.self._roleEquiped[1] = 1;
            PlayerState.self._roleEquiped[0] = 0;
            PlayerState.self._idOfShowRoleInfo = 1;

            // Called after the equip flags and the shown role id are set.
            ShowRoleHeadImage();

            //免费礼包购买情况清除，只保留最后一个礼包需要购买
           
            PlayerState.self._fourGiftsIsBuy[2] = 1;
            // Slot 2 is this gift. Both purchase arrays are marked, and its entry button is hidden
            // so this pack cannot be opened from the gift row again.
            PlayerState.self._giftsIsHaveBuy[2] = 1;
            _giftsBtn[2].SetActive(false);

            // Hides gift page 2, stops the page animation through ExitRoleGiftAction and opens
            // reward popup 5.
            GetRoleGiftShowInfo();
            
            //用于美女武器的解锁
            PlayerState.self._roleIsBuy[1] = 1;

            //美女动态背景
            if (PlayerState.self._achievementState[10] == 0)
            {
                // Runs only while achievement state 10 is still 0, and gets the id of the role
                // just set, which is 1. ShowAchievedInterface shows a panel only if
                // _justAchievedId has been set away from -1.
                AchievementController.self.GirlAchievement(PlayerState.self._idOfShowRoleInfo);
                ShowAchievedInterface();
            }

            //获得角色时，赠送10张角色进阶卡，并进行私有数据的保存
            PlayerState.self._trainCardNum[2] += 10;
            // Clamps every training-card count to 999 and saves, so adding 10 to a count of 995
            // gives 1005, which is then cut to 999.
            JudgeTrainCardNum();
            SetDiamondAdd(100000);

            _roleGiftPage.GetComponent<RoleInfo>()._vipBuyBtn.SetActive(false);
            _roleGiftPage.GetComponent<RoleInfo>()._vipBuiedBtn.SetActive(true);

            // Shows the current grade of role 1 on the gun show page.
            _gunShowPageObj.GetComponent<EquipedState1GunInfo>()._womanTrainGrade.text = PlayerState.self._roleCurrentGrade[1].ToString();
            _rolePage.GetComponent<RoleInfo>()._trainCardNumText[2].text = PlayerState.self._trainCardNum[2].ToString();
            ////更改主界面美女模型
            _roleEquipedIds[PlayerState.self._idOfShowRoleInfo].SetActive(true);
            // With two roles, 1 - id picks the other one. For id 1 the model at index 0 is hidden
            // and the one at index 1 shown.
            _roleEquipedIds[1 - PlayerState.self._idOfShowRoleInfo].SetActive(false);
            ////更改主界面中美女模型位置
            _roleEquipedIds[PlayerState.self._idOfShowRoleInfo].GetComponent<TweenScale>().from = Vector3.zero;
            _roleEquipedIds[PlayerState.self._idOfShowRoleInfo].GetComponent<TweenScale>().to = new Vector3(1f,1f,1f);
            _roleEquipedIds[PlayerState.self._idOfShowRoleInfo].GetComponent<TweenScale>().ResetToBeginning();
            _roleEquipedIds[PlayerState.self._idOfShowRoleInfo].GetComponent<TweenScale>().PlayForward();

            // The level preparation page drops its buy-role button in favor of the start button,
            // and the next two steps open the role's skill and remove its lock image.
            _prepareStartGamePage2.GetComponent<LevelInfo>()._buyRoleBtn.SetActive(false);
            _prepareStartGamePage2.GetComponent<LevelInfo>()._startGameBtn.SetActive(true);
            PlayerState.self._isSkillOpen[PlayerState.self._idOfShowRoleInfo] = 1;
            _rolePage.GetComponent<RoleInfo>()._lockImages[PlayerState.self._idOfShowRoleInfo].SetActive(false);
            //主界面上的小射手，实现了购买礼包后，在换成购买的角色
            if (_gunShowPageObj.activeSelf)
            {
                // Runs only while the gun show page is visible. _exchangeRoleLightId records the
                // new role, and 1 minus it is the other shooter.
                _exchangeRoleLightId = PlayerState.self._idOfShowRoleInfo;
                
                // The two position calls get mirrored value sets, each keeping the shooter's
                // current local x and -250. The new role gets -240 then -575, and the other role
                // gets -575 then -240.
                ChangeRolePosition(_manPlayer[_exchangeRoleLightId], _manPlayer[_exchangeRoleLightId].transform.localPosition.x, -240, -250, _manPlayer[_exchangeRoleLightId].transform.localPosition.x, -575, -250);

                ChangeRolePosition(_manPlayer[1 - _exchangeRoleLightId], _manPlayer[1 - _exchangeRoleLightId].transform.localPosition.x, -575, -250, _manPlayer[1 - _exchangeRoleLightId].transform.localPosition.x, -240, -250);

                // The scale calls are mirrored the same way: the new role goes from 100 to 170 on
                // each axis, and the other goes from 170 to 100.
                ChangeRoleScale(_manPlayer[_exchangeRoleLightId], 100, 100, 100, 170, 170, 170);

                ChangeRoleScale(_manPlayer[1 - _exchangeRoleLightId], 170, 170, 170, 100, 100, 100);
                
                _isShowRoleLight = true;
                // The other role's light is set 500 wide and the new role's light 0 wide, both 937
                // high.
                _roleLights[1 - _exchangeRoleLightId].GetComponent<RectTransform>().sizeDelta = new Vector2(500, 937);

                _roleLights[_exchangeRoleLightId].GetComponent<RectTransform>().sizeDelta = new Vector2(0, 937);
                //人物底盘的移动
                ChangeRoleShade();
            }
            // Saved after every PlayerState change above and before the charge is logged.
            PlayerState.self.CurDataSave();

            // uiPos 8 tags this purchase with this page, and the scattershot gift below uses 9.
            ChargeLog chargeLog = new ChargeLog();
            chargeLog.uiPos = 8;
            PlayerState.self.ChargeControl(16, chargeLog);
        });
    }   
    
    /// <summary>
    /// 退出购买界面时，脚本里执行的动作
    /// </summary>
    public void ExitRoleGiftPage()
    {
        // Hides the page and plays click sound 1, then resets the animation state of the page.
        _roleGiftPage.SetActive(false);
        audio.PlayOneShot(AudioControl.self._uiAudios[1]);
        ExitRoleGiftAction();
    }   
    /// <summary>
    /// 其他界面退出页面时，清空购买游戏界面时所有脚本执行的动作
    /// </summary>  
    public void ExitRoleGiftAction()
    {
        // StopCoroutine with a string only stops coroutines started with the string form of
        // StartCoroutine. DelayChangeGunModel2, DelayCanLunchHuoJianDan and DelayShowHuoJianDan
        // are started that way below.
        StopCoroutine("DelayShowHuoJianDan");
        StopCoroutine("DelayChangeGunModel1");
        StopCoroutine("DelayChangeGunModel2");
        StopCoroutine("DelayCanLunchHuoJianDan");
        StopCoroutine("DelayShowExitBtn");
        StopCoroutine("DelayPlayJiguangEffect");
        StopCoroutine("DelayPlayWomanAppear");
        StopCoroutine("DelayPlayLuanShe");
        StopCoroutine("DelayPlayChaQiang");
        StopCoroutine("DelayPlayBaiPao");
        StopCoroutine("DelayPlayWomanJiaoSheng");
        StopCoroutine("DelayPlayKaiPao");
        StopCoroutine("DelayPlayBaoZha");
        StopCoroutine("DelayPlayBeautiful");
        StopCoroutine("DelayShakeCamera");

        // Restores the starting set of models, with 0 to 2 visible and 3 hidden. This undoes what
        // DelayChangeGunModel1 and DelayChangeGunModel2 switch.
        _roleGiftGunModels[0].SetActive(true);
        _roleGiftGunModels[1].SetActive(true);
        _roleGiftGunModels[2].SetActive(true);
        _roleGiftGunModels[3].SetActive(false);

        // Clears the flags so the next entry starts from the initial state.
        // DelayCanLunchHuoJianDan is what sets _canLunchHuoJianDan to true.
        _canShowHeart2 = false;
        _canAutoShowHeart2 = false;
        _canPlayJiguangEffect = false;
        _canLunchHuoJianDan = false;

        // Puts the rocket back under its parent, at the local position and rotation saved in
        // _oldHuoJianDanPosition and _oldHuoJianDanRotation, then hides it. The trail turned on by
        // DelayCanLunchHuoJianDan is hidden too.
        _huoJianDanObj.transform.SetParent(_fatherOfHuoJianDan.transform);
        _huoJianDanObj.transform.localPosition = _oldHuoJianDanPosition;
        _huoJianDanObj.transform.localRotation = _oldHuoJianDanRotation;
        _huoJianDanObj.SetActive(false);
        _TuoWei.SetActive(false);
    }
    #endregion
    #region 乱射礼包
    /// <summary>
    /// 礼包3购买界面，购买按钮执行的函数
    /// </summary>
    public void OneElementInterfaceBuyBtnFun()
    {
            // Product 17. As with the role gift, all changes happen inside the callback.
            Payment.self.SetBuy(17, delegate
            {
                
                // Registers GetOneElementGiftDoneBtnFun, the step handler of popup 6 opened just
                // below.
                GetThingPageEscFun(GetOneElementGiftDoneBtnFun);
                //免费礼包购买情况清除，只保留最后一个礼包需要购买
                PlayerState.self._fourGiftsIsBuy[3] = 1;
                // Slot 3 is this gift. It is marked in both arrays and its entry button is hidden.
                PlayerState.self._giftsIsHaveBuy[3] = 1;
                _giftsBtn[3].SetActive(false);
                
                // Hides gift page 3 and opens reward popup 6.
                GetOneElementGiftShowInfo();
                //购买的枪支直接设置为已拥有状态
                PlayerState.self._gunIsBuy[4] = 1;
                //拥有枪支后的操作
                HaveBuiedGunFun(4);
                //把第二准备关卡界面枪支随机合理摆放
                PrepareInterface2GunGridControl();
                //玩家拥有枪支的排序函数
                SortHaveBuiedGun();
                //关掉枪反馈页面上的购买按钮，可点击装备按钮
                _bagInterfaceGunObjs[4].GetComponent<GunInfo>().BuyBtn.SetActive(false);
                // The gun's bag entry swaps its buy button for the equip button.
                _bagInterfaceGunObjs[4].GetComponent<GunInfo>().EquipmentBtn.SetActive(true);
                //稀有枪支是乱射枪，购买后奖励2张进阶卡和1000钻石，并进行私有数据的保存
                PlayerState.self._trainCardNum[2] += 2;
                // Two training cards are added, then clamped to 999 and saved by
                // JudgeTrainCardNum.
                JudgeTrainCardNum();
                SetDiamondAdd(1000);
                
                _oneElementGiftPage.GetComponent<RoleInfo>()._vipBuyBtn.SetActive(false);
                _oneElementGiftPage.GetComponent<RoleInfo>()._vipBuiedBtn.SetActive(true);
                //成就得到的地方
                if (PlayerState.self._achievementState[7] == 0)
                {
                    // The owned-gun counter is raised only while achievement 7 is still 0, so this
                    // purchase counts toward that achievement only before it is reached.
                    PlayerState.self._numOfHavedGun++;
                    AchievementController.self.HavedGunNumAchievement();
                    ShowAchievedInterface();
                }
                
                // Shows the upgrade mark when gun 4 is owned and its grade is below both the role
                // grade and the rank cap of rank × 15 + 30. For example, with rank 1 the cap is
                // 45, and a gun at grade 20 with role grade 30 gives 20 < 30 and 20 < 45, so the
                // mark shows.
                if (PlayerState.self._gunIsBuy[4]==1 && PlayerState.self._gunCurrentGrade[4]<PlayerState.self._gradeOfRole && PlayerState.self._gunCurrentGrade[4]<(PlayerState.self._gunCurrentRank[4] * 15 + 30))
                {
                    _newMarks[2].SetActive(true);
                }
                PlayerState.self.CurDataSave();

                // uiPos 9 tags this purchase with the scattershot gift page, and ChargeControl
                // gets the same product id 17.
                ChargeLog chargeLog = new ChargeLog();
                chargeLog.uiPos = 9;
                PlayerState.self.ChargeControl(17, chargeLog);
            });
        
    }  
    /// <summary>
    /// 退出购买界面时，脚本里执行的动作
    /// </summary>
    public void ExitOneElementPage()
    {
        // Hides the page and plays click sound 1.
        _oneElementGiftPage.SetActive(false);
        audio.PlayOneShot(AudioControl.self._uiAudios[1]);
    }
    #endregion
    #region 进入礼包界面
    /// <summary>
    /// 进入乱射定义礼包界面
    /// </summary>
    public void EnterGunGift()
    {
        // Registers the exit handler first so the back action closes this page, then plays sound 5
        // and shows gift page 1.
        AddPageFun(ExitGunGiftInterface);
        
        audio.PlayOneShot(AudioControl.self._uiAudios[5]);
        _fourGifts[1].SetActive(true);
    }
    /// <summary>
    /// 进入现役购买礼包界面
    /// </summary>
    public void EnterRoleGift()
    {

        // First registers ExitRoleGiftPage so a back action stops the animation chain, then shows
        // page 2 and starts its entry animation.
        AddPageFun(ExitRoleGiftPage);
        audio.PlayOneShot(AudioControl.self._uiAudios[5]);
        _fourGifts[2].SetActive(true);
        ActionOfEnterRoleGiftInterface();

    }
    /// <summary>
    /// 延时等待退出按钮
    /// </summary>
    private IEnumerator DelayShowExitBtn()
    {
        yield return new WaitForSeconds(6f);
    }
    /// <summary>
    /// 延时切换礼包界面的枪支模型（第一步）
    /// </summary>
    public IEnumerator DelayChangeGunModel1(float time)
    {
        // After the given delay, hides models 0 and 1 and starts three follow-ups by name.
        // Measured from this point, the rocket appears at 0.5 s, launches at 1.4 s, and model 2 is
        // swapped for model 3 at 2.5 s.
        yield return new WaitForSeconds(time);
        _roleGiftGunModels[0].SetActive(false);
        _roleGiftGunModels[1].SetActive(false);
        StartCoroutine("DelayChangeGunModel2");
        StartCoroutine("DelayCanLunchHuoJianDan");
        StartCoroutine("DelayShowHuoJianDan");
    }
    /// <summary>
    /// 延时切换礼包界面的枪支模型（第二步）
    /// </summary>
    public IEnumerator DelayChangeGunModel2()
    {
        // The second step replaces model 2 with model 3, and ExitRoleGiftAction reverses this.
        yield return new WaitForSeconds(2.5f);
        _roleGiftGunModels[2].SetActive(false);
        _roleGiftGunModels[3].SetActive(true);
    }
    /// <summary>
    /// 延时发射火箭弹，并播放火箭筒特效
    /// </summary>
    private IEnumerator DelayCanLunchHuoJianDan()
    {
        // Sets the launch flag and shows the trail. It then spawns the effect at the launcher
        // position with this object's rotation, parents it under the rocket's parent and destroys
        // it after 0.5 s.
        yield return new WaitForSeconds(1.4f);
        _canLunchHuoJianDan = true;
        _TuoWei.SetActive(true);
        GameObject effect = (GameObject)Instantiate(_jiguangEffectObj, _huoJianTongEffectPosition.transform.position, transform.rotation);
        effect.transform.SetParent(_fatherOfHuoJianDan.transform);
        Destroy(effect, 0.5f);
    }
    /// <summary>
    /// 延时显示火箭弹
    /// </summary>
    private IEnumerator DelayShowHuoJianDan()
    {
        // Shows the rocket half a second after the model change starts.
        yield return new WaitForSeconds(0.5f);
        _huoJianDanObj.SetActive(true);
    }
    /// <summary>
    /// 进入乱射枪购买界面
    /// </summary>
    public void EnterOnElementGift()
    {
        // Same entry pattern as the other gifts, for gift page 3.
        AddPageFun(ExitOneElementPage);
        audio.PlayOneShot(AudioControl.self._uiAudios[5]);
        _fourGifts[3].SetActive(true);
    }
    #endregion
    #region 展示成就界面
    /// <summary>
    /// 动态的提示已经达成的成就
    /// </summary>
    public void ShowAchievedInterface()
    {
        // -1 means no achievement is waiting to be shown. It is reset below so that a second call
        // does not repeat the same panel.
        if (_justAchievedId!=-1)
        {
            audio.PlayOneShot(AudioControl.self._uiAudios[6]);
            _newMarks[1].SetActive(true);
            // Each call clones the _achievedPage template, activates the clone and parents it to
            // the object named "Canvas", which is looked up by name on every call.
            GameObject panel = (GameObject)Instantiate(_achievedPage, _achievedPage.transform.position, _achievedPage.transform.rotation);
            
            panel.SetActive(true);
            panel.transform.SetParent(GameObject.Find("Canvas").transform);
            // Keeps the clone's local x and y and moves it to z -1500.
            panel.GetComponent<RectTransform>().localPosition = new Vector3(
                panel.GetComponent<RectTransform>().localPosition.x,
                panel.GetComponent<RectTransform>().localPosition.y,
                -1500);
            // The panel text is copied from the designation text of the achievement at
            // _justAchievedId, so that id must index _achievementObjs.
            panel.transform.FindChild("Text").GetComponent<Text>().text = AchievementController.self._achievementObjs[_justAchievedId].GetComponent<AchievementInfo>()._designationText.text;
            _justAchievedId = -1;
            // The clone is destroyed after 1.3 s, so several quick achievements each get their own
            // short-lived panel.
            Destroy(panel, 1.3f);
        }
    }
    #endregion
    #region 展示得到各种道具的界面
    /// <summary>
    /// 展示得到枪支的界面，以及脚本中执行的动作
    /// </summary>
    public void GetGunShowInfo(int gunid)
    {
        // For guns 10 and 6, the last _forwardPages entry is removed before the Done handler is
        // registered, so the handler takes the top entry's place instead of stacking on it. That
        // path needs at least one entry, because an empty list would give index -1.
        if (gunid != 10 && gunid != 6)
        {
            AddPageFun(GetGunDoneBtnFun);
        }
        else
        {
            _forwardPages.Remove(_forwardPages[_forwardPages.Count - 1]);
            AddPageFun(GetGunDoneBtnFun);
        }
       
        // Back input is turned off here, and DelaySetCanActiveOtherBtn is started with 0.51 s.
        // Several popups below use the same pair.
        _canEscActivel = false;
        StartCoroutine(DelaySetCanActiveOtherBtn(0.51f));
        _gotThingsPageObjs[0].SetActive(true);
        // Guns 10 and 6 have a bonus label appended to their name, and any other gun shows its
        // name alone.
        if (gunid == 10)
        {
            _gotThingsPageObjs[0].GetComponent<GetThingInfo>()._gotGunName.text = _gunsName[gunid].text + " +2888金币";
        }
        else if (gunid == 6)
        {
            _gotThingsPageObjs[0].GetComponent<GetThingInfo>()._gotGunName.text = _gunsName[gunid].text + " +120000钻石";
        }
        else
        {
            _gotThingsPageObjs[0].GetComponent<GetThingInfo>()._gotGunName.text = _gunsName[gunid].text;
        }
        
        // Copies both the sprite and the size of the gun's reference image so the picture keeps
        // that image's proportions.
        _gotThingsPageObjs[0].GetComponent<GetThingInfo>()._gotGunImage.sprite = _gunImages[gunid].sprite;
        _gotThingsPageObjs[0].GetComponent<GetThingInfo>()._gotGunImage.GetComponent<RectTransform>().sizeDelta = _gunImages[gunid].GetComponent<RectTransform>().sizeDelta;

    }   
    /// <summary>
    /// 获得枪支奖励确认按钮执行的函数
    /// </summary>
    public void GetGunDoneBtnFun()
    {
        _gotThingsPageObjs[0].SetActive(false);
        audio.PlayOneShot(AudioControl.self._uiAudios[5]);
    }   
    /// <summary>
    /// 展示获得经验卡或角色训练卡的界面，以及脚本中执行的动作
    /// </summary>
    public void GetExpOrTrainCardShowInfo(int thingId)
    {
        // Registers the Done handler, blocks back input for 0.51 s and shows popup 1 with its
        // scale animations.
        AddPageFun(GetCardsDoneBtnFun);
        _canEscActivel = false;
        StartCoroutine(DelaySetCanActiveOtherBtn(0.51f));
        _gotThingsPageObjs[1].SetActive(true);
        ChangeGotThingInterfaceScale(_gotThingsPageObjs[1]);
        ChangeInterfaceScale(_gotThingsPageObjs[1].GetComponent<GetThingInfo>()._doneBtn);
        // Shows only the count object at thingId among the five, so an id outside 0 to 4 leaves
        // all five hidden.
        for (int i = 0; i < 5; i++)
        {
            if(i == thingId)
            {
                _gotThingsPageObjs[1].GetComponent<GetThingInfo>()._expOrTrainCardNum[i].SetActive(true);
            }
            else
            {
                _gotThingsPageObjs[1].GetComponent<GetThingInfo>()._expOrTrainCardNum[i].SetActive(false);
            }        
        }

    }    
    /// <summary>
    /// 获得经验卡或角色训练卡奖励确认按钮执行的函数
    /// </summary>
    public void GetCardsDoneBtnFun()
    {
        _gotThingsPageObjs[1].SetActive(false);
        audio.PlayOneShot(AudioControl.self._uiAudios[5]);
    }   
    /// <summary>
    /// 展示获得金币或钻石的界面，以及脚本中执行的动作
    /// </summary>
    public void GetGoldOrDiamondShowInfo(int id)
    {
        // Same pattern as the card popup, for popup 2.
        AddPageFun(GetGoldOrDiamondDoneBtnFun);
        _canEscActivel = false;
        StartCoroutine(DelaySetCanActiveOtherBtn(0.51f));
        _gotThingsPageObjs[2].SetActive(true);
        ChangeGotThingInterfaceScale(_gotThingsPageObjs[2]);
        ChangeInterfaceScale(_gotThingsPageObjs[2].GetComponent<GetThingInfo>()._doneBtn);
        // Picks one of five gold or diamond amount objects by id, and any other id hides them all.
        for (int i = 0; i < 5; i++)
        {
            if (i == id)
            {
                _gotThingsPageObjs[2].GetComponent<GetThingInfo>()._goldOrDiamondNum[i].SetActive(true);
            }
            else
            {
                _gotThingsPageObjs[2].GetComponent<GetThingInfo>()._goldOrDiamondNum[i].SetActive(false);
            }
        }

    }   
    /// <summary>
    /// 获得金币或钻石奖励确认按钮执行的函数
    /// </summary>
    public void GetGoldOrDiamondDoneBtnFun()
    {
        _gotThingsPageObjs[2].SetActive(false);
        audio.PlayOneShot(AudioControl.self._uiAudios[5]);
    }
    /// <summary>
    /// 25炫彩炮礼包界面-->展示得到各种道具的界面，以及脚本中执行的动作
    /// </summary>
    public void GetVipGiftShowInfo()
    {
        // Hides gift page 0 and opens popup 3 with its current content. The handler registered
        // here moves it on to the next step.
        AddPageFun(GetVipGiftDoneBtnFun);
        _fourGifts[0].SetActive(false);
        audio.PlayOneShot(AudioControl.self._uiAudios[3]);
        _gotThingsPageObjs[3].SetActive(true);
        ChangeGotThingInterfaceScale(_gotThingsPageObjs[3]);
        ChangeInterfaceScale(_gotThingsPageObjs[3].GetComponent<GetThingInfo>()._doneBtn);
    }    
    /// <summary>
    /// 25炫彩炮礼包界面获得各种奖励确认按钮执行的函数
    /// </summary>
    public void GetVipGiftDoneBtnFun()
    {
        // _giftThingsId starts at 0 and is raised on each press. Presses show items 1, 2 and 3 in
        // turn, and the press after item 3 makes it 4, which closes the popup and resets it to 0
        // for the next gift.
        _giftThingsId++;
        if (_giftThingsId < 4)
        {
            // The handler registers itself again on every step that stays open, so the next back
            // action advances once more.
            AddPageFun(GetVipGiftDoneBtnFun);
            audio.PlayOneShot(AudioControl.self._uiAudios[3]);
            ChangeGotThingInterfaceScale(_gotThingsPageObjs[3]);
            // Only the text and image at the current step are active, and all other items of the
            // four are hidden.
            for (int i = 0; i < 4; i++)
            {
                if(i == _giftThingsId)
                {
                    _gotThingsPageObjs[3].GetComponent<GetThingInfo>()._vipThingsText[i].SetActive(true);
                    _gotThingsPageObjs[3].GetComponent<GetThingInfo>()._vipThingsImage[i].SetActive(true);              
                }
                else
                {
                    _gotThingsPageObjs[3].GetComponent<GetThingInfo>()._vipThingsText[i].SetActive(false);
                    _gotThingsPageObjs[3].GetComponent<GetThingInfo>()._vipThingsImage[i].SetActive(false);
                }
               
            }
        }
        else
        {
            audio.PlayOneShot(AudioControl.self._uiAudios[5]);
            _gotThingsPageObjs[3].SetActive(false);
            _giftThingsId = 0;
        }
    } 
    /// <summary>
    /// 乱射枪购买界面-->展示得到各种道具的界面，以及脚本中执行的动作
    /// </summary>
    public void GetGunGiftShowInfo()
    {
        // Hides gift page 1, plays sound 3 and opens popup 4 with its scale animations.
        _fourGifts[1].SetActive(false);
        audio.PlayOneShot(AudioControl.self._uiAudios[3]);
        _gotThingsPageObjs[4].SetActive(true);
        ChangeGotThingInterfaceScale(_gotThingsPageObjs[4]);
        ChangeInterfaceScale(_gotThingsPageObjs[4].GetComponent<GetThingInfo>()._doneBtn);
    }  
    /// <summary>
    /// 乱射枪购买界面获得各种道具确认按钮执行的函数
    /// </summary>
    public void GetGunGiftDoneBtnFun()
    {
        _giftThingsId++;
        // A limit of 3 means presses show items 1 and 2, and the third press closes the popup and
        // resets the shared counter.
        if (_giftThingsId < 3)
        {
            AddPageFun(GetGunGiftDoneBtnFun);
            audio.PlayOneShot(AudioControl.self._uiAudios[3]);
            ChangeGotThingInterfaceScale(_gotThingsPageObjs[4]);
            for (int i = 0; i < 3; i++)
            {
                if (i == _giftThingsId)
                {
                    _gotThingsPageObjs[4].GetComponent<GetThingInfo>()._gunGiftThingsText[i].SetActive(true);
                    _gotThingsPageObjs[4].GetComponent<GetThingInfo>()._gunGiftThingsImage[i].SetActive(true);
                }
                else
                {
                    _gotThingsPageObjs[4].GetComponent<GetThingInfo>()._gunGiftThingsText[i].SetActive(false);
                    _gotThingsPageObjs[4].GetComponent<GetThingInfo>()._gunGiftThingsImage[i].SetActive(false);
                }

            }
        }
        else
        {
            audio.PlayOneShot(AudioControl.self._uiAudios[5]);
            _gotThingsPageObjs[4].SetActive(false);
            _giftThingsId = 0;
        }
    }
    /// <summary>
    /// 现役选择礼包界面-->展示得到各种道具的界面，以及脚本中执行的动作
    /// </summary>
    public void GetRoleGiftShowInfo()
    {
        // Hides gift page 2, then stops the page's animation chain and puts its objects back
        // before popup 5 opens.
        _fourGifts[2].SetActive(false);
        ExitRoleGiftAction();
        audio.PlayOneShot(AudioControl.self._uiAudios[3]);
        _gotThingsPageObjs[5].SetActive(true);
        ChangeGotThingInterfaceScale(_gotThingsPageObjs[5]);
        ChangeInterfaceScale(_gotThingsPageObjs[5].GetComponent<GetThingInfo>()._doneBtn);
    }   
    /// <summary>
    /// 现役选择礼包界面获得各种道具确认按钮执行的函数
    /// </summary>
    public void GetRoleGiftDoneBtnFun()
    {
        // Same three-step cycle on popup 5, using the role gift's text and image arrays.
        _giftThingsId++;
        if (_giftThingsId < 3)
        {
            AddPageFun(GetRoleGiftDoneBtnFun);
            audio.PlayOneShot(AudioControl.self._uiAudios[3]);
            ChangeGotThingInterfaceScale(_gotThingsPageObjs[5]);
            for (int i = 0; i < 3; i++)
            {
                if (i == _giftThingsId)
                {
                    _gotThingsPageObjs[5].GetComponent<GetThingInfo>()._roleGiftThingsText[i].SetActive(true);
                    _gotThingsPageObjs[5].GetComponent<GetThingInfo>()._roleGiftThingsImage[i].SetActive(true);
                }
                else
                {
                    _gotThingsPageObjs[5].GetComponent<GetThingInfo>()._roleGiftThingsText[i].SetActive(false);
                    _gotThingsPageObjs[5].GetComponent<GetThingInfo>()._roleGiftThingsImage[i].SetActive(false);
                }

            }
        }
        else
        {
            audio.PlayOneShot(AudioControl.self._uiAudios[5]);
            _gotThingsPageObjs[5].SetActive(false);
            _giftThingsId = 0;
        }
    }   
    /// <summary>
    /// 乱射枪购买界面-->展示得到各种道具的界面，以及脚本中执行的动作
    /// </summary>
    public void GetOneElementGiftShowInfo()
    {
        // Hides gift page 3 and opens popup 6.
        _fourGifts[3].SetActive(false);
        audio.PlayOneShot(AudioControl.self._uiAudios[3]);
        _gotThingsPageObjs[6].SetActive(true);
        ChangeGotThingInterfaceScale(_gotThingsPageObjs[6]);
        ChangeInterfaceScale(_gotThingsPageObjs[6].GetComponent<GetThingInfo>()._doneBtn);
    }  
    /// <summary>
    /// 乱射枪购买界面获得各种道具确认按钮执行的函数
    /// </summary>
    public void GetOneElementGiftDoneBtnFun()
    {
        // Same three-step cycle on popup 6 for the scattershot gift's items.
        _giftThingsId++;
        if (_giftThingsId < 3)
        {
            AddPageFun(GetOneElementGiftDoneBtnFun);
            audio.PlayOneShot(AudioControl.self._uiAudios[3]);
            ChangeGotThingInterfaceScale(_gotThingsPageObjs[6]);
            for (int i = 0; i < 3; i++)
            {
                if (i == _giftThingsId)
                {
                    _gotThingsPageObjs[6].GetComponent<GetThingInfo>()._oneElementGiftThingsText[i].SetActive(true);
                    _gotThingsPageObjs[6].GetComponent<GetThingInfo>()._oneElementGiftThingsImage[i].SetActive(true);
                }
                else
                {
                    _gotThingsPageObjs[6].GetComponent<GetThingInfo>()._oneElementGiftThingsText[i].SetActive(false);
                    _gotThingsPageObjs[6].GetComponent<GetThingInfo>()._oneElementGiftThingsImage[i].SetActive(false);
                }

            }
        }
        else
        {
            audio.PlayOneShot(AudioControl.self._uiAudios[5]);
            _gotThingsPageObjs[6].SetActive(false);
            _giftThingsId = 0;
        }
    }    
    /// <summary>
    /// 展示强化枪支成功的界面，以及脚本中执行的动作
    /// </summary>
    public void UpgradeGunSuccessShowInfo()
    {
        // Registers the Done handler and blocks back input for 0.51 s before filling in the popup.
        AddPageFun(UpgradeGunSuccessDoneBtnFun);
        _canEscActivel = false;
        StartCoroutine(DelaySetCanActiveOtherBtn(0.51f));
       
        // Reloads player data before the gun's grade and rank are read below.
        PlayerState.self.CurDataGet();
       
        _gotThingsPageObjs[7].SetActive(true);
        // Picture, size and name all come from _oldGunId, which must already hold the gun that was
        // upgraded.
        _gotThingsPageObjs[7].GetComponent<GetThingInfo>()._upgradGunImage.sprite = _gunImages[_oldGunId].sprite;
        _gotThingsPageObjs[7].GetComponent<GetThingInfo>()._upgradGunImage.GetComponent<RectTransform>().sizeDelta = _gunImages[_oldGunId].GetComponent<RectTransform>().sizeDelta;
        _gotThingsPageObjs[7].GetComponent<GetThingInfo>()._upgradeGunName.text = _gunsName[_oldGunId].text;

        // Damage is base × (1 + 0.1 × grade) × (1 + 0.05 × _isArriveRank), cut to an int. For
        // example, base 100 at grade 5 with _isArriveRank 1 gives 150 × 1.05 = 157.5, shown as
        // 157.
        _gotThingsPageObjs[7].GetComponent<GetThingInfo>()._currentDamage.text = ((int)((GunDataManager.self.gundata[_oldGunId].gunDamage + GunDataManager.self.gundata[_oldGunId].gunDamage * 0.1 * PlayerState.self._gunCurrentGrade[_oldGunId]) * (1 + PlayerState.self._isArriveRank[_oldGunId] * 0.05f))).ToString();

    }   
    /// <summary>
    /// 展示强化枪支成功确认按钮执行的函数
    /// </summary>
    public void UpgradeGunSuccessDoneBtnFun()
    {
        _gotThingsPageObjs[7].SetActive(false);
        audio.PlayOneShot(AudioControl.self._uiAudios[5]);
    }   
    /// <summary>
    /// 展示进阶枪支成功的界面，以及脚本中执行的动作
    /// </summary>
    public void AdvanceGunSuccessShowInfo()
    {
        AddPageFun(AdvanceGunSuccessDoneBtnFun);
        _canEscActivel = false;
        StartCoroutine(DelaySetCanActiveOtherBtn(0.51f));

        // Data is reloaded first so the rank used below is current.
        PlayerState.self.CurDataGet();
        _gotThingsPageObjs[8].SetActive(true);
        _gotThingsPageObjs[8].GetComponent<GetThingInfo>()._advanceGunImage.sprite = _gunImages[_oldGunId].sprite;
        _gotThingsPageObjs[8].GetComponent<GetThingInfo>()._advanceGunImage.GetComponent<RectTransform>().sizeDelta = _gunImages[_oldGunId].GetComponent<RectTransform>().sizeDelta;
        _gotThingsPageObjs[8].GetComponent<GetThingInfo>()._advaceGunName.text = _gunsName[_oldGunId].text;

        // Ranks 1 to 6 map to property rows 0 to 5. Rank 3 shows row 2 only, and a rank outside 1
        // to 6 hides all six rows.
        for (int i = 0; i < 6; i++)
        {
            if(i + 1 == PlayerState.self._gunCurrentRank[_oldGunId])
            {
                _gotThingsPageObjs[8].GetComponent<GetThingInfo>()._advaceProperties[i].gameObject.SetActive(true);
            }
            else
            {
                _gotThingsPageObjs[8].GetComponent<GetThingInfo>()._advaceProperties[i].gameObject.SetActive(false);
            }
        }
    }   
    /// <summary>
    /// 展示进阶枪支成功确认按钮执行的函数
    /// </summary>
    public void AdvanceGunSuccessDoneBtnFun()
    {
        _gotThingsPageObjs[8].SetActive(false);
        audio.PlayOneShot(AudioControl.self._uiAudios[5]);
    }    
    /// <summary>
    /// 展示美女训练成功的界面，以及脚本中执行的动作
    /// </summary>
    public void TrainRoleSuccessShowInfo()
    {
        AddPageFun(TrainRoleSuccessDoneBtnFun);
        _canEscActivel = false;
        StartCoroutine(DelaySetCanActiveOtherBtn(0.51f));

        PlayerState.self.CurDataGet();
        _gotThingsPageObjs[9].SetActive(true);
        // Damage and grade are copied from the texts already on the role page, so this popup shows
        // whatever values were written there before the call.
        _gotThingsPageObjs[9].GetComponent<GetThingInfo>()._roleCurrentDamage.text = _rolePage.GetComponent<RoleInfo>()._roleCurrentDamage.text;
        _gotThingsPageObjs[9].GetComponent<GetThingInfo>()._roleCurrentGrade.text = _rolePage.GetComponent<RoleInfo>()._roleCurrentGrade.text;
        _gotThingsPageObjs[9].GetComponent<GetThingInfo>()._roleCurrentFightAbi.text = PlayerState.self._roleCurrentFightAbi.ToString();
       
    }  
    /// <summary>
    /// 展示美女训练成功确认按钮执行的函数
    /// </summary>
    public void TrainRoleSuccessDoneBtnFun()
    {
        _gotThingsPageObjs[9].SetActive(false);
        audio.PlayOneShot(AudioControl.self._uiAudios[5]);
    }

    /// <summary>
    /// 展示获得成就奖励的界面，以及脚本中执行的动作
    /// </summary>
    public void GiveAchievementRewardShowInfo()
    {
        // After opening popup 10, it calls the Done handler once straight away, which shows the
        // first reward and registers the handler.
        audio.PlayOneShot(AudioControl.self._uiAudios[3]);
        _gotThingsPageObjs[10].SetActive(true);
        GiveAchievementRewardDoneBtnFun();
        _canEscActivel = false;
        StartCoroutine(DelaySetCanActiveOtherBtn(0.51f));
    }  
    /// <summary>
    /// 展示获得成就奖励确认按钮执行的函数
    /// </summary>
    public void GiveAchievementRewardDoneBtnFun()
    {
        // Registers itself on every call, including the call that closes the popup.
        AddPageFun(GiveAchievementRewardDoneBtnFun);
        // Reward steps continue while _giftThingsId is not 3 and the reward background at that
        // index is active. The 3 check comes first, so index 3 is never read, and steps stop early
        // at the first inactive background.
        if(_giftThingsId!=3 && AchievementController.self._achievementObjs[AchievementController.self._clickAchievementId].GetComponent<AchievementInfo>()._rewardBackground[_giftThingsId].activeSelf)
        {
            audio.PlayOneShot(AudioControl.self._uiAudios[3]);
            ChangeGotThingInterfaceScale(_gotThingsPageObjs[10]);
            for (int i = 0; i < 8; i++)
            {
                // Finds which of the eight reference reward sprites matches this reward's sprite
                // and shows that slot with the reward's count text. If no sprite matches, all
                // eight slots stay hidden.
                if (AchievementController.self._achievementObjs[AchievementController.self._clickAchievementId].GetComponent<AchievementInfo>()._rewardImages[_giftThingsId].sprite == AchievementController.self._rewardImage[i].sprite)
                {
                    _gotThingsPageObjs[10].GetComponent<GetThingInfo>()._achievementRewards[i].SetActive(true);
                    _gotThingsPageObjs[10].GetComponent<GetThingInfo>()._achievementRewardNum[i].text = AchievementController.self._achievementObjs[AchievementController.self._clickAchievementId].GetComponent<AchievementInfo>()._rewardnum[_giftThingsId].text;
                }
                else
                {
                    _gotThingsPageObjs[10].GetComponent<GetThingInfo>()._achievementRewards[i].SetActive(false);
                }
                
            }
            // Raised only after a reward is shown, so indices 0, 1 and 2 are used in order.
            _giftThingsId++;
        }
        else
        {
            // The closing branch removes the last _forwardPages entry, resets the shared counter
            // and hides the popup.
            _forwardPages.Remove(_forwardPages[_forwardPages.Count - 1]);
            audio.PlayOneShot(AudioControl.self._uiAudios[5]);
            _giftThingsId = 0;
            _gotThingsPageObjs[10].SetActive(false);
        }
    } 
    /// <summary>
    /// 展示获得大技能的界面，以及脚本中执行的动作
    /// </summary>
    public void GetSkill2ShowInfo(int roleid) {
        // roleid must be 0 or 1, because the other role's skill is reached through 1 - roleid.
        _gotThingsPageObjs[11].SetActive(true);
        _gotThingsPageObjs[11].GetComponent<GetThingInfo>()._playerSkill2[roleid].SetActive(true);
        _gotThingsPageObjs[11].GetComponent<GetThingInfo>()._playerSkill2[1 - roleid].SetActive(false);
    }
    /// <summary>
    /// 展示获得大技能确认按钮执行的函数
    /// </summary>
    public void GetSkill2DoneBtnFun() {
        _gotThingsPageObjs[11].SetActive(false);
        audio.PlayOneShot(AudioControl.self._uiAudios[5]);
    }
    #endregion
    #region 设置界面
    /// <summary>
    /// 控制背景音乐的开关按钮执行的函数
    /// </summary>
    public void HomePageControlAudioBtnFun()
    {
        // Toggles between 1 and 0. Any value other than 1 is treated as off and switched to on.
        // Volume of this object's AudioSource follows the state, and the button at the new state's
        // index is shown.
        if (PlayerState.self._controlAudioId == 1)
        {
            PlayerState.self._controlAudioId = 0;
            _controlAudioBtns[0].SetActive(true);
            _controlAudioBtns[1].SetActive(false);
            gameObject.GetComponent<AudioSource>().volume = 0;
        }
        else
        {
            PlayerState.self._controlAudioId = 1;
            _controlAudioBtns[1].SetActive(true);
            _controlAudioBtns[0].SetActive(false);
            gameObject.GetComponent<AudioSource>().volume = 1;
        }
        // The new audio state is saved on both branches.
        PlayerState.self.CurDataSave();
    }    
    /// <summary>
    /// 退出游戏按钮执行的函数
    /// </summary>
   public void ExitGameFun()
    {
        PaymentSDK.getInstance.exitGame();
    }   
    /// <summary>
    /// 判断经验卡数量
    /// </summary>
    public void JudgeExpCardNum()
    {
        // Each of the first three experience-card counts is capped at 9999, so 10050 becomes 9999.
        // The data is saved even when nothing changed.
        for (int i = 0; i < 3; i++)
        {
            if(PlayerState.self._expCardNum[i]>9999)
            {
                PlayerState.self._expCardNum[i] = 9999;
            }
        }
       PlayerState.self.CurDataSave();
    }
   
    /// <summary>
    /// 判断训练卡数量
    /// </summary>
    public void JudgeTrainCardNum()
    {
        // Same as above with a cap of 999 for training cards. The purchase callbacks call this
        // right after adding cards.
        for (int i = 0; i < 3; i++)
        {
            if(PlayerState.self._trainCardNum[i]>999)
            {
                PlayerState.self._trainCardNum[i] = 999;
            }
        }
        PlayerState.self.CurDataSave();
    }
    /// <summary>
    /// 切换射手模型，再选择枪支时切换
    /// </summary>
    public void ChangeGunModel()
    {
        // Loops over the length of _holdGunId, so _holdGunId2 must be at least as long. Only the
        // entry at the held gun id is active in both arrays, and an id out of range hides all of
        // them.
        for (int i = 0; i < _holdGunId.Length; i++)
        {
            if(i == PlayerState.self._gunIdOfHoldByPlayer)
            {
                _holdGunId[i].SetActive(true);
                _holdGunId2[i].SetActive(true);
            }
            else
            {
                _holdGunId[i].SetActive(false);
                _holdGunId2[i].SetActive(false);
            }
            
        }
    }
    #endregion
    #region 枪支试射功能
    /// <summary>
    /// 进入枪支试射的界面
    /// </summary>
    public void EnterTrialGunInterface(int id)
    {
        
        // The lambda captures id, so the registered back handler closes the same trial page that
        // is opened here.
        AddPageFun(delegate { ExitTrialGunInterface(id); });
        _trialGunPage[id].SetActive(true);
    }
    public void ExitTrialGunInterface(int id)
    {
        _trialGunPage[id].SetActive(false);
    }

    #endregion
    /// <summary>
    /// 主界面购买现役礼包的按钮执行的函数
    /// </summary>
    public void MainInterfaceBuyRoleBtnFun()
    {
        // Opens the role gift page, which registers its exit and starts its animation, and then
        // starts the product 16 purchase at once.
        EnterRoleGift();
        RoleGiftInterfaceBuyBtnFun();
    }
}
