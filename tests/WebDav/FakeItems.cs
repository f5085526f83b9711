/*
 * Implements the WebDAV client's item, file and folder interfaces in memory, so the transfer queue
 * can run without a server. FakeFolder keeps its children in a list; creating a file or folder
 * appends a child whose Href is resolved against the parent's Href. FakeFile keeps its bytes in
 * Content and serves reads as slices of them. Each upload is logged in Writes and spliced into
 * Content at its start index. The file is its own resumable-upload object, and the bytes already
 * uploaded are the current length of Content. Members the queue does not call throw
 * NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using GalsaZa.WebDAV.Client;

namespace FrontEnd.Tests.WebDav
{
    /// <summary>
    /// In-memory file and folder behind the library's interfaces, so the transfer queue runs
    /// without a server; members the queue does not call throw.
    /// </summary>
    public abstract class FakeItem : IHierarchyItem
    {
        public Uri Href { get; set; }
        public string DisplayName { get; set; }
        /// <summary>
        /// Both dates are fixed at DateTime.MinValue, so no timestamp differs between items.
        /// </summary>
        public DateTime CreationDate => DateTime.MinValue;
        public DateTime LastModified => DateTime.MinValue;
        public abstract ItemType ItemType { get; }
        /// <summary>
        /// Settable, so a test can give an item locks; it starts as an empty array, not null.
        /// </summary>
        public LockInfo[] ActiveLocks { get; set; } = new LockInfo[0];
        public LockScope[] SupportedLock => new LockScope[0];
        public Property[] Properties => new Property[0];
        public Task RefreshAsync() => Task.CompletedTask;
        /// <summary>
        /// Reports only Features.Class1.
        /// </summary>
        public Task<OptionsInfo> SupportedFeaturesAsync() => Task.FromResult(new OptionsInfo(Features.Class1, false, false));
        /// <summary>
        /// From here on, every member the queue is not expected to reach throws
        /// NotSupportedException, so an unexpected call fails the test.
        /// </summary>
        public Task<IFolder> GetParentAsync() => throw new NotSupportedException();
        public Task<LockInfo[]> GetActiveLocksAsync(IDictionary<string, string> headers = null, CancellationToken cancellationToken = default) => throw new NotSupportedException();
        public Task<LockScope[]> GetSupportedLockAsync(IDictionary<string, string> headers = null, CancellationToken cancellationToken = default) => throw new NotSupportedException();
        public Task<Source[]> GetSourceAsync(IDictionary<string, string> headers = null, CancellationToken cancellationToken = default) => throw new NotSupportedException();
        public Task<Property[]> GetPropertyValuesAsync(PropertyName[] names, IDictionary<string, string> headers = null, CancellationToken cancellationToken = default) => throw new NotSupportedException();
        public Task<Property[]> GetAllPropertiesAsync() => throw new NotSupportedException();
        public Task<PropertyName[]> GetPropertyNamesAsync() => throw new NotSupportedException();
        public Task UpdatePropertiesAsync(Property[] add, PropertyName[] delete) => throw new NotSupportedException();
        public Task UpdatePropertiesAsync(Property[] add, PropertyName[] delete, string lockToken) => throw new NotSupportedException();
        public Task DeleteAsync(IDictionary<string, string> headers = null, CancellationToken cancellationToken = default) => throw new NotSupportedException();
        public Task DeleteAsync(string lockToken, IDictionary<string, string> headers = null, CancellationToken cancellationToken = default) => throw new NotSupportedException();
        public Task DeleteAsync(LockUriTokenPair[] lockTokens, IDictionary<string, string> headers = null, CancellationToken cancellationToken = default) => throw new NotSupportedException();
        public Task CopyToAsync(IFolder folder, string name, bool deep, bool overwrite, LockUriTokenPair[] lockTokens, IDictionary<string, string> headers = null, CancellationToken cancellationToken = default) => throw new NotSupportedException();
        public Task MoveToAsync(IFolder folder, string name, bool overwrite) => throw new NotSupportedException();
        public Task MoveToAsync(IFolder folder, string name, bool overwrite, LockUriTokenPair[] lockTokens) => throw new NotSupportedException();
        public Task<LockInfo> LockAsync(LockScope scope, bool deep, string owner, TimeSpan? timeout, IDictionary<string, string> headers = null, CancellationToken cancellationToken = default) => throw new NotSupportedException();
        public Task<LockInfo> RefreshLockAsync(string lockToken, TimeSpan? timeout, IDictionary<string, string> headers = null, CancellationToken cancellationToken = default) => throw new NotSupportedException();
        public Task UnlockAsync(string lockToken, IDictionary<string, string> headers = null, CancellationToken cancellationToken = default) => throw new NotSupportedException();
        public Task UnlockAsync(LockUriTokenPair[] lockTokens, IDictionary<string, string> headers = null, CancellationToken cancellationToken = default) => throw new NotSupportedException();
        public Task<string> GetCommentAsync() => throw new NotSupportedException();
        public Task<string> GetCreatorDisplayNameAsync() => throw new NotSupportedException();
        public Task SetCommentAndAuthorAsync(string comment, string author) => throw new NotSupportedException();
        public Task SetCommentAndAuthorAsync(string comment, string author, string lockToken) => throw new NotSupportedException();
    }

    public class FakeFile : FakeItem, IFile, IResumableUpload
    {
        /// <summary>
        /// Public, so tests can seed a file's bytes and read them back.
        /// </summary>
        public byte[] Content = new byte[0];
        /// <summary>Arguments of each write: start index, length, total size, lock token.</summary>
        public List<(long, long, long, string)> Writes = new List<(long, long, long, string)>();
        public override ItemType ItemType => ItemType.File;
        public long ContentLength => Content.Length;
        public string ContentType => null;
        public bool VersionControlled => false;
        public bool CheckedOut => false;
        /// <summary>
        /// The file is its own upload object, so upload calls made through this property reach the
        /// same Content and Writes.
        /// </summary>
        public IResumableUpload ResumableUpload => this;
        public Task<IVersion> CheckInAsync(string lockToken) => throw new NotSupportedException();
        /// <summary>
        /// The bytes uploaded are taken as the current length of Content, so a resumed upload
        /// continues from the end of what is held.
        /// </summary>
        public Task<long> GetBytesUploadedAsync() => Task.FromResult((long)Content.Length);

        /// <summary>
        /// Serves a slice of Content without copying; the range must lie inside Content, or
        /// MemoryStream throws ArgumentException.
        /// </summary>
        public Task<Stream> GetReadStreamAsync(long startIndex, long count) => Task.FromResult<Stream>(new MemoryStream(Content, (int)startIndex, (int)count));

        /// <summary>
        /// Lets the writer fill a buffer, then builds a new array of totalFileSize. It keeps the
        /// old bytes before startIndex and copies the body in at startIndex. For example, 4 held
        /// bytes, start 4, total 10 and a 6-byte body give the old 4 bytes followed by the body. A
        /// start of 0 keeps none of the old bytes. A body longer than totalFileSize minus
        /// startIndex makes the copy throw.
        /// </summary>
        public async Task WriteStreamAsync(Func<Stream, Task> writer, long startIndex, long contentLength, long totalFileSize, string contentType, string lockToken)
        {
            Writes.Add((startIndex, contentLength, totalFileSize, lockToken));
            MemoryStream body = new MemoryStream();
            await writer(body);
            byte[] content = new byte[totalFileSize];
            Array.Copy(Content, content, Math.Min(Content.Length, startIndex));
            body.ToArray().CopyTo(content, startIndex);
            Content = content;
        }
    }

    public class FakeFolder : FakeItem, IFolder
    {
        public List<IHierarchyItem> Children = new List<IHierarchyItem>();
        public override ItemType ItemType => ItemType.Folder;
        /// <summary>
        /// Returns a snapshot array, so later additions do not change a result already handed out.
        /// </summary>
        public Task<IHierarchyItem[]> GetChildrenAsync() => Task.FromResult(Children.ToArray());
        public Task<IHierarchyItem[]> GetChildrenAsync(bool deep) => throw new NotSupportedException();
        /// <summary>
        /// Finds the first child with that DisplayName and returns null when none exists; a folder
        /// found under that name fails the cast to IFile.
        /// </summary>
        public Task<IFile> GetFileAsync(string name) => Task.FromResult((IFile)Children.Find(c => c.DisplayName == name));
        public Task<IFolder> GetFolderAsync(string name) => Task.FromResult((IFolder)Children.Find(c => c.DisplayName == name));

        public Task<IFile> CreateFileAsync(string name)
        {
            // The new Uri(Href, name) form resolves name against the parent, so it lands inside
            // the parent only when the parent's Href ends with "/". Folders get that slash below.
            // Files have no duplicate check, so a repeated name adds a second child that the
            // lookups never reach.
            FakeFile file = new FakeFile { DisplayName = name, Href = new Uri(Href, name) };
            Children.Add(file);
            return Task.FromResult<IFile>(file);
        }

        public Task<IFolder> CreateFolderAsync(string name)
        {
            // A second folder with the same name throws MethodNotAllowedException, carrying the
            // MKCOL method and the would-be URI.
            if (Children.Exists(c => c.DisplayName == name))
                throw new GalsaZa.WebDAV.Client.Exceptions.MethodNotAllowedException("exists", new Uri(Href, name + "/"), null, "MKCOL", null);
            FakeFolder folder = new FakeFolder { DisplayName = name, Href = new Uri(Href, name + "/") };
            Children.Add(folder);
            return Task.FromResult<IFolder>(folder);
        }
    }
}
