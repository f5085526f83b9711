using System;
using System.Xml;
using GalsaZa.WebDAV.Client.Exceptions;
using App.Responses;
using Dav;

namespace GalsaZa.WebDAV.Client
{
    /// <summary>
    /// Defines a destination and source resources of a move or copy operation.
    /// </summary>
    [Serializable]
    public class Source
    {
        /// <summary>
        /// The source URI.
        /// </summary>
        public readonly Uri Src;

        /// <summary>
        /// The destination URI.
        /// </summary>
        public readonly Uri Dst;

        /// <summary>
        /// Constructs an object.
        /// </summary>
        /// <param name="src"><see cref="Src"/>.</param>
        /// <param name="dst"><see cref="Dst"/>.</param>
        /// <exception cref="ArgumentNullException"><paramref name="src"/> or <paramref name="dst"/> arguments are NULL.</exception>
        public Source(Uri src, Uri dst)
        {
            Util.CheckArgumentNull(src, DavNames.Src());
            Util.CheckArgumentNull(dst, DavNames.Dst());
            this.Src = src;
            this.Dst = dst;
        }

        /// <summary>
        /// Constructs an object.
        /// </summary>
        /// <param name="xmlReader">XmlReader to create object from.</param>
        /// <exception cref="ArgumentNullException"><paramref name="xmlReader"/> argument is NULL.</exception>
        internal Source(XmlReader xmlReader)
        {
            // Reads to the end of the reader's content. If src or dst appears more than once, the
            // last one read wins.
            Util.CheckArgumentNull(xmlReader, DavNames.XmlReader());
            string src = null;
            string dst = null;
            xmlReader.MoveToContent();

            while (xmlReader.Read())
            {
                // Only DAV-namespace elements count; the namespace compare ignores case, and local
                // names are lowercased first.
                if (xmlReader.NodeType == XmlNodeType.Element && string.Compare(xmlReader.NamespaceURI, DavNames.WebDavNamespace(), StringComparison.OrdinalIgnoreCase) == 0)
                {
                    string localName = xmlReader.LocalName.ToLower();
                    if (localName == DavNames.Src())
                    {
                        src = xmlReader.ReadString();
                    }
                    else if (localName == DavNames.Dst())
                    {
                        dst = xmlReader.ReadString();
                    }
                }
            }
            // A missing element leaves null and fails here. An element present but empty passes
            // this check, and then the Uri constructor throws.
            if (src == null)
            {
                throw new WebDavException(string.Format(LocalizedStrings.LocalizedText57(), DavNames.Src()));
            }

            if (dst == null)
            {
                throw new WebDavException(string.Format(LocalizedStrings.LocalizedText57(), DavNames.Dst()));
            }

            // new Uri accepts only absolute URIs here, so relative or malformed text throws
            // UriFormatException.
            this.Src = new Uri(src);
            this.Dst = new Uri(dst);
        }
    }
}
