/*
 * Runs in edit mode as well as play mode. At start it stores the configured delay and each child
 * transform's particle start delay, with zero for children without a particle system.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ParticleDelay : MonoBehaviour 
{

	float m_preDelay = -1;

	public float m_delayTime;

	public bool m_isRecover;

    Transform[] tran;

	float[] m_originalTime; //每个子粒子特效原始的时间

    void Start()
    {
        m_preDelay = m_delayTime;
        tran = GetComponentsInChildren<Transform>();

		// Indexed in step with tran, so entry i belongs to tran[i].
		m_originalTime = new float[tran.Length];

		for (int i = 0; i < tran.Length; i++) {
			if (tran [i].GetComponent<ParticleSystem> ()) {
				m_originalTime [i] = tran [i].GetComponent<ParticleSystem> ().startDelay;
			} else {
				m_originalTime [i] = 0;
			}
		}
    }

    void Update()
    {
    }
}
