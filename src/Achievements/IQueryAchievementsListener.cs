/*
 * Callbacks reporting an achievements query's outcome: the achievements found, or an error
 * message.
 */
using System.Collections.Generic;
using RalneVan.Achievements;


namespace RalneVan.Android.Achievements {

    public interface IQueryAchievementsListener {

        void OnQuerySucceeded(IEnumerable<IAchievement> achievements);

        void OnQueryFailed(string errorMessage);

    }
}
