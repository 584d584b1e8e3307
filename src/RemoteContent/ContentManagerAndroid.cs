/*
 * Keeps a cached list of ContentAndroid wrappers over the Java content manager. The constructor
 * loads the list once, and GetContentList and GetContentById read that cache. RequestContentList
 * asks Java to refresh; on success, ListDownloadListenerProxy calls OnContentListUpdated to
 * rebuild the cache before completing the task.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RalneVan.RemoteContent;
using UnityEngine;

namespace RalneVan.Android.RemoteContent
{
    internal class ContentManagerAndroid : IContentManager
    {
        private readonly AndroidJavaObject _manager;
        private List<ContentAndroid> _contentList;

        public ContentManagerAndroid(AndroidJavaObject manager)
        {
            _manager = manager;
            _contentList = GetContentListInternal().ToList();
        }

        public ITask<IEnumerable<IContent>> RequestContentList()
        {
            RequestContentListTask task = new RequestContentListTask();
            task.Action = () => SdkAndroid.RunOnUiThread ( () => _manager.Call("refreshContentList", new ListDownloadListenerProxy(task) ));
            task.Start();
            return task;
        }

        public IEnumerable<IContent> GetContentList()
        {
            // Cast captures the current list object now, so an enumerable returned earlier keeps
            // showing the old list after an update replaces the field.
            return _contentList.Cast<IContent>();
        }

        public IContent GetContentById(string id)
        {
            return _contentList.FirstOrDefault(c => c.Identifier == id);
        }

        public void OnContentListUpdated()
        {
            // Existing wrappers are kept and given the new Java object, so references held by
            // callers stay current. For example, with a cache of [A, B] and Java now listing [B,
            // C], the new cache is [old B updated, new C], and A is dropped.
            var actual = GetContentListInternal();
            List<ContentAndroid> newList = new List<ContentAndroid>();
            foreach (var contentAndroid in actual)
            {
                var content = _contentList.FirstOrDefault(c => c.Identifier == contentAndroid.Identifier);
                if (content != null)
                {
                    content.AndroidJavaObject = contentAndroid.AndroidJavaObject;
                }
                else
                {
                    content = contentAndroid;
                }
                newList.Add(content);
            }
            _contentList = newList;
        }

        public static ContentAndroid ContentFromJavaObject(AndroidJavaObject obj)
        {
            return new ContentAndroid(obj);
        }

        private IEnumerable<ContentAndroid> GetContentListInternal ()
        {
            var arrayRaw = _manager.Call<AndroidJavaObject>("getContentList");
            return AndroidHelper.ConvertArray(arrayRaw, ContentFromJavaObject);
        }
    }
}
