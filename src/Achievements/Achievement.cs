/*
 * Wraps a Java achievement object and copies its id, localised title and localised description
 * into C# properties once, at construction, so later reads make no JNI calls. Two wrappers are
 * equal when their identifiers match, which lets callers compare the separate instances built for
 * each callback or query.
 */
using System;
using System.Collections.Generic;
using RalneVan.Achievements;
using UnityEngine;

namespace RalneVan.Android.Achievements
{
	internal class Achievement : IAchievement
	{
		private readonly AndroidJavaObject _achievement;

		public Achievement(AndroidJavaObject achievement)
		{
			_achievement = achievement;

			Identifier = _achievement.Call<string>("getId");
			Title = _achievement.Call<string>("getLocalisedTitle");
			Description = _achievement.Call<string>("getLocalisedDescription");
		}

		public string Identifier { get; private set; }
		private string Title { set; get; }
		private string Description { set; get; }

		/// <summary>
		/// Compares only Identifier; the title and description play no part in equality or hashing.
		/// </summary>
		protected bool Equals(Achievement other)
		{
			return string.Equals(Identifier, other.Identifier);
		}

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj)) return false;
			if (ReferenceEquals(this, obj)) return true;
			// The runtime types must match exactly, so a subclass instance never equals a plain
			// Achievement with the same id.
			if (obj.GetType() != this.GetType()) return false;
			return Equals((Achievement) obj);
		}

		public override int GetHashCode()
		{
			return Identifier.GetHashCode();
		}

		public static IEnumerable<IAchievement> ConvertArray(AndroidJavaObject obj)
		{
			var nativeAchievements = AndroidJNIHelper.ConvertFromJNIArray<AndroidJavaObject[]>(obj.GetRawObject());
			Log.D("Received: " + nativeAchievements.Length + " achievements");

			var achievements = new List<IAchievement>();
			foreach (var o in nativeAchievements)
			{
				achievements.Add(new Achievement(o));
			}
			return achievements;
		}
	}
}
