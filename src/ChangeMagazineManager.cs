/*
 * Drives the first-person reload animations for the player's guns. There is one rig per gun type,
 * each with an Animator whose integer state picks the clip: 0 to 3 by type, and -1 for none. A rig
 * is shown by moving its whole hierarchy to the Hand layer and hidden by moving it back to
 * Default. Start picks male or female rigs, models and timings by equipped role id and caches
 * animators and transforms. Update reads PlayerShoot's reload flags each frame, for the trial gun
 * or each owned slot, setting rig state, speed, layer, visible model and FightUIManager's reload
 * sign.
 */
using UnityEngine;
using DG.Tweening;

public class ChangeMagazineManager : MonoBehaviour {

	/// <summary>
	/// Assigned in Awake so the reference exists before any Start in the scene reads it.
	/// </summary>
	public static ChangeMagazineManager instance;

	public GameObject m_pistolChange;
	public GameObject m_assaultRifleChange;
	public GameObject m_shotGunChange;
	public GameObject m_missileChange;

	public GameObject m_femalePistolChange;
	public GameObject m_femaleAssaultRifleChange;
	public GameObject m_femaleShotGunChange;
	public GameObject m_femaleMissileChange;

	/// <summary>
	/// Indexed by gun id: during a reload only the entry whose index equals the gun's m_gunID is
	/// active. m_gunMagazineArr is read with the same index, so it needs at least as many entries
	/// as this array.
	/// </summary>
	public GameObject[] m_gunArr;
	public GameObject[] m_gunMagazineArr;

	public GameObject[] m_femaleGunArr;
	public GameObject[] m_femaleGunMagazineArr;

	public float m_pistolChangeTime;
	public float m_assaultRifleChangeTime;
	public float m_shotGunChangeTime;
	public float m_missileChangeTime;

	public float m_femalePistolChangeTime;
	public float m_femaleAssaultRifleChangeTime;
	public float m_femaleShotGunChangeTime;
	public float m_femaleMissileChangeTime;

	private Animator m_pistolAnim;
	private Animator m_assaultRifleAnim;
	private Animator m_shotGunAnim;
	private Animator m_missileAnim;

	private Animator m_femalePistolAnim;
	private Animator m_femaleAssaultRifleAnim;
	private Animator m_femaleShotGunAnim;
	private Animator m_femaleMissileAnim;

	private Transform[]m_pistolChangeTran;
	private Transform[]m_assaultRifleChangeTran;
	private Transform[]m_shotGunChangeTran;
	private Transform[]m_missileChangeTran;
	
	private Transform[]m_femalePistolChanTran;
	private Transform[]m_femaleAssaultRifleChangeTran;
	private Transform[]m_femaleShotGunChangeTran;
	private Transform[]m_femaleMissileChangeTran;

	/// <summary>
	/// Layer indices looked up by name in Start; a rig on Hand is the one in use, a rig on Default
	/// is not.
	/// </summary>
	private int m_defaultLayer;
	private int m_handLayer;

	private GunDataS[]m_gunData;

	private int m_playerID;
	private AnimatorHashID m_hash;

	void Awake(){
		instance = this;
	}

