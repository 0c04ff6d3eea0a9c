// Stand-in for the app's Android activity (com.unity3d.player.UnityPlayer.currentActivity), the Java side with the
// ads, the channel, the store, exit and cross-promotion. It logs and records each call; GetChannel answers the
// channel that the setting JIGSAW_CHANNEL names; doPay is the store, which answers unpaid: nothing unlocks.
using System;
using System.Collections.Generic;

namespace UnityEngine {

    public static class AndroidActivity {
        public static readonly List<string> Calls = new List<string>();

        internal static object Call(string methodName, object[] args) {
            string call = methodName + "(" + string.Join(",", args) + ")";
            Calls.Add(call);
            Debug.Log("[activity] " + call);
            if (methodName == "GetChannel")
                return Environment.GetEnvironmentVariable("JIGSAW_CHANNEL") ?? "";
            if (methodName == "doPay")
                Debug.Log("[activity] store: unpaid");
            return null;
        }
    }

    public class AndroidJavaObject : IDisposable {
        public void Call(string methodName, params object[] args) { AndroidActivity.Call(methodName, args); }
        public T Call<T>(string methodName, params object[] args) { return (T)AndroidActivity.Call(methodName, args); }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject {
        public AndroidJavaClass(string className) { }
        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject, new() { return new T(); }
    }
}
