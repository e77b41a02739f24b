// Stand-in for UnityEngine's animation components (Unity can't run here): Animator keeps its parameters and sends the host's clip events, Animation and ParticleSystem keep their state; nothing is animated.
using System.Collections;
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

        // The host's clip events: (class of a component on the Animator's object, state value) -> the
        // message that the state's clip sends and its time into the clip.
        public static Dictionary<(System.Type, int), (string message, float delay)> clipEvents;

        public void SetInteger(int id, int value)
        {
            Set(id, value);
            if (clipEvents != null)
                foreach (MonoBehaviour mb in gameObject.GetComponents<MonoBehaviour>())
                    if (clipEvents.TryGetValue((mb.GetType(), value), out var e)) mb.StartCoroutine(ClipEvent(id, value, e.message, e.delay));
        }

        // Sent only if the state's clip still plays then.
        IEnumerator ClipEvent(int id, int value, string message, float delay)
        {
            yield return new WaitForSeconds(delay);
            if (enabled && Equals(parameters[id], value)) gameObject.SendMessage(message, null);
        }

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
