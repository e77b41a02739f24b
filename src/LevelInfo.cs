/*
 * Holds Inspector-assigned texts, images and objects for a level information panel. It has no
 * methods, so whatever script reads these public fields does all filling and toggling.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelInfo : MonoBehaviour
{
	public Text			_levelName;
	public GameObject[]	_lightStarObjs;
	public Image		_recommendGunImage;
	public Text			_recommendGunName;
	public Text			_prepare1LevelName;
	public Text			_challengeTimes;
	public Text			_rewardGold;
	public Text			_rewardExp;
	/// <summary>
	/// Reward icons and counts are separate arrays, and nothing here keeps their lengths matched,
	/// so indexing them is up to the caller.
	/// </summary>
	public Image[]		_rewardThingsImage;
	public Text[]		_rewardThingsNum;
	public Image		_levelDifficultyValueBtnImage;
	public Image[]		_levelDifficultyValueImages;
	public GameObject[]	_weapongrovee2LockImages;
	public Text[]		_bullets;
	public GameObject	_unPassLevelImage;
	public GameObject	_passedLevelImage;
	public GameObject	_enterFightBtn;
	public GameObject	_copyGun1Image;
	public GameObject	_copyGun2Image;
	public GameObject	_copyUpgradeBtn;
	public GameObject	_startGameBtn;

	public GameObject	_recommendGunGoldImage;
	public GameObject	_recommendGunDiamondImage;

	public GameObject	_recommendGunBuyBtn;
	public GameObject	_recommendGunBuiedBtn;
	public Text			_recommendGunBuyPrice;

	public GameObject	_buyRoleBtn;
	public Text			__recommendGunGiftName;
}
