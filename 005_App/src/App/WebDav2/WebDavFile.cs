using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using App.Responses;
using GalsaZa.WebDAV.Client;

namespace App.WebDav2
{
    /// <summary>
    /// File on a WebDAV server: its content is read with GET (ranges for resumed downloads) and
    /// written with PUT (Content-Range for resumed uploads).
    /// </summary>
    [Serializable]
    internal class WebDavFile : WebDavItem, IFile, IResumableUpload
    {
        protected long ContentLengthValue;
        protected string ContentTypeValue;
        protected bool VersionControlledValue;
        protected bool CheckedOutValue;

        internal WebDavFile(WebDavSession session, Uri href, DateTime lastModified, string displayName, DateTime creationDate, LockInfo[] activeLocks, LockScope[] supportedLocks)
            : base(session, href, lastModified, displayName, creationDate, activeLocks, supportedLocks)
        {
        }

        public override ItemType ItemType => ItemType.File;

        internal static async Task<IHierarchyItem> FromResponseAsync(WebDavSession session, DavResponse response)
        {
            WebDavFile file = new WebDavFile(session, response.GetLocation(), default, null, default, null, null);
            await file.SetFromResponseAsync(response);
            return file;
        }

        /// <summary>
        /// Takes the properties of the successful propstat. A file is under version control when
        /// the server reports its checked-in or checked-out property, checked out with the latter.
        /// </summary>
        protected async Task SetFromResponseAsync(DavResponse response)
        {
            PropStat propStat = WebDavFolder.SuccessfulPropStat(response);
            ModifiedDate = propStat.LastModified;
            DisplayNameValue = WebDavFolder.DisplayNameOf(propStat, Href);
            CreatedDate = propStat.CreationDate;
            LockInfos = await RestoreLockTokenAsync(LockInfos, propStat, Href, null);
            SupportedLockScopes = await GetLockScopesAsync(propStat, Href, null);
            ContentLengthValue = propStat.ContentLength;
            ContentTypeValue = propStat.ContentType;
            CheckedOutValue = propStat.propertyMap.Keys.Any(n => string.Equals(n.Name, DavElementNames.CheckedOut, StringComparison.OrdinalIgnoreCase));
            VersionControlledValue = CheckedOutValue || propStat.propertyMap.Keys.Any(n => string.Equals(n.Name, DavElementNames.CheckedIn, StringComparison.OrdinalIgnoreCase));
        }

        public override async Task RefreshAsync()
        {
            MultistatusResponse multistatus = (await App.WebDav.PropFindResult.FetchPropertiesAsync(Session, Href, App.WebDav.PropFindResult.PropFindMode.Named,
                WebDavPropertyNames.AllProperties.ToArray(), Depth.DefaultDepth)).Result;
            DavResponse response = multistatus.Responses.FirstOrDefault();
            if (response != null)
                await SetFromResponseAsync(response);
        }

        public long ContentLength => ContentLengthValue;

        public string ContentType => ContentTypeValue;

        public bool VersionControlled => VersionControlledValue;

        public bool CheckedOut => CheckedOutValue;

        public IResumableUpload ResumableUpload => this;

        /// <summary>
        /// GET of count bytes from startIndex; the whole file when the range covers it or count is 0.
        /// The caller disposes the stream.
        /// </summary>
        public async Task<Stream> GetReadStreamAsync(long startIndex, long count)
        {
            using (IWebRequest request = Session.CreateRequest(Href))
            {
                request.Method = HttpMethods.GetMethod;
                if (count > 0 && (startIndex > 0 || count < ContentLength))
                    request.AddRange(startIndex, count);
                IWebResponse response = await request.GetResponseAsync();
                return await response.GetResponseStreamAsync();
            }
        }

        /// <summary>
        /// Bytes of this file the server holds: its content length as the server reports it now.
        /// </summary>
        public async Task<long> GetBytesUploadedAsync()
        {
            await RefreshAsync();
            return ContentLength;
        }

        /// <summary>
        /// PUT of contentLength bytes from startIndex of a file of totalFileSize bytes.
        /// </summary>
        public async Task WriteStreamAsync(Func<Stream, Task> writer, long startIndex, long contentLength, long totalFileSize, string contentType, string lockToken)
        {
            LockUriTokenPair[] lockTokens = lockToken == null ? null : new[] { new LockUriTokenPair(Href, lockToken) };
            await App.WebDav.RangeUploadResult.UploadRangeAsync(Session, Href, contentType, startIndex, contentLength, totalFileSize, lockTokens, writer);
            ContentLengthValue = startIndex + contentLength;
        }

        /// <summary>
        /// CHECKIN; returns the new version named by the reply's Location header, or null without one.
        /// </summary>
        public async Task<IVersion> CheckInAsync(string lockToken)
        {
            LockUriTokenPair[] lockTokens = lockToken == null ? null : new[] { new LockUriTokenPair(Href, lockToken) };
            Uri location;
            using (IWebRequest request = Session.CreateRequest(Href, lockTokens))
            {
                request.SetPushStreamFunc(async (stream, content, context) => await stream.WriteAsync(new byte[0], 0, 0));
                request.Method = HttpMethods.CheckinMethod;
                using (IWebResponse response = await request.GetResponseAsync())
                {
                    location = response.Headers.Location;
                }
            }
            CheckedOutValue = false;
            return location == null ? null : await VersionItem.GetVersionAsync(Session, new Uri(Href, location));
        }
    }
}
