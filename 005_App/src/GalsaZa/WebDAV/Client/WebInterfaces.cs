/*
 * Internal contracts for one HTTP exchange with the server: WebDavSession.CreateRequest builds an
 * IWebRequest over the session's HttpClient, passing any lock tokens, and GetResponseAsync returns
 * the IWebResponse with its status, headers, encoding and body stream. Both are IDisposable.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace GalsaZa.WebDAV.Client
{
    /// <summary>
    /// One HTTP request to the WebDAV server.
    /// </summary>
    internal interface IWebRequest : IDisposable
    {
        string Method { get; set; }
        HttpRequestHeaders Headers { get; }
        string ContentType { set; }
        long ContentLength { set; }
        List<long> ContentRange { set; }
        /// <summary>
        /// The callback receives the stream to write the request body into, which lets a body be
        /// written while it is being sent.
        /// </summary>
        void SetPushStreamFunc(Func<Stream, HttpContent, TransportContext, Task> onStreamAvailable);
        void AddHeaders(IDictionary<string, string> headers);
        void AddRange(long startIndex, long count);
        void DisableChunkedEncoding();
        Task<IWebResponse> GetResponseAsync(CancellationToken cancellationToken = default);
    }

    /// <summary>
    /// Reply of the WebDAV server.
    /// </summary>
    internal interface IWebResponse : IDisposable
    {
        HttpStatus Status { get; }
        Encoding Encoding { get; }
        HttpResponseHeaders Headers { get; }
        string GetHeaderValue(string name);
        Task<Stream> GetResponseStreamAsync();
    }
}
