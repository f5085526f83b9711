using App.Responses;
using GalsaZa.WebDAV.Client;
using GalsaZa.WebDAV.Client.Exceptions;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;

namespace App.WebDav
{
    /// <summary>
    /// PROPFIND request result.
    /// </summary>
    /// <seealso href="http://www.webdav.org/specs/rfc2518.html#METHOD_PROPFIND" />
    internal class NamedPropFindResult : IDavResult
    {
        /// <summary>
        /// Parsed server response.
        /// </summary>
        public readonly MultistatusResponse Multistatus;

        /// <summary>
        /// Initializes a new instance of the <see cref="NamedPropFindResult" /> class.
        /// </summary>
        /// <param name="multistatus">Parsed server response.</param>
        private NamedPropFindResult(MultistatusResponse multistatus)
        {
            Multistatus = multistatus;
        }

        /// <summary>
        /// Sends a PROPFIND request.
        /// </summary>
        /// <param name="webSession">Session object that is using this request.</param>
        /// <param name="uri">The request URL.</param>
        /// <param name="selectProperties">Names of properties to find.</param>
        /// <param name="headers">A collection of headers to add to request once created.</param>
        /// <param name="cancellationToken">The token to monitor for cancellation requests.</param>
        /// <returns>Task that on completion returns the parsed response.</returns>
        public static async Task<NamedPropFindResult> FetchPropertiesAsync(WebDavSession webSession, Uri uri, PropertyName[] selectProperties, IDictionary<string, string> headers = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            // The request is disposed when this block ends, so the body writer and the response
            // must both complete inside it.
            using (IWebRequest request = webSession.CreateRequest(uri, null, null))
            {
                // The body is produced lazily when the request stream is pushed, so the property
                // list is read at send time, not at registration.
                request.SetPushStreamFunc(async (stream, content, context) =>
                {
                    XmlWriterSettings settings = new XmlWriterSettings();
                    // The writer encoding must match the charset named in ContentType below, since
                    // both come from the session's ContentEncoding.
                    settings.Encoding = webSession.ContentEncoding;
                    // Async must be enabled, because XmlWriter throws on the Async write methods
                    // otherwise.
                    settings.Async = true;
                    using (XmlWriter writer = XmlWriter.Create(stream, settings))
                    {
                        await writer.WriteStartDocumentAsync();
                        await writer.WriteStartElementAsync(Dav.DavNames.Prefix(), Dav.DavNames.PropFind(), Dav.DavNames.Namespace());
                        await writer.WriteStartElementAsync(string.Empty, Dav.DavNames.Prop(), Dav.DavNames.Namespace());

                        // An empty selectProperties array yields an empty prop element; a null
                        // array throws here during the push.
                        foreach (PropertyName prop in selectProperties)
                        {
                            // An empty prefix lets the writer declare each property's namespace as
                            // a default namespace on its own element.
                            await writer.WriteStartElementAsync(string.Empty, prop.Name, prop.NamespaceUri);
                            await writer.WriteEndElementAsync();
                        }

                        // Closes the prop element, then propfind, in reverse order of opening.
                        await writer.WriteEndElementAsync();
                        await writer.WriteEndElementAsync();
                        await writer.WriteEndDocumentAsync();
                    }
                });
                request.AddHeaders(headers);
                request.Method = Dav.DavNames.PropFindMethod();
                // The content type is the XML type followed directly by the encoding's web name,
                // for example "utf-8".
                request.ContentType = Dav.DavNames.XmlContentType() + webSession.ContentEncoding.WebName;

                using (IWebResponse response = await request.GetResponseAsync(cancellationToken))
                {
                    HttpStatus status = response.Status;
                    // Any non-success status becomes a WebDavHttpException before the body is
                    // read.
                    if (!status.IsOk())
                    {
                        throw new WebDavHttpException(LocalizedStrings.LocalizedText21(), uri, null, response.Status, Dav.DavNames.PropFindMethod(), null);
                    }

                    using (Stream stream = await response.GetResponseStreamAsync())
                    using (StreamReader reader = new StreamReader(stream, response.Encoding))
                    {
                        // The whole reply is buffered as a string before parsing, so memory grows
                        // with the size of the reply.
                        string text = await reader.ReadToEndAsync();
                        return new NamedPropFindResult(await MultistatusResponse.LoadAsync(text, uri));
                    }
                }
            }
        }
    }
}
