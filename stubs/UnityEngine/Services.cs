// Stand-in for the Unity engine: logging, Application, Resources and the assets it gives
// (TextAsset, Sprite, AudioClip), audio, animation, and the yield instructions of coroutines.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityStandIn;

namespace UnityEngine
{
    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public static class Debug
    {
        public static void Log(object message) { Engine.Write(message, LogType.Log, ""); }
        public static void LogError(object message) { Engine.Write(message, LogType.Error, ""); }
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        /// <summary>Setting GAME_DATA_DIR, else save/ under the current directory; created if missing.</summary>
        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Directory.GetCurrentDirectory(), "save");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        public static string version { get { return Engine.Version(); } }

        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }

        /// <summary>Adds a handler called for every log line (Engine.Reset removes them; null removes all).</summary>
        public static void RegisterLogCallback(LogCallback handler)
        {
            if (handler == null) Engine.logCallbacks.Clear(); else Engine.logCallbacks.Add(handler);
        }
    }

    public static class Resources
    {
        /// <summary>TextAsset: ResourcesRoot/path + .csv, .txt or .json (null when missing). Sprite and
        /// AudioClip: a blank placeholder named after the path (art and sound are not shipped).</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            string key = systemTypeInstance.FullName + ":" + path;
            if (Engine.resourceCache.TryGetValue(key, out var cached)) return cached;
            Object found = null;
            if (systemTypeInstance == typeof(Sprite)) found = new Sprite();
            else if (systemTypeInstance == typeof(AudioClip)) found = new AudioClip();
            else if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
            {
                foreach (var ext in new[] { ".csv", ".txt", ".json" })
                {
                    string file = Path.Combine(Engine.ResourcesRoot, path + ext);
                    if (!File.Exists(file)) continue;
                    found = new TextAsset(File.ReadAllText(file, Encoding.UTF8));
                    path = Path.GetFileName(path);
                    break;
                }
            }
            if (found == null) return null;
            found.name = path;
            Engine.resourceCache[key] = found;
            return found;
        }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
    }

    public class TextAsset : Object
    {
        readonly string m_text;
        internal TextAsset(string text) { m_text = text; }
        public string text { get { return m_text; } }
    }

    public sealed class Sprite : Object { internal Sprite() { } }

    public sealed class AudioClip : Object
    {
        internal AudioClip() { }
        public float length { get { return 1f; } }
    }

    /// <summary>Records what it plays; there is no audio device.</summary>
    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        [NonSerialized] bool playing;
        [NonSerialized] internal List<AudioClip> oneShots = new List<AudioClip>();
        public bool isPlaying { get { return playing; } }
        public void Play() { playing = true; }
        public void Stop() { playing = false; }
        public void PlayOneShot(AudioClip clip, float volumeScale) { oneShots.Add(clip); }
    }

    /// <summary>Keeps the parameter values set on it (nothing animates).</summary>
    public sealed class Animator : Behaviour
    {
        internal Dictionary<string, object> values = new Dictionary<string, object>();
        public void SetBool(string name, bool value) { values[name] = value; }
        public void SetInteger(string name, int value) { values[name] = value; }
        public void SetTrigger(string name) { values[name] = true; }
        internal object GetValue(string name) { return values.TryGetValue(name, out var v) ? v : null; }
    }

    public sealed class AnimationEvent
    {
        public float time { get; set; }
        public string functionName { get; set; }
    }

    /// <summary>A clip of a given length whose events call functions by name on the object (the
    /// stand-in lets the start set the length, which Unity derives from the curves).</summary>
    public sealed class AnimationClip : Object
    {
        internal List<AnimationEvent> events = new List<AnimationEvent>();
        public float length { get; set; }
        public void AddEvent(AnimationEvent evt) { events.Add(evt); events.Sort((a, b) => a.time.CompareTo(b.time)); }
    }

    /// <summary>Plays one clip at a time; Engine.Frame fires its events when their time has run.</summary>
    public sealed class Animation : Behaviour
    {
        internal List<string> names = new List<string>();
        internal List<AnimationClip> clips = new List<AnimationClip>();
        [NonSerialized] internal int current = -1, startFrame, fired;

        public void AddClip(AnimationClip clip, string newName)
        {
            int i = names.IndexOf(newName);
            if (i >= 0) clips[i] = clip; else { names.Add(newName); clips.Add(clip); }
        }

        public bool Play() { return clips.Count > 0 && PlayAt(0); }
        public bool Play(string animation) { int i = names.IndexOf(animation); return i >= 0 && PlayAt(i); }

        bool PlayAt(int i)
        {
            if (current == i) return true;
            current = i; startFrame = Engine.frame; fired = 0;
            if (!Engine.playing.Contains(this)) Engine.playing.Add(this);
            return true;
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal System.Collections.IEnumerator routine;
        internal bool done;
        internal int resumeFrame;
        internal Coroutine waitFor;
        internal AsyncOperation op;
        internal Coroutine() { }
    }

    public class AsyncOperation : YieldInstruction
    {
        /// <summary>Called by the coroutine that waits on it, the frame after it yielded.</summary>
        internal virtual void Complete() { }
    }
}
