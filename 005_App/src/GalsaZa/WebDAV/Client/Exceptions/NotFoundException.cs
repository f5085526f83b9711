using System;
using System.Runtime.Serialization;

namespace GalsaZa.WebDAV.Client.Exceptions
{
    /// <summary>
    /// The server has not found anything matching the Request-URI. 
    /// No indication is given of whether the condition is temporary or permanent. 
    /// Exception is thrown in response to write or read operation.
    /// </summary>
    /// <remarks>
    /// Thrown in case server responded with 404 NOT FOUND status code.
    /// </remarks>
    [Serializable]
    public class NotFoundException : WebDavHttpException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NotFoundException"/> class.
        /// </summary>
        /// <param name="message">Custom message packed into exception.</param>
        /// <param name="href">URL of resource, for which this exception is thrown.</param>
        /// <param name="httpMethod">HTTP method used.</param>
        /// <param name="innerException">Original exception from underlying subsystem or null if none.</param>
        public NotFoundException(string message, Uri href, string httpMethod, Exception innerException)
            : base(message, href, null, HttpStatus.NotFound, httpMethod, innerException)
        {
        }

        #region Serialization Support

        /// <summary>
        /// The class is not sealed, but this constructor is private, so derived types cannot chain
        /// to it for deserialization. The public constructor always passes a null multistatus.
        /// </summary>
        private NotFoundException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        #endregion
    }
}
