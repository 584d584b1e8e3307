/*
 * Adapts the Java LoginListener interface to a C# ILoginListener. Java calls Invoke with a method
 * name, and the proxy passes each known callback straight to the listener, converting the profile
 * with LoginManagerAndroid.ConvertUserProfile.
 */
using System;
using RalneVan.Login;
using UnityEngine;

namespace RalneVan.Android.Login
{
    internal class LoginListenerProxy : AndroidJavaProxy
    {
        private readonly ILoginListener _listener;

        public LoginListenerProxy(ILoginListener listener)
            : base("net.ralnevan.androidsdk.login.LoginListener")
        {
            _listener = listener;
        }

        public override AndroidJavaObject Invoke(String methodName, AndroidJavaObject[] javaArgs )
        {
            if (methodName == "onLoginSucceeded")
            {
                AndroidJavaObject profileRaw = javaArgs[0];
                // A success callback that carries a null profile is reported to the listener as a
                // login failure rather than as a login.
                if (profileRaw == null)
                    _listener.OnLoginFailed("Unexpected error while fetching user profile");
                else
                    _listener.OnUserLoggedIn(LoginManagerAndroid.ConvertUserProfile(profileRaw));
            }
            else if (methodName == "onLoginFailed")
            {
                String message = javaArgs[0].Call<String>("toString");
                _listener.OnLoginFailed(message);
            }
            else if (methodName == "onLogout")
            {
                _listener.OnUserLoggedOut();
            }
            else
            {
                Log.E("Unknown method called:" + methodName);
            }
            // Every callback gets null back, including unknown method names.
            return null;
        }
    }
}
