/*
 * Tests SDK-wide settings after Server has run the single Init. A second Init keeps the first
 * folder, and the timeout is set in seconds but stored natively in milliseconds. Versions are
 * checked and logged during Init, and tracked events plus pause, resume and destroy are written as
 * lines to events.txt.
 */
using System.IO;
using System.Linq;
using RalneVan.Events;
using RalneVan.Impl;
using Xunit;
using SdkMain = net.ralnevan.androidsdk.SdkMain;

namespace RalneVan.Android.Tests
{
    public class SdkTests
    {
        [Fact]
        public void SecondInitKeepsTheFirstServerFolder()
        {
            Assert.True(SdkAndroid.Initialized);
            SdkAndroid.Init("other", Path.GetTempPath());
            Assert.Equal(Server.Folder, SdkMain.Folder);
        }

        [Fact]
        public void TimeoutIsSecondsHereAndMillisecondsNative()
        {
            Assert.Equal(30f, SdkAndroid.Timeout);
            SdkAndroid.Timeout = 2.5f;
            Assert.Equal(2.5f, SdkAndroid.Timeout);
            // 2.5 seconds times 1000 gives 2500 milliseconds, for both the socket and the
            // connection timeout.
            Assert.Equal(2500, SdkMain.getSocketTimeout());
            Assert.Equal(2500, SdkMain.ConnectionTimeout);
        }

        [Fact]
        public void VersionsAreCheckedAtInit()
        {
            Assert.Equal("1.0.0", SdkAndroid.GetVersionInfo().Version);
            Assert.Contains("init: server folder", Server.InitLog);
            Assert.DoesNotContain("mismatch", Server.InitLog);
            // A differing version gives a message that names both 1.0.0 and 2.0.0.
            var message = VersionUtils.Check(SdkAndroid.GetVersionInfo(), new VersionInfo("2.0.0", "7", "dev", "9"));
            Assert.Contains("1.0.0", message);
            Assert.Contains("2.0.0", message);
        }

        [Fact]
        public void EventsAndLifecycleReachTheNativeSide()
        {
            // events.txt is shared by the whole run, so only lines written after this count are
            // compared.
            var before = File.Exists(Path.Combine(Server.Folder, "events.txt")) ? Server.Lines("events.txt").Length : 0;
            var tracker = SdkAndroid.GetEventTracker();
            var props = new Props { { "level", 3 }, { "mode", "arcade" } };
            tracker.StartSession(props);
            tracker.TrackCustom("start", null);
            tracker.TrackCustom("win", props);
            tracker.ItemPurchased("sword", "t1", 1.5f, "EUR", null);
            tracker.ItemPurchased("shield", "t2", 2f, "USD", props);
            MessageQueue.Instance.OnApplicationPause(true);
            MessageQueue.Instance.OnApplicationPause(false);
            MessageQueue.Instance.OnDestroy();
            var json = "{\"level\":3,\"mode\":\"arcade\"}";
            // Each line is kind|fields, with props appended as JSON only when given. 1.5f and 2f
            // print as 1.5 and 2.
            Assert.Equal(new[] {
                "session|" + json, "custom|start", "custom|win|" + json, "purchase|sword|t1|1.5|EUR",
                "purchase|shield|t2|2|USD|" + json, "pause", "resume", "destroy"
            }, Server.Lines("events.txt").Skip(before));
        }
    }
}
