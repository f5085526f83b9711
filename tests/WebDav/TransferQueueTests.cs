/*
 * Runs the process-wide transfer queue through several cases against in-memory server items: a
 * whole upload, a resumed upload, an update of a locked file, a folder move and a download. It
 * also checks the queue's own scheduling and elapsed-time rules and the file logger's level
 * filter. Tests that queue work through AddUpTask, UpdateFile or AddDownTask poll the shared
 * TotalTransferProgress.Instance until it is empty before asserting. Tests that seed the shared
 * queue by hand await Upload for that id instead. The scheduling test builds its own
 * TotalTransferProgress, so it leaves the shared one alone.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using GalsaZa.WebDav.BrowserControl;
using GalsaZa.WebDAV.Client;
using GalsaZa.WebDAV.Client.Logger;
using Xunit;

namespace FrontEnd.Tests.WebDav
{
    /// <summary>
    /// The transfer queue (004) over in-memory items; its store is process-wide, so these run in
    /// one class, one after another.
    /// </summary>
    public class TransferQueueTests
    {
        /// <summary>
        /// Polls every 50 ms for up to 20 seconds, then asserts once more, so a transfer still
        /// queued at the deadline fails here instead of the later checks running on half-done work.
        /// </summary>
        private static void WaitUntilQueueEmpty()
        {
            DateTime end = DateTime.Now.AddSeconds(20);
            while (!TotalTransferProgress.Instance.IsEmpty() && DateTime.Now < end)
                Thread.Sleep(50);
            Assert.True(TotalTransferProgress.Instance.IsEmpty(), "transfer still queued");
        }

        [Fact]
        public void UploadSendsTheWholeFileIntoTheFolder()
        {
            // A fresh GUID-named temp directory lets the source keep the fixed name report.pdf
            // without clashing with other runs or tests.
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            string path = Path.Combine(dir, "report.pdf");
            byte[] data = new byte[300000];
            new Random(1).NextBytes(data);
            File.WriteAllBytes(path, data);
            FakeFolder folder = new FakeFolder { DisplayName = "docs", Href = new Uri("http://localhost/docs/") };

            // The wait that follows gives the queued transfer time to finish before the
            // server-side checks run.
            TransferManager.AddUpTask(new[] { path }, folder, null, null, true, new LockCollection(), "me");
            WaitUntilQueueEmpty();

            FakeFile uploaded = Assert.IsType<FakeFile>(Assert.Single(folder.Children));
            Assert.Equal("report.pdf", uploaded.DisplayName);
            Assert.Equal(data, uploaded.Content);
            // The tuple reads as (start 0, length 300000, total 300000, no lock token), so a
            // single write means the whole file went up in one request.
            Assert.Equal((0L, (long)data.Length, (long)data.Length, (string)null), Assert.Single(uploaded.Writes));
            Assert.False(File.Exists(path)); // move mode deletes the source
        }

        [Fact]
        public async System.Threading.Tasks.Task ResumedUploadWritesTheRestAfterTheBytesOnTheServer()
        {
            string path = Path.Combine(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName, "report.pdf");
            byte[] data = new byte[300000];
            new Random(2).NextBytes(data);
            File.WriteAllBytes(path, data);
            // The server already holds the first 100000 of the 300000 bytes, as after an
            // interrupted upload.
            FakeFile partial = new FakeFile { DisplayName = "report.pdf", Href = new Uri("http://localhost/docs/report.pdf"), Content = data.Take(100000).ToArray() };
            FakeFolder folder = new FakeFolder { DisplayName = "docs", Href = new Uri("http://localhost/docs/"), Children = { partial } };
            // A paused upload of this file after ResumeTask.
            Guid id = TotalTransferProgress.Instance.Add(new TransferProgress(TransferType.Upload, TransferStatus.Connecting)
                { UploadSource = path, UploadTarget = folder, Locks = new LockCollection(), StoppedOnDiskFile = path, StoppedOnServerFile = partial });

            // Upload is awaited directly for the seeded id, so the checks run once it returns
            // without polling the queue.
            await TransferManager.Upload(id);

            // The write starts at offset 100000 and sends 200000 bytes, which with the 100000
            // already there makes the 300000-byte total.
            Assert.Equal((100000L, 200000L, 300000L, (string)null), Assert.Single(partial.Writes));
            Assert.Equal(data, partial.Content);
        }

        [Fact]
        public void UpdateOfAFileThisClientLockedSendsTheLockToken()
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, "new content");
            // The exclusive lock is owned by "me", the same user passed to UpdateFile below.
            FakeFile file = new FakeFile { DisplayName = "a.txt", Href = new Uri("http://localhost/docs/a.txt"), ActiveLocks = new[] { new LockInfo(LockScope.Exclusive, false, "me", TimeSpan.FromMinutes(5), null) } };
            LockCollection locks = new LockCollection();
            // The token stored for this file in the collection is what the write is expected to
            // carry.
            locks[file] = "opaquelocktoken:e71d4fae-5dec-22d6-fea5-00a0c91e6be4";

            TransferManager.UpdateFile(file, locks, path, null, null, "me");
            WaitUntilQueueEmpty();

            // Item4 of the recorded write is the lock token sent with it.
            Assert.Equal("opaquelocktoken:e71d4fae-5dec-22d6-fea5-00a0c91e6be4", Assert.Single(file.Writes).Item4);
            Assert.Equal("new content", System.Text.Encoding.ASCII.GetString(file.Content));
        }

        [Fact]
        public async System.Threading.Tasks.Task MovedFolderKeepsTheFilesThatWereNotUploaded()
        {
            // The extra "album" level gives the uploaded folder a known name that matches the
            // server's album folder.
            string album = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), "album")).FullName;
            File.WriteAllText(Path.Combine(album, "a.txt"), "older");
            File.WriteAllText(Path.Combine(album, "b.txt"), "moved");
            FakeFolder serverAlbum = new FakeFolder { DisplayName = "album", Href = new Uri("http://localhost/docs/album/") };
            // The server already has a.txt but not b.txt, so only b.txt is new.
            serverAlbum.Children.Add(new FakeFile { DisplayName = "a.txt", Href = new Uri("http://localhost/docs/album/a.txt") });
            FakeFolder folder = new FakeFolder { DisplayName = "docs", Href = new Uri("http://localhost/docs/"), Children = { serverAlbum } };
            // Move mode, and the user answered "No to all" to replacing files on the server.
            Guid id = TotalTransferProgress.Instance.Add(new TransferProgress(TransferType.Upload, TransferStatus.Connecting)
                { UploadSource = album, UploadTarget = folder, Move = true, OverwriteAllNo = true, Locks = new LockCollection() });

            await TransferManager.Upload(id);

            FakeFile moved = Assert.IsType<FakeFile>(serverAlbum.Children.Single(c => c.DisplayName == "b.txt"));
            Assert.Equal("moved", System.Text.Encoding.ASCII.GetString(moved.Content));
            // With replacement refused for all, a.txt is not uploaded and stays on disk, while
            // b.txt, uploaded in move mode, is gone from the source folder.
            Assert.Equal(new[] { Path.Combine(album, "a.txt") }, Directory.GetFiles(album));
        }

        [Fact]
        public async System.Threading.Tasks.Task DownloadToAnExistingFileReplacesAllOfIt()
        {
            string target = Path.GetTempFileName();
            // The existing file is far longer than the 3-byte server content, so leftover bytes
            // after "new" would show if the download only overwrote the start.
            File.WriteAllText(target, "an older and much longer content of the file");
            FakeFile file = new FakeFile { DisplayName = "a.txt", Href = new Uri("http://localhost/docs/a.txt"), Content = System.Text.Encoding.ASCII.GetBytes("new") };

            await TransferManager.AddDownTask(new List<IHierarchyItem> { file }, target, false);
            WaitUntilQueueEmpty();

            Assert.Equal("new", File.ReadAllText(target));
        }

        [Fact]
        public void QueueStartsWaitingTransfersInOrderUpToTheLimit()
        {
            // A private queue keeps this test independent of the shared instance that the transfer
            // tests use.
            TotalTransferProgress queue = new TotalTransferProgress();
            Guid first = queue.Add(new TransferProgress(TransferType.Upload, TransferStatus.Waiting));
            Guid second = queue.Add(new TransferProgress(TransferType.Download, TransferStatus.Waiting));
            Guid third = queue.Add(new TransferProgress(TransferType.Upload, TransferStatus.Waiting));

            // With a limit of 2, each call returns the earliest Waiting item and marks it
            // Connecting; once first and second both run, a third call returns Guid.Empty.
            Assert.Equal(first, queue.GetMinPriorityTaskToRun(2));
            Assert.Equal(TransferStatus.Connecting, queue[first].Status);
            Assert.Equal(second, queue.GetMinPriorityTaskToRun(2));
            Assert.Equal(Guid.Empty, queue.GetMinPriorityTaskToRun(2)); // two running

            // Uploading counts as in progress.
            queue[first].Status = TransferStatus.Uploading;
            Assert.True(queue.IsInProgress(first));
            queue[first].Status = TransferStatus.Paused; // a paused transfer frees its place
            Assert.False(queue.IsInProgress(first));
            // After first paused, only second is running, so third fits under the limit of 2.
            Assert.Equal(third, queue.GetMinPriorityTaskToRun(2));

            queue[first].Status = TransferStatus.Waiting; // resumed: runs again, before later ones
            queue[second].Status = TransferStatus.Error;
            // Second is in Error and only third runs, so first is the earliest Waiting item and
            // fills the free place.
            Assert.Equal(first, queue.GetMinPriorityTaskToRun(2));
            // Even with room for 5, Guid.Empty comes back because no item is Waiting.
            Assert.Equal(Guid.Empty, queue.GetMinPriorityTaskToRun(5)); // nothing waits

            queue.Remove(first);
            Assert.False(queue.IsInProgress(first));
            // A removed id is unknown to the indexer, which throws KeyNotFoundException as a
            // dictionary would.
            Assert.Throws<KeyNotFoundException>(() => queue[first]);
        }

        [Fact]
        public void TransferPausedBeforeItsClockWasReadKeepsASmallElapsedTime()
        {
            TransferProgress progress = new TransferProgress(TransferType.Download, TransferStatus.Connecting);
            // Pausing straight from Connecting, with no transfer work done, must still report
            // under a minute elapsed; the value is passed as the assert message if it fails.
            progress.Status = TransferStatus.Paused;

            Assert.True(progress.TimeElapsed < TimeSpan.FromMinutes(1), progress.TimeElapsed.ToString());
        }

        [Fact]
        public void LogKeepsSessionMessagesFromItsLevelUp()
        {
            // The GUID-named directory in the path does not exist yet, so the logger has to create
            // it for the file to be read below.
            string log = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), "WebDAVlog.txt");
            FileLogger.LogFile = log;
            // At level Info, the Debug message below is dropped and the Info one is kept.
            FileLogger.Level = LogLevel.Info;
            try
            {
                FileLogger.WebDavMessage(null, new WebDavMessageEventArgs { LogLevel = LogLevel.Debug, Message = "body" });
                FileLogger.WebDavMessage(null, new WebDavMessageEventArgs { LogLevel = LogLevel.Info, Message = "PROPFIND /docs/" });
                // WriteMessage takes no level and still appears in the log.
                FileLogger.WriteMessage("checked in");
            }
            finally
            {
                // Clearing LogFile in finally keeps later tests from writing into this temp log,
                // even if a call above throws.
                FileLogger.LogFile = null;
            }

            string[] lines = File.ReadAllLines(log);
            // Two lines in call order: the Info WebDAV message, then the plain message.
            Assert.Equal(2, lines.Length);
            Assert.EndsWith("Info PROPFIND /docs/", lines[0]);
            Assert.EndsWith("checked in", lines[1]);
        }
    }
}
