/*
 * Holds lowercase local names of XML elements used in WebDAV request and response bodies. They
 * cover locking (lockinfo, lockscope, locktoken), property operations (propfind, propertyupdate,
 * propstat), versioning and checkout policies, and synchronization reports (sync-collection,
 * sync-token, sync-level, limit, nresults). As consts they can serve as case labels and are
 * compiled into callers.
 */
namespace App.Responses
{
    internal class XmlElementNames
    {
        internal const string ActiveLock = "activelock";
        internal const string AllProp = "allprop";
        internal const string CheckoutCheckin = "checkout-checkin";
        internal const string CheckoutUnlockedCheckin = "checkout-unlocked-checkin";
        internal const string Checkout = "checkout";
        internal const string Depth = "depth";
        internal const string Exclusive = "exclusive";
        internal const string Href = "href";
        internal const string KeepAlive = "keepalive";
        internal const string LockedCheckout = "locked-checkout";
        internal const string LockEntry = "lockentry";
        internal const string LockInfo = "lockinfo";
        internal const string LockScope = "lockscope";
        internal const string LockToken = "locktoken";
        internal const string LockType = "locktype";
        internal const string MustBeCheckedIn = "must-be-checked-in";
        internal const string MustBeCheckedOut = "must-be-checked-out";
        internal const string Owner = "owner";
        internal const string Prop = "prop";
        internal const string PropertyBehavior = "propertybehavior";
        internal const string PropertyUpdate = "propertyupdate";
        internal const string PropFind = "propfind";
        internal const string PropName = "propname";
        internal const string PropStat = "propstat";
        internal const string Remove = "remove";
        internal const string Response = "response";
        internal const string ResponseDescription = "responsedescription";
        internal const string Set = "set";
        internal const string Shared = "shared";
        internal const string Status = "status";
        internal const string Timeout = "timeout";
        internal const string Version = "version";
        internal const string VersionTree = "version-tree";
        internal const string Update = "update";
        internal const string Write = "write";
        /// <summary>
        /// The constant named SignatureContext holds the literal sync-collection, so match report
        /// elements by this value, not by the name.
        /// </summary>
        internal const string SignatureContext = "sync-collection";
        internal const string SyncToken = "sync-token";
        internal const string SyncLevel = "sync-level";
        internal const string Limit = "limit";
        internal const string NResults = "nresults";
    }
}
