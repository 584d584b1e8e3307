// Stand-in for the native library's cloud saves and the storage server: the cloud is the server
// folder's saves/, the device's copies are in cache/saves/.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using UnityEngine;

namespace net.ralnevan.androidsdk.storage
{
    public class StorageManager
    {
        private readonly Dictionary<string, CloudSave> _known = new Dictionary<string, CloudSave>();
        private CloudSave[] _saves;

        public void refreshSaveGameList(AndroidJavaProxy listener)
        {
            if (!SdkMain.Online)
            {
                listener.Invoke("onQueryFailed", "Server folder not reachable");
                return;
            }
            var folder = SdkMain.PathOf("saves");
            var files = Directory.Exists(folder) ? Directory.GetFiles(folder) : new string[0];
            _saves = files.Select(f => getOrCreateNew(Path.GetFileName(f))).ToArray();
            listener.Invoke("onQuerySucceeded", new object[] { _saves });
        }

        public CloudSave[] getSaveGameList()
        {
            return _saves;
        }

        public bool checkIdentifierValid(string identifier)
        {
            return Regex.IsMatch(identifier, "^[A-Za-z0-9_-]+$");
        }

        public CloudSave getOrCreateNew(string identifier)
        {
            CloudSave save;
            if (!_known.TryGetValue(identifier, out save))
                _known.Add(identifier, save = new CloudSave(identifier));
            return save;
        }
    }

    public class CloudSave
    {
        private readonly string _identifier;
        private bool _cacheModified;

        public CloudSave(string identifier)
        {
            _identifier = identifier;
        }

        private string Cloud
        {
            get { return SdkMain.PathOf(Path.Combine("saves", _identifier)); }
        }

        public string getIdentifier()
        {
            return _identifier;
        }

        /// <summary>
        /// The device copy's time while it holds changes not uploaded yet, else the cloud copy's.
        /// </summary>
        public DateTime getModified()
        {
            return System.IO.File.GetLastWriteTimeUtc(_cacheModified || !System.IO.File.Exists(Cloud) ? getFilePath() : Cloud);
        }

        public string getRemoteHash()
        {
            if (!System.IO.File.Exists(Cloud)) return null;
            using (var md5 = MD5.Create())
                return BitConverter.ToString(md5.ComputeHash(System.IO.File.ReadAllBytes(Cloud))).Replace("-", "").ToLowerInvariant();
        }

        public string getFilePath()
        {
            var path = SdkMain.PathOf(Path.Combine("cache", "saves", _identifier));
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            return path;
        }

        public java.io.File getFile()
        {
            return new java.io.File(getFilePath());
        }

        public void setCacheModified()
        {
            _cacheModified = true;
        }

        public void upload(AndroidJavaProxy listener)
        {
            if (!System.IO.File.Exists(getFilePath()))
            {
                listener.Invoke("onTaskFailed", "No device copy of " + _identifier + " to upload");
                return;
            }
            Directory.CreateDirectory(SdkMain.PathOf("saves"));
            System.IO.File.Copy(getFilePath(), Cloud, true);
            _cacheModified = false;
            listener.Invoke("onTaskSucceeded");
        }

        public void download(AndroidJavaProxy listener)
        {
            SdkMain.Download(Cloud, getFilePath(), listener, this);
        }
    }
}
