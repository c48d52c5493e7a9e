/*
 * Fills a rectangle of a layer with tiles picked at random from a stored block, either everywhere
 * or only where a boolean mask is set. Each FillArea call first clips the requested rectangle with
 * the base class's Clip, then walks the clipped rows and columns and draws a random column and row
 * of the block for every cell. The masked overload without offsets passes zero offsets to the one
 * with offsets. Width and Height report the block's size.
 */
using System;
using MapEditor.Document;

namespace MapEditor.TileSelections
{
    class RandomTileSelection : TileSelection
    {
        private TileBlock _tiles;

        public TileBlock Tiles
        {
            get
            {
                return _tiles;
            }
        }
        public int TileWidth
        {
            get
            {
                return _tileWidth;
            }
        }
        public int TileHeight
        {
            get
            {
                return _tileHeight;
            }
        }

        /// <summary>
        /// These defaults are overwritten by the constructor, which always sets both tile sizes.
        /// </summary>
        private int _tileWidth = 32;
        private int _tileHeight = 32;
        /// <summary>
        /// One Random instance serves every fill, so successive calls continue the same sequence.
        /// </summary>
        private Random _random = new Random();

        public RandomTileSelection(TileBlock tiles, int tileWidth, int tileHeight)
        {
            this._tiles = tiles;
            this._tileWidth = tileWidth;
            this._tileHeight = tileHeight;
        }
        public override int Width
        {
            get
            {
                return _tiles.Width;
            }
        }
        public override int Height
        {
            get
            {
                return _tiles.Height;
            }
        }

        /// <summary>
        /// Each cell gets a uniformly random tile from the block.
        /// </summary>
        public override void FillArea(TileBlock layer, int left, int top, int width, int height)
        {
            int clippedTop, clippedLeft, clippedRight, clippedBottom;
            Clip(layer, left, top, width, height, out clippedLeft, out clippedTop, out clippedRight, out clippedBottom);

            // Rows run from clippedTop up to but not including clippedBottom, and columns likewise
            // stop before clippedRight.
            for (int i = clippedTop; i < clippedBottom; i++)
            {
                for (int j = clippedLeft; j < clippedRight; j++)
                {
                    // Column and row are drawn independently, so with a 2 by 3 block each of its 6
                    // tiles has a 1 in 6 chance per cell.
                    layer[j, i] = _tiles[_random.Next(_tiles.Width), _random.Next(_tiles.Height)];
                }
            }

        }
        public override void FillArea(TileBlock layer, int left, int top, int width, int height, bool[,] mask)
        {
            // With zero offsets, mask[0, 0] corresponds to the cell at (left, top).
            FillArea(layer, left, top, width, height, mask, 0, 0);
        }
        /// <summary>
        /// The mask is indexed relative to left and top, shifted by maskLeft and maskTop. For
        /// example, with left = 5 and maskLeft = 1, cell x = 7 reads mask column 3. The mask must
        /// cover the whole clipped area.
        /// </summary>
        public override void FillArea(TileBlock layer, int left, int top, int width, int height, bool[,] mask, int maskLeft, int maskTop)
        {
            int clippedTop, clippedLeft, clippedRight, clippedBottom;
            Clip(layer, left, top, width, height, out clippedLeft, out clippedTop, out clippedRight, out clippedBottom);
            for (int i = clippedTop; i < clippedBottom; i++)
            {
                for (int j = clippedLeft; j < clippedRight; j++)
                {
                    if (mask[j - left + maskLeft, i - top + maskTop])
                    {
                        layer[j, i] = _tiles[_random.Next(_tiles.Width), _random.Next(_tiles.Height)];
                    }
                }
            }
        }
    }
}
