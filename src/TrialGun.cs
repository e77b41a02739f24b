/*
 * Animates picking up a trial gun. StartGetGun stops its bobbing and spins it fast; Update then
 * moves it along m_upAxis for m_timeUpFly seconds and shrinks it to zero over m_timeZoom seconds.
 * Finally it equips m_gunID through the scene, fight UI and player shooter, and hides m_shadow.
 */
using UnityEngine;

public class TrialGun : MonoBehaviour {

	public GameObject m_shadow;
	public float m_timeUpFly = 0.1f;
	public float m_upFlySpeed = 0.1f;
	public Axis m_upAxis = Axis.Y;
	public float m_timeZoom = 1f;
	public int m_gunID;
	private bool m_isStartGetGun;
	private bool m_isUpFly;
	private float m_timerUpFly;
	private bool m_isScaleZoom;
	private float m_timerZoom;
	private Vector3 m_startScale;
	
	void Start () {
		
	}
	
	void Update () {
		if (m_isStartGetGun) {
			if (m_isUpFly) {
				m_timerUpFly += Time.deltaTime;
				if (m_upAxis == Axis.Y) {
					transform.Translate(Vector3.up * Time.deltaTime * m_upFlySpeed);
				} else if (m_upAxis == Axis.Z) {
					transform.Translate(Vector3.forward * Time.deltaTime * m_upFlySpeed);
				} else {
					transform.Translate(Vector3.right * Time.deltaTime * m_upFlySpeed);
				}
				if (m_timerUpFly >= m_timeUpFly) {
					m_isUpFly = false;
					m_isScaleZoom = true;
					m_startScale = transform.localScale;
				}
			}
			if (m_isScaleZoom) {
				m_timerZoom += Time.deltaTime;
				// Lerp clamps t to 1. With m_timeZoom 1, after 0.5 s the scale is half the scale
				// captured when the flight ended.
				transform.localScale = Vector3.Lerp(m_startScale, Vector3.zero, m_timerZoom / m_timeZoom);
				if (m_timerZoom >= m_timeZoom) {
					m_isScaleZoom = false;
					SceneManager.instance.GetTrialGun();
					FightUIManager.instance.SetTrialGun(true, m_gunID);
					PlayerShoot.instance.SetTrialGun(true, m_gunID);
					m_shadow.SetActive(false);
				}
			}
		}
	}

	public void StartGetGun() {
		// Repeat calls are ignored, so the sequence starts only once.
		if (m_isStartGetGun) {
			return;
		}
		m_isStartGetGun = true;
		GetComponent<UpDownFly>().m_isFly = false;
		GetComponent<AutoRotate>().m_speed = 1000;
		m_isUpFly = true;
	}
}
