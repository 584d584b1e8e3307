/*
 * Forwards leaderboard requests to a Java manager object. Queries and score reports become tasks
 * whose action calls the manager on the UI thread with a proxy that completes the task. A
 * successful query is followed by a synchronous GetLeaderboards read of the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RalneVan.Leaderboards;
using UnityEngine;

namespace RalneVan.Android.Leaderboards
{
    internal sealed class LeaderboardManager : ILeaderboardManager
    {
        private readonly AndroidJavaObject _manager;

        public LeaderboardManager(AndroidJavaObject manager)
        {
            _manager = manager;
        }

        public ITask<IEnumerable<ILeaderboard>> RequestLeaderboards()
        {
            var task = new RequestLeaderboardsTask();
            task.Action = () =>
                SdkAndroid.RunOnUiThread(
                    () => _manager.Call("queryLeaderboards", new AsyncTaskListenerProxy(task)));
            task.Start();
            return task;
        }

        public IEnumerable<ILeaderboard> GetLeaderboards()
        {
            var leaderboards = _manager.Call<AndroidJavaObject>("getLeaderboards");
            // ToArray builds every Leaderboard wrapper now, before the array handle is released; a
            // lazy sequence would construct new wrappers, with fresh JNI calls, on every
            // enumeration.
            var result =
                AndroidJNIHelper.ConvertFromJNIArray<AndroidJavaObject[]>(leaderboards.GetRawObject())
                    .Select(x => new Leaderboard(x))
                    .ToArray();
            leaderboards.Dispose();
            return result;
        }

        public ITask ReportScoreToLeaderboards(float score, IEnumerable<ILeaderboard> leaderboards)
        {
            // The Java objects are collected before the task starts, so an ILeaderboard that is
            // not this Leaderboard class makes Cast throw InvalidCastException here at the call,
            // not inside the task.
            var javaLeaderboards = leaderboards.Cast<Leaderboard>().Select(x => x.Internal).ToArray();
            var task = new AsyncTask();
            task.Action = () => SdkAndroid.RunOnUiThread(() =>
                    _manager.Call("reportScoreToLeaderboards", score, javaLeaderboards, new AsyncTaskListenerProxy(task)));
            return task.Start();
        }
    }
}
