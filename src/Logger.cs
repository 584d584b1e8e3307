/*
 * Implements ILogger by calling static methods of a Java Log class. The class handle is static:
 * the first Logger constructed creates it, and all later instances share it.
 */
using UnityEngine;

namespace RalneVan.Android
{
    internal class Logger : ILogger
    {
        private static AndroidJavaClass _log;

        public Logger()
        {
            _log = _log ?? new AndroidJavaClass("net.ralnevan.androidsdk.common.Log");
        }

        public LogLevel GetThreshold()
        {
            return AndroidHelper.FromAndroidEnum<LogLevel>(_log.CallStatic<AndroidJavaObject>("getLogLevel"));
        }

        public void SetThreshold(LogLevel level)
        {
            // The managed level is converted to the Java LogLevel enum named here before it is
            // set.
            _log.CallStatic("setLogLevel", AndroidHelper.ToAndroidEnum<LogLevel>("net.ralnevan.androidsdk.common.LogLevel", level));
        }

        public void Debug(string message)
        {
            _log.CallStatic("d", message);
        }

        public void Warning(string message)
        {
            _log.CallStatic("w", message);
        }

        public void Error(string message)
        {
            _log.CallStatic("e", message);
        }
    }
}
