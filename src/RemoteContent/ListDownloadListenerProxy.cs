/*
 * Adapts the Java ListDownloadFinishedListener to an IContentListDownloadListener, calling the
 * listener directly from Invoke.
 */
using System.Linq;
using RalneVan.RemoteContent;
using UnityEngine;

namespace RalneVan.Android.RemoteContent
{
    public class ListDownloadListenerProxy : AndroidJavaProxy
    {
        private readonly IContentListDownloadListener _listener;

        public ListDownloadListenerProxy(IContentListDownloadListener listener) : base("net.ralnevan.androidsdk.rcontent.ListDownloadFinishedListener")
        {
            _listener = listener;
        }

        public override AndroidJavaObject Invoke(string methodName, AndroidJavaObject[] javaArgs)
        {
            if (methodName == "onDownloadSucceeded")
            {
                ((ContentManagerAndroid)SdkAndroid.GetContentManager()).OnContentListUpdated();
                // The list is read only after the OnContentListUpdated call above has rebuilt the
                // manager's cache, so the listener gets the refreshed wrappers.
                _listener.OnDownloadSucceeded(SdkAndroid.GetContentManager().GetContentList().ToArray());
            }
            else if (methodName == "onDownloadFailed")
            {
                // Unlike the file download proxy, this callback takes its error from the first
                // Java argument.
                string errorMessage = javaArgs[0].Call<string>("toString");
                _listener.OnDownloadFailed(errorMessage);
            }
            else
            {
                Log.E("Unknown method called:" + methodName);
            }
            return null;
        }
    }
}
