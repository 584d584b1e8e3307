/*
 * Relays the result of a Java achievements query to a C# listener, calling it directly from
 * Invoke.
 */
using UnityEngine;

namespace RalneVan.Android.Achievements
{
	class QueryAchievementsListenerProxy : AndroidJavaProxy
	{
		private readonly IQueryAchievementsListener _listener;

		public QueryAchievementsListenerProxy(IQueryAchievementsListener listener)
			: base("net.ralnevan.androidsdk.achievements.QueryAchievementsListener")
		{
			_listener = listener;
		}

		public override AndroidJavaObject Invoke(string methodName, AndroidJavaObject[] javaArgs)
		{
			switch (methodName)
			{
				case "onQuerySucceeded":
					// The argument is a Java collection; toArray turns it into a Java array that
					// Achievement.ConvertArray can unpack into wrappers.
					_listener.OnQuerySucceeded(Achievement.ConvertArray(javaArgs[0].Call<AndroidJavaObject>("toArray")));
					break;
				case "onQueryFailed":
					_listener.OnQueryFailed(javaArgs[0].Call<string>("toString"));
					break;

				default:
					Log.E("Unknown method called:" + methodName);
					break;
			}
			return null;
		}
	}
}
