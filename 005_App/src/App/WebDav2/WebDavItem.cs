using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;

using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using App.Responses;
using Dav;
using GalsaZa.WebDAV.Client;
using GalsaZa.WebDAV.Client.Exceptions;
using GalsaZa.WebDAV.Client.Logger;

// ReSharper disable once CheckNamespace
namespace App.WebDav2
{
    /// <summary>
    /// File or folder on WebDAV server.
    /// </summary>
    [Serializable]
    abstract class WebDavItem : IHierarchyItem, IChangedItem
    {
        [NonSerialized]
        protected readonly WebDavSession Session;

        private readonly Uri _href;
        /// <summary>
        /// File or folder last modification date and time.
        /// </summary>
        protected DateTime ModifiedDate;
        /// <summary>
        /// File or folder display name.
        /// </summary>
        protected string DisplayNameValue;
        /// <summary>
        /// File or folder creation date and time.
        /// </summary>
        protected DateTime CreatedDate;

        /// <summary>
        /// Set when the item was deleted or moved.
        /// </summary>
        private bool _itemDeleted = false;
        /// <summary>
        /// File or folder active locks.
        /// </summary>
        protected LockInfo[] LockInfos;
        /// <summary>
        /// File or folder supported locks.
        /// </summary>
        protected LockScope[] SupportedLockScopes;
        /// <summary>
        /// File or folder properties.
        /// </summary>
        protected Property[] PropertyValues;
        /// <summary>
        /// Type of change
        /// </summary>
        private Change _changeType;

        ///<inheritdoc />
        public abstract Task RefreshAsync();

        /// <summary>
        /// Specifies the type of this instance (file or folder).
        /// </summary>
        public abstract ItemType ItemType { get; }

        /// <summary>
        /// The Client SDK object representing a file or folder on WebDAV server. The object is instantiated using one of HierarchyItem.GetFileAsync, HierarchyItem.GetFolderAsync, HierarchyItem.GetItemAsync methods of the webDavSession.
        /// </summary>
        /// <param name="webDavSession">WebDAV session that maintains state between calls to the WebDAV server. Session stores necessary authentication cookies that persist for the lifetime of session.</param>
        /// <param name="href">Url-endoded path. May be relative to WebDAV Client Request.Href.</param>
        /// <param name="lastModified">Lat time modified of file or folder in universal time.</param>
        /// <param name="displayName">File or folder display name.</param>
        /// <param name="creationDate">Creation date and time of file or folder.</param>
        /// <param name="activeLocks">Information about active file or folder locks. May be null.</param>
        /// <param name="supportedLocks">Information about supported file or folder locks. May be null.</param>
        internal WebDavItem(WebDavSession webDavSession, Uri href, DateTime lastModified, string displayName, DateTime creationDate, LockInfo[] activeLocks, LockScope[] supportedLocks)
        {

            Session = webDavSession;
            _href = href;
            ModifiedDate = lastModified;
            DisplayNameValue = displayName;
            CreatedDate = creationDate;
            LockInfos = activeLocks;
            SupportedLockScopes = supportedLocks;

            _itemDeleted = false;
        }


        // Static methods -----------------------

        #region GetItemAsync

        /// <summary>
        /// Fetches information about hierarchy item from WebDAV server, both folders and files are supported.
        /// </summary>
        /// <param name="webDavSession">WebDAV session that maintains state between calls to the WebDAV server.</param>
        /// <param name="href">Url-encoded path. May be relative to webDavClient request href.</param>
        /// <param name="headers">Custom headers. When multiple headers with the same name are passed, only one of them is saved. Null to ignore.</param>
        /// <param name="cancellationToken">Cancellation token allows cancelling HTTP traffic, callbacks and events.If cancel is called, subsequent callbacks and events will no longer fire, however operations in progress on the server will not be canceled or rolled back.</param>
        /// <exception cref="ItemNotFoundException">Item was not found on the server.</exception>
        /// <exception cref="UnauthorizedException">Client is not authorized to access server.</exception>
        /// <exception cref="ForbiddenException">Client has no access rights to this content.</exception>
        /// <exception cref="ConflictException">Operation could not be done due to a conflict.</exception>
        /// <exception cref="LockedException">A lock operation failed, usually this means that the resource was alreadylocked.</exception>
        /// <exception cref="WebDavHttpException">WebDAV server returned an unrecognized status.</exception>
        /// <exception cref="ServerException">Failed to get server response due to connection error.</exception>
        /// <exception cref="Win32Exception">Error handling request. See nested exceptions for error details.</exception>
        /// <exception cref="WebDavException">Invalid WebDAV server response. Possibly response has been modified by anti-virus, firewall or encoding error</exception>
        /// <exception cref="WebDavHttpException">Server error (HTTP status 500 Internal Server Error). Use Exception.InnerException to get details.</exception>
        /// <exception cref="SerializationException">Failed to de-serialize server response. This happens if server response does not contain a valid WebDAV XML response</exception>
        public static async Task<IHierarchyItem> GetItemAsync(WebDavSession webDavSession, Uri href, IDictionary<string, string> headers = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            return await GetItemAsync(webDavSession, href, null, headers, cancellationToken);
        }

        #endregion GetItemAsync


        #region GetItemAsync (PropertyName)

        /// <summary>
        /// Fetches information about hierarchy item from WebDAV server, both folders and files are supported.
        /// </summary>
        /// <param name="webDavSession">WebDAV session that maintains state between calls to the WebDAV server.</param>
        /// <param name="href">Url-encoded path. May be relative to webDavClient request href.</param>
        /// <param name="propertyNames">If null all the properties will be fetched.</param>
        /// <param name="headers">Custom headers. When multiple headers with the same name are passed, only one of them is saved. Null to ignore.</param>
        /// <param name="cancellationToken">Cancellation token allows cancelling HTTP traffic, callbacks and events.If cancel is called, subsequent callbacks and events will no longer fire, however operations in progress on the server will not be canceled or rolled back.</param>
        /// <exception cref="ItemNotFoundException">Item was not found on the server.</exception>
        /// <exception cref="UnauthorizedException">Client is not authorized to access server.</exception>
        /// <exception cref="ForbiddenException">Client has no access rights to this content.</exception>
        /// <exception cref="ConflictException">Operation could not be done due to a conflict.</exception>
        /// <exception cref="LockedException">A lock operation failed, usually this means that the resource was alreadylocked.</exception>
        /// <exception cref="WebDavHttpException">WebDAV server returned an unrecognized status.</exception>
        /// <exception cref="ServerException">Failed to get server response due to connection error.</exception>
        /// <exception cref="Win32Exception">Error handling request. See nested exceptions for error details.</exception>
        /// <exception cref="WebDavException">Invalid WebDAV server response. Possibly response has been modified by anti-virus, firewall or encoding error</exception>
        /// <exception cref="WebDavHttpException">Server error (HTTP status 500 Internal Server Error). Use Exception.InnerException to get details.</exception>
        /// <exception cref="SerializationException">Failed to de-serialize server response. This happens if server response does not contain a valid WebDAV XML response</exception>
        public static async Task<IHierarchyItem> GetItemAsync(WebDavSession webDavSession, Uri href, PropertyName[] propertyNames, IDictionary<string, string> headers = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            IHierarchyItem hierarchyItem = null;

            // The standard property set is always requested, so the file or folder can be built
            // from the same response. User-defined names are added on top of it.
            List<PropertyName> propertiesToRequest = new List<PropertyName>(WebDavPropertyNames.AllProperties);

            if (propertyNames != null)
                // Add user defined properties
                propertiesToRequest.AddRange(propertyNames);

            App.WebDav.PropFindResult propFindResponse = await App.WebDav.PropFindResult.FetchPropertiesAsync(webDavSession, href, App.WebDav.PropFindResult.PropFindMode.Named, propertiesToRequest.ToArray(), Depth.DefaultDepth, headers, cancellationToken);

            MultistatusResponse multistatus = propFindResponse.Result;

            // Only the first response in the multistatus is used to build the item. The depth
            // comes from DefaultDepth.
            DavResponse response = multistatus.Responses.FirstOrDefault();
            if (response != null)
            {
                ItemType itemType = ResolveItemType(response);

                switch (itemType)
                {
                    case ItemType.File:
                        {
                            hierarchyItem = await WebDavFile.FromResponseAsync(webDavSession, response);
                            break;
                        }
                    case ItemType.Folder:
                        {
                            hierarchyItem = await WebDavFolder.FromResponseAsync(webDavSession, response);
                            break;
                        }
                    case ItemType.VersionHistory:
                        {
                            // A version history item is built only from its location. The
                            // properties are not applied to it, because the check below requires a
                            // WebDavItem.
                            hierarchyItem = new VersionHistoryItem(webDavSession, response.GetLocation());
                            break;
                        }
                    default:
                        {
                            break;
                        }
                }
                // Extra properties are stored only when the caller asked for them. Errors on
                // individual PROPSTATs are ignored, because the standard properties may
                // legitimately come back as 404.
                if (propertyNames != null && hierarchyItem is WebDavItem)
                {
                    (hierarchyItem as WebDavItem).SetPropertyValues(GetPropertyValues(multistatus, response.GetLocation(), true));
                }
            }

            // This is reached when the multistatus has no response, and also when the item type
            // matches no case above.
            if (hierarchyItem is null)
            {
                // There was no XML response body to parse.
                throw new WebDavException(LocalizedStrings.LocalizedText80() + StringUtil.MessageSeparator() + href?.ToString());
            }

            return hierarchyItem;

        }

        #endregion GetItemAsync


        // Properties ---------------------------

        #region CreationDate

        /// <summary>
        /// File or folder creation date and time in universal time. Can be null.
        /// </summary>
        public DateTime CreationDate
        {
            get
            {
                return CreatedDate;
            }
        }

        #endregion CreationDate


        #region Href

        /// <summary>
        /// Url-endoded path. May be relative to WebDAV Client Request.Href.
        /// </summary>
        public Uri Href
        {
            get
            {
                return _href;
            }
        }

        #endregion Href


        #region DisplayName

        /// <summary>
        /// File or folder display name.
        /// </summary>
        public string DisplayName
        {
            get
            {
                return DisplayNameValue;
            }
        }

        #endregion DisplayName


        #region GetPropertyValuesAsync

