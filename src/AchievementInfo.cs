/*
 * Keeps references to achievement panel UI objects in public fields that Unity serializes. It has
 * no methods, so other scripts must assign and drive these elements.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementInfo : MonoBehaviour {

    #region Public Variables

    public GameObject _rightPart;
    public GameObject _unAchievedPageBtn;
    public GameObject _achievedPageBtn;
    public Text _designationText;

    #endregion

    #region Public Variables

    /// <summary>
    /// Reward images, counts and backgrounds are separate arrays, and nothing here links their
    /// lengths.
    /// </summary>
    public Image[] _rewardImages;
    public Text[] _rewardnum;
    public GameObject _unAchievedBtn;
    public GameObject _getRewardBtn;
    public GameObject _achievedBtn;
    public Text _schduleNum;
    public GameObject[] _rewardBackground;
	
    #endregion
}
