using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using App.Responses;
using Dav;
using GalsaZa.WebDAV.Client;
using GalsaZa.WebDAV.Client.Exceptions;

namespace App.WebDav
{
	/// <summary>
	/// .NetStandard WebDAV request.
	/// </summary>
	internal class DavWebRequest : IWebRequest, IDisposable
	{
		private bool disposed;
		private readonly HttpClient httpClient;
		private readonly ISession session;
		private readonly HttpRequestMessage httpRequest;
		public event WebDavErrorEventHandler? WebDavError;
		/// <summary>
		/// Handlers receive the session, not this request, as sender.
		/// </summary>
		protected virtual void OnWebDavError(WebDavErrorEventArgs e) => WebDavError?.Invoke(session, e);

		/// <summary>
		/// Create WebDAV request.
		/// </summary>
		/// <param name="httpClient">HTTP client.</param>
		/// <param name="requestUri">Specifies WebDAV request URL.</param>
		/// <param name="session">Returns established WebDAV session object.</param>
		private DavWebRequest(HttpClient httpClient, Uri requestUri, ISession session)
		{
			this.httpClient = httpClient;
			this.session = session;

			// The URI is escaped before it is assigned, so the request never carries the raw form.
			requestUri = UriNormalizer.Normalize(requestUri);
			this.httpRequest = new HttpRequestMessage();
			this.httpRequest.RequestUri = requestUri;
		}

		/// <summary>
		/// Create WebDAV request.
		/// </summary>
		/// <param name="httpClient">HTTP client.</param>
		/// <param name="requestUri">Specifies WebDAV request URL.</param>
		/// <param name="session">Returns established WebDAV session object.</param>
		/// <param name="lockUriTokenPairs">String array with lock tokens. These tokens allow the client to work with resources that were locked earlier.</param>
		/// <param name="serverLockTokens">String array with server lock tokens. These string arrays must be of the same length, use null to skip lock token for entry.</param>
		/// <returns>IWebRequest instance.</returns>
		public static IWebRequest Create(HttpClient httpClient, Uri requestUri, ISession session, LockUriTokenPair[]? lockUriTokenPairs = null, string[]? serverLockTokens = null)
		{
			IWebRequest request = new DavWebRequest(httpClient, requestUri, session);

			// TryAddWithoutValidation keeps header parsing from rejecting the composed value. A
			// null assembly version concatenates as nothing, and the suffix is added only in
			// evaluation mode.
			request.Headers.TryAddWithoutValidation(DavNames.CK(), LocalizedStrings.LocalizedText88() + Assembly.GetExecutingAssembly().GetName().Version?.ToString() + (LicenseValidator.IsEvaluationMode ? DavNames.Ck() : string.Empty));

			if (lockUriTokenPairs != null && lockUriTokenPairs.Length > 0)
			{
				StringBuilder hv = new StringBuilder();
				bool bFirst = true;

				//Add all lock tokens.
				int i = serverLockTokens != null ? Math.Max(lockUriTokenPairs.Length, serverLockTokens.Length) : lockUriTokenPairs.Length;
				for (int ind = 0; ind < i; ind++)
				{
					LockUriTokenPair? lockUriTokenPair = ind < lockUriTokenPairs.Length ? lockUriTokenPairs[ind] : null;

					string? serverLockToken = null;
					if (serverLockTokens != null)
					{
						serverLockToken = ind < serverLockTokens.Length ? serverLockTokens[ind] : null;
					}

					// The first group is prefixed with DavNames.m() and every later one with
					// DavNames.E().
					string nl = bFirst ? DavNames.m() : DavNames.E();
					hv.Append(string.Format(DavNames.CL(), nl));

					if (lockUriTokenPair?.LockToken != null)
					{
						hv.Append(string.Format(DavNames.Cl(), lockUriTokenPair.LockToken));
					}

					if (!String.IsNullOrEmpty(serverLockToken))
					{
						hv.Append(String.Format(DavNames.CM(), serverLockToken));
					}

					hv.Append(DavNames.Cm());
					bFirst = false;
				}

				request.Headers.Add(DavNames.CN(), hv.ToString());
			}
			else if (serverLockTokens != null && serverLockTokens.Length > 0)
			{
				// Reached only when there are no pair entries. Server tokens are then joined into
				// a different header from the one built above.
				request.Headers.Add(DavNames.Cn(), string.Join(DavNames.CO(), serverLockTokens));
			}

			return request;
		}

		/// <summary>
		/// Gets or sets the HTTP method of the request.
		/// </summary>
		/// <value>HTTP verb. For example: GET, PUT, PROPFIND, etc.</value>
		public string Method
		{
			get => this.httpRequest.Method.Method;
			set => this.httpRequest.Method = new HttpMethod(value);
		}