	// Use this for initialization
	void Start () {
		m_defaultLayer = LayerMask.NameToLayer("Default");
		m_handLayer = LayerMask.NameToLayer("Hand");

		m_gunData = PlayerShoot.instance.m_gunData;

		m_hash = GameObject.FindGameObjectWithTag("GameController").GetComponent<AnimatorHashID>();

		m_playerID = PlayerState.self.GetEquipedRoldId();
		// Any role id other than 0 swaps in the female set. The arrays are overwritten element by
		// element, so each female array must be at least as long as its counterpart. The change
		// times are copied too, because Update scales animator speed by them.
		if (m_playerID != 0) {
			m_pistolChange = m_femalePistolChange;
			m_assaultRifleChange = m_femaleAssaultRifleChange;
			m_shotGunChange = m_femaleShotGunChange;
			m_missileChange = m_femaleMissileChange;

			for (int i = 0; i < m_gunArr.Length; i++) {
				m_gunArr [i] = m_femaleGunArr [i];
			}

			for (int i = 0; i < m_gunMagazineArr.Length; i++) {
				m_gunMagazineArr [i] = m_femaleGunMagazineArr [i];
			}

			m_pistolChangeTime = m_femalePistolChangeTime;
			m_assaultRifleChangeTime = m_femaleAssaultRifleChangeTime;
			m_shotGunChangeTime = m_femaleShotGunChangeTime;
			m_missileChangeTime = m_femaleMissileChangeTime;
		} 

		m_pistolAnim = m_pistolChange.GetComponent<Animator> ();
		m_assaultRifleAnim = m_assaultRifleChange.GetComponent<Animator> ();
		m_shotGunAnim = m_shotGunChange.GetComponent<Animator> ();
		m_missileAnim = m_missileChange.GetComponent<Animator> ();

		// GetComponentsInChildren without includeInactive skips inactive objects, so the rigs, gun
		// models and magazines are switched on before the transforms are gathered. The models and
		// magazines are switched off again right after, and the rigs are hidden by layer instead.
		m_pistolChange.SetActive (true);
		m_assaultRifleChange.SetActive (true);
		m_shotGunChange.SetActive (true);
		m_missileChange.SetActive (true);

		for (int i = 0; i < m_gunArr.Length; i++) {
			m_gunArr [i].SetActive (true);
		}

		for (int i=0; i < m_gunMagazineArr.Length; i++) {
			m_gunMagazineArr [i].SetActive (true);
		}

		m_pistolChangeTran = m_pistolChange.transform.GetComponentsInChildren<Transform> ();
		m_assaultRifleChangeTran = m_assaultRifleChange.transform.GetComponentsInChildren<Transform> ();
		m_shotGunChangeTran =  m_shotGunChange.transform.GetComponentsInChildren<Transform> ();
		m_missileChangeTran = m_missileChange.transform.GetComponentsInChildren<Transform> ();
		for (int i = 0; i < m_gunArr.Length; i++) {
			m_gunArr [i].SetActive (false);
		}

		for (int i=0; i < m_gunMagazineArr.Length; i++) {
			m_gunMagazineArr [i].SetActive (false);
		}

		// Every rig starts on Default, the layer Update returns a rig to whenever it is not
		// showing the front gun's reload.
		foreach (Transform item in m_pistolChangeTran) {
			item.gameObject.layer = m_defaultLayer;
		}

		foreach (Transform item in m_assaultRifleChangeTran) {
			item.gameObject.layer = m_defaultLayer;	
		}

		foreach (Transform item in m_shotGunChangeTran) {
			item.gameObject.layer = m_defaultLayer;	
		}

		foreach (Transform item in m_missileChangeTran) {
			item.gameObject.layer = m_defaultLayer;	
		}
	}

