using System;
using System.Runtime.Serialization;

namespace GalsaZa.WebDAV.Client.Exceptions
{

    /// <summary>
    /// Represents a 403 Forbidden error raised when the operation raised an error with this property independently from
    /// the effect on the resource.
    /// </summary>
    [Serializable]
    public class PropertyForbiddenException : PropertyException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyForbiddenException"/> class.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="href">Absolute URI to a resource to which this property belongs.</param>
        /// <param name="propertyName">The property that raised the error.</param>
        /// <param name="multistatus">Report that identifies resources on which the method failed.</param>
        /// <param name="innerException">The exception that is the cause of this exception.</param>
        public PropertyForbiddenException(string message, Uri href, PropertyName propertyName, IMultistatus multistatus, Exception innerException)
            : base(message, href, propertyName, multistatus, HttpStatus.Forbidden, innerException)
        { 
        }

        /// <summary>
        /// Rebuilds the exception from serialized data. The public constructor always sets Status
        /// to HttpStatus.Forbidden, and the method recorded by the base is the PROPFIND name.
        /// </summary>
        private PropertyForbiddenException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
