using System;
using System.Runtime.Serialization;

namespace GalsaZa.WebDAV.Client.Exceptions
{
    /// <summary>
    /// Represents a Resume Incomplete error.
    /// </summary>
    [Serializable]
    public sealed class ResumeIncompleteException : WebDavHttpException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ResumeIncompleteException" /> class.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="href">Absolute URI to a resource that failed the dependent action.</param>
        /// <param name="multistatus">Report that identifies resources on which the method failed.</param>
        /// <param name="httpMethod">HTTP method (GET, PUT, POST, PROPFIND, PROPPATCH, MKCOL etc).</param>
        /// <param name="innerException">The exception that is the cause of this exception.</param>
        public ResumeIncompleteException(string message, Uri href, IMultistatus multistatus, string httpMethod, Exception innerException)
            : base(message, href, multistatus, new HttpStatus(308, "Resume Incomplete"), httpMethod, innerException)
        {
        }

        /// <summary>
        /// Rebuilds from serialized data. The public constructor always records
        /// 308 Resume Incomplete as Status.
        /// </summary>
        private ResumeIncompleteException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

    }
}
