using System;
using App.Responses;
using Dav;

namespace GalsaZa.WebDAV.Client
{
    /// <summary>
    /// Represents lock resource URI and lock token.
    /// </summary>
    [Serializable]
    public class LockUriTokenPair
    {
        ///<summary>
        ///The URI of the locked resource.
        ///</summary>
        public readonly Uri Href;

        ///<summary>
        ///The lock token uniquely identifies a lock.
        ///</summary>
        public readonly string LockToken;

        /// <summary>
        /// Constructs an object.
        /// </summary>
        /// <param name="href">see <see cref="Href"/>.</param>
        /// <param name="lockToken">See <see cref="LockToken"/>.</param>
        public LockUriTokenPair(Uri href, string lockToken)
        {
            // Both parts are required: the href must be non-null, and the token must be non-null
            // and non-empty. This way every instance carries enough to identify a lock.
            Util.CheckArgumentNull(href, DavNames.Href());
            Util.CheckArgumentNullOrEmpty(lockToken, DavNames.LockToken());

            this.Href = href;
            this.LockToken = lockToken;
        }
    }
}
