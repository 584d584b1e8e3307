/*
 * Callbacks for downloading the remote content list: the content entries, or a message.
 */
using RalneVan.RemoteContent;

namespace RalneVan.Android.RemoteContent {
    public interface IContentListDownloadListener
    {

        void OnDownloadSucceeded(IContent[] contentInfos);

        void OnDownloadFailed(string message);

    }
}
