using System;
using System.Runtime.Serialization;

namespace GalsaZa.WebDAV.Client.Exceptions
{
    /// <summary>
    /// Represents a 412 Precondition Failed error.
    /// </summary>
    [Serializable]
    public sealed class PreconditionFailedException : WebDavHttpException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PreconditionFailedException" /> class.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="href">Absolute URI to a resource that failed the dependent action.</param>
        /// <param name="multistatus">Report that identifies resources on which the method failed.</param>
        /// <param name="httpMethod">HTTP method (GET, PUT, POST, PROPFIND, PROPPATCH, MKCOL etc).</param>
        /// <param name="innerException">The exception that is the cause of this exception.</param>
        public PreconditionFailedException(string message, Uri href, IMultistatus multistatus, string httpMethod, Exception innerException)
            : base(message, href, multistatus, HttpStatus.PreconditionFailed, httpMethod, innerException)

        { 
        }

        /// <summary>
        /// Rebuilds the exception from serialized data. The class is sealed, so this constructor is
        /// private rather than protected.
        /// </summary>
        private PreconditionFailedException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
