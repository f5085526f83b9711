using System;
using System.Runtime.Serialization;

namespace GalsaZa.WebDAV.Client.Exceptions
{
    /// <summary>
    /// Represents a failure which has occurred within the WebDAV client.
    /// </summary>
    [Serializable]
    public class WebDavException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WebDavException" /> class.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        public WebDavException(string message) : this(message, null)
        { 
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WebDavException" /> class.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="innerException">The exception that is the cause of this exception.</param>
        public WebDavException(string message, Exception innerException): base(message, innerException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WebDavException" /> class with serialized data.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo" /> that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The <see cref="StreamingContext" /> that contains contextual information about the source or destination.</param>
        protected WebDavException(SerializationInfo info, StreamingContext context) : base(info, context)
        { 
        }

    }
}
