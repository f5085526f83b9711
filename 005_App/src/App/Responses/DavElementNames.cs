/*
 * Holds lowercase local-name string constants for WebDAV property elements, with the versioning
 * ones such as checked-in and version-history first and core ones such as getetag and resourcetype
 * after. Each is a compile-time const, so callers compare against or build element names from
 * these literals without allocating anything.
 */
namespace App.Responses
{
    internal class DavElementNames
    {
        internal const string AutoVersion = "auto-version";
        internal const string CheckedIn = "checked-in";
        internal const string CheckedOut = "checked-out";
        internal const string CheckoutSet = "checkout-set";
        internal const string Collection = "collection";
        internal const string Comment = "comment";
        internal const string CreatorDisplayName = "creator-displayname";
        internal const string PredecessorSet = "predecessor-set";
        internal const string RootVersion = "root-version";
        internal const string SuccessorSet = "successor-set";
        internal const string VersionName = "version-name";
        internal const string VersionHistory = "version-history";
        internal const string VersionSet = "version-set";
        /// <summary>
        /// From here on the names are the core resource properties rather than the versioning ones,
        /// and none of them contains a hyphen.
        /// </summary>
        internal const string CreationDate = "creationdate";
        internal const string DisplayName = "displayname";
        internal const string GetContentLength = "getcontentlength";
        internal const string GetContentType = "getcontenttype";
        internal const string GetETag = "getetag";
        internal const string GetLastModified = "getlastmodified";
        internal const string LockDiscovery = "lockdiscovery";
        internal const string ResourceType = "resourcetype";
        internal const string Source = "source";
        internal const string SupportedLock = "supportedlock";
    }
}
