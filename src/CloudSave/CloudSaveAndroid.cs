/*
 * Wraps one Java cloud save object. The identifier is read once, while the modification date and
 * remote hash are fetched from Java on every access. Upload and download create tasks whose action
 * passes the Java call to SdkAndroid.RunOnUiThread, with a listener proxy that reports back into
 * that same task. The local content is kept in a file whose path the Java object supplies.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using RalneVan.CloudSave;
using UnityEngine;
using File = System.IO.File;

namespace RalneVan.Android.CloudSave
{
	class CloudSaveAndroid : ICloudSave
	{
		private readonly AndroidJavaObject _obj;

		public CloudSaveAndroid(AndroidJavaObject obj)
		{
			_obj = obj;
			Identifier = _obj.Call<string>("getIdentifier");
		}

		public string Identifier { get; private set; }

		public DateTime Updated
		{
			get
			{
				return AndroidHelper.ConvertDateTime(
					_obj.Call<AndroidJavaObject>("getModified"));
			}
		}

		public string RemoteHash
		{
			get
			{
				return _obj.Call<string>("getRemoteHash");
			}
		}

		public ITask Upload()
		{
			var task = new AsyncTask();
			task.Action = () => SdkAndroid.RunOnUiThread(() => _obj.Call("upload", new AsyncTaskListenerProxy(task)));
			return task.Start();
		}

		public IProgressTask<Stream> DownloadAndRead()
		{
			var task = new CloudSaveDownloadTask();
			task.Action = () => SdkAndroid.RunOnUiThread(() => _obj.Call("download", new CloudSaveDownloadListenerProxy(task)));
			task.Start();
			return task;
		}

		public Stream ReadFromCache()
		{
			var path = _obj.Call<string>("getFilePath");
			// A missing cache file yields null rather than an exception, and the caller owns and
			// must dispose any stream that is returned.
			if (!File.Exists(path))
			{
				Log.D("No chache for " + Identifier + " at '" + path + "'");
				return null;
			}
			Log.D("Read content of " + Identifier + " to '" + path + "'");
			return new FileStream(path, FileMode.Open, FileAccess.Read);
		}

		public Stream OpenForWrite()
		{
			var path = _obj.Call<string>("getFilePath");
			// FileMode.Create makes a new file or truncates the existing one, so the earlier
			// content is gone as soon as the stream opens.
			var stream = new FileStream(path, FileMode.Create, FileAccess.Write);
			Log.D("Write content of " + Identifier + " to '" + path + "'");
			_obj.Call("setCacheModified");
			return stream;
		}

		public static IEnumerable<ICloudSave> ConvertArray(AndroidJavaObject obj)
		{
			var objs = AndroidJNIHelper.ConvertFromJNIArray<AndroidJavaObject[]>(obj.GetRawObject());
			return objs.Select(x => new CloudSaveAndroid(x)).ToList();
		}
	}
}
