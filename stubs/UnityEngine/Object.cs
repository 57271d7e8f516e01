// Stand-in for Unity's Object: name, fake null (a destroyed object == null), Instantiate, Destroy, FindObjectOfType.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        int id = ++nextId;
        string objName = "";
        internal bool destroyed;

        public virtual string name { get { return objName; } set { objName = value; } }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }
        public override bool Equals(object other) { return other is Object o ? this == o : other is null && destroyed; }
        public override int GetHashCode() { return id; }

        static bool Dead(Object o) { return o is null || o.destroyed; }
        public static bool operator ==(Object a, Object b) { return Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !Dead(o); }

        internal Object Copy()
        {
            var o = (Object)MemberwiseClone();
            o.id = ++nextId;
            o.name = name + "(Clone)";
            return o;
        }

        public static T Instantiate<T>(T original) where T : Object { return Cloner.Clone(original); }

        /// <summary>Destroyed at the end of the frame (or after t seconds).</summary>
        public static void Destroy(Object obj, float t = 0f) { EngineLoop.Destroy(obj, t); }
        /// <summary>
        /// Empty here; Unity moves the object into its DontDestroyOnLoad scene so that loading
        /// another scene keeps it.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }

        /// <summary>First live component of that type on an active object, in creation order.</summary>
        public static Object FindObjectOfType(Type type)
        {
            foreach (var c in EngineLoop.components)
                if (!c.destroyed && type.IsInstanceOfType(c) && c.go.activeInHierarchy) return c;
            return null;
        }
        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

        public static Object[] FindObjectsOfType(Type type)
        {
            var list = new List<Object>();
            foreach (var c in EngineLoop.components)
                if (!c.destroyed && type.IsInstanceOfType(c) && c.go.activeInHierarchy) list.Add(c);
            return list.ToArray();
        }
        public static T[] FindObjectsOfType<T>() where T : Object { return Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o); }
    }
}
