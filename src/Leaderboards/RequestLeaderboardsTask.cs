/*
 * Completes a leaderboard query. The Java success callback carries no data, so on success the task
 * reads the list from the SDK's leaderboard manager; on failure it finishes with the error text.
 */
using System.Collections.Generic;
using RalneVan.Leaderboards;
using UnityEngine;

namespace RalneVan.Android.Leaderboards
{
    internal class RequestLeaderboardsTask : BasicTask<IEnumerable<ILeaderboard>>, IAsyncTaskListener
    {
        public void OnTaskSucceeded()
        {
            FinishSuccessfully(SdkAndroid.GetLeaderboardManager().GetLeaderboards());
        }

        public void OnTaskFailed(string errorMessage)
        {
            Finish(false, errorMessage);
        }
    }
}
