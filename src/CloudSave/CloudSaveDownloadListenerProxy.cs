/*
 * Receives Java download callbacks and matches the Java cloud object by identifier back to the C#
 * save the manager already holds, then forwards the event to the listener.
 */
using UnityEngine;

namespace RalneVan.Android.CloudSave
{
	class CloudSaveDownloadListenerProxy : AndroidJavaProxy
	{
		private readonly ICloudSaveDownloadListener _listener;

		public CloudSaveDownloadListenerProxy(ICloudSaveDownloadListener listener)
			: base("net.ralnevan.androidsdk.storage.CloudSaveDownloadListener")
		{
			_listener = listener;
		}

		public override AndroidJavaObject Invoke(string methodName, AndroidJavaObject[] javaArgs)
		{
			var cloudObject = javaArgs[0];
			var identifier = cloudObject.Call<string>("getIdentifier");
			var cloudSave = SdkAndroid.GetCloudSaveManager().GetCloudSaveById(identifier);
			// GetCloudSaveById finds nothing if the manager's list was never loaded or does not
			// hold this identifier; in that case no listener method is called for this event.
			if (cloudSave == null)
			{
				Log.E("CloudSave \"" + identifier + "\" not found in mono cache!");
				return null;
			}

			switch (methodName)
			{
				case "onDownloadSucceeded":
					var path = cloudObject.Call<AndroidJavaObject>("getFile").Call<string>("getAbsolutePath");
					_listener.OnDownloadSucceeded(cloudSave);
					break;
				case "onDownloadProgress":
					// The second argument is a Java Number, which is read through floatValue.
					var progress = javaArgs[1].Call<float>("floatValue");
					_listener.OnDownloadProgress(cloudSave, progress);
					break;
				case "onDownloadFailed":
					var message = javaArgs[1].Call<string>("toString");
					_listener.OnDownloadFailed(cloudSave, message);
					break;
				default:
					Log.E("Unknown method called:" + methodName);
					break;
			}
			return null;
		}
	}
}
