/*
 * Declares leaderboards: the manager fetches the boards through a task, returns them and reports
 * one score to several boards at once. Each board gives its time scope, sort order and settings,
 * and fetches the player's best score or the scores in a range of ranks.
 */
using System;
using System.Collections.Generic;

namespace RalneVan.Leaderboards
{
	public enum TimeScope
	{
		Day,
		Week,
		AllTime
	}

	public enum SortOrder
	{
		Ascending,
		Descending
	}

	public interface ILeaderboardManager
	{
		ITask<IEnumerable<ILeaderboard>> RequestLeaderboards();

		IEnumerable<ILeaderboard> GetLeaderboards();

		ITask ReportScoreToLeaderboards(float score, IEnumerable<ILeaderboard> leaderboards);
	}

	public interface ILeaderboard
	{
		string Identifier { get; }
		string Title { get; }
		TimeScope Scope { get; }
		SortOrder SortOrder { get; }
		bool FriendsOnly { get; }
		int SafeTime { get; }
		string TimeZone { get; }

		ITask<IScore> RequestBestPlayerScore();

		ITask<IEnumerable<IScore>> RequestScores(long rankFrom, long rankTo);
	}

	public interface IScore
	{
		string Player { get; }
		string PlayerUid { get; }
		float Value { get; }
		long Rank { get; }
		DateTime Date { get; }
		string AvatarURL { get; }
		string AvatarThumbURL { get; }
	}
}
