// Stand-in for the Unity engine: Object, Component, Behaviour, MonoBehaviour and the
// serialization attributes. The scene, frame loop and coroutines live in UnityStandIn.Engine.
using System;
using System.Collections;
using UnityStandIn;

namespace UnityEngine
{
    /// <summary>Base of everything the engine owns. A destroyed object compares equal to null.</summary>
    public class Object
    {
        static int nextId;
        internal readonly int id = ++nextId;
        internal bool destroyed;
        string m_name = "";

        public string name { get { return GetName(); } set { SetName(value); } }
        internal virtual string GetName() { return m_name; }
        internal virtual void SetName(string value) { m_name = value ?? ""; }

        internal static bool Dead(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool da = Dead(a), db = Dead(b);
            if (da || db) return da && db;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !Dead(o); }

        public override bool Equals(object other)
        {
            if (other != null && !(other is Object)) return false;
            return this == (Object)other;
        }
        public override int GetHashCode() { return id; }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        /// <summary>Takes effect at the end of the current frame.</summary>
        public static void Destroy(Object obj) { Engine.QueueDestroy(obj); }

        /// <summary>Copies a GameObject (or the GameObject of a Component) with its children and components.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Cloner.Instantiate(original, position, rotation);
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
        internal override string GetName() { return go != null ? go.name : base.GetName(); }
        internal override void SetName(string value) { if (go != null) go.name = value; else base.SetName(value); }
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        /// <summary>Runs the routine at once up to its first yield; the rest runs in later frames.</summary>
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }

        /// <summary>Calls the parameterless method of that name after the delay (game time).</summary>
        public void Invoke(string methodName, float time) { Engine.QueueInvoke(this, methodName, time); }

        public static void print(object message) { Debug.Log(message); }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        internal readonly string header;
        public HeaderAttribute(string header) { this.header = header; }
    }
}
