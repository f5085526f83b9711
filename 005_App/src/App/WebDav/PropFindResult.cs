/*
 * Sends a request through a WebDavSession, streams an XML body into it while sending, and parses
 * the reply into a MultistatusResponse held by a PropFindResult. The short overload forwards to
 * the full one with allProperties set to false. RequestContext carries the session, mode and
 * property list to the push-stream callback, which calls WriteRequestBodyAsync. That method writes
 * one root element, and its child depends on the mode.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using App.Responses;
using Dav;
using GalsaZa.WebDAV.Client;

namespace App.WebDav
{
	internal class PropFindResult : IDavResult
	{
		public readonly MultistatusResponse Result;

		private PropFindResult(MultistatusResponse result)
		{
			this.Result = result;
		}

		public static async Task<PropFindResult> FetchPropertiesAsync(WebDavSession session, Uri uri, PropFindMode mode, PropertyName[] properties, Depth depth, IDictionary<string, string> headers = null, CancellationToken cancellationToken = default(CancellationToken))
		{
			// With allProperties false, the reply is parsed as all-properties only when mode is
			// AllProp.
			return await FetchPropertiesAsync(session, uri, mode, properties, depth, false, headers, cancellationToken);
		}

		public static async Task<PropFindResult> FetchPropertiesAsync(WebDavSession session, Uri uri, PropFindMode mode, PropertyName[] properties, Depth depth, bool allProperties, IDictionary<string, string> headers = null, CancellationToken cancellationToken = default(CancellationToken))
		{
			// The push-stream delegate receives only the stream, content and transport context, so
			// the values the body needs travel on this object.
			RequestContext context = new RequestContext();
			context.Session = session;
			context.Mode = mode;
			context.Properties = properties;
			using (IWebRequest request = context.Session.CreateRequest(uri, null, null))
			{
				// The body is not built here; it is written when the transport pulls content from
				// the request.
				request.SetPushStreamFunc(new Func<Stream, HttpContent, TransportContext, Task>(context.WriteContentAsync));
				request.Method = DavNames.cb();
				request.Headers.Add(DavNames.CW(), depth.ToHeaderValue());
				request.AddHeaders(headers);
				// The charset suffix comes from the session's ContentEncoding, which
				// WriteContentAsync also passes to the XML writer, so the declared charset matches
				// the bytes sent.
				request.ContentType = DavNames.Ct() + context.Session.ContentEncoding.WebName;
				using (IWebResponse response = await request.GetResponseAsync(cancellationToken))
				using (Stream stream = await response.GetResponseStreamAsync())
				using (StreamReader reader = new StreamReader(stream, response.Encoding))
				{
					// The flag is true if either input asks for it; for example, Named mode with
					// allProperties true is still parsed as all properties.
					MultistatusResponse result = await MultistatusResponse.LoadAsync(reader, uri, allProperties || context.Mode == PropFindMode.AllProp, context.Session.IIS6SSLSupport);
					return new PropFindResult(result);
				}
			}
		}

		private static async Task WriteRequestBodyAsync(Stream stream, Encoding encoding, PropFindMode mode, PropertyName[] properties)
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Encoding = encoding;
			settings.Async = true;
			using (XmlWriter writer = XmlWriter.Create(stream, settings))
			{
				await writer.WriteStartDocumentAsync();
				await writer.WriteStartElementAsync(DavNames.cC(), DavNames.cc(), DavNames.ab());
				switch (mode)
				{
					case PropFindMode.Named:
						// A Named request with a null or empty list writes a different single
						// element instead of an empty list element.
						if (properties == null || properties.Length == 0)
						{
							await writer.WriteStartElementAsync(string.Empty, DavNames.cD(), DavNames.ab());
							await writer.WriteEndElementAsync();
						}
						else
						{
							await writer.WriteStartElementAsync(string.Empty, DavNames.CE(), DavNames.ab());
							foreach (PropertyName name in properties)
							{
								// Each requested property becomes an empty element carrying only
								// its name and namespace.
								await writer.WriteStartElementAsync(string.Empty, name.Name, name.NamespaceUri);
								await writer.WriteEndElementAsync();
							}
							await writer.WriteEndElementAsync();
						}
						break;
					case PropFindMode.AllProp:
						await writer.WriteStartElementAsync(string.Empty, DavNames.cd(), DavNames.ab());
						await writer.WriteEndElementAsync();
						break;
				}
				// For a mode value outside the two cases, the root element is closed with no
				// child.
				await writer.WriteEndElementAsync();
				await writer.WriteEndDocumentAsync();
			}
		}

		public enum PropFindMode
		{
			Named = 0,

			AllProp = 1
		}

		private sealed class RequestContext
		{
			public WebDavSession Session;

			public PropFindMode Mode;

			public PropertyName[] Properties;

			public RequestContext()
			{
			}

			internal async Task WriteContentAsync(Stream stream, HttpContent content, TransportContext context)
			{
				await WriteRequestBodyAsync(stream, this.Session.ContentEncoding, this.Mode, this.Properties);
			}
		}
	}
}
