/*
 * Sends DELETE, COPY and MOVE through EmptyBodyRequest, which sends no request body and lets
 * ResponseBodyReader parse the reply into an IResponse that is kept on the result object. The
 * caller supplies lock tokens and extra headers. COPY and MOVE also add Destination and Overwrite
 * headers, plus Depth for folders.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using App.Responses;
using GalsaZa.WebDAV.Client;

namespace App.WebDav2
{
    /// <summary>
    /// Sends a request with an empty body and reads the reply as an <see cref="App.WebDav.ErrorResponse"/>
    /// or a multistatus.
    /// </summary>
    internal static class EmptyBodyRequest
    {
        internal static async Task<IResponse> SendAsync(WebDavSession session, Uri uri, string method, LockUriTokenPair[] lockTokens, IDictionary<string, string> headers, IDictionary<string, string> methodHeaders, CancellationToken cancellationToken)
        {
            using (IWebRequest request = session.CreateRequest(uri, lockTokens, null))
            {
                // The push function writes zero bytes, so the request goes out with an empty body.
                request.SetPushStreamFunc(async (stream, content, context) => await stream.WriteAsync(new byte[0], 0, 0));
                request.AddHeaders(methodHeaders);
                request.AddHeaders(headers);
                request.Method = method;
                // The reply is parsed before the response and request are disposed, so the parsed
                // IResponse is all the caller gets back.
                using (IWebResponse response = await request.GetResponseAsync(cancellationToken))
                {
                    return await ResponseBodyReader.ReadResponseAsync(response, uri);
                }
            }
        }
    }

    /// <summary>
    /// DELETE.
    /// </summary>
    internal class DeleteResult : IDavResult
    {
        public readonly IResponse Response;

        private DeleteResult(IResponse response) => Response = response;

        public static async Task<DeleteResult> ExecuteAsync(WebDavSession session, Uri uri, LockUriTokenPair[] lockTokens, IDictionary<string, string> headers, CancellationToken cancellationToken)
        {
            // DELETE has no method headers of its own, so null is passed for them.
            return new DeleteResult(await EmptyBodyRequest.SendAsync(session, uri, HttpMethods.DeleteMethod, lockTokens, headers, null, cancellationToken));
        }
    }

    /// <summary>
    /// COPY or MOVE, with the Destination, Overwrite and Depth headers.
    /// </summary>
    internal class CopyMoveResult : IDavResult
    {
        internal enum Operation
        {
            Copy,
            Move
        }

        public readonly IResponse Body;

        private CopyMoveResult(IResponse body) => Body = body;

        /// <summary>
        /// isFolder and deep only matter together: a file gets no Depth header, and a folder gets
        /// Depth.InfiniteDepth when deep and Depth.Zero otherwise.
        /// </summary>
        public static async Task<CopyMoveResult> ExecuteAsync(WebDavSession session, Operation operation, Uri source, Uri destination, bool isFolder, bool deep, bool overwrite, LockUriTokenPair[] lockTokens, IDictionary<string, string> headers, CancellationToken cancellationToken)
        {
            // Destination is normalized and sent as an absolute URI, and Overwrite is a single
            // letter, so overwrite false gives "Overwrite: F".
            Dictionary<string, string> methodHeaders = new Dictionary<string, string>
            {
                { HttpHeaderNames.DestinationHeader, UriNormalizer.Normalize(destination).AbsoluteUri },
                { HttpHeaderNames.OverwriteHeader, overwrite ? "T" : "F" }
            };
            // A folder is copied with its members only when deep.
            if (isFolder)
                methodHeaders.Add(HttpHeaderNames.DepthHeader, (deep ? Depth.InfiniteDepth : Depth.Zero).ToHeaderValue());
            // Any operation other than Copy sends MOVE.
            string method = operation == Operation.Copy ? HttpMethods.CopyMethod : HttpMethods.MoveMethod;
            return new CopyMoveResult(await EmptyBodyRequest.SendAsync(session, source, method, lockTokens, headers, methodHeaders, cancellationToken));
        }
    }
}
