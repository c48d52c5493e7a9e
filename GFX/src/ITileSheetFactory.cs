namespace GFX
{
    /// <summary>
    /// Creates tile maps sized in tiles rather than pixels.
    /// </summary>
    public interface ITileSheetFactory
    {
        /// <summary>
        /// Constructs a new tilesheet
        /// </summary>
        /// <param name="width">Number of tiles in X direction</param>
        /// <param name="height">Number of tiles in Y direction</param>
        /// <param name="tilesetName">Name of the tileset to attach</param>
        /// <param name="tileWidth">WIdth (in pixels) of each tile</param>
        /// <param name="tileHeight">Height (in pixels) of each tile</param>
        /// <returns>A new ITileSheet instance</returns>
        ITileSheet ConstructTileSheet(int width, int height, string tilesetName, int tileWidth, int tileHeight);
    }
}
