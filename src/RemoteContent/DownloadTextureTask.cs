/*
 * On success, posts loading the file's full path as a texture, passing this task to
 * WwwAsyncLoader.LoadFile.
 */
using System.IO;
using RalneVan.Impl;
using UnityEngine;

namespace RalneVan.Android.RemoteContent
{
    internal class DownloadTextureTask : DownloadContentTask<Texture2D>
    {
        public override void OnDownloadSucceeded(string path)
        {
            MessageQueue.Instance.PostAction(() => WwwAsyncLoader.LoadFile(Path.GetFullPath(path), this ));
        }
    }
}
