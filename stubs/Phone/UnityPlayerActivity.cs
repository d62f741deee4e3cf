// Stand-in for the phone side of the game (the Android activity behind AndroidJavaClass): the
// rewarded-video ad network, the analytics events and the package manager. There is no phone, ad
// network or analytics service here: a video loads and plays at once and reports its reward, events
// are kept in a list and logged, and no other package is installed.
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
            callback.Invoke("callback", new object[] { rewardName });
            callback.Invoke("callback", new object[] { rewardName + "Close" });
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

    public class PackageManager
    {
        /// <summary>No package is installed on this phone: every look-up fails as Android's does.</summary>
        public object getPackageInfo(string packageName, int flags)
        {
            throw new Exception("NameNotFoundException: " + packageName);
        }
    }
}
