// Stand-in for the iTween plugin (iTween can't run here): MoveTo only, moving the target over the stand-in's frames.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    // easeOutExpo is iTween's default, used when no "easetype" is given.
    public enum EaseType { easeOutExpo, linear }

    float? x, y;               // world position components to reach; missing ones stay
    float time = 1f;
    EaseType easeType = EaseType.easeOutExpo;
    float runningTime;
    bool started;
    Vector3 start, end;

    // Reads "x", "y", "time" (seconds, default 1) and "easetype" (an EaseType), the keys the
    // game passes. A new MoveTo replaces a running one on the same object, as iTween's conflict check does.
    public static void MoveTo(GameObject target, Hashtable args)
    {
        foreach (iTween old in target.GetComponents<iTween>())
        {
            old.enabled = false;
            Destroy(old);
        }
        iTween tween = target.AddComponent<iTween>();
        if (args.Contains("x")) tween.x = Convert.ToSingle(args["x"]);
        if (args.Contains("y")) tween.y = Convert.ToSingle(args["y"]);
        if (args.Contains("time")) tween.time = Convert.ToSingle(args["time"]);
        if (args.Contains("easetype")) tween.easeType = (EaseType)args["easetype"];
    }

    void Update()
    {
        if (!started)
        {
            started = true;
            start = transform.position;
            end = new Vector3(x ?? start.x, y ?? start.y, start.z);
        }
        runningTime += Time.deltaTime;
        if (time <= 0f || runningTime >= time)
        {
            transform.position = end;
            enabled = false;
            Destroy(this);
            return;
        }
        float t = runningTime / time;
        if (easeType == EaseType.easeOutExpo) t = 1f - (float)Math.Pow(2, -10 * t);
        transform.position = start + (end - start) * t;
    }
}
