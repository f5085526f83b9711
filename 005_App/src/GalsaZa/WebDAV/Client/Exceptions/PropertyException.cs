using System;
using System.Runtime.Serialization;

namespace GalsaZa.WebDAV.Client.Exceptions
{
    /// <summary>
    /// Represents a <see cref="WebDavHttpException"/> that was raised as a result of operation on the
    /// WebDAV property.
    /// </summary>
    [Serializable]
    public class PropertyException : WebDavHttpException
    {
        /// <summary>
        /// Property which value raised the error. 
        /// </summary>
        public readonly PropertyName PropertyName;

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyException"/> class.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="href">Absolute URI to a resource to which this property belongs.</param>
        /// <param name="propertyName">The property that raised the error.</param>
        /// <param name="multistatus">Report that identifies resources on which the method failed.</param>
        /// <param name="status">The <see cref="WebDavHttpException.Status">HTTP status</see> received if an error has occured.</param>
        /// <param name="innerException">The exception that is the cause of this exception.</param>
        public PropertyException(string message, Uri href, PropertyName propertyName, IMultistatus multistatus, HttpStatus status, Exception innerException)
            : base(message, href, multistatus, status, Dav.DavNames.PropFind(), innerException)
        {
            // Every property error records the method from Dav.DavNames.PropFind(), whatever
            // request actually failed, so HttpMethod on these exceptions never reflects the
            // caller's method.
            this.PropertyName = propertyName;
        }

 
        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyException"/> class with serialized data.
        /// </summary>
        /// <param name="info">The object that holds the serialized object data.</param>
        /// <param name="context">An object that contains contextual information about the source or destination.</param>
        internal PropertyException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
