namespace GFX
{
    /// <summary>
    /// Image split into equal tiles; a 256x128 set of 32x32 tiles gives 8 columns, 4 rows.
    /// </summary>
    public interface ITileset
    {
        /// <summary>
        /// Gets the speicified width of an individual tile
        /// </summary>
        int TileWidth { get; }

        /// <summary>
        /// Gets the speicified height of an individual tile
        /// </summary>
        int TileHeight { get; }

        /// <summary>
        /// Gets the total width of the tileset
        /// </summary>
        int Width { get; }

        /// <summary>
        /// Gets the total height of the tileset
        /// </summary>
        int Height { get; }
    }
}
