using System;
using System.Runtime.Serialization;

namespace GalsaZa.WebDAV.Client.Exceptions
{
    /// <summary>
    /// The method could not be performed on the resource because the requested action depended on another action and that action failed.
    /// </summary>
    /// <remarks>
    /// Thrown in case server responded with 424 DEPENDENCY FAILED status code.
    /// </remarks>
    [Serializable]
    public sealed class DependencyFailedException : WebDavHttpException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DependencyFailedException"/> class.
        /// </summary>
        /// <param name="message">Custom message packed into exception.</param>
        /// <param name="href">URL of resource, for which this exception is thrown.</param>
        /// <param name="multistatus">WebDAV Multi-Status response received from server or null if none.</param>
        /// <param name="httpMethod">HTTP method used.</param>
        /// <param name="innerException">Original exception from underlying subsystem or null if none.</param>
        public DependencyFailedException(string message, Uri href, IMultistatus multistatus, string httpMethod, Exception innerException)
            : base(message, href, multistatus, HttpStatus.DependencyFailed, httpMethod, innerException)
        {
        }

        #region Serialization Support

        /// <summary>
        /// Used only for deserialization, with all state held by the base class. The class is
        /// sealed, so this constructor can stay private.
        /// </summary>
        private DependencyFailedException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        #endregion

    }
}
