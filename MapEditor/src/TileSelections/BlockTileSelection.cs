/*
 * A tile selection made of a rectangular block of tiles that repeats across a target area. Each
 * FillArea first clips the requested rectangle to the layer through TileSelection.Clip. It then
 * walks the clipped cells while stepping through the block, wrapping back to the block's start at
 * each edge. This keeps the pattern anchored at left, top even when that corner lies outside the
 * layer. The masked overloads write only the cells whose mask entry is true.
 */
using MapEditor.Document;

namespace MapEditor.TileSelections
{
    class BlockTileSelection : TileSelection
    {
        private TileBlock _tiles;
        private int _tileWidth = 32;
        private int _tileHeight = 32;

        public TileBlock Tiles { get { return _tiles; } }

        public int TileWidth { get { return _tileWidth; } }

        public int TileHeight { get { return _tileHeight; } }

        public BlockTileSelection(TileBlock tiles, int tileWidth, int tileHeight)
        {
            _tiles = tiles;
            _tileWidth = tileWidth;
            _tileHeight = tileHeight;
        }

        #region TileSelection Members

        public override int Width
        {
            get { return _tiles.Width; }
        }

        public override int Height
        {
            get { return _tiles.Height; }
        }

        public override void FillArea(TileBlock layer, int left, int top, int width, int height)
        {
            int clippedLeft, clippedTop, clippedRight, clippedBottom;
            TileSelection.Clip(layer, left, top, width, height, out clippedLeft, out clippedTop, out clippedRight, out clippedBottom);

            int py = clippedTop;
            // Rows cut off by clipping are folded into the block height. With top at -5,
            // clippedTop at 0 and a 2-row block, drawing starts at block row 1.
            int ty = top < clippedTop ? (clippedTop - top) % Height : 0;

            while (py < clippedBottom)
            {
                int px = clippedLeft;
                int tx = left < clippedLeft ? (clippedLeft - left) % Width : 0;
                while (px < clippedRight)
                {
                    layer[px, py] = _tiles[tx, ty];
                    px++;
                    // Wraps after the last column, so a 3-wide block gives columns 0, 1, 2, 0, 1,
                    // 2 across a row.
                    tx = tx < _tiles.Width - 1 ? tx + 1 : 0;
                }
                py++;
                ty = ty < _tiles.Height - 1 ? ty + 1 : 0;
            }
        }

        public override void FillArea(TileBlock layer, int left, int top, int width, int height, bool[,] mask)
        {
            // The mask is read from its own origin, lined up with the fill rectangle's top-left
            // corner.
            FillArea(layer, left, top, width, height, mask, 0, 0);
        }

        public override void FillArea(TileBlock layer, int left, int top, int width, int height, bool[,] mask, int maskLeft, int maskTop)
        {
            int clippedLeft, clippedTop, clippedRight, clippedBottom;
            TileSelection.Clip(layer, left, top, width, height, out clippedLeft, out clippedTop, out clippedRight, out clippedBottom);

            int py = clippedTop;
            // offset into the tile array, in case we're starting drawing in the middle of the current tiles
            int ty = top < clippedTop ? (clippedTop - top) % Height : 0;
            while (py < clippedBottom)
            {
                int px = clippedLeft;
                // offset into the tile array, in case we're starting drawing in the middle of the current tiles
                int tx = left < clippedLeft ? (clippedLeft - left) % Width : 0;
                while (px < clippedRight)
                {
                    // The mask is indexed relative to the fill rectangle plus the mask offset, not
                    // to the layer, so it must cover every clipped cell. The cell at left+2, top+1
                    // reads mask[maskLeft+2, maskTop+1].
                    if (mask[px - left + maskLeft, py - top + maskTop])
                    {
                        layer[px, py] = _tiles[tx, ty];
                    }
                    px++;
                    tx = tx < _tiles.Width - 1 ? tx + 1 : 0;
                }
                py++;
                ty = ty < _tiles.Height - 1 ? ty + 1 : 0;
            }
        }

        #endregion
    }
}