	void Update () {

		// A trial gun replaces the slot loop entirely: only the rig of its type is driven, using
		// TrialGunData.
		if (PlayerShoot.instance.IsTrialGun) {
			if (PlayerShoot.instance.IsTrialGunInChangeMagazine) {
				FightUIManager.instance.SetInChangeMagazine (true);
				if (PlayerShoot.instance.TrialGunData.m_gunType == GunType.Pistol) {
					// State values by type: pistol 0, assault rifle 1, shotgun 2, missile 3.
					m_pistolAnim.SetInteger (m_hash.m_state, 0);
				} else if (PlayerShoot.instance.TrialGunData.m_gunType == GunType.AssaultRifle) {
					m_assaultRifleAnim.SetInteger (m_hash.m_state, 1);
				} else if (PlayerShoot.instance.TrialGunData.m_gunType == GunType.ShotGun) {
					m_shotGunAnim.SetInteger (m_hash.m_state, 2);
				} else if (PlayerShoot.instance.TrialGunData.m_gunType == GunType.Missile) {
					m_missileAnim.SetInteger (m_hash.m_state, 3);
				}

				for (int j = 0; j < m_gunArr.Length; j++) {
					if (j == PlayerShoot.instance.TrialGunData.m_gunID) {
						m_gunArr [j].SetActive (true);
						m_gunMagazineArr [j].SetActive (true);
					} else {
						m_gunArr [j].SetActive (false);
						m_gunMagazineArr [j].SetActive (false);		
					}
				}

				if (PlayerShoot.instance.TrialGunData.m_gunType == GunType.Pistol) {
					// Animator speed is the rig's clip time divided by the gun's reload time, so
					// the clip ends when the reload does. For example, a 2 second clip with a 1
					// second reload plays at speed 2.
					m_pistolAnim.speed = m_pistolChangeTime / PlayerShoot.instance.TrialGunData.m_changeMagazineTime;
					// Element 0 is the rig root, because GetComponentsInChildren lists the object
					// itself first. Its layer stands for the whole hierarchy, so the loop only
					// runs when the layer actually has to change.
					if (m_pistolChangeTran [0].gameObject.layer != m_handLayer) {
						foreach (Transform item in m_pistolChangeTran) {
							item.gameObject.layer = m_handLayer;
						}
					}
				} else if (PlayerShoot.instance.TrialGunData.m_gunType == GunType.AssaultRifle) {
					m_assaultRifleAnim.speed = m_assaultRifleChangeTime / PlayerShoot.instance.TrialGunData.m_changeMagazineTime;
					if (m_assaultRifleChangeTran [0].gameObject.layer != m_handLayer) {
						foreach (Transform item in m_assaultRifleChangeTran) {
							item.gameObject.layer = m_handLayer;
						}
					}
				} else if (PlayerShoot.instance.TrialGunData.m_gunType == GunType.ShotGun) {
					m_shotGunAnim.speed = m_shotGunChangeTime / PlayerShoot.instance.TrialGunData.m_changeMagazineTime;
					if (m_shotGunChangeTran [0].gameObject.layer != m_handLayer) {
						foreach (Transform item in m_shotGunChangeTran) {
							item.gameObject.layer = m_handLayer;
						}
					}
				} else if (PlayerShoot.instance.TrialGunData.m_gunType == GunType.Missile) {
					m_missileAnim.speed = m_missileChangeTime / PlayerShoot.instance.TrialGunData.m_changeMagazineTime;
					if (m_missileChangeTran [0].gameObject.layer != m_handLayer) {
						foreach (Transform item in m_missileChangeTran) {
							item.gameObject.layer = m_handLayer;
						}
					}
				}
			} else {
				// Leaving the reload moves the rig to Default and sets state -1 just once: on the
				// first frame the root is found off Default.
				FightUIManager.instance.SetInChangeMagazine (false);
				if (PlayerShoot.instance.TrialGunData.m_gunType == GunType.Pistol) {
					if (m_pistolChangeTran [0].gameObject.layer != m_defaultLayer) {
						foreach (Transform item in m_pistolChangeTran) {
							item.gameObject.layer = m_defaultLayer;	
						}
						m_pistolAnim.SetInteger (m_hash.m_state, -1);
					}
				} else if (PlayerShoot.instance.TrialGunData.m_gunType == GunType.AssaultRifle) {
					if (m_assaultRifleChangeTran [0].gameObject.layer != m_defaultLayer) {
						foreach (Transform item in m_assaultRifleChangeTran) {
							item.gameObject.layer = m_defaultLayer;	
						}
						m_assaultRifleAnim.SetInteger (m_hash.m_state, -1);
					}
				} else if (PlayerShoot.instance.TrialGunData.m_gunType == GunType.ShotGun) {
					if (m_shotGunChangeTran [0].gameObject.layer != m_defaultLayer) {
						foreach (Transform item in m_shotGunChangeTran) {
							item.gameObject.layer = m_defaultLayer;	
						}
						m_shotGunAnim.SetInteger (m_hash.m_state, -1);
					}
				} else if (PlayerShoot.instance.TrialGunData.m_gunType == GunType.Missile) {
					if (m_missileChangeTran [0].gameObject.layer != m_defaultLayer) {
						foreach (Transform item in m_missileChangeTran) {
							item.gameObject.layer = m_defaultLayer;	
						}
						m_missileAnim.SetInteger (m_hash.m_state, -1);
					}
				}
			}
		} else {
			// Slots are checked in index order, and slots of the same gun type share one rig. A
			// later slot can therefore overwrite, within the same frame, what an earlier slot set
			// on that rig.
			for (int i = 0; i < m_gunData.Length; i++) {
				if (PlayerShoot.instance.m_isInChangeMagazine [i]) {
					
					if (m_gunData [i].m_gunType == GunType.Pistol) {
						m_pistolAnim.SetInteger (m_hash.m_state, 0);
					} else if (m_gunData [i].m_gunType == GunType.AssaultRifle) {
						m_assaultRifleAnim.SetInteger (m_hash.m_state, 1);
					} else if (m_gunData [i].m_gunType == GunType.ShotGun) {
						m_shotGunAnim.SetInteger (m_hash.m_state, 2);
					} else {
						// Any type other than the first three falls to the missile state here,
						// while the branches below test for Missile by name.
						m_missileAnim.SetInteger (m_hash.m_state, 3);
					}

					// Only a reload of the gun in front, GunOrder[0], gets the Hand layer, its
					// model and a scaled speed. A reloading gun further back keeps the animator
					// state set above, but its rig goes to Default.
					if (FightUIManager.instance.GunOrder [0] == i) {
						FightUIManager.instance.SetInChangeMagazine (true);

						for (int j = 0; j < m_gunArr.Length; j++) {
							if (j == m_gunData [i].m_gunID) {
								m_gunArr [j].SetActive (true);
								m_gunMagazineArr [j].SetActive (true);
							} else {
								m_gunArr [j].SetActive (false);
								m_gunMagazineArr [j].SetActive (false);		
							}
						}

						if (m_gunData [i].m_gunType == GunType.Pistol) {
							m_pistolAnim.speed = m_pistolChangeTime / m_gunData [i].m_changeMagazineTime;
							if (m_pistolChangeTran [0].gameObject.layer != m_handLayer) {
								foreach (Transform item in m_pistolChangeTran) {
									item.gameObject.layer = m_handLayer;
								}
							}
						} else if (m_gunData [i].m_gunType == GunType.AssaultRifle) {
							m_assaultRifleAnim.speed = m_assaultRifleChangeTime / m_gunData [i].m_changeMagazineTime;
							if (m_assaultRifleChangeTran [0].gameObject.layer != m_handLayer) {
								foreach (Transform item in m_assaultRifleChangeTran) {
									item.gameObject.layer = m_handLayer;
								}
							}
						} else if (m_gunData [i].m_gunType == GunType.ShotGun) {
							m_shotGunAnim.speed = m_shotGunChangeTime / m_gunData [i].m_changeMagazineTime;
							if (m_shotGunChangeTran [0].gameObject.layer != m_handLayer) {
								foreach (Transform item in m_shotGunChangeTran) {
									item.gameObject.layer = m_handLayer;
								}
							}
						} else if (m_gunData [i].m_gunType == GunType.Missile) {
							m_missileAnim.speed = m_missileChangeTime / m_gunData [i].m_changeMagazineTime;
							if (m_missileChangeTran [0].gameObject.layer != m_handLayer) {
								foreach (Transform item in m_missileChangeTran) {
									item.gameObject.layer = m_handLayer;
								}
							}
						}
					} else {
						// The reload sign follows whether the front gun is reloading, not whether
						// slot i is.
						FightUIManager.instance.SetInChangeMagazine (PlayerShoot.instance.m_isInChangeMagazine [FightUIManager.instance.GunOrder [0]]);
						if (m_gunData [i].m_gunType == GunType.Pistol) {
							if (m_pistolChangeTran [0].gameObject.layer != m_defaultLayer) {
								foreach (Transform item in m_pistolChangeTran) {
									item.gameObject.layer = m_defaultLayer;	
								}
							}
						} else if (m_gunData [i].m_gunType == GunType.AssaultRifle) {
							if (m_assaultRifleChangeTran [0].gameObject.layer != m_defaultLayer) {
								foreach (Transform item in m_assaultRifleChangeTran) {
									item.gameObject.layer = m_defaultLayer;	
								}
							}
						} else if (m_gunData [i].m_gunType == GunType.ShotGun) {
							if (m_shotGunChangeTran [0].gameObject.layer != m_defaultLayer) {
								foreach (Transform item in m_shotGunChangeTran) {
									item.gameObject.layer = m_defaultLayer;	
								}
							}
						} else if (m_gunData [i].m_gunType == GunType.Missile) {
							if (m_missileChangeTran [0].gameObject.layer != m_defaultLayer) {
								foreach (Transform item in m_missileChangeTran) {
									item.gameObject.layer = m_defaultLayer;	
								}
							}
						}
					}
				} else {
					// This branch runs every frame for each slot that is not reloading, so it
					// walks the rig hierarchy and resets the animator to -1 each time. The reload
					// sign follows the gun in front.
					FightUIManager.instance.SetInChangeMagazine (PlayerShoot.instance.m_isInChangeMagazine [FightUIManager.instance.GunOrder [0]]);
					if (m_gunData [i].m_gunType == GunType.Pistol) {
						foreach (Transform item in m_pistolChangeTran) {
							item.gameObject.layer = m_defaultLayer;	
						}
						m_pistolAnim.SetInteger (m_hash.m_state, -1);
					} else if (m_gunData [i].m_gunType == GunType.AssaultRifle) {
						foreach (Transform item in m_assaultRifleChangeTran) {
							item.gameObject.layer = m_defaultLayer;	
						}
						m_assaultRifleAnim.SetInteger (m_hash.m_state, -1);
					} else if (m_gunData [i].m_gunType == GunType.ShotGun) {
						foreach (Transform item in m_shotGunChangeTran) {
							item.gameObject.layer = m_defaultLayer;	
						}
						m_shotGunAnim.SetInteger (m_hash.m_state, -1);
					} else if (m_gunData [i].m_gunType == GunType.Missile) {
						foreach (Transform item in m_missileChangeTran) {
							item.gameObject.layer = m_defaultLayer;	
						}
						m_missileAnim.SetInteger (m_hash.m_state, -1);
					}
				}
			}
		}
	}

