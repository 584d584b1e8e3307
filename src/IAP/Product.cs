/*
 * Wraps a product object received from the Android billing layer in a managed IProduct.
 * FromJavaObject reads every field once through JNI calls and converts the Java content map into a
 * string dictionary key by key, disposing each temporary reference. The Java object itself is kept
 * until Dispose releases it. ToString prints the values read at construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using RalneVan.IAP;
using UnityEngine;

namespace RalneVan.Android.IAP
{
    internal class Product : IProduct, IDisposable
    {
        public string Identifier { get; private set; }
        public string Title { get; private set; }
        public string Description { get; private set; }
        public string LocalPrice { get; private set; }
        public bool IsConsumable { get; private set; }
        public string Currency { get; private set; }
        public float Price { get; private set; }
        public IDictionary<string, string> Content { get; private set; }

        public AndroidJavaObject AndroidJavaObject { get; private set; }

        /// <summary>
        /// Releases the Java reference kept by FromJavaObject; the managed property values stay
        /// readable afterwards.
        /// </summary>
        public void Dispose()
        {
            AndroidJavaObject.Dispose();
        }

        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("Identifier:").AppendLine(Identifier);
            sb.Append("Title:").AppendLine(Title);
            sb.Append("Description:").AppendLine(Description);
            sb.Append("LocalPrice:").AppendLine(LocalPrice);
            sb.Append("IsConsumable:").AppendLine(IsConsumable.ToString());
            sb.Append("Currency:").AppendLine(Currency);
            sb.Append("Price:").AppendLine(Price.ToString());
            sb.Append("Content: ").AppendLine(ContentToString());
            return sb.ToString();
        }

        public static IProduct FromJavaObject(AndroidJavaObject obj)
        {
            var p = new Product
            {
                AndroidJavaObject = obj,
                Identifier = obj.Call<string>("getProductId"),
                Title = obj.Call<string>("getTitle"),
                Description = obj.Call<string>("getDescription"),
                LocalPrice = obj.Call<string>("getLocalPrice"),
                IsConsumable = obj.Call<bool>("isConsumable"),
                Currency = obj.Call<string>("getCurrency"),
                Price = obj.Call<float>("getPrice")
            };
            // A null content object leaves Content null rather than empty.
            p.Content = ContentFromJavaObject(obj.Call<AndroidJavaObject>("getContent"));
            return p;
        }

        private static IDictionary<string, string> ContentFromJavaObject(AndroidJavaObject json)
        {
            if (json == null) return null;
            var result = new Dictionary<string, string>();
            var jKeys = json.Call<AndroidJavaObject>("keySet");
            var jKeysArray = jKeys.Call<AndroidJavaObject>("toArray");
            // The key set is copied to a Java array and then to managed references, so that each
            // key can be looked up with get.
            var keys = AndroidJNIHelper.ConvertFromJNIArray<AndroidJavaObject[]>(jKeysArray.GetRawObject());
            foreach (var key in keys)
            {
                var value = json.Call<AndroidJavaObject>("get", key);
                // Keys and values are stored as their toString text; Dictionary.Add throws if two
                // keys give the same text.
                result.Add(key.Call<string>("toString"), value.Call<string>("toString"));
                key.Dispose();
                value.Dispose();
            }
            jKeysArray.Dispose();
            jKeys.Dispose();
            return result;
        }

        private string ContentToString()
        {
            // Returns null when Content is null and "{  }" when it is empty. For entries a=1 and
            // b=2 it yields "{ a:1, b:2 }" in enumeration order; Aggregate needs at least one
            // element, hence the Count check.
            if (Content == null) return null;
            var o = new StringBuilder();
            o.Append("{ ");
            if (Content.Count > 0)
            {
                o.Append(Content.Select(p => p.Key + ":" + p.Value).Aggregate((a, b) => a + ", " + b));
            }
            o.Append(" }");
            return o.ToString();
        }
    }
}
