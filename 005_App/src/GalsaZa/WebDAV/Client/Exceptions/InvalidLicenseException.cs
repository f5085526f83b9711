using System;
using System.Runtime.Serialization;

namespace GalsaZa.WebDAV.Client.Exceptions
{
    /// <summary>
    /// Represents an exception that is thrown if an attempt is made to use the WebDAV code 
    /// without a valid license file.
    /// </summary>
    [Serializable]
    public class InvalidLicenseException : Exception
    {

        internal InvalidLicenseException(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// Serialization constructor. It is internal, so only this assembly and the runtime
        /// serializer can build instances.
        /// </summary>
        internal InvalidLicenseException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        internal InvalidLicenseException()
        {
        }

        internal InvalidLicenseException(string message) : base(message)
        {
        }

    }
}
