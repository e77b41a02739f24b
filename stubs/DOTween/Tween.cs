// Stand-in for DOTween's core (DG.Tweening: Tween, Tweener, LoopType, SetLoops) (DOTween can't run here): tweens advance each frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum LoopType { Restart, Yoyo }

    public abstract class Tween
    {
        internal UnityEngine.Object target;   // the tween is dropped once this is destroyed
        internal float duration;
        internal int loops = 1;                // -1 = forever
        internal LoopType loopType;
        internal bool eased = true;            // DOTween's default ease, OutQuad; shakes run linear
        internal Action begin;                 // reads the start value on the first step
        internal Action<float> apply;          // sets the value for progress p (0 = start, 1 = end)
        float elapsed;
        bool started;

        // Advances by dt; returns true when the tween has ended.
        internal bool Step(float dt)
        {
            if (!started) { started = true; begin(); }
            elapsed += dt;
            if (duration <= 0f) { apply(1f); return true; }
            bool done = loops >= 0 && elapsed >= duration * loops;
            int cycle = done ? loops - 1 : (int)(elapsed / duration);
            float local = done ? 1f : (elapsed - cycle * duration) / duration;
            bool back = loopType == LoopType.Yoyo && cycle % 2 == 1;
            if (back) local = 1f - local;
            float p = eased ? local * (2f - local) : local;
            apply(p);
            return done;
        }
    }

    public class Tweener : Tween
    {
        internal Tweener(UnityEngine.Object target, float duration, Action begin, Action<float> apply)
        {
            this.target = target; this.duration = duration; this.begin = begin; this.apply = apply;
            DOTweenRunner.Add(this);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }
    }

    // The hidden object that steps every tween by Time.deltaTime once a frame.
    internal sealed class DOTweenRunner : MonoBehaviour
    {
        static DOTweenRunner runner;
        readonly List<Tween> tweens = new List<Tween>();

        internal static void Add(Tween t)
        {
            if (runner == null)   // none yet, or destroyed (e.g. by PlayerLoop.Reset)
            {
                GameObject go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                runner = go.AddComponent<DOTweenRunner>();
            }
            runner.tweens.Add(t);
        }

        void Update()
        {
            float dt = Time.deltaTime;
            List<Tween> now = new List<Tween>(tweens);
            foreach (Tween t in now)
                if (t.target == null || t.Step(dt)) tweens.Remove(t);
        }
    }
}
