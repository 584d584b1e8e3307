/*
 * Tests Facebook-token login, logout and avatar download against users.txt in the server folder.
 * The test class acts as the login listener and records each callback as a line in _heard. The
 * first test checks a rejected token, a login, the profile fields in order and a logout, then
 * compares the order of callbacks. The second test reads the avatar's size from the PNG header
 * that Server.Users writes.
 */
using System.Collections.Generic;
using System.IO;
using RalneVan.Login;
using Xunit;

namespace RalneVan.Android.Tests
{
    public class LoginTests : ILoginListener
    {
        private readonly List<string> _heard = new List<string>();

        [Fact]
        public void FacebookTokenLogsInAndOut()
        {
            Server.Users();
            var manager = SdkAndroid.GetLoginManager();
            manager.Init(this);
            var failed = Server.Wait(manager.LoginWithFacebook("wrong"));
            Assert.True(failed.IsFailed());
            Assert.False(Server.Wait(manager.LoginWithFacebook("tok-ann")).IsFailed());
            Assert.True(manager.IsLoggedIn());
            // Expected profile is id|email|first|last|username|gender|min age|birthday
            // day|month|year, which is the tok-ann row without its token and avatar.
            var ann = "u1|ann@example.com|Ann|Lee|annie|female|18|2|3|1990";
            Assert.Equal(ann, Describe(manager.GetUserProfile()));
            manager.Logout();
            Assert.Null(manager.GetUserProfile());
            Assert.Equal(new[] { "failed Facebook token not accepted", "in " + ann, "out" }, _heard);
        }

        [Fact]
        public void AvatarDownloadsAsTexture()
        {
            Server.Users();
            var manager = SdkAndroid.GetLoginManager();
            Server.Wait(manager.LoginWithFacebook("tok-ann"));
            var texture = Server.Wait(manager.DownloadAvatar()).Result;
            Assert.Equal(new[] { 5, 4 }, new[] { texture.width, texture.height });
            manager.Logout();
            // After logout the task comes back unfinished and fails only once frames run, so the
            // error arrives through the queue rather than at once.
            var failed = manager.DownloadAvatar();
            Assert.False(failed.IsFinished());
            Assert.Equal("Nobody is logged in", Server.Wait(failed).ErrorMessage);
        }

        private static string Describe(IUserProfile p)
        {
            return string.Join("|", p.Id, p.Email, p.FirstName, p.LastName, p.Username, p.Gender, p.MinAge,
                p.BirthdayDay, p.BirthdayMonth, p.BirthdayYear);
        }

        void ILoginListener.OnUserLoggedIn(IUserProfile profile)
        {
            _heard.Add("in " + Describe(profile));
        }

        void ILoginListener.OnLoginFailed(string errorMessage)
        {
            _heard.Add("failed " + errorMessage);
        }

        void ILoginListener.OnUserLoggedOut()
        {
            _heard.Add("out");
        }
    }
}
