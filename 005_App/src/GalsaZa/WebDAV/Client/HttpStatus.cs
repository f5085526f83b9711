using System;

namespace GalsaZa.WebDAV.Client
{
	/// <summary>
	/// Represents the http response status.
	/// </summary>
	[Serializable]
	public struct HttpStatus
	{
		/// <summary>
		/// A default HttpStatus has code 0, so it equals None even though its description is null.
		/// </summary>
		private readonly int code;

		private readonly string description;

		/// <summary>
		/// Status code.
		/// </summary>
		public int Code
		{
			get { return code; }
		}

		/// <summary>
		/// Status description.
		/// </summary>
		public string Description
		{
			get { return description; }
		}

		/// <summary>
		/// Http status not specified.
		/// </summary>
		public static readonly HttpStatus None = new HttpStatus(0, "");

		/// <summary>
		/// 400 Bad Request.
		/// </summary>
		public static readonly HttpStatus BadRequest = new HttpStatus(400, "Bad Request");

		/// <summary>
		/// 401 Unauthorized.
		/// </summary>
		public static readonly HttpStatus Unauthorized = new HttpStatus(401, "Unauthorized");

		/// <summary>
		/// 200 OK.
		/// </summary>
		public static readonly HttpStatus OK = new HttpStatus(200, "OK");

		/// <summary>
		/// 201 Created.
		/// </summary>
		public static readonly HttpStatus Created = new HttpStatus(201, "Created");

		/// <summary>
		/// 204 No Content.
		/// </summary>
		public static readonly HttpStatus NoContent = new HttpStatus(204, "No Content");

		/// <summary>
		/// 206 Partial Content.
		/// </summary>
		public static readonly HttpStatus PartialContent = new HttpStatus(206, "Partial Content");

		/// <summary>
		/// 207 Multi-Status.
		/// </summary>
		public static readonly HttpStatus MultiStatus = new HttpStatus(207, "Multi-Status");

		/// <summary>
		/// 404 Not Found.
		/// </summary>
		public static readonly HttpStatus NotFound = new HttpStatus(404, "Not Found");

		/// <summary>
		/// 405 Method Not Allowed.
		/// </summary>
		public static readonly HttpStatus MethodNotAllowed = new HttpStatus(405, "Method Not Allowed");

		/// <summary>
		/// 412 Precondition Failed.
		/// </summary>
		public static readonly HttpStatus PreconditionFailed = new HttpStatus(412, "Precondition Failed");

		/// <summary>
		/// 423 Locked.
		/// </summary>
		public static readonly HttpStatus Locked = new HttpStatus(423, "Locked");

		/// <summary>
		/// 424 Failed Dependency.
		/// </summary>
		public static readonly HttpStatus DependencyFailed = new HttpStatus(424, "Failed Dependency");

		/// <summary>
		/// 403 Forbidden.
		/// </summary>
		public static readonly HttpStatus Forbidden = new HttpStatus(403, "Forbidden");

		/// <summary>
		/// 409 Conflict.
		/// </summary>
		public static readonly HttpStatus Conflict = new HttpStatus(409, "Conflict");

		/// <summary>
		/// 501 Method not implemented.
		/// </summary>
		public static readonly HttpStatus NotImplemented = new HttpStatus(501, "Method not implemented");

		/// <summary>
		/// 502 Bad Gateway.
		/// </summary>
		public static readonly HttpStatus BadGateway = new HttpStatus(502, "Bad Gateway");

		/// <summary>
		/// 507 Insufficient Storage.
		/// </summary>
		public static readonly HttpStatus InsufficientStorage = new HttpStatus(507, "Insufficient Storage");

		/// <summary>
		/// 302 Redirect.
		/// </summary>
		public static readonly HttpStatus Redirect302 = new HttpStatus(302, "Redirect");

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="code">Status code.</param>
		/// <param name="description">Status description.</param>
		public HttpStatus(int code, string description)
		{
			this.code = code;
			this.description = description;
		}

