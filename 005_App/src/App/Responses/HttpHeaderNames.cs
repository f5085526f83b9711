/*
 * Holds HTTP header names as compile-time constants, spelled with the mixed case used on the wire,
 * covering conditional headers, ranges, locking, WebDAV copy and move controls, and content
 * description. Code that sets or reads headers uses these instead of repeating the literals.
 */
namespace App.Responses
{
    internal class HttpHeaderNames
    {
        internal const string AcceptRangesHeader = "Accept-Ranges";
        /// <summary>
        /// The bare "If" header is separate from the If-* conditional headers below it, so a check
        /// for one name never covers the others.
        /// </summary>
        internal const string IfHeader = "If";
        internal const string IfModifiedSinceHeader = "If-Modified-Since";
        internal const string IfNoneMatchHeader = "If-None-Match";
        internal const string IfMatchHeader = "If-Match";
        internal const string IfRangeHeader = "If-Range";
        internal const string LockTokenHeader = "Lock-Token";
        internal const string RangeHeader = "Range";
        internal const string TimeoutHeader = "Timeout";
        internal const string ETagHeader = "ETag";
        internal const string DepthHeader = "Depth";
        internal const string DestinationHeader = "Destination";
        internal const string OverwriteHeader = "Overwrite";
        internal const string MsAuthorViaHeader = "MS-Author-Via";
        internal const string ContentLengthHeader = "Content-Length";
        internal const string ContentTypeHeader = "Content-Type";
        internal const string UserAgentHeader = "User-Agent";
    }
}
