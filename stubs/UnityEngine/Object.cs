// Stand-in for the Unity engine (UnityEngine.Object): not Unity, a plain host that lets the game's
// scripts run. Destroyed objects compare equal to null, as in Unity.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName = string.Empty;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object other) { return other is Object o ? this == o : (other == null && IsNull(this)); }
        public override int GetHashCode() { return base.GetHashCode(); }
        /// <summary>
        /// This stub gives just the name, while Unity's ToString adds the type in brackets after
        /// it.
        /// </summary>
        public override string ToString() { return name; }

        public static Object Instantiate(Object original)
        {
            if (original is GameObject go) return Prefabs.Clone(go);
            if (original is Component c)
            {
                GameObject copy = Prefabs.Clone(c.gameObject);
                return copy.GetComponent(c.GetType());
            }
            // This stub returns the same object for anything other than a GameObject or Component,
            // while Unity makes a copy.
            return original;
        }

        public static void Destroy(Object obj) { if (!IsNull(obj)) PlayerLoop.pendingDestroy.Add(obj); }
        public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) PlayerLoop.DestroyNow(obj); }
        /// <summary>
        /// This stub does nothing here, while Unity marks the object to survive loading another
        /// scene.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in PlayerLoop.AllObjects(false))
            {
                Component c = go.GetComponent(type);
                if (c != null) return c;
            }
            return null;
        }
        public static T FindObjectOfType<T>() where T : Object { return FindObjectOfType(typeof(T)) as T; }
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject go in PlayerLoop.AllObjects(false))
                foreach (Component c in go.components)
                    if (c is T t) found.Add(t);
            return found.ToArray();
        }
    }
}
