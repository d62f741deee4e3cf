// Stand-in for the Unity engine: GameObject, Transform and RectTransform (the scene tree).
// The tree itself (parent, children, active flag) is held by GameObject; every transform is a
// RectTransform. Path lookups and on-demand creation ("open layout") are in UnityStandIn.Engine.
using System;
using System.Collections.Generic;
using UnityStandIn;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal readonly List<GameObject> children = new List<GameObject>();
        internal GameObject parent;
        internal bool activeSelf = true;
        internal bool sceneRoot;   // a root of the scene (false for prefabs and for children)
        internal bool openLayout;  // missing paths and engine components are created on demand
        string m_tag = "Untagged";
        readonly Transform m_transform;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            m_transform = new RectTransform();
            m_transform.go = this;
            components.Add(m_transform);
            if (inScene) { sceneRoot = true; Engine.roots.Add(this); }
        }

        public Transform transform { get { return m_transform; } }

        public string tag { get { return m_tag; } set { m_tag = value ?? "Untagged"; } }

        internal bool activeInHierarchy
        {
            get { for (var g = this; g != null; g = g.parent) if (!g.activeSelf) return false; return true; }
        }

        internal bool InScene
        {
            get { var r = this; while (r.parent != null) r = r.parent; return r.sceneRoot && !destroyed; }
        }

        internal bool Open
        {
            get { for (var g = this; g != null; g = g.parent) if (g.openLayout) return true; return false; }
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            if (value) Engine.Wake(this); else Engine.StopInactiveCoroutines();
        }

        /// <summary>First component of type T (derived types match). On an open-layout object the
        /// engine UI/animation/audio components are added when absent.</summary>
        public T GetComponent<T>()
        {
            foreach (var c in components) if (c is T found) return found;
            if (Open && Engine.AutoAdded.Contains(typeof(T))) return (T)(object)AddComponent(typeof(T));
            return default(T);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        internal Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type)) return transform;
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            Engine.NoteType(type);
            Engine.Wake(this);
            return c;
        }

        /// <summary>Calls the parameterless method of that name on every MonoBehaviour of this object.</summary>
        public void SendMessage(string methodName) { Engine.SendMessage(this, methodName, false); }

        /// <summary>"a/b/c" walks from the root "a"; a plain name searches all active objects.
        /// Null when the object or an ancestor is inactive.</summary>
        public static GameObject Find(string name) { return Engine.FindPath(name, true, true); }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            var all = FindGameObjectsWithTag(tag);
            return all.Length > 0 ? all[0] : null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            var found = new List<GameObject>();
            foreach (var g in Engine.ActiveObjects()) if (g.m_tag == tag) found.Add(g);
            return found.ToArray();
        }
    }

    public class Transform : Component
    {
        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
        public Quaternion rotation { get; set; } = Quaternion.identity;

        /// <summary>Relative path lookup; finds inactive children too.</summary>
        public Transform Find(string n)
        {
            var g = Engine.Walk(go, n.Split('/'), 0, true, false);
            return g == null ? null : g.transform;
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Engine.Reparent(go, parent == null ? null : parent.go);
        }

        List<GameObject> Siblings
        {
            get { return go.parent != null ? go.parent.children : (go.sceneRoot ? Engine.roots : null); }
        }

        public void SetAsFirstSibling() { SetSiblingIndex(0); }
        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

        public void SetSiblingIndex(int index)
        {
            var s = Siblings;
            if (s == null || !s.Remove(go)) return;
            s.Insert(Math.Max(0, Math.Min(index, s.Count)), go);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
        public Vector2 anchoredPosition { get; set; }
    }
}
