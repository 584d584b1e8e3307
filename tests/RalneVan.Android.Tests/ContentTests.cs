/*
 * Checks the content wrapper against a content/ folder in the server folder, which the constructor
 * fills again before each test with a text file, a 3×2 PNG and a small binary. One test covers the
 * list, lookup by id, and the failure when the folder is missing. The other downloads each item as
 * text, texture and bundle. It also covers reading from the cache before and after a download, and
 * a download whose source file is gone.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace RalneVan.Android.Tests
{
    public class ContentTests
    {
        /// <summary>
        /// 5000 characters is more than one 4096-byte chunk, so the text download reports progress
        /// more than once before it reaches 1.
        /// </summary>
        private static readonly string Text = new string('x', 5000);

        public ContentTests()
        {
            var folder = Directory.CreateDirectory(Path.Combine(Server.Folder, "content")).FullName;
            File.WriteAllText(Path.Combine(folder, "notes.txt"), Text);
            File.WriteAllBytes(Path.Combine(folder, "pic.png"), Server.Png(3, 2));
            File.WriteAllBytes(Path.Combine(folder, "level.bin"), new byte[] { 1, 2, 3 });
        }

        [Fact]
        public void ContentListIsTheServersContentFolder()
        {
            var manager = SdkAndroid.GetContentManager();
            var list = Server.Wait(manager.RequestContentList()).Result.ToList();
            // The ids are expected in name order.
            Assert.Equal(new[] { "level.bin", "notes.txt", "pic.png" }, list.Select(c => c.Identifier));
            Assert.Same(list[1], manager.GetContentById("notes.txt"));
            Assert.Null(manager.GetContentById("missing.txt"));
            Server.Wait(manager.RequestContentList());
            // A second list request must keep the same object for an id that is still there.
            Assert.Same(list[1], manager.GetContentById("notes.txt"));

            Directory.Move(Path.Combine(Server.Folder, "content"), Path.Combine(Server.Folder, "away"));
            var failed = Server.Wait(manager.RequestContentList());
            // The folder is moved back before the asserts, so a failing assert can't leave it
            // missing for other tests.
            Directory.Move(Path.Combine(Server.Folder, "away"), Path.Combine(Server.Folder, "content"));
            Assert.True(failed.IsFailed());
            Assert.Contains("No content folder", failed.ErrorMessage);
        }

        [Fact]
        public void ContentDownloadsAsTextTextureAndBundle()
        {
            var manager = SdkAndroid.GetContentManager();
            Server.Wait(manager.RequestContentList());
            var notes = manager.GetContentById("notes.txt");
            var pic = manager.GetContentById("pic.png");
            // Nothing is cached yet, so the read from the cache fails.
            var read = notes.ReadTextFromCache();
            Assert.True(read.IsFailed());
            Assert.Equal("File not found", read.ErrorMessage);

            var text = notes.DownloadAsText();
            using (var reader = Server.Wait(text).Result)
                Assert.Equal(Text, reader.ReadToEnd());
            Assert.Equal(1f, text.Progress);

            var texture = Server.Wait(pic.DownloadAsTexture()).Result;
            Assert.Equal(new[] { 3, 2 }, new[] { texture.width, texture.height });
            Assert.NotNull(Server.Wait(manager.GetContentById("level.bin").DownloadAsBundle()).Result);
            // The texture download above left a device copy, so this read from the cache finds the
            // same 3×2 image.
            Assert.Equal(2, Server.Wait(pic.ReadTextureFromCache()).Result.height);

            File.Delete(Path.Combine(Server.Folder, "content", "notes.txt"));
            var failed = notes.DownloadAsText();
            // The request is expected to be still pending right after it is made; only waiting on
            // it gives the failure from the deleted source.
            Assert.False(failed.IsFinished());
            Assert.True(Server.Wait(failed).IsFailed());
        }
    }
}
