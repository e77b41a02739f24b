// Stand-in for UnityEngine.Object (Unity can't run here): identity, destroyed-equals-null, Destroy, Instantiate, DontDestroyOnLoad.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        readonly int id = ++nextId;
        string objName = "";
        internal bool destroyed;

        public virtual string name { get { return objName; } set { objName = value; } }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        // Like Unity: a destroyed object compares equal to null (but still equal to itself).
        public static bool operator ==(Object a, Object b)
        {
            if (a is null && b is null) return true;
            if (b is null) return a.destroyed;
            if (a is null) return b.destroyed;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !(o is null) && !o.destroyed; }

        public override bool Equals(object other)
        {
            if (other is Object o) return this == o;
            return other == null && destroyed;
        }
        public override int GetHashCode() { return id; }

        // Takes effect at the end of the frame (PlayerLoop.Frame step 4).
        public static void Destroy(Object obj) { PlayerLoop.QueueDestroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { PlayerLoop.QueueDestroy(obj, t); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target is Component c ? c.gameObject : target as GameObject;
            // For an object below the root, this stub marks the root's whole hierarchy, unlike
            // Unity, which only accepts root objects (or their components) and warns otherwise.
            if (go) go.transform.root.gameObject.dontDestroy = true;
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, true, position, rotation); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, false, default(Vector3), default(Quaternion)); }

        static Object Clone(Object original, bool placed, Vector3 position, Quaternion rotation)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject go = original as GameObject ?? (original as Component)?.gameObject;
            if (go == null)
            {
                Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, null);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject clone = CloneTree(go, null, map);
            foreach (var pair in map)
                if (pair.Key is Component oc && !(oc is Transform)) CopyFields(oc, (Component)pair.Value, map);
            clone.name = go.name + "(Clone)";
            Transform t = clone.transform;
            t.localPosition = placed ? position : go.transform.position;
            t.localRotation = placed ? rotation : go.transform.rotation;
            t.localScale = go.transform.localScale;
            PlayerLoop.RefreshTree(clone);
            return go == original ? clone : (Object)map[original];
        }

        // Builds the GameObjects, transforms and (blank) components; no lifecycle yet.
        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map)
        {
            var dst = new GameObject(src.name);
            dst.tag = src.tag;
            dst.layer = src.layer;
            dst.activeSelfField = src.activeSelf;
            dst.placeholder = src.placeholder;
            map[src] = dst;
            RectTransform s = (RectTransform)src.transform, d = (RectTransform)dst.transform;
            map[s] = d;
            d.localPosition = s.localPosition; d.localRotation = s.localRotation; d.localScale = s.localScale;
            d.sizeDelta = s.sizeDelta;
            if (parent != null) d.SetParent(parent, false);
            foreach (Component c in src.components.ToArray())
                if (!(c is Transform)) map[c] = dst.AddComponentRaw(c.GetType());
            foreach (Transform child in s) CloneTree(child.gameObject, d, map);
            return dst;
        }

        // Fields declared in these classes hold the stand-in's own bookkeeping, never copied.
        static readonly Type[] own = { typeof(Object), typeof(Component), typeof(MonoBehaviour) };
        static readonly Dictionary<Type, List<FieldInfo>> fieldCache = new Dictionary<Type, List<FieldInfo>>();

        static List<FieldInfo> Fields(Type type)
        {
            if (fieldCache.TryGetValue(type, out var list)) return list;
            list = new List<FieldInfo>();
            for (Type t = type; t != null && Array.IndexOf(own, t) < 0; t = t.BaseType)
                list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
            fieldCache[type] = list;
            return list;
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in Fields(src.GetType())) f.SetValue(dst, Remap(f.GetValue(src), map));
        }

        // References into the cloned tree point at their clones; arrays and List<T> are copied with remapped elements.
        static object Remap(object v, Dictionary<object, object> map)
        {
            if (v == null || map == null) return v;
            if (v is Object && map.TryGetValue(v, out object m)) return m;
            if (v is Array a)
            {
                Array copy = (Array)a.Clone();
                if (a.Rank == 1 && !a.GetType().GetElementType().IsValueType)
                    for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
                return copy;
            }
            Type t = v.GetType();
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)v) copy.Add(Remap(e, map));
                return copy;
            }
            // Other references, such as objects of a serializable class, are shared with the
            // original here, while Unity's copy gives the clone its own instance.
            return v;
        }
    }
}
