// Stand-in for Unity's Component and Behaviour: the owning GameObject, its Transform, component queries, enabled.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go is null ? null : go.tf; } }
        public override string name
        {
            get { return go is null ? base.name : go.name; }
            set { if (go is null) base.name = value; else go.name = value; }
        }
        /// <summary>
        /// Here, using this property only gives a warning and it returns the Rigidbody; in Unity it
        /// is an obsolete error and its getter throws NotSupportedException.
        /// </summary>
        [Obsolete("Use GetComponent<Rigidbody>()")]
        public Component rigidbody { get { return GetComponent<Rigidbody>(); } }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public Component GetComponent(Type type) { return go.GetComponent(type); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return go.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return go.GetComponentsInChildren<T>(includeInactive); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { return go.GetComponentsInChildren(type, includeInactive); }
        public void GetComponentsInChildren<T>(List<T> results) { go.GetComponentsInChildren(false, results); }
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results) { go.GetComponentsInChildren(includeInactive, results); }
        public void SendMessage(string methodName) { go.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { go.SendMessage(methodName, value, options); }

        /// <summary>Called on a copy made by Instantiate after its fields were copied.</summary>
        internal virtual void AfterClone() { }
    }

    public class Behaviour : Component
    {
        internal bool enabledRaw = true;

        /// <summary>Setting it sends OnEnable/OnDisable when the object is active and Awake has run.</summary>
        public bool enabled
        {
            get { return enabledRaw; }
            set
            {
                if (enabledRaw == value) return;
                enabledRaw = value;
                if (this is MonoBehaviour b && b.awoken && !b.destroyed && go.activeInHierarchy) EngineLoop.Send(b, value ? "OnEnable" : "OnDisable");
            }
        }
        public bool isActiveAndEnabled { get { return enabledRaw && !(go is null) && go.activeInHierarchy; } }
    }
}
