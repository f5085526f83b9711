/*
 * Declares the public contract of the WebDAV client: IHierarchyItem for any item on the server,
 * IFolder and IFile that extend it, and the contracts for content, resumable upload, versions,
 * synchronization reports, Multi Status replies and logging. Callers get a first item from
 * WebDavSession.GetItemAsync, GetFolderAsync or GetFileAsync and move through the tree with the
 * IFolder members. Most request methods take optional extra headers and a CancellationToken.
 * WebDavSession implements ISession and turns its calls into WebDavMessage and WebDavError events.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using GalsaZa.WebDAV.Client.Exceptions;
using GalsaZa.WebDAV.Client.Logger;

namespace GalsaZa.WebDAV.Client
{
    /// <summary>
    /// File, folder or version history on a WebDAV server.
    /// </summary>
    public interface IHierarchyItem
    {
        Uri Href { get; }
        DateTime CreationDate { get; }
        DateTime LastModified { get; }
        /// <summary>
        /// For a folder built from a PROPFIND reply, this is the decoded last href segment without
        /// its trailing slash when the server sends no displayname, e.g. ".../My%20Docs/" gives "My
        /// Docs".
        /// </summary>
        string DisplayName { get; }
        ItemType ItemType { get; }
        /// <summary>
        /// These values are read when the item is built; WebDavFolder.RefreshAsync requests the
        /// folder again and overwrites them with the fresh values.
        /// </summary>
        LockInfo[] ActiveLocks { get; }
        LockScope[] SupportedLock { get; }
        Property[] Properties { get; }
        /// <summary>
        /// In WebDavFolder this goes through GetFolderAsync, so it throws if the URL now holds
        /// something that is not a folder.
        /// </summary>
        Task RefreshAsync();
        Task<IFolder> GetParentAsync();
        Task<OptionsInfo> SupportedFeaturesAsync();
        Task<LockInfo[]> GetActiveLocksAsync(IDictionary<string, string> headers = null, CancellationToken cancellationToken = default);
        Task<LockScope[]> GetSupportedLockAsync(IDictionary<string, string> headers = null, CancellationToken cancellationToken = default);
        Task<Source[]> GetSourceAsync(IDictionary<string, string> headers = null, CancellationToken cancellationToken = default);
        Task<Property[]> GetPropertyValuesAsync(PropertyName[] names, IDictionary<string, string> headers = null, CancellationToken cancellationToken = default);
        Task<Property[]> GetAllPropertiesAsync();
        Task<PropertyName[]> GetPropertyNamesAsync();
        Task UpdatePropertiesAsync(Property[] propertiesToAddOrUpdate, PropertyName[] propertiesToDelete);
        Task UpdatePropertiesAsync(Property[] propertiesToAddOrUpdate, PropertyName[] propertiesToDelete, string lockToken);
        Task DeleteAsync(IDictionary<string, string> headers = null, CancellationToken cancellationToken = default);
        Task DeleteAsync(string lockToken, IDictionary<string, string> headers = null, CancellationToken cancellationToken = default);
        Task DeleteAsync(LockUriTokenPair[] lockTokens, IDictionary<string, string> headers = null, CancellationToken cancellationToken = default);
        Task CopyToAsync(IFolder destinationFolder, string destinationName, bool deep, bool overwrite, LockUriTokenPair[] lockTokens, IDictionary<string, string> headers = null, CancellationToken cancellationToken = default);
        /// <summary>
        /// WebDavSession.MoveToAsync sends no Depth header, since a folder always moves with its
        /// members, and throws if a 207 reply lists any member with a failed status.
        /// </summary>
        Task MoveToAsync(IFolder destinationFolder, string destinationName, bool overwrite);
        Task MoveToAsync(IFolder destinationFolder, string destinationName, bool overwrite, LockUriTokenPair[] lockTokens);
        Task<LockInfo> LockAsync(LockScope lockScope, bool deep, string owner, TimeSpan? timeout, IDictionary<string, string> headers = null, CancellationToken cancellationToken = default);
        Task<LockInfo> RefreshLockAsync(string lockToken, TimeSpan? timeout, IDictionary<string, string> headers = null, CancellationToken cancellationToken = default);
        Task UnlockAsync(string lockToken, IDictionary<string, string> headers = null, CancellationToken cancellationToken = default);
        Task UnlockAsync(LockUriTokenPair[] lockTokens, IDictionary<string, string> headers = null, CancellationToken cancellationToken = default);
        Task<string> GetCommentAsync();
        Task<string> GetCreatorDisplayNameAsync();
        Task SetCommentAndAuthorAsync(string comment, string author);
        Task SetCommentAndAuthorAsync(string comment, string author, string lockToken);
    }

    /// <summary>
    /// Folder on a WebDAV server.
    /// </summary>
    public interface IFolder : IHierarchyItem
    {
        /// <summary>
        /// WebDavFolder implements this as GetChildrenAsync(false).
        /// </summary>
        Task<IHierarchyItem[]> GetChildrenAsync();
        /// <summary>
        /// Sends PROPFIND with Depth infinity when deep is true and Depth 1 otherwise, skips the
        /// entry for the folder itself, and builds each remaining entry as a folder or a file by
        /// its resolved item type.
        /// </summary>
        Task<IHierarchyItem[]> GetChildrenAsync(bool deep);
        /// <summary>
        /// The name is combined with this folder's href; the result is null when the item there is
        /// not a file, because WebDavFolder casts it with as.
        /// </summary>
        Task<IFile> GetFileAsync(string name);
        /// <summary>
        /// Unlike GetFileAsync, this throws WebDavException when the item is not a folder.
        /// </summary>
        Task<IFolder> GetFolderAsync(string name);
        /// <summary>
        /// In WebDavFolder this takes two requests: a PUT with an empty body, then a fetch of the
        /// new file by name.
        /// </summary>
        Task<IFile> CreateFileAsync(string name);
        /// <summary>
        /// Sends MKCOL, then fetches the new folder, so a failed fetch fails the call even after
        /// the folder was created.
        /// </summary>
        Task<IFolder> CreateFolderAsync(string name);
    }

    /// <summary>
    /// Content of a file or version.
    /// </summary>
    public interface IItemContent
    {
        long ContentLength { get; }
        string ContentType { get; }
        Task<Stream> GetReadStreamAsync(long startIndex, long count);
        IResumableUpload ResumableUpload { get; }
    }

    /// <summary>
    /// Upload of a file's content in parts, continued after an interruption.
    /// </summary>
    public interface IResumableUpload
    {
        Task<long> GetBytesUploadedAsync();
        /// <summary>
        /// The writer gets the request stream and writes the body into it;
        /// WebDavFolder.CreateFileAsync passes zero for the range values and a writer that writes
        /// no bytes.
        /// </summary>
        Task WriteStreamAsync(Func<Stream, Task> writer, long startIndex, long contentLength, long totalFileSize, string contentType, string lockToken);
    }

    /// <summary>
    /// File on a WebDAV server.
    /// </summary>
    public interface IFile : IHierarchyItem, IItemContent
    {
        bool VersionControlled { get; }
        bool CheckedOut { get; }
        Task<IVersion> CheckInAsync(string lockToken);
    }

    /// <summary>
    /// One version of a file.
    /// </summary>
    public interface IVersion : IHierarchyItem
    {
    }

    /// <summary>
    /// Item that has a version history.
    /// </summary>
    public interface IVersionedHierarchyItem
    {
        Task<IVersion[]> GetVersionHistoryAsync();
    }

    /// <summary>
    /// Item of a synchronization report.
    /// </summary>
    public interface IChangedItem : IHierarchyItem
    {
        Change ChangeType { get; }
    }

    /// <summary>
    /// Result of a synchronization report.
    /// </summary>
    public interface IChanges : IEnumerable<IChangedItem>
    {
        string NewSyncToken { get; }
        bool MoreResults { get; }
    }

    /// <summary>
    /// Multi Status response.
    /// </summary>
    public interface IMultistatus
    {
        string Description { get; }
        IMultistatusResponse[] Responses { get; }
    }

    /// <summary>
    /// Status of one resource in a Multi Status response.
    /// </summary>
    public interface IMultistatusResponse
    {
        Uri Href { get; }
        string Description { get; }
        HttpStatus Status { get; }
    }

    /// <summary>
    /// Status of one property in a Multi Status response.
    /// </summary>
    public interface IPropertyMultistatusResponse : IMultistatusResponse
    {
        PropertyName PropertyName { get; }
    }

    /// <summary>
    /// Sink of the log messages and errors of requests.
    /// </summary>
    public interface ISession
    {
        /// <summary>
        /// WebDavSession raises WebDavMessage with the message and level; with no handler attached,
        /// nothing happens.
        /// </summary>
        void LogWebDavMessage(string message, LogLevel logLevel);
        void LogWebDavError(WebDavErrorEventArgs e);
        /// <summary>
        /// Wraps the exception in WebDavErrorEventArgs and raises the same WebDavError event as the
        /// overload above.
        /// </summary>
        void LogWebDavError(WebDavException e);
    }
}
