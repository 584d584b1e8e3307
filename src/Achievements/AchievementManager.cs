/*
 * Holds the Java achievement manager object passed in and exposes no operations of its own.
 */
using RalneVan.Achievements;
using UnityEngine;

namespace RalneVan.Android.Achievements
{
	internal class AchievementManager : IAchievementManager
	{
		private readonly AndroidJavaObject _manager;

		public AchievementManager(AndroidJavaObject manager)
		{
			_manager = manager;
		}
	}
}
