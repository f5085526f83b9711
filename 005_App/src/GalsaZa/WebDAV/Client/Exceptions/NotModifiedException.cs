using System;
using System.Runtime.Serialization;

namespace GalsaZa.WebDAV.Client.Exceptions
{
    /// <summary>
    /// Represents a 304 Not Modified error. The requested resource didn’t return any data because of the client-defined conditions.
    /// </summary>
    public class NotModifiedException : WebDavHttpException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NotModifiedException" /> class.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="href">Absolute URI to a resource that failed the dependent action.</param>
        /// <param name="multistatus">Report that identifies resources on which the method failed.</param>
        /// <param name="httpMethod">HTTP method (GET, PUT, POST, PROPFIND, PROPPATCH, MKCOL etc).</param>
        /// <param name="innerException">The exception that is the cause of this exception.</param>
        public NotModifiedException(string message, Uri href, IMultistatus multistatus,
            string httpMethod, Exception innerException)
            : base(message, href, multistatus, new HttpStatus(304, "Not Modified"), httpMethod, innerException)
        {
        }

        /// <summary>
        /// Used by the runtime serializer to rebuild the exception; only the base constructor's
        /// state is restored here.
        /// </summary>
        private NotModifiedException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
