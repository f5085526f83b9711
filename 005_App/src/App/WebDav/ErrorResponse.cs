using System.IO;
using System.Threading.Tasks;
using GalsaZa.WebDAV.Client;

namespace App.WebDav
{
    /// <summary>
    /// HTTP Response.
    /// </summary>
    internal class ErrorResponse : App.Responses.IResponse
    {
        public readonly string StatusDescription;

        public readonly HttpStatus Status;
        /// <summary>
        /// IWebResponse.
        /// </summary>
        IWebResponse response;

        /// <summary>
        /// Set only in the constructor; null or empty whenever the server sent no Content-Type
        /// header.
        /// </summary>
        private string contentType;

        /// <summary>
        /// Represents an HTTP response.
        /// </summary>
        /// <param name="response">IWebResponse.</param>
        public ErrorResponse(IWebResponse response)
        {
            this.Status = response.Status;
            // The description is copied at construction so it stays fixed even if the reply
            // changes later.
            this.StatusDescription = this.Status.Description;

            // It is required to read and store locally all the response headers, 
            // so it is possible to read them in parallel.
            this.response = response;
            // Content-Type is read once here and kept, so ContentType never touches the underlying
            // response and can be read in parallel with the body stream.
            this.contentType = response.GetHeaderValue(Dav.DavNames.ContentType());
        }

        /// <summary>
        /// Gets the response stream with server response.
        /// </summary>
        /// <returns>A response stream with server response.</returns>
        public async Task<Stream> OpenStreamAsync() => await this.response.GetResponseStreamAsync();

        /// <summary>
        /// Gets the value of the Content-Type response header.
        /// </summary>
        public string ContentType => this.contentType;
    }
}
