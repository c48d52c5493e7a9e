/*
 * Reads a chunked binary file. The constructor first reads a header: 8 tag bytes, of which the
 * first 7 become IdTag, then a 32-bit version. Chunks are then read one at a time until the stream
 * ends. ReadAllChunks drives that loop and passes each chunk first to every ChunkRead subscriber,
 * then to the single callback registered for its id. The reader is closed on dispose only when
 * this class opened it from a file name; a reader passed in stays open for its caller.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace MapEditor.ChunkedFile {
    public class InputFile : IDisposable {
        private bool _ownsReader;
        private BinaryReader _reader;
        private int _version;

        /// <summary>
        /// Gets the Id Tag
        /// </summary>
        public string IdTag {
            get {
                return _idTag;
            }
        }

        /// <summary>
        /// Gets the Version
        /// </summary>
        public int Version {
            get {
                return _version;
            }
        }

        public event ChunkReadEventHandler ChunkRead;

        public InputFile(string filename) : this(new BinaryReader(File.OpenRead(filename)), true) {
        }

        public InputFile(BinaryReader input) : this(input, false) {
        }

        private string _idTag = String.Empty;
        /// <summary>
        /// There is one handler per chunk id, so registering an id again replaces its handler
        /// instead of adding a second one.
        /// </summary>
        private Dictionary<int, ChunkReadEventHandler> _callbacks = new Dictionary<int, ChunkReadEventHandler>();

        private InputFile(BinaryReader reader, bool ownsReader) {
            _reader = reader;
            _ownsReader = ownsReader;

            try {
                byte [] idTag = reader.ReadBytes(8);
                // The eighth tag byte is read but left out of IdTag, so the version starts at byte
                // 8.
                _idTag = Encoding.ASCII.GetString(idTag, 0, 7);

                _version = reader.ReadInt32();
            } catch {
                // A file too short for the header is closed here, as Dispose would close it.
                if (ownsReader) {
                    reader.Close();
                }
                throw;
            }
        }

        public void RegisterChunkReadCallback(int chunkId, ChunkReadEventHandler handler) {
            _callbacks[chunkId] = handler;
        }

        public void UnregisterChunkReadCallback(int chunkId) {
            _callbacks.Remove(chunkId);
        }

        public Chunk ReadChunk() {
            // A null return marks the end of input and is what ends the loop in ReadAllChunks.
            if (_reader.BaseStream.Position == _reader.BaseStream.Length) {
                return null;
            }
            return new Chunk(_reader);
        }

        public void ReadAllChunks() {
            Chunk chunk;
            while ((chunk = ReadChunk()) != null) {
                if (ChunkRead != null) {
                    ChunkRead(this, new ChunkReadEventArgs(chunk));
                }
                if (_callbacks.ContainsKey(chunk.Id)) {
                    _callbacks[chunk.Id](this, new ChunkReadEventArgs(chunk));
                }
            }
        }

        public void Close () {
            Dispose();
        }

        ~InputFile () {
            Dispose(false);
        }
 
        public void Dispose () {
            Dispose(true);
        }

        private bool _disposed;
        protected void Dispose(bool disposing) {
            if (!_disposed) {
                // The finalizer passes false, so it never closes the reader; only Dispose or Close
                // does.
                if (disposing && _reader != null) {
                    if (_ownsReader) {
                        _reader.Close();
                    }
                }

                _reader = null;
                _ownsReader = false;

                _disposed = true;
            }
        }
    }
}
