// Stand-in for UnityEngine's animation components (Unity can't run here): Animator keeps its parameters, Animation and ParticleSystem keep their state; nothing is animated.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode { Once = 1, Loop = 2, Default = 0, PingPong = 4, ClampForever = 8 }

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
        T Get<T>(int id) { object v; return parameters != null && parameters.TryGetValue(id, out v) && v is T t ? t : default(T); }

        public void SetInteger(int id, int value) { Set(id, value); }
        public int GetInteger(int id) => Get<int>(id);
        public int GetInteger(string name) => Get<int>(StringToHash(name));
        public void SetBool(string name, bool value) { Set(StringToHash(name), value); }
        public bool GetBool(string name) => Get<bool>(StringToHash(name));
        public void SetFloat(string name, float value) { Set(StringToHash(name), value); }
        public float GetFloat(string name) => Get<float>(StringToHash(name));

        // A trigger reads as a bool that stays set (no state machine consumes it here).
        public void SetTrigger(string name) { Set(StringToHash(name), true); }
    }

    public class Animation : Behaviour
    {
        public WrapMode wrapMode;

        // True after Play (a clip never ends on its own here).
        public bool isPlaying { get; private set; }

        public bool Play() { isPlaying = true; return true; }
        public bool Play(string animation) { isPlaying = true; return true; }
    }

    public class ParticleSystem : Component
    {
        public bool loop = true;
        public float startDelay;

        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Simulate(float t, bool withChildren, bool restart) { }
    }
}
