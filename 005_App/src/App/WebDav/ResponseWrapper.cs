namespace App.WebDav
{
    using System.IO;
    using System.Linq;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Text;
    using System.Threading.Tasks;
    using GalsaZa.WebDAV.Client;
    using App.Responses;

    /// <summary>
    /// Represents response from WebDAV HTTP server.
    /// </summary>
    internal class ResponseWrapper : IWebResponse
    {
        /// <summary>
        /// Set once by Dispose(bool) so that repeated Dispose calls release the message only once.
        /// </summary>
        private bool disposed = false;

        private readonly HttpResponseMessage responseMessage;

        /// <summary>
        /// Initializes a new instance of the <see cref="App.WebDav.ResponseWrapper"/> class.
        /// </summary>
        /// <param name="responseMessage">Response message.</param>
        public ResponseWrapper(HttpResponseMessage responseMessage)
        {
            // The wrapper takes ownership of the message. Disposing the wrapper disposes it.
            this.responseMessage = responseMessage;
        }

        /// <summary>
        /// Gets headers returned by server.
        /// </summary>
        /// <value>Headers collection.</value>
        public HttpResponseHeaders Headers
        {
            get
            {
                return responseMessage.Headers;
            }
        }

        /// <summary>
        /// Returns value of a single header.
        /// </summary>
        /// <returns>The header value.</returns>
        /// <param name="key">Header name to get.</param>
        public string GetHeaderValue(string key)
        {
            try
            {
                // HttpHeaders.GetValues throws when the name is absent, so the catch below stands
                // for "not found". Only the first value is returned when the header repeats.
                string[] headers = Headers.GetValues(key).ToArray();
                if (headers.Length > 0)
                    return headers[0];
            }
            catch { } // Header not present in response.
            // Reached when the name is missing from the response headers. Content headers are
            // tried next.
            try
            {
                // Content headers such as Content-Type are kept apart from response headers.
                if (responseMessage.Content != null)
                {
                    // Content headers such as Content-Type and Content-Length live here, so they
                    // would never be found in the response headers.
                    string[] headers = responseMessage.Content.Headers.GetValues(key).ToArray();
                    if (headers.Length > 0)
                        return headers[0];
                }
            }
            catch { } // Header not present in content.
            // A null result means the header is in neither collection. An empty value also yields
            // null, because of the length check.
            return null;
        }

        /// <summary>
        /// Asynchronously retrieves response stream.
        /// </summary>
        /// <returns>A task that represents the asynchronous operation.</returns>
        public async Task<Stream> GetResponseStreamAsync()
        {
            // Content is not null-checked here. The caller disposes the returned stream or the
            // wrapper.
            return await responseMessage.Content.ReadAsStreamAsync();
        }

        /// <summary>
        /// Response status.
        /// </summary>
        /// <value>Status code.</value>
        public HttpStatus Status
        {
            get
            {
                // A new HttpStatus is built on each read, pairing the numeric code with the
                // server's reason phrase, which may be null.
                return new HttpStatus((int)responseMessage.StatusCode, responseMessage.ReasonPhrase);
            }
        }

        /// <summary>
        /// Gets charset from the Content-Type header.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public Encoding Encoding
        {
            get
            {
                string sContentType = GetHeaderValue(Constants.ContentType);
                if (!string.IsNullOrEmpty(sContentType))
                {
                    // The match ignores case. The value is taken from 8 characters past the start
                    // of the match through the end of the header, then quotes are stripped from
                    // both ends. For example, "text/xml; charset=\"utf-8\"" gives utf-8 when the
                    // marker is 8 characters long.
                    int idx = sContentType.IndexOf(ContentHelper.GetEncodingString(), System.StringComparison.InvariantCultureIgnoreCase);
                    if (idx > -1)
                    {
                        // Encoding.GetEncoding throws when the name is unknown to the runtime.
                        // Anything after the name, such as another parameter, stays in the string
                        // it receives.
                        return Encoding.GetEncoding(sContentType.Substring(idx + 8).Trim('"'));
                    }
                }
                // UTF-8 is used when there is no Content-Type header or it has no charset.
                return System.Text.Encoding.UTF8;
            }
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected virtual void Dispose(bool disposing)
        {
            // Guards against double disposal. A disposing value of false releases nothing, because
            // the wrapper holds no unmanaged state of its own.
            if (!disposed)
            {
                if (disposing)
                {
                    this.responseMessage.Dispose();
                }

                disposed = true;
            }
        }

        /// <summary>
        /// Releases all resource used by the <see cref="App.WebDav.ResponseWrapper"/> object.
        /// </summary>
        /// <remarks>Call Dispose() when you are finished using the <see cref="App.WebDav.ResponseWrapper"/>. The Dispose() method leaves the <see cref="App.WebDav.ResponseWrapper"/> in an unusable state. After calling Dispose(), you must release all references to the <see cref="App.WebDav.ResponseWrapper"/> so the garbage collector can reclaim the memory that the <see cref="App.WebDav.ResponseWrapper"/> was occupying.</remarks>
        public void Dispose()
        {
            // Disposes the response message, which also releases its content stream.
            this.Dispose(true);

            // Take yourself off the Finalization queue 
            // to prevent finalization code for this object
            // from executing a second time.
            System.GC.SuppressFinalize(this);
        }

    }

}
