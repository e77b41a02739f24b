using UnityEngine;

public class ParticleUnTimeScale : MonoBehaviour
{
    private ParticleSystem m_particle;
    void Start()
    {
        m_particle = GetComponent<ParticleSystem>();
    }

    void Update()
    {
        // second parameter (true) - also simulate child particle systems
        // third parameter (false )- don't restart effect from beginning
        m_particle.Simulate(Time.unscaledDeltaTime, true, false);
    }
}