		/// <summary>
		/// Execute WebDAV request and start reading response.
		/// </summary>
		/// <param name="cancellationToken">Provides the ability to cancel the operation.</param>
		/// <returns>Task that returns the response.</returns>
		/// <exception cref="WebDavException">Thrown when request ended with error.</exception>
		public async Task<IWebResponse> GetResponseAsync(CancellationToken cancellationToken = default(CancellationToken))
		{
			// This stays null when SendAsync itself throws. The error handler uses that null to
			// tell "no response" from a non-success status. Only HttpRequestException is wrapped;
			// cancellation and other exceptions propagate unchanged.
			HttpResponseMessage? httpResponseMessage = null;
			try
			{
				// ResponseHeadersRead returns once headers arrive, leaving the body unread. On
				// success ResponseWrapper streams it; on failure HandleRequestErrorAsync reads it.
				httpResponseMessage = await this.httpClient.SendAsync(httpRequest, HttpCompletionOption.ResponseHeadersRead, cancellationToken);

				// Throws an exception if the IsSuccessStatusCode property for the HTTP response is false.
				httpResponseMessage.EnsureSuccessStatusCode();
			}
			catch (HttpRequestException httpRequestEx)
			{
				WebDavErrorEventArgs args = new WebDavErrorEventArgs();
				// The error is logged through the session before it is thrown, so callers catching
				// WebDavException still get it recorded.
				WebDavException he = await HandleRequestErrorAsync(httpRequestEx, args, httpResponseMessage);
				throw he;
			}

			// The response is not disposed here; the returned wrapper takes it over.
			return new ResponseWrapper(httpResponseMessage);
		}

		/// <summary>
		/// Returns WebDavException by updating WebDavErrorEventArgs args.
		/// </summary>
		/// <param name="httpRequestEx">HttpRequestException generated by HttpClient</param>
		/// <param name="args">WebDavErrorEventArgs will be placed here</param>
		/// <param name="httpResponseMessage">HttpResponseMessage received from server or null if no response was received.</param>
		/// <returns>Exception to throw.</returns>
		internal async Task<WebDavException> HandleRequestErrorAsync(HttpRequestException httpRequestEx, WebDavErrorEventArgs args, HttpResponseMessage? httpResponseMessage = null)
		{
			// With no response there is no status to map, so the transport message and inner
			// exception are kept as they are.
			if (httpResponseMessage == null)
			{
				// Exception that we throw on error.
				WebDavException uploadEx = new WebDavException(httpRequestEx.Message, httpRequestEx);

				args.Exception = uploadEx;
				session.LogWebDavError(args);

				return uploadEx;
			}

			// Body will be initialized after received HTTP response.
			string body = DavNames.m();
			MultistatusDocument? multistatus;

			// Any failure reading or parsing the body leaves multistatus null instead of failing
			// the error path. If reading succeeded but parsing failed, body still holds the text
			// for the conflict check and the default message.
			try
			{
				using (Stream responseStream = await httpResponseMessage.Content.ReadAsStreamAsync())
				{
					using (StreamReader stringReader = new StreamReader(responseStream))
					{
						body = await stringReader.ReadToEndAsync();
					}
				}

				multistatus = new MultistatusDocument(await MultistatusResponse.LoadAsync(body, httpResponseMessage.RequestMessage.RequestUri));
			}
			catch (Exception)
			{
				multistatus = null;
			}

			// Exception that we throw on error. We wrap all core exceptions into exceptions 
			// specific to this library. This allows us to have single try-catch to catch all library exceptions. 
			WebDavException resultEx = GetWebDavExceptionFromStatus(session, httpResponseMessage, body, multistatus, httpResponseMessage.RequestMessage.RequestUri, httpResponseMessage.RequestMessage.Method.ToString());

			args.Exception = resultEx;
			session.LogWebDavError(args);

			return resultEx;
		}

