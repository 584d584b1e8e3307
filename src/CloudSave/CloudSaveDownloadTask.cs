/*
 * Serves as both the download task and its listener. Progress callbacks update Progress and raise
 * ProgressChanged, and completion, whether it succeeds or fails, reads the local cache as the
 * result.
 */
using System;
using System.IO;
using RalneVan.CloudSave;

namespace RalneVan.Android.CloudSave
{
	class CloudSaveDownloadTask : BasicTask<Stream>, IProgressTask<Stream>, ICloudSaveDownloadListener
	{
		private Action<IProgressTask<Stream>> _progressChangedEvent;

		public float Progress { private set; get; }
		public event Action<IProgressTask<Stream>> ProgressChanged { add { _progressChangedEvent += value; } remove { _progressChangedEvent -= value; } }

		public void OnDownloadSucceeded(ICloudSave save)
		{
			FinishSuccessfully(save.ReadFromCache());
		}

		public void OnDownloadProgress(ICloudSave save, float progress)
		{
			Progress = progress;
			FireProgressChanged();
		}

		public void OnDownloadFailed(ICloudSave save, string errorMessage)
		{
			// On failure the result is still whatever ReadFromCache returns (the previously cached
			// content, or null), passed along with the error message.
			FinishUnsuccessfully(save.ReadFromCache(), errorMessage);
		}

		private void FireProgressChanged()
		{
			var handler = _progressChangedEvent;
			if (handler != null)
				handler(this);
		}
	}
}
