/*
 * Wraps one Java remote content item. Setting AndroidJavaObject also rereads Identifier from
 * getTitle and Type from getType, so the manager can swap in a newer Java object without replacing
 * this wrapper. All three Download methods follow one pattern: a task subclass, which turns the
 * downloaded path into a texture, a text reader or a bundle, is handed to a
 * DownloadFinishedListenerProxy for a Java download call routed through SdkAndroid.RunOnUiThread.
 */
using System;
using System.IO;
using RalneVan.Impl;
using RalneVan.RemoteContent;
using UnityEngine;

namespace RalneVan.Android.RemoteContent
{
    internal class ContentAndroid : IContent
    {
        private AndroidJavaObject _content;

        public ContentAndroid(AndroidJavaObject obj)
        {
            AndroidJavaObject = obj;
        }

        public AndroidJavaObject AndroidJavaObject
        {
            get { return _content; }
            set
            {
                _content = value;
                // A null value throws here, because the title is read from it at once.
                Identifier = _content.Call<String>("getTitle");
                Type = AndroidHelper.FromAndroidEnum<ContentType>(_content.Call<AndroidJavaObject>("getType"));
            }
        }

        public String Identifier { get; private set; }
        private ContentType Type { set; get; }

        public IProgressTask<Texture2D> DownloadAsTexture()
        {
            DownloadTextureTask task = new DownloadTextureTask();
            task.Action = () => SdkAndroid.RunOnUiThread(()=>_content.Call("download", new DownloadFinishedListenerProxy(task)));
            task.Start();
            return task;
        }

        public IProgressTask<StreamReader> DownloadAsText()
        {
            DownloadTextTask task = new DownloadTextTask();
            task.Action = () => SdkAndroid.RunOnUiThread(()=>_content.Call("download", new DownloadFinishedListenerProxy(task)));
            task.Start();
            return task;
        }

        public IProgressTask<AssetBundle> DownloadAsBundle()
        {
            DownloadBundleTask task = new DownloadBundleTask();
            task.Action = () => SdkAndroid.RunOnUiThread(()=>_content.Call("download", new DownloadFinishedListenerProxy(task)));
            task.Start();
            return task;
        }

        public ITask<Texture2D> ReadTextureFromCache()
        {
            BasicTask<Texture2D> task = new BasicTask<Texture2D>();
            // The cached path is read from Java when this method is called, before the task's
            // Action runs.
            String filePath = _content.Call<String>("getCachedFilePath");
            task.Action = () => WwwAsyncLoader.LoadFile(Path.GetFullPath(filePath), task);
            task.Start();
            return task;
        }

        public ITask<StreamReader> ReadTextFromCache()
        {
            BasicTask<StreamReader> task = new BasicTask<StreamReader>();
            String filePath = _content.Call<String>("getCachedFilePath");
            if (!File.Exists(filePath))
            {
                // The task is finished synchronously on both paths, so it is already complete when
                // it is returned.
                task.Finish(false, "File not found");
            }
            else
            {
                try
                {
                    // The reader owns the FileStream, so disposing the reader closes the file.
                    // Only FileNotFoundException, such as a file removed after the Exists check,
                    // is turned into a failure.
                    StreamReader reader = new StreamReader ( new FileStream(filePath, FileMode.Open) );
                    task.FinishSuccessfully(reader);
                }
                catch (FileNotFoundException e)
                {
                    Log.E("Can't load file " + filePath, e);
                    task.Finish(false, e.Message);
                }
            }
            return task;
        }
    }
}
