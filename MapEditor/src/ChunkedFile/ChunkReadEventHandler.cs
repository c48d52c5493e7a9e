/*
 * Event signature that carries ChunkReadEventArgs to chunk-read handlers.
 */
namespace MapEditor.ChunkedFile
{
    public delegate void ChunkReadEventHandler(object sender, ChunkReadEventArgs e);
}
