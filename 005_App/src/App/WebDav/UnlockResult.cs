using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using GalsaZa.WebDAV.Client;

namespace App.WebDav
{
    /// <summary>
    /// UNLOCK of one or more lock tokens, one request per token (<see cref="SingleUnlockResult"/>).
    /// </summary>
    internal class UnlockResult : App.Responses.IDavResult
    {
        public readonly ErrorResponse Response;

        private UnlockResult(ErrorResponse response) => Response = response;

        /// <summary>
        /// Stops at the first token the server refuses and returns its reply.
        /// </summary>
        public static async Task<UnlockResult> UnlockAsync(WebDavSession session, Uri uri, LockUriTokenPair[] lockTokens, IDictionary<string, string> headers = null, CancellationToken cancellationToken = default)
        {
            if (lockTokens == null || lockTokens.Length == 0)
                return new UnlockResult((await SingleUnlockResult.UnlockAsync(session, uri, null, headers, cancellationToken)).Response);
            ErrorResponse response = null;
            foreach (LockUriTokenPair pair in lockTokens)
            {
                response = (await SingleUnlockResult.UnlockAsync(session, pair.Href ?? uri, pair.LockToken, headers, cancellationToken)).Response;
                if (!response.Status.IsOkOrNoContent())
                    break;
            }
            return new UnlockResult(response);
        }
    }
}
