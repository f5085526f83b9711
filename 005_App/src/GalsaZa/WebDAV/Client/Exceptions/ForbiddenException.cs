using System;
using System.Runtime.Serialization;

namespace GalsaZa.WebDAV.Client.Exceptions
{
    /// <summary>
    /// The server understood the request, but is refusing to fulfill it.
    /// </summary>
    /// <remarks>
    /// Thrown in case server responded with 403 FORBIDDEN status code.
    /// </remarks>
    [Serializable]
    public sealed class ForbiddenException : WebDavHttpException
    {
        /// <summary>
        /// Create ForbiddenException with given parameters.
        /// </summary>
        /// <param name="message">Custom message packed into exception.</param>
        /// <param name="href">URL of resource, for which this exception is thrown.</param>
        /// <param name="multistatus">WebDAV Multi-Status response received from server or null if none.</param>
        /// <param name="httpMethod">HTTP method used.</param>
        /// <param name="innerException">Original exception from underlying subsystem or null if none.</param>
        public ForbiddenException(string message, Uri href, IMultistatus multistatus, string httpMethod, Exception innerException)
            : base(message, href, multistatus, HttpStatus.Forbidden, httpMethod, innerException)
        {
        }

        #region Serialization Support

        private ForbiddenException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        #endregion

    }
}
