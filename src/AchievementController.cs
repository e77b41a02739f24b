/*
 * Tracks a fixed list of numbered achievements whose state lives in
 * PlayerState.self._achievementState: 0 means not reached, 1 means reached with the reward
 * unclaimed, and 2 means claimed. Each state is mirrored on the matching entry of _achievementObjs
 * by toggling that entry's AchievementInfo buttons. Game code calls the category checkers when a
 * counter, grade or purchase changes, and each checker compares one PlayerState value against
 * ascending thresholds and moves reached tiers from 0 to 1. GetReward then pays out a tier's
 * reward from RoleDataManager.self.achievementdata, sets it to 2, moves its entry into the claimed
 * grid, and re-sorts and resizes both grids. One id indexes the state array, the entry array and
 * the reward data alike, so all three must stay aligned.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Needs an AudioSource on the same GameObject, because GetReward plays its click sound through
/// GetComponent&lt;AudioSource&gt;().
/// </summary>
public class AchievementController : MonoBehaviour {
    /// <summary>
    /// Assigned only in Start, so it stays null until this component's Start has run, and any call
    /// through it before then throws a NullReferenceException.
    /// </summary>
    public static AchievementController self;
    /// <summary>
    /// Grid whose child count sets its height, clamped between 510 and 2365, in
    /// AchievementGridSizeControl. Its GridLayoutGroup cell size is reassigned at the end of every
    /// SortAchievemnt call.
    /// </summary>
    public GameObject _unAchievementGrid;
    /// <summary>
    /// Receives each entry when its reward is claimed in GetReward. Its child count sets both its
    /// height and its vertical offset.
    /// </summary>
    public GameObject _achievementGrid;
    /// <summary>
    /// Indexed by achievement id, so entry i shows achievement i. Its order must match
    /// _achievementState and RoleDataManager.self.achievementdata, and every entry needs an
    /// AchievementInfo component.
    /// </summary>
    public GameObject[] _achievementObjs;
    /// <summary>
    /// Icon source per reward type, in the order AchievementInterfaceShowInfo builds its list:
    /// primary, middle and advance exp cards, then primary, middle and advance train cards, then
    /// gold, then diamond. At least eight entries are therefore needed.
    /// </summary>
    public Image[] _rewardImage;
    /// <summary>
    /// Id passed to the most recent GetReward call. It is stored before the UIManager calls that
    /// open and fill the reward panel run.
    /// </summary>
    public int _clickAchievementId;
    void Start() {
        // Publishes the single instance for other scripts, which reach it as
        // AchievementController.self.
        self = this;
    }
    void Update() {

    }
    /// <summary>
    /// Copies each shared counter into the progress text of every tier that uses it. All tiers of
    /// one category show the same raw count, not progress toward their own threshold: a _killCRINum
    /// of 12 shows 12 on entries 5, 19, 30, 38 and 49. It writes text only and changes no state.
    /// </summary>
    public void AchievementInterfaceShowSchduleNum() {//显示进度
        _achievementObjs[5].GetComponent<AchievementInfo>()._schduleNum.text = PlayerState.self._killCRINum.ToString();
        _achievementObjs[19].GetComponent<AchievementInfo>()._schduleNum.text = PlayerState.self._killCRINum.ToString();
        _achievementObjs[30].GetComponent<AchievementInfo>()._schduleNum.text = PlayerState.self._killCRINum.ToString();
        _achievementObjs[38].GetComponent<AchievementInfo>()._schduleNum.text = PlayerState.self._killCRINum.ToString();
        _achievementObjs[49].GetComponent<AchievementInfo>()._schduleNum.text = PlayerState.self._killCRINum.ToString();


        // Grenade hit count goes to the five tiers that HitGrenadesNumAchievement checks (6, 8,
        // 22, 32, 39).
        _achievementObjs[6].GetComponent<AchievementInfo>()._schduleNum.text = PlayerState.self._hitGrenadesNum.ToString();
        _achievementObjs[8].GetComponent<AchievementInfo>()._schduleNum.text = PlayerState.self._hitGrenadesNum.ToString();
        _achievementObjs[22].GetComponent<AchievementInfo>()._schduleNum.text = PlayerState.self._hitGrenadesNum.ToString();
        _achievementObjs[32].GetComponent<AchievementInfo>()._schduleNum.text = PlayerState.self._hitGrenadesNum.ToString();
        _achievementObjs[39].GetComponent<AchievementInfo>()._schduleNum.text = PlayerState.self._hitGrenadesNum.ToString();

        // Only entry 7 tracks _numOfHavedGun.
        _achievementObjs[7].GetComponent<AchievementInfo>()._schduleNum.text = PlayerState.self._numOfHavedGun.ToString();


        // Enemy kill count goes to all eight tiers that KillEnemyNumAchievement checks.
        _achievementObjs[12].GetComponent<AchievementInfo>()._schduleNum.text = PlayerState.self._killEnemyNum.ToString();
        _achievementObjs[18].GetComponent<AchievementInfo>()._schduleNum.text = PlayerState.self._killEnemyNum.ToString();
        _achievementObjs[24].GetComponent<AchievementInfo>()._schduleNum.text = PlayerState.self._killEnemyNum.ToString();
        _achievementObjs[31].GetComponent<AchievementInfo>()._schduleNum.text = PlayerState.self._killEnemyNum.ToString();
        _achievementObjs[36].GetComponent<AchievementInfo>()._schduleNum.text = PlayerState.self._killEnemyNum.ToString();
        _achievementObjs[42].GetComponent<AchievementInfo>()._schduleNum.text = PlayerState.self._killEnemyNum.ToString();
        _achievementObjs[46].GetComponent<AchievementInfo>()._schduleNum.text = PlayerState.self._killEnemyNum.ToString();
        _achievementObjs[52].GetComponent<AchievementInfo>()._schduleNum.text = PlayerState.self._killEnemyNum.ToString();


        _achievementObjs[15].GetComponent<AchievementInfo>()._schduleNum.text = PlayerState.self._gotHeartNum.ToString();
        _achievementObjs[26].GetComponent<AchievementInfo>()._schduleNum.text = PlayerState.self._gotHeartNum.ToString();
        _achievementObjs[34].GetComponent<AchievementInfo>()._schduleNum.text = PlayerState.self._gotHeartNum.ToString();
        _achievementObjs[45].GetComponent<AchievementInfo>()._schduleNum.text = PlayerState.self._gotHeartNum.ToString();
        _achievementObjs[50].GetComponent<AchievementInfo>()._schduleNum.text = PlayerState.self._gotHeartNum.ToString();

        _achievementObjs[41].GetComponent<AchievementInfo>()._schduleNum.text = PlayerState.self._haveTopGunNum.ToString();
        _achievementObjs[44].GetComponent<AchievementInfo>()._schduleNum.text = PlayerState.self._haveTopGunNum.ToString();
        _achievementObjs[51].GetComponent<AchievementInfo>()._schduleNum.text = PlayerState.self._haveTopGunNum.ToString();

        // _fullOfWeaponGroove1 is shown as is. FullOfWeaponGrooveAchievement unlocks entry 16 only
        // when this value equals exactly 4.
        _achievementObjs[16].GetComponent<AchievementInfo>()._schduleNum.text = PlayerState.self._fullOfWeaponGroove1.ToString();
    }
    /// <summary>
    /// Sets each grid's height to 158 per child, with the width fixed at 800. The unclaimed grid is
    /// clamped to 510..2365, so 2 children give 316 (raised to 510), 10 give 1580, and 20 give 3160
    /// (cut to 2365). The claimed grid has only the 510 floor and subtracts 5 above it, so 3
    /// children give 510 and 10 give 1575.
    /// </summary>
    public void AchievementGridSizeControl() {//成就列表长度控制
        if (158 * _unAchievementGrid.GetComponent<RectTransform>().childCount < 510) {
            _unAchievementGrid.GetComponent<RectTransform>().sizeDelta = new Vector2(800, 510);
        }
        else if (158 * _unAchievementGrid.GetComponent<RectTransform>().childCount > 2365) {
            _unAchievementGrid.GetComponent<RectTransform>().sizeDelta = new Vector2(800, 2365);
        } else {
            _unAchievementGrid.GetComponent<RectTransform>().sizeDelta = new Vector2(800, 158 * _unAchievementGrid.GetComponent<RectTransform>().childCount);
        }
        if (158 * _achievementGrid.GetComponent<RectTransform>().childCount < 510) {
            _achievementGrid.GetComponent<RectTransform>().sizeDelta = new Vector2(800, 510);
        } else {
            _achievementGrid.GetComponent<RectTransform>().sizeDelta = new Vector2(800, 158 * _achievementGrid.GetComponent<RectTransform>().childCount - 5);
        }
    }
    /// <summary>
    /// Calls UIManager.self.RoleUpgrade() first, then runs the counter-based checkers. Each checker
    /// is gated on the state of its highest tier (47, 49, 39, 52, 50 and 55 are the last tiers in
    /// their methods), so once that tier leaves 0 the whole checker, including its CurDataSave
    /// call, is skipped. Within one checker call, passing the top threshold also passes every lower
    /// one, since the thresholds ascend.
    /// </summary>
    public void AchievementJudge() {
        UIManager.self.RoleUpgrade();
        if (PlayerState.self._achievementState[47] == 0) {
            HighestDoubleKillAchievement();
        }
        if (PlayerState.self._achievementState[49] == 0) {
            KillCRIAchievement();
        }
        if (PlayerState.self._achievementState[39] == 0) {
            HitGrenadesNumAchievement();
        }
        if (PlayerState.self._achievementState[52] == 0) {
            KillEnemyNumAchievement();
        }
        if (PlayerState.self._achievementState[50] == 0) {
            GetHeartAchievement();
        }
        if (PlayerState.self._achievementState[55] == 0) {
            AddGold();
        }
    }
    /// <summary>
    /// Compares _doubleKillHighest against 5, 10, 20, 35 and 50 for ids 0, 11, 28, 37 and 47. Each
    /// tier is tested on its own and only while its state is 0, so one call can unlock several: a
    /// jump from 4 to 22 unlocks 0, 11 and 28 together. It does not set
    /// UIManager.self._justAchievedId.
    /// </summary>
    public void HighestDoubleKillAchievement() {//最高连击成就
        if (PlayerState.self._achievementState[0] == 0 && PlayerState.self._doubleKillHighest >= 5) {
            // Setting the state to 1 stops this tier from passing its own check on later calls.
            // The entry then swaps its locked button for the claim button.
            PlayerState.self._achievementState[0] = 1;
            _achievementObjs[0].GetComponent<AchievementInfo>()._unAchievedBtn.SetActive(false);
            _achievementObjs[0].GetComponent<AchievementInfo>()._getRewardBtn.SetActive(true);
        }
        if (PlayerState.self._achievementState[11] == 0 && PlayerState.self._doubleKillHighest >= 10) {
            PlayerState.self._achievementState[11] = 1;
            _achievementObjs[11].GetComponent<AchievementInfo>()._unAchievedBtn.SetActive(false);
            _achievementObjs[11].GetComponent<AchievementInfo>()._getRewardBtn.SetActive(true);
        }
        if (PlayerState.self._achievementState[28] == 0 && PlayerState.self._doubleKillHighest >= 20) {
            PlayerState.self._achievementState[28] = 1;
            _achievementObjs[28].GetComponent<AchievementInfo>()._unAchievedBtn.SetActive(false);
            _achievementObjs[28].GetComponent<AchievementInfo>()._getRewardBtn.SetActive(true);
        }
        if (PlayerState.self._achievementState[37] == 0 && PlayerState.self._doubleKillHighest >= 35) {
            PlayerState.self._achievementState[37] = 1;
            _achievementObjs[37].GetComponent<AchievementInfo>()._unAchievedBtn.SetActive(false);
            _achievementObjs[37].GetComponent<AchievementInfo>()._getRewardBtn.SetActive(true);
        }
        if (PlayerState.self._achievementState[47] == 0 && PlayerState.self._doubleKillHighest >= 50) {
            PlayerState.self._achievementState[47] = 1;
            _achievementObjs[47].GetComponent<AchievementInfo>()._unAchievedBtn.SetActive(false);
            _achievementObjs[47].GetComponent<AchievementInfo>()._getRewardBtn.SetActive(true);
        }
        // Saves at the end of every call, whether or not a tier changed.
        PlayerState.self.CurDataSave();
    }
    /// <summary>
    /// Unlocks id 1 only when _isBuyVIP equals 1; any other value leaves state and UI untouched. No
    /// save is made here.
    /// </summary>
    public void VIPAchievement() {//VIP成就
        if (PlayerState.self._isBuyVIP == 1) {
            PlayerState.self._achievementState[1] = 1;
            _achievementObjs[1].GetComponent<AchievementInfo>()._unAchievedBtn.SetActive(false);
            _achievementObjs[1].GetComponent<AchievementInfo>()._getRewardBtn.SetActive(true);
            // Tells UIManager which achievement was reached last; a later assignment from any
            // checker overwrites it.
            UIManager.self._justAchievedId = 1;
        }
    }
    /// <summary>
    /// Has no condition: any call sets id 2 to 1 and flags it as just achieved, so the caller
    /// decides when it applies. No save is made here.
    /// </summary>
    public void UpgradeGunOneTimeAchievement() {//升级一次枪械成就
        PlayerState.self._achievementState[2] = 1;
        _achievementObjs[2].GetComponent<AchievementInfo>()._unAchievedBtn.SetActive(false);
        _achievementObjs[2].GetComponent<AchievementInfo>()._getRewardBtn.SetActive(true);
        UIManager.self._justAchievedId = 2;
    }
    /// <summary>
    /// Checks _gradeOfRole against 3, 5, 15, 30, 50, 80, 100 and 120 for ids 3, 9, 21, 35, 48, 53,
    /// 54 and 56. _justAchievedId ends as the last tier unlocked in the call: a grade jumping from
    /// 1 to 16 unlocks 3, 9 and 21 and leaves 21. Nothing is saved here.
    /// </summary>
    public void PromoteRoleGradeAchievement() {//一定等级的成就
        if (PlayerState.self._achievementState[3] == 0 && PlayerState.self._gradeOfRole >= 3) {
            PlayerState.self._achievementState[3] = 1;
            _achievementObjs[3].GetComponent<AchievementInfo>()._unAchievedBtn.SetActive(false);
            _achievementObjs[3].GetComponent<AchievementInfo>()._getRewardBtn.SetActive(true);
            UIManager.self._justAchievedId = 3;
        }
        if (PlayerState.self._achievementState[9] == 0 && PlayerState.self._gradeOfRole >= 5) {
            PlayerState.self._achievementState[9] = 1;
            _achievementObjs[9].GetComponent<AchievementInfo>()._unAchievedBtn.SetActive(false);
            _achievementObjs[9].GetComponent<AchievementInfo>()._getRewardBtn.SetActive(true);
            UIManager.self._justAchievedId = 9;
        }
        if (PlayerState.self._achievementState[21] == 0 && PlayerState.self._gradeOfRole >= 15) {
            PlayerState.self._achievementState[21] = 1;
            _achievementObjs[21].GetComponent<AchievementInfo>()._unAchievedBtn.SetActive(false);
            _achievementObjs[21].GetComponent<AchievementInfo>()._getRewardBtn.SetActive(true);
            UIManager.self._justAchievedId = 21;
        }
        if (PlayerState.self._achievementState[35] == 0 && PlayerState.self._gradeOfRole >= 30) {
            PlayerState.self._achievementState[35] = 1;
            _achievementObjs[35].GetComponent<AchievementInfo>()._unAchievedBtn.SetActive(false);
            _achievementObjs[35].GetComponent<AchievementInfo>()._getRewardBtn.SetActive(true);
            UIManager.self._justAchievedId = 35;
        }
        if (PlayerState.self._achievementState[48] == 0 && PlayerState.self._gradeOfRole >= 50) {
            PlayerState.self._achievementState[48] = 1;
            _achievementObjs[48].GetComponent<AchievementInfo>()._unAchievedBtn.SetActive(false);
            _achievementObjs[48].GetComponent<AchievementInfo>()._getRewardBtn.SetActive(true);
            UIManager.self._justAchievedId = 48;
        }
        if (PlayerState.self._achievementState[53] == 0 && PlayerState.self._gradeOfRole >= 80) {
            PlayerState.self._achievementState[53] = 1;
            _achievementObjs[53].GetComponent<AchievementInfo>()._unAchievedBtn.SetActive(false);
            _achievementObjs[53].GetComponent<AchievementInfo>()._getRewardBtn.SetActive(true);
            UIManager.self._justAchievedId = 53;
        }
        if (PlayerState.self._achievementState[54] == 0 && PlayerState.self._gradeOfRole >= 100) {
            PlayerState.self._achievementState[54] = 1;
            _achievementObjs[54].GetComponent<AchievementInfo>()._unAchievedBtn.SetActive(false);
            _achievementObjs[54].GetComponent<AchievementInfo>()._getRewardBtn.SetActive(true);
            UIManager.self._justAchievedId = 54;
        }
        if (PlayerState.self._achievementState[56] == 0 && PlayerState.self._gradeOfRole >= 120) {
            PlayerState.self._achievementState[56] = 1;
            _achievementObjs[56].GetComponent<AchievementInfo>()._unAchievedBtn.SetActive(false);
            _achievementObjs[56].GetComponent<AchievementInfo>()._getRewardBtn.SetActive(true);
            UIManager.self._justAchievedId = 56;
        }
    }
    /// <summary>
    /// Uses the grade of the single role currentroleid, not the highest grade across roles.
    /// Thresholds 2, 10 and 50 unlock ids 4, 17 and 43, and currentroleid must be a valid index
    /// into _roleCurrentGrade. No save is made.
    /// </summary>
    public void TrainRoleOneTimeAchievement(int currentroleid) {//训练一次成就
        if (PlayerState.self._achievementState[4] == 0 && PlayerState.self._roleCurrentGrade[currentroleid] >= 2) {
            PlayerState.self._achievementState[4] = 1;
            _achievementObjs[4].GetComponent<AchievementInfo>()._unAchievedBtn.SetActive(false);
            _achievementObjs[4].GetComponent<AchievementInfo>()._getRewardBtn.SetActive(true);
            UIManager.self._justAchievedId = 4;
        }
        if (PlayerState.self._achievementState[17] == 0 && PlayerState.self._roleCurrentGrade[currentroleid] >= 10) {
            PlayerState.self._achievementState[17] = 1;
            _achievementObjs[17].GetComponent<AchievementInfo>()._unAchievedBtn.SetActive(false);
            _achievementObjs[17].GetComponent<AchievementInfo>()._getRewardBtn.SetActive(true);
            UIManager.self._justAchievedId = 17;
        }
        if (PlayerState.self._achievementState[43] == 0 && PlayerState.self._roleCurrentGrade[currentroleid] >= 50) {
            PlayerState.self._achievementState[43] = 1;
            _achievementObjs[43].GetComponent<AchievementInfo>()._unAchievedBtn.SetActive(false);
            _achievementObjs[43].GetComponent<AchievementInfo>()._getRewardBtn.SetActive(true);
            UIManager.self._justAchievedId = 43;
        }
    }
    /// <summary>
    /// Same tier pattern on _killCRINum, with thresholds 10, 50, 100, 500 and 1000 for ids 5, 19,
    /// 30, 38 and 49. A count of 120 at the first check unlocks 5, 19 and 30 at once. It does not
    /// set _justAchievedId and saves at the end.
    /// </summary>
    public void KillCRIAchievement() {//击杀反恐精英
        if (PlayerState.self._achievementState[5] == 0 && PlayerState.self._killCRINum >= 10) {
            PlayerState.self._achievementState[5] = 1;
            _achievementObjs[5].GetComponent<AchievementInfo>()._unAchievedBtn.SetActive(false);
            _achievementObjs[5].GetComponent<AchievementInfo>()._getRewardBtn.SetActive(true);
        }
        if (PlayerState.self._achievementState[19] == 0 && PlayerState.self._killCRINum >= 50) {
            PlayerState.self._achievementState[19] = 1;
            _achievementObjs[19].GetComponent<AchievementInfo>()._unAchievedBtn.SetActive(false);
            _achievementObjs[19].GetComponent<AchievementInfo>()._getRewardBtn.SetActive(true);
        }
        if (PlayerState.self._achievementState[30] == 0 && PlayerState.self._killCRINum >= 100) {
            PlayerState.self._achievementState[30] = 1;
            _achievementObjs[30].GetComponent<AchievementInfo>()._unAchievedBtn.SetActive(false);
            _achievementObjs[30].GetComponent<AchievementInfo>()._getRewardBtn.SetActive(true);
        }
        if (PlayerState.self._achievementState[38] == 0 && PlayerState.self._killCRINum >= 500) {
            PlayerState.self._achievementState[38] = 1;
            _achievementObjs[38].GetComponent<AchievementInfo>()._unAchievedBtn.SetActive(false);
            _achievementObjs[38].GetComponent<AchievementInfo>()._getRewardBtn.SetActive(true);
        }
        if (PlayerState.self._achievementState[49] == 0 && PlayerState.self._killCRINum >= 1000) {
            PlayerState.self._achievementState[49] = 1;
            _achievementObjs[49].GetComponent<AchievementInfo>()._unAchievedBtn.SetActive(false);
            _achievementObjs[49].GetComponent<AchievementInfo>()._getRewardBtn.SetActive(true);
        } 
        PlayerState.self.CurDataSave();
    }
    /// <summary>
    /// Checks _hitGrenadesNum against 3, 10, 30, 60 and 100 for ids 6, 8, 22, 32 and 39. It saves
    /// at the end and leaves _justAchievedId alone.
    /// </summary>
    public void HitGrenadesNumAchievement() {
        if (PlayerState.self._achievementState[6] == 0 && PlayerState.self._hitGrenadesNum >= 3) {
            PlayerState.self._achievementState[6] = 1;
            _achievementObjs[6].GetComponent<AchievementInfo>()._unAchievedBtn.SetActive(false);
            _achievementObjs[6].GetComponent<AchievementInfo>()._getRewardBtn.SetActive(true);
        }
        if (PlayerState.self._achievementState[8] == 0 && PlayerState.self._hitGrenadesNum >= 10) {
            PlayerState.self._achievementState[8] = 1;
            _achievementObjs[8].GetComponent<AchievementInfo>()._unAchievedBtn.SetActive(false);
            _achievementObjs[8].GetComponent<AchievementInfo>()._getRewardBtn.SetActive(true);
        }
        if (PlayerState.self._achievementState[22] == 0 && PlayerState.self._hitGrenadesNum >= 30) {
            PlayerState.self._achievementState[22] = 1;
            _achievementObjs[22].GetComponent<AchievementInfo>()._unAchievedBtn.SetActive(false);
            _achievementObjs[22].GetComponent<AchievementInfo>()._getRewardBtn.SetActive(true);
        }
        if (PlayerState.self._achievementState[32] == 0 && PlayerState.self._hitGrenadesNum >= 60) {
            PlayerState.self._achievementState[32] = 1;
            _achievementObjs[32].GetComponent<AchievementInfo>()._unAchievedBtn.SetActive(false);
            _achievementObjs[32].GetComponent<AchievementInfo>()._getRewardBtn.SetActive(true);
        }
        if (PlayerState.self._achievementState[39] == 0 && PlayerState.self._hitGrenadesNum >= 100) {
            PlayerState.self._achievementState[39] = 1;
            _achievementObjs[39].GetComponent<AchievementInfo>()._unAchievedBtn.SetActive(false);
            _achievementObjs[39].GetComponent<AchievementInfo>()._getRewardBtn.SetActive(true);
        }
        PlayerState.self.CurDataSave();
    }
    /// <summary>
    /// Refreshes progress first, then marks achievement 7 once 3 guns are owned, while it is still
    /// open. Nothing is saved here.
    /// </summary>
    public void HavedGunNumAchievement() {
        AchievementInterfaceShowSchduleNum();
        if (PlayerState.self._achievementState[7] == 0 && PlayerState.self._numOfHavedGun >= 3) {
            PlayerState.self._achievementState[7] = 1;
            _achievementObjs[7].GetComponent<AchievementInfo>()._unAchievedBtn.SetActive(false);
            _achievementObjs[7].GetComponent<AchievementInfo>()._getRewardBtn.SetActive(true);
            UIManager.self._justAchievedId = 7;
        }
    }
    /// <summary>
    /// Unlocks id 10 when role roleid is marked bought (value 1). roleid must be a valid index into
    /// _roleIsBuy, and no save is made.
    /// </summary>
    public void GirlAchievement(int roleid) {
        if (PlayerState.self._roleIsBuy[roleid] == 1) {
            PlayerState.self._achievementState[10] = 1;
            _achievementObjs[10].GetComponent<AchievementInfo>()._unAchievedBtn.SetActive(false);
            _achievementObjs[10].GetComponent<AchievementInfo>()._getRewardBtn.SetActive(true);
            UIManager.self._justAchievedId = 10;
        }
    }
    /// <summary>
    /// Checks _killEnemyNum against 300, 500, 1000, 3000, 5000, 10000, 100000 and 500000 for ids
    /// 12, 18, 24, 31, 36, 42, 46 and 52. It saves at the end and does not set _justAchievedId.
    /// </summary>
    public void KillEnemyNumAchievement() {
        if (PlayerState.self._achievementState[12] == 0 && PlayerState.self._killEnemyNum >= 300) {
            PlayerState.self._achievementState[12] = 1;
            _achievementObjs[12].GetComponent<AchievementInfo>()._unAchievedBtn.SetActive(false);
            _achievementObjs[12].GetComponent<AchievementInfo>()._getRewardBtn.SetActive(true);
        }
        if (PlayerState.self._achievementState[18] == 0 && PlayerState.self._killEnemyNum >= 500) {
            PlayerState.self._achievementState[18] = 1;
            _achievementObjs[18].GetComponent<AchievementInfo>()._unAchievedBtn.SetActive(false);
            _achievementObjs[18].GetComponent<AchievementInfo>()._getRewardBtn.SetActive(true);
        }
        if (PlayerState.self._achievementState[24] == 0 && PlayerState.self._killEnemyNum >= 1000) {
            PlayerState.self._achievementState[24] = 1;
            _achievementObjs[24].GetComponent<AchievementInfo>()._unAchievedBtn.SetActive(false);
            _achievementObjs[24].GetComponent<AchievementInfo>()._getRewardBtn.SetActive(true);
        }
        if (PlayerState.self._achievementState[31] == 0 && PlayerState.self._killEnemyNum >= 3000) {
            PlayerState.self._achievementState[31] = 1;
            _achievementObjs[31].GetComponent<AchievementInfo>()._unAchievedBtn.SetActive(false);
            _achievementObjs[31].GetComponent<AchievementInfo>()._getRewardBtn.SetActive(true);
        }
        if (PlayerState.self._achievementState[36] == 0 && PlayerState.self._killEnemyNum >= 5000) {
            PlayerState.self._achievementState[36] = 1;
            _achievementObjs[36].GetComponent<AchievementInfo>()._unAchievedBtn.SetActive(false);
            _achievementObjs[36].GetComponent<AchievementInfo>()._getRewardBtn.SetActive(true);
        }
        if (PlayerState.self._achievementState[42] == 0 && PlayerState.self._killEnemyNum >= 10000) {
            PlayerState.self._achievementState[42] = 1;
            _achievementObjs[42].GetComponent<AchievementInfo>()._unAchievedBtn.SetActive(false);
            _achievementObjs[42].GetComponent<AchievementInfo>()._getRewardBtn.SetActive(true);
        }
        if (PlayerState.self._achievementState[46] == 0 && PlayerState.self._killEnemyNum >= 100000) {
            PlayerState.self._achievementState[46] = 1;
            _achievementObjs[46].GetComponent<AchievementInfo>()._unAchievedBtn.SetActive(false);
            _achievementObjs[46].GetComponent<AchievementInfo>()._getRewardBtn.SetActive(true);
        }
        if (PlayerState.self._achievementState[52] == 0 && PlayerState.self._killEnemyNum >= 500000) {
            PlayerState.self._achievementState[52] = 1;
            _achievementObjs[52].GetComponent<AchievementInfo>()._unAchievedBtn.SetActive(false);
            _achievementObjs[52].GetComponent<AchievementInfo>()._getRewardBtn.SetActive(true);
        }
        PlayerState.self.CurDataSave();
    }
    /// <summary>
    /// Looks only at gun gunid: a grade of 10 unlocks id 13 and a grade of 30 unlocks id 23. If
    /// both unlock together, 23 is left in _justAchievedId. Nothing is saved here.
    /// </summary>
    public void GradeOfGunAchievement(int gunid) {//某个枪升级到一定等级的成就
        if (PlayerState.self._achievementState[13] == 0 && PlayerState.self._gunCurrentGrade[gunid] >= 10) {
            PlayerState.self._achievementState[13] = 1;
            _achievementObjs[13].GetComponent<AchievementInfo>()._unAchievedBtn.SetActive(false);
            _achievementObjs[13].GetComponent<AchievementInfo>()._getRewardBtn.SetActive(true);
            UIManager.self._justAchievedId = 13;
        }
        if (PlayerState.self._achievementState[23] == 0 && PlayerState.self._gunCurrentGrade[gunid] >= 30) {
            PlayerState.self._achievementState[23] = 1;
            _achievementObjs[23].GetComponent<AchievementInfo>()._unAchievedBtn.SetActive(false);
            _achievementObjs[23].GetComponent<AchievementInfo>()._getRewardBtn.SetActive(true);
            UIManager.self._justAchievedId = 23;
        }
    }
    /// <summary>
    /// Compares the current _goldNum balance against 5000, 10000, 100000, 500000 and 800000 for ids
    /// 14, 20, 27, 40 and 55. Because the balance is read at call time, gold spent before a check
    /// no longer counts toward a tier. It saves at the end.
    /// </summary>
    public void AddGold() {
        if (PlayerState.self._achievementState[14] == 0 && PlayerState.self._goldNum >= 5000) {
            PlayerState.self._achievementState[14] = 1;
            _achievementObjs[14].GetComponent<AchievementInfo>()._unAchievedBtn.SetActive(false);
            _achievementObjs[14].GetComponent<AchievementInfo>()._getRewardBtn.SetActive(true);
            UIManager.self._justAchievedId = 14;
        }
        if (PlayerState.self._achievementState[20] == 0 && PlayerState.self._goldNum >= 10000) {
            PlayerState.self._achievementState[20] = 1;
            _achievementObjs[20].GetComponent<AchievementInfo>()._unAchievedBtn.SetActive(false);
            _achievementObjs[20].GetComponent<AchievementInfo>()._getRewardBtn.SetActive(true);
            UIManager.self._justAchievedId = 20;
        }
        if (PlayerState.self._achievementState[27] == 0 && PlayerState.self._goldNum >= 100000) {
            PlayerState.self._achievementState[27] = 1;
            _achievementObjs[27].GetComponent<AchievementInfo>()._unAchievedBtn.SetActive(false);
            _achievementObjs[27].GetComponent<AchievementInfo>()._getRewardBtn.SetActive(true);
            UIManager.self._justAchievedId = 27;
        }
        if (PlayerState.self._achievementState[40] == 0 && PlayerState.self._goldNum >= 500000) {
            PlayerState.self._achievementState[40] = 1;
            _achievementObjs[40].GetComponent<AchievementInfo>()._unAchievedBtn.SetActive(false);
            _achievementObjs[40].GetComponent<AchievementInfo>()._getRewardBtn.SetActive(true);
            UIManager.self._justAchievedId = 40;
        }
        if (PlayerState.self._achievementState[55] == 0 && PlayerState.self._goldNum >= 800000) {
            PlayerState.self._achievementState[55] = 1;
            _achievementObjs[55].GetComponent<AchievementInfo>()._unAchievedBtn.SetActive(false);
            _achievementObjs[55].GetComponent<AchievementInfo>()._getRewardBtn.SetActive(true);
            UIManager.self._justAchievedId = 55;
        }
        PlayerState.self.CurDataSave();
    }
    /// <summary>
    /// Checks _gotHeartNum against 5, 10, 15, 20 and 25 for ids 15, 26, 34, 45 and 50. It saves at
    /// the end and does not set _justAchievedId.
    /// </summary>
    public void GetHeartAchievement() {
        if (PlayerState.self._achievementState[15] == 0 && PlayerState.self._gotHeartNum >= 5) {
            PlayerState.self._achievementState[15] = 1;
            _achievementObjs[15].GetComponent<AchievementInfo>()._unAchievedBtn.SetActive(false);
            _achievementObjs[15].GetComponent<AchievementInfo>()._getRewardBtn.SetActive(true);
        }
        if (PlayerState.self._achievementState[26] == 0 && PlayerState.self._gotHeartNum >= 10) {
            PlayerState.self._achievementState[26] = 1;
            _achievementObjs[26].GetComponent<AchievementInfo>()._unAchievedBtn.SetActive(false);
            _achievementObjs[26].GetComponent<AchievementInfo>()._getRewardBtn.SetActive(true);
        }
        if (PlayerState.self._achievementState[34] == 0 && PlayerState.self._gotHeartNum >= 15) {
            PlayerState.self._achievementState[34] = 1;
            _achievementObjs[34].GetComponent<AchievementInfo>()._unAchievedBtn.SetActive(false);
            _achievementObjs[34].GetComponent<AchievementInfo>()._getRewardBtn.SetActive(true);
        }
        if (PlayerState.self._achievementState[45] == 0 && PlayerState.self._gotHeartNum >= 20) {
            PlayerState.self._achievementState[45] = 1;
            _achievementObjs[45].GetComponent<AchievementInfo>()._unAchievedBtn.SetActive(false);
            _achievementObjs[45].GetComponent<AchievementInfo>()._getRewardBtn.SetActive(true);
        }
        if (PlayerState.self._achievementState[50] == 0 && PlayerState.self._gotHeartNum >= 25) {
            PlayerState.self._achievementState[50] = 1;
            _achievementObjs[50].GetComponent<AchievementInfo>()._unAchievedBtn.SetActive(false);
            _achievementObjs[50].GetComponent<AchievementInfo>()._getRewardBtn.SetActive(true);
        }
        PlayerState.self.CurDataSave();
    }
    /// <summary>
    /// Refreshes progress text first, then unlocks id 16 only when _fullOfWeaponGroove1 is exactly
    /// 4, because the test is equality rather than a minimum. No save is made.
    /// </summary>
    public void FullOfWeaponGrooveAchievement() {
        AchievementInterfaceShowSchduleNum();
        if (PlayerState.self._fullOfWeaponGroove1 == 4) {
            PlayerState.self._achievementState[16] = 1;
            _achievementObjs[16].GetComponent<AchievementInfo>()._unAchievedBtn.SetActive(false);
            _achievementObjs[16].GetComponent<AchievementInfo>()._getRewardBtn.SetActive(true);
            UIManager.self._justAchievedId = 16;
        }
    }
    /// <summary>
    /// Has no condition, like UpgradeGunOneTimeAchievement: every call unlocks id 25 and the caller
    /// decides when it applies.
    /// </summary>
    public void AdvanceGunOneTimeAchievement() {
        PlayerState.self._achievementState[25] = 1;
        _achievementObjs[25].GetComponent<AchievementInfo>()._unAchievedBtn.SetActive(false);
        _achievementObjs[25].GetComponent<AchievementInfo>()._getRewardBtn.SetActive(true);
        UIManager.self._justAchievedId = 25;
    }
    /// <summary>
    /// Has no condition: every call unlocks id 29 and flags it as just achieved.
    /// </summary>
    public void HaveAThreeRankGunAchievement() {
        PlayerState.self._achievementState[29] = 1;
        _achievementObjs[29].GetComponent<AchievementInfo>()._unAchievedBtn.SetActive(false);
        _achievementObjs[29].GetComponent<AchievementInfo>()._getRewardBtn.SetActive(true);
        UIManager.self._justAchievedId = 29;
    }
    /// <summary>
    /// Refreshes progress text, then checks _haveTopGunNum against 1, 3, 4 and 12 for ids 33, 41,
    /// 44 and 51. The last tier unlocked in the call becomes _justAchievedId, and nothing is saved.
    /// </summary>
    public void HaveTopGunNumAchievement() {
        AchievementInterfaceShowSchduleNum();
        if (PlayerState.self._achievementState[33] == 0 && PlayerState.self._haveTopGunNum >= 1) {
            PlayerState.self._achievementState[33] = 1;
            _achievementObjs[33].GetComponent<AchievementInfo>()._unAchievedBtn.SetActive(false);
            _achievementObjs[33].GetComponent<AchievementInfo>()._getRewardBtn.SetActive(true);
            UIManager.self._justAchievedId = 33;
        }
        if (PlayerState.self._achievementState[41] == 0 && PlayerState.self._haveTopGunNum >= 3) {
            PlayerState.self._achievementState[41] = 1;
            _achievementObjs[41].GetComponent<AchievementInfo>()._unAchievedBtn.SetActive(false);
            _achievementObjs[41].GetComponent<AchievementInfo>()._getRewardBtn.SetActive(true);
            UIManager.self._justAchievedId = 41;
        }
        if (PlayerState.self._achievementState[44] == 0 && PlayerState.self._haveTopGunNum >= 4) {
            PlayerState.self._achievementState[44] = 1;
            _achievementObjs[44].GetComponent<AchievementInfo>()._unAchievedBtn.SetActive(false);
            _achievementObjs[44].GetComponent<AchievementInfo>()._getRewardBtn.SetActive(true);
            UIManager.self._justAchievedId = 44;
        }
        if (PlayerState.self._achievementState[51] == 0 && PlayerState.self._haveTopGunNum >= 12) {
            PlayerState.self._achievementState[51] = 1;
            _achievementObjs[51].GetComponent<AchievementInfo>()._unAchievedBtn.SetActive(false);
            _achievementObjs[51].GetComponent<AchievementInfo>()._getRewardBtn.SetActive(true);
            UIManager.self._justAchievedId = 51;
        }
    }

    /// <summary>
    /// Claims the reward of achievement getrewardbtnId: it opens the reward panel, adds the card
    /// counts, gold and diamonds from achievementdata, sets the state to 2, and moves the entry to
    /// the claimed grid before re-sorting and resizing. The id indexes _achievementObjs,
    /// _achievementState and achievementdata alike, so it must be valid in all three.
    /// </summary>
    public void GetReward(int getrewardbtnId) {
        _clickAchievementId = getrewardbtnId;//点击了哪个领取按钮，提供给得到物品界面
        UIManager.self.ChangeGotThingInterfaceScale(UIManager.self._gotThingsPageObjs[10]);//领取界面打开
        UIManager.self.ChangeInterfaceScale(UIManager.self._gotThingsPageObjs[10].GetComponent<GetThingInfo>()._doneBtn);//主页收起
        UIManager.self.GiveAchievementRewardShowInfo();//奖励显示提供
        GetComponent<AudioSource>().PlayOneShot(AudioControl.self._uiAudios[5]);
        // Card rewards are added into three-slot arrays, with index 0 for primary, 1 for middle
        // and 2 for advance.
        PlayerState.self._expCardNum[0] += RoleDataManager.self.achievementdata[getrewardbtnId].primaryExpCard;
        PlayerState.self._expCardNum[1] += RoleDataManager.self.achievementdata[getrewardbtnId].middleExpCard;
        PlayerState.self._expCardNum[2] += RoleDataManager.self.achievementdata[getrewardbtnId].advanceExpCard;
        PlayerState.self._trainCardNum[0] += RoleDataManager.self.achievementdata[getrewardbtnId].primaryTrainCard;
        PlayerState.self._trainCardNum[1] += RoleDataManager.self.achievementdata[getrewardbtnId].middleTrainCard;
        PlayerState.self._trainCardNum[2] += RoleDataManager.self.achievementdata[getrewardbtnId].advanceTrainCard;
        // Gold and diamonds are added through UIManager calls instead of being written to
        // PlayerState here.
        UIManager.self.SetGoldsAdd(RoleDataManager.self.achievementdata[getrewardbtnId].rewardGold);
        UIManager.self.SetDiamondAdd(RoleDataManager.self.achievementdata[getrewardbtnId].rewardDiamond);
        PlayerState.self._achievementState[getrewardbtnId] = 2;//成就状态改为已完成
        _achievementObjs[getrewardbtnId].GetComponent<AchievementInfo>()._getRewardBtn.SetActive(false);//未完成列表里会隐藏
        _achievementObjs[getrewardbtnId].GetComponent<AchievementInfo>()._achievedBtn.SetActive(true);//展示已完成列表里的图片
        UIManager.self._taskObj.GetComponent<AchievementInfo>()._achievedPageBtn.SetActive(true);//领取奖励resdNew图标显示
        _achievementObjs[getrewardbtnId].transform.SetParent(_achievementGrid.transform);//领完的添加到已完成列表
        // With more than 3 claimed entries, the claimed grid is shifted by -79 per extra entry
        // plus 20.5, so 5 entries give y = -79 * 2 + 20.5 = -137.5. With 3 or fewer, its position
        // is left as it was.
        if (_achievementGrid.GetComponent<RectTransform>().childCount > 3) {
            _achievementGrid.GetComponent<RectTransform>().localPosition = new Vector3(0, -(79) * (_achievementGrid.GetComponent<RectTransform>().childCount - 3) + 20.5f, 0);//待开启的成就组块位置随之上升
        }
        // Sorting runs after the reparenting, so the remaining state-1 entries are placed at the
        // top again. Resizing runs after that, so both heights use the new child counts.
        SortAchievemnt();
        AchievementGridSizeControl();
        // Scans for any state of 1 and stops at the first one found. Only when it reaches the last
        // index without finding one does it hide _newMarks[1]. It reads _achievementState for
        // every entry index, so that array must be at least as long as _achievementObjs; with no
        // entries nothing happens.
        for (int i = 0; i < _achievementObjs.Length; i++) {
            if (PlayerState.self._achievementState[i] != 1) {
                if (i == _achievementObjs.Length - 1) {
                    UIManager.self._newMarks[1].SetActive(false);
                }
            } else {
                break;
            }
        }
        // Shows _newMarks[0] whenever any train cards are held at all, not only when this reward
        // gave some.
        if (PlayerState.self._trainCardNum[0] + PlayerState.self._trainCardNum[1] + PlayerState.self._trainCardNum[2] > 0) {
            UIManager.self._newMarks[0].SetActive(true);//完成成就可以获得训练卡
        }
        // Saves once, after all reward and state changes are applied.
        PlayerState.self.CurDataSave();
    }
    /// <summary>
    /// Moves every state-1 entry to the front of its parent, in id order. With states {0, 1, 2, 1},
    /// entry 1 gets sibling index 0 and entry 3 gets index 1, and the other entries keep their
    /// relative order after them. The loop runs over _achievementState, so _achievementObjs must be
    /// at least as long.
    /// </summary>
    public void SortAchievemnt() {//对成就进行排序
        int completedOrder = 0;
        for (int i = 0; i < PlayerState.self._achievementState.Length; i++) {
            if (PlayerState.self._achievementState[i] == 1) {
                _achievementObjs[i].transform.SetSiblingIndex(completedOrder);//将已完成成就放在前面
                completedOrder++;
            }
        }
       // The cell size on the unclaimed grid is reassigned after every reordering. Its height of
       // 148 is 10 less than the 158 per row that AchievementGridSizeControl uses for the grid
       // height.
       _unAchievementGrid.GetComponent<GridLayoutGroup>().cellSize = new Vector2(799.99f, 148);
    }
    /// <summary>
    /// Fills the reward slots of entry achievementid with only its non-zero rewards, packed from
    /// slot 0. j walks the eight reward types in a fixed order and takes the matching icon from
    /// _rewardImage[j], while i counts the slots filled. For example, a middleTrainCard of 2 and a
    /// rewardGold of 100 fill slot 0 with icon 4 and "2", and slot 1 with icon 6 and "100". Slots
    /// past the last filled one are not touched, and the entry needs as many slots as it has
    /// non-zero rewards.
    /// </summary>
    public void AchievementInterfaceShowInfo(int achievementid) {
        int i = 0;
        List<int> _list = new List<int>();
        _list.Clear();
        _list.Add(RoleDataManager.self.achievementdata[achievementid].primaryExpCard);
        _list.Add(RoleDataManager.self.achievementdata[achievementid].middleExpCard);
        _list.Add(RoleDataManager.self.achievementdata[achievementid].advanceExpCard);
        _list.Add(RoleDataManager.self.achievementdata[achievementid].primaryTrainCard);
        _list.Add(RoleDataManager.self.achievementdata[achievementid].middleTrainCard);
        _list.Add(RoleDataManager.self.achievementdata[achievementid].advanceTrainCard);
        _list.Add(RoleDataManager.self.achievementdata[achievementid].rewardGold);
        _list.Add(RoleDataManager.self.achievementdata[achievementid].rewardDiamond);
        for (int j = 0; j < _list.Count; j++) {
            if (_list[j] > 0) {
                _achievementObjs[achievementid].GetComponent<AchievementInfo>()._rewardBackground[i].SetActive(true);
                _achievementObjs[achievementid].GetComponent<AchievementInfo>()._rewardImages[i].sprite = _rewardImage[j].sprite;
                _achievementObjs[achievementid].GetComponent<AchievementInfo>()._rewardnum[i].text = _list[j].ToString();
                i++;
            }
        }

    }
}
