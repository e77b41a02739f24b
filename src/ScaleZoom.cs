/*
 * Pulses the scale once per Zoom. The first half of m_time lerps from start to end size, the
 * second half back, then the timer stops. With m_time 1 the peak comes at 0.5 s.
 */
using UnityEngine;

public class ScaleZoom : MonoBehaviour {

	public Vector3 m_endSize;
	public Vector3 m_startSize;
	public float m_time;

	private float m_timer;
	private bool m_isZoom;

	void Start () {
	}

	void Update () {
		if (m_isZoom) {
			m_timer += Time.deltaTime;
			if (m_timer <= m_time / 2.0f) {
				transform.localScale = Vector3.Lerp(m_startSize, m_endSize, m_timer / (m_time / 2.0f));
			} else {
				transform.localScale = Vector3.Lerp(m_endSize, m_startSize, (m_timer - m_time / 2.0f) / (m_time / 2.0f));
			}
			if(m_timer>=m_time){
				m_isZoom = false;
				m_timer = 0;
			}
		}
	}

	public void Zoom() {
		m_isZoom = true;
		m_timer = 0;
	}

}
