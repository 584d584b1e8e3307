/*
 * Delivers the results of Java save-list queries to a request listener through
 * MessageQueue.Instance.PostAction; method names it does not recognise are ignored.
 */
using RalneVan.CloudSave;
using UnityEngine;

namespace RalneVan.Android.CloudSave
{
	class CloudSaveRequestListenerProxy : AndroidJavaProxy
	{
		private readonly ICloudSaveRequestListener _listener;

		public CloudSaveRequestListenerProxy(ICloudSaveRequestListener listener)
			: base("net.ralnevan.androidsdk.storage.CloudSaveRequestListener")
		{
			_listener = listener;
		}

		public override AndroidJavaObject Invoke(string methodName, AndroidJavaObject[] javaArgs)
		{
			switch (methodName)
			{
				case "onQuerySucceeded":
					Log.D("CloudSaveRequestListener.onQuerySucceeded called. Args count: " + javaArgs.Length);
					// The conversion happens inside Invoke, while the Java array argument is at
					// hand, so the posted action captures only C# wrappers.
					var items = AndroidHelper.ConvertArray(javaArgs[0], o => (ICloudSave) new CloudSaveAndroid(o));
					MessageQueue.Instance.PostAction(() => _listener.OnQuerySucceeded(items));
					break;

				case "onQueryFailed":
					var message = javaArgs[0].Call<string>("toString");
					MessageQueue.Instance.PostAction(() => _listener.OnQueryFailed(message));
					break;
			}

			return null;
		}
	}
}
