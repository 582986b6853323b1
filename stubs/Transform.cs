// Stand-in for the Unity engine (UnityEngine): not Unity. The transform hierarchy, and Instantiate's copy of
// a GameObject with its children, components and field values, references inside the copy pointing into it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        readonly List<Transform> children = new List<Transform>();
        Transform parentValue;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        internal IEnumerable<Transform> Children() => children.ToList();
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        internal void CopyFrom(Transform t)
        {
            localPosition = t.localPosition; localRotation = t.localRotation; localScale = t.localScale;
            if (t.parentValue != null) { int i = t.parentValue.children.IndexOf(t); t.parentValue.children[i] = this; parentValue = t.parentValue; }
            foreach (var c in t.children) { children.Add(c); c.parentValue = this; }
        }

        public Transform parent { get => parentValue; set => SetParent(value); }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            var world = position;
            bool wasActive = gameObject != null && gameObject.activeInHierarchy;
            parentValue?.children.Remove(this);
            parentValue = p;
            p?.children.Add(this);
            if (worldPositionStays) position = world;
            if (gameObject != null && !gameObject.isPrefab && !Engine.Loading && wasActive != gameObject.activeInHierarchy)
            {
                if (gameObject.activeInHierarchy) GameObject.WakeTree(gameObject); else GameObject.SleepTree(gameObject);
            }
        }

        public Vector3 position
        {
            get { var p = localPosition; for (var t = parentValue; t != null; t = t.parentValue) p = t.localRotation * Vector3.Scale(p, t.localScale) + t.localPosition; return p; }
            set
            {
                if (parentValue == null) { localPosition = value; return; }
                var pp = parentValue.position; var s = parentValue.lossyScale;
                var d = Quaternion.Inverse(parentValue.rotation) * (value - pp);
                localPosition = new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
            }
        }
        public Quaternion rotation
        {
            get { var r = localRotation; for (var t = parentValue; t != null; t = t.parentValue) r = t.localRotation * r; return r; }
            set { localRotation = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value; }
        }
        public Vector3 lossyScale { get { var s = localScale; for (var t = parentValue; t != null; t = t.parentValue) s = Vector3.Scale(s, t.localScale); return s; } }
        /// <summary>
        /// Unity's Translate(v) moves the world position by v, turned with the world rotation. Here
        /// v, turned by the local rotation, is added to localPosition, so a rotated or scaled
        /// parent gives a different move.
        /// </summary>
        public void Translate(Vector3 v) => localPosition += localRotation * v;
        public void Translate(Vector2 v) => Translate((Vector3)v);
    }

    public class RectTransform : Transform
    {
        public enum Axis { Horizontal, Vertical }
        public Vector2 sizeDelta = new Vector2(100, 100);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Rect rect => new Rect(-sizeDelta.x * pivot.x, -sizeDelta.y * pivot.y, sizeDelta.x, sizeDelta.y);
        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            if (axis == Axis.Horizontal) sizeDelta.x = size; else sizeDelta.y = size;
        }
    }

    /// <summary>Instantiate: copies a GameObject (or the object of a component) with its children, components and fields.</summary>
    internal static class Cloner
    {
        public static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation)
        {
            if (original is ScriptableObject so)
            {
                var copy = (ScriptableObject)Activator.CreateInstance(so.GetType(), true);
                // The copy's fields take the original's values, so lists and class objects are
                // shared between the two. Unity's copy goes through serialization and gets lists
                // of its own.
                foreach (var f in Fields(so.GetType(), true)) f.SetValue(copy, f.GetValue(so));
                copy.name = so.name + "(Clone)";
                return copy;
            }
            // Any other engine object is returned itself, where Unity's Instantiate returns a new
            // copy.
            if (!(original is GameObject) && !(original is Component)) return original;
            var source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            bool loading = Engine.Loading;
            Engine.Loading = true;
            GameObject root;
            try
            {
                root = CopyTree(source, map);
                root.name = source.name + "(Clone)";
                foreach (var pair in map.ToList())
                    if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
                if (parent != null) root.transform.SetParent(parent, false);
                if (position.HasValue) root.transform.position = position.Value;
                if (rotation.HasValue) root.transform.rotation = rotation.Value;
            }
            finally { Engine.Loading = loading; }
            if (!Engine.Loading && root.activeInHierarchy)
            {
                root.activeSelfValue = false;
                root.SetActive(true);
            }
            return original is GameObject ? root : (Object)map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name, src.transform is RectTransform) ;
            go.activeSelfValue = src.activeSelfValue;
            map[src] = go;
            var t = go.transform;
            t.localPosition = src.transform.localPosition; t.localRotation = src.transform.localRotation; t.localScale = src.transform.localScale;
            if (src.transform is RectTransform sr && t is RectTransform dr) { dr.sizeDelta = sr.sizeDelta; dr.pivot = sr.pivot; }
            map[src.transform] = t;
            foreach (var c in src.components)
            {
                if (c is Transform) continue;
                var copy = (Component)FormatterServices.GetUninitializedObject(c.GetType());
                var ctor = c.GetType().GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                ctor?.Invoke(copy, null);
                copy.Attach(go);
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform ch in src.transform.Children())
            {
                var chCopy = CopyTree(ch.gameObject, map);
                chCopy.transform.SetParent(t, false);
            }
            return go;
        }

        static IEnumerable<FieldInfo> Fields(Type t, bool all)
        {
            for (var ty = t; ty != null && ty != typeof(Component) && ty != typeof(Object) && ty != typeof(Behaviour) && ty != typeof(MonoBehaviour); ty = ty.BaseType)
                foreach (var f in ty.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly) continue;
                    bool builtin = ty.Assembly == typeof(Object).Assembly;
                    if (all || builtin || f.IsPublic || f.IsDefined(typeof(SerializeField), false)) yield return f;
                }
        }

        static void CopyFields(Component src, Component dst, Dictionary<object, object> map)
        {
            if (src is Behaviour b) ((Behaviour)dst).enabled = b.enabled;
            foreach (var f in Fields(src.GetType(), false)) f.SetValue(dst, CopyValue(f.GetValue(src), f.FieldType, map));
        }

        static object CopyValue(object v, Type declared, Dictionary<object, object> map)
        {
            if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum) return v;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : v;
            // Structs are returned as they are, so an object reference inside a struct field still
            // points at the original. Unity remaps such a reference into the copy.
            if (v is Delegate || v.GetType().IsValueType) return v;
            if (v is Array arr)
            {
                var copy = Array.CreateInstance(arr.GetType().GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++) copy.SetValue(CopyValue(arr.GetValue(i), null, map), i);
                return copy;
            }
            if (v is IList list && v.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (var item in list) copy.Add(CopyValue(item, null, map));
                return copy;
            }
            // Takes every instance field, private and [NonSerialized] ones included. Unity's copy
            // carries only serialized fields.
            if (v.GetType().IsSerializable && v.GetType().Assembly != typeof(object).Assembly)
            {
                var copy = Activator.CreateInstance(v.GetType(), true);
                foreach (var f in v.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    f.SetValue(copy, CopyValue(f.GetValue(v), f.FieldType, map));
                return copy;
            }
            // Other objects, such as a Dictionary, are shared with the original. Unity does not
            // serialize them, so its copy holds only what the constructor gives.
            return v;
        }
    }
}