		/// <summary>
		/// Converts a string to an instance of a <see cref="HttpStatus"/> class.
		/// </summary>
		/// <param name="status">Status in a string format.</param>
		/// <returns>Status instance.</returns>
		public static HttpStatus Parse(string status)
		{
			// Empty input throws ArgumentNullException, just as null does.
			if (string.IsNullOrEmpty(status))
				throw new ArgumentNullException(nameof(status));

			status = status.Trim();
			string desc, code;
			// Expects a status line such as "HTTP/1.1 404 Not Found": the first token is skipped,
			// the second is the code and the rest is the description. A lone token such as "200"
			// is taken as the code.
			int i = status.IndexOf(' ');
			if (i == -1)
			{
				code = status;
				desc = "";
			}
			else
			{
				// The text after the first space must start with the code, so "404 Not Found"
				// yields the code text "Not" and throws below.
				desc = status.Substring(i).Trim();
				int j = desc.IndexOf(' ');
				if (j == -1)
				{
					code = desc;
					desc = "";
				}
				else
				{
					code = desc.Substring(0, j);
					desc = desc.Substring(j).Trim();
				}
			}

			int value;
			try
			{
				value = int.Parse(code);
			}
			catch
			{
				// Any int.Parse failure, including overflow, becomes an ArgumentException carrying
				// the trimmed input.
				throw new ArgumentException("Invalid status value: " + status);
			}

			return new HttpStatus(value, desc);
		}

		/// <summary>
		/// Determines whether this status has the same code as the specified status.
		/// </summary>
		/// <param name="httpStatus">Status to compare with.</param>
		/// <returns>True if the codes are equal.</returns>
		public bool Equals(HttpStatus httpStatus)
		{
			// Only codes are compared and descriptions are ignored, so a parsed "HTTP/1.1 200
			// Fine" equals OK.
			return this.code == httpStatus.code;
		}

		/// <summary>
		/// Determines whether the specified object is an HttpStatus with the same code.
		/// </summary>
		/// <param name="obj">Object to compare with.</param>
		/// <returns>True if the object is an HttpStatus with the same code.</returns>
		public override bool Equals(object obj)
		{
			if (!(obj is HttpStatus))
				return false;
			// Unboxes and uses the typed overload, so both Equals overloads agree.
			return Equals((HttpStatus) obj);
		}

		/// <summary>
		/// Determines whether two HttpStatus instances have the same code.
		/// </summary>
		/// <param name="status1">First status.</param>
		/// <param name="status2">Second status.</param>
		/// <returns>True if the codes are equal.</returns>
		public static bool operator ==(HttpStatus status1, HttpStatus status2)
		{
			return (status1.code == status2.code);
		}

		/// <summary>
		/// Determines whether two HttpStatus instances have different codes.
		/// </summary>
		/// <param name="status1">First status.</param>
		/// <param name="status2">Second status.</param>
		/// <returns>True if the codes differ.</returns>
		public static bool operator !=(HttpStatus status1, HttpStatus status2)
		{
			return !(status1.code == status2.code);
		}

		/// <summary>
		/// Returns a hash code for this instance.
		/// </summary>
		/// <returns>The status code.</returns>
		public override int GetHashCode()
		{
			// Returns the code so that hashing agrees with Equals, which also ignores the
			// description.
			return code;
		}

        internal bool IsCreated()
        {
            return Equals(HttpStatus.Created);
        }

        internal bool IsOkOrNoContent()
        {
            return Equals(HttpStatus.OK) || Equals(HttpStatus.NoContent);
        }

        internal bool IsOk()
        {
            return Equals(HttpStatus.OK);
        }

		internal bool IsNoContentOrCreated()
		{
			return Equals(HttpStatus.NoContent) || Equals(HttpStatus.Created);
		}

        internal bool IsOkOrPartialContent()
        {
            return Equals(HttpStatus.OK) || Equals(HttpStatus.PartialContent);
        }

        internal bool IsPartialContent()
        {
            return Equals(HttpStatus.PartialContent);
        }

        /// <summary>
        /// True only for 200, 201 and 204; other 2xx codes such as 206 and 207 return false here,
        /// unlike IsSuccessCode.
        /// </summary>
        internal bool IsSuccessful()
        {
            return Equals(HttpStatus.OK) || Equals(HttpStatus.Created) || Equals(HttpStatus.NoContent);
        }

		internal bool IsOkOrNoContentAlt()
		{
			return Equals(HttpStatus.OK) || Equals(HttpStatus.NoContent);
		}

		internal bool IsSuccessCode()
		{
			// Integer division maps every code from 200 to 299 to 2, which also covers codes that
			// have no named field.
			return this.code / 100 == 2;
		}

		internal bool IsOkOrNotFound()
        {
            return Equals(HttpStatus.OK) || Equals(HttpStatus.NotFound);
        }

		internal bool IsOkOrNone()
		{
			// Also true for a default HttpStatus, because its code 0 matches None.
			return Equals(HttpStatus.OK) || Equals(HttpStatus.None);
		}
	}
}
