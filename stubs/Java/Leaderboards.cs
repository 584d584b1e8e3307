// Stand-in for the native library's leaderboards and the score server: the boards are the server
// folder's leaderboards.txt, the reported scores are lines of scores.txt.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using net.ralnevan.androidsdk.common;
using UnityEngine;

namespace java.util
{
    public class TimeZone
    {
        private readonly string _id;

        /// <summary>
        /// Keeps any id as given, where Java gets a zone through TimeZone.getTimeZone, which falls
        /// back to GMT for an id it does not recognise.
        /// </summary>
        public TimeZone(string id)
        {
            _id = id;
        }

        public string getID()
        {
            return _id;
        }
    }
}

namespace net.ralnevan.androidsdk.leaderboards
{
    public enum TimeScope
    {
        DAY,
        WEEK,
        ALLTIME
    }

    public enum SortOrder
    {
        ASCENDING,
        DESCENDING
    }

    public class LeaderboardManager
    {
        private Leaderboard[] _leaderboards = new Leaderboard[0];

        /// <summary>
        /// leaderboards.txt: id|title|scope|sortOrder|friendsOnly|safeTime|timeZoneId
        /// </summary>
        public void queryLeaderboards(AndroidJavaProxy listener)
        {
            var records = SdkMain.Records("leaderboards.txt");
            if (records == null)
            {
                listener.Invoke("onTaskFailed", "No leaderboards in " + SdkMain.Folder);
                return;
            }
            _leaderboards = records.Select(f => new Leaderboard(f)).ToArray();
            listener.Invoke("onTaskSucceeded");
        }

        public Leaderboard[] getLeaderboards()
        {
            return _leaderboards;
        }

        /// <summary>
        /// Adds leaderboardId|playerUid|player|value|date to scores.txt for the logged-in player.
        /// </summary>
        public void reportScoreToLeaderboards(float score, Leaderboard[] leaderboards, AndroidJavaProxy listener)
        {
            var player = SdkMain.getLoginManager().getUserProfile();
            if (player == null)
            {
                listener.Invoke("onTaskFailed", "Nobody is logged in");
                return;
            }
            var date = DateHelper.stringFromDate(DateTime.UtcNow);
            foreach (var leaderboard in leaderboards)
                SdkMain.Append("scores.txt", leaderboard.getIdentifier(), player.getUserId(), player.getNick(), score, date);
            listener.Invoke("onTaskSucceeded");
        }
    }

    public class Leaderboard
    {
        private readonly string[] _fields;

        public Leaderboard(string[] fields)
        {
            _fields = fields;
        }

        public string getIdentifier() { return _fields[0]; }
        public string getTitle() { return _fields[1]; }
        public TimeScope getScope() { return (TimeScope) Enum.Parse(typeof(TimeScope), _fields[2], true); }
        public SortOrder getSortOrder() { return (SortOrder) Enum.Parse(typeof(SortOrder), _fields[3], true); }
        public bool getFriendsOnly() { return bool.Parse(_fields[4]); }
        public int getSafeTime() { return int.Parse(_fields[5]); }
        public java.util.TimeZone getTimeZone() { return new java.util.TimeZone(_fields[6]); }

        /// <summary>
        /// Ranks from rankFrom to rankTo, both included; a date keeps the scores of that day only.
        /// </summary>
        public void queryScores(long rankFrom, long rankTo, DateTime? date, AndroidJavaProxy listener)
        {
            if (!SdkMain.Online)
            {
                listener.Invoke("onQueryFailed", "Server folder not reachable");
                return;
            }
            var scores = Ranking(date).Where(s => s.getRank() >= rankFrom && s.getRank() <= rankTo).ToList();
            listener.Invoke("onQuerySucceeded", scores);
        }

        public void queryPlayerRank(AndroidJavaProxy listener)
        {
            var player = SdkMain.getLoginManager().getUserProfile();
            if (player == null)
            {
                listener.Invoke("onQueryRankFailed", this, "Nobody is logged in");
                return;
            }
            listener.Invoke("onQueryRankSucceeded", this, Ranking(null).FirstOrDefault(s => s.getPlayerUid() == player.getUserId()));
        }

        /// <summary>
        /// Each player's best score, the best first by the sort order, ranked from 1.
        /// </summary>
        private IEnumerable<Score> Ranking(DateTime? date)
        {
            var rows = (SdkMain.Records("scores.txt") ?? new string[0][]).Where(f => f[0] == getIdentifier() && (date == null || DateHelper.dateFromString(f[4]).Date == date.Value.Date));
            Func<string[], float> value = f => float.Parse(f[3], CultureInfo.InvariantCulture);
            var sorted = getSortOrder() == SortOrder.DESCENDING ? rows.OrderByDescending(value) : rows.OrderBy(value);
            return sorted.GroupBy(f => f[1]).Select((g, i) => new Score(g.First(), i + 1));
        }
    }

    public class Score
    {
        private readonly string[] _fields;
        private readonly long _rank;

        public Score(string[] fields, long rank)
        {
            _fields = fields;
            _rank = rank;
        }

        public string getPlayerUid() { return _fields[1]; }
        public string getPlayer() { return _fields[2]; }
        public float getValue() { return float.Parse(_fields[3], CultureInfo.InvariantCulture); }
        public DateTime getDate() { return DateHelper.dateFromString(_fields[4]); }
        public long getRank() { return _rank; }
        public string getPlayerAvatarUrl() { return null; }
        public string getPlayerAvatarThumbUrl() { return null; }
    }
}
