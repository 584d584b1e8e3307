/*
 * Receives calls on the Java achievement listener interface through Unity's AndroidJavaProxy,
 * which routes each Java method to Invoke by name. Each call is forwarded directly to the C#
 * listener, with the first argument wrapped as a new Achievement.
 */
using RalneVan.Achievements;
using UnityEngine;

namespace RalneVan.Android.Achievements
{
	class AchievementListenerProxy : AndroidJavaProxy
	{
		private readonly IAchievementListener _listener;

		public AchievementListenerProxy(IAchievementListener listener)
			: base("net.ralnevan.androidsdk.achievements.AchievementListener")
		{
			_listener = listener;
		}

		public override AndroidJavaObject Invoke(string methodName, AndroidJavaObject[] javaArgs)
		{
			switch (methodName)
			{
				case "onAchievementRevealed":
					_listener.OnAchievementRevealed(new Achievement(javaArgs[0]));
					break;
				case "onAchievementUnlocked":
					_listener.OnAchievementUnlocked(new Achievement(javaArgs[0]));
					break;
				case "onAchievementProgressUpdated":
					_listener.OnAchievementProgressUpdated(new Achievement(javaArgs[0]));
					break;

				default:
					Log.E("Unknown method called:" + methodName);
					break;
			}
			// The interface methods return nothing, so null is handed back to Java whichever
			// branch ran.
			return null;
		}
	}
}
