using System.ComponentModel;
using System.IO;
using System.Text;

namespace GalsaZa.WebDAV.Client
{
	/// <summary>
	/// For internal use only.
	/// Used to show requests and responses in logs.
	/// Do not use.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class FilterStream : Stream
	{
		private Stream _origStream;
		/// <summary>
		/// Set only by the two-argument constructor. Read and Write log through it, so only streams
		/// built with a session may be read or written.
		/// </summary>
		private ISession _session;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="session">WebDAV session.</param>
		/// <param name="stream">File content stream.</param>
		public FilterStream(ISession session, Stream stream) : this(stream)
		{
			this._session = session;
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="stream">File content stream.</param>
		public FilterStream(Stream stream)
		{
			this._origStream = stream;
		}

		/// <inheritdoc />
		public override bool CanRead => this._origStream.CanRead;

		/// <inheritdoc />
		public override bool CanSeek => this._origStream.CanSeek;

		/// <inheritdoc />
		public override bool CanWrite => this._origStream.CanWrite;

		/// <inheritdoc />
		public override long Length => this._origStream.Length;

		/// <inheritdoc />
		public override long Position
		{
			get => this._origStream.Position;
			set => this._origStream.Position = value;
		}

		/// <inheritdoc />
		public override long Seek(long offset, SeekOrigin direction)
		{
			return this._origStream.Seek(offset, direction);
		}

		/// <inheritdoc />
		public override void SetLength(long length)
		{
			this._origStream.SetLength(length);
		}

		/// <inheritdoc />
		public override void Close()
		{
			this._origStream.Close();
		}

		/// <inheritdoc />
		public override void Flush()
		{
			this._origStream.Flush();
		}

		/// <inheritdoc />
		public override int Read(byte[] buffer, int offset, int count)
		{
			int read = this._origStream.Read(buffer, offset, count);
			// Only the bytes actually read are decoded, so a short read logs a short message and a
			// zero-length read logs an empty one.
			string body = Encoding.UTF8.GetString(buffer, offset, read);
			this._session.LogWebDavMessage(body, Logger.LogLevel.Debug);
			return read;
		}

		/// <inheritdoc />
		public override void Write(byte[] buffer, int offset, int count)
		{
			// The chunk is logged before it is written, so it appears in the log even when the
			// write then fails.
			string body = Encoding.UTF8.GetString(buffer, offset, count);
			this._session.LogWebDavMessage(body, Logger.LogLevel.Debug);
			this._origStream.Write(buffer, offset, count);
		}
	}
}
