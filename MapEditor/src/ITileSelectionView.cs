using System.Drawing;

using MapEditor.Document;

namespace MapEditor
{
    /// <summary>
    /// Provides a palette image for tile selection.
    /// </summary>
    public interface ITileSelectionView
    {
        /// <summary>
        /// Builds the palette from the global tileset table, mapping ids through the mapper.
        /// </summary>
        Bitmap GetPaletteImage(TilesetTable globalTilesets, ITilesetIdMapper mapper);
    }

    /// <summary>
    /// Maps between local and global tileset ids.
    /// </summary>
    public interface ITilesetIdMapper
    {
        /// <summary>
        /// Tileset ids are ushort, so one table holds at most 65,536 tilesets.
        /// </summary>
        ushort GetGlobalIdFromLocalId(ushort localTilesetId);

        ushort GetLocalIdFromGlobalId(ushort globalTilesetId);

        ushort GetLocalIdFromName(string tilesetName);
    }
}
