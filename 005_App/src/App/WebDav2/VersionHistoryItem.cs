/*
 * Represents a WebDAV version-history resource at one fixed URI, tied to a session, and exposes it
 * through the hierarchy-item and versioned-item interfaces. Only three kinds of call reach the
 * server. GetVersionHistoryAsync reads one property on this resource, then runs a separate
 * depth-zero PROPFIND for each version URI it finds. The DeleteAsync overloads all send a delete
 * through the lock-token-array form, and SupportedFeaturesAsync requests options. Apart from Href
 * and ItemType, every other member throws an exception built from DavNames.UnsupportedMessage, so
 * callers get a narrow view rather than a full resource.
 */
namespace App.WebDav2 {
    using App.Responses;
    using App.WebDav;
    using Dav;
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;
    using GalsaZa.WebDAV.Client;
    using GalsaZa.WebDAV.Client.Exceptions;

    internal class VersionHistoryItem : IHierarchyItem, IVersionedHierarchyItem {
        /// <summary>
        /// Both fields are set once in the constructor and used by every server call; neither is
        /// checked for null here.
        /// </summary>
        private readonly Uri href;
        private readonly WebDavSession session;

        internal VersionHistoryItem(WebDavSession session, Uri href) {
            this.session = session;
            this.href = href;
        }

        /// <summary>
        /// Requests run one after another, each with a default cancellation token. With three
        /// version URIs this makes four requests: one property read, then one PROPFIND per version.
        /// If the property lists no URIs, the loop does nothing and the method returns an empty
        /// array. Every pass appends into the same versions list through AddVersions, so results
        /// from all versions gather before the single ToArray copy.
        /// </summary>
        public async Task<IVersion[]> GetVersionHistoryAsync() {
            Property property = await WebDavItem.GetPropertyAsync(WebDavPropertyNames.StandardProperty21, session, href, null, default(CancellationToken));
            List<Uri> versionUris = await VersionItem.GetVersionUrisAsync(property);
            List<IVersion> versions = new List<IVersion>();
            foreach (Uri uri in versionUris) {
                // The trailing .Result reads a member of the awaited PROPFIND result object, not
                // Task.Result, so it does not block the thread. Only the properties named in
                // VersionItem.VersionProperties are requested, at depth zero, so each request
                // covers just that one version.
                MultistatusResponse versionInfo = (await App.WebDav.PropFindResult.FetchPropertiesAsync(session, uri, App.WebDav.PropFindResult.PropFindMode.Named, VersionItem.VersionProperties, Depth.Zero, null, default(CancellationToken))).Result;
                VersionItem.AddVersions(versions, versionInfo, session);
            }
            return versions.ToArray();
        }

        public Uri Href {
            get {
                return href;
            }
        }

        /// <summary>
        /// CreationDate, LastModified and DisplayName are never fetched for this item; reading any
        /// of them throws.
        /// </summary>
        public DateTime CreationDate {
            get {
                throw new Exception(DavNames.UnsupportedMessage());
            }
        }

        public DateTime LastModified {
            get {
                throw new Exception(DavNames.UnsupportedMessage());
            }
        }

        public string DisplayName {
            get {
                throw new Exception(DavNames.UnsupportedMessage());
            }
        }

        /// <summary>
        /// This is a constant answer, so it needs no request and works even though most other
        /// members throw.
        /// </summary>
        public ItemType ItemType {
            get {
                return ItemType.VersionHistory;
            }
        }

        /// <summary>
        /// Because this method is async, the exception is stored in the returned task and surfaces
        /// only when the task is awaited.
        /// </summary>
        public async Task<LockInfo[]> GetActiveLocksAsync(IDictionary<string, string> headers = null, CancellationToken cancellationToken = default) {
            throw new Exception(DavNames.UnsupportedMessage());
        }

        /// <summary>
        /// This method is not async, so unlike its neighbours it throws at the call itself, before
        /// any task exists.
        /// </summary>
        public Task<Source[]> GetSourceAsync(IDictionary<string, string> headers = null, CancellationToken cancellationToken = default) {
            throw new Exception(DavNames.UnsupportedMessage());
        }

        public async Task<LockScope[]> GetSupportedLockAsync(IDictionary<string, string> headers = null, CancellationToken cancellationToken = default) {
            throw new Exception(DavNames.UnsupportedMessage());
        }

        public LockInfo[] ActiveLocks {
            get {
                throw new Exception(DavNames.UnsupportedMessage());
            }
        }

        public LockScope[] SupportedLock {
            get {
                throw new Exception(DavNames.UnsupportedMessage());
            }
        }

        public async Task<IFolder> GetParentAsync() {
            throw new Exception(DavNames.UnsupportedMessage());
        }

        public async Task<Property[]> GetPropertyValuesAsync(PropertyName[] names, IDictionary<string, string> headers = null, CancellationToken cancellationToken = default) {
            throw new Exception(DavNames.UnsupportedMessage());
        }

        public async Task<Property[]> GetAllPropertiesAsync() {
            throw new Exception(DavNames.UnsupportedMessage());
        }

        public async Task<PropertyName[]> GetPropertyNamesAsync() {
            throw new Exception(DavNames.UnsupportedMessage());
        }

        public async Task UpdatePropertiesAsync(Property[] propertiesToAddOrUpdate, PropertyName[] propertiesToDelete, string lockToken) {
            throw new Exception(DavNames.UnsupportedMessage());
        }

