/*
 * Task that finishes with the downloaded avatar texture, or fails with the error text from the
 * listener callbacks.
 */
using UnityEngine;

namespace RalneVan.Android.Login
{
    internal class DownloadAvatarTask : BasicTask<Texture2D>, IDownloadAvatarListener
    {
        public void OnDownloadSucceeded(Texture2D tex)
        {
            FinishSuccessfully(tex);
        }

        public void OnDownloadFailed(string errorMessage)
        {
            Finish(false, errorMessage);
        }
    }
}
