using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Xml;
using GalsaZa.WebDAV.Client;

namespace App.Responses
{
    /// <summary>
    /// Single response element of a multistatus body.
    /// </summary>
    /// <seealso href="http://www.webdav.org/specs/rfc2518.html#STATUS_Response" />
    class DavResponse
    {
        /// <summary>
        /// Returns text description specified in response description if specified.
        /// </summary>
        public readonly string Description;
        /// <summary>
        /// Gets the HTTP status.
        /// </summary>
        public readonly HttpStatus Status;
        /// <summary>
        /// Gets collection of all property results.
        /// </summary>
        public readonly PropStat[] PropStats;

        /// <summary>
        /// Parse XML.
        /// </summary>
        /// <param name="xmlReader">XML to parse.</param>
        /// <param name="uri">Request Uri.</param>
        /// <param name="allProperties">Passed to the parser of each property result.</param>
        /// <param name="fixRelativeHref">Specifies whether the href prefix is rewritten for the request scheme.</param>
        /// <returns>Task that on completion returns <see cref="DavResponse"/> object.</returns>
        public static async Task<DavResponse> ParseResponseAsync(XmlReader xmlReader, Uri uri, bool allProperties, bool fixRelativeHref)
        {
            HttpStatus? status = null;

            // List of property results.
            List<PropStat> responses = new List<PropStat>();

            Uri href = null;
            string responseDescription = null;
            string hrefString = null;

            // Positions the reader on the first content node so that ReadAsync walks the children
            // of the response element.
            xmlReader.MoveToContent();
            while (await xmlReader.ReadAsync())
            {
                // Only elements in the DAV namespace are examined, with the namespace compared
                // case-insensitively; all other elements are skipped.
                if (xmlReader.NodeType == XmlNodeType.Element && string.Compare(xmlReader.NamespaceURI, Dav.DavNames.Namespace(), StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // The local name is lowercased, so "HREF" and "href" both match.
                    string name = xmlReader.LocalName.ToLower();
                    if (name == Dav.DavNames.Href())
                    {
                        string str = xmlReader.ReadString();
                        // The prefix is rewritten only for the matching request scheme and only
                        // when the href starts with the prefix; Replace then changes every
                        // occurrence of it, not just the leading one.
                        if (fixRelativeHref && uri.Scheme == Dav.DavNames.RewriteScheme() && str.StartsWith(Dav.DavNames.RewriteFrom()))
                        {
                            str = str.Replace(Dav.DavNames.RewriteFrom(), Dav.DavNames.RewriteTo());
                        }
                        hrefString = str;
                        // A relative href resolves against the request URI; a repeated href
                        // element overwrites the earlier one.
                        href = new Uri(uri, str);
                    }
                    else if (name == Dav.DavNames.ResponseDescription())
                    {
                        responseDescription = xmlReader.ReadString();
                    }
                    else if (name == Dav.DavNames.Status())
                    {
                        // A missing status element leaves the nullable empty, and the constructor
                        // then keeps Status at its default.
                        status = HttpStatus.Parse(xmlReader.ReadString());
                    }
                    else if (name == Dav.DavNames.PropStat())
                    {
                        // The subtree reader bounds each propstat, and disposing it moves the
                        // outer reader past that element.
                        using (XmlReader element = xmlReader.ReadSubtree())
                        {
                            responses.Add(await PropStat.ParseAsync(element, allProperties));
                        }
                    }
                }
            }

            bool succeeded = false;
            foreach (PropStat response in responses)
            {
                // One OK propstat with a default ItemType is enough to mark the whole response as
                // succeeded.
                if (response.Status == HttpStatus.OK && response.ItemType == default)
                {
                    succeeded = true;
                }
            }

            DavResponse davResponse = new DavResponse(responseDescription, status, responses.ToArray());
            davResponse.href = hrefString;
            davResponse.parsedHref = href;
            // A successfully reported item is located without its trailing slash.
            if (succeeded && davResponse.href.EndsWith(Dav.DavNames.TrailingSlash()))
            {
                // For example, "/dir/" resolves as "/dir" against the request URI; TrimEnd removes
                // every trailing slash, not just one.
                davResponse.parsedHref = new Uri(uri, davResponse.href.TrimEnd('/'));
            }
            return davResponse;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DavResponse"/> class.
        /// </summary>
        /// <param name="responseDescription">Response description.</param>
        /// <param name="status">HTTP status.</param>
        /// <param name="propStats">A collection of property results.</param>
        private DavResponse(string responseDescription, HttpStatus? status, PropStat[] propStats)
        {
            this.Description = responseDescription;
            if (status.HasValue)
            {
                Status = status.Value;
            }
            PropStats = propStats;
        }

        private string href;
        private Uri parsedHref;

        /// <summary>
        /// Gets the hypertext reference (URL).
        /// </summary>
        public Uri GetLocation()
        {
            return this.parsedHref;
        }
    }
}
