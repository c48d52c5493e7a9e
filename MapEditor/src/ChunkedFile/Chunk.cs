using System;
using System.IO;

namespace MapEditor.ChunkedFile
{
    /// <summary>
    /// A chunk is a data storage format for tile based data. Chunk format is opaque to the writer, but a custom class can use it.
    /// 
    /// Writing information to the chunk occurs in memory, and then the chunk is written to a binary file stream.
    /// </summary>
    public class Chunk : IDisposable
    {
        /// <summary>
        /// The chunk ID that will be written as a header before any chunk data is written.
        /// </summary>
        public int Id
        {
            get { return _id; }
        }
        int _id;

        MemoryStream _stream;

        /// <summary>
        /// The writer to write to this in-memory chunk.
        /// </summary>
        public BinaryWriter Writer
        {
            get { return _writer; }
        }
        BinaryWriter _writer;

        /// <summary>
        /// The reader to read from a chunk that was read in.
        /// </summary>
        BinaryReader _reader;
        public BinaryReader Reader
        {
            get { return _reader; }
        }

        /// <summary>
        /// Setup an empty chunk with an ID
        /// </summary>
        /// <param name="id"></param>
        public Chunk(int id)
        {
            this._id = id;
            _stream = new MemoryStream();
            _writer = new BinaryWriter(_stream);
        }

        /// <summary>
        /// Read in a chunk.
        /// </summary>
        /// <param name="input"></param>
        public Chunk(BinaryReader input)
        {
            _id = input.ReadInt32();
            int dataLen = input.ReadInt32();
            // ReadBytes returns fewer bytes at the end of the stream without throwing, so a
            // truncated chunk yields a shorter buffer.
            byte[] data = input.ReadBytes(dataLen);
            _stream = new MemoryStream(data);
            _reader = new BinaryReader(_stream);
        }

        /// <summary>
        /// Write out the in memory chunk to the target binary writer.
        /// </summary>
        /// <param name="output"></param>
        public void Write(BinaryWriter output)
        {
            output.Write(_id);
            // GetBuffer can be longer than the data written. Position bounds the output, so
            // writing must end at the stream's end. For example, 10 bytes written produce 18 bytes
            // of output: 4 for the id, 4 for the length and 10 of data.
            byte[] buffer = _stream.GetBuffer();
            output.Write((int)_stream.Position);
            output.Write(buffer, 0, (int)_stream.Position);
        }

        /// <summary>
        /// Dispose of the chunk.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Destructor of a chunk.
        /// </summary>
        ~Chunk()
        {
            Dispose(false);
        }

        bool _disposed = false;
        /// <summary>
        /// On the finalizer path only the references are dropped. Closing the writer or reader also
        /// closes the MemoryStream behind it.
        /// </summary>
        void Dispose(bool disposing)
        {
            if (!this._disposed)
            {
                if (disposing)
                {
                    if (_writer != null)
                        _writer.Close();
                    if (_reader != null)
                        _reader.Close();
                }
                _writer = null;
                _stream = null;
                _disposed = true;
            }
        }
    }
}
