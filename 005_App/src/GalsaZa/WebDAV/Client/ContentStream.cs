using System.IO;
using GalsaZa.WebDAV.Client.Logger;

namespace GalsaZa.WebDAV.Client
{
	/// <summary>
	/// File content to be uploaded on the server.
	/// </summary>
	public class ContentStream : Stream
	{
		/// <summary>
		/// Indicates if the file content was modified.  This is a required parameter for the Tus protocol.
		/// </summary>
		public bool ContentModified { get; private set; }

		/// <summary>
		/// Every member forwards to this stream, so seeking, length and position follow the wrapped
		/// stream exactly.
		/// </summary>
		private readonly Stream _origStream;

		/// <inheritdoc />
		public override bool CanRead => _origStream.CanRead;

		/// <inheritdoc />
		public override bool CanSeek => _origStream.CanSeek;

		/// <inheritdoc />
		public override bool CanWrite => _origStream.CanWrite;

		/// <inheritdoc />
		public override long Length => _origStream.Length;

		/// <inheritdoc />
		public override long Position
		{
			get => _origStream.Position;
			set => _origStream.Position = value;
		}

		/// <summary>
		/// Create file content stream.
		/// </summary>
		/// <param name="stream">File content stream.</param>
		/// <param name="contentModified">Indicates if the file content was modified.</param>
		public ContentStream(Stream stream, bool contentModified)
		{
			this._origStream = stream;
			// Fixed at construction; nothing in this class changes it afterwards.
			ContentModified = contentModified;
		}

		/// <inheritdoc />
		public override void Flush()
		{
			_origStream.Flush();
		}

		/// <inheritdoc />
		public override int Read(byte[] buffer, int offset, int count)
		{
			return _origStream.Read(buffer, offset, count);
		}

		/// <inheritdoc />
		public override long Seek(long offset, SeekOrigin origin)
		{
			return _origStream.Seek(offset, origin);
		}

		/// <inheritdoc />
		public override void SetLength(long value)
		{
			_origStream.SetLength(value);
		}

		/// <inheritdoc />
		public override void Write(byte[] buffer, int offset, int count)
		{
			_origStream.Write(buffer, offset, count);
		}

		/// <inheritdoc />
		public override void Close()
		{
			// Stream.Dispose calls Close, so disposing this wrapper also closes the wrapped
			// stream.
			_origStream.Close();
		}
	}
}
