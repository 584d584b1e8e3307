/*
 * Callbacks for a leaderboard score request: the scores returned, or an error message.
 */
using System.Collections.Generic;
using RalneVan.Leaderboards;

namespace RalneVan.Android.Leaderboards {

    public interface IScoreListener
    {

        void OnRequestSucceeded(IEnumerable<IScore> scores);

        void OnRequestFailed(string errorMessage);

    }


}
