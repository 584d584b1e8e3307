// Stand-in for the native library's push agent and the push service: subscriptions are lines of
// the server folder's channels.txt, and launch-push.json, when present, is the notification that
// launched the app.
using System.IO;
using UnityEngine;

namespace net.ralnevan.androidsdk.push
{
    public class PushAgent
    {
        private bool _registered;

        public void init(string senderId, AndroidJavaProxy listener)
        {
            _registered = !string.IsNullOrEmpty(senderId);
            if (_registered)
                listener.Invoke("onTaskSucceeded");
            else
                listener.Invoke("onTaskFailed", "No sender id to register with");
        }

        public void subscribe(string[] channels, AndroidJavaProxy listener)
        {
            if (!_registered)
            {
                listener.Invoke("onOperationFailed", new object[] { channels, "Not registered for push" });
                return;
            }
            foreach (var channel in channels)
                SdkMain.Append("channels.txt", channel);
            listener.Invoke("onOperationSucceeded", new object[] { channels });
        }

        public bool wasStartedByPush()
        {
            return File.Exists(SdkMain.PathOf("launch-push.json"));
        }

        public string getPushNotificationMessage()
        {
            return wasStartedByPush() ? File.ReadAllText(SdkMain.PathOf("launch-push.json")) : null;
        }
    }
}
