/*
 * Builds an XML property-update body, sends it through a WebDavSession request and wraps the
 * parsed multistatus reply. UpdatePropertiesAsync creates the request, hands WriteRequestXmlAsync
 * to it as the body writer, sets method and content type, then reads the whole response as text
 * and passes it to MultistatusResponse.LoadAsync. WriteRequestXmlAsync writes the values section
 * and the names section only when HasNonNullItems finds a non-null entry in the matching array.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using GalsaZa.WebDAV.Client;
using App.Responses;
using Dav;

namespace App.WebDav
{
	/// <summary>
	/// Sends a property update request and holds the parsed server response.
	/// </summary>
	internal class PropPatchResult : global::App.Responses.IDavResult
	{
		/// <summary>
		/// Gets the parsed response document.
		/// </summary>
		public readonly MultistatusResponse Document;

		/// <summary>
		/// Private, so instances come only from UpdatePropertiesAsync after a reply has been
		/// parsed.
		/// </summary>
		private PropPatchResult(MultistatusResponse document)
		{
			Document = document;
		}

		/// <summary>
		/// Sends the update and parses the reply. A null or empty lock token sends no lock header;
		/// otherwise the token is paired with the same uri.
		/// </summary>
		public static async System.Threading.Tasks.Task<PropPatchResult> UpdatePropertiesAsync(WebDavSession session, Uri uri, Property[] properties, PropertyName[] propNames, string lockToken
			, CancellationToken cancellationToken = default)
		{
			using IWebRequest request = session.CreateRequest(uri, string.IsNullOrEmpty(lockToken) ? null : new LockUriTokenPair[] { new LockUriTokenPair(uri, lockToken) }, null);

			// The body is produced by this callback with the session's ContentEncoding, so its
			// bytes match the charset added to the content type below.
			request.SetPushStreamFunc(async (stream, content, transportContext) =>
			{
				await WriteRequestXmlAsync(stream, session.ContentEncoding, properties, propNames);
			});

			request.Method = DavNames.PropFindMethod();
			// The charset is the encoding's WebName, so a UTF-8 session yields the prefix followed
			// by "utf-8".
			request.ContentType = DavNames.ContentTypePrefix() + session.ContentEncoding.WebName;

			using IWebResponse response = await request.GetResponseAsync(cancellationToken);
			using Stream stream = await response.GetResponseStreamAsync();
			using StreamReader sr = new StreamReader(stream, response.Encoding);

			// The reply is decoded with the response's own encoding and read fully into a string
			// before parsing; the request uri goes to LoadAsync with it.
			return new PropPatchResult(await MultistatusResponse.LoadAsync(await sr.ReadToEndAsync(), uri));
		}

		private static async Task WriteRequestXmlAsync(Stream requestStream, Encoding encoding, Property[] properties, PropertyName[] propNames)
		{
			using XmlWriter xmlWriter = XmlWriter.Create(requestStream, new XmlWriterSettings
			{
				Encoding = encoding,
				Async = true
			});
			await xmlWriter.WriteStartDocumentAsync();
			// Both sections nest inside this root, which is closed only after the names section.
			await xmlWriter.WriteStartElementAsync(DavNames.DavPrefix(), DavNames.RootElement(), DavNames.DavNamespace());

			// An array holding only nulls is skipped entirely, so properties = {null, null} writes
			// no empty values wrapper.
			if (PropPatchResult.HasNonNullItems(properties))
			{
				await xmlWriter.WriteStartElementAsync(string.Empty, DavNames.PropertyValuesElement(), DavNames.DavNamespace());
				await xmlWriter.WriteStartElementAsync(string.Empty, DavNames.PropElement(), DavNames.DavNamespace());
				Property[] array = properties;
				foreach (Property property in array)
				{
					if (property != null)
					{
						// The empty prefix with the property's own namespace makes each property
						// an element named by its PropertyName.
						await xmlWriter.WriteStartElementAsync(string.Empty, property.Name.Name, property.Name.NamespaceUri);
						// For StandardProperty01 with a non-empty value, the value becomes the
						// local name of an empty child element in the DAV namespace instead of
						// text.
						if (property.Name == WebDavPropertyNames.StandardProperty01 && !string.IsNullOrEmpty(property.StringValue))
						{
							await xmlWriter.WriteElementStringAsync(string.Empty, property.StringValue, DavNames.DavNamespace(), null);
						}
						else if (property.StringValue.Contains(DavNames.XmlSpecialChar1()) || property.StringValue.Contains(DavNames.XmlSpecialChar2()) || property.StringValue.Contains(DavNames.XmlSpecialChar3()))
						{
							await xmlWriter.WriteCDataAsync(property.StringValue);
						}
						else
						{
							xmlWriter.WriteValue(property.StringValue);
						}

						await xmlWriter.WriteEndElementAsync();
					}
				}
				// Closes prop, then the values wrapper, in reverse order of opening.
				await xmlWriter.WriteEndElementAsync();
				await xmlWriter.WriteEndElementAsync();
			}

			if (PropPatchResult.HasNonNullItems(propNames))
			{
				await xmlWriter.WriteStartElementAsync(string.Empty, DavNames.PropertyNamesElement(), DavNames.DavNamespace());
				await xmlWriter.WriteStartElementAsync(string.Empty, DavNames.PropElement(), DavNames.DavNamespace());
				PropertyName[] array = propNames;
				foreach (PropertyName propertyName in array)
				{
					if (propertyName != null)
					{
						// Names are written as empty elements, with no value content.
						await xmlWriter.WriteStartElementAsync(string.Empty, propertyName.Name, propertyName.NamespaceUri);
						await xmlWriter.WriteEndElementAsync();
					}
				}
				await xmlWriter.WriteEndElementAsync();
				await xmlWriter.WriteEndElementAsync();
			}

			await xmlWriter.WriteEndElementAsync();
			await xmlWriter.WriteEndDocumentAsync();
		}

		/// <summary>
		/// Takes object[] so both Property[] and PropertyName[] can be passed through array
		/// covariance; it returns true at the first non-null entry and false for a null or empty
		/// array.
		/// </summary>
		private static bool HasNonNullItems(object[] arr)
		{
			if (arr == null)
			{
				return false;
			}
			if (arr.Length == 0)
			{
				return false;
			}

			foreach (object val in arr)
			{
				if (val != null)
				{
					return true;
				}
			}
			return false;
		}
	}
}
