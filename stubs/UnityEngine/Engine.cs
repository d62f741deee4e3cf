// Stand-in for the Unity engine: the machinery that is not Unity API (namespace UnityStandIn).
// Engine holds the scene, runs the frame loop (life cycle, coroutines, Invoke, animation events,
// Destroy) and the log; Editor wires what the Unity editor would have wired.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UnityStandIn
{
    /// <summary>
    /// Holds the scene as root objects with child lists, and steps it one Frame at a time in a
    /// fixed order: pending Starts, Updates of started components on active objects, coroutines,
    /// due Invokes, animation events, then the Destroys queued during the frame. Game methods are
    /// found by name through a per-type cache and called through Call, which logs an exception
    /// instead of stopping the loop. Log messages go to standard error, the Log list and the
    /// registered callbacks. Reset returns the shared lists and the clock to an empty scene at
    /// frame 0.
    /// </summary>
    public static class Engine
    {
        internal const float Step = 1f / 30f;
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Animation> playing = new List<Animation>();
        internal static readonly List<Application.LogCallback> logCallbacks = new List<Application.LogCallback>();
        internal static readonly Dictionary<string, UnityEngine.Object> resourceCache = new Dictionary<string, UnityEngine.Object>();
        static readonly List<UnityEngine.Object> pendingDestroy = new List<UnityEngine.Object>();
        static readonly List<Tuple<MonoBehaviour, MethodInfo, int>> invokes = new List<Tuple<MonoBehaviour, MethodInfo, int>>();
        static readonly Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo>();
        static readonly TextWriter stderr = new StreamWriter(Console.OpenStandardError(), new UTF8Encoding(false)) { AutoFlush = true };
        static readonly List<string> log = new List<string>();
        static bool inCallback;
        static Assembly gameAssembly;
        internal static int frame;

        /// <summary>The components that GetComponent adds on an open-layout object when absent.</summary>
        internal static readonly HashSet<Type> AutoAdded = new HashSet<Type> {
            typeof(Text), typeof(Image), typeof(Button), typeof(InputField), typeof(Slider), typeof(Scrollbar),
            typeof(Toggle), typeof(ToggleGroup), typeof(Animation), typeof(Animator), typeof(AudioSource) };

        static Engine()
        {
            try { Console.OutputEncoding = new UTF8Encoding(false); } catch (Exception) { }
        }

        /// <summary>
        /// Time moves a fixed 1/30 s per Frame, where Unity's frame time varies; at frame 45, Now
        /// is 1.5.
        /// </summary>
        public static float Now { get { return (float)(frame / 30.0); } }
        public static int Seed { set { UnityEngine.Random.rng = new System.Random(value); } }
        public static string ResourcesRoot { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");
        public static List<string> Log { get { return log; } }

        /// <summary>An empty scene at time 0: old scene objects count as destroyed; queues, log and
        /// log callbacks cleared.</summary>
        public static void Reset()
        {
            foreach (var g in roots.ToArray()) MarkDestroyed(g);
            roots.Clear(); pendingStart.Clear(); coroutines.Clear(); playing.Clear();
            pendingDestroy.Clear(); invokes.Clear(); resourceCache.Clear(); logCallbacks.Clear();
            lock (log) log.Clear();
            frame = 0;
        }

        /// <summary>A prefab asset: kept out of the scene, open layout.</summary>
        public static GameObject Prefab(string name) { return new GameObject(name, false) { openLayout = true }; }

        /// <summary>Marks a static panel: it and its descendants create missing paths on demand.</summary>
        public static void OpenLayout(GameObject go) { go.openLayout = true; }

        public static void Wait(float seconds)
        {
            for (int n = Frames(seconds); n > 0; n--) Frame();
        }

        static int Frames(float seconds) { return Math.Max(0, (int)Math.Ceiling(seconds * 30 - 1e-3)); }

        /// <summary>The Starts due before this frame's Updates (input is handled in the Update
        /// phase, so a touch comes after them too).</summary>
        public static void RunStarts()
        {
            var starts = pendingStart.ToArray();
            pendingStart.Clear();
            foreach (var mb in starts)
            {
                if (mb.destroyed || mb.started) continue;
                if (!mb.go.InScene || !mb.go.activeInHierarchy) { pendingStart.Add(mb); continue; }
                mb.started = true;
                var start = FindMethod(mb.GetType(), "Start");
                if (start == null) continue;
                var result = Call(start, mb);
                if (result is IEnumerator routine) StartCoroutine(mb, routine);
            }
        }

        /// <summary>One frame: pending Starts, Updates, coroutines, Invokes, animation events,
        /// Destroys; then time advances by 1/30 s.</summary>
        public static void Frame()
        {
            RunStarts();

            var updates = new List<MonoBehaviour>();
            foreach (var g in ActiveObjects())
                foreach (var c in g.components)
                    if (c is MonoBehaviour mb && mb.started && FindMethod(mb.GetType(), "Update") != null) updates.Add(mb);
            foreach (var mb in updates)
                if (!mb.destroyed && mb.go.activeInHierarchy && mb.go.InScene) Call(FindMethod(mb.GetType(), "Update"), mb);

            foreach (var co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (UnityEngine.Object.Dead(co.owner) || !co.owner.go.activeInHierarchy) { co.done = true; continue; }
                if (frame < co.resumeFrame || (co.waitFor != null && !co.waitFor.done)) continue;
                if (co.op != null) co.op.Complete();
                StepCoroutine(co);
            }
            coroutines.RemoveAll(c => c.done);

            var due = invokes.FindAll(i => i.Item3 <= frame);
            invokes.RemoveAll(i => i.Item3 <= frame);
            foreach (var i in due) if (!UnityEngine.Object.Dead(i.Item1)) Call(i.Item2, i.Item1);

            foreach (var a in playing.ToArray()) RunAnimation(a);

            for (int i = 0; i < pendingDestroy.Count; i++) DestroyNow(pendingDestroy[i]);
            pendingDestroy.Clear();
            frame++;
        }

        // ---- scene ----

        internal static void NoteType(Type t)
        {
            if (gameAssembly == null && t.Assembly != Serial.EngineAssembly) gameAssembly = t.Assembly;
        }

        /// <summary>The program's version: the assembly of the game's components, else the entry assembly.</summary>
        internal static string Version()
        {
            // Unity takes Application.version from the player settings; here it is the game
            // assembly's informational version cut at '+', else its three-part version.
            var asm = gameAssembly ?? Assembly.GetEntryAssembly();
            if (asm == null) return "1.0";
            var info = asm.GetCustomAttribute<AssemblyInformationalVersionAttribute>();
            if (info != null) { int plus = info.InformationalVersion.IndexOf('+'); return plus >= 0 ? info.InformationalVersion.Substring(0, plus) : info.InformationalVersion; }
            return asm.GetName().Version.ToString(3);
        }

        /// <summary>Active scene objects, depth first in sibling order.</summary>
        internal static List<GameObject> ActiveObjects()
        {
            var all = new List<GameObject>();
            foreach (var r in roots.ToArray()) Collect(r, all);
            return all;
        }

        static void Collect(GameObject g, List<GameObject> all)
        {
            if (!g.activeSelf || g.destroyed) return;
            all.Add(g);
            foreach (var c in g.children) Collect(c, all);
        }

        /// <summary>Awake for the components of an active scene object and its active children.</summary>
        internal static void Wake(GameObject g)
        {
            if (g != null && !g.destroyed && g.InScene && g.activeInHierarchy) WakeTree(g);
        }

        static void WakeTree(GameObject g)
        {
            foreach (var c in g.components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.awoken || mb.destroyed) continue;
                mb.awoken = true;
                pendingStart.Add(mb);
                var awake = FindMethod(mb.GetType(), "Awake");
                if (awake != null) Call(awake, mb);
            }
            foreach (var child in g.children.ToArray()) if (child.activeSelf) WakeTree(child);
        }

        internal static void Reparent(GameObject g, GameObject parent)
        {
            for (var p = parent; p != null; p = p.parent) if (p == g) return;
            if (g.parent != null) g.parent.children.Remove(g); else roots.Remove(g);
            g.parent = parent;
            g.sceneRoot = parent == null;
            if (parent == null) roots.Add(g); else parent.children.Add(g);
            Wake(g);
            StopInactiveCoroutines();
        }

        /// <summary>
        /// Prefers an active child of the name over an earlier inactive one, where Unity's
        /// Transform.Find takes the first match in sibling order, active or not.
        /// </summary>
        static GameObject Child(GameObject g, string name)
        {
            GameObject first = null;
            foreach (var c in g.children)
            {
                if (c.destroyed || c.name != name) continue;
                if (c.activeSelf) return c;
                if (first == null) first = c;
            }
            return first;
        }

        /// <summary>Follows path segments from an object. Missing segments are created where the
        /// object is open layout (if create); with requireActive, an inactive object ends the walk.</summary>
        internal static GameObject Walk(GameObject g, string[] segments, int start, bool create, bool requireActive)
        {
            for (int i = start; i < segments.Length && g != null; i++)
            {
                if (segments[i].Length == 0) continue;
                var next = Child(g, segments[i]);
                if (next == null && create && g.Open)
                {
                    next = new GameObject(segments[i], false);
                    Reparent(next, g);
                }
                if (next != null && requireActive && !next.activeSelf) return null;
                g = next;
            }
            return g;
        }

        /// <summary>GameObject.Find's lookup; the console uses it with create = requireActive = false.</summary>
        internal static GameObject FindPath(string path, bool create, bool requireActive)
        {
            if (string.IsNullOrEmpty(path)) return null;
            path = path.Trim('/');
            if (path.IndexOf('/') < 0)
            {
                foreach (var g in ActiveObjects()) if (g.name == path) return g;
                if (requireActive) return null;
                foreach (var r in roots) { var g = Search(r, path); if (g != null) return g; }
                return null;
            }
            var segments = path.Split('/');
            GameObject root = null;
            foreach (var r in roots)
                if (r.name == segments[0] && !r.destroyed && (root == null || (!root.activeSelf && r.activeSelf))) root = r;
            if (root == null || (requireActive && !root.activeSelf)) return null;
            var found = Walk(root, segments, 1, create, requireActive);
            return found != null && (!requireActive || found.activeInHierarchy) ? found : null;
        }

        static GameObject Search(GameObject g, string name)
        {
            if (g.name == name) return g;
            foreach (var c in g.children) { var f = Search(c, name); if (f != null) return f; }
            return null;
        }

        internal static void QueueDestroy(UnityEngine.Object obj)
        {
            if (!UnityEngine.Object.Dead(obj) && !pendingDestroy.Contains(obj)) pendingDestroy.Add(obj);
        }

        static void DestroyNow(UnityEngine.Object obj)
        {
            if (UnityEngine.Object.Dead(obj)) return;
            if (obj is GameObject g)
            {
                if (g.parent != null) g.parent.children.Remove(g); else roots.Remove(g);
                g.parent = null;
                MarkDestroyed(g);
            }
            else if (obj is Component c)
            {
                // Destroying a Transform is ignored here without a message, where Unity logs an
                // error.
                if (c is Transform) return;
                c.go.components.Remove(c);
                c.destroyed = true;
            }
            else obj.destroyed = true;
        }

        static void MarkDestroyed(GameObject g)
        {
            g.destroyed = true;
            foreach (var c in g.components) c.destroyed = true;
            foreach (var child in g.children) MarkDestroyed(child);
        }

        // ---- calls by name, coroutines, Invoke, animation ----

        /// <summary>A parameterless instance method declared by the game's class or its bases (any visibility).</summary>
        internal static MethodInfo FindMethod(Type type, string name)
        {
            // Only parameterless methods are found. SendMessage and animation events therefore
            // never reach a method that takes an argument, which Unity would call, and such an
            // event is logged as having no receiver.
            var key = Tuple.Create(type, name);
            if (methods.TryGetValue(key, out var found)) return found;
            for (var t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length == 0 && !m.IsGenericMethodDefinition) { found = m; break; }
            methods[key] = found;
            return found;
        }

        /// <summary>Calls a game method; an exception is logged and the loop goes on.</summary>
        internal static object Call(MethodInfo m, object target, params object[] args)
        {
            try { return m.Invoke(target, args.Length == 0 ? null : args); }
            catch (Exception e) { LogException(e); return null; }
        }

        internal static void SendMessage(GameObject g, string name, bool animationEvent)
        {
            bool received = false;
            foreach (var c in g.components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
                var m = FindMethod(mb.GetType(), name);
                if (m == null) continue;
                received = true;
                Call(m, mb);
            }
            if (!received)
                Debug.LogError(animationEvent ? "AnimationEvent '" + name + "' on object '" + g.name + "' has no receiver!"
                                              : "SendMessage " + name + " has no receiver!");
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) throw new ArgumentNullException("routine");
            if (!owner.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(co);
            StepCoroutine(co);
            return co;
        }

        static void StepCoroutine(Coroutine co)
        {
            bool more;
            co.waitFor = null;
            co.op = null;
            try { more = co.routine.MoveNext(); }
            catch (Exception e) { LogException(e); more = false; }
            if (!more) { co.done = true; return; }
            // Any yield not matched below, WaitForEndOfFrame among them, resumes on the next
            // frame, where Unity resumes WaitForEndOfFrame at the end of the same frame.
            co.resumeFrame = frame + 1;
            switch (co.routine.Current)
            {
                case WaitForSeconds w: co.resumeFrame = frame + Math.Max(1, Frames(w.seconds)); break;
                case Coroutine c: co.waitFor = c; break;
                case IEnumerator nested: co.waitFor = StartCoroutine(co.owner, nested); break;
                case AsyncOperation op: co.op = op; break;
            }
        }

        internal static void StopInactiveCoroutines()
        {
            foreach (var co in coroutines)
                if (UnityEngine.Object.Dead(co.owner) || !co.owner.go.activeInHierarchy) co.done = true;
        }

        internal static void QueueInvoke(MonoBehaviour target, string name, float delay)
        {
            var m = FindMethod(target.GetType(), name);
            if (m == null) { Debug.LogError("Trying to Invoke method: " + target.GetType().Name + "." + name + " couldn't be called."); return; }
            invokes.Add(Tuple.Create(target, m, frame + Frames(delay)));
        }

        /// <summary>Fires the events whose time has run; at the clip's end fires the rest and stops.</summary>
        static void RunAnimation(Animation a)
        {
            if (UnityEngine.Object.Dead(a) || a.current < 0) { playing.Remove(a); return; }
            if (!a.go.InScene || !a.go.activeInHierarchy) return;
            int current = a.current, startFrame = a.startFrame;
            var clip = a.clips[current];
            float elapsed = (frame - startFrame) / 30f + 1e-3f;
            bool ended = elapsed >= clip.length;
            var events = clip.events.ToArray();
            while (a.fired < events.Length && (ended || events[a.fired].time <= elapsed))
            {
                SendMessage(a.go, events[a.fired++].functionName, true);
                if (a.current != current || a.startFrame != startFrame) return; // an event played another clip
            }
            if (ended) { a.current = -1; playing.Remove(a); }
        }

        // ---- log ----

        internal static void LogException(Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            Write(e.GetType().Name + ": " + e.Message, LogType.Exception, e.StackTrace ?? "");
        }

        /// <summary>Standard error (UTF-8), Engine.Log and the registered log callbacks.</summary>
        internal static void Write(object message, LogType type, string stackTrace)
        {
            string line = message == null ? "Null" : message.ToString();
            lock (log) log.Add(line);
            lock (stderr)
            {
                stderr.WriteLine(line);
                if (type == LogType.Exception && stackTrace.Length > 0) stderr.WriteLine(stackTrace);
            }
            if (inCallback) return;
            inCallback = true;
            try
            {
                foreach (var cb in logCallbacks.ToArray())
                    try { cb(line, stackTrace, type); } catch (Exception e) { lock (stderr) stderr.WriteLine("log callback failed: " + e.Message); }
            }
            finally { inCallback = false; }
        }
    }

    /// <summary>What the Unity editor wires in the scene and prefabs. These calls are "persistent":
    /// Instantiate copies them with targets inside the copied tree remapped.</summary>
    public static class Editor
    {
        /// <summary>Adds a call of target.method(args) to the button's onClick (runs before listeners added from code).</summary>
        public static void OnClick(Button button, UnityEngine.Object target, string method, params object[] args)
        {
            args = args ?? new object[0];
            var call = new PersistentCall { target = target, method = method, args = args };
            if (call.Method(p => p.Length == args.Length) == null)
                throw new ArgumentException(target.GetType().Name + " has no method " + method + " taking " + args.Length + " argument(s)");
            button.onClick.persistent.Add(call);
        }

        /// <summary>Adds a call run by the console's `set` on that InputField, Slider or Toggle: the
        /// method takes no parameter, or one string/float/bool/int parameter given the value set.</summary>
        public static void OnSet(Component control, UnityEngine.Object target, string method)
        {
            if (!(control is InputField || control is Slider || control is Toggle))
                throw new ArgumentException("OnSet needs an InputField, Slider or Toggle, not " + control.GetType().Name);
            var call = new PersistentCall { target = target, method = method };
            if (call.Method(SetParameters) == null)
                throw new ArgumentException(target.GetType().Name + " has no method " + method + " taking nothing or one string/float/bool/int");
            ((Selectable)control).setCalls.Add(call);
        }

        internal static bool SetParameters(ParameterInfo[] p)
        {
            return p.Length == 0 || (p.Length == 1 && (p[0].ParameterType == typeof(string) || p[0].ParameterType == typeof(float)
                || p[0].ParameterType == typeof(bool) || p[0].ParameterType == typeof(int)));
        }
    }
}
