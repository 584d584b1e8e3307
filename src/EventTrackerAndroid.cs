/*
 * Forwards analytics events to a Java tracker object, turning each Props into an
 * org.json.JSONObject built from its ToString text. Each event chooses the Java call with or
 * without the JSON argument, depending on whether props is null.
 */
using RalneVan.Events;
using RalneVan.IAP;
using UnityEngine;

namespace RalneVan.Android{
	public class EventTrackerAndroid : IEventTracker
	{
		private readonly AndroidJavaObject _tracker;

		public EventTrackerAndroid(AndroidJavaObject tracker)
		{
			_tracker = tracker;
		}

		public void StartSession(Props props)
		{
			// With null props, nothing is sent to Java at all.
			if(props != null)
				_tracker.Call("addSessionStartParams",PropsToJson(props));
		}

		public void PauseSession (Props props)
		{
		}

		public void ResumeSession (Props props)
		{
		}

		public void TrackCustom(string eventName, Props props)
		{
			Log.D("Track custom event \""+eventName+"\": " + props);
			if (props == null)
				_tracker.Call("customEvent", new object[]{eventName});
			else
				_tracker.Call("customEvent", new object[]{eventName,PropsToJson(props)});
		}

		public void ItemPurchased(string item, string transactionId, float price, string currency, Props props)
		{
			Log.D("Item purchased \"" + item + "\". Transaction: " + transactionId + ". Price: " + price + " " + currency + ": " + props);
			if(props == null)
				_tracker.Call("itemPurchased", new object[]{item,transactionId,price,currency});
			else
				_tracker.Call("itemPurchased", new object[]{item,transactionId,price,currency,PropsToJson(props)});
		}

		public void ItemPurchased(IPurchase purchase, Props props)
		{
			// The purchase's ProductId and OrderId are passed on as the item and the transaction
			// id.
			ItemPurchased(purchase.ProductId,purchase.OrderId,purchase.Price,purchase.Currency,props);
		}
		
		private static AndroidJavaObject PropsToJson(Props props)
		{
			Log.D("JSON: "+props);
			// The JSONObject string constructor parses its input, so Props.ToString must produce a
			// JSON object, or Java throws JSONException.
			return new AndroidJavaObject("org.json.JSONObject",props.ToString());
		}
	}
}
