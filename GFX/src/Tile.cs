/*
 * An immutable value holding only a tile index, set once at construction.
 */
namespace GFX
{
    public struct Tile
    {
        public readonly int TileIndex;

        public Tile(int tileIndex)
        {
            TileIndex = tileIndex;
        }
    }
}
