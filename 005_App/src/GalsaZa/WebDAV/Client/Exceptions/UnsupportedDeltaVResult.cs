using System;
using System.Runtime.Serialization;

namespace GalsaZa.WebDAV.Client.Exceptions
{
    /// <summary>
    /// Represents a version control exception.
    /// </summary>
    [Serializable]
    public class UnsupportedDeltaVResult : WebDavException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UnsupportedDeltaVResult" /> class.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="innerException">The exception that is the cause of this exception.</param>
        public UnsupportedDeltaVResult(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UnsupportedDeltaVResult" /> class.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        public UnsupportedDeltaVResult(string message): base(message)
        {
        }

        /// <summary>
        /// Rebuilds from serialized data. This type has no fields of its own and derives from
        /// WebDavException, not WebDavHttpException, so it has no Status.
        /// </summary>
        private UnsupportedDeltaVResult(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

    }
}
