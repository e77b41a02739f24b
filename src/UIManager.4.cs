/*
 * Handles player actions on the level-preparation, role-swap, bag and gun-upgrade screens. Most
 * player data lives in the PlayerState.self singleton: level data is indexed by curLevelId * 2 +
 * difficulty, and gun data is indexed by gun id. UpgradeInterfaceShowGunInfomation stores the
 * selected gun in _oldGunId, and AdvanceGun, ToUpgradeInterface and SuccessSelectUpgradeOneGun all
 * read it, so it must run first. _canExchangePlayer is cleared while a role-swap animation plays
 * and is set again by the DelayChangePlayerPosition coroutine. ToUpgradeInterface copies saved gun
 * values into the tem arrays, and later preview steps change only those copies.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;
using LitJson;
using System.Xml.Serialization;

public partial class UIManager : MonoBehaviour
{
  //扫荡页面按钮操作
  public void MopUp()
  {
    // Reloads player state before any checks, so the pass flag, challenge count and diamond
    // balance read below are the current values.
    PlayerState.self.CurDataGet();
    this.audio.PlayOneShot(AudioControl.self._uiAudios[5]);
    // The index gives each level two slots, one per difficulty; for example, level 3 at difficulty
    // 1 uses slot 7. The checks run in order (level passed, then challenges left, then 2000
    // diamonds), and only the first failing one shows its message.
    if (PlayerState.self._everyDifficultyValueOfLevelIsPass[PlayerState.self._curLevelId * 2 + PlayerState.self._levelDifficultyValue] == 1)
    {
      if (PlayerState.self._canChallengeNum[PlayerState.self._curLevelId * 2 + PlayerState.self._levelDifficultyValue] > 0)
      {
        if (PlayerState.self._diamondNum >= 2000)
        {
          // Difficulty 0 pays the simple-level rewards; any other value falls into the nightmare
          // branch.
          if (PlayerState.self._levelDifficultyValue == 0)
          {
            SetGoldsAdd(LevelDataManager.self.leveldata[PlayerState.self._curLevelId].simplelevelGold);
            // Any nonzero _isBuyVIP value triples the experience reward; for example, a base of 40
            // becomes 120.
            if (PlayerState.self._isBuyVIP == 0)
            {
              PlayerState.self._currentSchduleExpOfRole += LevelDataManager.self.leveldata[PlayerState.self._curLevelId].simplelevelExp;
            }
            else
            {
              PlayerState.self._currentSchduleExpOfRole += LevelDataManager.self.leveldata[PlayerState.self._curLevelId].simplelevelExp * 3;
            }
          }
          else
          {
            SetGoldsAdd(LevelDataManager.self.leveldata[PlayerState.self._curLevelId].nightmarelevelGold);
            if (PlayerState.self._isBuyVIP == 0)
            {
              PlayerState.self._currentSchduleExpOfRole += LevelDataManager.self.leveldata[PlayerState.self._curLevelId].nightmarelevelExp;
            }
            else
            {
              PlayerState.self._currentSchduleExpOfRole += LevelDataManager.self.leveldata[PlayerState.self._curLevelId].nightmarelevelExp * 3;
            }
          }
          // Card rewards use integer division by 10, so a table value of 25 grants 2 cards and any
          // value below 10 grants none.
          PlayerState.self._expCardNum[0] += LevelDataManager.self.leveldata[PlayerState.self._curLevelId].primaryExpCard / 10;
          PlayerState.self._expCardNum[1] += LevelDataManager.self.leveldata[PlayerState.self._curLevelId].middleExpCard / 10;
          PlayerState.self._expCardNum[2] += LevelDataManager.self.leveldata[PlayerState.self._curLevelId].advanceExpCard / 10;
          PlayerState.self._trainCardNum[0] += LevelDataManager.self.leveldata[PlayerState.self._curLevelId].primaryTrainCard / 10;
          PlayerState.self._trainCardNum[1] += LevelDataManager.self.leveldata[PlayerState.self._curLevelId].middleTrainCard / 10;
          PlayerState.self._trainCardNum[2] += LevelDataManager.self.leveldata[PlayerState.self._curLevelId].advanceTrainCard / 10;
          JudgeExpCardNum();
          JudgeTrainCardNum();
          // Diamonds are deducted only after every reward is applied, and the on-screen balance is
          // refreshed straight from PlayerState afterwards.
          SetDiamondAdd(-2000);
          _diamondText.text = PlayerState.self._diamondNum.ToString();
          // Uses one challenge for this level and difficulty, then writes the new count to the
          // preparation page's LevelInfo label.
          PlayerState.self._canChallengeNum[PlayerState.self._curLevelId * 2 + PlayerState.self._levelDifficultyValue]--;
          _prepareStartGamePage1.GetComponent<LevelInfo>()._challengeTimes.text = PlayerState.self._canChallengeNum[PlayerState.self._curLevelId * 2 + PlayerState.self._levelDifficultyValue].ToString();
          // Runs after the experience has been added, so RoleUpgrade sees the new total.
          RoleUpgrade();
          InfomationShow.self.ShowInfomation("扫荡成功");
          // Saves once, after gold, experience, cards, diamonds and the challenge count have all
          // changed.
          PlayerState.self.CurDataSave();
          //消费钻石日志
          ConsumeLog _consumeLog = new ConsumeLog();
          _consumeLog.consumeDiamond = 2000;
          // uiPos 12 tags this 2000-diamond spend in the consumption log as a mop-up.
          _consumeLog.uiPos = 12;
          PlayerState.self.DiamondConsumeLogControl(_consumeLog);
          //显示新标记
          _newMarks[0].SetActive(true);

          // Turns on the upgrade mark if any bought gun has a grade below both the role grade and
          // its rank cap of rank * 15 + 30 (for example, 60 at rank 2). The loop stops at the
          // first match and never turns the mark off. The loop bound comes from the bag objects,
          // so the PlayerState gun arrays must be at least that long.
          for (int i = 0; i < _bagInterfaceGunObjs.Length; i++)
          {
            if (PlayerState.self._gunIsBuy[i] == 1 && PlayerState.self._gunCurrentGrade[i] < PlayerState.self._gradeOfRole && PlayerState.self._gunCurrentGrade[i] < PlayerState.self._gunCurrentRank[i] * 15 + 30)
            {
              _newMarks[2].SetActive(true);
              break;
            }
          }
        }
        else
        {
          // The player has too few diamonds, so nothing has been granted or spent yet.
          DiamondTransferInterface();
        }
      }
      else
      {
        InfomationShow.self.ShowInfomation("挑战次数不足，请明天再来");
      }
    }
    else
    {
      InfomationShow.self.ShowInfomation("请先通过该难度级别关卡");
    }
  }
  /// <summary>
  /// Chooses an action from the current level's recommendGunId: ids 10 and 6 open the trial-gun
  /// screen with argument 0 or 1, id 12 opens the VIP screen, and any other id is bought directly.
  /// </summary>
  public void PreparePage1BuyGunFun()
  {
    this.audio.PlayOneShot(AudioControl.self._uiAudios[5]);
    if (LevelDataManager.self.leveldata[PlayerState.self._curLevelId].recommendGunId == 10)
    {
      EnterTrialGunInterface(0);
    }
    else if (LevelDataManager.self.leveldata[PlayerState.self._curLevelId].recommendGunId == 6)
    {
      EnterTrialGunInterface(1);
    }
    else if(LevelDataManager.self.leveldata[PlayerState.self._curLevelId].recommendGunId==12)
    {
        ToVipInterface();
    }
    else
    {
      BuyGun(LevelDataManager.self.leveldata[PlayerState.self._curLevelId].recommendGunId);
      // Re-reads player state after BuyGun, so the purchase flag checked next reflects whether the
      // purchase went through.
      PlayerState.self.CurDataGet();
      if (PlayerState.self._gunIsBuy[LevelDataManager.self.leveldata[PlayerState.self._curLevelId].recommendGunId] == 1)
      {
        // Swaps the buy button for the already-bought button only when the gun is now owned;
        // otherwise the buttons are left as they were.
        _prepareStartGamePage1.GetComponent<LevelInfo>()._recommendGunBuiedBtn.SetActive(true);
        _prepareStartGamePage1.GetComponent<LevelInfo>()._recommendGunBuyBtn.SetActive(false);
      }
    }
  }

  public void ToPrepareStartGame2Page()
  {
    // Blocks entry only when the level is passed and its challenge count is exactly 0, so a level
    // not yet passed can always be entered.
    if (PlayerState.self._everyDifficultyValueOfLevelIsPass[PlayerState.self._curLevelId * 2 + PlayerState.self._levelDifficultyValue] == 1 && PlayerState.self._canChallengeNum[PlayerState.self._curLevelId * 2 + PlayerState.self._levelDifficultyValue] == 0)
    {
      InfomationShow.self.ShowInfomation("挑战次数不足，请明天再来");
    }
    else
    {
      this.audio.PlayOneShot(AudioControl.self._uiAudios[4]);
      // Guide step 1 checks weapon slot 1: if it is empty, the copy gun image and finger 6 are
      // shown; otherwise the start button is moved under the guide canvas and finger 7 points to
      // it.
      if (PlayerState.self._guideId == 1)
      {
        _guideCanvasImages[3].SetActive(true);
        if (PlayerState.self._weaponGrovee2[1].gunId == -1)
        {
          _prepareStartGamePage2.GetComponent<LevelInfo>()._copyGun1Image.SetActive(true);
          _guideFingers[6].SetActive(true);
        }
        else
        {
          _prepareStartGamePage2.GetComponent<LevelInfo>()._startGameBtn.transform.SetParent(_guideCanvasImages[3].transform);
          _guideFingers[7].SetActive(true);
        }
      }
      else if (PlayerState.self._guideId == 2)
      {
        _guideCanvasImages[3].SetActive(true);
        
        // Guide step 2 checks weapon slot 2. When that slot is empty, the guide copies move down
        // 187 units for each owned gun among ids 10 and 12 (374 units if both are owned), keeping
        // them aligned with the real list. The move is applied to the current localPosition.
        if (PlayerState.self._weaponGrovee2[2].gunId == -1)
        {
          //武器不能被全部购买时，需要考虑武器的距离（判断武器购买状态）
          if (PlayerState.self._gunIsBuy[10] == 1 && PlayerState.self._gunIsBuy[12] == 1)
          {
            _prepareStartGamePage2.GetComponent<LevelInfo>()._copyGun2Image.GetComponent<RectTransform>().localPosition = new Vector3(_prepareStartGamePage2.GetComponent<LevelInfo>()._copyGun2Image.GetComponent<RectTransform>().localPosition.x, _prepareStartGamePage2.GetComponent<LevelInfo>()._copyGun2Image.GetComponent<RectTransform>().localPosition.y - 187 * 2, 0);
            _prepareStartGamePage2.GetComponent<LevelInfo>()._copyUpgradeBtn.GetComponent<RectTransform>().localPosition = new Vector3(_prepareStartGamePage2.GetComponent<LevelInfo>()._copyUpgradeBtn.GetComponent<RectTransform>().localPosition.x, _prepareStartGamePage2.GetComponent<LevelInfo>()._copyUpgradeBtn.GetComponent<RectTransform>().localPosition.y - 187 * 2, 0);
          }
          else if (PlayerState.self._gunIsBuy[10] == 1 || PlayerState.self._gunIsBuy[12] == 1)
          {
            _prepareStartGamePage2.GetComponent<LevelInfo>()._copyGun2Image.GetComponent<RectTransform>().localPosition = new Vector3(_prepareStartGamePage2.GetComponent<LevelInfo>()._copyGun2Image.GetComponent<RectTransform>().localPosition.x, _prepareStartGamePage2.GetComponent<LevelInfo>()._copyGun2Image.GetComponent<RectTransform>().localPosition.y - 187 * 1, 0);
            _prepareStartGamePage2.GetComponent<LevelInfo>()._copyUpgradeBtn.GetComponent<RectTransform>().localPosition = new Vector3(_prepareStartGamePage2.GetComponent<LevelInfo>()._copyUpgradeBtn.GetComponent<RectTransform>().localPosition.x, _prepareStartGamePage2.GetComponent<LevelInfo>()._copyUpgradeBtn.GetComponent<RectTransform>().localPosition.y - 187 * 1, 0);
          }
          _prepareStartGamePage2.GetComponent<LevelInfo>()._copyGun2Image.SetActive(true);
          _guideFingers[13].SetActive(true);
          _prepareStartGamePage2.GetComponent<LevelInfo>()._copyUpgradeBtn.SetActive(false);
        }
        else if (PlayerState.self._weaponGrovee2[2].gunId != -1)
        {
          // Reads the grade of gun id 2, not of the gun in slot 2. Above grade 1, the guide points
          // to the start button; at grade 1 or below, it points to the upgrade button.
          if (PlayerState.self._gunCurrentGrade[2] > 1)
          {
            _prepareStartGamePage2.GetComponent<LevelInfo>()._startGameBtn.transform.SetParent(_guideCanvasImages[3].transform);
            _guideFingers[7].SetActive(true);
          }
          else
          {
            //安装在期待副武器的武器要考虑往下移动
            if (PlayerState.self._gunIsBuy[10] == 1 && PlayerState.self._gunIsBuy[12] == 1)
            {
              // Uses the same 187-units-per-owned-gun offset as above, but only the upgrade button
              // copy is moved here.
              _prepareStartGamePage2.GetComponent<LevelInfo>()._copyUpgradeBtn.GetComponent<RectTransform>().localPosition = new Vector3(_prepareStartGamePage2.GetComponent<LevelInfo>()._copyUpgradeBtn.GetComponent<RectTransform>().localPosition.x, _prepareStartGamePage2.GetComponent<LevelInfo>()._copyUpgradeBtn.GetComponent<RectTransform>().localPosition.y - 187 * 2, 0);
            }
            else if (PlayerState.self._gunIsBuy[10] == 1 || PlayerState.self._gunIsBuy[12] == 1)
            {
              _prepareStartGamePage2.GetComponent<LevelInfo>()._copyUpgradeBtn.GetComponent<RectTransform>().localPosition = new Vector3(_prepareStartGamePage2.GetComponent<LevelInfo>()._copyUpgradeBtn.GetComponent<RectTransform>().localPosition.x, _prepareStartGamePage2.GetComponent<LevelInfo>()._copyUpgradeBtn.GetComponent<RectTransform>().localPosition.y - 187 * 1, 0);
            }
            _prepareStartGamePage2.GetComponent<LevelInfo>()._copyUpgradeBtn.SetActive(true);
            _guideFingers[14].SetActive(true);
          }
        }
      }
      // Opens interface 11 whenever the challenge check passed, whether or not a guide step ran.
      ToEveryInterface(11);
    }
  }

  public void PrepareStartGame2Back()
  {
    // Leaving the page is ignored while a role-swap animation is still running.
    if (_canExchangePlayer)
    {
      BackToUpLevelInterface();
    }
  }

  /// <summary>
  /// Swaps the displayed role between 0 and 1. _idOfShowRoleInfo is flipped with 1 - id, so it must
  /// already be 0 or 1.
  /// </summary>
  public void ExchangePlayer()
  {
    this.audio.PlayOneShot(AudioControl.self._uiAudios[5]);
    if (_canExchangePlayer)
    {
      // Cleared here and set again only by DelayChangePlayerPosition, which stops a second swap, a
      // back press or a gun-info refresh from starting mid-animation.
      _canExchangePlayer = false;
      // Both moves take 0.35s: the shown role slides off to x = -14 and the other role slides to x
      // = 3.0694. The pixel-like values are divided by 100.
      MovePlayer(-1400 / 100.0f, 0.35f, iTween.EaseType.linear, _manPlayer[PlayerState.self._idOfShowRoleInfo]);
      MovePlayer(306.94f / 100.0f, 0.35f, iTween.EaseType.linear, _manPlayer[(1 - PlayerState.self._idOfShowRoleInfo)]);
      // The coroutine receives the outgoing model before the id is flipped, so that model is the
      // one parked off-screen after 0.5s.
      StartCoroutine(DelayChangePlayerPosition(_manPlayer[PlayerState.self._idOfShowRoleInfo]));
      PlayerState.self._idOfShowRoleInfo = 1 - PlayerState.self._idOfShowRoleInfo;
      // Only an owned role becomes equipped, with the other role unequipped and the change saved;
      // selecting an unowned role does not change equipment.
      if (PlayerState.self._roleIsBuy[PlayerState.self._idOfShowRoleInfo] == 1)
      {
        PlayerState.self._roleEquiped[1 - PlayerState.self._idOfShowRoleInfo] = 0;
        PlayerState.self._roleEquiped[PlayerState.self._idOfShowRoleInfo] = 1;
        ShowRoleHeadImage();
        PlayerState.self.CurDataSave();
      }
      // Only role 1 can be unowned here, and then the buy button replaces the start button; in
      // every other case the start button is shown.
      if (PlayerState.self._idOfShowRoleInfo == 1 && PlayerState.self._roleIsBuy[PlayerState.self._idOfShowRoleInfo] == 0)
      {
        _prepareStartGamePage2.GetComponent<LevelInfo>()._buyRoleBtn.SetActive(true);
        _prepareStartGamePage2.GetComponent<LevelInfo>()._startGameBtn.SetActive(false);
      }
      else
      {
        _prepareStartGamePage2.GetComponent<LevelInfo>()._buyRoleBtn.SetActive(false);
        _prepareStartGamePage2.GetComponent<LevelInfo>()._startGameBtn.SetActive(true);
      }
      // Each pair shows the indicator, light and info panel for the new role and hides those of
      // the other role.
      _roleEquipedIds[PlayerState.self._idOfShowRoleInfo].SetActive(true);
      _roleEquipedIds[1 - PlayerState.self._idOfShowRoleInfo].SetActive(false);
      _roleLights[PlayerState.self._idOfShowRoleInfo].SetActive(true);
      _roleLights[1 - PlayerState.self._idOfShowRoleInfo].SetActive(false);
      _gunShowPageObj.GetComponent<EquipedState1GunInfo>()._roleInfoObjs[PlayerState.self._idOfShowRoleInfo].SetActive(true);
      _gunShowPageObj.GetComponent<EquipedState1GunInfo>()._roleInfoObjs[1 - PlayerState.self._idOfShowRoleInfo].SetActive(false);
    }
  }

  IEnumerator DelayChangePlayerPosition(GameObject go)
  {
    // Waits 0.5s, longer than the 0.35s tween, so the role is moved only after its slide has
    // finished.
    yield return new WaitForSeconds(0.5f);
    // Parks the role at local position (1400, -575, -250), ready to slide in on the next swap.
    go.transform.localPosition = new Vector3(1400, -575, -250);
    _canExchangePlayer = true;
  }
  
  public void MovePlayer(float desX, float time, iTween.EaseType easetype, GameObject go)
  {
    // Only the x coordinate is given to iTween, so y and z are not animated.
    Hashtable hashtable = new Hashtable();
    hashtable.Add("x", desX);
    hashtable.Add("time", time);
    hashtable.Add("easetype", easetype);
    iTween.MoveTo(go, hashtable);
  }

  //显示武器种类
  public void BagInterfaceShowOneGunData(int gunid)
  {
    // Shows the gold price when it is above 0, otherwise the diamond price when that is above 0,
    // both in the same BuyGold label. If neither is positive, the label keeps its previous text.
    _bagInterfaceGunObjs[gunid].GetComponent<GunInfo>().Name.text = _gunsName[gunid].text;
    if (GunDataManager.self.gundata[gunid].gunBuyGold > 0)
    {
      _bagInterfaceGunObjs[gunid].GetComponent<GunInfo>().BuyGold.text = GunDataManager.self.gundata[gunid].gunBuyGold.ToString();
    }
    else if (GunDataManager.self.gundata[gunid].gunBuyDiamond > 0)
    {
      _bagInterfaceGunObjs[gunid].GetComponent<GunInfo>().BuyGold.text = GunDataManager.self.gundata[gunid].gunBuyDiamond.ToString();
    }
  }

  public void BagInterfaceShowGunsData()
  {
    // The loop bound is the length of gundata, so _bagInterfaceGunObjs and the PlayerState gun
    // arrays must have at least that many entries.
    for (int i = 0; i < GunDataManager.self.gundata.Length; i++)
    {
      _bagInterfaceGunObjs[i].GetComponent<GunInfo>()._currentGunGrade.text = PlayerState.self._gunCurrentGrade[i].ToString();
      _bagInterfaceGunObjs[i].GetComponent<GunInfo>()._currentGunRank.text = PlayerState.self._gunCurrentRank[i].ToString();
      // Damage = (int)((base + base * 0.1 * grade) * (1 + _isArriveRank * 0.05)), truncated. For
      // example, base 100, grade 5 and _isArriveRank 2 give 150 * 1.1 = 165.
      _bagInterfaceGunObjs[i].GetComponent<GunInfo>().Damage.text = ((int)((GunDataManager.self.gundata[i].gunDamage + GunDataManager.self.gundata[i].gunDamage * 0.1 * PlayerState.self._gunCurrentGrade[i]) * (1 + PlayerState.self._isArriveRank[i] * 0.05f))).ToString();
    }
  }
  //显示武器强化时武器的属性信息
  public void UpgradeInterfaceShowGunInfomation(int thisgunid)
  {
    // Ignored while a role swap is running; when it runs, it sets _oldGunId, which the advance and
    // upgrade methods use.
    if (_canExchangePlayer)
    {
      this.audio.PlayOneShot(AudioControl.self._uiAudios[4]);
      _upgradeInterfaceGunInfomationObj.GetComponent<GunInfo>()._gunFire.text = GunDataManager.self.gundata[thisgunid].gunFire.ToString();
      if (PlayerState.self._guideId == 2)
      {
        // Shows the upgrade-button guide only while gun id 2 is still at grade 1.
        if (PlayerState.self._gunCurrentGrade[2] == 1)
        {
          _guideCanvasImages[6].SetActive(true);
          _upgradeInterfaceGunInfomationObj.GetComponent<GunInfo>()._copyUpgradeBtn.SetActive(true);
          _guideFingers[15].SetActive(true);
        }
      }
      _oldGunId = thisgunid;
      PlayerState.self.CurDataGet();
      // Rank 6 is the highest, so the advance mark stays on until the gun reaches it.
      if (PlayerState.self._gunCurrentRank[thisgunid] < 6)
      {
        _newMarks[3].SetActive(true);
      }
      else
      {
        _newMarks[3].SetActive(false);
      }
      // Shows only the selected gun's model.
      for (int i = 0; i < _gunModels.Length; i++)
      {
          if (i == _oldGunId)
          {
              _gunModels[i].SetActive(true);
          }
          else
          {
              _gunModels[i].SetActive(false);
          }
      }
        // An unowned gun shows only the buy button; an owned gun shows the upgrade and advance
        // buttons instead.
        if (PlayerState.self._gunIsBuy[thisgunid] == 0)
        {
            _upgradeInterfaceGunInfomationObj.GetComponent<GunInfo>().BuyBtn.SetActive(true);
            _upgradeInterfaceGunInfomationObj.GetComponent<GunInfo>().UpgradeBtn.SetActive(false);
            _upgradeInterfaceGunInfomationObj.GetComponent<GunInfo>().AdvanceBtn.SetActive(false);
        }
        else
        {
            _upgradeInterfaceGunInfomationObj.GetComponent<GunInfo>().BuyBtn.SetActive(false);
            _upgradeInterfaceGunInfomationObj.GetComponent<GunInfo>().UpgradeBtn.SetActive(true);
            _upgradeInterfaceGunInfomationObj.GetComponent<GunInfo>().AdvanceBtn.SetActive(true);          
        }
        _upgradeInterfaceGunInfomationObj.GetComponent<GunInfo>()._currentGunGrade.text = PlayerState.self._gunCurrentGrade[thisgunid].ToString();
        _upgradeInterfaceGunInfomationObj.GetComponent<GunInfo>()._currentGunRank.text = PlayerState.self._gunCurrentRank[thisgunid].ToString();
        //隐藏品阶效果说明
        if (PlayerState.self._gunCurrentRank[thisgunid] > 0)
        {
            // The first rank entries of the six rank descriptions are shown and the rest hidden;
            // at rank 2, entries 0 and 1 are on and 2 to 5 are off. At rank 0, the else branch
            // hides all six.
            for (int i = PlayerState.self._gunCurrentRank[thisgunid] - 1; i > -1; i--)
            {
              _upgradeInterfaceGunInfomationObj.GetComponent<GunInfo>()._rankIntroduction[i].SetActive(true);
            }
            for (int i = PlayerState.self._gunCurrentRank[thisgunid]; i < 6; i++)
            {
              _upgradeInterfaceGunInfomationObj.GetComponent<GunInfo>()._rankIntroduction[i].SetActive(false);
            }
        }
        else
        {
            for (int i = 0; i < 6; i++)
            {
              _upgradeInterfaceGunInfomationObj.GetComponent<GunInfo>()._rankIntroduction[i].SetActive(false);
            }
        }

        _upgradeInterfaceGunInfomationObj.GetComponent<GunInfo>().Name.text = _gunsName[thisgunid].text;
        _upgradeInterfaceGunInfomationObj.GetComponent<GunInfo>().Damage.text = ((int)((GunDataManager.self.gundata[thisgunid].gunDamage + GunDataManager.self.gundata[thisgunid].gunDamage * 0.1 * PlayerState.self._gunCurrentGrade[thisgunid]) * (1 + PlayerState.self._isArriveRank[thisgunid] * 0.05f))).ToString();

        _upgradeInterfaceGunInfomationObj.GetComponent<GunInfo>().Bullets.text = GunDataManager.self.gundata[thisgunid].gunBullets.ToString();
        _upgradeInterfaceGunInfomationObj.GetComponent<GunInfo>().Speed.text = GunDataManager.self.gundata[thisgunid].gunSpeed.ToString();
        // Reload, CRI and penetration are shown as the base value plus the bonus stored per gun,
        // so advancement bonuses appear here without changing the gun table.
        _upgradeInterfaceGunInfomationObj.GetComponent<GunInfo>().ReloadSpeed.text = (GunDataManager.self.gundata[thisgunid].gunReloadTime + PlayerState.self._subReloadTime[thisgunid]).ToString();
        _upgradeInterfaceGunInfomationObj.GetComponent<GunInfo>().CRI.text = (GunDataManager.self.gundata[thisgunid].gunCRI + PlayerState.self._subCRI[thisgunid]).ToString();
        _upgradeInterfaceGunInfomationObj.GetComponent<GunInfo>().Penetration.text = (GunDataManager.self.gundata[thisgunid].gunPenetration + PlayerState.self._subPenetration[thisgunid]).ToString();
        // Shows the cost to reach the next rank, read from the table at the current rank. At rank
        // 6 this reads index 6, so the table needs seven entries.
        _upgradeInterfaceGunInfomationObj.GetComponent<GunInfo>()._diamondOfAdvance.text = _diamondOfGunAdvance[PlayerState.self._gunCurrentRank[thisgunid]].ToString();
     
    }
    
  }

  /// <summary>
  /// Uses the gun last selected through _oldGunId. BuyThingsCountMoney decides whether the diamond
  /// cost is paid, and the rank changes only when it returns true.
  /// </summary>
  public void AdvanceGun()
  {
    if (PlayerState.self._gunCurrentRank[_oldGunId] < 6)
    {
      int advanceCost = _diamondOfGunAdvance[PlayerState.self._gunCurrentRank[_oldGunId]];
      if (BuyThingsCountMoney(advanceCost, false))
      {

        // The rank is raised first, so the description shown next and the switch below both use
        // the new rank.
        PlayerState.self._gunCurrentRank[_oldGunId]++;
        _upgradeInterfaceGunInfomationObj.GetComponent<GunInfo>()._rankIntroduction[PlayerState.self._gunCurrentRank[_oldGunId] - 1].SetActive(true);
        // Each rank grants a different bonus. Rank 1 cuts reload time by 30%, so a base of 2.0 is
        // shown as 1.4. Ranks 2, 3 and 5 raise the damage multiplier to 1 + rank * 0.05 (1.15 at
        // rank 3). Rank 4 adds 30% of base CRI, and rank 6 sets the critical damage multiplier to
        // 2.5. The damage multiplier does not change at ranks 4 and 6.
        switch (PlayerState.self._gunCurrentRank[_oldGunId])
        {
          case 1:
            {
              PlayerState.self._subReloadTime[_oldGunId] = -GunDataManager.self.gundata[_oldGunId].gunReloadTime * 0.3f;
              break;
            }
          case 2:
            {
              PlayerState.self._isArriveRank[_oldGunId] = 2;
              break;
            }
          case 3:
            {
              PlayerState.self._isArriveRank[_oldGunId] = 3;
              break;
            }
          case 4:
            {
              PlayerState.self._subCRI[_oldGunId] = GunDataManager.self.gundata[_oldGunId].gunCRI * 0.3f;
              break;
            }
          case 5:
            {
              PlayerState.self._isArriveRank[_oldGunId] = 5;
              break;
            }
          case 6:
            {
              PlayerState.self._CRIDamageTimes[_oldGunId] = 2.5f;
              _newMarks[3].SetActive(false);
              break;
            }
          default:
            {
              break;
            }
        }
        //升阶1次成就检测
        if (PlayerState.self._achievementState[25] == 0)
        {
          AchievementController.self.AdvanceGunOneTimeAchievement();
          ShowAchievedInterface();
        }
        //拥有一把3阶装备检测
        if (PlayerState.self._achievementState[29] == 0 && PlayerState.self._gunCurrentRank[_oldGunId] == 3)
        {
          AchievementController.self.HaveAThreeRankGunAchievement();
          ShowAchievedInterface();
        }

        this.audio.PlayOneShot(AudioControl.self._uiAudios[2]);
        _effectOfSuccess[2].SetActive(true);
        // Refreshes every stat that the new rank can change, plus the cost label for the next
        // rank.
        _upgradeInterfaceGunInfomationObj.GetComponent<GunInfo>().Damage.text = ((int)((GunDataManager.self.gundata[_oldGunId].gunDamage + GunDataManager.self.gundata[_oldGunId].gunDamage * 0.1 * PlayerState.self._gunCurrentGrade[_oldGunId]) * (1 + PlayerState.self._isArriveRank[_oldGunId] * 0.05f))).ToString();
        _upgradeInterfaceGunInfomationObj.GetComponent<GunInfo>().ReloadSpeed.text = (GunDataManager.self.gundata[_oldGunId].gunReloadTime + PlayerState.self._subReloadTime[_oldGunId]).ToString();
        _upgradeInterfaceGunInfomationObj.GetComponent<GunInfo>().CRI.text = (GunDataManager.self.gundata[_oldGunId].gunCRI + PlayerState.self._subCRI[_oldGunId]).ToString();
        _upgradeInterfaceGunInfomationObj.GetComponent<GunInfo>().Penetration.text = (GunDataManager.self.gundata[_oldGunId].gunPenetration + PlayerState.self._subPenetration[_oldGunId]).ToString();
        _upgradeInterfaceGunInfomationObj.GetComponent<GunInfo>()._currentGunRank.text = PlayerState.self._gunCurrentRank[_oldGunId].ToString();
        _upgradeInterfaceGunInfomationObj.GetComponent<GunInfo>()._diamondOfAdvance.text = (_diamondOfGunAdvance[PlayerState.self._gunCurrentRank[_oldGunId]]).ToString();
        // Saves after the rank and its bonus have been applied, before the success screens and the
        // bag refresh.
        PlayerState.self.CurDataSave();
        ChangeGotThingInterfaceScale(_gotThingsPageObjs[8]);
        ChangeInterfaceScale(_gotThingsPageObjs[8].GetComponent<GetThingInfo>()._doneBtn);
        //显示升阶成功的信息
        AdvanceGunSuccessShowInfo();
        //显示所有武器的属性UI
        BagInterfaceShowGunsData();
        //可以强化标记出现
        if (PlayerState.self._gunIsBuy[_oldGunId] == 1 && PlayerState.self._gunCurrentGrade[_oldGunId] < PlayerState.self._gradeOfRole && PlayerState.self._gunCurrentGrade[_oldGunId] < PlayerState.self._gunCurrentRank[_oldGunId] * 15 + 30)
        {
          _newMarks[2].SetActive(true);
        }
        //消费钻石日志
        ConsumeLog _consumeLog = new ConsumeLog();
        // Logs the cost that was charged, under uiPos 13, for rank advancement.
        _consumeLog.consumeDiamond = advanceCost;
        _consumeLog.uiPos = 13;
        PlayerState.self.DiamondConsumeLogControl(_consumeLog);
      }
      else
      {
        // Hides the gun model before opening the diamond screen; nothing has been charged or
        // changed at this point.
        _gunModels[_oldGunId].SetActive(false);
        DiamondTransferInterface();
      }
    }
    else
    {
      InfomationShow.self.ShowInfomation("已达到最大品阶");
    }
  }

  /// <summary>
  /// Opens the upgrade screen for _oldGunId and resets every temporary value, so a preview from an
  /// earlier visit does not carry over.
  /// </summary>
  public void ToUpgradeInterface()
  {
    this.audio.PlayOneShot(AudioControl.self._uiAudios[4]);
    if (PlayerState.self._guideId == 2)
    {
      //一键强化武器
      _guideCanvasImages[7].SetActive(true);
      _UpgradePageObj.GetComponent<GunInfo>()._copyOneKeyChoiceBtn.SetActive(true);
      _guideFingers[16].SetActive(true);
    }
    PlayerState.self.CurDataGet();
    // Clears the upper-limit flag so the new session starts without a limit reached.
    _isReachUpperLimit = false;
    _UpgradePageObj.GetComponent<GunInfo>()._gunFire.text = (GunDataManager.self.gundata[_oldGunId].gunFire).ToString();
    _UpgradePageObj.GetComponent<GunInfo>()._gunImage.sprite = _gunImages[_oldGunId].sprite;
    // Shows the gun picture at 80% of its size in the gun image list.
    _UpgradePageObj.GetComponent<GunInfo>()._gunImage.GetComponent<RectTransform>().sizeDelta = _gunImages[_oldGunId].GetComponent<RectTransform>().sizeDelta * 0.8f;
    //显示玩家拥有的经验卡数量
    for (int i = 0; i < PlayerState.self._expCardNum.Length; i++)
    {
      _UpgradePageObj.GetComponent<GunInfo>()._currentExpCardNumber[i].text = PlayerState.self._expCardNum[i].ToString();
    }
    //所有临时变量清零
    for (int i = 0; i < _temCardNum.Length; i++)
    {
      _temCardNum[i] = 0;
    }
    _limitGrade = 0;
    // The grade cap is the lower of the role grade and rank * 15 + 30; for example, role grade 50
    // at rank 1 gives 45.
    if (PlayerState.self._gradeOfRole<= PlayerState.self._gunCurrentRank[_oldGunId] * 15 + 30)
    {
      _limitGrade = PlayerState.self._gradeOfRole;
    }
    else
    {
      _limitGrade = PlayerState.self._gunCurrentRank[_oldGunId] * 15 + 30;
    }

    _UpgradePageObj.GetComponent<GunInfo>()._currentGunGrade.text = PlayerState.self._gunCurrentGrade[_oldGunId].ToString();
    _UpgradePageObj.GetComponent<GunInfo>()._currentGunRank.text = PlayerState.self._gunCurrentRank[_oldGunId].ToString();
    _UpgradePageObj.GetComponent<GunInfo>().Name.text = _gunsName[_oldGunId].text;
    _UpgradePageObj.GetComponent<GunInfo>().Damage.text = ((int)((GunDataManager.self.gundata[_oldGunId].gunDamage + GunDataManager.self.gundata[_oldGunId].gunDamage * 0.1 * PlayerState.self._gunCurrentGrade[_oldGunId]) * (1 + PlayerState.self._isArriveRank[_oldGunId] * 0.05f))).ToString();
    // Both values are cast to float before dividing, so the bar fills in fractions instead of
    // dropping to 0 through integer division.
    _expSchdule.GetComponent<Image>().fillAmount = ((float)PlayerState.self._currentExpOfSchdule[_oldGunId]) / ((float)PlayerState.self._currentExpNeedOfGunUpgrade[_oldGunId]);
    for (int i = 0; i < _UpgradePageObj.GetComponent<GunInfo>()._usingCardNum.Length; i++)
    {
      _UpgradePageObj.GetComponent<GunInfo>()._usingCardNum[i].text = (string.Empty + 0);
    }
    // Copies the saved damage, experience, grade, required experience and card counts into the tem
    // arrays. Preview steps change only these copies, so PlayerState stays as it was until the
    // upgrade is committed.
    temgunPropertyOfDamage[_oldGunId] = (int)((GunDataManager.self.gundata[_oldGunId].gunDamage + GunDataManager.self.gundata[_oldGunId].gunDamage * 0.1 * PlayerState.self._gunCurrentGrade[_oldGunId]) * (1 + PlayerState.self._isArriveRank[_oldGunId] * 0.05f));
    temcurrentExpOfSchdule[_oldGunId] = PlayerState.self._currentExpOfSchdule[_oldGunId];
    temgunCurrentGrade[_oldGunId] = PlayerState.self._gunCurrentGrade[_oldGunId];
    temcurrentExpNeedOfGunUpgrade[_oldGunId] = PlayerState.self._currentExpNeedOfGunUpgrade[_oldGunId];
    for (int i = 0; i < temexpcardnum.Length; i++)
    {
      temexpcardnum[i] = PlayerState.self._expCardNum[i];
    }
    //将升级界面上获得的经验、金币归零，颜色还原为白色
    _UpgradePageObj.GetComponent<GunInfo>()._gotExp.text = string.Empty + 0;
    _UpgradePageObj.GetComponent<GunInfo>()._usedGold.text = string.Empty + 0;
    _UpgradePageObj.GetComponent<GunInfo>()._usedGold.GetComponent<Text>().color = Color.white;
    _usedGold = 0;
  }

  /// <summary>
  /// Counts the displayed damage up one point every 0.015s until it reaches origindamage; going
  /// from 150 to 165 takes 15 steps, about 0.225s. If the value is already at or above the target,
  /// nothing happens.
  /// </summary>
  IEnumerator DelaySumDamage()
  {
    int i = temgunPropertyOfDamage[_oldGunId];
    while (i < origindamage)
    {
      yield return new WaitForSeconds(0.015f);
      temgunPropertyOfDamage[_oldGunId]++;
      _UpgradePageObj.GetComponent<GunInfo>().Damage.text = temgunPropertyOfDamage[_oldGunId].ToString();
      i++;
    }
  }


  //可升级一级显示相应的属性
  public void SuccessSelectUpgradeOneGun()
  {
    // Raises only the temporary grade by one and recomputes damage with the same formula as the
    // real stats, using the rank bonus already earned.
    temgunCurrentGrade[_oldGunId]++;
    temgunPropertyOfDamage[_oldGunId] = (int)((GunDataManager.self.gundata[_oldGunId].gunDamage + GunDataManager.self.gundata[_oldGunId].gunDamage * 0.1 * temgunCurrentGrade[_oldGunId]) * (1 + PlayerState.self._isArriveRank[_oldGunId] * 0.05f));
    // Experience needed for the next grade is (grade + 1) * 100 + 500; for example, grade 5 gives
    // 1100.
    temcurrentExpNeedOfGunUpgrade[_oldGunId] = (temgunCurrentGrade[_oldGunId] + 1) * 100 + 500;
    _UpgradePageObj.GetComponent<GunInfo>().Damage.text = temgunPropertyOfDamage[_oldGunId].ToString();
    _UpgradePageObj.GetComponent<GunInfo>()._currentGunGrade.text = temgunCurrentGrade[_oldGunId].ToString();
  }
}
