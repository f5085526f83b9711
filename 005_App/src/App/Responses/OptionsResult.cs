/*
 * Sends a request with no body and the method name from DavNames.cB(), then reduces the reply's
 * headers to an OptionsInfo. The constructor does all the parsing. It maps the comma-separated
 * tokens of one header to Features flags, adds ResumableDownload when a second header equals a
 * fixed value, checks whether a third header lists the first header's name, and searches a fourth
 * header for a marker substring. A header that is absent leaves its part at zero or false.
 */
using System;
using GalsaZa.WebDAV.Client;
using GalsaZa.WebDAV.Client.Exceptions;
using System.Threading.Tasks;
using System.Threading;
using Dav;
using App.WebDav;

namespace App.Responses
{
    class OptionsResult : IDavResult
    {
        public readonly OptionsInfo Options;

        OptionsResult(IWebResponse response)
        {
            string davHeader = response.GetHeaderValue(DavNames.bY());
            // Starts with no flags and ORs in one bit per recognized token; for example, tokens
            // that match DavNames.c() and DavNames.by() give Class1 | Class2, and repeated tokens
            // change nothing.
            Features features = 0;
            if (davHeader != null)
            {
                foreach (string token in davHeader.Split(new char[] { ',' }))
                {
                    // Tokens are trimmed, so spaces after commas do not matter, but matching is
                    // exact and case-sensitive, and unknown tokens are ignored.
                    switch (token.Trim())
                    {
                        case var value when value == DavNames.c():
                            features |= Features.Class1;
                            break;
                        case var value when value == DavNames.by():
                            features |= Features.Class2;
                            break;
                        case var value when value == DavNames.bZ():
                            features |= Features.VersionControl;
                            break;
                        case var value when value == DavNames.bz():
                            features |= Features.CheckoutInPlace;
                            break;
                        case var value when value == DavNames.bm():
                            features |= Features.VersionHistory;
                            break;
                        case var value when value == DavNames.CA():
                            features |= Features.Update;
                            break;
                        case var value when value == DavNames.Ca():
                            features |= Features.ResumableUpload;
                            break;
                    }
                }
            }

            // Compares the whole header value for exact equality, so a list that merely contains
            // the value does not match, and a missing header compares unequal.
            if (response.GetHeaderValue(DavNames.CB()) == DavNames.Cb())
            {
                features |= Features.ResumableDownload;
            }

            bool exposesDavHeader = false;
            string exposedHeaders = response.GetHeaderValue(DavNames.CC());
            if (exposedHeaders != null)
            {
                foreach (string exposedHeader in exposedHeaders.Split(new char[] { ',' }))
                {
                    // Looks for the name of the header that supplied the feature tokens, and stops
                    // at the first match.
                    if (exposedHeader.Trim() == DavNames.bY())
                    {
                        exposesDavHeader = true;
                        break;
                    }
                }
            }

            bool hasMarker = false;
            string headerValue = response.GetHeaderValue(DavNames.Cc());
            // Matches the marker anywhere inside the header value, not only as a whole token.
            if (headerValue != null && headerValue.IndexOf(DavNames.CD()) >= 0)
            {
                hasMarker = true;
            }

            Options = new OptionsInfo(features, exposesDavHeader, hasMarker);
        }

        public static async Task<OptionsResult> GetOptionsAsync(WebDavSession session, Uri uri, CancellationToken cancellation = default(CancellationToken))
        {
            using (var request = session.CreateRequest(uri, null, null))
            {
                // Writes a zero-length buffer, so the request is sent with an empty body.
                request.SetPushStreamFunc(async (stream, content, context) => { await stream.WriteAsync(new byte[] { }, 0, 0); });
                request.Method = DavNames.cB();
                using (IWebResponse response = await request.GetResponseAsync(cancellation))
                {
                    // Headers are read in the constructor while the response is still open, before
                    // it is disposed.
                    return new OptionsResult(response);
                }
            }
        }
    }
}
