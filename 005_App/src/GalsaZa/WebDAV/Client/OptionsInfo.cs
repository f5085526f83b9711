using System;

namespace GalsaZa.WebDAV.Client
{
    /// <summary>
    /// Options information.
    /// </summary>
    [Serializable]
    public sealed class OptionsInfo
    {
        /// <summary>
        /// WebDav features supported by the server.
        /// </summary>
        public readonly Features Features;

        /// <summary>
        /// Returns True if Microsoft-Author-Via-DAV header is present with value 1.
        /// </summary>
        /// <remarks>
        /// MS Office protocol is used along with the regular WebDAV protocol.
        /// </remarks>
        public readonly bool MsAuthorViaDav;

        /// <summary>
        /// Returns true if this is IIS server.
        /// </summary>
        public readonly bool IisServer;

        /// <summary>
        /// Constructs an object.
        /// </summary>
        /// <param name="features">Enum representing WebDav features supported by the server.</param>
        /// <param name="msAuthorViaDav">True if MS WebDAV protocol is supported by the server.</param>
        /// <param name="iisServer">True if this is IIS server.</param>
        public OptionsInfo(Features features, bool msAuthorViaDav, bool iisServer)
        {
            // All three values are stored as given, with no validation. The fields are readonly,
            // so an instance is fixed once built, and a different server reply needs a new
            // OptionsInfo.
            this.Features = features;
            this.MsAuthorViaDav = msAuthorViaDav;
            this.IisServer = iisServer;
        }
    }
}
