using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.IO;
using System.Xml;

using GalsaZa.WebDAV.Client;
using Dav;

namespace App.Responses
{
	/// <summary>
	/// Represents WebDAV propstat element.
	/// </summary>
	/// <remarks>
	/// WebDAV response XML returned by WebDAV server in a 207 Multi-Status response. 
	/// The element contains one or more DAV: prop elements containing property information specific to 
	/// a particular DAV: href response child element.
	/// </remarks>
	/// <seealso cref="https://tools.ietf.org/html/rfc2518#section-12.9.1.2"> RFC 2518, section 12.9.1.2</seealso>
	/// <seealso cref="https://tools.ietf.org/html/rfc2518#section-12.25"> RFC 2518, section 12.25</seealso>
	internal class PropStat
	{
		/// <summary>
		/// Gets collection of properties dictionary as a dictionary where key - property name, value property itself.
		/// </summary>
		public readonly Dictionary<PropertyName, Property> propertyMap = new Dictionary<PropertyName, Property>();

		/// <summary>
		/// Gets collection of properties as an array.
		/// </summary>
		public Property[] Properties { get; private set; }

		/// <summary>
		/// Gets the description the server gave for this status.
		/// </summary>
		public string Description { get; private set; }

		/// <summary>
		/// Gets WebDAV response HTTP server status code and description.
		/// </summary>
		/// <example>
		/// <code lang="XML" escaped="true">
		/// <![CDATA[
		///	[Description]<br />
		///	Contains WebDAV response HTTP server status code and description in XML element format.<br />
		///	[Example]<br />
		///	<HTTPVersion> <StatusCode> <ReasonPhrase><br />
		///	1.1 403 Forbidden
		///	]]>
		/// </code>
		/// </example>
		public HttpStatus Status { get; private set; }

		/// <summary>
		/// Gets item type.
		/// </summary>
		public ItemType ItemType { get; private set; }

		/// <summary>
		/// Gets item display name.
		/// </summary>
		public string DisplayName { get; private set; }

		/// <summary>
		/// Gets item last modification date.
		/// </summary>
		public DateTime LastModified { get; private set; }

		/// <summary>
		/// Gets item creation date.
		/// </summary>
		public DateTime CreationDate { get; private set; }

		/// <summary>
		/// Gets item contents type.
		/// </summary>
		public string ContentType { get; private set; }

		/// <summary>
		/// Gets item content length.
		/// </summary>
		public long ContentLength { get; private set; }

		/// <summary>
		/// Gets value indicating whether content length was returned by the server.
		/// </summary>
		public bool HasContent { get; private set; }

		/// <summary>
		/// Gets item e-tag.
		/// </summary>
		public string ETag { get; private set; }

		/// <summary>
		/// Gets item owner.
		/// </summary>
		public string Owner { get; private set; }

