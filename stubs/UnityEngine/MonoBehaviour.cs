// Stand-in for UnityEngine's Behaviour, MonoBehaviour and coroutines (Unity can't run here): run by PlayerLoop.Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Behaviour : Component
    {
        bool enabledField = true;

        // enabled = false stops Update and runs OnDisable; coroutines go on.
        public bool enabled
        {
            get { return enabledField; }
            set
            {
                if (enabledField == value) return;
                enabledField = value;
                if (this is MonoBehaviour mb) PlayerLoop.Refresh(mb);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awakeDone, startDone, onEnableDone;   // onEnableDone: OnEnable ran and OnDisable hasn't since

        public static void print(object message) { Debug.Log(message); }

        public Coroutine StartCoroutine(IEnumerator routine) { return Begin(routine, null); }
        public Coroutine StartCoroutine(string methodName) { return StartByName(methodName, false, null); }
        public Coroutine StartCoroutine(string methodName, object value) { return StartByName(methodName, true, value); }

        Coroutine StartByName(string methodName, bool hasValue, object value)
        {
            MethodInfo m = (hasValue ? PlayerLoop.FindMethod(GetType(), methodName, 1) : null) ?? PlayerLoop.FindMethod(GetType(), methodName, 0);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            var routine = (IEnumerator)PlayerLoop.Call(this, m, m.GetParameters().Length == 1 ? new[] { value } : null);
            return Begin(routine, methodName);
        }

        Coroutine Begin(IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(this, routine, methodName);
            PlayerLoop.coroutines.Add(c);
            c.Step();
            return c;
        }

        // Stops the coroutines started by this name (like Unity, not those started from an IEnumerator).
        public void StopCoroutine(string methodName)
        {
            // Only this string form of StopCoroutine exists here, unlike Unity, which can also
            // stop by Coroutine or IEnumerator; a stopped coroutine is only marked done and drops
            // out when the loop next checks it.
            foreach (Coroutine c in PlayerLoop.coroutines)
                if (ReferenceEquals(c.owner, this) && c.methodName == methodName) c.done = true;
        }
    }

    // Waits this many seconds of scaled time, so never ends while Time.timeScale is 0.
    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame { }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly string methodName;
        internal bool done;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object wait;
        int waitFrame;
        double waitUntil;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            this.owner = owner; this.methodName = methodName;
            stack.Push(routine);
        }

        // Runs until the next yield; a yielded IEnumerator runs inline as a sub-coroutine.
        internal void Step()
        {
            while (!done)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { PlayerLoop.LogException(e, NameOf(top)); done = true; return; }
                if (done) return;
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0) done = true;
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { stack.Push(nested); continue; }
                wait = y;
                waitFrame = Time.frameCount;
                if (y is WaitForSeconds w) waitUntil = Time.scaledTime + w.seconds;
                return;
            }
        }

        internal bool Ready(bool endOfFrame)
        {
            if (done) return false;
            if (wait is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame || Time.frameCount <= waitFrame) return false;
            if (wait is WaitForSeconds) return Time.scaledTime >= waitUntil - 1e-5;
            if (wait is AsyncOperation op) return op.isDone;
            if (wait is Coroutine other) return other.done;
            return true;   // null or anything else: next frame
        }

        // "Class.Method" of a compiler-made iterator (named "<Method>d__N", nested in its class).
        static string NameOf(IEnumerator e)
        {
            Type t = e.GetType();
            string n = t.Name;
            int close = n.IndexOf('>');
            if (n.StartsWith("<") && close > 0) n = n.Substring(1, close - 1);
            return t.DeclaringType != null ? t.DeclaringType.Name + "." + n : n;
        }
    }
}
