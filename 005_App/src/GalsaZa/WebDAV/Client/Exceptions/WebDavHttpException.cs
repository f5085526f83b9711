using System;
using System.Runtime.Serialization;
using App.WebDav;

namespace GalsaZa.WebDAV.Client.Exceptions
{
    /// <summary>
    /// Represents a <see cref="WebDavException"/> that was raised as a result of an erroneous HTTP response received from the WebDAV server.
    /// </summary>    
    [Serializable]
    public class WebDavHttpException : WebDavException
    {
        /// <summary>
        /// Gets an <see cref="HttpStatus"/> value representing the response status.
        /// </summary>
        public readonly HttpStatus Status;

        /// <summary>
        /// Gets a <see cref="IMultistatus"/> object representing the Multi Status response received from the WebDAV server. A Multi Status response may contain the list of errors associated with operations which were performed on the resource. This value may be <c>null</c>.
        /// </summary>
        public readonly IMultistatus Multistatus;

        /// <summary>
        /// Gets an <see cref="Uri"/> value of the resource to which this status relates, or <c>null</c>.
        /// </summary>
        public readonly Uri Uri;

        /// <summary>
        /// Gets an HTTP method (the method name in the HTTP request that resulted in an error).
        /// </summary>
        public readonly string HttpMethod;


        /// <summary>
        /// Initializes a new instance of the <see cref="WebDavHttpException" /> class.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="href">Absolute URI to a resource that failed the dependent action.</param>
        /// <param name="multistatus">Report that identifies resources on which the method failed.</param>
        /// <param name="status">The HTTP status received if an error has occured.</param>
        /// <param name="httpMethod">HTTP method (GET, PUT, POST, PROPFIND, PROPPATCH, MKCOL etc).</param>
        /// <param name="innerException">The exception that is the cause of this exception.</param>
        public WebDavHttpException(string message, Uri href, IMultistatus multistatus, HttpStatus status, string httpMethod, Exception innerException)
            : base(message, innerException)
        {
            this.Status = status;
            // A null multistatus is replaced by an empty document, so Multistatus is never null
            // for instances built here and its Responses is an empty array. After deserialization
            // all four fields keep their defaults, because none is read from info.
            this.Multistatus = multistatus ?? new MultistatusDocument();
            // href is stored unchanged and may be null.
            this.Uri = href;
            this.HttpMethod = httpMethod;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WebDavHttpException"/> class with serialized data.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo" /> that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The <see cref="StreamingContext" /> that contains contextual information about the source or destination.</param>
        protected WebDavHttpException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
