/*
 * Adapts Java score-query callbacks to an IScoreListener. The score collection or the error
 * arrives as the first argument and is converted inside Invoke; the listener call is then posted
 * to MessageQueue.
 */
using RalneVan.Leaderboards;
using UnityEngine;

namespace RalneVan.Android.Leaderboards
{
    internal class ScoreListenerProxy : AndroidJavaProxy
    {
        private readonly IScoreListener _listener;

        public ScoreListenerProxy(IScoreListener listener) : base("net.ralnevan.androidsdk.leaderboards.ScoreListener")
        {
            _listener = listener;
        }

        public override AndroidJavaObject Invoke(string methodName, AndroidJavaObject[] javaArgs)
        {
            Log.D("Invoke: " + methodName);
            if (methodName == "onQuerySucceeded")
            {
                // The Java collection is copied to an array and converted element by element with
                // Score.FromAndroidJavaObject before posting.
                var scores = AndroidHelper.ConvertArray(javaArgs[0].Call<AndroidJavaObject>("toArray"),
                    Score.FromAndroidJavaObject);
                MessageQueue.Instance.PostAction(() => _listener.OnRequestSucceeded(scores));
            }
            else if (methodName == "onQueryFailed")
            {
                // Only the message text is captured, so the posted action holds no Java reference.
                var message = javaArgs[0].Call<string>("toString");
                MessageQueue.Instance.PostAction(() => _listener.OnRequestFailed(message));
            }
            else
            {
                Log.E("Unknown method called: " + methodName);
            }
            return null;
        }
    }
}
