using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the widgets of the pre-fight equipment page (one gun slot and the role info); it has no
/// behaviour of its own.
/// </summary>
public class EquipedState1GunInfo : MonoBehaviour
{
	public int			GunId;
	public Text			_equipmentState1SerialNumber;
	public Image		GunImage;
	public Text			GunName;
	public Text			GunDamage;
	public Text			GunGrade;
	public Text			GunRank;
	public GameObject	_gunName;
	public GameObject	_gunGrade;
	public GameObject	_gunRank;
	public GameObject	_gunDamage;
	public GameObject	_gunTypeNameImages;
	public Image[]		_gunTypeImages;
	public GameObject	_noEquipmentText;
	public GameObject	EquipmentBtn;
	public GameObject	ReplaceBtn;
	public GameObject	UpgradeBtn;

	// role
	public GameObject[]	_roleInfoObjs;
	public Text			_manTrainGrade;
	public Text			_womanTrainGrade;
	public GameObject	_buyRoleBtn;
}
