/*
 * Parses a multistatus XML document, given as a string or a TextReader, into a
 * MultistatusResponse. The string overloads wrap the text in a StringReader and forward to the
 * TextReader overload. That overload walks every node in document order and acts only on elements
 * whose namespace equals DavNames.ab(), ignoring case. Each matching response element is passed as
 * a subtree to DavResponse.ParseResponseAsync along with the base URI and both flags, and the
 * results are kept in document order.
 */
using System;
using System.IO;
using System.Xml;
using GalsaZa.WebDAV.Client;
using GalsaZa.WebDAV.Client.Exceptions;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Dav;
using App.WebDav;

namespace App.Responses
{
    /// <summary>
    /// Holds the responses read from a multistatus XML document, plus its optional description
    /// element's text.
    /// </summary>
    class MultistatusResponse : IResponse
    {
        public readonly string Description;
        /// <summary>
        /// The constructor replaces this initial collection with its argument, so Responses is
        /// whatever collection the caller passes in.
        /// </summary>
        public readonly ICollection<DavResponse> Responses = new Collection<DavResponse>();
        internal MultistatusResponse(string description, ICollection<DavResponse> responses)
        {
            this.Description = description;
            this.Responses = responses;
        }

        public static async Task<MultistatusResponse> LoadAsync(string xml, Uri uri)
        {
            // Defaults to typed known properties and no href rewriting in each response.
            return await LoadAsync(xml, uri, false, false);
        }

        public static async Task<MultistatusResponse> LoadAsync(string xml, Uri uri, bool allProperties, bool fixRelativeHref)
        {
            using (var stringReader = new StringReader(xml))
            {
                return await LoadAsync(stringReader, uri, allProperties, fixRelativeHref);
            }
        }

        public static async Task<MultistatusResponse> LoadAsync(TextReader reader, Uri uri, bool allProperties, bool fixRelativeHref)
        {
            string description = null;
            ICollection<DavResponse> responses = new Collection<DavResponse>();

            using (var xmlReader = XmlReader.Create(reader, Constants.XmlReaderSettings))
            {
                // Positions the reader on the root element, and the do-while tests that element
                // before the first ReadAsync moves on.
                xmlReader.MoveToContent();
                do
                {
                    if (xmlReader.NodeType == XmlNodeType.Element && String.Compare(xmlReader.NamespaceURI, DavNames.ab(), StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        // Local names are lowercased before they are compared with the DavNames
                        // values, and elements with any other name are skipped.
                        switch (xmlReader.LocalName.ToLower())
                        {
                            case var name when name == DavNames.ca():
                                // Disposing the subtree reader leaves the outer reader on this
                                // element's end tag, so the next ReadAsync moves past the element
                                // instead of into its children.
                                using (var subtree = xmlReader.ReadSubtree())
                                {
                                    DavResponse davResponse = await DavResponse.ParseResponseAsync(subtree, uri, allProperties, fixRelativeHref);
                                    responses.Add(davResponse);
                                }
                                break;
                            case var name when name == DavNames.Cd():
                                // If the description element appears more than once, the last value wins.
                                // If it never appears, Description stays null.
                                description = xmlReader.ReadString();
                                break;
                        }
                    }
                }
                while (await xmlReader.ReadAsync());
            }

            // With no response elements, Responses is an empty collection, not null.
            return new MultistatusResponse(description, responses);
        }
    }
}
