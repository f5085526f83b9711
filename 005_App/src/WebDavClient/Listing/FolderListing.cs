using System;
using System.IO;
using System.Collections.Generic;
using System.Xml;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using App.Responses;

namespace WebDavClient.Listing
{
    /// <summary>
    /// Represents a multistatus response to a synchronization request.
    /// </summary>
    internal class FolderListing : MultistatusResponse
    {
        /// <summary>
        /// Sync token returned by the server.
        /// </summary>
        public readonly string SyncToken;

        /// <summary>
        /// Indicates that the server returned only a part of the results.
        /// </summary>
        public readonly bool IsTruncated;

        /// <summary>
        /// Creates new instance of this class.
        /// </summary>
        private FolderListing(string description, ICollection<DavResponse> responses, string syncToken, bool isTruncated) : base(description, responses)
        {
            SyncToken = syncToken;
            IsTruncated = isTruncated;
        }

        /// <summary>
        /// Creates new instance of this class.
        /// </summary>
        /// <param name="xml">Xml to load data from.</param>
        /// <param name="baseUri">Specifies a base URI for HREF's passed in the response.</param>
        public static new Task<FolderListing> LoadAsync(string xml, Uri baseUri)
        {
            // Generic reading of all properties and href rewriting are both off in this overload.
            return LoadAsync(xml, baseUri, false, false);
        }

        /// <summary>
        /// Creates new instance of this class from the specified XML string.
        /// </summary>
        /// <param name="xml">XML with a multistatus response.</param>
        /// <param name="baseUri">Specifies a base URI for HREF's passed in the response.</param>
        /// <param name="allProperties">Passed to each response parser.</param>
        /// <param name="fixRelativeHref">Passed to each response parser.</param>
        public static new async Task<FolderListing> LoadAsync(string xml, Uri baseUri, bool allProperties, bool fixRelativeHref)
        {
            // The reader is disposed only after the awaited load completes, because the await sits
            // inside the using block.
            using (TextReader tr = new StringReader(xml))
            {
                return await LoadAsync(tr, baseUri, allProperties, fixRelativeHref);
            }
        }

        /// <summary>
        /// Creates new instance of this class from the specified <see cref="T:System.IO.TextReader"></see> containing XML multistatus WebDAV response.
        /// </summary>
        /// <param name="reader"><see cref="T:System.IO.TextReader"></see> holding XML with a multistatus response.</param>
        /// <param name="baseUri">Specifies a base URI for HREF's passed in the response.</param>
        /// <param name="allProperties">Passed to each response parser.</param>
        /// <param name="fixRelativeHref">Passed to each response parser.</param>
        /// <returns>An instance of FolderListing.</returns>
        public static new async Task<FolderListing> LoadAsync(TextReader reader, Uri baseUri, bool allProperties, bool fixRelativeHref)
        {
            string description = null;
            string syncToken = null;
            bool isTruncated = false;
            ICollection<DavResponse> responses = new Collection<DavResponse>();
            XmlReader r = XmlReader.Create(reader, Constants.XmlReaderSettings);
            using (r)
            {
                // MoveToContent skips any XML declaration, whitespace and comments before the root
                // element.
                r.MoveToContent();
                while (await r.ReadAsync())
                {
                    // Only elements in the DAV namespace are considered, and the namespace is
                    // compared ignoring case; elements from any other namespace are skipped.
                    if (r.NodeType == XmlNodeType.Element && string.Compare(r.NamespaceURI, Dav.DavNames.Namespace(), StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        // The local name is lowered before comparison, so element names match
                        // regardless of case.
                        string localName = r.LocalName.ToLower();
                        if (localName == Dav.DavNames.Response())
                        {
                            // ReadSubtree confines the response parser to the current response
                            // element, so it cannot read past it into sibling entries.
                            using (XmlReader rr = r.ReadSubtree())
                            {
                                DavResponse response = await DavResponse.ParseResponseAsync(rr, baseUri, allProperties, fixRelativeHref);
                                // A response whose status is InsufficientStorage marks the listing
                                // as truncated and is not added to the collected entries, so
                                // callers see the remaining items plus the IsTruncated flag.
                                if (response.Status == GalsaZa.WebDAV.Client.HttpStatus.InsufficientStorage)
                                    isTruncated = true;
                                else
                                    responses.Add(response);
                            }
                        }
                        else if (localName == Dav.DavNames.ResponseDescription())
                        {
                            // When the element appears more than once, the last value read wins;
                            // when it is absent, the value stays null.
                            description = r.ReadString();
                        }
                        else if (localName == Dav.DavNames.SyncToken())
                        {
                            // The token stays null if the reply carries none; only the last sync
                            // token in the reply is kept.
                            syncToken = r.ReadString();
                        }
                    }
                }
            }

            // An empty multistatus yields an empty collection with a null description and token,
            // not a failure.
            return new FolderListing(description, responses, syncToken, isTruncated);
        }

    }
}
