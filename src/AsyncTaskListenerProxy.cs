/*
 * Turns Java task-listener callbacks into calls on an IAsyncTaskListener, posted through
 * MessageQueue.Instance, and disposes every Java argument afterwards.
 */
using UnityEngine;

namespace RalneVan.Android
{
	class AsyncTaskListenerProxy : AndroidJavaProxy
	{
		private readonly IAsyncTaskListener _listener;

		public AsyncTaskListenerProxy(IAsyncTaskListener listener)
			: base("net.ralnevan.androidsdk.common.AsyncTaskListener")
		{
			_listener = listener;
		}

		public override AndroidJavaObject Invoke(string methodName, AndroidJavaObject[] javaArgs)
		{
			switch (methodName)
			{
				case "onTaskSucceeded":
					MessageQueue.Instance.PostAction(() => _listener.OnTaskSucceeded());
					break;
				case "onTaskFailed":
					// The message is copied into a C# string first, because the Java argument is
					// disposed at the end of Invoke, possibly before the posted action runs.
					var message = javaArgs[0].Call<string>("toString");
					MessageQueue.Instance.PostAction(() => _listener.OnTaskFailed(message));
					break;
			}

			foreach (var o in javaArgs)
			{
				o.Dispose();
			}
			return null;
		}
	}
}
