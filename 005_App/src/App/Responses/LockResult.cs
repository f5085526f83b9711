/*
 * Sends a lock request over a WebDavSession and wraps the parsed LockResponse in a LockResult.
 * LockAsync and RefreshLockAsync differ only in what they hand to SendLockRequestAsync. LockAsync
 * passes a writer for an XML body built from scope and owner. RefreshLockAsync passes an empty
 * write plus a lock token. SendLockRequestAsync builds the request, registers the body callback,
 * sets method, timeout, depth and content type, and parses the reply before disposing response and
 * request.
 */
using Dav;
using GalsaZa.WebDAV.Client;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;

namespace App.Responses
{
    /// <summary>
    /// Represents a lock.
    /// </summary>
    internal class LockResult : IDavResult
    {
        /// <summary>
        /// Parsed reply of the server, set once by the private constructor, so a LockResult can
        /// only come from LockAsync or RefreshLockAsync.
        /// </summary>
        public readonly LockResponse Response;
        
        private LockResult(LockResponse response)
        {
            Response = response;
        }
 
        /// <summary>
        /// Takes a new lock with the given scope and owner, then turns the reply into a
        /// LockResponse.
        /// </summary>
        public static async Task<LockResult> LockAsync(WebDavSession session, Uri uri, TimeSpan? timeout, LockScope scope, bool deep, string owner, IDictionary<string, string> headers = null, CancellationToken cancelToken = new CancellationToken())
        {            
            // Local function used as the push callback; it captures session, scope and owner and
            // writes the whole XML body in the session's content encoding, matching the charset
            // later appended to the content type.
            async Task WriteLockBodyAsync(Stream stream)
            {
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Encoding = session.ContentEncoding;
                settings.Async = true;

                using (XmlWriter writer = XmlWriter.Create(stream, settings))
                {
                    await writer.WriteStartDocumentAsync();

                    await writer.WriteStartElementAsync(DavNames.cC(), DavNames.cs(), DavNames.ab());
                    await writer.WriteStartElementAsync(string.Empty, DavNames.bt(), DavNames.ab());
                    // The scope value becomes a lowercase element name nested two levels deep, so
                    // the enum member's name decides the XML element name.
                    await writer.WriteStartElementAsync(string.Empty, scope.ToString().ToLower(), DavNames.ab());
                    await writer.WriteEndElementAsync();
                    await writer.WriteEndElementAsync();

                    await writer.WriteStartElementAsync(string.Empty, DavNames.bW(), DavNames.ab());
                    await writer.WriteStartElementAsync(string.Empty, DavNames.cT(), DavNames.ab());
                    await writer.WriteEndElementAsync();
                    await writer.WriteEndElementAsync();

                    await writer.WriteElementStringAsync(string.Empty, DavNames.bu(), DavNames.ab(), owner);

                    // Closes the root element opened first; each nested start above is already
                    // matched by its own end.
                    await writer.WriteEndElementAsync();

                    await writer.WriteEndDocumentAsync();
                }
            }

            return await SendLockRequestAsync(session, uri, WriteLockBodyAsync, timeout, scope, null, deep, owner, headers, cancelToken);
        }

        public static Task<LockResult> RefreshLockAsync(WebDavSession session, Uri uri, TimeSpan? timeout, string lockToken, bool deep, IDictionary<string, string> headers = null, CancellationToken cancelToken = new CancellationToken())
        {
            return SendLockRequestAsync(session, uri, async delegate(Stream stream)
            {
                // A refresh carries no body: writing zero bytes keeps the callback non-null while
                // the lock token passed below identifies the lock.
                await stream.WriteAsync(new byte[0], 0, 0);
            }, timeout, null, lockToken, deep, null, headers, cancelToken);
        }

        private static async Task<LockResult> SendLockRequestAsync(WebDavSession session, Uri uri, Func<Stream, Task> pushStream, TimeSpan? timeout, LockScope? scope = null, string lockToken = null, bool deep = false, string owner = null, IDictionary<string, string> headers = null, CancellationToken cancelToken = default(CancellationToken))
        {
            async Task PushContentAsync(Stream stream, HttpContent content, TransportContext context)
            {
                await pushStream(stream);
            }

            IWebRequest request;
            // A null or empty token gives a request with no token pairs; otherwise the token is
            // paired with the same uri being locked.
            if (String.IsNullOrEmpty(lockToken))
            {
                request = session.CreateRequest(uri);
            }
            else
            {
                request = session.CreateRequest(uri, new[] { new LockUriTokenPair(uri, lockToken) });
            }
            
            using (request)
            {
                request.SetPushStreamFunc(PushContentAsync);

                request.AddHeaders(headers);

                request.Method = DavNames.Cy();

                if (timeout.HasValue)
                {
                    // A timeout equal to TimeSpan.MaxValue sends the fixed DavNames.cA() value
                    // instead of a number; otherwise seconds are rounded, so 90.6 seconds is
                    // formatted as 91. A null timeout adds no header.
                    request.Headers.Add(DavNames.CZ(), timeout == TimeSpan.MaxValue ? DavNames.cA() : string.Format(DavNames.Cz(), (long)Math.Round(timeout.Value.TotalSeconds)));
                }
                
                // deep selects infinite depth; false selects zero depth, covering only the
                // resource itself.
                request.Headers.Add(DavNames.CW(), deep ? Depth.InfiniteDepth.ToHeaderValue() : Depth.ZeroDepth.ToHeaderValue());

                // The encoding's WebName is appended to DavNames.Ct(), so the declared charset
                // equals the one the XML writer uses.
                request.ContentType = DavNames.Ct() + session.ContentEncoding.WebName;
                
                using (IWebResponse response = await request.GetResponseAsync(cancelToken))
                {
                    // Parsing happens inside both using blocks because the response and request
                    // are disposed as soon as this returns.
                    return new LockResult(await LockResponse.FromResponseAsync(response, uri));
                }
            }
        }
    }
}
