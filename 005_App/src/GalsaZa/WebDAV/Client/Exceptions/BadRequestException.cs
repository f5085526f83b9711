using System;
using System.Runtime.Serialization;

namespace GalsaZa.WebDAV.Client.Exceptions
{
    /// <summary>
    /// The request could not be understood by the server due to malformed syntax.
    /// </summary>
    /// <remarks>
    /// Thrown in case server responded with 400 BAD REQUEST status code.
    /// </remarks>
    [Serializable]
    public class BadRequestException : WebDavHttpException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BadRequestException"/> class.
        /// </summary>
        /// <param name="message">Custom message packed into exception.</param>
        /// <param name="href">URL of resource, for which this exception is thrown.</param>
        /// <param name="httpMethod">HTTP method used.</param>
        /// <param name="innerException">Original exception from underlying subsystem or null if none.</param>
        public BadRequestException(string message, Uri href, string httpMethod, Exception innerException)
            : base(message, href, null, HttpStatus.BadRequest, httpMethod, innerException)
        {
        }


        #region Serialization Support

        /// <summary>
        /// Used by the runtime when deserializing. All state is restored by the base class.
        /// </summary>
        private BadRequestException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        #endregion

    }
}
