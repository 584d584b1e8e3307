/*
 * Builds a managed IPurchase from a Java purchase object. The order id and payload come from the
 * purchase itself, while the product id, currency and price are read from the object returned by
 * its getProduct.
 */
using RalneVan.IAP;
using UnityEngine;

namespace RalneVan.Android.IAP
{
    internal class Purchase : IPurchase
    {
        public string OrderId { get; private set; }
        public string ProductId { get; private set; }
        public float Price { get; private set; }
        public string Currency { get; private set; }

        private string DeveloperPayload { get; set; }

        public static IPurchase FromJavaObject(AndroidJavaObject obj)
        {
            var p = obj.Call<AndroidJavaObject>("getProduct");
            var purchase = new Purchase
            {
                OrderId = obj.Call<string>("getOrderId"),
                ProductId = p.Call<string>("getProductId"),
                Currency = p.Call<string>("getCurrency"),
                Price = p.Call<float>("getPrice"),
                DeveloperPayload = obj.Call<string>("getDeveloperPayload")
            };
            return purchase;
        }
    }
}
