using System;
using System.Runtime.Serialization;

namespace GalsaZa.WebDAV.Client.Exceptions
{
    /// <summary>
    /// The resource is locked.
    /// </summary>
    /// <remarks>
    /// Thrown in case server responded with 423 LOCKED status code.
    /// </remarks>
    [Serializable]
    public sealed class LockedException : WebDavHttpException
    {
        /// <summary>
        /// Create LockedException with given parameters.
        /// </summary>
        /// <param name="message">Custom message packed into exception.</param>
        /// <param name="href">URL of resource, for which this exception is thrown.</param>
        /// <param name="multistatus">WebDAV Multi-Status response received from server or null if none.</param>
        /// <param name="httpMethod">HTTP method used.</param>
        /// <param name="innerException">Original exception from underlying subsystem or null if none.</param>
        public LockedException(string message, Uri href, IMultistatus multistatus, string httpMethod, Exception innerException)
            : base(message, href, multistatus, HttpStatus.Locked, httpMethod, innerException)
        {
        }

        #region Serialization Support

        /// <summary>
        /// Used only for deserialization. State such as the multistatus is restored by
        /// WebDavHttpException.
        /// </summary>
        private LockedException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        #endregion

    }
}
