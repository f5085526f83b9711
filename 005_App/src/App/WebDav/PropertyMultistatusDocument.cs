#pragma warning disable 1591

using System;
using System.Collections.Generic;
using App.Responses;
using App.WebDav2;
using GalsaZa.WebDAV.Client;

namespace App.WebDav
{
    /// <summary>
    /// Represents a Multi Status response caused by a property which value raised the error. 
    /// </summary>
    internal class PropertyMultistatusDocument : IMultistatus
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
        /// Initializes a new instance of the <see cref="PropertyMultistatusDocument"/> class from the XML.
        /// </summary>
        /// <param name="xMultistatus">XML parsed from the multistatus content of the response.</param>
        public PropertyMultistatusDocument(MultistatusResponse xMultistatus)
        {
            m_description = xMultistatus.Description;

            // Parse Multistatus responses.
            List<IMultistatusResponse> l = new List<IMultistatusResponse>();
            // Produces one flat entry per property, not per resource. For example, 2 resources
            // with 3 properties each in one propstat give 6 entries.
            foreach (DavResponse xResponse in xMultistatus.Responses)
            {
                foreach (App.Responses.PropStat xPropstat in xResponse.PropStats)
                {
                    foreach (Property property in xPropstat.Properties)
                    {
                        // The propstat's Description is preferred. The response Description is
                        // used only when the propstat's is null.
                        PropertyResponse response = new PropertyResponse(xResponse.GetLocation(), xPropstat.Description ?? xResponse.Description, xPropstat.Status, property.Name);
                        l.Add(response);
                    }
                }
            }

            // Always non-null after this constructor, so the null branch in Responses applies only
            // if the field is otherwise unset.
            m_responses = l.ToArray();
        }
    }
}

namespace App.WebDav2
{
    /// <summary>
    /// Represents a response to a PROPFIND status of a property or a single element with an error 
    /// that can be returned by a WebDAV or WebDAV-DeltaV method.
    /// </summary>
    internal class PropertyResponse : IPropertyMultistatusResponse, IMultistatusResponse
    {
        /// <summary>
        /// Name of the property.
        /// </summary>
        public PropertyName PropertyName
        {
            get
            {
                return m_propertyName;
            }
        }
        private PropertyName m_propertyName;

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
        /// Absolute URI to a resource.
        /// </summary>
        private Uri href;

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
        /// A human-readable explanation for the status code.
        /// </summary>
        private string description;

        /// <summary>
        /// Property status.
        /// </summary>
        public HttpStatus Status
        {
            get
            {
                return status;
            }
        }
        /// <summary>
        /// Property status.
        /// </summary>
        private HttpStatus status;

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyResponse"/> class.
        /// </summary>
        /// <param name="href">Absolute URI.</param>
        /// <param name="description">Human readable description for the status code returned 
        /// with the response.</param>
        /// <param name="status">Status of the command as HTTP Status-Line (see RFC2616 Section 6.1),
        /// for example "Status: HTTP/1.1 200 OK".</param>
        /// <param name="name">Property name.</param>
        public PropertyResponse(Uri href, string description, HttpStatus status, PropertyName name)
        {
            this.href = href;
            this.description = description;
            this.status = status;
            // All fields are set once here and have no setters, so an instance is read-only after
            // construction.
            this.m_propertyName = name;
        }
    }
}
