/*
 * Tests the leaderboard manager against leaderboards.txt and scores.txt in the server folder. The
 * constructor writes the two test users, deletes earlier scores so each test starts with empty
 * boards, and defines three boards. Scores are reported by logging in with a user's Facebook token
 * and sending several values. Reading them back shows that only each player's best value counts,
 * and that the board's sort order decides which value is best.
 */
using System.IO;
using System.Linq;
using RalneVan.Leaderboards;
using Xunit;

namespace RalneVan.Android.Tests
{
    public class LeaderboardTests
    {
        private readonly ILeaderboardManager _manager;

        public LeaderboardTests()
        {
            Server.Users();
            File.Delete(Path.Combine(Server.Folder, "scores.txt"));
            // Fields are id|title|scope|sort order|friends only|safe time|time zone. The first
            // test reads them back as enum names and parsed values.
            File.WriteAllLines(Path.Combine(Server.Folder, "leaderboards.txt"), new[] {
                "points|Most points|ALLTIME|DESCENDING|false|0|UTC",
                "speed|Fastest lap|WEEK|ASCENDING|true|30|Europe/Paris",
                "daily|Today|DAY|DESCENDING|false|5|UTC"
            });
            _manager = SdkAndroid.GetLeaderboardManager();
        }

        [Fact]
        public void LeaderboardsComeFromTheServer()
        {
            var boards = Server.Wait(_manager.RequestLeaderboards()).Result.ToList();
            Assert.Equal(new[] { "points", "speed", "daily" }, boards.Select(b => b.Identifier));
            var speed = boards[1];
            Assert.Equal("Fastest lap|Week|Ascending|True|30|Europe/Paris",
                string.Join("|", speed.Title, speed.Scope, speed.SortOrder, speed.FriendsOnly, speed.SafeTime, speed.TimeZone));
        }

        [Fact]
        public void ScoresRankEachPlayersBestBySortOrder()
        {
            // Take(2) keeps points and speed, so the daily board gets no scores.
            var boards = Server.Wait(_manager.RequestLeaderboards()).Result.Take(2).ToList();
            var login = SdkAndroid.GetLoginManager();
            login.Logout();
            Assert.Equal("Nobody is logged in", Server.Wait(_manager.ReportScoreToLeaderboards(1, boards)).ErrorMessage);
            Report("tok-ann", boards, 30, 25);
            Report("tok-bob", boards, 20, 10);

            Assert.Equal(new[] { "1 annie 30", "2 bobby 20" }, Ranks(boards[0], 1, 10));
            // speed sorts ascending, so bobby's 10 ranks above annie's best of 25, not her 30.
            Assert.Equal(new[] { "1 bobby 10", "2 annie 25" }, Ranks(boards[1], 1, 2));
            // Asking for ranks 2 to 5 returns only rank 2, because just two players have scores.
            Assert.Equal(new[] { "2 bobby 20" }, Ranks(boards[0], 2, 5));

            // bobby logged in last, so he is the current player, and his best on points is 20 at
            // rank 2.
            var best = Server.Wait(boards[0].RequestBestPlayerScore()).Result;
            Assert.Equal("u2 bobby 20 2", best.PlayerUid + " " + best.Player + " " + best.Value + " " + best.Rank);
            var daily = _manager.GetLeaderboards().Last();
            Assert.Null(Server.Wait(daily.RequestBestPlayerScore()).Result);
        }

        private void Report(string token, System.Collections.Generic.IEnumerable<ILeaderboard> boards, params float[] scores)
        {
            Server.Wait(SdkAndroid.GetLoginManager().LoginWithFacebook(token));
            foreach (var score in scores)
                Assert.False(Server.Wait(_manager.ReportScoreToLeaderboards(score, boards)).IsFailed());
        }

        private static string[] Ranks(ILeaderboard board, long from, long to)
        {
            return Server.Wait(board.RequestScores(from, to)).Result.Select(s => s.Rank + " " + s.Player + " " + s.Value).ToArray();
        }
    }
}
