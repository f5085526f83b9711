/*
 * Sends a request with no body and the method name from DavNames.Cp() to one URI through a
 * WebDavSession, with optional lock tokens and extra headers. The server's reply is wrapped in an
 * ErrorResponse, which is exposed as CommandResult.Response.
 */
using System;
using GalsaZa.WebDAV.Client;
using GalsaZa.WebDAV.Client.Exceptions;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Threading;
using Dav;
using App.WebDav;

namespace App.Responses
{
    class CommandResult : IDavResult
    {
        public readonly ErrorResponse Response;

        CommandResult(ErrorResponse response)
        {
            this.Response = response;
        }

        public static async Task<CommandResult> ExecuteAsync(WebDavSession session, Uri uri, LockUriTokenPair[] tokens = null, IDictionary<string, string> headers = null, CancellationToken cancellation = new CancellationToken())
        {
            using (IWebRequest request = session.CreateRequest(uri, tokens, null))
            {
                // Writes a zero-length buffer, so the request is sent with an empty body.
                request.SetPushStreamFunc(async (stream, content, context) => { await stream.WriteAsync(new byte[] { }, 0, 0); });
                request.AddHeaders(headers);
                request.Method = DavNames.Cp();

                using (IWebResponse response = await request.GetResponseAsync(cancellation))
                {
                    // The ErrorResponse is built while the response is still open, because both
                    // the response and the request are disposed as the method returns.
                    return new CommandResult(new ErrorResponse(response));
                }
            }           
        }
    }
}
