using UnityEngine;

/// <summary>
/// Trailing boss health bar: the lower bar eases toward the upper bar's scale so recent damage
/// shows briefly.
/// </summary>
public class BossBloodDamp : MonoBehaviour {

	public GameObject m_upBar; // 上层
	public GameObject m_downBar; // 下层
	public float m_damp = 2f; // 阻尼系数

	// Use this for initialization
	void Start () {
		if (m_damp <= 0) {
			Debug.LogError("阻尼系数错误");
		}
	}
	
	// Update is called once per frame
	void Update () {
		float upScale = m_upBar.transform.localScale.x;
		float downScale = m_downBar.transform.localScale.x;
		// Frame-rate dependent easing; a higher m_damp closes the gap faster.
		float scale = Mathf.Lerp(downScale, upScale, Time.deltaTime * m_damp);
		m_downBar.transform.localScale = new Vector3(scale, m_downBar.transform.localScale.y, m_downBar.transform.localScale.z);
	}
}
