using System;
using System.Runtime.Serialization;

namespace GalsaZa.WebDAV.Client.Exceptions
{
    /// <summary>
    /// Represents a 302 Found error. Server redirects to the given URL.
    /// </summary>
    [Serializable]
    public sealed class Redirect302Exception : WebDavHttpException
    {

        /// <summary>
        /// Backing field. It is not part of SerializationInfo, so it is null after deserialization.
        /// </summary>
        private string location;

        /// <summary>
        /// URL to redirect to.
        /// </summary>
        public string Location
        {
            get
            {
                return location;
            }
            // Public setter, so a handler may rewrite the target before retrying.
            set
            {
                this.location = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Redirect302Exception" /> class.
        /// </summary>
        /// <param name="location">URL to redirect to</param>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="href">Absolute URI to a resource that failed the dependent action.</param>
        /// <param name="multistatus">Report that identifies resources on which the method failed.</param>
        /// <param name="httpMethod">HTTP method (GET, PUT, POST, PROPFIND, PROPPATCH, MKCOL etc).</param>
        /// <param name="innerException">The exception that is the cause of this exception.</param>
        public Redirect302Exception(string location, string message, Uri href, IMultistatus multistatus, string httpMethod, Exception innerException)
            : base(message, href, multistatus, HttpStatus.Redirect302, httpMethod, innerException)
        {
            // Stored as the raw string the caller passed, unparsed and possibly relative or null.
            this.Location = location;
        }

        /// <summary>
        /// Rebuilds from serialized data. Location is not restored.
        /// </summary>
        private Redirect302Exception(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
