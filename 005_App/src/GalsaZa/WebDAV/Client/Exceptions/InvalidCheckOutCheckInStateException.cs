using System;
using System.Runtime.Serialization;

namespace GalsaZa.WebDAV.Client.Exceptions
{
    /// <summary>
    /// InvalidCheckOutCheckInStateException.
    /// </summary>
    /// <remarks>
    /// Thrown in when Checkin or Checkout is invoked in a wrong state.
    /// </remarks>
    [Serializable]
    public class InvalidCheckOutCheckInStateException : WebDavException
    {
        /// <summary>
        /// URL of the resource for which we got InvalidCheckOutCheckInStateException.
        /// </summary>
        public readonly Uri ResourceUri;

        /// <summary>
        /// Initializes a new instance of the <see cref="InvalidCheckOutCheckInStateException"/> class.
        /// </summary>
        /// <param name="message">Custom message packed into exception.</param>
        /// <param name="resourceUri">URL of resource, for which this exception is thrown.</param>
        /// <param name="innerException">Original exception from underlying subsystem or null if none.</param>
        public InvalidCheckOutCheckInStateException(string message, Uri resourceUri, Exception innerException) :
            base(message, innerException)
        {
            // The inner exception goes to the base class. Only the resource URI is held here.
            this.ResourceUri = resourceUri;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InvalidCheckOutCheckInStateException"/> class.
        /// </summary>
        /// <param name="message">Custom message packed into exception.</param>
        /// <param name="resourceUri">URL of resource, for which this exception is thrown.</param> 
        public InvalidCheckOutCheckInStateException(string message, Uri resourceUri) :
            base(message)
        {
            // Same as the other constructor, but with no inner exception.
            this.ResourceUri = resourceUri;
        }


        #region Serialization Support

        /// <summary>
        /// ResourceUri is not read back from SerializationInfo, so it is null after a serialization
        /// round trip.
        /// </summary>
        private InvalidCheckOutCheckInStateException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        #endregion
    }
}
