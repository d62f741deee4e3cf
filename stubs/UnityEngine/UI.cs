// Stand-in for the Unity engine: UnityEngine.Events, UnityEngine.EventSystems, UnityEngine.UI,
// and the namespaces the game only names (SceneManagement, Analytics). Nothing is drawn: the
// console (UnityStandIn.GameConsole) reads these components and drives them.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityStandIn;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    /// <summary>A call wired in the editor (UnityStandIn.Editor): kept by Instantiate, with its
    /// target remapped into the copy.</summary>
    [Serializable]
    internal sealed class PersistentCall
    {
        internal Object target;
        internal string method;
        internal object[] args;

        internal MethodInfo Method(Func<ParameterInfo[], bool> accepts)
        {
            for (var t = target.GetType(); t != null; t = t.BaseType)
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == method && accepts(m.GetParameters())) return m;
            return null;
        }

        internal void Invoke(object[] callArgs)
        {
            if (Object.Dead(target)) return;
            int n = callArgs == null ? 0 : callArgs.Length;
            var m = Method(p => p.Length == n);
            if (m == null) throw new MissingMethodException(target.GetType().Name, method);
            try { m.Invoke(target, callArgs); }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }

    public abstract class UnityEventBase
    {
        internal List<PersistentCall> persistent = new List<PersistentCall>();
        internal abstract int RuntimeCount { get; }
        internal int ListenerCount { get { return persistent.Count + RuntimeCount; } }
        internal abstract void ClearRuntime();

        /// <summary>Removes the listeners added from code; the editor's calls stay.</summary>
        public void RemoveAllListeners() { ClearRuntime(); }
    }

    public class UnityEvent : UnityEventBase
    {
        [NonSerialized] readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) { calls.Add(call); }
        internal override int RuntimeCount { get { return calls.Count; } }
        internal override void ClearRuntime() { calls.Clear(); }

        /// <summary>Editor calls first, then listeners added from code; an exception stops the rest.</summary>
        internal void Invoke()
        {
            foreach (var p in persistent.ToArray()) p.Invoke(p.args);
            foreach (var c in calls.ToArray()) c();
        }
    }
}

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour { }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        public Color color { get; set; } = Color.white;
        public virtual void SetNativeSize() { }
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        public virtual string text { get; set; } = "";
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1f;
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
        internal List<PersistentCall> setCalls = new List<PersistentCall>(); // Editor.OnSet
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }
    }

    /// <summary>Group membership (Toggle.group is not used by the game): a Toggle belongs to the
    /// ToggleGroup held by its parent object. Turning one on turns its group's others off.</summary>
    public class Toggle : Selectable
    {
        bool m_IsOn;
        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                m_IsOn = value;
                var p = go == null ? null : go.parent;
                if (!value || p == null || !p.components.Exists(c => c is ToggleGroup)) return;
                foreach (var sibling in p.children)
                    foreach (var c in sibling.components)
                        if (c is Toggle t && t != this) t.m_IsOn = false;
            }
        }
    }

    public class ToggleGroup : UIBehaviour
    {
        /// <summary>The toggles on the children of this object that are active and on.</summary>
        public IEnumerable<Toggle> ActiveToggles()
        {
            var on = new List<Toggle>();
            foreach (var child in go.children)
                if (child.activeInHierarchy)
                    foreach (var c in child.components)
                        if (c is Toggle t && t.isOn) on.Add(t);
            return on;
        }
    }

    public class Slider : Selectable
    {
        public float value { get; set; }
    }

    public class Scrollbar : Selectable
    {
        public float value { get; set; }
    }

    /// <summary>Setting text also shows it on the child Text named "Text", as Unity's text component does.</summary>
    public class InputField : Selectable
    {
        string m_Text = "";
        public string text
        {
            get { return m_Text; }
            set
            {
                m_Text = value ?? "";
                if (go == null) return;
                var child = transform.Find("Text");
                var shown = child == null ? null : child.GetComponent<Text>();
                if (shown != null) shown.text = m_Text;
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    internal static class Placeholder { }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static bool enabled { get; set; }
        public static bool deviceStatsEnabled { get; set; }
        public static bool limitUserTracking { get; set; }
    }

    public static class PerformanceReporting
    {
        public static bool enabled { get; set; }
    }
}
