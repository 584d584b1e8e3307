/*
 * Static Unity-side entry point to a native Android SDK, reached through JNI. Init must run first:
 * it loads the Java main class, hooks activity lifecycle events from the message queue, reads the
 * native socket timeout and starts native initialization on the UI thread. Every other member
 * except the version lookup checks for initialization and throws if it has not happened. Each
 * manager getter wraps the Java-side manager object in a C# adapter once and caches it in a static
 * field. Timeout is exposed in seconds but stored and passed to Java in milliseconds.
 */
using RalneVan.Android.Achievements;
using RalneVan.Android.CloudSave;
using RalneVan.Android.IAP;
using RalneVan.Android.Leaderboards;
using RalneVan.Android.Reachability;
using RalneVan.Android.RemoteContent;
using RalneVan.IAP;
using RalneVan.Impl;
using RalneVan.RemoteContent;
using UnityEngine;
using LoginManager = RalneVan.Android.Login.LoginManagerAndroid;

namespace RalneVan.Android {
    [VersionInfo("1.0.0", "1", "main", "1")]
    public static class SdkAndroid {
        /// <summary>
        /// Value in seconds; reading or writing it before Init throws, through the guard in the
        /// accessors.
        /// </summary>
        public static float Timeout {
            get { return GetTimeout(); }
            set { SetTimeout(value); }
        }

        /// <summary>
        /// Becomes true once Init creates the Java class handle, and nothing in this class sets it
        /// back to false.
        /// </summary>
        public static bool Initialized {
            get { return _sdkMain != null; }
        }


        #region Fields

        private static RalneVan.Events.IEventTracker _eventTracker;
        private static IContentManager _contentManager;
        private static IInAppPurchaseManager _inAppManager;
        private static RalneVan.Login.ILoginManager _loginManager;
        private static RalneVan.Push.IPushManager _pushManager;
        private static RalneVan.Achievements.IAchievementManager _achievementManager;
        private static RalneVan.Leaderboards.ILeaderboardManager _leaderboardManager;
        private static RalneVan.CloudSave.ICloudSaveManager _cloudSaveManager;
        private static RalneVan.Reachability.IReachabilityManager _reachabilityManager;
        /// <summary>
        /// Handle to the native main class; non-null means initialized, and every guarded member
        /// depends on it.
        /// </summary>
        private static AndroidJavaClass _sdkMain;
        private static IVersionInfo _versionInfo;

        #endregion //Fields


        #region Methods

        /// <summary>
        /// A repeat call logs a warning and returns without redoing any setup, so the lifecycle
        /// handlers are subscribed only once.
        /// </summary>
        public static void Init(string apiToken, string url = null) {
            if (_sdkMain != null) {
                new Logger().Warning("SDK already initialized!");
                return;
            }
            Log.Logger = new Logger();

            // Attaches the calling thread to the Java VM before the JNI calls below.
            AndroidJNI.AttachCurrentThread();

            // Lifecycle events from the message queue are forwarded to the native side together
            // with the current activity.
            MessageQueue.Instance.EventPause += OnPause;
            MessageQueue.Instance.EventResume += OnResume;
            MessageQueue.Instance.EventDestroy += OnDestroy;

            // Assigned before the calls below because the guard in GetNativeVersion, reached from
            // the version check, requires it.
            _sdkMain = new AndroidJavaClass("net.ralnevan.androidsdk.SdkMain");
            _sdkMain.CallStatic("onCreate", GetActivity());
            // Caches the native default in milliseconds so Timeout can be read without a native
            // call.
            _timeout = _sdkMain.CallStatic<int>("getSocketTimeout");
            // Native init is posted to the UI thread, so Init can return before it has run; the
            // lambda captures the token and url.
            RunOnUiThread(() => { _sdkMain.CallStatic("init", apiToken, url); });

            // Compares this wrapper's attribute version with the native library's version; a
            // non-null result is logged as an error and initialization still continues.
            var result = VersionUtils.Check(GetVersionInfo(), GetNativeVersion());
            if (result != null) Log.E(result);
        }

        /// <summary>
        /// Creates the adapter on the first call and returns that same cached instance afterwards;
        /// the other manager getters follow the same pattern.
        /// </summary>
        public static RalneVan.Events.IEventTracker GetEventTracker() {
            SdkGuard();
            return _eventTracker ?? (_eventTracker = new EventTrackerAndroid(_sdkMain.CallStatic<AndroidJavaObject>("getEventTracker")));
        }

        public static IContentManager GetContentManager() {
            SdkGuard();
            return _contentManager ?? (_contentManager = new ContentManagerAndroid(_sdkMain.CallStatic<AndroidJavaObject>("getContentManager")));
        }