		/// <summary>
		/// Gets instance of response class from XML WebDAV response.
		/// </summary>
		/// <param name="reader">XML reader positioned at DAV:response element.</param>
		/// <param name="allProperties">Specifies whether all properties are read as generic properties.</param>
		public static async Task<PropStat> ParseAsync(XmlReader reader, bool allProperties)
		{
			PropStat response = new PropStat();
			// XML properties.
			List<Property> properties = new List<Property>();
			await reader.MoveToContentAsync();
			while (await reader.ReadAsync())
			{
				// Only elements in the DAV namespace are handled, and the namespace is compared
				// ignoring case; elements of any other namespace and all non-element nodes are
				// skipped.
				if (reader.NodeType != XmlNodeType.Element || string.Compare(reader.NamespaceURI, DavNames.ab(), StringComparison.OrdinalIgnoreCase) != 0)
				{
					continue;
				}
				string localName = reader.LocalName.ToLower();
				if (localName == DavNames.Cd())
				{
					response.Description = reader.ReadString();
				}
				else if (localName == DavNames.M())
				{
					response.Status = HttpStatus.Parse(reader.ReadString());
				}
				else if (localName == DavNames.CE())
				{
					// Reading through a subtree keeps the inner loops from moving the outer reader
					// past the end of this element.
					using (XmlReader propstatReader = reader.ReadSubtree())
					{
						propstatReader.MoveToContent();
						while (await propstatReader.ReadAsync())
						{
							if (propstatReader.NodeType != XmlNodeType.Element)
							{
								continue;
							}
							// Each child element is read through its own subtree, so a property
							// that is not consumed is skipped as a whole when this reader is
							// disposed.
							using (XmlReader propReader = propstatReader.ReadSubtree())
							{
								propReader.MoveToContent();
								// When allProperties is true, or the property is outside the DAV
								// namespace, the known-property checks are bypassed and every
								// property falls through to the generic store.
								if (!allProperties && propReader.NamespaceURI == DavNames.ab())
								{
									string propertyName = propReader.LocalName.ToLower();
									// DAV properties.
									if (propertyName == DavNames.bH())
									{
										response.DisplayName = propReader.ReadString().Trim();
										// Properties handled here return early and are never added
										// to propertyMap or Properties.
										continue;
									}
									if (propertyName == DavNames.bG())
									{
										string lastModifiedDate = propReader.ReadString();
										// An empty value becomes DateTime.MinValue. Any other text
										// goes to DateTime.Parse with the current culture and
										// throws if it cannot be read.
										response.LastModified = string.IsNullOrEmpty(lastModifiedDate) ? DateTime.MinValue : DateTime.Parse(lastModifiedDate);
										continue;
									}
									if (propertyName == DavNames.bJ())
									{
										string creationDate = propReader.ReadString();
										response.CreationDate = string.IsNullOrEmpty(creationDate) ? DateTime.MinValue : DateTime.Parse(creationDate);
										continue;
									}
									if (propertyName == DavNames.bh())
									{
										string contentLength = propReader.ReadString();
										// An empty or missing value gives length 0 with HasContent
										// false, which is how a zero length from the server can be
										// told apart from no length. A value that is not a number
										// makes long.Parse throw, and the exception leaves this
										// method.
										response.ContentLength = string.IsNullOrEmpty(contentLength) ? (long)0 : long.Parse(contentLength);
										response.HasContent = string.IsNullOrEmpty(contentLength) ? false : true;
										continue;
									}
									if (propertyName == DavNames.bI())
									{
										response.ContentType = propReader.ReadString();
										continue;
									}
									if (propertyName == DavNames.bk())
									{
										// Read resource type node and find out if item is file or folder.
										using (XmlReader resourceTypeReader = propReader.ReadSubtree())
										{
											resourceTypeReader.MoveToContent();
											// Moves to the first child element of the resource
											// type, if any. An empty resource type leaves the
											// reader on no child element, so the item is treated
											// as a file.
											while (await resourceTypeReader.ReadAsync())
											{
												if (resourceTypeReader.NodeType == XmlNodeType.Element) { break; }
											}
											// This name is compared as it stands, without lowering
											// its case, unlike the property names above.
											if (resourceTypeReader.LocalName == DavNames.Ce())
											{
												response.ItemType = ItemType.Folder;
											}
											else if (resourceTypeReader.LocalName == DavNames.bm())
											{
												response.ItemType = ItemType.VersionHistory;
											}
											else
											{
												response.ItemType = ItemType.File;
											}
										}
										continue;
									}
									if (propertyName == DavNames.bN())
									{
										response.ETag = propReader.ReadString().Trim();
										continue;
									}
									if (propertyName == DavNames.bi())
									{
										response.Owner = propReader.ReadString().Trim();
										continue;
									}
								}

								// All other properties are stored as generic properties.
								string lowerLocalName = propReader.LocalName.ToLower();
								Property extendedProperty;
								if (lowerLocalName == DavNames.bn()
									|| lowerLocalName == DavNames.bm()
									|| lowerLocalName == DavNames.bd()
									|| lowerLocalName == DavNames.bK()
									|| lowerLocalName == DavNames.bF()
									|| lowerLocalName == DavNames.bl()
									|| lowerLocalName == DavNames.bj()
									|| lowerLocalName == DavNames.bM()
									|| lowerLocalName == DavNames.bL())
								{
									// These properties keep their inner XML rather than flattened
									// text, since their values are nested elements.
									extendedProperty = new Property(propReader.LocalName, propReader.NamespaceURI, propReader.ReadInnerXml());
								}
								else
								{
									extendedProperty = new Property(propReader.LocalName, propReader.NamespaceURI, propReader.ReadString().Trim());
								}
								if (!response.propertyMap.ContainsKey(extendedProperty.Name))
								{
									response.propertyMap.Add(extendedProperty.Name, extendedProperty);
								}
								else
								{
									// A repeated property name appends its text to the first entry
									// in propertyMap, but the repeat is still added to Properties
									// below, so the array can hold both entries.
									response.propertyMap[extendedProperty.Name].StringValue += extendedProperty.StringValue; // Multi-valued property.
								}
								properties.Add(extendedProperty);
							}
						}
					}
				}
			}
			// Properties keeps every generic property in the order it was read.
			response.Properties = properties.ToArray();
			return response;
		}
	}
}
