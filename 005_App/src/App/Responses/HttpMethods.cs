/*
 * Holds uppercase HTTP and WebDAV request method names as compile-time constants, so requests are
 * built with exact verb spellings. The list covers the core verbs, WebDAV resource and locking
 * methods, versioning methods and an upload cancel verb.
 */
namespace App.Responses
{
    internal class HttpMethods
    {
        internal const string CopyMethod = "COPY";
        internal const string DeleteMethod = "DELETE";
        internal const string GetMethod = "GET";
        internal const string HeadMethod = "HEAD";
        internal const string LockMethod = "LOCK";
        internal const string MkcolMethod = "MKCOL";
        internal const string MoveMethod = "MOVE";
        internal const string OptionsMethod = "OPTIONS";
        internal const string PostMethod = "POST";
        internal const string PropfindMethod = "PROPFIND";
        internal const string ProppatchMethod = "PROPPATCH";
        internal const string PutMethod = "PUT";
        internal const string SearchMethod = "SEARCH";
        internal const string UnlockMethod = "UNLOCK";
        /// <summary>
        /// The versioning verbs start here, and VERSION-CONTROL is the only one that contains a
        /// hyphen.
        /// </summary>
        internal const string CheckinMethod = "CHECKIN";
        internal const string CheckoutMethod = "CHECKOUT";
        internal const string ReportMethod = "REPORT";
        internal const string UncheckoutMethod = "UNCHECKOUT";
        internal const string UpdateMethod = "UPDATE";
        internal const string VersionControlMethod = "VERSION-CONTROL";
        internal const string CancelUploadMethod = "CANCELUPLOAD";
    }
}