        /// <summary>
        /// Returns values of all the named properties requested from WebDAV server.
        /// </summary>
        /// <param name="names">An array of PropertyName objects that specifies the attributes to return.</param>
        /// <param name="headers">Custom headers. When multiple headers with the same name are passed, only one of them is saved. Null to ignore.</param>
        /// <param name="cancellationToken">Cancellation token allows cancelling HTTP traffic, callbacks and events.If cancel is called, subsequent callbacks and events will no longer fire, however operations in progress on the server will not be canceled or rolled back.</param>
        /// <exception cref="ItemNotFoundException">Item was not found on the server.</exception>
        /// <exception cref="UnauthorizedException">Client is not authorized to access server.</exception>
        /// <exception cref="ForbiddenException">Client has no access rights to this content.</exception>
        /// <exception cref="ConflictException">Operation could not be done due to a conflict.</exception>
        /// <exception cref="LockedException">A lock operation failed, usually this means that the resource was alreadylocked.</exception>
        /// <exception cref="WebDavHttpException">WebDAV server returned an unrecognized status.</exception>
        /// <exception cref="ServerException">Failed to get server response due to connection error.</exception>
        /// <exception cref="Win32Exception">Error handling request. See nested exceptions for error details.</exception>
        /// <exception cref="WebDavException">Invalid WebDAV server response. Possibly response has been modified by anti-virus, firewall or encoding error</exception>
        /// <exception cref="WebDavHttpException">Server error (HTTP status 500 Internal Server Error). Use Exception.InnerException to get details.</exception>
        /// <exception cref="SerializationException">Failed to de-serialize server response. This happens if server response does not contain a valid WebDAV XML response</exception>
        public async Task<Property[]> GetPropertyValuesAsync(PropertyName[] names, IDictionary<string, string> headers = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Errors are not ignored here, so any failed PROPSTAT for this item throws. The cached
            // PropertyValues is replaced only after a successful parse.
            App.WebDav.PropFindResult propFindResponse = await App.WebDav.PropFindResult.FetchPropertiesAsync(Session, Href, App.WebDav.PropFindResult.PropFindMode.Named, names, Depth.DefaultDepth, true, headers, cancellationToken);
            MultistatusResponse multistatus = propFindResponse.Result;

            PropertyValues = GetPropertyValues(multistatus, Href, false);
            return PropertyValues;
        }

        #endregion GetPropertyValuesAsync


        #region GetPropertyNamesAsync

        /// <summary>
        /// Returns list of property names supported by Web DAV server. This list
        /// will appear in the property browser/editor.
        /// </summary>
        /// <exception cref="ItemNotFoundException">Item was not found on the server.</exception>
        /// <exception cref="UnauthorizedException">Client is not authorized to access server.</exception>
        /// <exception cref="ForbiddenException">Client has no access rights to this content.</exception>
        /// <exception cref="ConflictException">Operation could not be done due to a conflict.</exception>
        /// <exception cref="LockedException">A lock operation failed, usually this means that the resource was alreadylocked.</exception>
        /// <exception cref="WebDavHttpException">WebDAV server returned an unrecognized status.</exception>
        /// <exception cref="ServerException">Failed to get server response due to connection error.</exception>
        /// <exception cref="Win32Exception">Error handling request. See nested exceptions for error details.</exception>
        /// <exception cref="WebDavException">Invalid WebDAV server response. Possibly response has been modified by anti-virus, firewall or encoding error</exception>
        /// <exception cref="WebDavHttpException">Server error (HTTP status 500 Internal Server Error). Use Exception.InnerException to get details.</exception>
        /// <exception cref="SerializationException">Failed to de-serialize server response. This happens if server response does not contain a valid WebDAV XML response</exception>
        public async Task<PropertyName[]> GetPropertyNamesAsync()
        {
            // AllProp mode is used, so the server decides which names are listed. The call always
            // uses the default headers and cannot be cancelled.
            App.WebDav.PropFindResult propFindResponse = await App.WebDav.PropFindResult.FetchPropertiesAsync(Session, Href, App.WebDav.PropFindResult.PropFindMode.AllProp, null, Depth.DefaultDepth, null, default(CancellationToken));

            return GetPropertyNames(propFindResponse.Result, Href);
        }

        #endregion GetPropertyNamesAsync


        #region GetActiveLocksAsync()

        /// <summary>
        /// Gets active locks stored in the current instance. If instance was not refreshed, these may be outdated. To update call GetActiveLocksAsync(IDictionary, CancellationToken) or RefreshAsync(IDictionary, CancellationToken).
        /// </summary>
        public LockInfo[] ActiveLocks
        {
            get
            {
                if (LockInfos != null)
                {
                    return LockInfos;
                }
                else
                {
                    return new LockInfo[0];
                }
            }
        }

        /// <summary>
        /// Gets active locks. If possible uses information stored in the multistatus PROPFIND response. If not gets this information using LOCKDISCOVERY method.
        /// </summary>
        /// <param name="headers">Custom headers. When multiple headers with the same name are passed, only one of them is saved. Null to ignore.</param>
        /// <param name="cancellationToken">Cancellation token allows cancelling HTTP traffic, callbacks and events.If cancel is called, subsequent callbacks and events will no longer fire, however operations in progress on the server will not be canceled or rolled back.</param>
        /// <exception cref="ItemNotFoundException">Item was not found on the server.</exception>
        /// <exception cref="UnauthorizedException">Client is not authorized to access server.</exception>
        /// <exception cref="ForbiddenException">Client has no access rights to this content.</exception>
        /// <exception cref="ConflictException">Operation could not be done due to a conflict.</exception>
        /// <exception cref="LockedException">A lock operation failed, usually this means that the resource was alreadylocked.</exception>
        /// <exception cref="WebDavHttpException">WebDAV server returned an unrecognized status.</exception>
        /// <exception cref="ServerException">Failed to get server response due to connection error.</exception>
        /// <exception cref="Win32Exception">Error handling request. See nested exceptions for error details.</exception>
        /// <exception cref="WebDavException">Invalid WebDAV server response. Possibly response has been modified by anti-virus, firewall or encoding error</exception>
        /// <exception cref="WebDavHttpException">Server error (HTTP status 500 Internal Server Error). Use Exception.InnerException to get details.</exception>
        /// <exception cref="SerializationException">Failed to de-serialize server response. This happens if server response does not contain a valid WebDAV XML response</exception>
        public async Task<LockInfo[]> GetActiveLocksAsync(IDictionary<string, string> headers = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Only the lockdiscovery property is requested. Its PROPSTAT decides between parsing,
            // an empty result and an error.
            App.WebDav.PropFindResult propFindResponse = await App.WebDav.PropFindResult.FetchPropertiesAsync(Session, Href, App.WebDav.PropFindResult.PropFindMode.Named, new[] { WebDavPropertyNames.StandardProperty13 }, Depth.DefaultDepth, true, headers, cancellationToken);

            MultistatusResponse multistatus = propFindResponse.Result;

            foreach (DavResponse response in multistatus.Responses)
            {
                if (IsSameItemUri(response.GetLocation(), Href))
                {
                    foreach (PropStat propStat in response.PropStats)
                    {
                        HttpStatus status = propStat.Status;
                        // The first PROPSTAT that succeeds returns at once. A NotFound PROPSTAT
                        // means the server does not support the property, and it is reported as no
                        // locks rather than an error.
                        if (status.IsSuccessful())
                        {
                            // The cache is refreshed through RestoreLockTokenAsync, so a token
                            // known from LockAsync survives a server that leaves the token out.
                            LockInfos = await RestoreLockTokenAsync(LockInfos, propStat, Href, multistatus);
                            return LockInfos;
                        }
                        else if (propStat.Status == HttpStatus.NotFound)
                        {
                            return new LockInfo[] { };
                        }
                        else
                        {
                            // ThrowPropertyError always throws, so the loop never moves past a
                            // PROPSTAT that failed.
                            ThrowPropertyError(Href, propStat, multistatus);
                        }
                    }
                }
            }

            // There was no XML response body to parse.
            string ErrorMessage = LocalizedStrings.LocalizedText80();

            throw new WebDavException(ErrorMessage + StringUtil.MessageSeparator() + Href?.ToString());
        }

        #endregion GetActiveLocksAsync()


        #region GetSourceAsync()