        public static IInAppPurchaseManager GetInAppPurchaseManager() {
            SdkGuard();
            return _inAppManager ?? (_inAppManager = new InAppPurchaseManagerAndroid(_sdkMain.CallStatic<AndroidJavaObject>("getInAppManager")));
        }

        public static RalneVan.Login.ILoginManager GetLoginManager() {
            SdkGuard();
            return _loginManager ?? (_loginManager = new LoginManager(_sdkMain.CallStatic<AndroidJavaObject>("getLoginManager")));
        }

        public static RalneVan.Push.IPushManager GetPushManager() {
            SdkGuard();
            return _pushManager ?? (_pushManager = new PushManager(_sdkMain.CallStatic<AndroidJavaObject>("getPushAgent")));
        }

        public static RalneVan.CloudSave.ICloudSaveManager GetCloudSaveManager() {
            SdkGuard();
            return _cloudSaveManager ?? (_cloudSaveManager = new CloudSaveManagerAndroid(_sdkMain.CallStatic<AndroidJavaObject>("getStorageManager")));
        }

        public static RalneVan.Achievements.IAchievementManager GetAchievementManager() {
            SdkGuard();
            return _achievementManager ?? (_achievementManager = new AchievementManager(_sdkMain.CallStatic<AndroidJavaObject>("getAchievementManager")));
        }

        public static RalneVan.Leaderboards.ILeaderboardManager GetLeaderboardManager() {
            SdkGuard();
            return _leaderboardManager ?? (_leaderboardManager = new LeaderboardManager(_sdkMain.CallStatic<AndroidJavaObject>("getLeaderboardManager")));
        }

        public static RalneVan.Reachability.IReachabilityManager GetReachabilityManager() {
            SdkGuard();
            return _reachabilityManager ?? (_reachabilityManager = new ReachabilityManagerAndroid(_sdkMain.CallStatic<AndroidJavaObject>("getReachabilityManager")));
        }

        /// <summary>
        /// Read from this class's VersionInfo attribute, so it needs no initialization; cached
        /// after the first call.
        /// </summary>
        public static IVersionInfo GetVersionInfo() {
            return _versionInfo ?? (_versionInfo = VersionInfoAttribute.Instance(typeof(SdkAndroid)));
        }

        /// <summary>
        /// Wraps the action in a Java runnable and posts it to the current activity's UI thread
        /// instead of running it on the calling thread.
        /// </summary>
        internal static void RunOnUiThread(System.Action action) {
            AndroidJavaObject activity = GetActivity();
            activity.Call("runOnUiThread", new AndroidJavaRunnable(action));
        }

        /// <summary>
        /// Looks up Unity's current activity again on every call instead of caching it.
        /// </summary>
        private static AndroidJavaObject GetActivity() {
            AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            return UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        }

        /// <summary>
        /// Forwards the pause to the native SDK along with the current activity.
        /// </summary>
        private static void OnPause() {
            SdkGuard();
            _sdkMain.CallStatic("onPause", GetActivity());
        }

        private static void OnResume() {
            SdkGuard();
            _sdkMain.CallStatic("onResume", GetActivity());
        }

        private static void OnDestroy() {
            SdkGuard();
            _sdkMain.CallStatic("onDestroy", GetActivity());
        }

        /// <summary>
        /// Milliseconds; stays -1 until Init reads the native value.
        /// </summary>
        private static int _timeout = -1;

        private static float GetTimeout() {
            SdkGuard();
            // Converts milliseconds to seconds, e.g. 15000 becomes 15.0f.
            return _timeout/1000.0f;
        }

        private static void SetTimeout(float timeout) {
            SdkGuard();
            // The cast truncates toward zero: 2.5 s becomes 2500 ms, and 0.0009 s becomes 0.
            _timeout = (int) (timeout*1000);
            // Socket and connection timeouts are both set from the same value, passed in whole
            // milliseconds.
            _sdkMain.CallStatic("setSocketTimeout", _timeout);
            _sdkMain.CallStatic("setConnectionTimeout", _timeout);
        }

        /// <summary>
        /// Builds a C# version from the four string getters of the native version object.
        /// </summary>
        private static IVersionInfo GetNativeVersion() {
            SdkGuard();
            var version = _sdkMain.CallStatic<AndroidJavaObject>("getVersionInfo");
            return new VersionInfo(
                version.Call<string>("getVersion"),
                version.Call<string>("getRevision"),
                version.Call<string>("getBranch"),
                version.Call<string>("getBuild")
            );
        }

        private static void SdkGuard() {
            // Thrown by every guarded member when Init has not been called.
            if (_sdkMain == null) throw new BratetorException("SDK not initialized!");
        }
        #endregion //Methods
    }
}
