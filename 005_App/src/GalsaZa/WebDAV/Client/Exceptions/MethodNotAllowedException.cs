using System;
using System.Runtime.Serialization;

namespace GalsaZa.WebDAV.Client.Exceptions
{
    /// <summary>
    /// The method is not allowed for the resource. The identifier in the request URI does not identify a resource upon which the requested action can be performed. 
    /// For example, MOVE or DELETE is performed on a lock-null resource. GET or PUT is performed on a collection. 
    /// The response MUST include an Allow header containing a list of valid methods for the requested resource.
    /// </summary>
    /// <remarks>
    /// Thrown in case server responded with 405 METHOD NOT ALLOWED status code.
    /// </remarks>
    [Serializable]
    public class MethodNotAllowedException : WebDavHttpException
    {
        /// <summary>
        /// Create MethodNotAllowedException with given parameters.
        /// </summary>
        /// <param name="message">Custom message packed into exception.</param>
        /// <param name="href">URL of resource, for which this exception is thrown.</param>
        /// <param name="multistatus">WebDAV Multi-Status response received from server or null if none.</param>
        /// <param name="httpMethod">HTTP method used.</param>
        /// <param name="innerException">Original exception from underlying subsystem or null if none.</param>
        public MethodNotAllowedException(string message, Uri href, IMultistatus multistatus, string httpMethod,
            Exception innerException)
            : base(message, href, multistatus, HttpStatus.MethodNotAllowed, httpMethod, innerException)
        {
        }

        #region Serialization Support

        /// <summary>
        /// The class is not sealed, but this constructor is private, so derived types cannot chain
        /// to it for deserialization.
        /// </summary>
        private MethodNotAllowedException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        #endregion

    }
}
