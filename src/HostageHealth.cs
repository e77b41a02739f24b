/*
 * Tracks a hostage's health, which Start fixes at 1. The first hit that takes it to zero or below
 * plays the death sound, hides the shadow and starts HostageMove's death coroutine. The m_isDead
 * check keeps later hits from repeating this.
 */
using UnityEngine;

public class HostageHealth : MonoBehaviour {
	
	private float m_startHealthPoint;
	private float m_currentHealthPoint;
	
    private bool m_isDead;
    public bool IsDead
    {
        get
        {
            return m_isDead;
        }
    }
	
	private HostageMove m_move;

    public GameObject m_shadow;

    #region

    public AudioSource m_deadAudio;  //死亡音效

    #endregion

	void Start () {
		m_startHealthPoint = 1;
		m_currentHealthPoint = m_startHealthPoint;
		m_move = GetComponent<HostageMove>();
	}

	void Update () {
	}

	public void TakeDamage(float damage) {
		m_currentHealthPoint -= damage;
        if (m_currentHealthPoint <= 0 && !m_isDead)
        {
            m_deadAudio.Play();  //播放死亡音效
			m_isDead = true;
            m_shadow.SetActive(false);
            StartCoroutine(m_move.DeadAnim());  
		}
	}
}
