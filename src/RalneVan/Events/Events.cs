/*
 * Declares the event tracker, which records session start, pause and resume, custom events and
 * purchases, each with a Props bag of named values.
 */
using System.Collections.Generic;
using RalneVan.IAP;

namespace RalneVan.Events
{
	public interface IEventTracker
	{
		void StartSession(Props props);

		void PauseSession(Props props);

		void ResumeSession(Props props);

		void TrackCustom(string eventName, Props props);

		void ItemPurchased(string item, string transactionId, float price, string currency, Props props);

		void ItemPurchased(IPurchase purchase, Props props);
	}

	/// <summary>
	/// Event properties; the string form is their JSON object.
	/// </summary>
	public class Props : Dictionary<string, object>
	{
		/// <summary>
		/// Serializes through fastJSON's shared instance, so every value put in Props must be a
		/// type fastJSON can write; Program prints props this way when it sends level_started.
		/// </summary>
		public override string ToString()
		{
			return fastJSON.JSON.Instance.ToJSON(this);
		}
	}
}
