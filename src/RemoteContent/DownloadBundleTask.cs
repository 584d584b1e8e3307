/*
 * On success, posts loading the downloaded file as an AssetBundle, passing this task to
 * WwwAsyncLoader.LoadFile.
 */
using UnityEngine;

namespace RalneVan.Android.RemoteContent
{
    internal class DownloadBundleTask : DownloadContentTask<AssetBundle>
    {
        public override void OnDownloadSucceeded ( string path  )
        {
            MessageQueue.Instance.PostAction ( () => RalneVan.Impl.WwwAsyncLoader.LoadFile ( path, this ) );
        }
    }
}
