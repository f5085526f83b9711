using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using GalsaZa.WebDAV.Client;

namespace App.WebDav {
    /// <summary>
    /// Holds the outcome of one ranged upload: the response wrapped as an ErrorResponse and the
    /// value of one header read from it.
    /// </summary>
    internal class RangeUploadResult : global::App.Responses.IDavResult {
        public readonly ErrorResponse Response;
        public readonly string ResponseHeaderValue;

        public RangeUploadResult(ErrorResponse res, string headerValue) {
            this.Response = res;
            this.ResponseHeaderValue = headerValue;
        }

        /// <summary>
        /// Sends length bytes starting at offset as a single request, with the body written by
        /// pushStream; the If header array always has one element, which is null when ifHeader is
        /// omitted.
        /// </summary>
        public static async Task<RangeUploadResult> UploadRangeAsync(WebDavSession session, Uri uri, string contentType, long offset, long length, long totalLength, LockUriTokenPair[] lockUriTokenPairs, Func<Stream, Task> pushStream, string ifHeader = null, IDictionary<string, string> headers = null, CancellationToken cancellationToken = default)
        {
            using (IWebRequest request = session.CreateRequest(uri, lockUriTokenPairs, new string[] { ifHeader }))
            {
                // The adapter passes only the stream to pushStream and drops the other two
                // arguments.
                request.SetPushStreamFunc((stream, content, context) => pushStream(stream));
                request.AddHeaders(headers);
                // The throw happens inside the using block, so the request is still disposed.
                if (offset + length > totalLength) {
                    throw new ArgumentException(global::App.Responses.LocalizedStrings.LocalizedText69());
                }
                // A negative length means the rest of the file from offset. This runs after the
                // bounds check, so that check sees the negative value.
                if (length < 0L) {
                    length = totalLength - offset;
                }
                if (length - offset < totalLength) {
                    // The list holds the first byte, the inclusive last byte and the total size:
                    // offset 100, length 50, total 1000 gives 100, 149, 1000.
                    request.ContentRange = new List<long>() { offset, offset + length - 1L, totalLength };
                }
                request.Method = Dav.DavNames.Ci();
                request.ContentLength = length;
                request.ContentType = contentType;
                using (IWebResponse response = await request.GetResponseAsync(cancellationToken))
                {
                    // The header is read while the response is still open, before both usings
                    // dispose it.
                    string headerValue = response.GetHeaderValue(Dav.DavNames.cH());
                    return new RangeUploadResult(new ErrorResponse(response), headerValue);
                }
            }
        }
    }
}
