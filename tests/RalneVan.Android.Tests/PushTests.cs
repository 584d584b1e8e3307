/*
 * Tests push registration, with the test class as the listener that collects each notification's
 * key-value pairs. A launch-push.json file in the server folder stands for the notification that
 * opened the app. Init is expected to pass it to the listener with numbers turned to strings, and
 * to deliver nothing once the file is gone. Subscribing needs a successful Init with a sender id,
 * and the channels end up in channels.txt.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using RalneVan.Push;
using Xunit;

namespace RalneVan.Android.Tests
{
    public class PushTests : IPushNotificationListener
    {
        private readonly List<IDictionary<string, string>> _heard = new List<IDictionary<string, string>>();
        private readonly string _launch = Path.Combine(Server.Folder, "launch-push.json");

        [Fact]
        public void LaunchNotificationReachesTheListenerAfterInit()
        {
            var push = SdkAndroid.GetPushManager();
            File.WriteAllText(_launch, "{\"title\":\"Sale\",\"count\":3,\"link\":\"shop/gems\"}");
            Assert.False(Server.Wait(push.Init("sender", this)).IsFailed());
            Assert.Equal("count=3,link=shop/gems,title=Sale", string.Join(",", _heard.Single().OrderBy(p => p.Key).Select(p => p.Key + "=" + p.Value)));

            // The failed Init with an empty sender id delivers nothing. The file is deleted before
            // the next successful Init, so _heard keeps one entry.
            var failed = Server.Wait(push.Init("", this));
            Assert.Equal("No sender id to register with", failed.ErrorMessage);
            File.Delete(_launch);
            Assert.False(Server.Wait(push.Init("sender", this)).IsFailed());
            Assert.Single(_heard);
        }

        [Fact]
        public void SubscribeNeedsRegistration()
        {
            var push = SdkAndroid.GetPushManager();
            Server.Wait(push.Init("", this));
            Assert.Equal("Not registered for push", Server.Wait(push.Subscribe("news")).ErrorMessage);
            Server.Wait(push.Init("sender", this));
            Assert.False(Server.Wait(push.Subscribe("news", "sales")).IsFailed());
            Assert.Equal(new[] { "news", "sales" }, Server.Lines("channels.txt"));
        }

        void IPushNotificationListener.OnNotificationReceived(IDictionary<string, string> notification)
        {
            _heard.Add(notification);
        }
    }
}
