/*
 * Makes the green background bar trail the red health bar. Each frame its fill closes m_damp times
 * deltaTime of the gap, and ResetGreen refills it to full.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthBarDamp : MonoBehaviour {

	public float m_damp;//阻尼系数

	public Image m_greenBarBg;//绿色血条UI
	public Image m_redBar;//红色血条UI

	void Start () {
		if (m_damp <= 0) {
			Debug.LogError("阻尼系数错误");
		}
	}

	void Update () {
		m_greenBarBg.fillAmount = Mathf.Lerp(m_greenBarBg.fillAmount, m_redBar.fillAmount, m_damp * Time.deltaTime);
	}

	public void ResetGreen() {
		m_greenBarBg.fillAmount = 1;
	}
}
