/*
 * Answers reachability questions from device network state alone. IsNetworkAvailable asks the Java
 * SdkUtils helper, passing the app context from CurrentContextStorage, and both host checks return
 * that same result.
 */
using RalneVan.Reachability;
using UnityEngine;

namespace RalneVan.Android.Reachability
{
    public class ReachabilityManagerAndroid : IReachabilityManager
    {
        private readonly AndroidJavaObject _manager;

        public ReachabilityManagerAndroid(AndroidJavaObject manager)
        {
            _manager = manager;
        }

        public bool IsNetworkAvailable()
        {
            // Both Java class handles are created anew on every call rather than kept in fields.
            AndroidJavaClass sdkUtils = new AndroidJavaClass("net.ralnevan.androidsdk.common.SdkUtils");
            AndroidJavaClass storage = new AndroidJavaClass("net.ralnevan.androidsdk.common.CurrentContextStorage");
            return sdkUtils.CallStatic<bool>("isNetworkAvailable",
                                             storage.CallStatic<AndroidJavaObject>("getAppContext"));
        }

        public bool IsBratetorReachable()
        {
            return IsNetworkAvailable();
        }

        public bool IsHostReachable(string url)
        {
            return IsNetworkAvailable();
        }
    }
}
