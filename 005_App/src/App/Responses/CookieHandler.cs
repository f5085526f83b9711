using System;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using GalsaZa.WebDAV.Client;

namespace App.Responses
{

    /// <summary>
    /// Contains Cookie container.
    /// </summary>
    internal class CookieHandler : DelegatingHandler
    {
        /// <summary>
        /// One container per handler instance, so cookies are shared by every request sent through
        /// this handler.
        /// </summary>
        private CookieContainer cookies;

        /// <summary>
        /// Gets cookie container.
        /// </summary>
        public CookieContainer GetCookies()
        {
            return cookies;
        }

        private void SetCookies(CookieContainer value)
        {
            cookies = value;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="T:App.Responses.CookieHandler"/> class. Initializes cookie container.
        /// </summary>
        public CookieHandler(HttpMessageHandler httpMessageHandler) : base(httpMessageHandler)
        {
            // The container starts empty, so SendAsync adds nothing until cookies are stored.
            SetCookies(new CookieContainer());
        }

        /// <summary>
        /// Adds cookies to send request.
        /// </summary>
        /// <param name="request">The HTTP request message to send to the server</param>
        /// <param name="cancellationToken">Cancellation token for cancelling the operation.</param>
        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            // A header is added only when the container has cookies and the request does not
            // already carry a Cookie header. Cookies are looked up by scheme, host and port only,
            // so the request path does not affect the choice.
            if (GetCookies().Count != 0 && !request.Headers.Contains(Constants.Cookie))
                request.Headers.Add(Constants.Cookie, GetCookies().GetCookieHeader(new Uri(request.RequestUri.GetLeftPart(UriPartial.Authority))));

            // The request always goes on to the inner handler, whether or not a cookie was added.
            return base.SendAsync(request, cancellationToken);
        }
    }
}
