/*
 * Checks two pieces of the WebDAV client without a real server: a cookie handler that adds stored
 * cookies to outgoing requests, and status exceptions that report the HTTP code they stand for.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using App.Responses;
using GalsaZa.WebDAV.Client.Exceptions;
using Xunit;

namespace FrontEnd.Tests.WebDav
{
    /// <summary>
    /// Parts of the WebDAV client library (005) that run without its string table.
    /// </summary>
    public class WebDavClientTests
    {
        /// <summary>
        /// Stands in for the server: keeps the request and answers 200.
        /// </summary>
        private class RecordingHandler : HttpMessageHandler
        {
            /// <summary>
            /// Holds the last request that reached this handler, so the test can read the headers
            /// added on the way.
            /// </summary>
            public HttpRequestMessage Request;

            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                Request = request;
                return Task.FromResult(new HttpResponseMessage(HttpStatusCode.OK));
            }
        }

        [Fact]
        public async Task StoredCookiesGoWithTheRequest()
        {
            RecordingHandler server = new RecordingHandler();
            // CookieHandler wraps the recording handler, so any header it adds shows up in the
            // request the fake server keeps.
            CookieHandler handler = new CookieHandler(server);
            handler.GetCookies().Add(new Cookie("session", "42", "/", "localhost"));

            await new HttpClient(handler).GetAsync("http://localhost/docs/");

            Assert.Equal("session=42", Assert.Single(server.Request.Headers.GetValues("Cookie")));
        }

        [Fact]
        public void StatusExceptionsCarryTheStatusTheServerAnswered()
        {
            Uri uri = new Uri("http://localhost/docs/a.txt");

            // Each exception carries its own code, 304 for not modified and 308 for resume
            // incomplete, read back through Status.Code.
            Assert.Equal(304, new NotModifiedException("not modified", uri, null, "GET", null).Status.Code);
            Assert.Equal(308, new ResumeIncompleteException("resume incomplete", uri, null, "PUT", null).Status.Code);
        }
    }
}
