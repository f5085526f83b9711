using System;
using System.Runtime.Serialization;

namespace GalsaZa.WebDAV.Client.Exceptions
{
    /// <summary>
    /// The request could not be completed due to a conflict with the current state of the resource.
    /// </summary>
    /// <remarks>
    /// Thrown in case server responded with 409 CONFLICT status code.
    /// </remarks>
    [Serializable]
    public sealed class ConflictException : WebDavHttpException
    {
        /// <summary>
        /// Create ConflictException with given parameters.
        /// </summary>
        /// <param name="message">Custom message packed into exception.</param>
        /// <param name="href">URL of resource, for which this exception is thrown.</param>
        /// <param name="multistatus">WebDAV Multi-Status response received from server or null if none.</param>
        /// <param name="httpMethod">HTTP method used.</param>
        /// <param name="innerException">Original exception from underlying subsystem or null if none.</param> 
        public ConflictException(string message, Uri href, IMultistatus multistatus, string httpMethod, Exception innerException)
            : base(message, href, multistatus, HttpStatus.Conflict, httpMethod, innerException)
        {
        }

        #region Serialization Support

        /// <summary>
        /// The deserialization constructor restores message, href, status and multistatus through
        /// the base class.
        /// </summary>
        private ConflictException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        #endregion

    }
}
