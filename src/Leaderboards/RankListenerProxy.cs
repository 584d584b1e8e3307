/*
 * Adapts the Java rank callbacks to an IScoreListener. It converts the arguments inside Invoke and
 * posts the listener call to MessageQueue instead of calling it directly.
 */
using RalneVan.Leaderboards;
using UnityEngine;

namespace RalneVan.Android.Leaderboards
{
    public class RankListenerProxy : AndroidJavaProxy
    {
        private readonly IScoreListener _listener;

        public RankListenerProxy(IScoreListener listener)
            : base("net.ralnevan.androidsdk.leaderboards.RankListener")
        {
            _listener = listener;
        }

        public override AndroidJavaObject Invoke(string methodName, AndroidJavaObject[] javaArgs)
        {
            Log.D("Invoke: " + methodName);
            if (methodName == "onQueryRankSucceeded")
            {
                // The score is read from the second argument. A null Java score becomes an empty
                // list, which RequestRankTask turns into a null result.
                var score = Score.FromAndroidJavaObject(javaArgs[1]);
                if (score != null)
                    MessageQueue.Instance.PostAction(() => _listener.OnRequestSucceeded(new[] {score}));
                else
                    MessageQueue.Instance.PostAction(() => _listener.OnRequestSucceeded(new IScore[0]));
            }
            else if (methodName == "onQueryRankFailed")
            {
                // The text is read now, so the posted action holds only a string and no Java
                // reference.
                var message = javaArgs[1].Call<string>("toString");
                MessageQueue.Instance.PostAction(() => _listener.OnRequestFailed(message));
            }
            return null;
        }
    }
}
