/*
 * Adapts the Java PingListener to an IPingListener, converting the response with PingResponse and
 * posting each result through MessageQueue.
 */
using System;
using RalneVan.Reachability;
using UnityEngine;

namespace RalneVan.Android.Reachability
{
    internal class PingListenerProxy : AndroidJavaProxy
    {
        private readonly IPingListener _listener;

        public PingListenerProxy(IPingListener listener)
            : base("net.ralnevan.androidsdk.reachability.PingListener")
        {
            _listener = listener;
        }

        public override AndroidJavaObject Invoke(String methodName, AndroidJavaObject[] javaArgs )
        {
            Log.D("Invoke: " + methodName);
            if (methodName == "onPingSucceeded")
            {
                // FromAndroidJavaObject returns null for a null Java response, so the listener can
                // receive null on success.
                IPingResponse resp = PingResponse.FromAndroidJavaObject(javaArgs[0]);
                MessageQueue.Instance.PostAction(() => _listener.OnPingSucceeded(resp));
            }
            else if (methodName == "onPingFailed")
            {
                String message = javaArgs[0].Call<String>("toString");
                MessageQueue.Instance.PostAction(() => _listener.OnPingFailed(message));
            }
            // Method names other than the two ping callbacks fall through with no log entry and
            // return null.
            return null;
        }
    }
}
