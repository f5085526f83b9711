using System;
using System.Runtime.Serialization;

namespace GalsaZa.WebDAV.Client.Exceptions
{
    /// <summary>
    /// Represents a 401 Unauthorized error raised when the authorization data sent with a request
    /// is invalid. 
    /// </summary>
    [Serializable]
    public class UnauthorizedException : WebDavHttpException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UnauthorizedException" /> class.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="href">Absolute URI to a resource that failed the dependent action.</param>
        /// <param name="httpMethod">HTTP method (GET, PUT, POST, PROPFIND, PROPPATCH, MKCOL etc).</param>
        /// <param name="innerException">The exception that is the cause of this exception.</param>
        public UnauthorizedException(string message, Uri href, string httpMethod, Exception innerException)
            : base(message, href, null, HttpStatus.Unauthorized, httpMethod, innerException)
        {
        }
        
        /// <summary>
        /// Rebuilds from serialized data. The public constructor passes null multistatus, which the
        /// base turns into an empty MultistatusDocument.
        /// </summary>
        private UnauthorizedException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
