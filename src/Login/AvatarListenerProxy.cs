/*
 * Turns Java avatar download callbacks into IDownloadAvatarListener calls. A successful download
 * delivers a Java file, whose absolute path is later loaded as a texture through WwwAsyncLoader. A
 * failure passes on the Java error's text.
 */
using RalneVan.Impl;
using UnityEngine;

namespace RalneVan.Android.Login
{
    /// <summary>
    /// Success and failure are both handed to the main loop: success to load the file, failure to
    /// call the listener.
    /// </summary>
    internal class AvatarListenerProxy : AndroidJavaProxy
    {
        private IDownloadAvatarListener _listener;

        public AvatarListenerProxy(IDownloadAvatarListener listener)
            : base("net.ralnevan.androidsdk.login.AvatarListener")
        {
            _listener = listener;
        }

        public override AndroidJavaObject Invoke(string methodName, AndroidJavaObject[] javaArgs)
        {
            if (methodName == "onDownloadSucceeded")
            {
                // Only the path string is kept, so the posted action holds no Java reference.
                string path = javaArgs[0].Call<string>("getAbsolutePath");
                MessageQueue.Instance.PostAction(() => LoadAvatarFromCache(path));
            }
            else if (methodName == "onDownloadFailed")
            {
                string error = javaArgs[0].Call<string>("toString");
                MessageQueue.Instance.PostAction(() => _listener.OnDownloadFailed(error));
            }
            else
            {
                Log.E("Unknown method called:" + methodName);
            }
            return null;
        }

        private void LoadAvatarFromCache(string path)
        {
            Log.D("Creating www: " + path);
            WwwAsyncLoader.Load("file://" + path, delegate (WWW www) {
                if (www.error != null)
                    _listener.OnDownloadFailed(www.error);
                else
                    _listener.OnDownloadSucceeded(www.texture);
                });
        }
    }
}