		/// <summary>
		/// Generates WebDavException-derived exception based on returned http status code.
		/// </summary>
		/// <param name="session">Current WebDAV session.</param>
		/// <param name="httpResponseMessage">HTTP response message returned by client.</param>
		/// <param name="body">Response body containing XML response.</param>
		/// <param name="multistatus">Response multistatus.</param>
		/// <param name="requestUri">URL of resource that was accessed.</param>
		/// <param name="method">Used HTTP method.</param>
		/// <returns>Exception from WebDavException hierarchy generated based on returned HTTP status
		/// code.</returns>
		private static WebDavException GetWebDavExceptionFromStatus(ISession session, HttpResponseMessage httpResponseMessage, string body, IMultistatus? multistatus, Uri requestUri, string method)
		{
			// The wrapper is used only to read the header passed to Redirect302Exception.
			ResponseWrapper r = new ResponseWrapper(httpResponseMessage);

			WebDavException? resultException = null;

			switch (httpResponseMessage.StatusCode)
			{
				case System.Net.HttpStatusCode.Found:
					resultException = new Redirect302Exception(r.GetHeaderValue(DavNames.bq()), LocalizedStrings.LocalizedText79(), requestUri, multistatus, method, null);
					break;
				case System.Net.HttpStatusCode.Unauthorized:
					resultException = new UnauthorizedException(LocalizedStrings.LocalizedText34(), requestUri, method, null);
					break;
				case System.Net.HttpStatusCode.BadRequest:
					resultException = new BadRequestException(LocalizedStrings.LocalizedText15(), requestUri, method, null);
					break;
				case System.Net.HttpStatusCode.Conflict:
					#region Conflict handling
					// Check for check-out/check-in conflict.
					if (body.Trim().Length > 0)
					{
						try
						{
							using (StringReader responseStringReader = new StringReader(body))
							{
								using (XmlReader reader = XmlReader.Create(responseStringReader, Constants.XmlReaderSettings))
								{
									while (reader.Read())
									{
										if (reader.NodeType == XmlNodeType.Element && reader.NamespaceURI == DavNames.ab())
										{
											if (reader.LocalName == DavNames.bR() || reader.LocalName == DavNames.br())
											{
												resultException = new InvalidCheckOutCheckInStateException(LocalizedStrings.LocalizedText46(), requestUri, null);
												break;
											}
										}
									}
								}
							}
						}
						catch (XmlException ex)
						{
							session.LogWebDavError(new WebDavException(ex.ToString(), ex));
						}
					}

					// If not a check-in/check-out conflict.
					if (resultException == null)
					{
						resultException = new ConflictException(LocalizedStrings.LocalizedText16(), requestUri, multistatus, method, null);
					}
					#endregion
					break;
				case System.Net.HttpStatusCode.Forbidden:
					resultException = new ForbiddenException(LocalizedStrings.LocalizedText20(), requestUri, multistatus, method, null);
					break;
				case System.Net.HttpStatusCode.MethodNotAllowed:
					resultException = new MethodNotAllowedException(LocalizedStrings.LocalizedText24(), requestUri, multistatus, method, null);
					break;
				case System.Net.HttpStatusCode.NotImplemented:
					resultException = new GalsaZa.WebDAV.Client.Exceptions.NotImplementedException(LocalizedStrings.LocalizedText26(), requestUri, multistatus, method, null);
					break;
				case System.Net.HttpStatusCode.PreconditionFailed:
					resultException = new PreconditionFailedException(LocalizedStrings.LocalizedText28(), requestUri, multistatus, method, null);
					break;
				case System.Net.HttpStatusCode.NotModified:
					resultException = new NotModifiedException(LocalizedStrings.LocalizedText28(), requestUri, multistatus, method, null);
					break;
				case WebDavPropertyNames.LockedStatus:
					resultException = new LockedException(LocalizedStrings.LocalizedText23(), requestUri, multistatus, method, null);
					break;
				case System.Net.HttpStatusCode.NotFound:
					resultException = new NotFoundException(LocalizedStrings.LocalizedText25(), requestUri, method, null);
					break;
				case WebDavPropertyNames.FailedDependencyStatus:
					resultException = new DependencyFailedException(LocalizedStrings.LocalizedText17(), requestUri, multistatus, method, null);
					break;
				case WebDavPropertyNames.PermanentRedirectStatus:
					resultException = new ResumeIncompleteException(LocalizedStrings.LocalizedText33(), requestUri, multistatus, method, null);
					break;
				default:
					{
						// A non-empty body is appended to the message. Status code and reason
						// phrase are kept in HttpStatus for callers.
						if (body.Length > 0) body = String.Format(DavNames.bS(), Environment.NewLine, LocalizedStrings.LocalizedText81(), body);
						resultException = new WebDavHttpException(LocalizedStrings.LocalizedText21() + body, requestUri, multistatus, new HttpStatus((int)httpResponseMessage.StatusCode, httpResponseMessage.ReasonPhrase), method, null);
					}
					break;
			}

			return resultException;
		}

