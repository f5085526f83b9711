using System;
using System.Runtime.Serialization;

namespace GalsaZa.WebDAV.Client.Exceptions
{
    /// <summary>
    /// Thrown when CheckIn is denied because file content has been modified after checkout.
    /// </summary>
    public class FileContentModifiedException : WebDavException
    {
        /// <summary>
        /// URL of the resource for which we got FileContentModifiedException.
        /// </summary>
        public readonly Uri ResourceUri;

        /// <summary>
        /// Initializes a new instance of the <see cref="FileContentModifiedException"/> class.
        /// </summary>
        /// <param name="message">Custom message packed into exception.</param>
        /// <param name="resourceUri">URL of resource, for which this exception is thrown.</param>
        public FileContentModifiedException(string message, Uri resourceUri) :
            base(message)
        {
            // May be null; the constructor does not check it. Unlike the other exceptions in this
            // file set, this one carries no status code or inner exception.
            this.ResourceUri = resourceUri;
        }

        #region Serialization Support

        /// <summary>
        /// ResourceUri is not written to SerializationInfo, so it is null after deserialization.
        /// The class also has no Serializable attribute.
        /// </summary>
        private FileContentModifiedException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        #endregion

    }
}
