/*
 * Wraps a Java leaderboard object as an ILeaderboard. The constructor reads all descriptive fields
 * once, so later changes on the Java side are not seen. The score queries build tasks that keep
 * the Java object and call it on the UI thread; both methods start their task before returning it.
 */
using System.Collections.Generic;
using RalneVan.Impl.Leaderboards;
using RalneVan.Leaderboards;
using UnityEngine;

namespace RalneVan.Android.Leaderboards
{
    internal sealed class Leaderboard : LeaderboardBase, ILeaderboard
    {
        private static AndroidEnum<TimeScope> _timeScopeEnum;

        private readonly AndroidJavaObject _leaderboard;

        public Leaderboard(AndroidJavaObject leaderboard)
        {
            _leaderboard = leaderboard;
            Identifier = _leaderboard.Call<string>("getIdentifier");
            Title = _leaderboard.Call<string>("getTitle");
            Scope = AndroidHelper.FromAndroidEnum<TimeScope>(_leaderboard.Call<AndroidJavaObject>("getScope"));
            SortOrder = AndroidHelper.FromAndroidEnum<SortOrder>(_leaderboard.Call<AndroidJavaObject>("getSortOrder"));
            FriendsOnly = _leaderboard.Call<bool>("getFriendsOnly");
            SafeTime = _leaderboard.Call<int>("getSafeTime");
            // TimeZone holds the Java time zone's ID string, not a managed time zone object.
            TimeZone = _leaderboard.Call<AndroidJavaObject>("getTimeZone").Call<string>("getID");
        }

        /// <summary>
        /// Exposed so LeaderboardManager can pass the Java object back when reporting scores.
        /// </summary>
        public AndroidJavaObject Internal
        {
            get { return _leaderboard; }
        }

        public ITask<IScore> RequestBestPlayerScore()
        {
            var task = new RequestRankTask(_leaderboard);
            task.Start();
            return task;
        }

        public ITask<IEnumerable<IScore>> RequestScores(long rankFrom, long rankTo)
        {
            // Passes no date; RequestScoresTask converts a date only when one is given and
            // otherwise sends null.
            var task = new RequestScoresTask(_leaderboard, rankFrom, rankTo, null);
            task.Start();
            return task;
        }

        string ILeaderboard.Identifier
        {
            get { return Identifier; }
        }
    }
}
