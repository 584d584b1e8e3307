/*
 * Checks reachability, Facebook page opening and the achievement manager. Network and host checks
 * are expected to follow whether the server folder exists, so moving it aside makes every check
 * false until finally moves it back. Opening a page records its URL in the native
 * SdkUtils.OpenedPages list.
 */
using System.IO;
using Xunit;
using SdkUtils = net.ralnevan.androidsdk.common.SdkUtils;

namespace RalneVan.Android.Tests
{
    public class ReachabilityTests
    {
        [Fact]
        public void NetworkIsAvailableWhileTheServerFolderExists()
        {
            var away = Server.Folder + "-away";
            var reachability = SdkAndroid.GetReachabilityManager();
            Assert.True(reachability.IsNetworkAvailable() && reachability.IsBratetorReachable() && reachability.IsHostReachable("x"));
            Directory.Move(Server.Folder, away);
            try
            {
                Assert.False(reachability.IsNetworkAvailable() || reachability.IsBratetorReachable() || reachability.IsHostReachable("x"));
            }
            finally
            {
                Directory.Move(away, Server.Folder);
            }
        }

        [Fact]
        public void FacebookPagesOpenOnTheDevice()
        {
            SdkUtilsAndroid.OpenFacebookPage("ralnevan");
            SdkUtilsAndroid.OpenFacebookPage("12345");
            Assert.Equal(new[] { "https://www.facebook.com/ralnevan", "https://www.facebook.com/12345" }, SdkUtils.OpenedPages);
        }

        [Fact]
        public void AchievementManagerIsKept()
        {
            Assert.NotNull(Server.Folder);
            // The same instance is expected on each call.
            Assert.Same(SdkAndroid.GetAchievementManager(), SdkAndroid.GetAchievementManager());
        }
    }
}
