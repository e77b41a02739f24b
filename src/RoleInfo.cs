/*
 * Component that holds a roleId and the inspector-assigned texts, buttons, panels and images of
 * one role's info page, with no behaviour of its own.
 */
using UnityEngine;  
using UnityEngine.UI;
using DG.Tweening;

public class RoleInfo : MonoBehaviour {
	
	public int roleId;
	public Text _roleBlood;
	public Text _roleCurrentDamage;
	public Text _roleArriveDamage;
	public Text _roleCurrentGrade;
	public Text _roleArriveGrade;
	public Text[]_trainCardNumText;
	public GameObject _roleBuyBtn;
	public GameObject _roleEquipmentBtn;
	public GameObject _roleEquipedBtn;
	public GameObject _roleTrainBtn;
	public GameObject _roleLeftArrowBtn;
	public GameObject _roleRightArrowBtn;
	public GameObject _rolePropeytyPanel;
	public GameObject _roleTrainPanel;
	public GameObject _vipBuyBtn;
	public GameObject _vipBuiedBtn;
	public Text _gradeOfRole;
	public Image _currentSchduleExpOfRole;
	public GameObject[]_trainCard;
	public GameObject[]_skills;
	public GameObject[]_lockImages;
	public GameObject _backBtn;
	public Text _roleFightAbi;

	public GameObject _roleGiftPageExitBtn;
}
