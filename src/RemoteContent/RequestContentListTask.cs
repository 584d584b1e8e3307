/*
 * Completes a content list request on the same thread that calls the listener. Success stores the
 * wrapper array as the result, and failure finishes the task with the message.
 */
using System.Collections.Generic;
using RalneVan.RemoteContent;

namespace RalneVan.Android.RemoteContent
{
    internal class RequestContentListTask : BasicTask<IEnumerable<IContent>>, IContentListDownloadListener
    {
        public void OnDownloadSucceeded(IContent[] contents)
        {
            FinishSuccessfully(contents);
        }

        public void OnDownloadFailed(string message)
        {
            Finish(false, message);
        }
    }
}
