// Stand-in for UnityEngine's animation components (Unity can't run here): Animator keeps its parameters, Animation and ParticleSystem keep their state; nothing is animated.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode { Once = 1, Loop = 2 }

    public class Animator : Behaviour
    {
        public float speed = 1f;

        // Made on first write, so a template and its Instantiate clones don't share one.
        Dictionary<int, object> parameters;

        public static int StringToHash(string name)
        {
            // FNV-1a over the UTF-16 code units: the same number for the same string in every run.
            unchecked
            {
                int h = (int)2166136261;
                foreach (char c in name) h = (h ^ c) * 16777619;
                return h;
            }
        }

        void Set(int id, object value) { (parameters ??= new Dictionary<int, object>())[id] = value; }

        public void SetInteger(int id, int value) { Set(id, value); }

        // A trigger stays set (no state machine consumes it here).
        public void SetTrigger(string name) { Set(StringToHash(name), true); }
    }

    public class Animation : Behaviour
    {
        public WrapMode wrapMode;

        public bool Play() { return true; }
    }

    public class ParticleSystem : Component
    {
        public bool loop = true;
        public float startDelay;

        public void Play() { }
        public void Simulate(float t, bool withChildren, bool restart) { }
    }
}
