// Stand-in for the SDK's native Android library and its game server: C# classes under their Java
// names, doing the work on a local server folder (the url given to init).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using net.ralnevan.androidsdk.common;
using net.ralnevan.androidsdk.events;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace android.app
{
    /// <summary>
    /// The stand-in device has a single thread: runOnUiThread runs the runnable at once.
    /// </summary>
    public class Activity
    {
        public void runOnUiThread(AndroidJavaRunnable runnable)
        {
            runnable();
        }
    }
}

namespace com.unity3d.player
{
    public static class UnityPlayer
    {
        public static readonly android.app.Activity currentActivity = new android.app.Activity();
    }
}

namespace java.lang
{
    public static class Enum
    {
        /// <summary>
        /// Case-sensitive, as in Java.
        /// </summary>
        public static object valueOf(Type enumClass, string name)
        {
            // System.Enum.Parse also accepts a number or several names joined by commas, and it
            // throws ArgumentException for an unknown name. Java's valueOf accepts only the exact
            // name of one constant and throws IllegalArgumentException.
            return System.Enum.Parse(enumClass, name);
        }
    }

    public class Float
    {
        private readonly float _value;

        public Float(float value)
        {
            _value = value;
        }

        public float floatValue()
        {
            return _value;
        }
    }
}

namespace java.io
{
    public class File
    {
        private readonly string _path;

        public File(string path)
        {
            _path = path;
        }

        public string getAbsolutePath()
        {
            // Path.GetFullPath also removes . and .. segments, which Java's getAbsolutePath leaves
            // in place; in Java only getCanonicalPath resolves them.
            return Path.GetFullPath(_path);
        }
    }
}

namespace org.json
{
    public class JSONObject
    {
        private readonly JObject _json;

        public JSONObject(string json)
        {
            // Bad JSON throws Newtonsoft's JsonReaderException here, where org.json throws
            // JSONException.
            _json = JObject.Parse(json);
        }

        public override string ToString()
        {
            return _json.ToString(Formatting.None);
        }
    }
}

namespace net.ralnevan.androidsdk
{
    public class VersionInfo
    {
        private readonly string[] _fields;

        public VersionInfo(params string[] fields)
        {
            _fields = fields;
        }

        public string getVersion() { return _fields[0]; }
        public string getRevision() { return _fields[1]; }
        public string getBranch() { return _fields[2]; }
        public string getBuild() { return _fields[3]; }
    }

    public static class SdkMain
    {
        private static int _socketTimeout = 30000;
        private static EventTracker _eventTracker;
        private static rcontent.ContentManager _contentManager;
        private static inapp.InAppManager _inAppManager;
        private static login.LoginManager _loginManager;
        private static push.PushAgent _pushAgent;
        private static storage.StorageManager _storageManager;
        private static leaderboards.LeaderboardManager _leaderboardManager;
        private static reachability.ReachabilityManager _reachabilityManager;
        private static achievements.AchievementManager _achievementManager;

        /// <summary>
        /// The server folder, and the timeout for connecting to it in milliseconds.
        /// </summary>
        public static string Folder { get; private set; }
        public static int ConnectionTimeout { get; private set; }

        public static void onCreate(android.app.Activity activity)
        {
            CurrentContextStorage.Context = activity;
            Log.d("onCreate");
        }

        /// <summary>
        /// The url is a path or a file:// url of the server folder; null means the working directory.
        /// </summary>
        public static void init(string apiToken, string url)
        {
            url = url ?? ".";
            Folder = Path.GetFullPath(url.StartsWith("file://") ? url.Substring("file://".Length) : url);
            Log.d("init: server folder " + Folder);
        }

        public static int getSocketTimeout()
        {
            return _socketTimeout;
        }

        public static void setSocketTimeout(int milliseconds)
        {
            _socketTimeout = milliseconds;
        }

        public static void setConnectionTimeout(int milliseconds)
        {
            ConnectionTimeout = milliseconds;
        }

        public static VersionInfo getVersionInfo()
        {
            return new VersionInfo("1.0.0", "1", "main", "1");
        }

        public static void onPause(android.app.Activity activity)
        {
            Append("events.txt", "pause");
        }

        public static void onResume(android.app.Activity activity)
        {
            Append("events.txt", "resume");
            if (_inAppManager != null) _inAppManager.Resume();
        }

        public static void onDestroy(android.app.Activity activity)
        {
            Append("events.txt", "destroy");
        }

        public static EventTracker getEventTracker()
        {
            return _eventTracker ?? (_eventTracker = new EventTracker());
        }

        public static rcontent.ContentManager getContentManager()
        {
            return _contentManager ?? (_contentManager = new rcontent.ContentManager());
        }

        public static inapp.InAppManager getInAppManager()
        {
            return _inAppManager ?? (_inAppManager = new inapp.InAppManager());
        }

        public static login.LoginManager getLoginManager()
        {
            return _loginManager ?? (_loginManager = new login.LoginManager());
        }

        public static push.PushAgent getPushAgent()
        {
            return _pushAgent ?? (_pushAgent = new push.PushAgent());
        }

        public static storage.StorageManager getStorageManager()
        {
            return _storageManager ?? (_storageManager = new storage.StorageManager());
        }

        public static leaderboards.LeaderboardManager getLeaderboardManager()
        {
            return _leaderboardManager ?? (_leaderboardManager = new leaderboards.LeaderboardManager());
        }