        /// <summary>
        /// Get the source. If possible uses information stored in the multistatus PROPFIND response. If not gets this information using PROPFIND method.
        /// </summary>
        /// <param name="headers">Custom headers. When multiple headers with the same name are passed, only one of them is saved. Null to ignore.</param>
        /// <param name="cancellationToken">Cancellation token allows cancelling HTTP traffic, callbacks and events.If cancel is called, subsequent callbacks and events will no longer fire, however operations in progress on the server will not be canceled or rolled back.</param>
        /// <exception cref="ItemNotFoundException">Item was not found on the server.</exception>
        /// <exception cref="UnauthorizedException">Client is not authorized to access server.</exception>
        /// <exception cref="ForbiddenException">Client has no access rights to this content.</exception>
        /// <exception cref="ConflictException">Operation could not be done due to a conflict.</exception>
        /// <exception cref="LockedException">A lock operation failed, usually this means that the resource was alreadylocked.</exception>
        /// <exception cref="WebDavHttpException">WebDAV server returned an unrecognized status.</exception>
        /// <exception cref="ServerException">Failed to get server response due to connection error.</exception>
        /// <exception cref="Win32Exception">Error handling request. See nested exceptions for error details.</exception>
        /// <exception cref="WebDavException">Invalid WebDAV server response. Possibly response has been modified by anti-virus, firewall or encoding error</exception>
        /// <exception cref="WebDavHttpException">Server error (HTTP status 500 Internal Server Error). Use Exception.InnerException to get details.</exception>
        /// <exception cref="SerializationException">Failed to de-serialize server response. This happens if server response does not contain a valid WebDAV XML response</exception>
        public async Task<Source[]> GetSourceAsync(IDictionary<string, string> headers = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            PropertyName[] propertiesToRequest = new PropertyName[] { WebDavPropertyNames.StandardProperty16 };

            App.WebDav.PropFindResult propFindResponse = await App.WebDav.PropFindResult.FetchPropertiesAsync(Session, Href, App.WebDav.PropFindResult.PropFindMode.Named, propertiesToRequest, Depth.DefaultDepth, true, headers, cancellationToken);

            MultistatusResponse multistatus = propFindResponse.Result;

            foreach (DavResponse response in multistatus.Responses)
            {
                if (IsSameItemUri(response.GetLocation(), Href))
                {
                    List<Source> sources = new List<Source>();
                    foreach (PropStat propStat in response.PropStats)
                    {
                        // NotFound is checked before IsOk, so a server without this property
                        // yields an empty array.
                        if (propStat.Status == HttpStatus.NotFound)
                        {
                            return new Source[] { };
                        }
                        if (!propStat.Status.IsOk())
                        {
                            ThrowPropertyError(Href, propStat, multistatus);
                        }
                        foreach (Property property in propStat.Properties)
                        {
                            if (property.Name.Equals(WebDavPropertyNames.StandardProperty16))
                            {
                                // Source propery can contain multiple source tags.
                                using (StringReader stringReader = new StringReader(await property.SerializeAsync()))
                                {
                                    using (XmlReader reader = XmlReader.Create(stringReader, Constants.XmlReaderSettings))
                                    {
                                        // One Source is read per matching element in the DAV
                                        // namespace. ReadSubtree confines each parse to that
                                        // element, so the outer reader keeps its place for the
                                        // next one.
                                        while (reader.ReadToFollowing(WebDavPropertyNames.AlternateNamespace, DavNames.DavNamespace()))
                                        {
                                            using (XmlReader innerReader = reader.ReadSubtree())
                                            {
                                                sources.Add(new Source(innerReader));
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // The method returns after all properties of the first successful
                        // PROPSTAT were read.
                        return sources.ToArray();
                    }
                }
            }

            // There was no XML response body to parse.
            string ErrorMessage = LocalizedStrings.LocalizedText80();

            throw new WebDavException(ErrorMessage + StringUtil.MessageSeparator() + Href?.ToString());
        }

        #endregion GetSourceAsync()


        #region GetSupportedLockAsync()

        /// <summary>
        /// Gets available locks information stored in the current instance. If instance was not refreshed, this information will be outdated. To update call  GetSupportedLockAsync(IDictionary, CancellationToken) or RefreshAsync(IDictionary, CancellationToken).
        /// </summary>
        public LockScope[] SupportedLock
        {
            get
            {
                if (SupportedLockScopes != null)
                {
                    return SupportedLockScopes;

                }
                else
                {
                    return new LockScope[0];
                }
            }
        }

        /// <summary>
        /// Gets available locks information. If possible uses information stored in the multistatus PROPFIND response. If not gets this information using LOCKDISCOVERY method.
        /// </summary>
        /// <param name="headers">Custom headers. When multiple headers with the same name are passed, only one of them is saved. Null to ignore.</param>
        /// <param name="cancellationToken">Cancellation token allows cancelling HTTP traffic, callbacks and events.If cancel is called, subsequent callbacks and events will no longer fire, however operations in progress on the server will not be canceled or rolled back.</param>
        /// <exception cref="ItemNotFoundException">Item was not found on the server.</exception>
        /// <exception cref="UnauthorizedException">Client is not authorized to access server.</exception>
        /// <exception cref="ForbiddenException">Client has no access rights to this content.</exception>
        /// <exception cref="ConflictException">Operation could not be done due to a conflict.</exception>
        /// <exception cref="LockedException">A lock operation failed, usually this means that the resource was alreadylocked.</exception>
        /// <exception cref="WebDavHttpException">WebDAV server returned an unrecognized status.</exception>
        /// <exception cref="ServerException">Failed to get server response due to connection error.</exception>
        /// <exception cref="Win32Exception">Error handling request. See nested exceptions for error details.</exception>
        /// <exception cref="WebDavException">Invalid WebDAV server response. Possibly response has been modified by anti-virus, firewall or encoding error</exception>
        /// <exception cref="WebDavHttpException">Server error (HTTP status 500 Internal Server Error). Use Exception.InnerException to get details.</exception>
        /// <exception cref="SerializationException">Failed to de-serialize server response. This happens if server response does not contain a valid WebDAV XML response</exception>
        public async Task<LockScope[]> GetSupportedLockAsync(IDictionary<string, string> headers = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            App.WebDav.PropFindResult propFindResponse = await App.WebDav.PropFindResult.FetchPropertiesAsync(Session, Href, App.WebDav.PropFindResult.PropFindMode.Named, new[] { WebDavPropertyNames.StandardProperty18 }, Depth.DefaultDepth, true, headers, cancellationToken);

            MultistatusResponse multistatus = propFindResponse.Result;
            foreach (DavResponse response in multistatus.Responses)
            {
                if (IsSameItemUri(response.GetLocation(), Href))
                {
                    foreach (PropStat propStat in response.PropStats)
                    {
                        // A missing supportedlock property gives an empty array and leaves the
                        // cached SupportedLockScopes unchanged.
                        if (propStat.Status == HttpStatus.NotFound)
                        {
                            return new LockScope[0];
                        }

                        if (!propStat.Status.IsOk())
                        {
                            ThrowPropertyError(Href, propStat, multistatus);
                        }

                        // Only the first PROPSTAT is considered. The cache is replaced by the
                        // parsed scopes, which may be empty.
                        SupportedLockScopes = await GetLockScopesAsync(propStat, Href, multistatus);
                        return SupportedLockScopes;
                    }
                }
            }

            // There was no XML response body to parse.
            string ErrorMessage = LocalizedStrings.LocalizedText80();
            throw new WebDavException(ErrorMessage + StringUtil.MessageSeparator() + Href?.ToString());
        }

        #endregion GetSupportedLockAsync()


        #region LastModified

        /// <summary>
        /// File last modification date and time in universal time. Can be null.
        /// </summary>
        public DateTime LastModified
        {
            get
            {
                return ModifiedDate;
            }
        }

        #endregion LastModified


        #region GetParentAsync

        /// <summary>
        /// Gets the parent folder.
        /// </summary>
        /// <exception cref="ItemNotFoundException">Item was not found on the server.</exception>
        /// <exception cref="UnauthorizedException">Client is not authorized to access server.</exception>
        /// <exception cref="ForbiddenException">Client has no access rights to this content.</exception>
        /// <exception cref="ConflictException">Operation could not be done due to a conflict.</exception>
        /// <exception cref="LockedException">A lock operation failed, usually this means that the resource was alreadylocked.</exception>
        /// <exception cref="WebDavHttpException">WebDAV server returned an unrecognized status.</exception>
        /// <exception cref="ServerException">Failed to get server response due to connection error.</exception>
        /// <exception cref="Win32Exception">Error handling request. See nested exceptions for error details.</exception>
        /// <exception cref="WebDavException">Invalid WebDAV server response. Possibly response has been modified by anti-virus, firewall or encoding error</exception>
        /// <exception cref="WebDavHttpException">Server error (HTTP status 500 Internal Server Error). Use Exception.InnerException to get details.</exception>
        /// <exception cref="SerializationException">Failed to de-serialize server response. This happens if server response does not contain a valid WebDAV XML response</exception>
        public async Task<IFolder> GetParentAsync()
        {
            // The parent is resolved from the URI alone. For the server root it is the root
            // itself.
            return await WebDavFolder.GetFolderAsync(Session, GetParentUri(Href), null, default(CancellationToken));
        }

        #endregion GetParentAsync

        #region GetAllPropertiesAsync()

        /// <summary>
        /// Returns all file or folder properties from WebDAV server.
        /// </summary>
        /// <exception cref="ItemNotFoundException">Item was not found on the server.</exception>
        /// <exception cref="UnauthorizedException">Client is not authorized to access server.</exception>
        /// <exception cref="ForbiddenException">Client has no access rights to this content.</exception>
        /// <exception cref="ConflictException">Operation could not be done due to a conflict.</exception>
        /// <exception cref="LockedException">A lock operation failed, usually this means that the resource was alreadylocked.</exception>
        /// <exception cref="WebDavHttpException">WebDAV server returned an unrecognized status.</exception>
        /// <exception cref="ServerException">Failed to get server response due to connection error.</exception>
        /// <exception cref="Win32Exception">Error handling request. See nested exceptions for error details.</exception>
        /// <exception cref="WebDavException">Invalid WebDAV server response. Possibly response has been modified by anti-virus, firewall or encoding error</exception>
        /// <exception cref="WebDavHttpException">Server error (HTTP status 500 Internal Server Error). Use Exception.InnerException to get details.</exception>
        /// <exception cref="SerializationException">Failed to de-serialize server response. This happens if server response does not contain a valid WebDAV XML response</exception>
        public async Task<Property[]> GetAllPropertiesAsync()
        {
            // Passing null names gets every property. See GetPropertyValuesAsync for how errors
            // are handled.
            return await GetPropertyValuesAsync(null);
        }

        #endregion GetAllPropertiesAsync()

        #region UpdatePropertiesAsync()

        /// <summary>
        /// Updates properties on the server.
        /// </summary>
        /// <param name="newOrUpdatedProperties">List of properties to be set/updated. For more information about possible property types see Property class documentation.</param>
        /// <param name="propertiesToDelete">An array of property name objects to be deleted.</param>
        /// <param name="lockToken">Lock token in form opaquelocktoken:f81d4fae-7dec-11d0-a765-00a0c91e6bf6, or in form of a lock store URL, or an empty string. Lock token is required if the item is locked. Use null to ignore lock token. You may use etag values instead of lock token.</param>
        /// <exception cref="ItemNotFoundException">Item was not found on the server.</exception>
        /// <exception cref="UnauthorizedException">Client is not authorized to access server.</exception>
        /// <exception cref="ForbiddenException">Client has no access rights to this content.</exception>
        /// <exception cref="ConflictException">Operation could not be done due to a conflict.</exception>
        /// <exception cref="LockedException">A lock operation failed, usually this means that the resource was alreadylocked.</exception>
        /// <exception cref="WebDavHttpException">WebDAV server returned an unrecognized status.</exception>
        /// <exception cref="ServerException">Failed to get server response due to connection error.</exception>
        /// <exception cref="Win32Exception">Error handling request. See nested exceptions for error details.</exception>
        /// <exception cref="WebDavException">Invalid WebDAV server response. Possibly response has been modified by anti-virus, firewall or encoding error</exception>
        /// <exception cref="WebDavHttpException">Server error (HTTP status 500 Internal Server Error). Use Exception.InnerException to get details.</exception>
        /// <exception cref="SerializationException">Failed to de-serialize server response. This happens if server response does not contain a valid WebDAV XML response</exception>
        public async Task UpdatePropertiesAsync(Property[] newOrUpdatedProperties, PropertyName[] propertiesToDelete, string lockToken)
        {
            List<Property> properties = new List<Property>();
            List<PropertyName> propertiesForDelete = new List<PropertyName>();

            if (newOrUpdatedProperties != null)
            {
                // Filter out DAV: namespace properties which can not be set
                for(int i=0; i< newOrUpdatedProperties.Length; i++)
                {
                    // Null entries take the else branch and are logged instead of added, and so
                    // are properties in the DAV: namespace. A null entry is logged as an empty
                    // value by string.Format.
                    if(newOrUpdatedProperties[i] != null && newOrUpdatedProperties[i].Name.NamespaceUri != DavNames.DavNamespace())
                    {
                        properties.Add(newOrUpdatedProperties[i]);
                    } else
                    {
                        Session.LogWebDavMessage(string.Format(LocalizedStrings.LocalizedText86(), newOrUpdatedProperties[i]), LogLevel.Info);
                    }
                }
            }
            if (propertiesToDelete != null)
            {
                // Filter out DAV: namespace properties which can not be deleted
                for (int i=0; i< propertiesToDelete.Length; i++)
                {
                    if(propertiesToDelete[i] != null && propertiesToDelete[i].NamespaceUri != DavNames.DavNamespace())
                    {
                        propertiesForDelete.Add(propertiesToDelete[i]);
                    } else
                    {
                        Session.LogWebDavMessage(string.Format(LocalizedStrings.LocalizedText12(), propertiesToDelete[i]), LogLevel.Info);
                    }
                }
            }

            // No PROPPATCH is sent when every entry was filtered out. The call then only logs and
            // does not throw.
            if (properties.Count + propertiesForDelete.Count > 0)
            {
                App.WebDav.PropPatchResult proppatchResponse = await App.WebDav.PropPatchResult.UpdatePropertiesAsync(Session, Href, properties.ToArray(), propertiesForDelete.ToArray(), lockToken, default(CancellationToken));
                // A failure of any single property throws. Properties the server applied before
                // that point are not rolled back here.
                ThrowOnPropertyFailure(proppatchResponse, Href);
            }
            else
            {
                Session.LogWebDavMessage(LocalizedStrings.LocalizedText66(), LogLevel.Info);
            }
        }


        /// <summary>
        /// Updates properties on the server.
        /// </summary>
        /// <param name="newOrUpdatedProperties">List of properties to be set/updated. For more information about possible property types see Property class documentation.</param>
        /// <param name="propertiesToDelete">An array of property name objects to be deleted.</param>
        /// <exception cref="ItemNotFoundException">Item was not found on the server.</exception>
        /// <exception cref="UnauthorizedException">Client is not authorized to access server.</exception>
        /// <exception cref="ForbiddenException">Client has no access rights to this content.</exception>
        /// <exception cref="ConflictException">Operation could not be done due to a conflict.</exception>
        /// <exception cref="LockedException">A lock operation failed, usually this means that the resource was alreadylocked.</exception>
        /// <exception cref="WebDavHttpException">WebDAV server returned an unrecognized status.</exception>
        /// <exception cref="ServerException">Failed to get server response due to connection error.</exception>
        /// <exception cref="Win32Exception">Error handling request. See nested exceptions for error details.</exception>
        /// <exception cref="WebDavException">Invalid WebDAV server response. Possibly response has been modified by anti-virus, firewall or encoding error</exception>
        /// <exception cref="WebDavHttpException">Server error (HTTP status 500 Internal Server Error). Use Exception.InnerException to get details.</exception>
        /// <exception cref="SerializationException">Failed to de-serialize server response. This happens if server response does not contain a valid WebDAV XML response</exception>
        public async Task UpdatePropertiesAsync(Property[] newOrUpdatedProperties, PropertyName[] propertiesToDelete)
        {
            await UpdatePropertiesAsync(newOrUpdatedProperties, propertiesToDelete, null);
        }

        #endregion UpdatePropertiesAsync()


        #region DeleteAsync()

        /// <summary>
        /// Deletes this item.
        /// </summary>
        /// <param name="lockTokens">Lock tokens. Use this to delete locked items. Null to ignore locked items.</param>
        /// <param name="headers">Custom headers. When multiple headers with the same name are passed, only one of them is saved. Null to ignore.</param>
        /// <param name="cancellationToken">Cancellation token allows cancelling HTTP traffic, callbacks and events.If cancel is called, subsequent callbacks and events will no longer fire, however operations in progress on the server will not be canceled or rolled back.</param>
        /// <exception cref="ItemNotFoundException">Item was not found on the server.</exception>
        /// <exception cref="UnauthorizedException">Client is not authorized to access server.</exception>
        /// <exception cref="ForbiddenException">Client has no access rights to this content.</exception>
        /// <exception cref="ConflictException">Operation could not be done due to a conflict.</exception>
        /// <exception cref="LockedException">A lock operation failed, usually this means that the resource was alreadylocked.</exception>
        /// <exception cref="WebDavHttpException">WebDAV server returned an unrecognized status.</exception>
        /// <exception cref="ServerException">Failed to get server response due to connection error.</exception>
        /// <exception cref="Win32Exception">Error handling request. See nested exceptions for error details.</exception>
        /// <exception cref="WebDavException">Invalid WebDAV server response. Possibly response has been modified by anti-virus, firewall or encoding error</exception>
        /// <exception cref="WebDavHttpException">Server error (HTTP status 500 Internal Server Error). Use Exception.InnerException to get details.</exception>
        /// <exception cref="SerializationException">Failed to de-serialize server response. This happens if server response does not contain a valid WebDAV XML response</exception>
        public async Task DeleteAsync(LockUriTokenPair[] lockTokens, IDictionary<string, string> headers = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            await Session.DeleteAsync(Href, lockTokens, headers, cancellationToken);
            // The flag is set only after the server call returns. A failed delete leaves the item
            // usable.
            _itemDeleted = true;
        }

        /// <summary>
        /// Deletes this item.
        /// </summary>
        /// <param name="lockToken">Lock token in form opaquelocktoken:f81d4fae-7dec-11d0-a765-00a0c91e6bf6, or in form of a lock store URL, or an empty string. Lock token is required if the item is locked. Use null to ignore lock token. You may use etag values instead of lock token.</param>
        /// <param name="headers">Custom headers. When multiple headers with the same name are passed, only one of them is saved. Null to ignore.</param>
        /// <param name="cancellationToken">Cancellation token allows cancelling HTTP traffic, callbacks and events.If cancel is called, subsequent callbacks and events will no longer fire, however operations in progress on the server will not be canceled or rolled back.</param>
        /// <exception cref="ItemNotFoundException">Item was not found on the server.</exception>
        /// <exception cref="UnauthorizedException">Client is not authorized to access server.</exception>
        /// <exception cref="ForbiddenException">Client has no access rights to this content.</exception>
        /// <exception cref="ConflictException">Operation could not be done due to a conflict.</exception>
        /// <exception cref="LockedException">A lock operation failed, usually this means that the resource was alreadylocked.</exception>
        /// <exception cref="WebDavHttpException">WebDAV server returned an unrecognized status.</exception>
        /// <exception cref="ServerException">Failed to get server response due to connection error.</exception>
        /// <exception cref="Win32Exception">Error handling request. See nested exceptions for error details.</exception>
        /// <exception cref="WebDavException">Invalid WebDAV server response. Possibly response has been modified by anti-virus, firewall or encoding error</exception>
        /// <exception cref="WebDavHttpException">Server error (HTTP status 500 Internal Server Error). Use Exception.InnerException to get details.</exception>
        /// <exception cref="SerializationException">Failed to de-serialize server response. This happens if server response does not contain a valid WebDAV XML response</exception>
        public async Task DeleteAsync(string lockToken, IDictionary<string, string> headers = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            // A null token sends no lock tokens at all, while an empty string is still sent as a
            // pair for this href.
            LockUriTokenPair[] lockTokens = lockToken != null? new LockUriTokenPair[] { new LockUriTokenPair(Href, lockToken) } : new LockUriTokenPair[] { };
            await DeleteAsync(lockTokens, headers, cancellationToken);
        }

        /// <summary>
        /// Deletes this item.
        /// </summary>
        /// <param name="headers">Custom headers. When multiple headers with the same name are passed, only one of them is saved. Null to ignore.</param>
        /// <param name="cancellationToken">Cancellation token allows cancelling HTTP traffic, callbacks and events.If cancel is called, subsequent callbacks and events will no longer fire, however operations in progress on the server will not be canceled or rolled back.</param>
        /// <exception cref="ItemNotFoundException">Item was not found on the server.</exception>
        /// <exception cref="UnauthorizedException">Client is not authorized to access server.</exception>
        /// <exception cref="ForbiddenException">Client has no access rights to this content.</exception>
        /// <exception cref="ConflictException">Operation could not be done due to a conflict.</exception>
        /// <exception cref="LockedException">A lock operation failed, usually this means that the resource was alreadylocked.</exception>
        /// <exception cref="WebDavHttpException">WebDAV server returned an unrecognized status.</exception>
        /// <exception cref="ServerException">Failed to get server response due to connection error.</exception>
        /// <exception cref="Win32Exception">Error handling request. See nested exceptions for error details.</exception>
        /// <exception cref="WebDavException">Invalid WebDAV server response. Possibly response has been modified by anti-virus, firewall or encoding error</exception>
        /// <exception cref="WebDavHttpException">Server error (HTTP status 500 Internal Server Error). Use Exception.InnerException to get details.</exception>
        /// <exception cref="SerializationException">Failed to de-serialize server response. This happens if server response does not contain a valid WebDAV XML response</exception>
        public async Task DeleteAsync(IDictionary<string, string> headers = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            await DeleteAsync(new LockUriTokenPair[] { }, headers, cancellationToken);
        }

        #endregion DeleteAsync()


        #region CopyToAsync()

        /// <summary>
        /// Copies this file or folder to a new folder and file, or folder name.
        /// </summary>
        /// <param name="destinationFolder">Folder where to copy this item to.</param>
        /// <param name="destinationName">A file or folder name.</param>
        /// <param name="deep">If true all properties will be copied.</param>
        /// <param name="overwrite">True to overwrite the existing file if a file with the same name exists in destination folder, false fails the method with an exception if a file with the same name exists.</param>
        /// <param name="lockTokens">Lock tokens. Use this to copy locked items. Null if not copying locked items.</param>
        /// <param name="headers">Custom headers. When multiple headers with the same name are passed, only one of them is saved. Null to ignore.</param>
        /// <param name="cancellationToken">Cancellation token allows cancelling HTTP traffic, callbacks and events.If cancel is called, subsequent callbacks and events will no longer fire, however operations in progress on the server will not be canceled or rolled back.</param>
        /// <exception cref="ItemNotFoundException">Item was not found on the server.</exception>
        /// <exception cref="UnauthorizedException">Client is not authorized to access server.</exception>
        /// <exception cref="ForbiddenException">Client has no access rights to this content.</exception>
        /// <exception cref="ConflictException">Operation could not be done due to a conflict.</exception>
        /// <exception cref="LockedException">A lock operation failed, usually this means that the resource was alreadylocked.</exception>
        /// <exception cref="WebDavHttpException">WebDAV server returned an unrecognized status.</exception>
        /// <exception cref="ServerException">Failed to get server response due to connection error.</exception>
        /// <exception cref="Win32Exception">Error handling request. See nested exceptions for error details.</exception>
        /// <exception cref="WebDavException">Invalid WebDAV server response. Possibly response has been modified by anti-virus, firewall or encoding error</exception>
        /// <exception cref="WebDavHttpException">Server error (HTTP status 500 Internal Server Error). Use Exception.InnerException to get details.</exception>
        /// <exception cref="SerializationException">Failed to de-serialize server response. This happens if server response does not contain a valid WebDAV XML response</exception>
        public async Task CopyToAsync(IFolder destinationFolder, string destinationName, bool deep, bool overwrite, LockUriTokenPair[] lockTokens = null, IDictionary<string, string> headers = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            // CombineUri needs an absolute folder Href. The folder flag tells the request whether
            // this item is a folder.
            CopyMoveResult copyResponse = await CopyMoveResult.ExecuteAsync(Session, CopyMoveResult.Operation.Copy, Href, CombineUri(destinationFolder.Href, destinationName), this is WebDavFolder, deep, overwrite, lockTokens, headers, cancellationToken);
            
            MultistatusResponse multistatus = copyResponse.Body as MultistatusResponse;
            if (multistatus != null)
            {
                foreach (DavResponse response in multistatus.Responses)
                {
                    HttpStatus status = response.Status;
                    // Any member response that failed makes the whole copy fail, even when the
                    // other members succeeded.
                    if (!status.IsSuccessful())
                    {
                        throw new WebDavHttpException(LocalizedStrings.LocalizedText37(), Href, new App.WebDav.MultistatusDocument(multistatus), HttpStatus.MultiStatus, DavNames.CopyMethod(), null);
                    }
                }
            }
            else if (copyResponse.Body is App.WebDav.ErrorResponse)
            {
                App.WebDav.ErrorResponse prop = copyResponse.Body as App.WebDav.ErrorResponse;
                // A plain status body is judged by IsNoContentOrCreated. A body of any other type is
                // accepted without a check.
                if (!prop.Status.IsNoContentOrCreated())
                {
                    throw new WebDavHttpException(string.Format(LocalizedStrings.LocalizedText59(), DavNames.CopyMethod(), prop.Status.Code, prop.Status.Description), Href, null, prop.Status, DavNames.CopyMethod(), null);
                }
            }

        }
        #endregion CopyToAsync()

        #region MoveToAsync()


        /// <summary>
        /// Moves file or folder to a destination folder.
        /// </summary>
        /// <param name="destinationFolder">Folder where to move this item to.</param>
        /// <param name="destinationName">A file or folder name.</param>
        /// <param name="overwrite">True to overwrite the existing file if a file with the same name exists in destination folder, false fails the method with an exception if a file with the same name exists.</param>
        /// <exception cref="ItemNotFoundException">Item was not found on the server.</exception>
        /// <exception cref="UnauthorizedException">Client is not authorized to access server.</exception>
        /// <exception cref="ForbiddenException">Client has no access rights to this content.</exception>
        /// <exception cref="ConflictException">Operation could not be done due to a conflict.</exception>
        /// <exception cref="LockedException">A lock operation failed, usually this means that the resource was alreadylocked.</exception>
        /// <exception cref="WebDavHttpException">WebDAV server returned an unrecognized status.</exception>
        /// <exception cref="ServerException">Failed to get server response due to connection error.</exception>
        /// <exception cref="Win32Exception">Error handling request. See nested exceptions for error details.</exception>
        /// <exception cref="WebDavException">Invalid WebDAV server response. Possibly response has been modified by anti-virus, firewall or encoding error</exception>
        /// <exception cref="WebDavHttpException">Server error (HTTP status 500 Internal Server Error). Use Exception.InnerException to get details.</exception>
        /// <exception cref="SerializationException">Failed to de-serialize server response. This happens if server response does not contain a valid WebDAV XML response</exception>
        public async Task MoveToAsync(IFolder destinationFolder, string destinationName, bool overwrite)
        {
            await MoveToAsync(destinationFolder, destinationName, overwrite, null);
        }

        /// <summary>
        /// Moves this file or folder to the destination URI.
        /// </summary>
        /// <param name="destination">Destination URI.</param>
        /// <param name="overwrite">True to overwrite the existing item at the destination.</param>
        /// <param name="lockTokens">Lock tokens. Use this to move locked items. Null if not moving locked items.</param>
        public async Task MoveToAsync(Uri destination, bool overwrite, LockUriTokenPair[] lockTokens)
        {
            await Session.MoveToAsync(Href, destination, overwrite, lockTokens, null, default(CancellationToken));
            // After a move this instance still points to the old Href. The flag keeps LockAsync
            // from locking a path that is gone.
            _itemDeleted = true;
        }

        /// <summary>
        /// Moves file or folder to a destination folder.
        /// </summary>
        /// <param name="destinationFolder">Folder where to move this item to.</param>
        /// <param name="destinationName">A file or folder name.</param>
        /// <param name="overwrite">True to overwrite the existing file if a file with the same name exists in destination folder, false fails the method with an exception if a file with the same name exists.</param>
        /// <param name="lockTokens">Lock tokens. Use this to move locked items. Null if not moving locked items.</param>
        /// <exception cref="ItemNotFoundException">Item was not found on the server.</exception>
        /// <exception cref="UnauthorizedException">Client is not authorized to access server.</exception>
        /// <exception cref="ForbiddenException">Client has no access rights to this content.</exception>
        /// <exception cref="ConflictException">Operation could not be done due to a conflict.</exception>
        /// <exception cref="LockedException">A lock operation failed, usually this means that the resource was alreadylocked.</exception>
        /// <exception cref="WebDavHttpException">WebDAV server returned an unrecognized status.</exception>
        /// <exception cref="ServerException">Failed to get server response due to connection error.</exception>
        /// <exception cref="Win32Exception">Error handling request. See nested exceptions for error details.</exception>
        /// <exception cref="WebDavException">Invalid WebDAV server response. Possibly response has been modified by anti-virus, firewall or encoding error</exception>
        /// <exception cref="WebDavHttpException">Server error (HTTP status 500 Internal Server Error). Use Exception.InnerException to get details.</exception>
        /// <exception cref="SerializationException">Failed to de-serialize server response. This happens if server response does not contain a valid WebDAV XML response</exception>
        public async Task MoveToAsync(IFolder destinationFolder, string destinationName, bool overwrite, LockUriTokenPair[] lockTokens)
        {
            await MoveToAsync(CombineUri(destinationFolder.Href, destinationName), overwrite, lockTokens);
        }
        #endregion MoveToAsync()


        #region LockAsync(LockScope, bool, string, TimeSpan)

        /// <summary>
        /// Creates exclusive or shared lock.
        /// </summary>
        /// <param name="lockScope">Lock scope: exclusive or shared.</param>
        /// <param name="deep">Apply to children if true, only to this object if false.</param>
        /// <param name="owner">Optional lock owner.</param>
        /// <param name="timeout">Lock lifetime. Null to use inifinite. If server does not support expiration empty lock info object is returned.</param>
        /// <param name="headers">Custom headers. When multiple headers with the same name are passed, only one of them is saved. Null to ignore.</param>
        /// <param name="cancellationToken">Cancellation token allows cancelling HTTP traffic, callbacks and events.If cancel is called, subsequent callbacks and events will no longer fire, however operations in progress on the server will not be canceled or rolled back.</param>
        /// <returns>Created lock information.</returns>
        /// <exception cref="ItemNotFoundException">Item was not found on the server.</exception>
        /// <exception cref="UnauthorizedException">Client is not authorized to access server.</exception>
        /// <exception cref="ForbiddenException">Client has no access rights to this content.</exception>
        /// <exception cref="ConflictException">Operation could not be done due to a conflict.</exception>
        /// <exception cref="LockedException">A lock operation failed, usually this means that the resource was alreadylocked.</exception>
        /// <exception cref="WebDavHttpException">WebDAV server returned an unrecognized status.</exception>
        /// <exception cref="ServerException">Failed to get server response due to connection error.</exception>
        /// <exception cref="Win32Exception">Error handling request. See nested exceptions for error details.</exception>
        /// <exception cref="WebDavException">Invalid WebDAV server response. Possibly response has been modified by anti-virus, firewall or encoding error</exception>
        /// <exception cref="WebDavHttpException">Server error (HTTP status 500 Internal Server Error). Use Exception.InnerException to get details.</exception>
        /// <exception cref="SerializationException">Failed to de-serialize server response. This happens if server response does not contain a valid WebDAV XML response</exception>
        public async Task<LockInfo> LockAsync(LockScope lockScope, bool deep, string owner, TimeSpan? timeout, IDictionary<string, string> headers = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            // This fails before any request is sent if the item was deleted or moved through this
            // instance. Other operations do not check the flag.
            if(_itemDeleted) { throw new NotFoundException(LocalizedStrings.LocalizedText25(), Href, DavNames.LockMethod(), null); }

            LockResult propLockResponse = await LockResult.LockAsync(Session, Href, timeout, lockScope, deep, owner, headers, cancellationToken);

            LockResponse prop = propLockResponse.Response;
            // The cache is replaced, not appended to, so it holds only the lock just created even
            // when shared locks exist.
            LockInfos = new LockInfo[] { prop.Lock };
            return prop.Lock;
        }

        #endregion LockAsync(LockScope, bool, string, TimeSpan)



        #region RefreshLockAsync(string, TimeSpan?)

        /// <summary>
        /// Refreshes the active exclusive or shared lock. Does not support ETag as lock token.
        /// </summary>
        /// <param name="lockToken">Lock token in form opaquelocktoken:f81d4fae-7dec-11d0-a765-00a0c91e6bf6 or in form of a lock store URL.</param>
        /// <param name="timeout">Lock lifetime. Null to use inifinite. If server does not support expiration empty lock info object is returned.</param>
        /// <param name="headers">Custom headers. When multiple headers with the same name are passed, only one of them is saved. Null to ignore.</param>
        /// <param name="cancellationToken">Cancellation token allows cancelling HTTP traffic, callbacks and events.If cancel is called, subsequent callbacks and events will no longer fire, however operations in progress on the server will not be canceled or rolled back.</param>
        /// <returns>Created lock information.</returns>
        /// <exception cref="ItemNotFoundException">Item was not found on the server.</exception>
        /// <exception cref="UnauthorizedException">Client is not authorized to access server.</exception>
        /// <exception cref="ForbiddenException">Client has no access rights to this content.</exception>
        /// <exception cref="ConflictException">Operation could not be done due to a conflict.</exception>
        /// <exception cref="LockedException">A lock operation failed, usually this means that the resource was alreadylocked.</exception>
        /// <exception cref="WebDavHttpException">WebDAV server returned an unrecognized status.</exception>
        /// <exception cref="ServerException">Failed to get server response due to connection error.</exception>
        /// <exception cref="Win32Exception">Error handling request. See nested exceptions for error details.</exception>
        /// <exception cref="WebDavException">Invalid WebDAV server response. Possibly response has been modified by anti-virus, firewall or encoding error</exception>
        /// <exception cref="WebDavHttpException">Server error (HTTP status 500 Internal Server Error). Use Exception.InnerException to get details.</exception>
        /// <exception cref="SerializationException">Failed to de-serialize server response. This happens if server response does not contain a valid WebDAV XML response</exception>
        public async Task<LockInfo> RefreshLockAsync(string lockToken, TimeSpan? timeout, IDictionary<string, string> headers = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            LockResult propLockResponse = await LockResult.RefreshLockAsync(Session, Href, timeout, lockToken, true, headers, cancellationToken);

            LockResponse prop = propLockResponse.Response;
            // As with LockAsync, the cache keeps only the refreshed lock.
            LockInfos = new LockInfo[] { prop.Lock };
            return prop.Lock;
        }

        #endregion RefreshLockAsync(string, TimeSpan?)

        #region UnlockAsync(string)

        /// <summary>
        /// Removes the active lock with specified token.
        /// <param name="lockToken">Lock token in form opaquelocktoken:f81d4fae-7dec-11d0-a765-00a0c91e6bf6, or in form of a lock store URL.</param>
        /// <param name="headers">Custom headers. When multiple headers with the same name are passed, only one of them is saved. Null to ignore.</param>
        /// <param name="cancellationToken">Cancellation token allows cancelling HTTP traffic, callbacks and events.If cancel is called, subsequent callbacks and events will no longer fire, however operations in progress on the server will not be canceled or rolled back.</param>
        /// </summary>
        /// <exception cref="ItemNotFoundException">Item was not found on the server.</exception>
        /// <exception cref="UnauthorizedException">Client is not authorized to access server.</exception>
        /// <exception cref="ForbiddenException">Client has no access rights to this content.</exception>
        /// <exception cref="ConflictException">Operation could not be done due to a conflict.</exception>
        /// <exception cref="LockedException">A lock operation failed, usually this means that the resource was alreadylocked.</exception>
        /// <exception cref="WebDavHttpException">WebDAV server returned an unrecognized status.</exception>
        /// <exception cref="ServerException">Failed to get server response due to connection error.</exception>
        /// <exception cref="Win32Exception">Error handling request. See nested exceptions for error details.</exception>
        /// <exception cref="WebDavException">Invalid WebDAV server response. Possibly response has been modified by anti-virus, firewall or encoding error</exception>
        /// <exception cref="WebDavHttpException">Server error (HTTP status 500 Internal Server Error). Use Exception.InnerException to get details.</exception>
        /// <exception cref="SerializationException">Failed to de-serialize server response. This happens if server response does not contain a valid WebDAV XML response</exception>
        public async Task UnlockAsync(string lockToken, IDictionary<string, string> headers = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            // The token is always paired with this item's Href. A null token is passed on as is.
            await UnlockAsync(new LockUriTokenPair[] { new LockUriTokenPair(Href, lockToken) }, headers, cancellationToken);
        }

        #endregion UnlockAsync(string)


        #region UnlockAsync(LockUriTokenPair[])

        /// <summary>
        /// Removes locks with specified tokens.
        /// <param name="lockTokens">Lock tokens. Only tokens pgenerated by this item Href are supported. Use null to remove for locks target URIs.</param>
        /// <param name="headers">Custom headers. When multiple headers with the same name are passed, only one of them is saved. Null to ignore.</param>
        /// <param name="cancellationToken">Cancellation token allows cancelling HTTP traffic, callbacks and events.If cancel is called, subsequent callbacks and events will no longer fire, however operations in progress on the server will not be canceled or rolled back.</param>
        /// </summary>
        /// <exception cref="ItemNotFoundException">Item was not found on the server.</exception>
        /// <exception cref="UnauthorizedException">Client is not authorized to access server.</exception>
        /// <exception cref="ForbiddenException">Client has no access rights to this content.</exception>
        /// <exception cref="ConflictException">Operation could not be done due to a conflict.</exception>
        /// <exception cref="LockedException">A lock operation failed, usually this means that the resource was alreadylocked.</exception>
        /// <exception cref="WebDavHttpException">WebDAV server returned an unrecognized status.</exception>
        /// <exception cref="ServerException">Failed to get server response due to connection error.</exception>
        /// <exception cref="Win32Exception">Error handling request. See nested exceptions for error details.</exception>
        /// <exception cref="WebDavException">Invalid WebDAV server response. Possibly response has been modified by anti-virus, firewall or encoding error</exception>
        /// <exception cref="WebDavHttpException">Server error (HTTP status 500 Internal Server Error). Use Exception.InnerException to get details.</exception>
        /// <exception cref="SerializationException">Failed to de-serialize server response. This happens if server response does not contain a valid WebDAV XML response</exception>
        public async Task UnlockAsync(LockUriTokenPair[] lockTokens, IDictionary<string, string> headers = null, CancellationToken cancellationToken = default(CancellationToken))
        {

            App.WebDav.UnlockResult response = await App.WebDav.UnlockResult.UnlockAsync(Session, Href, lockTokens, headers, cancellationToken);
            // The outcome depends only on the single response status, judged by IsOkOrNoContent.
            // The cached LockInfos is left unchanged after an unlock.
            if (!response.Response.Status.IsOkOrNoContent())
            {
                throw new WebDavHttpException(
                        String.Format(LocalizedStrings.LocalizedText59(), DavNames.UnlockMethod(), response.Response.Status.Code, response.Response.Status.Description),
                        Href, null, response.Response.Status, DavNames.UnlockMethod(), null);
            }
        }

        #endregion UnlockAsync(LockUriTokenPair[])


        #region SupportedFeaturesAsync()

        /// <summary>
        /// Gets a list of features supported by this Web DAV server.
        /// </summary>
        /// <exception cref="ItemNotFoundException">Item was not found on the server.</exception>
        /// <exception cref="UnauthorizedException">Client is not authorized to access server.</exception>
        /// <exception cref="ForbiddenException">Client has no access rights to this content.</exception>
        /// <exception cref="ConflictException">Operation could not be done due to a conflict.</exception>
        /// <exception cref="LockedException">A lock operation failed, usually this means that the resource was alreadylocked.</exception>
        /// <exception cref="WebDavHttpException">WebDAV server returned an unrecognized status.</exception>
        /// <exception cref="ServerException">Failed to get server response due to connection error.</exception>
        /// <exception cref="Win32Exception">Error handling request. See nested exceptions for error details.</exception>
        /// <exception cref="WebDavException">Invalid WebDAV server response. Possibly response has been modified by anti-virus, firewall or encoding error</exception>
        /// <exception cref="WebDavHttpException">Server error (HTTP status 500 Internal Server Error). Use Exception.InnerException to get details.</exception>
        /// <exception cref="SerializationException">Failed to de-serialize server response. This happens if server response does not contain a valid WebDAV XML response</exception>
        public async Task<OptionsInfo> SupportedFeaturesAsync()
        {
            OptionsResult response = await OptionsResult.GetOptionsAsync(Session, Href, CancellationToken.None);
            return response.Options;
        }

        #endregion SupportedFeaturesAsync()


        #region GetCommentAsync()

        /// <summary>
        /// Gets file or folder comment.
        /// </summary>
        /// <exception cref="ItemNotFoundException">Item was not found on the server.</exception>
        /// <exception cref="UnauthorizedException">Client is not authorized to access server.</exception>
        /// <exception cref="ForbiddenException">Client has no access rights to this content.</exception>
        /// <exception cref="ConflictException">Operation could not be done due to a conflict.</exception>
        /// <exception cref="LockedException">A lock operation failed, usually this means that the resource was alreadylocked.</exception>
        /// <exception cref="WebDavHttpException">WebDAV server returned an unrecognized status.</exception>
        /// <exception cref="ServerException">Failed to get server response due to connection error.</exception>
        /// <exception cref="Win32Exception">Error handling request. See nested exceptions for error details.</exception>
        /// <exception cref="WebDavException">Invalid WebDAV server response. Possibly response has been modified by anti-virus, firewall or encoding error</exception>
        /// <exception cref="WebDavHttpException">Server error (HTTP status 500 Internal Server Error). Use Exception.InnerException to get details.</exception>
        /// <exception cref="SerializationException">Failed to de-serialize server response. This happens if server response does not contain a valid WebDAV XML response</exception>
        public async Task<string> GetCommentAsync()
        {
            Property commentProperty = await GetPropertyAsync(WebDavPropertyNames.StandardProperty05, Session, Href);
            // A property that exists but has no text value becomes an empty string. A missing
            // property throws in GetPropertyAsync instead.
            return commentProperty.StringValue ?? string.Empty;
        }

        #endregion GetCommentAsync()


        #region GetCreatorDisplayNameAsync()

        /// <summary>
        /// Gets the author of the last modification.
        /// </summary>
        /// <exception cref="ItemNotFoundException">Item was not found on the server.</exception>
        /// <exception cref="UnauthorizedException">Client is not authorized to access server.</exception>
        /// <exception cref="ForbiddenException">Client has no access rights to this content.</exception>
        /// <exception cref="ConflictException">Operation could not be done due to a conflict.</exception>
        /// <exception cref="LockedException">A lock operation failed, usually this means that the resource was alreadylocked.</exception>
        /// <exception cref="WebDavHttpException">WebDAV server returned an unrecognized status.</exception>
        /// <exception cref="ServerException">Failed to get server response due to connection error.</exception>
        /// <exception cref="Win32Exception">Error handling request. See nested exceptions for error details.</exception>
        /// <exception cref="WebDavException">Invalid WebDAV server response. Possibly response has been modified by anti-virus, firewall or encoding error</exception>
        /// <exception cref="WebDavHttpException">Server error (HTTP status 500 Internal Server Error). Use Exception.InnerException to get details.</exception>
        /// <exception cref="SerializationException">Failed to de-serialize server response. This happens if server response does not contain a valid WebDAV XML response</exception>
        public async Task<string> GetCreatorDisplayNameAsync()
        {
            Property creatorDisplayName = await GetPropertyAsync(WebDavPropertyNames.StandardProperty07, Session, Href);
            return creatorDisplayName.StringValue ?? string.Empty;
        }

        #endregion GetCreatorDisplayNameAsync()


        #region SetCommentAndAuthorAsync()

        /// <summary>
        /// Sets permanent comment and author.
        /// </summary>
        /// <param name="comment">File or folder comment.</param>
        /// <param name="author">The name of the author or the address of the author that displayed and dialog boxes.</param>
        /// <exception cref="ItemNotFoundException">Item was not found on the server.</exception>
        /// <exception cref="UnauthorizedException">Client is not authorized to access server.</exception>
        /// <exception cref="ForbiddenException">Client has no access rights to this content.</exception>
        /// <exception cref="ConflictException">Operation could not be done due to a conflict.</exception>
        /// <exception cref="LockedException">A lock operation failed, usually this means that the resource was alreadylocked.</exception>
        /// <exception cref="WebDavHttpException">WebDAV server returned an unrecognized status.</exception>
        /// <exception cref="ServerException">Failed to get server response due to connection error.</exception>
        /// <exception cref="Win32Exception">Error handling request. See nested exceptions for error details.</exception>
        /// <exception cref="WebDavException">Invalid WebDAV server response. Possibly response has been modified by anti-virus, firewall or encoding error</exception>
        /// <exception cref="WebDavHttpException">Server error (HTTP status 500 Internal Server Error). Use Exception.InnerException to get details.</exception>
        /// <exception cref="SerializationException">Failed to de-serialize server response. This happens if server response does not contain a valid WebDAV XML response</exception>
        public async Task SetCommentAndAuthorAsync(string comment, string author)
        {
            await SetCommentAndAuthorAsync(comment, author, null);
        }

        /// <summary>
        /// Sets permanent comment and author.
        /// </summary>
        /// <param name="comment">File or folder comment.</param>
        /// <param name="author">The name of the author or the address of the author that displayed and dialog boxes.</param>
        /// <param name="lockToken">Lock token in form opaquelocktoken:f81d4fae-7dec-11d0-a765-00a0c91e6bf6, or in form of a lock store URL, or an empty string. Lock token is required if the item is locked. Use null to ignore lock token. You may use etag values instead of lock token.</param>
        /// <exception cref="ItemNotFoundException">Item was not found on the server.</exception>
        /// <exception cref="UnauthorizedException">Client is not authorized to access server.</exception>
        /// <exception cref="ForbiddenException">Client has no access rights to this content.</exception>
        /// <exception cref="ConflictException">Operation could not be done due to a conflict.</exception>
        /// <exception cref="LockedException">A lock operation failed, usually this means that the resource was alreadylocked.</exception>
        /// <exception cref="WebDavHttpException">WebDAV server returned an unrecognized status.</exception>
        /// <exception cref="ServerException">Failed to get server response due to connection error.</exception>
        /// <exception cref="Win32Exception">Error handling request. See nested exceptions for error details.</exception>
        /// <exception cref="WebDavException">Invalid WebDAV server response. Possibly response has been modified by anti-virus, firewall or encoding error</exception>
        /// <exception cref="WebDavHttpException">Server error (HTTP status 500 Internal Server Error). Use Exception.InnerException to get details.</exception>
        /// <exception cref="SerializationException">Failed to de-serialize server response. This happens if server response does not contain a valid WebDAV XML response</exception>
        public async Task SetCommentAndAuthorAsync(string comment, string author, string lockToken)
        {

            Property[] newProperties = new Property[] {
                new Property(WebDavPropertyNames.StandardProperty05, comment),
                new Property(WebDavPropertyNames.StandardProperty07, author)};

            // Both properties are sent in one PROPPATCH. The DAV: filter in UpdatePropertiesAsync
            // is bypassed.
            App.WebDav.PropPatchResult proppatchResponse = await App.WebDav.PropPatchResult.UpdatePropertiesAsync(Session, Href, newProperties, null, lockToken, default(CancellationToken));
            ThrowOnPropertyFailure(proppatchResponse, Href);
        }

        #endregion SetCommentAndAuthorAsync()


        // Public class methods -----------------------

        #region Properties

        /// <summary>
        /// Gets data stored in the properties array instance. If instance was not refreshed, properties may be outdated.
        /// </summary>
        public Property[] Properties
        {
            get
            {
                // This may be null until property values were fetched or set.
                return PropertyValues;
            }
        }

        /// <summary>
        /// Type of change.
        /// </summary>
        public Change ChangeType
        {
            get
            {
                return _changeType;
            }
            set
            {
                _changeType = value;
            }
        }

        #endregion Properties


        // Private and utility static methods --------------------------------------

        #region ResolveItemType

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal static ItemType ResolveItemType(DavResponse response)
        {
            // A response with no successful PROPSTAT resolves to File, because this default is
            // never overwritten in that case.
            ItemType itemType = ItemType.File;

            // The item type is taken from the last successful PROPSTAT.
            foreach (PropStat propStat in response.PropStats)
            {
                if (propStat.Status.IsOk())
                {
                    // Every successful PROPSTAT overwrites the previous value, so when several
                    // succeed the last one wins.
                    itemType = propStat.ItemType;
                }
            }

            return itemType;
        }

        #endregion ResolveItemType

        protected static Uri CombineUri(Uri folderUri, string name)
        {
            // The folder URI always gets exactly one trailing separator before the name is
            // appended. The name is appended as given and is not encoded here.
            return new Uri(GetFolderUriString(folderUri) + name);
        }

        protected static string GetFolderUriString(Uri _href)
        {
            string FolderHref = _href.AbsoluteUri;
            // The separator is appended only when it is missing, so an href that already ends in
            // one is not doubled.
            if (!FolderHref.EndsWith(DavNames.PathSeparator()))
            {
                FolderHref += DavNames.PathSeparator();
            }
            return FolderHref;
        }

        protected static string GetItemPath(Uri WebDavUrl)
        {
            // The fragment is decoded and appended to the local path, so an unsafe character that
            // split the href into a fragment is kept as part of the path. A trailing '/' is
            // trimmed so that folder hrefs with and without the slash compare equal.
            return (WebDavUrl.LocalPath + DecodeHref(WebDavUrl.Fragment)).TrimEnd(new char[] { '/' });
        }

        protected static string DecodeHref(string UrlPath)
        {
            // The unsafe character is percent-encoded before UrlDecode runs, so that after
            // decoding it comes back as itself and is not treated as an escape or a separator.
            return WebUtility.UrlDecode(UrlPath.Replace(DavNames.UnsafeUrlChar(), WebUtility.UrlEncode(DavNames.UnsafeUrlChar())));
        }

        #region GetParentPath

        /// <summary>
        /// Returns parent folder name.
        /// </summary>
        protected static Uri GetParentUri(Uri UrlPath)
        {
            // The server root has no parent; its own URI is returned.
            if (UrlPath.AbsolutePath == "/")
                return UrlPath;
            // The href is given a trailing separator first, so a file and a folder path follow the
            // same steps from here.
            string Href = GetFolderUriString(UrlPath);
            // The trailing separator is dropped, so that LastIndexOf finds the separator before
            // the last path segment.
            string HrefNoTrailingSlash = Href.Remove(Href.Length - 1, 1);
            return new Uri(StringHelpers.Truncate(HrefNoTrailingSlash, HrefNoTrailingSlash.LastIndexOf('/') + 1));
        }

        #endregion GetParentPath

        #region GetActiveLocksAsync

        private static async Task<LockInfo[]> ParseActiveLocksAsync(PropStat propStat, Uri href, MultistatusResponse multistatus)
        {
            // If the PROPSTAT has no lockdiscovery property, the result is an empty array rather
            // than null.
            if (propStat.propertyMap.ContainsKey(WebDavPropertyNames.StandardProperty13))
            {
                Property lockDiscoveryProperty = propStat.propertyMap[WebDavPropertyNames.StandardProperty13];
                try
                {
                    LockInfo[] ActiveLocks = await LockInfo.ParseLocksAsync(lockDiscoveryProperty, href);
                    return ActiveLocks;
                }
                catch (Exception ex)
                {
                    // Any parse failure is wrapped so that callers see it as a property error tied
                    // to this href and the multistatus document.
                    throw new PropertyException(LocalizedStrings.LocalizedText35(), href, lockDiscoveryProperty.Name,
                        multistatus == null ? null : new App.WebDav.PropertyMultistatusDocument(multistatus), HttpStatus.MultiStatus, ex);
                }
            }
            return new LockInfo[0];
        }

        /// <summary>
        /// Parses the supportedlock property of the PROPSTAT. The PROPSTAT status is not
        /// verified here.
        /// </summary>
        protected static async Task<LockScope[]> GetLockScopesAsync(PropStat propStat, Uri href, MultistatusResponse multistatus)
        {
            // The PROPSTAT status is not checked here. Callers must filter out PROPSTATs that
            // failed before calling.
            if (propStat.propertyMap.ContainsKey(WebDavPropertyNames.StandardProperty18))
            {
                try
                {
                    LockScope[] supportedLock = await ParseSupportedLockAsync(propStat.propertyMap[WebDavPropertyNames.StandardProperty18]);

                    return supportedLock;
                }
                // May be parsing error of the property value
                catch (Exception ex)
                {

                    throw new PropertyException(LocalizedStrings.LocalizedText35(), href, propStat.propertyMap[WebDavPropertyNames.StandardProperty18].Name,
                        multistatus == null ? null : new App.WebDav.PropertyMultistatusDocument(multistatus), HttpStatus.MultiStatus, ex);
                }
            }
            return new LockScope[0];
        }

        /// <summary>
        /// Parses active locks from the PROPSTAT and keeps the lock token known to this instance.
        /// </summary>
        protected static async Task<LockInfo[]> RestoreLockTokenAsync(LockInfo[] activeLocks, PropStat propStat, Uri href, MultistatusResponse multistatus)
        {
            LockInfo[] locks = await ParseActiveLocksAsync(propStat, href, multistatus);

            // Only the single-lock case is merged: when the server reports exactly one lock
            // without a token and this instance holds exactly one lock with a token, the fresh
            // scope, depth, owner and timeout are combined with the token already known here. With
            // several locks on either side, the parsed list replaces the cached one unchanged.
            if (locks != null && locks.Length == 1 && locks[0].LockToken == null
                && activeLocks != null && activeLocks.Length == 1 && activeLocks[0].LockToken != null)
            {
                // Some servers do not return the lock token in lockdiscovery,
                // keep the token of the lock held by this instance.
                activeLocks[0] = new LockInfo(locks[0].LockScope, locks[0].Deep, locks[0].Owner, locks[0].TimeOut, activeLocks[0].LockToken);
                // The cached array is updated in place and returned, so its slot is overwritten
                // and any other holder of the same array sees the new entry.
                return activeLocks;
            }
            else
            {
                return locks;
            }
        }

        /// <summary>
        /// Compares two Uri and returns true if they are equal. Paths may be in
        /// different formats and still be equal.
        /// </summary>
        internal static bool IsSameItemUri(Uri hostUrl, Uri path)
        {
            string hostFilePath = GetItemPath(hostUrl);
            string FileHref = GetItemPath(path);
            // The comparison ignores case and works on decoded paths without the trailing slash.
            // Host, scheme and port are not compared, because only LocalPath and Fragment take
            // part.
            return String.Compare(hostFilePath, FileHref, StringComparison.OrdinalIgnoreCase) == 0;
        }

        #endregion GetActiveLocksAsync

        internal static void ThrowOnPropertyFailure(App.WebDav.PropPatchResult response, Uri href)
        {
            // Some servers return no response body for PROPPATCH request.
            if (response.Document != null)
            {
                IMultistatus Multistatus = new App.WebDav.PropertyMultistatusDocument(response.Document);
                foreach (IPropertyMultistatusResponse Response in Multistatus.Responses)
                {
                    if (!Response.Status.IsSuccessful())
                    {
                        throw new PropertyException(LocalizedStrings.LocalizedText43(), href, Response.PropertyName, Multistatus, HttpStatus.MultiStatus, null);
                    }
                }
            }
        }

        #region Property helpers

        /// <summary>
        /// Gets a list of property names supported by WebDAV server.
        /// </summary>
        /// <param name="multistatus">WebDAV server multistatus response.</param>
        /// <param name="href">Requested file or folder absolute url-decoded path.</param>
        internal static PropertyName[] GetPropertyNames(MultistatusResponse multistatus, Uri href)
        {
            foreach (DavResponse Response in multistatus.Responses)
            {
                if (IsSameItemUri(Response.GetLocation(), href))
                {
                    List<PropertyName> Properties = new List<PropertyName>();
                    foreach (PropStat PropStat in Response.PropStats)
                    {
                        // PROPSTATs with no properties are skipped, even when their status is a
                        // failure.
                        if (PropStat.Properties.Length > 0)
                        {
                            if (PropStat.Status.IsSuccessful())
                            {
                                // Add list of properties with read-only access.
                                foreach (Property Property in PropStat.Properties)
                                {
                                    Properties.Add(Property.Name);
                                }
                            }
                            else
                            {
                                ThrowPropertyError(href, PropStat, multistatus);
                            }
                        }
                    }

                    return Properties.ToArray();
                }
            }

            // There was no XML response body to parse.
            string ErrorMessage = LocalizedStrings.LocalizedText80();

            throw new WebDavException(ErrorMessage + StringUtil.MessageSeparator() + href?.ToString());
        }

        /// <summary>
        /// Gets a list property values.
        /// </summary>
        /// <param name="multistatus">WebDAV server multistatus response.</param>
        /// <param name="href">Requested file or folder href. May be relative.</param>
        /// <param name="ignoreErrors">True to skip PROPSTATs with a failure status.</param>
        internal static Property[] GetPropertyValues(MultistatusResponse multistatus, Uri href, bool ignoreErrors)
        {
            foreach (DavResponse Response in multistatus.Responses)
            {
                if (IsSameItemUri(Response.GetLocation(), href))
                {
                    // Only the first response whose location matches is used. Any others are
                    // ignored.
                    return GetPropertyValues(Response, multistatus, ignoreErrors);
                }
            }

            // There was no XML response body to parse.
            string ErrorMessage = LocalizedStrings.LocalizedText80();

            throw new WebDavException(ErrorMessage + StringUtil.MessageSeparator() + href?.ToString());
        }

        internal static Property[] GetPropertyValues(DavResponse response, MultistatusResponse multistatus, bool ignoreErrors)
        {
            List<Property> Properties = new List<Property>();
            foreach (PropStat Propstat in response.PropStats)
            {
                // Empty PROPSTATs are skipped whatever their status. With ignoreErrors set, failed
                // PROPSTATs are also skipped.
                if (Propstat.Properties.Length != 0)
                {
                    if (Propstat.Status.IsSuccessful())
                    {

                        // Add properties with read-only access.
                        foreach (Property Property in Propstat.Properties)
                        {
                            // Standard DAV property names are left out of the returned values even
                            // when the server sent them.
                            if (!Property.Name.IsDavProperty)
                            {
                                Properties.Add(Property);
                            }
                        }
                    }
                    else if (!ignoreErrors)
                    {
                        // Ignore additional PROPSTAT tags requested from webDav with a list of particular property names.
                        ThrowPropertyError(response.GetLocation(), Propstat, multistatus);
                    }
                }
            }

            return Properties.ToArray();
        }

        /// <summary>
        /// Returns a single property with specified name.
        /// <param name="names">A PropertyName object that specifies the attribute to return.</param>
        /// <param name="itemUrl">Item url. May be relative.</param>
        /// <param name="webSession">WebDAV object that maintains state between calls to the WebDAV server.</param>
        /// <param name="headers">Custom headers. When multiple headers with the same name are passed, only one of them is saved. Null to ignore.</param>
        /// <param name="cancellationToken">Cancellation token allows cancelling HTTP traffic, callbacks and events.If cancel is called, subsequent callbacks and events will no longer fire, however operations in progress on the server will not be canceled or rolled back.</param>
        /// </summary>
        /// <exception cref="ItemNotFoundException">Item was not found on the server.</exception>
        /// <exception cref="UnauthorizedException">Client is not authorized to access server.</exception>
        /// <exception cref="ForbiddenException">Client has no access rights to this content.</exception>
        /// <exception cref="ConflictException">Operation could not be done due to a conflict.</exception>
        /// <exception cref="LockedException">A lock operation failed, usually this means that the resource was alreadylocked.</exception>
        /// <exception cref="WebDavHttpException">WebDAV server returned an unrecognized status.</exception>
        /// <exception cref="ServerException">Failed to get server response due to connection error.</exception>
        /// <exception cref="Win32Exception">Error handling request. See nested exceptions for error details.</exception>
        /// <exception cref="WebDavException">Invalid WebDAV server response. Possibly response has been modified by anti-virus, firewall or encoding error</exception>
        /// <exception cref="WebDavHttpException">Server error (HTTP status 500 Internal Server Error). Use Exception.InnerException to get details.</exception>
        /// <exception cref="SerializationException">Failed to de-serialize server response. This happens if server response does not contain a valid WebDAV XML response</exception>
        internal static async Task<Property> GetPropertyAsync(PropertyName names, WebDavSession webSession, Uri itemUrl, IDictionary<string, string> headers = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            PropertyName[] PropertyNames = new PropertyName[] { names };
            App.WebDav.PropFindResult PropFindResponse = await App.WebDav.PropFindResult.FetchPropertiesAsync(webSession, itemUrl, App.WebDav.PropFindResult.PropFindMode.Named, PropertyNames, Depth.DefaultDepth, true, headers, cancellationToken);
            
            MultistatusResponse Multistatus = PropFindResponse.Result;

            Property Property = null;
            // Unlike the other lookups, this one does not check that the response location matches
            // the item. The first successful PROPSTAT containing the name is used, and the break
            // leaves only the inner loop, so a later response may replace the result.
            foreach (DavResponse Response in Multistatus.Responses)
            {
                foreach (PropStat PropStat in Response.PropStats)
                {
                    if (PropStat.Status.IsOk())
                    {
                        if (PropStat.propertyMap.ContainsKey(names))
                        {
                            Property = PropStat.propertyMap[names];
                            break;
                        }
                    }
                }
            }

            if (Property is null)
            {
                // No property for this file exists.
                // May be 404 status for missing properties may only be supported.
                throw new PropertyNotFoundException(LocalizedStrings.LocalizedText74(), itemUrl, names, null, null);
            }
            return Property;
        }

        /// <summary>
        /// Parses lock scopes listed in the supportedlock property value.
        /// </summary>
        private static async Task<LockScope[]> ParseSupportedLockAsync(Property property)
        {
            List<LockScope> supportedLocks = new List<LockScope>();
            string xml = await property.SerializeAsync();
            using (StringReader stringReader = new StringReader(xml))
            {
                using (XmlReader reader = XmlReader.Create(stringReader, Constants.XmlReaderSettings))
                {
                    while (reader.ReadToFollowing(DavNames.LockEntryElement(), DavNames.DavNamespace()))
                    {
                        // Once inside a lockentry, this inner loop reads to the end of the
                        // document. It collects every shared or exclusive element that follows,
                        // which may include duplicates, and the outer ReadToFollowing then ends.
                        while (await reader.ReadAsync())
                        {
                            if (reader.NodeType == XmlNodeType.Element && string.Compare(reader.NamespaceURI, DavNames.DavNamespace(), StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                // Only the local name is lowercased, so element names that differ
                                // only in case are matched.
                                string localName = reader.LocalName.ToLower();
                                if (localName == DavNames.SharedElement())
                                {
                                    supportedLocks.Add(LockScope.Shared);
                                }
                                else if (localName == DavNames.ExclusiveElement())
                                {
                                    supportedLocks.Add(LockScope.Exclusive);
                                }
                            }
                        }
                    }
                }
            }

            GC.Collect();
            return supportedLocks.ToArray();
        }

        private static void ThrowPropertyError(Uri uri, PropStat propStat, MultistatusResponse multistatus)
        {
            // Each exception names only the first property of the PROPSTAT. A PROPSTAT with no
            // properties would throw an index error instead.
            if (propStat.Status == HttpStatus.NotFound)
            {
                throw new PropertyNotFoundException(LocalizedStrings.LocalizedText32(), uri, propStat.Properties[0].Name, new App.WebDav.PropertyMultistatusDocument(multistatus), null);
            }
            if (propStat.Status == HttpStatus.Forbidden)
            {
                throw new PropertyForbiddenException(LocalizedStrings.LocalizedText31(), uri, propStat.Properties[0].Name, new App.WebDav.PropertyMultistatusDocument(multistatus), null);

            }
            // Anything other than NotFound, Forbidden or Conflict becomes a generic
            // PropertyException that carries the actual status.
            if (propStat.Status == HttpStatus.Conflict)
            {
                throw new PropertyConflictException(LocalizedStrings.LocalizedText29(), uri, propStat.Properties[0].Name, new App.WebDav.PropertyMultistatusDocument(multistatus), null);
            }
            else
            {
                throw new PropertyException(LocalizedStrings.LocalizedText30(),
                    uri, propStat.Properties[0].Name, new App.WebDav.PropertyMultistatusDocument(multistatus), propStat.Status, null);
            }
        }

        #endregion Property helpers

        internal void SetPropertyValues(Property[] properties)
        {
            PropertyValues = properties;
        }
    }
}
