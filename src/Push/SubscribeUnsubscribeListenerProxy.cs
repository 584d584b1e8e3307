/*
 * Adapts the Java SubscribeUnsubscribeListener to an IAsyncTaskListener, posting success or
 * failure through MessageQueue instead of calling the listener inside Invoke.
 */
using System;
using UnityEngine;

namespace RalneVan.Android.Push
{
    internal class SubscribeUnsubscribeListenerProxy : AndroidJavaProxy
    {
        private readonly IAsyncTaskListener _listener;

        public SubscribeUnsubscribeListenerProxy(IAsyncTaskListener listener)
            : base("net.ralnevan.androidsdk.push.SubscribeUnsubscribeListener")
        {
            _listener = listener;
        }

        public override AndroidJavaObject Invoke(String methodName, AndroidJavaObject[] javaArgs )
        {
            Log.D("Invoke: " + methodName);
            if (methodName == "onOperationSucceeded")
            {
                MessageQueue.Instance.PostAction(() => _listener.OnTaskSucceeded());
            }
            else if (methodName == "onOperationFailed")
            {
                // The failure text comes from the second Java argument. It is read here, before
                // posting, so the posted action captures only the resulting string.
                String message = javaArgs[1].Call<String>("toString");
                MessageQueue.Instance.PostAction(() => _listener.OnTaskFailed(message));
            }
            else
            {
                Log.E("Unknown method called: " + methodName);
            }
            return null;
        }
    }
}
