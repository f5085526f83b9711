#pragma warning disable 1591

using System;
using System.Net.Http;
using App.Responses;
using GalsaZa.WebDAV.Client;

namespace App.WebDav
{
    /// <summary>
    /// Represents a Multi Status response received from the WebDAV server. 
    /// </summary>
    internal class MultistatusDocument : IMultistatus
    {
        /// <summary>
        /// Gets a human-readable description for the status code returned with the response, 
        /// or <c>null</c>.
        /// </summary>
        public string Description
        {
            get
            {
                return m_description;
            }
        }

        /// <summary>
        /// A human-readable description for the status code returned with the response.
        /// </summary>
        private string m_description;

        /// <summary>
        /// Gets an array of Response object describing the status of each individual resource
        /// in this Multi Status response.
        /// </summary>
        public IMultistatusResponse[] Responses
        {
            get
            {
                // Returns a fresh empty array rather than null, so callers can enumerate without a
                // null check. Each call with no responses allocates a new array.
                if (m_responses == null)
                    return new IMultistatusResponse[] { };

                return m_responses;
            }
        }

        /// <summary>
        /// Describes the status of each individual resource contained in this Multi Status element.
        /// </summary>
        private IMultistatusResponse[] m_responses;

        /// <summary>
        /// Initializes a new instance of the <see cref="MultistatusDocument"/> class.
        /// </summary>
        public MultistatusDocument()
        {
            this.m_description = null;
            this.m_responses = null;

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MultistatusDocument"/> class from the XML.
        /// </summary>
        /// <param name="xMultistatus">XML parsed from the multistatus content of the response.</param>
        public MultistatusDocument(MultistatusResponse xMultistatus)
        {
            // The document's Description is taken from the result's Description.
            this.m_description = xMultistatus.Description;

            // Parse Multistatus responses.
            this.m_responses = new IMultistatusResponse[xMultistatus.Responses.Count];
            // Index into the pre-sized array. It ends equal to Responses.Count once every item is
            // filled.
            int i = 0;
            foreach (DavResponse xResponse in xMultistatus.Responses)
            {
                ResponseItem response = new ResponseItem(xResponse);
                // Order follows enumeration of Responses. The array length is fixed from Count first,
                // so Count and the enumeration must agree or the write overflows or leaves null
                // slots.
                m_responses[i++] = response;
            }
        }
    }

    /// <summary>
    /// Represents the status of a single resource in a Multi Status response.
    /// </summary>
    internal class ResponseItem : IMultistatusResponse
    {
        private Uri href;

        private string description;

        private HttpStatus status;

        /// <summary>
        /// Absolute URI to a resource.
        /// </summary>
        public Uri Href
        {
            get
            {
                return href;
            }
        }

        /// <summary>
        /// A human-readable explanation for the status code.
        /// </summary>
        public string Description
        {
            get
            {
                return description;
            }
        }

        /// <summary>
        /// Resource status. The last non-OK status of its property groups, if any.
        /// </summary>
        public HttpStatus Status
        {
            get
            {
                return status;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ResponseItem"/> class.
        /// </summary>
        /// <param name="xResponse">Parsed response element.</param>
        public ResponseItem(DavResponse xResponse)
        {
            this.href = xResponse.GetLocation();
            this.description = xResponse.Description;
            this.status = xResponse.Status;
            foreach (App.Responses.PropStat xPropstat in xResponse.PropStats)
            {
                // Each non-OK propstat overwrites the status, so the last non-OK one wins. For
                // example, OK, then 403, then 404 gives 404.
                if (xPropstat.Status != HttpStatus.OK)
                {
                    this.status = xPropstat.Status;
                }
            }
        }
    }
}
