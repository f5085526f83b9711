using System;
using System.Runtime.Serialization;

namespace GalsaZa.WebDAV.Client.Exceptions
{
    /// <summary>
    /// Represents a 404 Not Found error.
    /// </summary>
    [Serializable]
    public class PropertyNotFoundException : PropertyException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyNotFoundException"/> class.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="href">Absolute URI to a resource to which this property belongs.</param>
        /// <param name="propertyName">The property that raised the error.</param>
        /// <param name="multistatus">Report that identifies resources on which the method failed.</param>
        /// <param name="innerException">The exception that is the cause of this exception.</param>
        public PropertyNotFoundException(string message, Uri href, PropertyName propertyName, IMultistatus multistatus, Exception innerException)
            : base(message, href, propertyName, multistatus, HttpStatus.NotFound, innerException)
        {            
        }

        /// <summary>
        /// Rebuilds the exception from serialized data. The public constructor always sets Status
        /// to HttpStatus.NotFound, and Multistatus is never null after it runs.
        /// </summary>
        private PropertyNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