		/// <summary>
		/// Generates diagnostic info from HttpResponseMessage.
		/// </summary>
		/// <param name="httpResponseMessage">HTTP response object.</param>
		/// <returns>Status, URL and headers of the response.</returns>
		private static string PrintResponse(HttpResponseMessage httpResponseMessage)
		{
			StringBuilder info = new StringBuilder();

			info.Append($"{(int)httpResponseMessage.StatusCode}" + DavNames.E() + $"{httpResponseMessage.ReasonPhrase}" + Environment.NewLine);
			info.Append(httpResponseMessage.RequestMessage.RequestUri.OriginalString + Environment.NewLine);

			// Iterate the Dictionary containing the headers.
			foreach (KeyValuePair<string, IEnumerable<string>> header in httpResponseMessage.Headers)
			{
				info.Append(String.Format(DavNames.CI(), header.Key, header.Value, Environment.NewLine));
			}

			return info.ToString();
		}

		/// <summary>
		/// Sets the value of the Content-Type header for this request. 
		/// </summary>
		/// <value>The Content-Type header value.</value>
		public string ContentType
		{
			set
			{
				if (!String.IsNullOrEmpty(value))
					this.httpRequest.Content.Headers.ContentType = MediaTypeHeaderValue.Parse(value);
			}
		}

		/// <summary>
		/// Sets the Content-Length of the HTTP content.
		/// </summary>
		/// <value>The number of bytes in the content.</value>
		public long ContentLength
		{
			set => this.httpRequest.Content.Headers.ContentLength = value;
		}

		/// <summary>
		/// Sets the range of bytes to upload to server. Setting this property 
		/// adds the Content-Range HTTP header.
		/// </summary>
		public List<long>? ContentRange
		{
			set
			{
				// The list must hold at least three values, in the order from, to, total length.
				// Content must already be set through SetPushStreamFunc, because content headers
				// live on the content object.
				httpRequest.Content!.Headers.ContentRange = new ContentRangeHeaderValue(value![0], value[1], value[2]);
				httpRequest.Content.Headers.ContentRange.Unit = DavNames.Cb();
			}
		}

		/// <summary>
		/// Gets the collection of HTTP request headers.
		/// </summary>
		/// <value>The collection of HTTP request headers.</value>
		public HttpRequestHeaders Headers => this.httpRequest.Headers;

		/// <summary>
		/// Submits data to the Internet resource.
		/// </summary>
		/// <param name="onStreamAvailable">A <see cref="Func{Stream, HttpContent, TransportContext, Task}"/> to submit data to the Internet resource.</param>
		public void SetPushStreamFunc(Func<Stream, HttpContent, TransportContext, Task> onStreamAvailable)
		{
			// Call this before ContentType, ContentLength or ContentRange; they write to the
			// headers of this content. The callback runs when the body is sent. PushStreamContent
			// ends the body only when its stream is closed, so the stream is closed once the
			// callback's task completes.
			this.httpRequest.Content = new PushStreamContent(async (stream, content, context) =>
			{
				using (stream)
				{
					await onStreamAvailable(stream, content, context);
				}
			});
		}

		/// <summary>
		/// Adds the Range header for the specified bytes to the request.
		/// </summary>
		public void AddRange(long startIndex, long count)
		{
			// The Range end is inclusive: start 100 with count 50 gives 100-149. Count must be at
			// least 1, or end falls before start.
			long endIndex = startIndex + count - 1;

			this.httpRequest.Headers.Range = new RangeHeaderValue(startIndex, endIndex);
		}

		/// <summary>
		/// Sends data to server without chunked transfer encoding.
		/// </summary>
		public void DisableChunkedEncoding()
		{
			this.httpRequest.Headers.TransferEncodingChunked = false;
		}

		#region IDisposable

		/// <summary>
		/// Disposes the object when called from the finalizer or Dispose.
		/// </summary>
		/// <param name="bDisposingManagedResources">Called from Dispose?</param>
		protected virtual void Dispose(bool bDisposingManagedResources)
		{
			// The flag makes repeated calls no-ops. The request message is disposed only on the
			// managed path.
			if (!this.disposed)
			{
				if (bDisposingManagedResources)
				{
					this.httpRequest.Dispose();
				}

				this.disposed = true;
			}
		}

		/// <summary>
		/// Dispose all unmanaged resources.
		/// </summary>
		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Adds headers to request.
		/// </summary>
		/// <param name="headers">Dictionary of HTTP headers to add.</param>
		public void AddHeaders(IDictionary<string, string>? headers)
		{
			if (headers == null)
			{
				return;
			}
			foreach (KeyValuePair<string, string> header in headers)
			{
				// Add validates the name and value and throws on ones it rejects, unlike the
				// unvalidated add in Create.
				Headers.Add(header.Key, header.Value);
			}
		}
		#endregion
	}
}
