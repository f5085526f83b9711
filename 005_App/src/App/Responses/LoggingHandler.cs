/*
 * Wraps an HTTP message handler so that each request passing through it is written to the
 * session's WebDAV log. SendAsync logs a begin marker and the request, forwards the request to the
 * inner handler, then logs the response and an end marker. Start lines and headers go out at Info
 * level. Bodies go out at Debug level, except for two method names taken from DavNames.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Dav;
using GalsaZa.WebDAV.Client;
using GalsaZa.WebDAV.Client.Logger;

namespace App.Responses
{
    /// <summary>
    /// Used as a link in an HttpClient handler chain; every call is passed on to the handler given
    /// to the constructor.
    /// </summary>
    internal class LoggingHandler : DelegatingHandler
    {
        /// <summary>
        /// Receives every log message this handler writes; it is set once in the constructor.
        /// </summary>
        private ISession session;

        public LoggingHandler(ISession session, HttpMessageHandler innerHandler) : base(innerHandler)
        {
            this.session = session;
        }

        /// <summary>
        /// If the inner handler throws, the response and the end marker are never logged, and the
        /// exception reaches the caller.
        /// </summary>
        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            LogBeginRequest();
            await LogRequestAsync(request);
            HttpResponseMessage response = await base.SendAsync(request, cancellationToken);
            await LogResponseAsync(request, response);
            LogEndRequest();
            return response;
        }

        private void LogBeginRequest()
        {
            this.session.LogWebDavMessage(DavNames.bP(), LogLevel.Info);
        }

        private void LogEndRequest()
        {
            this.session.LogWebDavMessage(DavNames.bp(), LogLevel.Info);
        }

        private async Task LogRequestAsync(HttpRequestMessage request)
        {
            var builder = new StringBuilder();
            // The first line holds the method, URI and HTTP version, in the order the DavNames
            // format string places them.
            builder.Append(string.Format(DavNames.Ch(), request.Method.Method, request.RequestUri, request.Version, StringHelpers.NewLine));
            foreach (KeyValuePair<string, IEnumerable<string>> header in request.Headers)
            {
                // A header with several values is written on one line, its values joined by the
                // DavNames separator.
                builder.Append(string.Format(DavNames.CI(), header.Key, string.Join(DavNames.E(), header.Value), StringHelpers.NewLine));
            }
            // Content headers are kept on HttpContent rather than on the request, so they are only
            // added when a body exists.
            if (request.Content != null)
            {
                foreach (KeyValuePair<string, IEnumerable<string>> contentHeader in request.Content.Headers)
                {
                    builder.Append(string.Format(DavNames.CI(), contentHeader.Key, string.Join(DavNames.E(), contentHeader.Value), StringHelpers.NewLine));
                }
            }

            this.session.LogWebDavMessage(builder.ToString(), LogLevel.Info);

            string method = request.Method.Method.ToUpper();
            // The method is compared in upper case, so a lower-case method name still matches the
            // excluded names.
            if (request.Content != null && method != DavNames.Ci() && method != DavNames.CJ())
            {
                string body = await request.Content.ReadAsStringAsync();
                this.session.LogWebDavMessage(body, LogLevel.Debug);
            }
        }

        private async Task LogResponseAsync(HttpRequestMessage request, HttpResponseMessage response)
        {
            var builder = new StringBuilder();
            // The status code is cast to int so the numeric value is logged rather than the enum
            // name.
            builder.Append(string.Format(DavNames.Cj(), (int)response.StatusCode, response.ReasonPhrase, StringHelpers.NewLine));
            foreach (KeyValuePair<string, IEnumerable<string>> header in response.Headers)
            {
                builder.Append(string.Format(DavNames.CI(), header.Key, string.Join(DavNames.E(), header.Value), StringHelpers.NewLine));
            }
            if (response.Content != null)
            {
                foreach (KeyValuePair<string, IEnumerable<string>> contentHeader in response.Content.Headers)
                {
                    builder.Append(string.Format(DavNames.CI(), contentHeader.Key, string.Join(DavNames.E(), contentHeader.Value), StringHelpers.NewLine));
                }
            }

            this.session.LogWebDavMessage(builder.ToString(), LogLevel.Info);

            string method = request.Method.Method.ToUpper();
            // Whether the response body is logged depends on the request's method, not on the
            // response.
            if (response.Content != null && method != DavNames.Ci() && method != DavNames.CJ())
            {
                string body = await response.Content.ReadAsStringAsync();
                this.session.LogWebDavMessage(body, LogLevel.Debug);
            }
        }
    }
}
