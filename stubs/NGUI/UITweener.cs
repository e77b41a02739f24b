// Stand-in for NGUI's UITweener and RealTime (NGUI can't run here): plays forward once, linearly, then disables itself.
using UnityEngine;

public static class RealTime
{
    public static float deltaTime { get { return Time.unscaledDeltaTime; } }
}

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public bool ignoreTimeScale = true;   // true: RealTime.deltaTime, so it runs while timeScale is 0
    float factor;

    // Back to the start value, without playing.
    public void ResetToBeginning()
    {
        factor = 0f;
        OnUpdate(factor);
    }

    // Plays from the current factor to the end; the component stays enabled while playing.
    public void PlayForward()
    {
        enabled = true;
        OnUpdate(factor);
    }

    void Update()
    {
        float dt = ignoreTimeScale ? RealTime.deltaTime : Time.deltaTime;
        factor = duration > 0f ? Mathf.Clamp01(factor + dt / duration) : 1f;
        OnUpdate(factor);
        if (factor >= 1f) enabled = false;
    }

    protected abstract void OnUpdate(float factor);
}
