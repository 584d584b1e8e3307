/*
 * Drives a Java push manager through IPushManager. Init stores the notification listener, runs the
 * Java init with an AsyncTaskListenerProxy bound to the task, and registers OnInitCompleted to run
 * when the task finishes. If init succeeded and the app was launched by a push, that handler
 * parses the launching message as JSON and delivers it to the listener as a string dictionary.
 * Subscribe reports through a SubscribeUnsubscribeListenerProxy bound to its own task.
 */
using System;
using System.Collections.Generic;
using RalneVan.Push;
using RalneVan.fastJSON;
using UnityEngine;
using JSON = RalneVan.fastJSON.JSON;

namespace RalneVan.Android
{
    internal class PushManager : IPushManager
    {
        private readonly AndroidJavaObject _manager;
        private IPushNotificationListener _listener;

        public PushManager(AndroidJavaObject manager)
        {
            if (manager == null)
                Log.E("PushManager: manager=null");
            _manager = manager;
        }
        
        public ITask Init(String senderId, IPushNotificationListener listener)
        {
            _listener = listener;
            AsyncTask task = new AsyncTask();
            if (_manager == null)
                Log.E("PushManager.Init: manager=null");
            task.Action = () => _manager.Call("init", senderId, new AsyncTaskListenerProxy(task));
            task.NotifyWhenFinished(OnInitCompleted);
            return task.Start();
        }

        public ITask Subscribe(params String[] channels)
        {
            AsyncTask task = new AsyncTask();
            // The channels go to Java as one array argument; called with no channels, that array
            // is empty.
            task.Action = () => _manager.Call("subscribe", channels, new Push.SubscribeUnsubscribeListenerProxy(task));
            return task.Start();
        }
        public String GetPushNotificationMessage()
        {
            return _manager.Call<String>("getPushNotificationMessage");
        }

        public bool WasStartedByPush()
        {
            return _manager.Call<bool>("wasStartedByPush");
        }

        public void OnInitCompleted ( ITask task )
        {
            if (task.IsFailed())
                return;

            if (_listener != null)
            {
                if (WasStartedByPush())
                {
                    // The message must parse to a JSON object; any other JSON shape makes this
                    // cast throw.
                    IDictionary<string, object> json = (IDictionary<string, object>) JSON.Instance.Parse(GetPushNotificationMessage());
                    _listener.OnNotificationReceived(ConvertNotification(json));
                }
            } 
        }

        private IDictionary<String, String> ConvertNotification(IDictionary<String, object> json)
        {
            // Each value becomes its ToString text. For example, {"title":"Hi","count":2} gives
            // title=Hi and count=2, both as strings.
            Dictionary<string, string> result = new Dictionary<string, string>();
            foreach (KeyValuePair<String, object> pair in json)
            {
                result.Add ( pair.Key, pair.Value.ToString() );
            }
            return result;
        }
    }
}
