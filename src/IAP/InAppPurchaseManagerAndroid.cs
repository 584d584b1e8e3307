/*
 * Drives the Java in-app purchase manager. Init starts a task that hands Java the public key, a
 * purchase listener proxy and a task listener proxy. Product lists are converted from Java arrays
 * into Product wrappers, and a purchase flow starts only while none is marked in progress.
 */
using System.Collections.Generic;
using System.Linq;
using RalneVan.IAP;
using UnityEngine;

namespace RalneVan.Android.IAP
{
	class InAppPurchaseManagerAndroid : IInAppPurchaseManager
	{
		private readonly AndroidJavaObject _manager;
		private ITask _initTask;
		private IProduct[] _products;

		public InAppPurchaseManagerAndroid(AndroidJavaObject manager)
		{
			Log.D("InAppPurchaseManagerAndroid created");
			_manager = manager;
		}

		public bool PurchaseInProgress { get; internal set; }

		public ITask Init(string publicKey, IPurchaseListener purchaseListener)
		{
			Log.D("InAppPurchaseManagerAndroid calling init");
			var initTask = new AsyncTask();
			initTask.Action = () => SdkAndroid.RunOnUiThread(() => _manager.Call("init", publicKey, new PurchaseListenerProxy(purchaseListener), new AsyncTaskListenerProxy(initTask)));
			_initTask = initTask;
			return initTask.Start();
		}

		public IProduct[] GetProducts()
		{
			if (_products == null)
			{
				// The Java array wrapper is disposed when this block ends. Once _products is set,
				// even to an empty array, later calls reuse it without asking Java again.
				using (var obj = _manager.Call<AndroidJavaObject>("getProducts"))
				{
					_products = ProductsFromJavaObjects(obj);
					return ProductsFromJavaObjects(obj);
				}
			}
			return _products;
		}

		public IProduct[] GetPurchasedNonConsumables()
		{
			// This list is not cached, so each call asks Java again.
			using (var obj = _manager.Call<AndroidJavaObject>("getPurchasedNonConsumables"))
			{
				return ProductsFromJavaObjects(obj);
			}
		}

		public IProduct GetProductById(string productId)
		{
			return GetProducts().FirstOrDefault(p => p.Identifier == productId);
		}

		public void LaunchPurchaseFlow(IProduct product)
		{
			if (PurchaseInProgress)
			{
				Log.E("Purchase already started");
				return;
			}

			Log.D("InAppPurchaseManagerAndroid calling launchPurchaseFlow");
			// The flag is set before the call is posted, so a second request made in the meantime
			// is turned away. The cast requires the product to be the Product type that this
			// manager's conversion produces.
			PurchaseInProgress = true;
			SdkAndroid.RunOnUiThread(() => _manager.Call("launchPurchaseFlow", ((Product) product).AndroidJavaObject, ""));
		}

		public void RestorePurchases(IRestorePurchaseListener listener)
		{
		}

		public static IProduct[] ProductsFromJavaObjects(AndroidJavaObject obj)
		{
			// Both a null wrapper and a wrapper around a Java null (raw reference 0) produce an
			// empty array.
			if (obj == null || obj.GetRawObject().ToInt32() == 0)
			{
				Log.D("No products received");
				return new IProduct[0];
			}
			var nativeProducts = AndroidJNIHelper.ConvertFromJNIArray<AndroidJavaObject[]>(obj.GetRawObject());
			Log.D("Received: " + nativeProducts.Length + " products");

			var products = new List<IProduct>();
			foreach (var o in nativeProducts)
			{
				products.Add(Product.FromJavaObject(o));
			}
			return products.ToArray();
		}
	}
}