        public static reachability.ReachabilityManager getReachabilityManager()
        {
            return _reachabilityManager ?? (_reachabilityManager = new reachability.ReachabilityManager());
        }

        public static achievements.AchievementManager getAchievementManager()
        {
            return _achievementManager ?? (_achievementManager = new achievements.AchievementManager());
        }

        /// <summary>
        /// The server can be reached while its folder exists.
        /// </summary>
        internal static bool Online
        {
            get { return Directory.Exists(Folder); }
        }

        internal static string PathOf(string name)
        {
            return Path.Combine(Folder, name);
        }

        internal static void Append(string file, params object[] fields)
        {
            var line = string.Join("|", Array.ConvertAll(fields, f => Convert.ToString(f, CultureInfo.InvariantCulture)));
            System.IO.File.AppendAllText(PathOf(file), line + "\n");
        }

        /// <summary>
        /// The records of a server file, one a line with | between fields; null when it is missing.
        /// </summary>
        internal static string[][] Records(string name)
        {
            var file = PathOf(name);
            return System.IO.File.Exists(file)
                ? System.IO.File.ReadAllLines(file).Where(l => l.Length > 0).Select(l => l.Split('|')).ToArray() : null;
        }

        /// <summary>
        /// Downloads for a listener: onDownloadProgress(item, Float) after each chunk, then
        /// onDownloadSucceeded with the given arguments, the item first, or onDownloadFailed(item, message).
        /// </summary>
        internal static void Download(string from, string to, AndroidJavaProxy listener, params object[] succeeded)
        {
            var item = succeeded[0];
            try
            {
                Copy(from, to, p => listener.Invoke("onDownloadProgress", item, new java.lang.Float(p)));
            }
            catch (IOException e)
            {
                listener.Invoke("onDownloadFailed", item, e.Message);
                return;
            }
            listener.Invoke("onDownloadSucceeded", succeeded);
        }

        /// <summary>
        /// Copies a file in chunks, telling the fraction done after each.
        /// </summary>
        internal static void Copy(string from, string to, Action<float> progress)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(to));
            using (var input = System.IO.File.OpenRead(from))
            using (var output = System.IO.File.Create(to))
            {
                var buffer = new byte[4096];
                int read;
                while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    output.Write(buffer, 0, read);
                    progress((float) output.Length / input.Length);
                }
            }
        }
    }
}

namespace net.ralnevan.androidsdk.common
{
    public enum LogLevel
    {
        Debug,
        Warning,
        Error
    }

    /// <summary>
    /// The device log: prints what is at or above the threshold.
    /// </summary>
    public static class Log
    {
        private static LogLevel _level = LogLevel.Debug;

        public static LogLevel getLogLevel()
        {
            return _level;
        }

        public static void setLogLevel(LogLevel level)
        {
            _level = level;
        }

        public static void d(string message) { Print(LogLevel.Debug, message); }
        public static void w(string message) { Print(LogLevel.Warning, message); }
        public static void e(string message) { Print(LogLevel.Error, message); }

        private static void Print(LogLevel level, string message)
        {
            if (level >= _level) Console.WriteLine(level.ToString()[0] + "/RalneVan: " + message);
        }
    }

    public static class CurrentContextStorage
    {
        internal static android.app.Activity Context;

        public static android.app.Activity getAppContext()
        {
            return Context;
        }
    }

    public static class SdkUtils
    {
        /// <summary>
        /// The addresses of the pages that the stand-in device opened, in order.
        /// </summary>
        public static readonly System.Collections.Generic.List<string> OpenedPages = new System.Collections.Generic.List<string>();

        public static bool isNetworkAvailable(android.app.Activity context)
        {
            return SdkMain.Online;
        }

        public static void openFacebookPage(string pageId)
        {
            var address = "https://www.facebook.com/" + pageId;
            OpenedPages.Add(address);
            Log.d("Opening " + address);
        }
    }

    public static class DateHelper
    {
        private const string Format = "yyyy-MM-dd'T'HH:mm:ss.fff'Z'";

        public static string stringFromDate(DateTime date)
        {
            return date.ToUniversalTime().ToString(Format, CultureInfo.InvariantCulture);
        }

        public static DateTime dateFromString(string date)
        {
            return DateTime.ParseExact(date, Format, CultureInfo.InvariantCulture,
                DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
        }
    }
}

namespace net.ralnevan.androidsdk.reachability
{
    public class ReachabilityManager
    {
    }
}

namespace net.ralnevan.androidsdk.achievements
{
    public class AchievementManager
    {
    }
}

namespace net.ralnevan.androidsdk.events
{
    /// <summary>
    /// Each event is one line of the server folder's events.txt, its properties as JSON.
    /// </summary>
    public class EventTracker
    {
        public void addSessionStartParams(org.json.JSONObject props)
        {
            SdkMain.Append("events.txt", "session", props);
        }

        public void customEvent(string name)
        {
            SdkMain.Append("events.txt", "custom", name);
        }

        public void customEvent(string name, org.json.JSONObject props)
        {
            SdkMain.Append("events.txt", "custom", name, props);
        }

        public void itemPurchased(string item, string transactionId, float price, string currency)
        {
            SdkMain.Append("events.txt", "purchase", item, transactionId, price, currency);
        }

        public void itemPurchased(string item, string transactionId, float price, string currency, org.json.JSONObject props)
        {
            SdkMain.Append("events.txt", "purchase", item, transactionId, price, currency, props);
        }
    }
}
