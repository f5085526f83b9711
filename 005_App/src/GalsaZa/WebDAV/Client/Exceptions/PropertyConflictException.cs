using System;
using System.Runtime.Serialization;

namespace GalsaZa.WebDAV.Client.Exceptions
{
    /// <summary>
    /// Represents an HTTP Conflict (409) error raised the operation can not be completed
    /// due to a conflict with the current state of the property. For example the attemp to write a read-only property. 
    /// In this case <see cref="WebDavHttpException.Multistatus"/> MAY contain the list of
    /// properties which value can not be changed and error for each of them.
    /// </summary>
    [Serializable]
    public class PropertyConflictException : PropertyException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyConflictException"/> class.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="href">Absolute URI to a resource to which this property belongs.</param>
        /// <param name="propertyName">The property that raised the error.</param>
        /// <param name="multistatus">Report that identifies resources on which the method failed.</param>
        /// <param name="innerException">The exception that is the cause of this exception.</param>
        public PropertyConflictException(string message, Uri href, PropertyName propertyName, IMultistatus multistatus, Exception innerException)
            : base(message, href, propertyName, multistatus, HttpStatus.Conflict, innerException)
        { 
        }

        /// <summary>
        /// Rebuilds the exception from serialized data. Status is fixed to HttpStatus.Conflict by
        /// the public constructor, and PropertyName comes only from the PropertyException base.
        /// </summary>
        private PropertyConflictException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
