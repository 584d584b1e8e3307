/*
 * Declares an achievement manager with no members yet, achievements known by identifier, and a
 * listener for reveals, unlocks and progress.
 */
namespace RalneVan.Achievements
{
	public interface IAchievementManager
	{
	}

	public interface IAchievement
	{
		string Identifier { get; }
	}

	public interface IAchievementListener
	{
		void OnAchievementRevealed(IAchievement achievement);

		void OnAchievementUnlocked(IAchievement achievement);

		void OnAchievementProgressUpdated(IAchievement achievement);
	}
}
