using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds one gun panel's widgets (bag, upgrade and advance pages); it has no behaviour of its own.
/// </summary>
public class GunInfo : MonoBehaviour
{
	public Text			Name;
	public Text			Damage;
	public Text			Bullets;
	public Text			Speed;
	public Text			ReloadSpeed;
	public Text			CRI;
	public Text			Penetration;
	public Text			BuyGold;
	public Image		_gunImage;
	public Text			_gunFire;
	public Text			_currentGunGrade;
	public Text			_currentGunRank;
	public Text			_diamondOfAdvance;
	public GameObject[]	_rankIntroduction;

	public GameObject	BuyBtn;
	public GameObject	EquipmentBtn;
	public GameObject	EquipedBtn;
	public GameObject	UpgradeBtn;
	public GameObject	AdvanceBtn;
	public GameObject	_backBtn;
	public GameObject	_copyBuyBtn;
	public GameObject	_copyUpgradeBtn;

	// upgrade page
	public GameObject	_intensifyBtn;
	public GameObject	_copyOneKeyChoiceBtn;
	public GameObject	_oneKeuUpgradePanel;
	public Text			_usedGold;
	public Text			_gotExp;
	public Text[]		_usingCardNum;
	public Text[]		_currentExpCardNumber;
}
