using System;
using System.Runtime.Serialization;

namespace GalsaZa.WebDAV.Client.Exceptions
{
    /// <summary>
    /// Represents a failure which has occurred as a result of an attempt to write to the requst/response stream after the send operation have been finished.
    /// </summary>
    [Serializable]
    public class StreamClosedException : WebDavException
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="StreamClosedException" /> class.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="innerException">The exception that is the cause of this exception.</param>
        public StreamClosedException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StreamClosedException" /> class.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        public StreamClosedException(string message): base(message)
        {
        }

        /// <summary>
        /// Rebuilds from serialized data. This type carries no fields of its own, so the base state
        /// is all there is to restore.
        /// </summary>
        private StreamClosedException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

    }
}
