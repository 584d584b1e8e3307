/*
 * File download callbacks: progress values, the resulting file path, or an error message.
 */
namespace RalneVan.Android.RemoteContent {
    public interface IDownloadFinishedListener
    {

        void OnDownloadSucceeded(string filePath);

        void OnDownloadProgress(float progress);

        void OnDownloadFailed(string errorMessage);
    }
}
