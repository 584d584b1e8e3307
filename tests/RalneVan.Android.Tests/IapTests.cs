/*
 * Tests the Android in-app purchase manager against a products.txt catalogue written into the
 * shared server folder. Before each test the constructor writes two products and runs Init, with
 * the test class itself as the purchase listener. Each listener call is recorded as a string in
 * _heard, so the order and text of outcomes can be compared. A pause and then a resume on the
 * message queue stands for returning from the store, and the native InAppManager.Paid flag decides
 * whether the store approves.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using RalneVan.Android.IAP;
using RalneVan.IAP;
using UnityEngine;
using Xunit;
using InAppManager = net.ralnevan.androidsdk.inapp.InAppManager;

namespace RalneVan.Android.Tests
{
    public class IapTests : IPurchaseListener
    {
        private readonly List<string> _heard = new List<string>();
        private readonly IInAppPurchaseManager _manager;
        private IProduct _failed;

        public IapTests()
        {
            // Fields are id|title|description|local price|consumable|currency|price|content.
            // Content is semicolon-separated key=value pairs, and an empty last field gives a null
            // Content, as the first test checks.
            File.WriteAllLines(Path.Combine(Server.Folder, "products.txt"), new[] {
                "coins|100 coins|A bag of coins|0,99 €|true|EUR|0.99|amount=100;bonus=5",
                "noads|No ads|Removes the ads|2,49 €|false|EUR|2.49|"
            });
            _manager = SdkAndroid.GetInAppPurchaseManager();
            Assert.False(Server.Wait(_manager.Init("key", this)).IsFailed());
        }

        [Fact]
        public void CatalogueComesFromProductsTxt()
        {
            var coins = _manager.GetProductById("coins");
            Assert.Equal(new[] { "coins", "noads" }, _manager.GetProducts().Select(p => p.Identifier));
            Assert.Equal("100 coins|A bag of coins|0,99 €|True|EUR|0.99", string.Join("|", coins.Title,
                coins.Description, coins.LocalPrice, coins.IsConsumable, coins.Currency, coins.Price.ToString(System.Globalization.CultureInfo.InvariantCulture)));
            Assert.Equal("5", coins.Content["bonus"]);
            Assert.Equal(2, coins.Content.Count);
            Assert.Null(_manager.GetProductById("noads").Content);
            Assert.Null(_manager.GetProductById("gems"));

            // Moving the catalogue away makes a second Init fail. xUnit builds a new instance for
            // each test, so the next constructor writes products.txt again.
            File.Move(Path.Combine(Server.Folder, "products.txt"), Path.Combine(Server.Folder, "gone.txt"));
            var init = Server.Wait(_manager.Init("key", this));
            Assert.True(init.IsFailed());
            Assert.Contains("No product catalogue", init.ErrorMessage);

            // A manager built straight from a native object, with no Init, has no catalogue, and
            // GetProducts gives an empty sequence rather than null.
            var beforeInit = new InAppPurchaseManagerAndroid(new AndroidJavaObject("net.ralnevan.androidsdk.inapp.InAppManager"));
            Assert.Empty(beforeInit.GetProducts());
        }

        [Fact]
        public void StoreDeclinesUnlessPaidAndOnePurchaseRunsAtATime()
        {
            var coins = _manager.GetProductById("coins");
            _manager.LaunchPurchaseFlow(coins);
            // This launch comes while the coins flow is still open, so it is expected to be
            // ignored: only the coins outcome is heard.
            _manager.LaunchPurchaseFlow(_manager.GetProductById("noads"));
            Assert.True(_manager.PurchaseInProgress);
            ReturnFromStore();
            Assert.False(_manager.PurchaseInProgress);
            Assert.Equal(new[] { "failed coins Payment declined by the store" }, _heard);
            // _failed was set by OnPurchaseFailed, so this retries the same product object and
            // expects the same failure message.
            _manager.LaunchPurchaseFlow(_failed);
            ReturnFromStore();
            Assert.Equal(_heard[0], _heard[1]);

            // With Paid set, the store approves. Paid is static and shared, so finally resets it
            // and later tests see a declining store again.
            InAppManager.Paid = true;
            try
            {
                _manager.LaunchPurchaseFlow(_manager.GetProductById("noads"));
                ReturnFromStore();
            }
            finally
            {
                InAppManager.Paid = false;
            }
            // The order id is "order-" followed by 32 lowercase hex digits. The price prints with
            // the invariant culture.
            Assert.Matches("^bought noads order-[0-9a-f]{32} noads 2.49 EUR$", _heard[2]);
            Assert.Equal(new[] { "noads" }, _manager.GetPurchasedNonConsumables().Select(p => p.Identifier));
        }

        private static void ReturnFromStore()
        {
            // A pause followed by a resume ends the open purchase flow and delivers its outcome to
            // the listener.
            MessageQueue.Instance.OnApplicationPause(true);
            MessageQueue.Instance.OnApplicationPause(false);
        }

        void IPurchaseListener.OnPurchaseSucceeded(IProduct product, IPurchase purchase)
        {
            _heard.Add("bought " + product.Identifier + " " + purchase.OrderId + " " + purchase.ProductId + " " +
                purchase.Price.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + purchase.Currency);
        }

        void IPurchaseListener.OnPurchaseFailed(IProduct product, string reason)
        {
            _failed = product;
            _heard.Add("failed " + product.Identifier + " " + reason);
        }

        void IPurchaseListener.OnPurchaseCancelled(IProduct product)
        {
        }

        void IPurchaseListener.OnPurchaseValidationFailed(IProduct product)
        {
        }
    }
}
