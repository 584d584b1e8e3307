// Stand-in for the native library's in-app purchases and for the store's billing service: the
// catalogue is the server folder's products.txt, and the store answers unpaid.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace java.util
{
    public class HashMap : Dictionary<string, string>
    {
        /// <summary>
        /// Gives a List copied from the keys, where Java's HashMap.keySet gives a Set view of them.
        /// </summary>
        public List<string> keySet()
        {
            return Keys.ToList();
        }

        /// <summary>
        /// A missing key throws KeyNotFoundException here through the dictionary indexer, where
        /// Java's HashMap.get returns null.
        /// </summary>
        public string get(string key)
        {
            return this[key];
        }
    }
}

namespace net.ralnevan.androidsdk.inapp
{
    public class InAppManager
    {
        private Product[] _products;
        private readonly List<Product> _purchased = new List<Product>();
        private AndroidJavaProxy _purchaseListener;
        private Purchase _pending;

        /// <summary>
        /// The billing stand-in declines every payment; only a test's own call sets this.
        /// </summary>
        public static bool Paid { get; set; }

        /// <summary>
        /// Reads products.txt: id|title|description|localPrice|consumable|currency|price|k=v;k=v
        /// </summary>
        public void init(string publicKey, AndroidJavaProxy purchaseListener, AndroidJavaProxy listener)
        {
            _purchaseListener = purchaseListener;
            var records = SdkMain.Records("products.txt");
            if (records == null)
            {
                listener.Invoke("onTaskFailed", "No product catalogue in " + SdkMain.Folder);
                return;
            }
            _products = records.Select(f => new Product(f)).ToArray();
            listener.Invoke("onTaskSucceeded");
        }

        /// <summary>
        /// Null until init has read the catalogue.
        /// </summary>
        public Product[] getProducts()
        {
            return _products;
        }

        public Product[] getPurchasedNonConsumables()
        {
            return _purchased.ToArray();
        }

        /// <summary>
        /// Opens the store's purchase screen, which pauses the game; the store answers when the
        /// game resumes.
        /// </summary>
        public void launchPurchaseFlow(Product product, string payload)
        {
            _pending = new Purchase("order-" + Guid.NewGuid().ToString("N"), product, payload);
        }

        internal void Resume()
        {
            var purchase = _pending;
            _pending = null;
            if (purchase == null) return;
            if (!Paid)
            {
                _purchaseListener.Invoke("onPurchaseFailed", purchase.getProduct(), "Payment declined by the store");
                return;
            }
            if (!purchase.getProduct().isConsumable()) _purchased.Add(purchase.getProduct());
            _purchaseListener.Invoke("onPurchaseSucceeded", purchase.getProduct(), purchase);
        }
    }

    public class Product
    {
        private readonly string[] _fields;
        private readonly java.util.HashMap _content;

        public Product(string[] fields)
        {
            _fields = fields;
            if (fields[7].Length == 0) return;
            _content = new java.util.HashMap();
            foreach (var pair in fields[7].Split(';').Select(p => p.Split(new[] { '=' }, 2)))
                _content.Add(pair[0], pair[1]);
        }

        public string getProductId() { return _fields[0]; }
        public string getTitle() { return _fields[1]; }
        public string getDescription() { return _fields[2]; }
        public string getLocalPrice() { return _fields[3]; }
        public bool isConsumable() { return bool.Parse(_fields[4]); }
        public string getCurrency() { return _fields[5]; }
        public float getPrice() { return float.Parse(_fields[6], CultureInfo.InvariantCulture); }
        public java.util.HashMap getContent() { return _content; }
    }

    public class Purchase
    {
        private readonly string _orderId;
        private readonly Product _product;
        private readonly string _developerPayload;

        public Purchase(string orderId, Product product, string developerPayload)
        {
            _orderId = orderId;
            _product = product;
            _developerPayload = developerPayload;
        }

        public string getOrderId() { return _orderId; }
        public Product getProduct() { return _product; }
        public string getDeveloperPayload() { return _developerPayload; }
    }
}
