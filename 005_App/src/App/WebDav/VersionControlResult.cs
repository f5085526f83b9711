/*
 * Sends a request with the method named by DavNames.cO() to one URI and wraps the reply in an
 * ErrorResponse. VersionControlAsync is the only way to get an instance, because the constructor
 * is private.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using GalsaZa.WebDAV.Client.Exceptions;
using GalsaZa.WebDAV.Client;

namespace App.WebDav
{
    using Dav;
    using App.Responses;
    internal class VersionControlResult : global::App.Responses.IDavResult
    {
        public readonly ErrorResponse Response;
        private VersionControlResult(ErrorResponse response)
        {
            Response = response;
        }
        public static async Task<VersionControlResult> VersionControlAsync(WebDavSession session, Uri uri, string lockToken, IDictionary<string, string> headers = null, CancellationToken cancellationToken = default)
        {
            using IWebRequest request = session.CreateRequest(uri, string.IsNullOrEmpty(lockToken) ? null : new LockUriTokenPair[] { new LockUriTokenPair(uri, lockToken) }, null);
            // The push function writes zero bytes, so the request has an empty body; a non-empty
            // lock token is sent paired with the same URI.
            request.SetPushStreamFunc(async (stream, content, context) => { await stream.WriteAsync(new byte[0], 0, 0); });
            request.AddHeaders(headers);
            request.Method = DavNames.cO();
            try
            {
                using IWebResponse response = await request.GetResponseAsync(cancellationToken);
                // The response is disposed as the method returns, right after the ErrorResponse is
                // built from it.
                return new VersionControlResult(new ErrorResponse(response));
            }
            catch (WebDavHttpException ex)
            {
                // Only WebDavHttpException is translated, into NotVersionableException carrying
                // the URI and the original as the inner exception; other exception types pass
                // through unchanged.
                throw new NotVersionableException(LocalizedStrings.LocalizedText27(), uri, ex);
            }
        }
    }
}
