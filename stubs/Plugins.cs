// Stand-ins for the plug-ins the game calls: iTween (each tween sets its end value at once), Umeng analytics
// (logs and records each call), the device's native dialog (keeps the open dialog so that the host's part can
// press either button) and the cross-promotion module Push (puts an item or a list object under itemParent).
using System;
using System.Collections.Generic;
using UnityEngine;

public static class iTween {
    public static void MoveTo(GameObject target, Vector3 position, float time) { target.transform.position = position; }
    public static void ScaleTo(GameObject target, Vector3 scale, float time) { target.transform.localScale = scale; }
    public static void RotateTo(GameObject target, Vector3 rotation, float time) { target.transform.eulerAngles = rotation; }
}

namespace Umeng {

    public static class Analytics {
        public static readonly List<string> Calls = new List<string>();

        static void Record(string call) {
            Calls.Add(call);
            Debug.Log("[analytics] " + call);
        }

        public static void StartWithAppKeyAndChannelId(string appKey, string channelId) { Record("Start(" + channelId + ")"); }
        public static void EnableActivityDurationTrack(bool value) { Record("EnableActivityDurationTrack(" + value + ")"); }
        public static void PageBegin(string pageName) { Record("PageBegin(" + pageName + ")"); }
        public static void PageEnd(string pageName) { Record("PageEnd(" + pageName + ")"); }
        public static void Event(string eventId) { Record("Event(" + eventId + ")"); }
    }
}

namespace TheNextFlow.UnityPlugins {

    public static class MobileNativePopups {
        public static string title, message, accept, cancel;
        public static Action onAccept, onCancel;

        /// <summary>
        /// Nothing is shown and neither callback runs here; in a real native dialog a button press
        /// calls one of them.
        /// </summary>
        public static void OpenAlertDialog(string title, string message, string accept, string cancel, Action onAccept, Action onCancel) {
            MobileNativePopups.title = title;
            MobileNativePopups.message = message;
            MobileNativePopups.accept = accept;
            MobileNativePopups.cancel = cancel;
            MobileNativePopups.onAccept = onAccept;
            MobileNativePopups.onCancel = onCancel;
            Debug.Log("[dialog] " + title + ": " + message + " [" + accept + "] [" + cancel + "]");
        }
    }
}

namespace Push {

    public class PushController : MonoBehaviour {
        public static PushController instance;
        public GameObject itemParent;

        void Awake() {
            instance = this;
        }

        public void CreateItem(Vector3 position, float scale) {
            Create("PushItem", position, scale);
        }

        public void CreateList(int y, float scale) {
            Create("PushList", new Vector3(0, y, 0), scale);
        }

        void Create(string name, Vector3 position, float scale) {
            GameObject created = new GameObject(name, typeof(RectTransform));
            created.transform.SetParent(itemParent.transform, false);
            created.transform.localPosition = position;
            created.transform.localScale = new Vector3(scale, scale, 1);
            Debug.Log("[push] " + name + " at " + position);
        }
    }
}
