using System;
using System.Xml;

namespace App.Responses
{
    /// <summary>
    /// Marker of the result of one WebDAV request.
    /// </summary>
    internal interface IDavResult
    {
    }

    /// <summary>
    /// Marker of a parsed reply body: an <see cref="App.WebDav.ErrorResponse"/> or a multistatus <see cref="MultistatusResponse"/>.
    /// </summary>
    internal interface IResponse
    {
    }

    /// <summary>
    /// Value of the Depth header: "0", "1" or "infinity".
    /// </summary>
    internal sealed class Depth
    {
        public static readonly Depth Zero = new Depth("0");
        public static readonly Depth One = new Depth("1");
        public static readonly Depth InfiniteDepth = new Depth(DepthValues.Infinity);
        public static readonly Depth ZeroDepth = Zero;
        /// <summary>
        /// Depth of a request about the item itself.
        /// </summary>
        public static readonly Depth DefaultDepth = Zero;

        private readonly string value;

        private Depth(string value) => this.value = value;

        /// <summary>
        /// Returns the header text.
        /// </summary>
        public string ToHeaderValue() => value;

        /// <summary>
        /// Parses a depth element or header; "infinity" is deep, anything else is not.
        /// </summary>
        public static Depth Parse(string value) => string.Equals(value?.Trim(), DepthValues.Infinity, StringComparison.OrdinalIgnoreCase) ? InfiniteDepth : value?.Trim() == "1" ? One : Zero;
    }

    /// <summary>
    /// Shared header names and XML settings.
    /// </summary>
    internal static class Constants
    {
        public const string ContentType = "Content-Type";
        public const string Cookie = "Cookie";
        public static readonly XmlReaderSettings XmlReaderSettings = new XmlReaderSettings { Async = true, IgnoreWhitespace = true, DtdProcessing = DtdProcessing.Ignore };
        public static readonly XmlWriterSettings XmlWriterSettingsOmitXmlDecl = new XmlWriterSettings { Async = true, OmitXmlDeclaration = true };
    }

    /// <summary>
    /// Argument checks.
    /// </summary>
    internal static class Util
    {
        public static void CheckArgumentNull(object value, string name)
        {
            if (value == null)
                throw new ArgumentNullException(name);
        }

        public static void CheckArgumentNullOrEmpty(string value, string name)
        {
            if (string.IsNullOrEmpty(value))
                throw new ArgumentException(name);
        }
    }
}
