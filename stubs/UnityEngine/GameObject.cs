// Stand-in for UnityEngine's GameObject (Unity can't run here): components, activation, tags, Find, SendMessage.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfField = true;
        internal bool isPrefab;        // root of a PlayerLoop.NewPrefab object: outside the scene
        internal bool placeholder;
        internal bool dontDestroy;
        readonly Transform trans;

        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform here, even one outside any UI, while Unity gives a
            // plain GameObject a Transform, so a lookup for RectTransform finds this one.
            trans = new RectTransform();
            trans.go = this;
            components.Add(trans);
            PlayerLoop.objects.Add(this);
        }

        public Transform transform { get { return trans; } }
        public GameObject gameObject { get { return this; } }
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool CompareTag(string t) { return tag == t; }

        public bool activeSelf { get { return activeSelfField; } }
        // Active here and in every parent; prefabs (outside the scene) are never active in the hierarchy.
        public bool activeInHierarchy { get { return ActiveInTree && !trans.root.gameObject.isPrefab; } }
        internal bool ActiveInTree { get { return activeSelfField && (trans.parent == null || trans.parent.gameObject.ActiveInTree); } }

        public void SetActive(bool value)
        {
            if (activeSelfField == value) return;
            activeSelfField = value;
            PlayerLoop.RefreshTree(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            // Asking for a Transform hands back the object's own transform; Unity adds nothing
            // there, logs that one is already added and returns null.
            if (typeof(Transform).IsAssignableFrom(type)) return trans;
            Component c = AddComponentRaw(type);
            if (placeholder && PlayerLoop.fieldFiller != null) PlayerLoop.fieldFiller(c);
            if (c is MonoBehaviour mb) PlayerLoop.Refresh(mb);
            return c;
        }

        internal Component AddComponentRaw(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            if (c is MonoBehaviour mb) PlayerLoop.behaviours.Add(mb);
            return c;
        }

        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            // On a placeholder object a missing concrete component is added and returned, where
            // Unity's GetComponent never adds one and gives null.
            if (placeholder && !type.IsAbstract && typeof(Component).IsAssignableFrom(type)) return AddComponent(type);
            return null;
        }

        public T[] GetComponents<T>() where T : Component
        {
            var list = new List<T>();
            foreach (Component c in components) if (!c.destroyed && c is T t) list.Add(t);
            return list.ToArray();
        }

        public T[] GetComponentsInChildren<T>() where T : Component { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
        {
            var list = new List<T>();
            if (includeInactive || ActiveInTree) Collect(this, includeInactive, list);
            return list.ToArray();
        }
        static void Collect<T>(GameObject go, bool includeInactive, List<T> list) where T : Component
        {
            foreach (Component c in go.components) if (!c.destroyed && c is T t) list.Add(t);
            foreach (Transform child in go.trans.children)
                if (includeInactive || child.gameObject.activeSelfField) Collect(child.gameObject, includeInactive, list);
        }

        // Shortcut properties of Unity 4.
        public Renderer renderer { get { return GetComponent<Renderer>(); } }

        // Active scene objects only; "a/b/c" walks down from an object named a ("/a/b" from a root).
        public static GameObject Find(string name)
        {
            string[] parts = name.TrimStart('/').Split('/');
            foreach (GameObject go in PlayerLoop.AllObjects())
            {
                if (go.name != parts[0] || !go.activeInHierarchy) continue;
                if (name.StartsWith("/") && go.trans.parent != null) continue;
                Transform t = go.trans;
                for (int i = 1; i < parts.Length && t != null; i++)
                {
                    Transform next = null;
                    foreach (Transform child in t.children)
                        if (child.name == parts[i] && child.gameObject.activeSelfField) { next = child; break; }
                    t = next;
                }
                if (t != null) return t.gameObject;
            }
            return null;
        }

        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
        public static GameObject FindGameObjectWithTag(string tag)
        {
            GameObject[] all = FindGameObjectsWithTag(tag);
            return all.Length > 0 ? all[0] : null;
        }
        /// <summary>
        /// A tag that no active object carries gives an empty array here, and null from
        /// FindGameObjectWithTag and FindWithTag; Unity throws for a tag that is not defined in the
        /// project.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            var list = new List<GameObject>();
            foreach (GameObject go in PlayerLoop.AllObjects()) if (go.tag == tag && go.activeInHierarchy) list.Add(go);
            return list.ToArray();
        }

        public void SendMessage(string methodName, object value) { Send(methodName, true, value); }

        // Calls the method (any access) on every MonoBehaviour of this object; a one-argument method gets the value.
        void Send(string methodName, bool hasValue, object value)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                if (c.destroyed || !(c is MonoBehaviour)) continue;
                MethodInfo m = hasValue ? PlayerLoop.FindMethod(c.GetType(), methodName, 1) : null;
                if (m != null) { PlayerLoop.Call(c, m, new[] { value }); received = true; continue; }
                m = PlayerLoop.FindMethod(c.GetType(), methodName, 0);
                if (m != null) { PlayerLoop.Call(c, m, null); received = true; }
            }
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }
}
