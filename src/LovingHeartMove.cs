/*
 * Animates a heart popup. Move resets scale to m_startSize and alpha to 1. Each frame, alpha then
 * lerps from 1 to 0 over m_alpahTime while scale lerps from start to end over m_scaleTime. When
 * the scale timer ends the object deactivates, so a longer m_alpahTime is cut short.
 */
using UnityEngine;
using UnityEngine.UI;

public class LovingHeartMove : MonoBehaviour {

	public Vector3 m_startSize;
	public Vector3 m_endSize;
	public float m_scaleTime;
	private float m_timerScale;
	private bool m_isScale;

	public float m_alpahTime;
	private float m_timerAlpha;
	private bool m_isAlpha;

    private Image m_image;

	void Start () {
        m_image = GetComponent<Image>();
		if (m_scaleTime <= 0 || m_alpahTime <= 0) {
			Debug.LogError("请正确填写参数");
		}


	}

	void Update () {
		if (m_isAlpha) {
			m_timerAlpha += Time.deltaTime;
			Color c = m_image.color;
			c.a = Mathf.Lerp(1, 0, m_timerAlpha / m_alpahTime);
			m_image.color = c;

			if (m_timerAlpha >= m_alpahTime) {
				m_isAlpha = false;
			}
		}
		if (m_isScale) {
			m_timerScale += Time.deltaTime;
			this.transform.localScale = Vector3.Lerp(m_startSize, m_endSize, m_timerScale / m_scaleTime);
			if (m_timerScale >= m_scaleTime) {
				m_isScale = false;
                this.gameObject.SetActive(false);
			}
		}
	}

	public void Move() {
		this.transform.localScale = m_startSize;
        // Fetched here as well so Move works even before Start has run.
        m_image = GetComponent<Image>();
        Color c = m_image.color;
        c.a = 1;
        m_image.color = c;
		m_timerAlpha = 0;
		m_timerScale = 0;
		m_isAlpha = true;
		m_isScale = true;
	}
}
