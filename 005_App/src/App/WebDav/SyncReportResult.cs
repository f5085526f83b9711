/*
 * Sends a request whose XML body is streamed by RequestBody.WriteBody, then parses the reply into
 * a FolderListing. ReportAsync copies its arguments into a RequestBody, hands WriteBody to the
 * request as its push-stream function, and sets the method and a content type carrying the
 * session's encoding name. A non-success status throws WebDavHttpException before any of the body
 * is read. On success, the whole response is read into a string and passed to
 * FolderListing.LoadAsync together with the request uri.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using GalsaZa.WebDAV.Client;
using GalsaZa.WebDAV.Client.Exceptions;
using WebDavClient.Listing;

namespace App.WebDav;

internal class SyncReportResult : App.Responses.IDavResult
{
    public readonly FolderListing Multistatus;
    private SyncReportResult(FolderListing multistatus) => this.Multistatus = multistatus;
    /// <summary>
    /// Holds the arguments for one request, so WriteBody can read them when the request pushes its
    /// content stream.
    /// </summary>
    private sealed class RequestBody
    {
        public WebDavSession Session;

        public string Href;

        public bool Recursive;

        public Nullable<long> Limit;

        public PropertyName[] RequestedProperties;

        internal async Task WriteBody(Stream output, HttpContent content, TransportContext context)
        {
            // Using the session's ContentEncoding keeps the bytes in line with the charset that
            // ReportAsync appends to ContentType. Async must be true, because XmlWriter's async
            // methods throw otherwise.
            using (XmlWriter writer = XmlWriter.Create(output, new XmlWriterSettings()
            {
                Encoding = this.Session.ContentEncoding,
                Async = true
            }))
            {
                await writer.WriteStartDocumentAsync();
                await writer.WriteStartElementAsync(Dav.DavNames.cC(), Dav.DavNames.cu(), Dav.DavNames.ab());
                await writer.WriteElementStringAsync(Dav.DavNames.cC(), Dav.DavNames.cU(), default(string), this.Href);
                // Recursive picks one of two fixed values for this element.
                await writer.WriteElementStringAsync(Dav.DavNames.cC(), Dav.DavNames.cV(), default(string), this.Recursive ? Dav.DavNames.bw() : Dav.DavNames.c());
                // A null Limit leaves out the whole element with its nested child. A Limit of 100,
                // for example, writes the text "100".
                if (this.Limit.HasValue)
                {
                    await writer.WriteStartElementAsync(Dav.DavNames.cC(), Dav.DavNames.cv(), Dav.DavNames.ab());
                    await writer.WriteElementStringAsync(Dav.DavNames.cC(), Dav.DavNames.cW(), default(string), this.Limit.Value.ToString());
                    await writer.WriteEndElementAsync();
                }
                // Each requested property becomes an empty child of this element. When
                // RequestedProperties is null, the element is still written, just with no
                // children.
                await writer.WriteStartElementAsync("", Dav.DavNames.CE(), Dav.DavNames.ab());
                if (this.RequestedProperties != null)
                {
                    PropertyName[] properties = this.RequestedProperties;
                    int index = 0;
                    while (index < properties.Length)
                    {
                        PropertyName property = properties[index];
                        await writer.WriteStartElementAsync("", property.Name, property.NamespaceUri);
                        await writer.WriteEndElementAsync();
                        index++;
                    }
                }
                // Closes the property element first, then the root element, the reverse of the
                // order in which they were opened.
                await writer.WriteEndElementAsync();
                await writer.WriteEndElementAsync();
                await writer.WriteEndDocumentAsync();
            }
        }
    }

    public static async Task<SyncReportResult> ReportAsync(WebDavSession session, Uri uri, PropertyName[] properties, string href, bool recursive, Nullable<long> limit = null, IDictionary<string, string> headers = null, CancellationToken cancellationToken = default(CancellationToken))
    {
        RequestBody body = new RequestBody();
        body.Session = session;
        body.Href = href;
        body.Recursive = recursive;
        body.Limit = limit;
        body.RequestedProperties = properties;
        // No lock tokens are sent with this request.
        using (IWebRequest request = body.Session.CreateRequest(uri, null, null))
        {
            request.SetPushStreamFunc(new Func<Stream, HttpContent, TransportContext, Task>(body.WriteBody));
            request.AddHeaders(headers);
            request.Method = Dav.DavNames.ch();
            // The encoding's WebName is appended directly to the prefix, so a UTF-8 session adds
            // "utf-8".
            request.ContentType = Dav.DavNames.Ct() + body.Session.ContentEncoding.WebName;
            using (IWebResponse response = await request.GetResponseAsync(cancellationToken))
            {
                HttpStatus status = response.Status;
                if (!status.IsSuccessCode())
                {
                    // No multistatus or inner exception is attached, only the uri, the status and
                    // the method name.
                    throw new WebDavHttpException(App.Responses.LocalizedStrings.LocalizedText21(), uri, default(IMultistatus), response.Status, Dav.DavNames.ch(), default(Exception));
                }
                using (Stream stream = await response.GetResponseStreamAsync())
                {
                    using (StreamReader reader = new StreamReader(stream, response.Encoding))
                    {
                        // The whole body is decoded with the response's encoding and held in
                        // memory before parsing starts.
                        string text = await reader.ReadToEndAsync();
                        return new SyncReportResult(await FolderListing.LoadAsync(text, uri));
                    }
                }
            }
        }
    }
}
