/*
 * Draws a 32x32 palette thumbnail for a random tile selection by stacking up to four of its tiles
 * diagonally. Tiles are taken in row order. Each tileset image is loaded from its file once per
 * call and cached by local tileset ID. All cached images are disposed when drawing ends, even if
 * drawing fails. The caller receives the thumbnail bitmap.
 */
using System.Collections.Generic;
using System.Drawing;

using MapEditor.Document;
using MapEditor.TileSelections;

namespace MapEditor.TileSelectionViews
{
    class RandomTileSelectionView : ITileSelectionView
    {
        RandomTileSelection _tileSelection;

        public RandomTileSelectionView(RandomTileSelection tileSelection)
        {
            this._tileSelection = tileSelection;
        }

        public Bitmap GetPaletteImage(TilesetTable globalTilesets, ITilesetIdMapper mapper)
        {
            TileBlock _tiles = _tileSelection.Tiles;

            Bitmap _finalBmp = new Bitmap(32, 32);
            const int CUTOFF_BROAD = 16;
            const int CUTOFF_HIGH = 16;
            Dictionary<ushort, Bitmap> _tilesets = new Dictionary<ushort, Bitmap>();

            // With both cutoffs at 16 this is (32 - 16) / 4 = 4 tiles, and the step 16 / 4 = 4
            // places them at (0,0), (4,4), (8,8) and (12,12), each 16x16 with a black border.
            int howMany = (32 - CUTOFF_BROAD) / 4;

            try
            {
                using (Graphics g = Graphics.FromImage(_finalBmp))
                {
                    for (int y = 0, drawn = 0; y < _tiles.Height && drawn < howMany; y++)
                    {
                        // drawn advances with every tile and both loops stop once it reaches the
                        // limit, so a 3x3 selection shows its first row and the first tile of its
                        // second row.
                        for (int x = 0; x < _tiles.Width && drawn < howMany; x++, drawn++)
                        {
                            Tile _tile = _tiles[x, y];
                            Tileset _ts = globalTilesets[mapper.GetGlobalIdFromLocalId(_tile.TilesetId)];
                            int _tsTileWidth = _ts.TileWidth;
                            int _tsTileHeight = _ts.TileHeight;

                            if (!_tilesets.ContainsKey(_tile.TilesetId))
                                _tilesets.Add(_tile.TilesetId, (Bitmap)Bitmap.FromFile(_ts.Filename));
                            Bitmap _tilesetImage = _tilesets[_tile.TilesetId];
                            int _tilesPerRow = _tilesetImage.Width / _ts.TileWidth;

                            Rectangle _tileClip = new Rectangle(drawn * (CUTOFF_HIGH / howMany), drawn * (CUTOFF_HIGH / howMany), CUTOFF_BROAD, CUTOFF_HIGH);

                            // Source tiles are numbered left to right, then top to bottom, in the
                            // tileset image: with 8 tiles per row, ID 10 is column 2 of row 1.
                            g.DrawImage(_tilesetImage, _tileClip,
                                new Rectangle(
                                    _tile.TileId % _tilesPerRow * _tsTileWidth, _tile.TileId / _tilesPerRow * _tsTileHeight,
                                    _tsTileWidth, _tsTileHeight),
                                GraphicsUnit.Pixel);
                            g.DrawRectangle(Pens.Black, _tileClip);
                        }
                    }
                }
            }
            finally
            {
                foreach (KeyValuePair<ushort, Bitmap> _tilesetPair in _tilesets)
                {
                    _tilesetPair.Value.Dispose();
                }
            }

            return _finalBmp;
        }
    }
}
