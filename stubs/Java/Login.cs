// Stand-in for the native library's login and for the sign-in service: the accounts are the
// server folder's users.txt, and a Facebook token is accepted when a line there has it.
using System.IO;
using System.Linq;
using UnityEngine;

namespace net.ralnevan.androidsdk.login
{
    public class LoginManager
    {
        private AndroidJavaProxy _listener;
        private UserProfile _user;

        public void init(AndroidJavaProxy listener)
        {
            _listener = listener;
        }

        /// <summary>
        /// users.txt: token|userId|email|firstName|lastName|nick|gender|minAge|day|month|year|avatar
        /// </summary>
        public void loginWithFacebook(string token, AndroidJavaProxy listener)
        {
            var users = SdkMain.Records("users.txt");
            var fields = string.IsNullOrEmpty(token) || users == null ? null : users.FirstOrDefault(f => f[0] == token);
            if (fields == null)
            {
                listener.Invoke("onTaskFailed", "Facebook token not accepted");
                Tell("onLoginFailed", "Facebook token not accepted");
                return;
            }
            _user = new UserProfile(fields);
            listener.Invoke("onTaskSucceeded");
            Tell("onLoginSucceeded", _user);
        }

        public void logout()
        {
            _user = null;
            Tell("onLogout");
        }

        public bool isLoggedIn()
        {
            return _user != null;
        }

        public UserProfile getUserProfile()
        {
            return _user;
        }

        /// <summary>
        /// Copies the user's avatar, a path relative to the server folder, into cache/.
        /// </summary>
        public void downloadAvatar(AndroidJavaProxy listener)
        {
            if (_user == null || _user.Avatar.Length == 0)
            {
                listener.Invoke("onDownloadFailed", _user == null ? "Nobody is logged in" : "The user has no avatar");
                return;
            }
            var cached = SdkMain.PathOf(Path.Combine("cache", Path.GetFileName(_user.Avatar)));
            try
            {
                SdkMain.Copy(SdkMain.PathOf(_user.Avatar), cached, p => { });
            }
            catch (IOException e)
            {
                listener.Invoke("onDownloadFailed", e.Message);
                return;
            }
            listener.Invoke("onDownloadSucceeded", new java.io.File(cached));
        }

        private void Tell(string method, params object[] args)
        {
            if (_listener != null) _listener.Invoke(method, args);
        }
    }

    public class UserProfile
    {
        private readonly string[] _fields;

        public UserProfile(string[] fields)
        {
            _fields = fields;
        }

        internal string Avatar
        {
            get { return _fields[11]; }
        }

        public string getUserId() { return _fields[1]; }
        public string getEmail() { return _fields[2]; }
        public string getFirstName() { return _fields[3]; }
        public string getLastName() { return _fields[4]; }
        public string getNick() { return _fields[5]; }
        public string getGender() { return _fields[6]; }
        public int getMinAge() { return int.Parse(_fields[7]); }
        public int getBirthdayDay() { return int.Parse(_fields[8]); }
        public int getBirthdayMonth() { return int.Parse(_fields[9]); }
        public int getBirthdayYear() { return int.Parse(_fields[10]); }
    }
}
