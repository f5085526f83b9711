using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using App.Responses;
using GalsaZa.WebDAV.Client;

namespace App.WebDav2
{
    /// <summary>
    /// Folder on a WebDAV server.
    /// </summary>
    [Serializable]
    internal class WebDavFolder : WebDavItem, IFolder
    {
        internal WebDavFolder(WebDavSession session, Uri href, DateTime lastModified, string displayName, DateTime creationDate, LockInfo[] activeLocks, LockScope[] supportedLocks)
            : base(session, href, lastModified, displayName, creationDate, activeLocks, supportedLocks)
        {
        }

        public override ItemType ItemType => ItemType.Folder;

        /// <summary>
        /// Builds the folder from one response of a PROPFIND reply; its successful propstat gives
        /// the properties.
        /// </summary>
        internal static async Task<IHierarchyItem> FromResponseAsync(WebDavSession session, DavResponse response)
        {
            Uri href = response.GetLocation();
            PropStat propStat = SuccessfulPropStat(response);
            return new WebDavFolder(session, href, propStat.LastModified, DisplayNameOf(propStat, href), propStat.CreationDate,
                await RestoreLockTokenAsync(null, propStat, href, null), await GetLockScopesAsync(propStat, href, null));
        }

        /// <summary>
        /// The last propstat with status 200, or an empty one when none succeeded.
        /// </summary>
        internal static PropStat SuccessfulPropStat(DavResponse response)
        {
            return response.PropStats.LastOrDefault(p => p.Status.IsOk()) ?? new PropStat();
        }

        /// <summary>
        /// The displayname property, or the decoded last segment of the href when the server sends none.
        /// </summary>
        internal static string DisplayNameOf(PropStat propStat, Uri href)
        {
            return string.IsNullOrEmpty(propStat.DisplayName) ? DecodeHref(href.Segments.Last().TrimEnd('/')) : propStat.DisplayName;
        }

        /// <summary>
        /// Returns the folder at the URL; throws when the item there is not a folder.
        /// </summary>
        internal static async Task<IFolder> GetFolderAsync(WebDavSession session, Uri href, PropertyName[] propertyNames, CancellationToken cancellationToken)
        {
            IHierarchyItem item = await GetItemAsync(session, href, propertyNames, null, cancellationToken);
            return item as IFolder ?? throw new GalsaZa.WebDAV.Client.Exceptions.WebDavException(LocalizedStrings.LocalizedText80() + StringUtil.MessageSeparator() + href);
        }

        public override async Task RefreshAsync()
        {
            WebDavItem item = (WebDavItem)await GetFolderAsync(Session, Href, null, default);
            ModifiedDate = item.LastModified;
            DisplayNameValue = item.DisplayName;
            CreatedDate = item.CreationDate;
            LockInfos = item.ActiveLocks;
            SupportedLockScopes = item.SupportedLock;
        }

        public Task<IHierarchyItem[]> GetChildrenAsync() => GetChildrenAsync(false);

        /// <summary>
        /// Lists the members (PROPFIND Depth 1, or infinity when deep), without the folder itself.
        /// </summary>
        public async Task<IHierarchyItem[]> GetChildrenAsync(bool deep)
        {
            MultistatusResponse multistatus = (await App.WebDav.PropFindResult.FetchPropertiesAsync(Session, Href, App.WebDav.PropFindResult.PropFindMode.Named,
                WebDavPropertyNames.AllProperties.ToArray(), deep ? Depth.InfiniteDepth : Depth.One)).Result;
            List<IHierarchyItem> children = new List<IHierarchyItem>();
            foreach (DavResponse response in multistatus.Responses)
            {
                if (IsSameItemUri(Href, response.GetLocation()))
                    continue;
                children.Add(ResolveItemType(response) == ItemType.Folder
                    ? await FromResponseAsync(Session, response)
                    : await WebDavFile.FromResponseAsync(Session, response));
            }
            return children.ToArray();
        }

        public async Task<IFile> GetFileAsync(string name) => await GetItemAsync(Session, CombineUri(Href, name)) as IFile;

        public Task<IFolder> GetFolderAsync(string name) => GetFolderAsync(Session, CombineUri(Href, name), null, default);

        /// <summary>
        /// Creates an empty file (PUT with no content) and returns it.
        /// </summary>
        public async Task<IFile> CreateFileAsync(string name)
        {
            await App.WebDav.RangeUploadResult.UploadRangeAsync(Session, CombineUri(Href, name), null, 0, 0, 0, null, stream => stream.WriteAsync(new byte[0], 0, 0));
            return await GetFileAsync(name);
        }

        /// <summary>
        /// Creates a folder (MKCOL) and returns it.
        /// </summary>
        public async Task<IFolder> CreateFolderAsync(string name)
        {
            await EmptyBodyRequest.SendAsync(Session, CombineUri(Href, name), HttpMethods.MkcolMethod, null, null, null, default);
            return await GetFolderAsync(name);
        }
    }
}
