using System;
using System.Runtime.Serialization;

namespace GalsaZa.WebDAV.Client.Exceptions
{
    /// <summary>
    /// Represents a Not Under Version Control error.
    /// </summary>
    [Serializable]
    public class NotUnderVersionControlException : WebDavException
    {
        /// <summary>
        /// URI to the resource.
        /// </summary>
        public readonly Uri ResourceUri;

        /// <summary>
        /// Initializes a new instance of the <see cref="NotUnderVersionControlException" /> class.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="resourceUri">URI to the resource that is not under version control.</param>
        /// <param name="innerException">The exception that is the cause of this exception.</param>
        public NotUnderVersionControlException(string message, Uri resourceUri, Exception innerException)
            : base(message, innerException)
        {
            // Stored as given and may be null; nothing here checks it.
            this.ResourceUri = resourceUri;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NotUnderVersionControlException" /> class.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="resourceUri">URI to the resource that is not under version control.</param>
        public NotUnderVersionControlException(string message, Uri resourceUri)
            : base(message)
        {
            // This overload leaves InnerException null because the base call gets only the
            // message.
            this.ResourceUri = resourceUri;
        }

        /// <summary>
        /// Rebuilds the exception from serialized data. ResourceUri is not read from info, so after
        /// deserialization it holds its default.
        /// </summary>
        private NotUnderVersionControlException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }

}
