using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using App.Responses;
using App.WebDav;
using App.WebDav2;
using GalsaZa.WebDAV.Client.Exceptions;
using GalsaZa.WebDAV.Client.Logger;

namespace GalsaZa.WebDAV.Client
{
    /// <summary>
    /// Connection to a WebDAV server: holds the credentials, proxy and cookies, builds every request
    /// and raises the log events of the requests.
    /// </summary>
    public class WebDavSession : ISession
    {
        private readonly CredentialsProvider credentials = new CredentialsProvider();
        private readonly HttpClientHandler clientHandler;
        private readonly HttpClient httpClient;

        /// <summary>
        /// Raised for each log message of a request (start line, headers, bodies).
        /// </summary>
        public event WebDavMessageEventHandler WebDavMessage;

        /// <summary>
        /// Raised when a request fails.
        /// </summary>
        public event WebDavErrorEventHandler WebDavError;

        /// <summary>
        /// Creates a session. Redirects are not followed, so a 302 reaches the caller as
        /// <see cref="Redirect302Exception"/>; requests have no time limit, for long transfers.
        /// </summary>
        public WebDavSession()
        {
            clientHandler = new HttpClientHandler { Credentials = credentials, AllowAutoRedirect = false, PreAuthenticate = true };
            httpClient = new HttpClient(new LoggingHandler(this, new CookieHandler(clientHandler))) { Timeout = Timeout.InfiniteTimeSpan };
        }

        /// <summary>
        /// Credentials sent to the server; may be changed between requests.
        /// </summary>
        public ICredentials Credentials
        {
            get => credentials.Credentials;
            set => credentials.Credentials = value;
        }

        /// <summary>
        /// Proxy; set it before the first request. Null for a direct connection.
        /// </summary>
        public IWebProxy Proxy
        {
            get => clientHandler.Proxy;
            set
            {
                clientHandler.Proxy = value;
                clientHandler.UseProxy = value != null;
            }
        }

        /// <summary>
        /// Encoding of the XML request bodies.
        /// </summary>
        public Encoding ContentEncoding { get; set; } = new UTF8Encoding(false);

        /// <summary>
        /// Rewrites http hrefs of replies to https, for servers behind SSL that report plain URLs.
        /// </summary>
        public bool IIS6SSLSupport { get; set; }

        /// <summary>
        /// Returns the file or folder at the given URL.
        /// </summary>
        public Task<IHierarchyItem> GetItemAsync(Uri url) => WebDavItem.GetItemAsync(this, url);

        /// <summary>
        /// Returns the folder at the given URL.
        /// </summary>
        public Task<IFolder> GetFolderAsync(Uri url) => WebDavFolder.GetFolderAsync(this, url, null, default);

        /// <summary>
        /// Returns the file at the given URL.
        /// </summary>
        public async Task<IFile> GetFileAsync(Uri url) => await GetItemAsync(url) as IFile;

        internal IWebRequest CreateRequest(Uri uri, LockUriTokenPair[] lockTokens = null, string[] serverLockTokens = null)
        {
            return DavWebRequest.Create(httpClient, uri, this, lockTokens, serverLockTokens);
        }

        internal async Task DeleteAsync(Uri uri, LockUriTokenPair[] lockTokens, IDictionary<string, string> headers, CancellationToken cancellationToken)
        {
            DeleteResult result = await DeleteResult.ExecuteAsync(this, uri, lockTokens, headers, cancellationToken);
            ThrowOnMultistatusFailure(result.Response, uri, Dav.DavNames.DeleteOperation());
        }

        internal async Task MoveToAsync(Uri source, Uri destination, bool overwrite, LockUriTokenPair[] lockTokens, IDictionary<string, string> headers, CancellationToken cancellationToken)
        {
            // A folder always moves with its members (RFC 4918, 9.9.2), so no Depth header is sent.
            CopyMoveResult result = await CopyMoveResult.ExecuteAsync(this, CopyMoveResult.Operation.Move, source, destination, false, true, overwrite, lockTokens, headers, cancellationToken);
            ThrowOnMultistatusFailure(result.Body, source, HttpMethods.MoveMethod);
        }

        /// <summary>
        /// A 207 reply lists the members that failed; any failed member fails the operation.
        /// </summary>
        private static void ThrowOnMultistatusFailure(IResponse body, Uri uri, string method)
        {
            if (body is MultistatusResponse multistatus)
            {
                foreach (DavResponse response in multistatus.Responses)
                {
                    if (!response.Status.IsSuccessCode())
                        throw new WebDavHttpException(LocalizedStrings.LocalizedText37(), uri, new MultistatusDocument(multistatus), HttpStatus.MultiStatus, method, null);
                }
            }
        }

        public void LogWebDavMessage(string message, LogLevel logLevel)
        {
            WebDavMessage?.Invoke(this, new WebDavMessageEventArgs { Message = message, LogLevel = logLevel });
        }

        public void LogWebDavError(WebDavErrorEventArgs e)
        {
            WebDavError?.Invoke(this, e);
        }

        public void LogWebDavError(WebDavException e)
        {
            LogWebDavError(new WebDavErrorEventArgs { Exception = e });
        }
    }
}
