/*
 * Base for content download tasks that receive callbacks from DownloadFinishedListenerProxy.
 * Progress is stored and raised to ProgressChanged handlers synchronously, while failure is posted
 * through MessageQueue. Each subclass decides how a downloaded file path becomes the result.
 */
using System;
using RalneVan.RemoteContent;

namespace RalneVan.Android.RemoteContent
{
    internal abstract class DownloadContentTask<T> : BasicTask<T>, IProgressTask<T>, IDownloadFinishedListener
        where T : class
    {
        private Action<IProgressTask<T>> _progressChangedEvent;
        public float Progress { private set; get; }
        public event Action<IProgressTask<T>> ProgressChanged { add { _progressChangedEvent += value; } remove { _progressChangedEvent -= value; } }

        public void OnDownloadProgress(float progress)
        {
            Progress = progress;
            FireProgressChanged();
        }

        public void OnDownloadFailed(string errorMessage)
        {
            MessageQueue.Instance.PostAction(() => Finish(false, errorMessage));
        }

        public abstract void OnDownloadSucceeded(string path);

        private void FireProgressChanged()
        {
            // Copying the delegate first means a handler removed after the null check cannot cause
            // a null call.
            Action<IProgressTask<T>> handler = _progressChangedEvent;
            if (handler != null) handler(this);
        }
    }
}
