/*
 * Wraps a Java login manager object behind ILoginManager. Init registers a LoginListenerProxy so
 * Java can push login, failure and logout events to the C# listener. The asynchronous calls each
 * build a task whose Action hands the Java call to SdkAndroid.RunOnUiThread, with a proxy that
 * reports back into that task. Logout, IsLoggedIn and GetUserProfile call Java directly on the
 * calling thread.
 */
using System;
using RalneVan.Login;
using UnityEngine;

namespace RalneVan.Android.Login
{
    public class LoginManagerAndroid : ILoginManager
    {
        private readonly AndroidJavaObject _manager;
        private ILoginListener _listener;

        public LoginManagerAndroid(AndroidJavaObject manager)
        {
            Log.D("LoginManagerAndroid created");
            _manager = manager;
        }

        public void Init(ILoginListener listener)
        {
            _listener = listener;
            SdkAndroid.RunOnUiThread ( () => _manager.Call("init", new LoginListenerProxy(listener) ));
        }

        public ITask LoginWithFacebook(string userAccessToken)
        {
            AsyncTask task = new AsyncTask();
            AsyncTaskListenerProxy proxy = new AsyncTaskListenerProxy(task);
            // The proxy is created before the Action, so this task's proxy is the one passed to
            // Java. The Java call sits inside the Action, and Start is called only after the
            // Action is set.
            task.Action = () => SdkAndroid.RunOnUiThread ( () => _manager.Call("loginWithFacebook", userAccessToken, proxy ));
            return task.Start();
        }

        public void Logout()
        {
            _manager.Call("logout");
        }

        public bool IsLoggedIn()
        {
            return _manager.Call<bool>("isLoggedIn");
        }

        public IUserProfile GetUserProfile()
        {
            return ConvertUserProfile(_manager.Call<AndroidJavaObject>("getUserProfile"));
        }

        /// <summary>
        /// Returns null for a null Java profile. Otherwise it copies ten fields, one getter call
        /// each, taking Username from getNick. LoginListenerProxy also uses this method.
        /// </summary>
        public static IUserProfile ConvertUserProfile(AndroidJavaObject obj)
        {
            if (obj == null) return null;
            UserProfile profile = new UserProfile();
            profile.Id = obj.Call<String>("getUserId");
            profile.Email = obj.Call<String>("getEmail");
            profile.FirstName = obj.Call<String>("getFirstName");
            profile.LastName = obj.Call<String>("getLastName");
            profile.Username = obj.Call<String>("getNick");
            profile.Gender = obj.Call<String>("getGender");
            profile.MinAge = obj.Call<int>("getMinAge");
            profile.BirthdayDay = obj.Call<int>("getBirthdayDay");
            profile.BirthdayMonth = obj.Call<int>("getBirthdayMonth");
            profile.BirthdayYear = obj.Call<int>("getBirthdayYear");
            return profile;
        }

        public ITask<Texture2D> DownloadAvatar()
        {
            DownloadAvatarTask task = new DownloadAvatarTask();
            task.Action = () => SdkAndroid.RunOnUiThread( () => _manager.Call("downloadAvatar", new AvatarListenerProxy(task) ));
            task.Start();
            return task;
        }

    }
}