        public async Task UpdatePropertiesAsync(Property[] propertiesToAddOrUpdate, PropertyName[] propertiesToDelete) {
            throw new Exception(DavNames.UnsupportedMessage());
        }

        /// <summary>
        /// The delete counts as failed only when the result is an ErrorResponse with a non-success
        /// status; any other response type returns normally. The thrown WebDavHttpException carries
        /// a formatted message with the operation name, status code and description, plus this
        /// item's href and status, and has no multistatus or inner exception.
        /// </summary>
        public async Task DeleteAsync(LockUriTokenPair[] lockTokens, IDictionary<string, string> headers = null, CancellationToken cancellationToken = default) {
            DeleteResult result = await DeleteResult.ExecuteAsync(session, Href, lockTokens, headers, cancellationToken);
            if (result.Response is ErrorResponse) {
                ErrorResponse error = result.Response as ErrorResponse;
                if (!error.Status.IsSuccessful())
                    throw new WebDavHttpException(string.Format(LocalizedStrings.LocalizedText59(), DavNames.DeleteOperation(), error.Status.Code, error.Status.Description), href, (IMultistatus)null, error.Status, DavNames.DeleteOperation(), (Exception)null);
            }
        }

        /// <summary>
        /// A null lockToken sends an empty token array. Otherwise the single token is paired with
        /// this item's own Href, so it applies only to this resource.
        /// </summary>
        public async Task DeleteAsync(string lockToken, IDictionary<string, string> headers = null, CancellationToken cancellationToken = default) {
            if (lockToken != null) {
                await DeleteAsync(new LockUriTokenPair[1] {
                    new LockUriTokenPair(Href, lockToken)
                }, headers, cancellationToken);
            } else {
                await DeleteAsync(new LockUriTokenPair[0], headers, cancellationToken);
            }
        }

        /// <summary>
        /// This overload behaves the same as passing a null lock token: no lock tokens are sent.
        /// </summary>
        public async Task DeleteAsync(IDictionary<string, string> headers = null, CancellationToken cancellationToken = default) {
            await DeleteAsync(new LockUriTokenPair[0], headers, cancellationToken);
        }

        public async Task CopyToAsync(IFolder destinationFolder, string destinationName, bool deep, bool overwrite, LockUriTokenPair[] lockTokens, IDictionary<string, string> headers = null, CancellationToken cancellationToken = default) {
            throw new Exception(DavNames.UnsupportedMessage());
        }

        public async Task CopyToAsync(IFolder destinationFolder, string destinationName, bool deep, bool overwrite) {
            throw new Exception(DavNames.UnsupportedMessage());
        }

        public async Task MoveToAsync(IFolder destinationFolder, string destinationName, bool overwrite, LockUriTokenPair[] lockTokens) {
            throw new Exception(DavNames.UnsupportedMessage());
        }

        public async Task MoveToAsync(IFolder destinationFolder, string destinationName, bool overwrite) {
            throw new Exception(DavNames.UnsupportedMessage());
        }

        public async Task<LockInfo> LockAsync(LockScope lockScope, bool deep, string owner, TimeSpan? timeout, IDictionary<string, string> headers = null, CancellationToken cancellationToken = default) {
            throw new Exception(DavNames.UnsupportedMessage());
        }

        public async Task<LockInfo> RefreshLockAsync(string lockToken, TimeSpan? timeout, IDictionary<string, string> headers = null, CancellationToken cancellationToken = default) {
            throw new Exception(DavNames.UnsupportedMessage());
        }

        public async Task UnlockAsync(string lockToken, IDictionary<string, string> headers = null, CancellationToken cancellationToken = default) {
            throw new Exception(DavNames.UnsupportedMessage());
        }

        public async Task UnlockAsync(LockUriTokenPair[] lockTokens, IDictionary<string, string> headers = null, CancellationToken cancellationToken = default) {
            throw new Exception(DavNames.UnsupportedMessage());
        }

        /// <summary>
        /// Sends an options request to this item's URI with no cancellation and returns only the
        /// Options part of the result.
        /// </summary>
        public async Task<OptionsInfo> SupportedFeaturesAsync() {
            return (await OptionsResult.GetOptionsAsync(session, Href, default(CancellationToken))).Options;
        }

        public async Task<string> GetCommentAsync() {
            throw new Exception(DavNames.UnsupportedMessage());
        }

        public async Task<string> GetCreatorDisplayNameAsync() {
            throw new Exception(DavNames.UnsupportedMessage());
        }

        public async Task SetCommentAndAuthorAsync(string comment, string author) {
            throw new Exception(DavNames.UnsupportedMessage());
        }

        public async Task SetCommentAndAuthorAsync(string comment, string author, string lockToken) {
            throw new Exception(DavNames.UnsupportedMessage());
        }

        /// <summary>
        /// Refreshing throws because no property values are cached; the item holds only its href
        /// and session.
        /// </summary>
        public async Task RefreshAsync() {
            throw new Exception(DavNames.UnsupportedMessage());
        }

        /// <summary>
        /// Properties throws like the other property readers, so listing properties needs to go
        /// through a request elsewhere.
        /// </summary>
        public Property[] Properties {
            get {
                throw new Exception(DavNames.UnsupportedMessage());
            }
        }
    }
}
