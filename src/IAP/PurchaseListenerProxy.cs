/*
 * Receives purchase outcome callbacks from the Java billing code and forwards them to an
 * IPurchaseListener. Each known callback first clears the manager's PurchaseInProgress flag, then
 * builds managed Product and Purchase wrappers from the arguments. It calls the listener directly
 * inside Invoke, without queueing.
 */
using System.Linq;
using RalneVan.IAP;
using UnityEngine;

namespace RalneVan.Android.IAP
{
    internal class PurchaseListenerProxy : AndroidJavaProxy
    {
        private readonly IPurchaseListener _listener;

        public PurchaseListenerProxy(IPurchaseListener listener)
            : base("net.ralnevan.androidsdk.inapp.PurchaseListener")
        {
            _listener = listener;
        }

        public override AndroidJavaObject Invoke(string methodName, AndroidJavaObject[] javaArgs)
        {
            // The flag is cleared before the listener runs, so a listener that starts another
            // purchase already sees no purchase in progress.
            if (methodName == "onPurchaseCancelled")
            {
                ((InAppPurchaseManagerAndroid) SdkAndroid.GetInAppPurchaseManager()).PurchaseInProgress = false;
                _listener.OnPurchaseCancelled(Product.FromJavaObject(javaArgs[0]));
            }
            else if (methodName == "onPurchaseFailed")
            {
                ((InAppPurchaseManagerAndroid) SdkAndroid.GetInAppPurchaseManager()).PurchaseInProgress = false;
                // The failure reason arrives as a Java object and is passed on as its toString
                // text.
                _listener.OnPurchaseFailed(Product.FromJavaObject(javaArgs[0]), javaArgs[1].Call<string>("toString"));
            }
            else if (methodName == "onPurchaseValidationFailed")
            {
                ((InAppPurchaseManagerAndroid) SdkAndroid.GetInAppPurchaseManager()).PurchaseInProgress = false;
                _listener.OnPurchaseValidationFailed(Product.FromJavaObject(javaArgs[0]));
            }
            else if (methodName == "onPurchaseSucceeded")
            {
                ((InAppPurchaseManagerAndroid) SdkAndroid.GetInAppPurchaseManager()).PurchaseInProgress = false;
                _listener.OnPurchaseSucceeded(Product.FromJavaObject(javaArgs[0]), Purchase.FromJavaObject(javaArgs[1]));
            }
            else
            {
                // Unknown callbacks still fall through to the disposal loop below.
                Log.D("Unknown method called:" + methodName);
            }
            // The Java arguments after the product are disposed after the listener returns; the
            // product object is kept by the product passed to the listener.
            foreach (var jo in javaArgs.Skip(1))
            {
                jo.Dispose();
            }
            return null;
        }
    }
}
