// Stand-in for the Unity engine (UnityEngine): the base of every engine object, with Unity's
// "destroyed equals null" rule, deferred Destroy and Instantiate.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        static int s_nextId = 1;
        internal bool m_destroyed;
        internal int m_id = NewId();
        string m_name = "";

        public virtual string name
        {
            get { return m_name; }
            set { m_name = value ?? ""; }
        }

        public int GetInstanceID() { return m_id; }

        internal static int NewId() { return s_nextId++; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_destroyed; }

        public static bool operator ==(Object x, Object y)
        {
            bool xn = IsNull(x), yn = IsNull(y);
            if (xn || yn) return xn && yn;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) { return !(x == y); }

        public static implicit operator bool(Object exists) { return !IsNull(exists); }

        public override bool Equals(object o)
        {
            if (o == null) return IsNull(this);
            return ReferenceEquals(this, o);
        }

        public override int GetHashCode() { return m_id; }

        /// <summary>
        /// The type name is written without its namespace, unlike Unity, which gives the full name
        /// such as UnityEngine.GameObject.
        /// </summary>
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            Host.QueueDestroy(obj, t);
        }

        public static void DestroyObject(Object obj) { Destroy(obj, 0f); }

        public static void DestroyObject(Object obj, float t) { Destroy(obj, t); }

        public static void DestroyImmediate(Object obj)
        {
            if (IsNull(obj)) return;
            Host.DestroyNow(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (go == null && target is Component) go = ((Component)target).gameObject;
            if (go != null) go.transform.root.gameObject.m_keepOnLoad = true;
        }

        public static Object Instantiate(Object original)
        {
            return Host.Clone(original, null, null);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Host.Clone(original, position, rotation);
        }

        public static Object FindObjectOfType(Type type)
        {
            Object[] all = FindObjectsOfType(type);
            return all.Length > 0 ? all[0] : null;
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = new List<Object>();
            // Both branches check only the GameObject's own activeSelf, so an object under an
            // inactive parent is still found, unlike Unity, which leaves out objects that are not
            // active in the hierarchy.
            if (typeof(GameObject).IsAssignableFrom(type))
            {
                foreach (GameObject go in Host.SceneObjects)
                    if (go.activeSelf) found.Add(go);
            }
            else
            {
                foreach (Component c in Host.LiveComponents)
                    if (type.IsInstanceOfType(c) && c.gameObject.activeSelf) found.Add(c);
            }
            // Unity's array has the element type asked for, so callers may cast it (as CoverObject[]).
            Object[] typed = (Object[])Array.CreateInstance(type, found.Count);
            found.CopyTo(typed);
            return typed;
        }

        /// <summary>Called on a clone made by Instantiate once its fields are copied (engine components deep-copy their state here).</summary>
        internal virtual void AfterClone() { }
    }
}
