using System;
using System.IO;
using RalneVan;
using RalneVan.Android;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RalneVan.Android.Tests
{
    /// <summary>
    /// One SDK start for the whole run, on a temporary server folder.
    /// </summary>
    static class Server
    {
        public static readonly string Folder = Path.Combine(Path.GetTempPath(), "ralnevan-" + Guid.NewGuid().ToString("N"));
        public static readonly string InitLog;

        static Server()
        {
            Directory.CreateDirectory(Folder);
            AppDomain.CurrentDomain.ProcessExit += (sender, e) => Directory.Delete(Folder, true);
            var console = Console.Out;
            var log = new StringWriter();
            Console.SetOut(log);
            SdkAndroid.Init("token", Folder);
            Console.SetOut(console);
            InitLog = log.ToString();
        }

        public static string[] Lines(string file)
        {
            return File.ReadAllLines(Path.Combine(Folder, file));
        }

        /// <summary>
        /// Two accounts, the first with an avatar.
        /// </summary>
        public static void Users()
        {
            File.WriteAllBytes(Path.Combine(Folder, "ann.png"), Png(5, 4));
            File.WriteAllLines(Path.Combine(Folder, "users.txt"), new[] {
                "tok-ann|u1|ann@example.com|Ann|Lee|annie|female|18|2|3|1990|ann.png",
                "tok-bob|u2|bob@example.com|Bob|Ray|bobby|male|21|4|5|1985|"
            });
        }

        /// <summary>
        /// The start of a PNG file: enough for its size to be read.
        /// </summary>
        public static byte[] Png(int width, int height)
        {
            return new byte[] { 137, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82,
                0, 0, 0, (byte) width, 0, 0, 0, (byte) height, 8, 6, 0, 0, 0 };
        }

        /// <summary>
        /// Runs frames until the task ends.
        /// </summary>
        public static T Wait<T>(T task) where T : ITask
        {
            for (var frame = 0; !task.IsFinished(); frame++)
            {
                Assert.True(frame < 100, "task did not finish");
                MessageQueue.Instance.Update();
            }
            return task;
        }
    }
}
