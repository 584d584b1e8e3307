/*
 * Holds a leaderboard's and a score's data in properties that only derived classes can set, so a
 * platform class fills them in and callers can only read them. Their names and types match
 * ILeaderboard and IScore, though neither base declares those interfaces.
 */
using System;
using RalneVan.Leaderboards;

namespace RalneVan.Impl.Leaderboards
{
	/// <summary>
	/// The fields a leaderboard describes itself with; each platform's class fills them in.
	/// </summary>
	public abstract class LeaderboardBase
	{
		public string Identifier { get; protected set; }
		public string Title { get; protected set; }
		public TimeScope Scope { get; protected set; }
		public SortOrder SortOrder { get; protected set; }
		public bool FriendsOnly { get; protected set; }
		public int SafeTime { get; protected set; }
		public string TimeZone { get; protected set; }
	}

	public abstract class ScoreBase
	{
		public string Player { get; protected set; }
		public string PlayerUid { get; protected set; }
		public float Value { get; protected set; }
		public long Rank { get; protected set; }
		public DateTime Date { get; protected set; }
		public string AvatarURL { get; protected set; }
		public string AvatarThumbURL { get; protected set; }
	}
}
