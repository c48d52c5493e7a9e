/*
 * Renders the one selected tile into a new bitmap the size of a single tile. The tile's local
 * tileset id is mapped to a global one, the tileset image is loaded from its file, and the tile's
 * cell is cut out of that image and scaled to the bitmap.
 */
using System.Drawing;
using MapEditor.TileSelections;
using MapEditor.Document;

namespace MapEditor.TileSelectionViews
{
    class SingleTileSelectionView : ITileSelectionView
    {
        private SingleTileSelection _tileSelection;

        public SingleTileSelectionView(SingleTileSelection tileSelection)
        {
            _tileSelection = tileSelection;
        }

        /// <summary>
        /// Returns a preview image of the tileselection.
        /// This bitmap should be correctly disposed by the caller.
        /// </summary>
        public Bitmap GetPaletteImage(TilesetTable globalTilesets, ITilesetIdMapper mapper)
        {
            Tile selectedTile = _tileSelection.SelectedTile;
            Tileset tileset = globalTilesets[mapper.GetGlobalIdFromLocalId(selectedTile.TilesetId)];

            Bitmap ret = new Bitmap(tileset.TileWidth, tileset.TileHeight);
            using (Image tilesetImage = Image.FromFile(tileset.Filename))
            using (Graphics g = Graphics.FromImage(ret))
            {
                // Only whole tiles count toward the width. A 100-pixel-wide image with 32-pixel
                // tiles is 3 tiles wide, so tile id 7 sits at column 1, row 2, which is source
                // pixel 32, 64.
                int tilesetImageWidthInTiles = tilesetImage.Width / tileset.TileWidth;
                g.DrawImage(
                    tilesetImage,
                    new Rectangle(new Point(0, 0), ret.Size),
                    new Rectangle(
                        selectedTile.TileId % tilesetImageWidthInTiles * tileset.TileWidth, // tileset image is N tiles wide
                        selectedTile.TileId / tilesetImageWidthInTiles * tileset.TileHeight, // shift down (TileId / N) tiles
                        tileset.TileWidth, tileset.TileHeight),
                    GraphicsUnit.Pixel);
            }

            return ret;
        }
    }
}