	/// <summary>
	/// Resets all four rigs to Default and state -1. If m_hash is still null, as before Start has
	/// run, it first sets up only what this method reads: the Default layer, the hash ids, the male
	/// or female rigs and models, the animators and the transforms.
	/// </summary>
	public void HideAllGun(){
		if (m_hash == null) {
			m_defaultLayer = LayerMask.NameToLayer ("Default");
			m_hash = GameObject.FindGameObjectWithTag ("GameController").GetComponent<AnimatorHashID> ();

			m_playerID = PlayerState.self.GetEquipedRoldId ();
			if (m_playerID != 0) {
				m_pistolChange = m_femalePistolChange;
				m_assaultRifleChange = m_femaleAssaultRifleChange;
				m_shotGunChange = m_femaleShotGunChange;
				m_missileChange = m_femaleMissileChange;

				for (int i = 0; i < m_gunArr.Length; i++) {
					m_gunArr [i] = m_femaleGunArr [i];
				}

				for (int i = 0; i < m_gunMagazineArr.Length; i++) {
					m_gunMagazineArr [i] = m_femaleGunMagazineArr [i];
				}
			} 

			m_pistolAnim = m_pistolChange.GetComponent<Animator> ();
			m_assaultRifleAnim = m_assaultRifleChange.GetComponent<Animator> ();
			m_shotGunAnim = m_shotGunChange.GetComponent<Animator> ();
			m_missileAnim = m_missileChange.GetComponent<Animator> ();

			m_pistolChangeTran = m_pistolChange.transform.GetComponentsInChildren<Transform> ();
			m_assaultRifleChangeTran = m_assaultRifleChange.transform.GetComponentsInChildren<Transform> ();
			m_shotGunChangeTran = m_shotGunChange.transform.GetComponentsInChildren<Transform> ();
			m_missileChangeTran = m_missileChange.transform.GetComponentsInChildren<Transform> ();
		}

		foreach (Transform item in m_pistolChangeTran) {
			item.gameObject.layer = m_defaultLayer;	
		}

		m_pistolAnim.SetInteger (m_hash.m_state, -1);


		foreach (Transform item in m_assaultRifleChangeTran) {
			item.gameObject.layer = m_defaultLayer;	
		}
		m_assaultRifleAnim.SetInteger (m_hash.m_state, -1);


		foreach (Transform item in m_shotGunChangeTran) {
			item.gameObject.layer = m_defaultLayer;	
		}
		m_shotGunAnim.SetInteger (m_hash.m_state, -1);


		foreach (Transform item in m_missileChangeTran) {
			item.gameObject.layer = m_defaultLayer;	
		}
		m_missileAnim.SetInteger (m_hash.m_state, -1);
	}

	/// <summary>
	/// Stores PlayerShoot's current array reference. If PlayerShoot later assigns a new array,
	/// Update keeps reading the old one until this runs again.
	/// </summary>
	public void UpdateGunData(){
		m_gunData = PlayerShoot.instance.m_gunData;
	}
}
