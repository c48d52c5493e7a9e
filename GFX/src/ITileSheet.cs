using System;

namespace GFX
{
    /// <summary>
    /// Represents a grid of tiles to be drawn
    /// </summary>
    public interface ITileSheet : IDisposable
    {
        /// <summary>
        /// Tileset shared by all tiles; Tile.TileIndex selects an entry within it.
        /// </summary>
        ITileset Tileset { get;}

        /// <summary>
        /// Must call Update() to ensure this renders correctly
        /// </summary>
        Tile this[int x, int y] { get;set; }

        /// <summary>
        /// Indicates the tilesheet data needs updating
        /// </summary>
        bool NeedsUpdate { get;}

        /// <summary>
        /// Gets the width of the tilesheet
        /// </summary>
        int Width { get; }
        
        /// <summary>
        /// Gets the heigh of the tilesheet
        /// </summary>
        int Height { get; }

        /// <summary>
        /// Writes all changed tiles back into the tilesheet
        /// </summary>
        void Update();

        /// <summary>
        /// Draws the whole sheet at a position; changes made since the last Update() may not
        /// appear.
        /// </summary>
        void Draw(float x, float y, float z);
    }
}
