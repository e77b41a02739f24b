/*
 * Drives the gun upgrade screen, where the player picks experience cards worth 200, 500 and 1000,
 * previews the resulting level, damage and gold cost, and commits it. It also animates the home
 * settings buttons, places bought guns in their grid and handles two paid trial gun offers. The
 * preview works on temporary copies (temgunCurrentGrade, temcurrentExpOfSchdule,
 * temcurrentExpNeedOfGunUpgrade, temexpcardnum). AddNumOfCard and SumNumOfCard reload these copies
 * from PlayerState before each recompute, while UpgradeOneGun works from whatever they already
 * hold. temexpcardnum counts the cards still unselected and _temCardNum the cards selected, so
 * each card step moves one count between them. Of the methods here, SelectUpgradeDone is where the
 * copies are written back to PlayerState and saved.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class UIManager : MonoBehaviour {
    //升级界面
    #region 升级界面 
    //升到满级
    public void UpgradeOneGun() {
        // Selects, in one press, as many of the remaining cards as lifting the gun toward
        // _limitGrade needs. At guide id 2 it also hides the one-key choice button, moves the
        // strengthen button onto guide canvas 7 and moves the guide finger from 16 to 17.
        audio.PlayOneShot(AudioControl.self._uiAudios[5]);
        //引导下的处理
        if (PlayerState.self._guideId == 2) {
            _UpgradePageObj.GetComponent<GunInfo>()._copyOneKeyChoiceBtn.SetActive(false);
            _UpgradePageObj.GetComponent<GunInfo>()._intensifyBtn.transform.SetParent(_guideCanvasImages[7].transform);
            _guideFingers[16].SetActive(false);
            _guideFingers[17].SetActive(true);
        }
        // Every unselected card counts here: with 3 small, 1 medium and 0 large cards left, the
        // pool is 3*200 + 1*500 = 1100 experience.
        int temexpcardtotalnum = temexpcardnum[0] * 200 + temexpcardnum[1] * 500 + temexpcardnum[2] * 1000;//本次选择经验卡产生的总经验
        //判断是否到达有上限的临界值的计算
        temexpnum = temcurrentExpOfSchdule[_oldGunId] + temexpcardtotalnum;
        // Sums the experience cost of every level gained in this call, so the cap branch below can
        // work out how much of it the cards had to pay.
        int oldexpschedule = 0;
        // Runs at most once per level below the cap. Each pass either buys one more level or, when
        // the pool falls short, stores the leftover as progress and marks every remaining card as
        // selected.
        if (temgunCurrentGrade[_oldGunId] < _limitGrade) {
            for (int a = temgunCurrentGrade[_oldGunId]; a < _limitGrade; a++) {
                if (temexpnum >= temcurrentExpNeedOfGunUpgrade[_oldGunId]) {
                    temexpnum -= temcurrentExpNeedOfGunUpgrade[_oldGunId];
                    oldexpschedule += temcurrentExpNeedOfGunUpgrade[_oldGunId];
                    // Gold for a level is (grade + 1) * 100 + 500, using the grade before the
                    // level-up, so leaving grade 4 costs 5*100 + 500 = 1000.
                    _usedGold += (temgunCurrentGrade[_oldGunId] + 1) * 100 + 500;
                    _UpgradePageObj.GetComponent<GunInfo>()._usedGold.text = _usedGold.ToString();
                    //执行升一级操作
                    SuccessSelectUpgradeOneGun();
                    // The grade is read again after the level-up call to tell whether the cap has
                    // now been reached.
                    if (temgunCurrentGrade[_oldGunId] < _limitGrade) {
                        if (temexpnum < temcurrentExpNeedOfGunUpgrade[_oldGunId]) {
                            // Reached only when the pool cannot pay for the next level. The
                            // remainder becomes the bar value and all cards count as selected.
                            temcurrentExpOfSchdule[_oldGunId] = temexpnum % temcurrentExpNeedOfGunUpgrade[_oldGunId];
                            _expSchdule.GetComponent<UnityEngine.UI.Image>().fillAmount = (temcurrentExpOfSchdule[_oldGunId]) / (float)(temcurrentExpNeedOfGunUpgrade[_oldGunId]);
                            for (int b = 0; b < 3; b++) {
                                temexpcardnum[b] = 0;
                            }
                        }
                    } else {
                        // The cap is either the role level or rank * 15 + 30 (rank 2 gives 60).
                        // The role-level message is held back while the guide id is below 3.
                        if (_limitGrade == PlayerState.self._gradeOfRole) {
                            if (PlayerState.self._guideId >= 3) {
                                InfomationShow.self.ShowInfomation("等级已达上限,请先提升人物等级");
                            }
                        } else if (_limitGrade == PlayerState.self._gunCurrentRank[_oldGunId] * 15 + 30) {
                            InfomationShow.self.ShowInfomation("枪械需要进阶才能继续升级");
                        }
                        // While this is set, AddNumOfCard refuses further cards until
                        // SelectCardUpgrade clears it.
                        _isReachUpperLimit = true;
                        //剩余经验所需卡要合理分配
                        if (temexpcardnum[0] < (oldexpschedule - temcurrentExpOfSchdule[_oldGunId]) / 200f) {
                            // Small cards alone fall short, so all of them are used and medium
                            // cards cover the rest. For example, a need of 900 with 2 small cards
                            // (400) and 3 medium cards gives (900 - 400) / 500 = 1, which 3 is not
                            // below.
                            if (temexpcardnum[1] < (oldexpschedule - temcurrentExpOfSchdule[_oldGunId] - temexpcardnum[0] * 200) / 500f) {
                                // When even the large cards cannot cover what is left, every card
                                // stays selected.
                                if (temexpcardnum[2] < (oldexpschedule - temcurrentExpOfSchdule[_oldGunId] - temexpcardnum[0] * 200 - temexpcardnum[1] * 500) / 1000f) {
                                    for (int c = 0; c < 3; c++) {
                                        temexpcardnum[c] = 0;
                                    }
                                } else {
                                    int temcardnumoftop = temexpcardnum[2];
                                    // The cast truncates, so a fractional need uses one whole
                                    // extra card, and the next line keeps that card's surplus as
                                    // progress; needing 1.2 of 3 large cards keeps 1 unselected
                                    // and stores 2000 - 1200 = 800.
                                    temexpcardnum[2] = (int)(temexpcardnum[2] - (oldexpschedule - temcurrentExpOfSchdule[_oldGunId] - temexpcardnum[0] * 200 - temexpcardnum[1] * 500) / 1000f);
                                    temcurrentExpOfSchdule[_oldGunId] = (temcardnumoftop - temexpcardnum[2]) * 1000 - (oldexpschedule - temcurrentExpOfSchdule[_oldGunId] - temexpcardnum[0] * 200 - temexpcardnum[1] * 500);
                                    temexpcardnum[0] = 0;
                                    temexpcardnum[1] = 0;
                                }
                            } else {
                                int temcardmid = temexpcardnum[1];
                                // Continuing the example at the small-card test, 3 medium cards
                                // keep (int)(3 - 1) = 2 unselected, and progress becomes (3 - 2) *
                                // 500 - 500 = 0.
                                temexpcardnum[1] = (int)(temexpcardnum[1] - (oldexpschedule - temcurrentExpOfSchdule[_oldGunId] - temexpcardnum[0] * 200) / 500f);
                                temcurrentExpOfSchdule[_oldGunId] = (temcardmid - temexpcardnum[1]) * 500 - (oldexpschedule - temcurrentExpOfSchdule[_oldGunId] - temexpcardnum[0] * 200);
                                // Zeroed only after the line above has used the small-card count.
                                temexpcardnum[0] = 0;
                            }
                        } else {
                            // Small cards alone are enough; the original count is kept so the
                            // number used can be turned back into surplus experience.
                            int temcardnumofbot = temexpcardnum[0];
                            temexpcardnum[0] = (int)(temexpcardnum[0] - (oldexpschedule - temcurrentExpOfSchdule[_oldGunId]) / 200f);
                            temcurrentExpOfSchdule[_oldGunId] = (temcardnumofbot - temexpcardnum[0]) * 200 - (oldexpschedule - temcurrentExpOfSchdule[_oldGunId]);
                        }
                        // The bar shows the stored progress as a share of the current requirement.
                        _expSchdule.GetComponent<UnityEngine.UI.Image>().fillAmount = (temcurrentExpOfSchdule[_oldGunId]) / (float)(temcurrentExpNeedOfGunUpgrade[_oldGunId]);
                    }
                } else {
                    //不用考虑是否到满级的情况
                    temcurrentExpOfSchdule[_oldGunId] = temexpnum % temcurrentExpNeedOfGunUpgrade[_oldGunId];
                    _expSchdule.GetComponent<UnityEngine.UI.Image>().fillAmount = (temcurrentExpOfSchdule[_oldGunId]) / (float)(temcurrentExpNeedOfGunUpgrade[_oldGunId]);
                    // The pool is spent without reaching the cap, so no card stays unselected.
                    for (int c = 0; c < 3; c++) {
                        temexpcardnum[c] = 0;
                    }
                }
            }
        } else {
            // Already at the cap before anything was added, so only the reason is shown and the
            // card counts stay as they were.
            if (_limitGrade == PlayerState.self._gradeOfRole) {
                InfomationShow.self.ShowInfomation("等级已达上限,请先提升人物等级");
            } else if (_limitGrade == PlayerState.self._gunCurrentRank[_oldGunId] * 15 + 30) {
                InfomationShow.self.ShowInfomation("枪械需要进阶才能继续升级");
            }
        }
        // Selected counts are owned minus unselected, so whichever branch ran above, the displayed
        // selection matches temexpcardnum.
        for (int d = 0; d < _temCardNum.Length; d++) {
            _temCardNum[d] = PlayerState.self._expCardNum[d] - temexpcardnum[d];
            _UpgradePageObj.GetComponent<GunInfo>()._usingCardNum[d].text = _temCardNum[d].ToString();
        }
        // Experience from the selected cards; 5 small cards give 1000.
        _gotExp = _temCardNum[0] * 200 + _temCardNum[1] * 500 + _temCardNum[2] * 1000;
        _UpgradePageObj.GetComponent<GunInfo>()._gotExp.text = _gotExp.ToString();
        // Red gold text marks a preview the player cannot afford, the same test SelectUpgradeDone
        // applies before committing.
        if (PlayerState.self._goldNum < _usedGold) {
            _UpgradePageObj.GetComponent<GunInfo>()._usedGold.GetComponent<Text>().color = Color.red;
        } else {
            _UpgradePageObj.GetComponent<GunInfo>()._usedGold.GetComponent<Text>().color = Color.white;
        }
    }
    //枪械升级的界面调用处理
    //添加指定的某卡经验
    public void AddNumOfCard(int id) {
        // Adds one card of kind id (0 = 200, 1 = 500, 2 = 1000 experience) to the selection and
        // recomputes the preview. Once the cap flag is set, it only explains why nothing is added.
        if (_isReachUpperLimit) {
            if (_limitGrade == PlayerState.self._gradeOfRole) {
                InfomationShow.self.ShowInfomation("等级已达上限,请先提升人物等级");
            } else if (_limitGrade == PlayerState.self._gunCurrentRank[_oldGunId] * 15 + 30) {
                InfomationShow.self.ShowInfomation("枪械需要进阶才能继续升级");
            }
        } else {
            // The temporary grade, progress and requirement are reloaded from PlayerState, so
            // SelectCardUpgrade replays the whole selection from saved state instead of stacking
            // on an earlier preview.
            PlayerState.self.CurDataGet();
            // Damage is (base + base * 0.1 * grade) * (1 + _isArriveRank * 0.05), truncated. Base
            // 100 at grade 5 with a value of 1 gives 150 * 1.05 = 157.
            temgunPropertyOfDamage[_oldGunId] = (int)(((GunDataManager.self.gundata[_oldGunId].gunDamage + GunDataManager.self.gundata[_oldGunId].gunDamage * 0.1 * PlayerState.self._gunCurrentGrade[_oldGunId])) * (1 + PlayerState.self._isArriveRank[_oldGunId] * 0.05f));
            temcurrentExpOfSchdule[_oldGunId] = PlayerState.self._currentExpOfSchdule[_oldGunId];
            temgunCurrentGrade[_oldGunId] = PlayerState.self._gunCurrentGrade[_oldGunId];
            temcurrentExpNeedOfGunUpgrade[_oldGunId] = PlayerState.self._currentExpNeedOfGunUpgrade[_oldGunId];
            //一旦超过临界值，就不会执行此函数
            if (temgunCurrentGrade[_oldGunId] < _limitGrade) {
                // SelectCardUpgrade adds each level's cost again starting from this zero.
                _usedGold = 0;//避免出现负值，在选择经验卡升级时钻空子，作全面化处理
                // temexpcardnum is the unselected stock, so a card can only be moved while its
                // count is positive.
                if (temexpcardnum[id] > 0) {
                    _temCardNum[id] += 1;
                    temexpcardnum[id] -= 1;
                    // Saved progress plus every selected card; progress 300 with one medium card
                    // selected gives 800.
                    temexpnum = temcurrentExpOfSchdule[_oldGunId] + _temCardNum[0] * 200 + _temCardNum[1] * 500 + _temCardNum[2] * 1000;
                    _UpgradePageObj.GetComponent<GunInfo>()._usingCardNum[id].text = _temCardNum[id].ToString();
                    _gotExp = _temCardNum[0] * 200 + _temCardNum[1] * 500 + _temCardNum[2] * 1000;
                    _UpgradePageObj.GetComponent<GunInfo>()._gotExp.text = _gotExp.ToString();
                } else {
                    InfomationShow.self.ShowInfomation("经验卡不足");
                    //即使经验卡为负，仍然执行以下代码
                    temexpnum = temcurrentExpOfSchdule[_oldGunId] + _temCardNum[0] * 200 + _temCardNum[1] * 500 + _temCardNum[2] * 1000;
                    _UpgradePageObj.GetComponent<GunInfo>()._usingCardNum[id].text = _temCardNum[id].ToString();
                }
                // Runs in both branches, so the preview is redrawn even when no card moved.
                SelectCardUpgrade(id);
            } else {
                // Reached when the saved grade already equals the cap.
                if (_limitGrade == PlayerState.self._gradeOfRole) {
                    InfomationShow.self.ShowInfomation("等级已达上限,请先提升人物等级");
                } else if (_limitGrade == PlayerState.self._gunCurrentRank[_oldGunId] * 15 + 30) {
                    InfomationShow.self.ShowInfomation("枪械需要进阶才能继续升级");
                }
            }
        }
    }
    //减少指定的某卡经验
    public void SumNumOfCard(int id) {
        // Counterpart of AddNumOfCard: returns one selected card of kind id to the stock and
        // replays the remaining selection from saved state. Does nothing when none of that kind is
        // selected.
        if (_temCardNum[id] > 0) {
            PlayerState.self.CurDataGet();
            temgunPropertyOfDamage[_oldGunId] = (int)(((GunDataManager.self.gundata[_oldGunId].gunDamage + GunDataManager.self.gundata[_oldGunId].gunDamage * 0.1 * PlayerState.self._gunCurrentGrade[_oldGunId])) * (1 + PlayerState.self._isArriveRank[_oldGunId] * 0.05f));
            temcurrentExpOfSchdule[_oldGunId] = PlayerState.self._currentExpOfSchdule[_oldGunId];
            temgunCurrentGrade[_oldGunId] = PlayerState.self._gunCurrentGrade[_oldGunId];
            temcurrentExpNeedOfGunUpgrade[_oldGunId] = PlayerState.self._currentExpNeedOfGunUpgrade[_oldGunId];
            _temCardNum[id] -= 1;
            temexpcardnum[id] += 1;
            temexpnum = temcurrentExpOfSchdule[_oldGunId] + _temCardNum[0] * 200 + _temCardNum[1] * 500 + _temCardNum[2] * 1000;
            _UpgradePageObj.GetComponent<GunInfo>()._usingCardNum[id].text = _temCardNum[id].ToString();
            // Cleared before the replay because SelectCardUpgrade accumulates cost per level.
            _usedGold = 0;//避免出现负值，在选择经验卡升级时钻空子，作全面化处理
            SelectCardUpgrade(id);
            _gotExp = _temCardNum[0] * 200 + _temCardNum[1] * 500 + _temCardNum[2] * 1000;
            _UpgradePageObj.GetComponent<GunInfo>()._gotExp.text = _gotExp.ToString();
        }
    }
    //临界值的升级多少级的处理
    public void SelectCardUpgrade(int id) {
        // Spends temexpnum level by level from the temporary grade up to _limitGrade and refreshes
        // the bar, grade, damage and cost text on each pass. If the requirement stays 1000, a pool
        // of 2300 with the cap two levels up gives two level-ups and 300 kept whole as progress.
        for (int a = temgunCurrentGrade[_oldGunId]; a < _limitGrade; a++) {
            if (temexpnum >= temcurrentExpNeedOfGunUpgrade[_oldGunId]) {
                temexpnum -= temcurrentExpNeedOfGunUpgrade[_oldGunId];
                _usedGold += (temgunCurrentGrade[_oldGunId] + 1) * 100 + 500;
                //执行升一级操作
                SuccessSelectUpgradeOneGun();
                if (temgunCurrentGrade[_oldGunId] < _limitGrade) {
                    if (temexpnum < temcurrentExpNeedOfGunUpgrade[_oldGunId]) {
                        // Below the cap, the leftover becomes progress and the cap flag is
                        // cleared.
                        temcurrentExpOfSchdule[_oldGunId] = temexpnum % temcurrentExpNeedOfGunUpgrade[_oldGunId];
                        _isReachUpperLimit = false;
                    }
                } else {
                    if (_limitGrade == PlayerState.self._gradeOfRole) {
                        InfomationShow.self.ShowInfomation("等级已达上限,请先提升人物等级");
                    } else if (_limitGrade == PlayerState.self._gunCurrentRank[_oldGunId] * 15 + 30) {
                        InfomationShow.self.ShowInfomation("枪械需要进阶才能继续升级");
                    }
                    // At the cap, the whole leftover is kept as progress without the modulo, and
                    // the flag blocks further additions.
                    temcurrentExpOfSchdule[_oldGunId] = temexpnum;
                    _isReachUpperLimit = true;
                }
            } else {
                //不用考虑是否到满级的情况
                temcurrentExpOfSchdule[_oldGunId] = temexpnum % temcurrentExpNeedOfGunUpgrade[_oldGunId];
                _isReachUpperLimit = false;
            }
            _expSchdule.GetComponent<UnityEngine.UI.Image>().fillAmount = (temcurrentExpOfSchdule[_oldGunId]) / (float)(temcurrentExpNeedOfGunUpgrade[_oldGunId]);
            _UpgradePageObj.GetComponent<GunInfo>().Damage.text = temgunPropertyOfDamage[_oldGunId].ToString();
            _UpgradePageObj.GetComponent<GunInfo>()._currentGunGrade.text = temgunCurrentGrade[_oldGunId].ToString();
            _UpgradePageObj.GetComponent<GunInfo>()._usedGold.text = _usedGold.ToString();
        }
        // The affordability colour is set once the replay has summed the full cost.
        if (PlayerState.self._goldNum < _usedGold) {
            _UpgradePageObj.GetComponent<GunInfo>()._usedGold.GetComponent<Text>().color = Color.red;
        } else {
            _UpgradePageObj.GetComponent<GunInfo>()._usedGold.GetComponent<Text>().color = Color.white;
        }
    }
    //升级成功操作
    public void SelectUpgradeDone() {
        // Commits the previewed upgrade. While the guide id is below 3 it is free and skips the
        // gold check; otherwise it needs _goldNum of at least _usedGold and opens the gold
        // transfer screen when short.
        audio.PlayOneShot(AudioControl.self._uiAudios[5]);
        //引导下的处理
        if (PlayerState.self._guideId == 2) {
            _UpgradePageObj.GetComponent<GunInfo>()._intensifyBtn.transform.SetParent(_UpgradePageObj.GetComponent<GunInfo>()._oneKeuUpgradePanel.transform);
            _UpgradePageObj.GetComponent<GunInfo>()._backBtn.transform.SetParent(_guideCanvasImages[7].transform);
            _guideFingers[17].SetActive(false);
            _guideFingers[18].SetActive(true);
        }
        // Nothing selected means nothing to commit.
        if (_temCardNum[0] + _temCardNum[1] + _temCardNum[2] == 0) {
            InfomationShow.self.ShowInfomation("请先选择经验卡");
        } else {
            if (PlayerState.self._guideId < 3) {
                audio.PlayOneShot(AudioControl.self._uiAudios[2]);
                _effectOfSuccess[0].SetActive(true);
                //将对应信息显示到获得面板中
                _gotThingsPageObjs[7].GetComponent<GetThingInfo>()._originDamage.text = ((int)(((GunDataManager.self.gundata[_oldGunId].gunDamage + GunDataManager.self.gundata[_oldGunId].gunDamage * 0.1 * PlayerState.self._gunCurrentGrade[_oldGunId])) * (1 + PlayerState.self._isArriveRank[_oldGunId] * 0.05f))).ToString();
                // The original damage on the result panel was read from PlayerState above, before
                // the grade is written back here, so it shows the pre-upgrade value. The stock
                // then becomes the unselected card counts.
                for (int a = 0; a < temexpcardnum.Length; a++) {
                    PlayerState.self._expCardNum[a] = temexpcardnum[a];
                }
                PlayerState.self._currentExpOfSchdule[_oldGunId] = temcurrentExpOfSchdule[_oldGunId];
                PlayerState.self._gunCurrentGrade[_oldGunId] = temgunCurrentGrade[_oldGunId];
                PlayerState.self._currentExpNeedOfGunUpgrade[_oldGunId] = temcurrentExpNeedOfGunUpgrade[_oldGunId];
                //枪械升级成就数值检测
                if (PlayerState.self._achievementState[2] == 0) {
                    AchievementController.self.UpgradeGunOneTimeAchievement();
                    ShowAchievedInterface();
                }
                //某枪提升到状态
                if (PlayerState.self._achievementState[23] == 0) {
                    AchievementController.self.GradeOfGunAchievement(_oldGunId);
                    ShowAchievedInterface();
                }
                //至尊满枪的枪械数量成就
                if (PlayerState.self._achievementState[51] == 0) {
                    // A gun counts toward the top-gun total only when its committed grade is
                    // exactly 120.
                    if (PlayerState.self._gunCurrentGrade[_oldGunId] == 120) {
                        PlayerState.self._haveTopGunNum = PlayerState.self._haveTopGunNum + 1;
                        AchievementController.self.HaveTopGunNumAchievement();
                        ShowAchievedInterface();
                    }
                }
                // Saving follows both the write-back and the achievement counter changes.
                PlayerState.self.CurDataSave();
                ChangeGotThingInterfaceScale(_gotThingsPageObjs[7]);
                ChangeInterfaceScale(_gotThingsPageObjs[7].GetComponent<GetThingInfo>()._doneBtn);
                UpgradeGunSuccessShowInfo();
                //全部枪械数据的刷新重载
                for (int b = 0; b < _temCardNum.Length; b++) {
                    // The selection and cost are cleared so the next visit starts from nothing.
                    _temCardNum[b] = 0;
                    _UpgradePageObj.GetComponent<GunInfo>()._usingCardNum[b].text = string.Empty + 0;
                }
                _UpgradePageObj.GetComponent<GunInfo>()._gotExp.text = string.Empty + 0;
                _UpgradePageObj.GetComponent<GunInfo>()._usedGold.text = string.Empty + 0; ;
                _usedGold = 0;
                for (int b = 0; b < PlayerState.self._expCardNum.Length; b++) {
                    _UpgradePageObj.GetComponent<GunInfo>()._currentExpCardNumber[b].text = PlayerState.self._expCardNum[b].ToString();
                }
                BagInterfaceShowGunsData();
                // Hides the upgrade red dot only when no bought gun is still below both its
                // role-level and rank caps. The first such gun ends the search and leaves the dot
                // as it was.
                for (int i = 0; i <= _bagInterfaceGunObjs.Length - 1; i++) {
                    if ((PlayerState.self._gunIsBuy[i] == 1) && (PlayerState.self._gunCurrentGrade[i] < PlayerState.self._gradeOfRole) && PlayerState.self._gunCurrentGrade[i] < PlayerState.self._gunCurrentRank[i] * 15 + 30) {
                        break;
                    } else {
                        if (i == _bagInterfaceGunObjs.Length - 1) {
                            _newMarks[2].SetActive(false);
                        }
                    }
                }
            } else {
                // Outside the guide, the commit goes ahead only if the player can pay the
                // previewed cost.
                if (PlayerState.self._goldNum >= _usedGold) {
                    audio.PlayOneShot(AudioControl.self._uiAudios[2]);
                    _effectOfSuccess[0].SetActive(true);
                    //新手引导时期按不减处理
                    if (PlayerState.self._guideId >= 3) {
                        // The cost is taken by adding its negative.
                        SetGoldsAdd(-_usedGold);
                    }
                    //将对应信息显示到获得面板中
                    _gotThingsPageObjs[7].GetComponent<GetThingInfo>()._originDamage.text = ((int)(((GunDataManager.self.gundata[_oldGunId].gunDamage + GunDataManager.self.gundata[_oldGunId].gunDamage * 0.1 * PlayerState.self._gunCurrentGrade[_oldGunId])) * (1 + PlayerState.self._isArriveRank[_oldGunId] * 0.05f))).ToString();
                    for (int a = 0; a < temexpcardnum.Length; a++) {
                        PlayerState.self._expCardNum[a] = temexpcardnum[a];
                    }
                    PlayerState.self._currentExpOfSchdule[_oldGunId] = temcurrentExpOfSchdule[_oldGunId];
                    PlayerState.self._gunCurrentGrade[_oldGunId] = temgunCurrentGrade[_oldGunId];
                    PlayerState.self._currentExpNeedOfGunUpgrade[_oldGunId] = temcurrentExpNeedOfGunUpgrade[_oldGunId];
                    //枪械升级成就数值检测
                    if (PlayerState.self._achievementState[2] == 0) {
                        AchievementController.self.UpgradeGunOneTimeAchievement();
                        ShowAchievedInterface();
                    }
                    //某枪提升到状态
                    if (PlayerState.self._achievementState[23] == 0) {
                        AchievementController.self.GradeOfGunAchievement(_oldGunId);
                        ShowAchievedInterface();
                    }
                    //至尊满枪的枪械数量成就
                    if (PlayerState.self._achievementState[51] == 0) {
                        if (PlayerState.self._gunCurrentGrade[_oldGunId] == 120) {
                            PlayerState.self._haveTopGunNum = PlayerState.self._haveTopGunNum + 1;
                            AchievementController.self.HaveTopGunNumAchievement();
                            ShowAchievedInterface();
                        }
                    }
                    PlayerState.self.CurDataSave();
                    // Logged before _usedGold is reset below; the log keeps the gold cost in
                    // consumeDiamond with uiPos 14.
                    ConsumeLog consumelog = new ConsumeLog();
                    consumelog.consumeDiamond = _usedGold;
                    consumelog.uiPos = 14;
                    PlayerState.self.GoldConsumeLogControl(consumelog);
                    ChangeGotThingInterfaceScale(_gotThingsPageObjs[7]);
                    ChangeInterfaceScale(_gotThingsPageObjs[7].GetComponent<GetThingInfo>()._doneBtn);
                    UpgradeGunSuccessShowInfo();
                    //全部枪械数据的刷新重载
                    for (int b = 0; b < _temCardNum.Length; b++) {
                        _temCardNum[b] = 0;
                        _UpgradePageObj.GetComponent<GunInfo>()._usingCardNum[b].text = string.Empty + 0;
                    }
                    _UpgradePageObj.GetComponent<GunInfo>()._gotExp.text = string.Empty + 0;
                    _UpgradePageObj.GetComponent<GunInfo>()._usedGold.text = string.Empty + 0; ;
                    _usedGold = 0;
                    for (int b = 0; b < PlayerState.self._expCardNum.Length; b++) {
                        _UpgradePageObj.GetComponent<GunInfo>()._currentExpCardNumber[b].text = PlayerState.self._expCardNum[b].ToString();
                    }
                    BagInterfaceShowGunsData();
                    for (int i = 0; i <= _bagInterfaceGunObjs.Length - 1; i++) {
                        if ((PlayerState.self._gunIsBuy[i] == 1) && (PlayerState.self._gunCurrentGrade[i] < PlayerState.self._gradeOfRole) && PlayerState.self._gunCurrentGrade[i] < PlayerState.self._gunCurrentRank[i] * 15 + 30) {
                            break;
                        } else {
                            if (i == _bagInterfaceGunObjs.Length - 1) {
                                _newMarks[2].SetActive(false);
                            }
                        }
                    }
                } else {
                    // Nothing is committed or charged when gold is short.
                    GoldTransferInterface();
                }
            }
        }
    }
    #endregion
    //主页二级菜单界面
    public void HomePageSetBtn() {
        // _canShow picks the direction. Each coroutine flips it only after its last button, and
        // both are started by name.
        if (_canShow) {
            StartCoroutine("DelayDoScaleBig");
        } else {
            StartCoroutine("DelayDoScaleSmall");
        }
    }
    IEnumerator DelayDoScaleBig() {
        // Grows each button from zero to full scale, 0.1 s apart, and stops if _canShow changes
        // meanwhile. With no buttons the flag never flips.
        for (int a = 0; a < _setBtns.Length; a++) {
            if (!_canShow) {
                yield break;
            }
            _setBtns[a].GetComponent<TweenScale>().from = new Vector3(0, 0, 0);
            _setBtns[a].GetComponent<TweenScale>().to = new Vector3(1, 1, 1);
            _setBtns[a].GetComponent<TweenScale>().ResetToBeginning();
            _setBtns[a].GetComponent<TweenScale>().PlayForward();
            yield return new WaitForSeconds(0.1f);
            if (a == _setBtns.Length - 1) {
                _canShow = false;
            }
        }
    }
    IEnumerator DelayDoScaleSmall() {
        // Shrinks the buttons in reverse order, then sets _canShow so the next press expands them.
        for (int a = _setBtns.Length - 1; a >= 0; a--) {
            if (_canShow) {
                yield break;
            }
            _setBtns[a].GetComponent<TweenScale>().from = new Vector3(1, 1, 1);
            _setBtns[a].GetComponent<TweenScale>().to = new Vector3(0, 0, 0);
            _setBtns[a].GetComponent<TweenScale>().ResetToBeginning();
            _setBtns[a].GetComponent<TweenScale>().PlayForward();
            yield return new WaitForSeconds(0.1f);
            if (a == 0) {
                _canShow = true;
            }
        }
    }
    //已建造枪械界面调用(每当购买枪械就要调用一次，保持状态更新)
    public void HaveBuiedGunFun(int gunid) {
        // Moves the gun's entry into the owned grid and gives it the grid's cell size. Guns not
        // marked as bought are left where they are.
        if (PlayerState.self._gunIsBuy[gunid] == 1) {
            _haveBuiedGunObjs[gunid].transform.SetParent(_haveBuiedGunGrid.transform);
            _haveBuiedGunObjs[gunid].GetComponent<RectTransform>().sizeDelta = _haveBuiedGunGrid.GetComponent<GridLayoutGroup>().cellSize;
        }
    }
    //已建造枪械界面每当发生以下
    //购买枪械调用(需要调用一次)
    //每当搜索状态改变调用
    public void SortHaveBuiedGun() {
        List<GameObject> temhavedbuiedgunobj = new List<GameObject>();
        temhavedbuiedgunobj.Clear();
        // Collects the entries currently parented to the grid from the highest index down, then
        // parents them again in that order.
        for (int a = _haveBuiedGunObjs.Length - 1; a > -1; a--) {
            if (_haveBuiedGunObjs[a].transform.parent == _haveBuiedGunGrid.transform) {
                temhavedbuiedgunobj.Add(_haveBuiedGunObjs[a]);
            }
        }
        for (int a = 0; a < temhavedbuiedgunobj.Count; a++) {
            temhavedbuiedgunobj[a].transform.SetParent(_haveBuiedGunGrid.transform);
        }
    }
    //武器试用开启
    //购买枪械调用(需要调用一次)
    public void BuyTrialGun(int id) {
        // Only ids 10 and 6 have offers; any other id does nothing. Each offer passes a product
        // number to Payment.self.SetBuy with a callback that grants a bonus, marks the gun bought
        // and refreshes every screen showing it.
        switch (id) {
            case 10:
                Payment.self.SetBuy(18, () => {
                    //将信息写入本地数据库文件中
                    SetGoldsAdd(2888);
                    _prepareStartGamePage1.GetComponent<LevelInfo>()._recommendGunBuiedBtn.SetActive(true);
                    _prepareStartGamePage1.GetComponent<LevelInfo>()._recommendGunBuyBtn.SetActive(false);
                    _trialGunPage[0].GetComponent<RoleInfo>()._vipBuiedBtn.SetActive(true);
                    _trialGunPage[0].GetComponent<RoleInfo>()._vipBuyBtn.SetActive(false);
                    _trialGunPage[0].SetActive(false);
                    self._goldText.text = PlayerState.self._goldNum.ToString();
                    //将付款记录写入本地数据库文件中
                    ChargeLog chargelog = new ChargeLog();
                    chargelog.uiPos = 10;
                    // The charge log carries screen position 10 with product 18.
                    PlayerState.self.ChargeControl(18, chargelog);
                    _bagInterfaceGunObjs[id].GetComponent<GunInfo>().BuyBtn.SetActive(false);
                    _bagInterfaceGunObjs[id].GetComponent<GunInfo>().EquipmentBtn.SetActive(true);
                    _upgradeInterfaceGunInfomationObj.GetComponent<GunInfo>().BuyBtn.SetActive(false);
                    _upgradeInterfaceGunInfomationObj.GetComponent<GunInfo>().UpgradeBtn.SetActive(true);
                    _upgradeInterfaceGunInfomationObj.GetComponent<GunInfo>().AdvanceBtn.SetActive(true);
                    // Set before HaveBuiedGunFun, which only moves guns marked as bought, and
                    // before the red dot test at the end.
                    PlayerState.self._gunIsBuy[id] = 1;
                    audio.PlayOneShot(AudioControl.self._uiAudios[3]);
                    //将获取枪的消息显示到获得面板
                    ChangeGotThingInterfaceScale(_gotThingsPageObjs[0]);
                    ChangeInterfaceScale(_gotThingsPageObjs[0].GetComponent<GetThingInfo>()._doneBtn);
                    GetGunShowInfo(id);
                    HaveBuiedGunFun(id);
                    SortHaveBuiedGun();
                    PrepareInterface2GunGridControl();
                    //关联成就(达成购买某只枪械数目X次成就)
                    if (PlayerState.self._achievementState[7] == 0) {
                        PlayerState.self._numOfHavedGun = PlayerState.self._numOfHavedGun + 1;
                        AchievementController.self.HavedGunNumAchievement();
                        ShowAchievedInterface();
                    }
                    PlayerState.self.CurDataSave();
                    //关联红点是否显示
                    if ((PlayerState.self._gunIsBuy[id] == 1) && (PlayerState.self._gunCurrentGrade[id] < PlayerState.self._gradeOfRole) && PlayerState.self._gunCurrentGrade[id] < PlayerState.self._gunCurrentRank[id] * 15 + 30) {
                        _newMarks[2].SetActive(true);
                    }
                });
                break;
            case 6:
                Payment.self.SetBuy(19, () => {
                    //将信息写入本地数据库文件中
                    SetDiamondAdd(120000);
                    _prepareStartGamePage1.GetComponent<LevelInfo>()._recommendGunBuiedBtn.SetActive(true);
                    _prepareStartGamePage1.GetComponent<LevelInfo>()._recommendGunBuyBtn.SetActive(false);
                    _trialGunPage[1].GetComponent<RoleInfo>()._vipBuiedBtn.SetActive(true);
                    _trialGunPage[1].GetComponent<RoleInfo>()._vipBuyBtn.SetActive(false);
                    _trialGunPage[1].SetActive(false);
                    self._diamondText.text = PlayerState.self._diamondNum.ToString();
                    //将付款记录写入本地数据库文件中
                    ChargeLog chargelog = new ChargeLog();
                    chargelog.uiPos = 11;
                    PlayerState.self.ChargeControl(19, chargelog);
                    _bagInterfaceGunObjs[id].GetComponent<GunInfo>().BuyBtn.SetActive(false);
                    _bagInterfaceGunObjs[id].GetComponent<GunInfo>().EquipmentBtn.SetActive(true);
                    _upgradeInterfaceGunInfomationObj.GetComponent<GunInfo>().BuyBtn.SetActive(false);
                    _upgradeInterfaceGunInfomationObj.GetComponent<GunInfo>().UpgradeBtn.SetActive(true);
                    _upgradeInterfaceGunInfomationObj.GetComponent<GunInfo>().AdvanceBtn.SetActive(true);
                    // Set before the grid placement and red dot test below, as in the gold offer.
                    PlayerState.self._gunIsBuy[id] = 1;
                    audio.PlayOneShot(AudioControl.self._uiAudios[3]);
                    //将获取枪的消息显示到获得面板
                    ChangeGotThingInterfaceScale(_gotThingsPageObjs[0]);
                    ChangeInterfaceScale(_gotThingsPageObjs[0].GetComponent<GetThingInfo>()._doneBtn);
                    GetGunShowInfo(id);
                    HaveBuiedGunFun(id);
                    SortHaveBuiedGun();
                    PrepareInterface2GunGridControl();
                    //关联成就(达成购买某只枪械数目X次成就)
                    if (PlayerState.self._achievementState[7] == 0) {
                        PlayerState.self._numOfHavedGun = PlayerState.self._numOfHavedGun + 1;
                        AchievementController.self.HavedGunNumAchievement();
                        ShowAchievedInterface();
                    }
                    PlayerState.self.CurDataSave();
                    //关联红点是否显示
                    if ((PlayerState.self._gunIsBuy[id] == 1) && (PlayerState.self._gunCurrentGrade[id] < PlayerState.self._gradeOfRole) && PlayerState.self._gunCurrentGrade[id] < PlayerState.self._gunCurrentRank[id] * 15 + 30) {
                        _newMarks[2].SetActive(true);
                    }
                });
                break;
        }
        
    }
}
