// Stand-in for Unity's GameObject: components, active state with OnEnable/OnDisable/late Awake, component queries, SendMessage, Find.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        internal readonly Transform tf;
        internal bool activeRaw = true;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            EngineLoop.objects.Add(this);
            tf = new Transform();
            Attach(tf);
        }
        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (var t in components) AddComponent(t);
        }

        public Transform transform { get { return tf; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeRaw; } }
        public bool activeInHierarchy { get { return activeRaw && (tf.parentT is null || tf.parentT.go.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (activeRaw == value) return;
            bool was = activeInHierarchy;
            activeRaw = value;
            if (was != activeInHierarchy) EngineLoop.HierarchyChanged(this, !was);
        }

        internal void Attach(Component c)
        {
            c.go = this;
            comps.Add(c);
            EngineLoop.components.Add(c);
            if (c is MonoBehaviour b) EngineLoop.behaviours.Add(b);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type componentType)
        {
            // RequireComponent and DisallowMultipleComponent attributes are ignored here; Unity
            // adds the required components and refuses a second disallowed one.
            var c = (Component)Activator.CreateInstance(componentType, true);
            Attach(c);
            if (!EngineLoop.loading && activeInHierarchy) EngineLoop.Activate(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in comps) if (c is T t && !c.destroyed) return t;
            return default(T);
        }
        public Component GetComponent(Type type)
        {
            foreach (var c in comps) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }

        public T[] GetComponents<T>() { return comps.FindAll(c => c is T && !c.destroyed).ConvertAll(c => (T)(object)c).ToArray(); }

        /// <summary>Depth first over this object and its children; inactive objects only when asked.</summary>
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            var l = GetComponentsInChildren<T>(includeInactive);
            return l.Length > 0 ? l[0] : default(T);
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var l = new List<T>();
            Collect(tf, l, includeInactive);
            return l.ToArray();
        }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            return Array.FindAll(GetComponentsInChildren<Component>(includeInactive), type.IsInstanceOfType);
        }
        public void GetComponentsInChildren<T>(List<T> results) { GetComponentsInChildren(false, results); }
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results)
        {
            results.Clear();
            Collect(tf, results, includeInactive);
        }
        static void Collect<T>(Transform t, List<T> l, bool includeInactive)
        {
            if (!includeInactive && !t.go.activeInHierarchy) return;
            foreach (var c in t.go.comps) if (c is T x && !c.destroyed) l.Add(x);
            foreach (var ch in t.children) Collect(ch, l, includeInactive);
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        /// <summary>Calls the method on every behaviour of this object (public or not, with the argument if it takes one); inactive objects get nothing.</summary>
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!activeInHierarchy) return;
            bool received = false;
            foreach (var c in comps.ToArray())
                if (c is MonoBehaviour b && !b.destroyed) received |= EngineLoop.SendWith(b, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>Active object by name, or by path "A/B/C" (a leading '/' means A is a root).</summary>
        public static GameObject Find(string name)
        {
            bool rooted = name.StartsWith("/");
            var parts = name.TrimStart('/').Split(new[] { '/' }, 2);
            foreach (var g in EngineLoop.objects)
            {
                if (g.destroyed || g.name != parts[0] || !g.activeInHierarchy || (rooted && !(g.tf.parentT is null))) continue;
                if (parts.Length == 1) return g;
                var t = g.tf.Find(parts[1]);
                if (!(t is null) && t.go.activeInHierarchy) return t.go;
            }
            return null;
        }
    }
}
