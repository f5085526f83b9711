/*
 * Sends one request to the given uri with an empty body and the caller's headers, and wraps
 * whatever response comes back in an ErrorResponse without checking its status. The request method
 * comes from Dav.DavNames.cm(). A lock token, when given, is attached as a single pair bound to
 * that same uri. The empty-body delegate is built on first use and kept in a static field for
 * later calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using GalsaZa.WebDAV.Client;

namespace App.WebDav;

internal class SingleUnlockResult : App.Responses.IDavResult
{
    public readonly ErrorResponse Response;
    private SingleUnlockResult(ErrorResponse response) => this.Response = response;

    public static async Task<SingleUnlockResult> UnlockAsync(WebDavSession session, Uri uri, string lockToken, IDictionary<string, string> headers = null, CancellationToken cancellationToken = default(CancellationToken))
    {
        // A null or empty lockToken yields null, so the request carries no lock token at all.
        LockUriTokenPair[] lockTokens = string.IsNullOrEmpty(lockToken) ? null : new LockUriTokenPair[1]
        {
            new LockUriTokenPair(uri, lockToken)
        };
        using (IWebRequest request = session.CreateRequest(uri, lockTokens, null))
        {
            // The first call stores the delegate in the static field, and later calls reuse it
            // instead of building a new one.
            request.SetPushStreamFunc(EmptyBodyWriter.PushStreamFunc ?? (EmptyBodyWriter.PushStreamFunc = new Func<Stream, HttpContent, TransportContext, Task>(EmptyBodyWriter.Instance.WriteEmptyBody)));
            request.AddHeaders(headers);
            request.Method = Dav.DavNames.cm();
            // The response is disposed when this block ends, right after the ErrorResponse has
            // been built from it.
            using (IWebResponse response = await request.GetResponseAsync(cancellationToken))
            {
                return new SingleUnlockResult(new ErrorResponse(response));
            }
        }
    }

    [Serializable]
    private sealed class EmptyBodyWriter
    {
        public static readonly EmptyBodyWriter Instance = new EmptyBodyWriter();

        public static Func<Stream, HttpContent, TransportContext, Task> PushStreamFunc;

        internal async Task WriteEmptyBody(Stream output, HttpContent content, TransportContext context)
        {
            // Writing zero bytes leaves the request body empty while still going through the
            // push-stream path.
            await output.WriteAsync(new byte[0], 0, 0);
        }
    }
}
