// Stand-in for the native library's remote content: the items are the files of the server
// folder's content/, downloaded into cache/content/.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

namespace net.ralnevan.androidsdk.rcontent
{
    public enum ContentType
    {
        TEXTURE,
        TEXT,
        BUNDLE
    }

    public class ContentManager
    {
        private Content[] _contents = new Content[0];

        public Content[] getContentList()
        {
            return _contents;
        }

        public void refreshContentList(AndroidJavaProxy listener)
        {
            var folder = SdkMain.PathOf("content");
            if (!Directory.Exists(folder))
            {
                listener.Invoke("onDownloadFailed", "No content folder at " + folder);
                return;
            }
            _contents = Directory.GetFiles(folder).OrderBy(f => f, StringComparer.Ordinal).Select(f => new Content(f)).ToArray();
            listener.Invoke("onDownloadSucceeded", new object[] { _contents });
        }
    }

    public class Content
    {
        private readonly string _file;

        public Content(string file)
        {
            _file = file;
        }

        public string getTitle()
        {
            return Path.GetFileName(_file);
        }

        public ContentType getType()
        {
            switch (Path.GetExtension(_file).ToLowerInvariant())
            {
                case ".png":
                case ".jpg":
                    return ContentType.TEXTURE;
                case ".txt":
                case ".json":
                    return ContentType.TEXT;
                default:
                    return ContentType.BUNDLE;
            }
        }

        public string getCachedFilePath()
        {
            return SdkMain.PathOf(Path.Combine("cache", "content", getTitle()));
        }

        public void download(AndroidJavaProxy listener)
        {
            SdkMain.Download(_file, getCachedFilePath(), listener, this, new java.io.File(getCachedFilePath()));
        }
    }
}
