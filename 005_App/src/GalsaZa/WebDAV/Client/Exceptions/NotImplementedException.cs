using System;
using System.Runtime.Serialization;

namespace GalsaZa.WebDAV.Client.Exceptions
{
    /// <summary>
    /// The server does not support the functionality required to fulfill the request. This is the appropriate response when the server does not recognize the request method and is not capable of supporting it for any resource.
    /// </summary>
    /// <remarks>
    /// Thrown in case server responded with 501 NOTIMPLEMENTED status code.
    /// </remarks>
    [Serializable]
    public class NotImplementedException : WebDavHttpException
    {
        /// <summary>
        /// Create NotImplementedException with given parameters.
        /// </summary>
        /// <param name="message">Custom message packed into exception.</param>
        /// <param name="href">URL of resource, for which this exception is thrown.</param>
        /// <param name="multistatus">WebDAV Multi-Status response received from server or null if none.</param>
        /// <param name="httpMethod">HTTP method used.</param>
        /// <param name="innerException">Original exception from underlying subsystem or null if none.</param>
        public NotImplementedException(string message, Uri href, IMultistatus multistatus, string httpMethod,
            Exception innerException)
            : base(message, href, multistatus, HttpStatus.NotImplemented, httpMethod, innerException)
        {
        }

        #region Serialization Support

        /// <summary>
        /// This type shares its name with System.NotImplementedException, so code that imports both
        /// namespaces must qualify it. This constructor is used only for deserialization.
        /// </summary>
        private NotImplementedException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        #endregion

    }
}
