using System;
using RalneVan;
using RalneVan.Android;
using RalneVan.Events;

namespace Game
{
    /// <summary>
    /// Does Unity's part for the SDK: starts it on a server folder, runs the frame loop and hands on
    /// the application's lifecycle.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            var server = args.Length > 0 ? args[0] : "examples/server";
            SdkAndroid.Init("example-token", server);
            Console.WriteLine("SDK " + SdkAndroid.GetVersionInfo().Version + " started on " + server);

            var props = new Props { { "level", 3 }, { "mode", "arcade" } };
            SdkAndroid.GetEventTracker().TrackCustom("level_started", props);
            Console.WriteLine("Custom event level_started sent with " + props);

            var content = Wait(SdkAndroid.GetContentManager().RequestContentList());
            foreach (var item in content.Result)
                Console.WriteLine("Content: " + item.Identifier);

            MessageQueue.Instance.OnApplicationPause(true);
            MessageQueue.Instance.OnApplicationPause(false);
            MessageQueue.Instance.OnDestroy();
            Console.WriteLine("Paused, resumed and destroyed; see events.txt in " + server);
        }

        /// <summary>
        /// Runs frames until the task ends, as Unity would.
        /// </summary>
        private static T Wait<T>(T task) where T : ITask
        {
            while (!task.IsFinished())
                MessageQueue.Instance.Update();
            return task;
        }
    }
}
