/*
 * Converts a Java score object into a managed IScore by reading each field once through JNI. It
 * exposes those fields through explicit IScore implementations that forward to the ScoreBase
 * members.
 */
using System;
using RalneVan.Impl.Leaderboards;
using RalneVan.Leaderboards;
using UnityEngine;

namespace RalneVan.Android.Leaderboards
{
    internal class Score : ScoreBase, IScore
    {
        public static IScore FromAndroidJavaObject(AndroidJavaObject obj)
        {
            // A null input yields null, which RankListenerProxy treats as there being no score.
            if (obj == null) return null;

            // The Java date object is converted to a managed DateTime through AndroidHelper.
            return new Score
            {
                Player = obj.Call<string>("getPlayer"),
                Value = obj.Call<float>("getValue"),
                Rank = obj.Call<long>("getRank"),
                Date = AndroidHelper.ConvertDateTime(obj.Call<AndroidJavaObject>("getDate")),
                PlayerUid = obj.Call<string>("getPlayerUid"),
                AvatarURL = obj.Call<string>("getPlayerAvatarUrl"),
                AvatarThumbURL = obj.Call<string>("getPlayerAvatarThumbUrl")
            };
        }

        string IScore.Player
        {
            get { return Player; }
        }

        string IScore.PlayerUid
        {
            get { return PlayerUid; }
        }

        float IScore.Value
        {
            get { return Value; }
        }

        long IScore.Rank
        {
            get { return Rank; }
        }

        DateTime IScore.Date
        {
            get { return Date; }
        }

        string IScore.AvatarURL
        {
            get { return AvatarURL; }
        }

        string IScore.AvatarThumbURL
        {
            get { return AvatarThumbURL; }
        }
    }
}
