/*
 * Declares push notifications: set up with a sender id and listener through a task, subscribe to
 * channels, and ask whether a push started the app.
 */
using System.Collections.Generic;

namespace RalneVan.Push
{
	public interface IPushManager
	{
		ITask Init(string senderId, IPushNotificationListener listener);

		ITask Subscribe(params string[] channels);

		string GetPushNotificationMessage();

		bool WasStartedByPush();
	}

	public interface IPushNotificationListener
	{
		void OnNotificationReceived(IDictionary<string, string> notification);
	}
}
