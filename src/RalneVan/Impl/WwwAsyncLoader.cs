using System;
using UnityEngine;

namespace RalneVan.Impl
{
	/// <summary>
	/// Loads a url through WWW, checking once a frame on the message queue until it is done.
	/// </summary>
	public static class WwwAsyncLoader
	{
		public static void Load(string url, Action<WWW> callback)
		{
			WaitFor(new WWW(url), callback);
		}

		public static void LoadFile(string path, BasicTask<Texture2D> task)
		{
			LoadFile(path, task, www => www.texture);
		}

		public static void LoadFile(string path, BasicTask<AssetBundle> task)
		{
			LoadFile(path, task, www => www.assetBundle);
		}

		private static void LoadFile<T>(string path, BasicTask<T> task, Func<WWW, T> read)
		{
			Load("file://" + path, www => {
				if (www.error != null)
					task.Finish(false, www.error);
				else
					task.FinishSuccessfully(read(www));
			});
		}

		private static void WaitFor(WWW www, Action<WWW> callback)
		{
			MessageQueue.Instance.PostAction(() => {
				if (www.isDone)
					callback(www);
				else
					WaitFor(www, callback);
			});
		}
	}
}
