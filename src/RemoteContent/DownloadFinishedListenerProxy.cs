/*
 * Adapts the Java FileDownloadFinishedListener to an IDownloadFinishedListener, calling the
 * listener directly from Invoke. Each callback takes its payload from the second Java argument: a
 * file whose absolute path is passed on, a number read with floatValue, or an error turned into
 * text with toString.
 */
using System;
using RalneVan.RemoteContent;
using UnityEngine;

namespace RalneVan.Android.RemoteContent
{
    public class DownloadFinishedListenerProxy: AndroidJavaProxy
    {
        private readonly IDownloadFinishedListener _listener;
        
        public DownloadFinishedListenerProxy(IDownloadFinishedListener listener) : base("net.ralnevan.androidsdk.rcontent.FileDownloadFinishedListener")
        {
            _listener = listener;
        }

        public override AndroidJavaObject Invoke(string methodName, AndroidJavaObject[] javaArgs)
        {
            if (methodName == "onDownloadSucceeded")
            {
                String path = javaArgs[1].Call<String>("getAbsolutePath");
                _listener.OnDownloadSucceeded(path);
            }
            else if (methodName == "onDownloadProgress")
            {
                float progress = javaArgs[1].Call<float>("floatValue");
                _listener.OnDownloadProgress(progress);
            }
            else if (methodName == "onDownloadFailed")
            {
                String errorMessage = javaArgs[1].Call<String>("toString");
                _listener.OnDownloadFailed(errorMessage);
            }
            else
            {
                // Unknown method names are logged and, like known ones, get null back.
                Log.E("Unknown method called:" + methodName);
            }
            return null;
        }
    }
}
