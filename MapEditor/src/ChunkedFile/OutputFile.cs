using System;
using System.Text;
using System.IO;

namespace MapEditor.ChunkedFile
{
	/// <summary>
	/// Represents a file that can be written to in chunks.
	/// </summary>
	public class OutputFile : IDisposable
	{
		#region Class fields

		/// <summary>
		/// The file's idTag.
		/// </summary>
		private string _idTag = String.Empty;

		/// <summary>
		/// A stream writer for this file.
		/// </summary>
		private BinaryWriter _writer;

		/// <summary>
		/// Indicates whether or not _writer is managed by this object.
		/// </summary>
		private bool _ownsWriter;

		/// <summary>
		/// The file's stored version.
		/// </summary>
		private int _version;

		/// <summary>
		/// Indicates whether or not this object has been disposed.
		/// </summary>
		private bool _disposed;

		#endregion

		#region Class properties

		/// <summary>
		/// Gets the file's idTag.
		/// </summary>
		public string IdTag
		{
			get { return _idTag; }
		}

		/// <summary>
		/// Gets the file's stored version.
		/// </summary>
		public int Version
		{
			get { return _version; }
		}

		#endregion

		#region Construction

		/// <summary>
		/// Initializes a new instance of <c>OutputFile</c>.
		/// </summary>
		/// <param name="filename">The filename of the file to write to.</param>
		/// <param name="idTag">The file's identification tag.</param>
		/// <param name="version">The version of the file to write.</param>
		public OutputFile(String filename, string idTag, int version)
			: this(new BinaryWriter(File.Open(filename, FileMode.Create)), true, idTag, version)
		{
		}

		/// <summary>
		/// Initializes a new instance of <c>OutputFile</c>.
		/// </summary>
		/// <param name="writer">The output stream writer that will write the final data.</param>
		/// <param name="idTag">The file's identification tag.</param>
		/// <param name="version">The file's version.</param>
		public OutputFile(BinaryWriter writer, string idTag, int version)
			: this(writer, false, idTag, version)
		{
		}

		/// <summary>
		/// Writes the header immediately, so the stream already holds the id tag and version before
		/// any chunk is added. Chunks must follow in the order WriteChunk is called.
		/// </summary>
		private OutputFile(BinaryWriter writer, bool ownsWriter, string idTag, int version)
		{
			_writer = writer;
			_ownsWriter = ownsWriter;
			_idTag = idTag;
			_version = version;
			// The id tag always takes exactly 8 bytes. The eighth byte stays zero because at most
			// seven characters are copied in.
			byte[] idTagBytes = new byte[8];
			// Substring throws ArgumentOutOfRangeException when the tag is shorter than seven
			// characters. In that case nothing is written.
			string idTagCropped = _idTag.Substring(0, 7);
			System.Text.Encoding.ASCII.GetBytes(idTagCropped, 0, idTagCropped.Length, idTagBytes, 0);
			_writer.Write(idTagBytes, 0, idTagBytes.Length);
			// The version is written as a 4-byte BinaryWriter int right after the 8-byte tag. The
			// first chunk therefore starts at byte offset 12.
			_writer.Write(version);
		}

		#endregion

		#region Methods

		/// <summary>
		/// Writes out the specified chunk to this file.
		/// </summary>
		/// <param name="chunk">The chunk to write out.</param>
		public void WriteChunk(Chunk chunk)
		{
			chunk.Write(_writer);
		}

		/// <summary>
		/// Closes the underlying stream, if this object owns it. After calling this
		/// method this object may no longer be used.
		/// </summary>
		public void Close()
		{
			this.Dispose();
		}

		/// <summary>
		/// Releases all resources owned by this object.
		/// </summary>
		~OutputFile()
		{
			this.Dispose(false);
		}

		/// <summary>
		/// Releases all resources owned by this object.
		/// </summary>
		public void Dispose()
		{
			this.Dispose(true);
		}

		/// <summary>
		/// Releases all resources owned by this object, if <c>disposing</c> is <c>true</c>.
		/// <c>disposing</c> should be <c>false</c> when called from a finalizer.
		/// </summary>
		protected void Dispose(bool disposing)
		{
			if (!_disposed)
			{
				if (disposing)
				{
					// A writer passed in by the caller is never closed here; the caller remains
					// responsible for it.
					if (_writer != null && _ownsWriter)
						_writer.Close();
				}

				// The reference is cleared even when disposing is false. A later WriteChunk would
				// then fail instead of writing to a released stream.
				_writer = null;
				_ownsWriter = false;
				_disposed = true;
			}
		}

		#endregion
	}
}
