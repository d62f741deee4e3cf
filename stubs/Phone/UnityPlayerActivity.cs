// Stand-in for the phone side of the game (the Android activity behind AndroidJavaClass): the
// rewarded-video ad network, the analytics events and the package manager. There is no phone, ad
// network or analytics service here: a video loads at once and plays at once; its reports (the
// reward, then the close) come on the next frame, after the game's call has returned, as the
// phone's own thread would send them. Events are kept in a list and logged, and no other package
// is installed.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PhoneStandIn
{
    public class UnityPlayerActivity
    {
        static UnityPlayerActivity current = new UnityPlayerActivity();

        // com.unity3d.player.UnityPlayer.currentActivity
        public static UnityPlayerActivity currentActivity { get { return current; } }

        /// <summary>Analytics events sent, as "id label" or "id name=value".</summary>
        public static List<string> Events = new List<string>();

        /// <summary>Videos loaded and not yet shown: slot id to the name the reward is reported under.</summary>
        readonly Dictionary<string, string> loaded = new Dictionary<string, string>();

        PhoneReports reports;

        /// <summary>Registers the Java class names that the game looks up.</summary>
        public static void Install()
        {
            UnityStandIn.Java.Register("com.QuaroBex.GameMaker.UnityPlayerActivity", typeof(UnityPlayerActivity));
            UnityStandIn.Java.Register("com.unity3d.player.UnityPlayer", typeof(UnityPlayerActivity));
            current = new UnityPlayerActivity();
            Events.Clear();
        }

        public static UnityPlayerActivity getCurrInstance()
        {
            return current;
        }

        public void loadRewardVideo(string codeId, string rewardName, AndroidJavaProxy callback)
        {
            loaded[codeId] = rewardName;
            callback.Invoke("callback", new object[] { "Success" });
        }

        /// <summary>Plays a loaded video to its end: reports the reward, then the close.</summary>
        public void showRewardVideo(string codeId, AndroidJavaProxy callback)
        {
            string rewardName;
            if (!loaded.TryGetValue(codeId, out rewardName))
            {
                callback.Invoke("callback", new object[] { "Fail" });
                return;
            }
            loaded.Remove(codeId);
            if (reports == null)
            {
                reports = new GameObject("PhoneStandIn").AddComponent<PhoneReports>();
            }
            reports.Queue(callback, rewardName);
            reports.Queue(callback, rewardName + "Close");
        }

        public void SetYMEvent(string eventId, string label)
        {
            Events.Add(eventId + " " + label);
            Debug.Log("YMEvent " + eventId + " " + label);
        }

        public void SetYMEventWithPara(string eventId, string paraName, string para)
        {
            Events.Add(eventId + " " + paraName + "=" + para);
            Debug.Log("YMEvent " + eventId + " " + paraName + "=" + para);
        }

        public PackageManager getPackageManager()
        {
            return new PackageManager();
        }
    }

    /// <summary>Sends the queued reports to the game in the next frame, each on its own.</summary>
    public class PhoneReports : MonoBehaviour
    {
        readonly List<KeyValuePair<AndroidJavaProxy, string>> queue = new List<KeyValuePair<AndroidJavaProxy, string>>();

        internal void Queue(AndroidJavaProxy callback, string code)
        {
            queue.Add(new KeyValuePair<AndroidJavaProxy, string>(callback, code));
        }

        void Update()
        {
            var due = queue.ToArray();
            queue.Clear();
            foreach (var report in due)
            {
                try
                {
                    report.Key.Invoke("callback", new object[] { report.Value });
                }
                catch (Exception e)
                {
                    Debug.LogError(e.GetType().Name + ": " + e.Message);
                }
            }
        }
    }

    public class PackageManager
    {
        /// <summary>No package is installed on this phone: every look-up fails as Android's does.</summary>
        public object getPackageInfo(string packageName, int flags)
        {
            throw new Exception("NameNotFoundException: " + packageName);
        }
    }
}
