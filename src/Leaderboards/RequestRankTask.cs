/*
 * Task for the current player's rank. Its action queries the Java leaderboard on the UI thread and
 * passes a RankListenerProxy that points back at this task.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RalneVan.Leaderboards;
using UnityEngine;

namespace RalneVan.Android.Leaderboards
{
    internal class RequestRankTask : BasicTask<IScore>, IScoreListener
    {
        public RequestRankTask(AndroidJavaObject leaderboard)
        {
            Action = () => SdkAndroid.RunOnUiThread(() => leaderboard.Call("queryPlayerRank", new RankListenerProxy(this)));
        }

        public void OnRequestSucceeded(IEnumerable<IScore> scores)
        {
            // An empty result means there is no rank; FirstOrDefault then finishes successfully
            // with null.
            FinishSuccessfully(scores.FirstOrDefault());
        }

        public void OnRequestFailed(string errorMessage)
        {
            Finish(false, errorMessage);
        }
    }
}
