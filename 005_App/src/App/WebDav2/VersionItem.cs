/*
 * Represents a DeltaV version resource as a WebDavFile that is filled only from PROPFIND
 * responses. GetVersionAsync fetches one href at depth zero and builds versions through
 * AddVersions, returning the first. GetVersionUrisAsync pulls the href values out of a serialized
 * version-set property.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml;
using App.Responses;
using GalsaZa.WebDAV.Client;

namespace App.WebDav2
{
    /// <summary>
    /// One version of a file (DeltaV version resource).
    /// </summary>
    [Serializable]
    internal class VersionItem : WebDavFile, IVersion
    {
        /// <summary>
        /// Properties requested for each version.
        /// </summary>
        internal static readonly PropertyName[] VersionProperties = WebDavPropertyNames.AllProperties.ToArray();

        /// <summary>
        /// All base fields start empty, and SetFromResponseAsync fills them from a response.
        /// </summary>
        private VersionItem(WebDavSession session, Uri href) : base(session, href, default, null, default, null, null)
        {
        }

        /// <summary>
        /// Reads the hrefs listed in a version-set property.
        /// </summary>
        internal static async Task<List<Uri>> GetVersionUrisAsync(Property property)
        {
            List<Uri> uris = new List<Uri>();
            // The property is serialized to XML text and read again, so every href element inside
            // it is found at any nesting depth.
            using (StringReader stringReader = new StringReader(await property.SerializeAsync()))
            using (XmlReader reader = XmlReader.Create(stringReader, Constants.XmlReaderSettings))
            {
                while (await reader.ReadAsync())
                {
                    // Matching uses the local name, ignoring prefix and case, and a relative href
                    // such as "/v/1" stays a relative Uri.
                    if (reader.NodeType == XmlNodeType.Element && string.Equals(reader.LocalName, XmlElementNames.Href, StringComparison.OrdinalIgnoreCase))
                        uris.Add(new Uri(reader.ReadString().Trim(), UriKind.RelativeOrAbsolute));
                }
            }
            return uris;
        }

        /// <summary>
        /// Adds one version per response of a PROPFIND reply.
        /// </summary>
        internal static void AddVersions(List<IVersion> versions, MultistatusResponse multistatus, WebDavSession session)
        {
            foreach (DavResponse response in multistatus.Responses)
            {
                VersionItem version = new VersionItem(session, response.GetLocation());
                // This blocks on the async setter so the method stays synchronous, and each
                // response yields one version in reply order.
                version.SetFromResponseAsync(response).GetAwaiter().GetResult();
                versions.Add(version);
            }
        }

        internal static async Task<IVersion> GetVersionAsync(WebDavSession session, Uri href)
        {
            List<IVersion> versions = new List<IVersion>();
            AddVersions(versions, (await App.WebDav.PropFindResult.FetchPropertiesAsync(session, href, App.WebDav.PropFindResult.PropFindMode.Named, VersionProperties, Depth.Zero)).Result, session);
            // Returns null when the reply holds no response.
            return versions.FirstOrDefault();
        }
    }
}
