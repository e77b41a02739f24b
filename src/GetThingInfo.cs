using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the widgets of a "got things" pop-up (rewards, gifts, upgrade and advance results); it has
/// no behaviour of its own.
/// </summary>
public class GetThingInfo : MonoBehaviour
{
	public GameObject	_doneBtn;

	// gold, diamond and cards
	public GameObject	_goldImage;
	public GameObject	_diamondImage;
	public GameObject	_expCardImage;
	public GameObject	_trainCardImage;
	public GameObject[]	_goldOrDiamondNum;
	public GameObject[]	_expOrTrainCardNum;

	// gifts
	public GameObject[]	_vipThingsText;
	public GameObject[]	_vipThingsImage;
	public GameObject[]	_gunGiftThingsText;
	public GameObject[]	_gunGiftThingsImage;
	public GameObject[]	_roleGiftThingsText;
	public GameObject[]	_roleGiftThingsImage;
	public GameObject[]	_oneElementGiftThingsText;
	public GameObject[]	_oneElementGiftThingsImage;

	// got gun
	public Text			_gotGunName;
	public Image		_gotGunImage;

	// gun upgrade
	public Image		_upgradGunImage;
	public Text			_upgradeGunName;
	public Text			_originDamage;
	public Text			_currentDamage;

	// gun advance
	public Image		_advanceGunImage;
	public Text			_advaceGunName;
	public Text[]		_advaceProperties;

	// role training
	public Text			_roleOriginDamage;
	public Text			_roleOriginGrade;
	public Text			_roleOriginFightAbi;
	public Text			_roleCurrentDamage;
	public Text			_roleCurrentGrade;
	public Text			_roleCurrentFightAbi;
	public GameObject[]	_playerSkill2;

	// achievement
	public GameObject[]	_achievementRewards;
	public Text[]		_achievementRewardNum;
}
