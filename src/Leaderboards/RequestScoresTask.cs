/*
 * Task for a range of scores by rank. Its action calls queryScores on the UI thread, and the
 * listener callbacks finish the task with the scores or with the error text.
 */
using System;
using System.Collections.Generic;
using RalneVan.Leaderboards;
using UnityEngine;

namespace RalneVan.Android.Leaderboards
{
    internal class RequestScoresTask : BasicTask<IEnumerable<IScore>>, IScoreListener
    {
        public RequestScoresTask(AndroidJavaObject leaderboard, long rankFrom, long rankTo, DateTime? date)
        {
            // The date is converted once here, at construction, and not when the action runs;
            // without a date the Java call receives null.
            var javaDate = date.HasValue ? AndroidHelper.ConvertDateTime(date.Value) : null;
            Action = () => SdkAndroid.RunOnUiThread(() => leaderboard.Call("queryScores", rankFrom, rankTo, javaDate, new ScoreListenerProxy(this)));
        }

        public void OnRequestSucceeded(IEnumerable<IScore> scores)
        {
            FinishSuccessfully(scores);
        }

        public void OnRequestFailed(string errorMessage)
        {
            Finish(false, errorMessage);
        }
    }
}
