using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using Xunit;

namespace RalneVan.Android.Tests
{
    public class CloudSaveTests
    {
        /// <summary>
        /// 6000 bytes is more than one 4096-byte chunk of the stub's Copy, so a download reports
        /// progress twice, 4096/6000 ≈ 0.68 and then 1, before it succeeds.
        /// </summary>
        private static readonly byte[] Data = Enumerable.Range(0, 6000).Select(i => (byte) i).ToArray();

        [Fact]
        public void SaveListComesFromTheCloud()
        {
            Directory.CreateDirectory(Path.Combine(Server.Folder, "saves"));
            File.WriteAllText(Path.Combine(Server.Folder, "saves", "slot-1"), "level 3");
            var manager = SdkAndroid.GetCloudSaveManager();
            // The space and the ! fall outside letters, digits, _ and -, so this identifier is
            // expected to be rejected before any save object is made.
            Assert.Throws<BratetorException>(() => manager.GetOrCreateNew("bad id!"));
            var saves = Server.Wait(manager.RefreshCloudSaveList()).Result;
            var slot = manager.GetCloudSaveById("slot-1");
            Assert.Contains(slot, saves);
            // A second lookup must give back the very object that the refreshed list holds, not a
            // new wrapper.
            Assert.Same(slot, manager.GetOrCreateNew("slot-1"));
            // Nothing has been downloaded yet, so there is no device copy to read.
            Assert.Null(slot.ReadFromCache());
            // A save made only on the device, never uploaded, is still expected in the manager's
            // list.
            Assert.Contains(manager.GetOrCreateNew("fresh_2"), manager.GetCloudSaveList());
        }

        [Fact]
        public void WrittenSaveUploadsAndDownloadsAgain()
        {
            var manager = SdkAndroid.GetCloudSaveManager();
            var save = manager.GetOrCreateNew("progress");
            // Nothing has been written yet, so the stub finds no device copy and fails with its
            // "No device copy of progress to upload" message.
            Assert.Contains("No device copy", Server.Wait(save.Upload()).ErrorMessage);
            // With no file under saves/, the stub's hash is null.
            Assert.Null(save.RemoteHash);
            using (var stream = save.OpenForWrite())
                stream.Write(Data, 0, Data.Length);
            Assert.False(Server.Wait(save.Upload()).IsFailed());

            Server.Wait(manager.RefreshCloudSaveList());
            var listed = manager.GetCloudSaveById("progress");
            // The stub's hash is the lowercase hex MD5 of the cloud file, so it must equal the
            // hash of the bytes written above.
            Assert.Equal(Convert.ToHexString(MD5.HashData(Data)).ToLowerInvariant(), listed.RemoteHash);
            Assert.InRange(listed.Updated, DateTime.UtcNow.AddMinutes(-1), DateTime.UtcNow);

            // Removing the device copy makes the cache read below give null and forces the
            // download to fetch from the cloud file.
            File.Delete(Path.Combine(Server.Folder, "cache", "saves", "progress"));
            Assert.Null(listed.ReadFromCache());
            var download = listed.DownloadAndRead();
            using (var stream = Server.Wait(download).Result)
            {
                var read = new MemoryStream();
                stream.CopyTo(read);
                Assert.Equal(Data, read.ToArray());
            }
            // The last chunk's fraction is 6000/6000, so the final progress is exactly 1.
            Assert.Equal(1f, download.Progress);
            // No saves/never-uploaded exists, so opening it throws an IOException, which the
            // stub's Download turns into onDownloadFailed.
            Assert.True(Server.Wait(manager.GetOrCreateNew("never-uploaded").DownloadAndRead()).IsFailed());
        }
    }
}
