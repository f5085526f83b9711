/*
 * Saves DRM packages with DrmFileManager and reads them back, checking that file and folder
 * packages keep their fields and their version. It also checks EncryptingDrmFileManager, which
 * wraps a plain manager and AES-256 with a shared key. Each test gets its own temp folder, deleted
 * in Dispose.
 */
using System;
using System.IO;
using System.Text;
using DigitalRightsEditor.Core.Cryptography;
using DigitalRightsEditor.Core.Drm;
using Xunit;

namespace FrontEnd.Tests.DrmCore
{
    public class DrmFileManagerTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance per test, so each test writes to its own folder.
        /// </summary>
        private readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "drmcore-" + Guid.NewGuid().ToString("N"))).FullName;

        public void Dispose() => Directory.Delete(dir, true);

        /// <summary>
        /// The description holds a CRLF pair so the round trip also checks that line breaks survive
        /// the file format.
        /// </summary>
        private static DrmFile FileDrm()
        {
            var drm = DrmFile.CreateFileInfo();
            drm.DrmFileInfo.FileName = "a.pdf";
            drm.DrmFileInfo.Crc32Checksum = 3421780262u;
            drm.DrmFileInfo.Description = "line 1\r\nline 2";
            drm.DrmPermissions.Pin = "Secret42";
            return drm;
        }

        [Fact]
        public void FileAndFolderDrmReadBackAsSaved()
        {
            var manager = new DrmFileManager();
            manager.SaveDrmFile(FileDrm(), Path.Combine(dir, "a.pdf.drm"));
            var folder = DrmFile.CreateFolderInfo();
            folder.DrmFolderInfo.FolderName = "Docs";
            folder.DrmFolderInfo.IsPublication = true;
            folder.DrmPermissions.PubAccessDeniedIfNoSyncDays = 15;
            manager.SaveDrmFile(folder, Path.Combine(dir, "Docs.drm"));

            var file = manager.ReadDrmFile(Path.Combine(dir, "a.pdf.drm"));
            // A file package reads back with no folder part, and the folder package below with no
            // file part.
            Assert.Null(file.DrmFolderInfo);
            Assert.Equal("a.pdf", file.DrmFileInfo.FileName);
            Assert.Equal(3421780262u, file.DrmFileInfo.Crc32Checksum);
            Assert.Equal("line 1\r\nline 2", file.DrmFileInfo.Description);
            Assert.Equal("Secret42", file.DrmPermissions.Pin);

            var read = manager.ReadDrmFile(Path.Combine(dir, "Docs.drm"));
            Assert.Null(read.DrmFileInfo);
            Assert.Equal("Docs", read.DrmFolderInfo.FolderName);
            Assert.True(read.DrmFolderInfo.IsPublication);
            Assert.Equal(15, read.DrmPermissions.PubAccessDeniedIfNoSyncDays);
        }

        [Fact]
        public void NewDrmHasTheManagersActualVersion()
        {
            var manager = new DrmFileManager();
            manager.SaveDrmFile(manager.CreateFileDrm(), Path.Combine(dir, "a.pdf.drm"));

            // Both a saved-and-read file DRM and a new folder DRM must carry ActualDrmFileVersion.
            Assert.Equal(manager.ActualDrmFileVersion, manager.ReadDrmFile(Path.Combine(dir, "a.pdf.drm")).Version);
            Assert.Equal(manager.ActualDrmFileVersion, manager.CreateFolderDrm().Version);
        }

        [Fact]
        public void EncryptingManagerWritesSaltedAesAndReadsBothKinds()
        {
            // The encrypting manager takes the AES transformer, the shared key and a plain manager
            // to delegate to.
            var encrypting = new EncryptingDrmFileManager(new AesCryptoTransformer(256), "shared-key", new DrmFileManager());
            string encrypted = Path.Combine(dir, "enc.drm"), plain = Path.Combine(dir, "plain.drm");
            encrypting.SaveDrmFile(FileDrm(), encrypted);
            new DrmFileManager().SaveDrmFile(FileDrm(), plain);

            // The encrypted output must begin with the eight ASCII bytes "Salted__".
            Assert.Equal("Salted__", Encoding.ASCII.GetString(File.ReadAllBytes(encrypted), 0, 8));
            Assert.Equal("a.pdf", encrypting.ReadDrmFile(encrypted).DrmFileInfo.FileName);
            // The encrypting manager reads plain packages too, not only ones it encrypted.
            Assert.Equal("a.pdf", encrypting.ReadDrmFile(plain).DrmFileInfo.FileName);
            // A plain manager given encrypted bytes must throw InvalidOperationException rather
            // than return a package.
            Assert.Throws<InvalidOperationException>(() => new DrmFileManager().ReadDrmFile(encrypted));
        }

        [Fact]
        public void WrongPasswordFails()
        {
            string encrypted = Path.Combine(dir, "enc.drm");
            new EncryptingDrmFileManager(new AesCryptoTransformer(256), "shared-key", new DrmFileManager()).SaveDrmFile(FileDrm(), encrypted);

            var wrong = new EncryptingDrmFileManager(new AesCryptoTransformer(256), "other-key", new DrmFileManager());
            // ThrowsAny accepts any exception type, since only the failure under a different key
            // is asserted.
            Assert.ThrowsAny<Exception>(() => wrong.ReadDrmFile(encrypted));
        }
    }
}
