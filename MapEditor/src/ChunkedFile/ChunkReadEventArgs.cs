namespace MapEditor.ChunkedFile
{
    /// <summary>
    /// Provides event data for chunk read events raised by subscribers to MapEditor.ChunkedFile.ChunkReader.
    /// </summary>
    public class ChunkReadEventArgs
    {
        /// <summary>
        /// The chunk that was read, passed as-is to subscribers.
        /// </summary>
        public readonly Chunk Chunk;

        public ChunkReadEventArgs(Chunk chunk)
        {
            this.Chunk = chunk;
        }
    }
}
