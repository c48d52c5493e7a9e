using System;
using MapEditor.Document;

namespace MapEditor.EditStates
{
    /// <summary>
    /// A temporary layer used during a creative action to preview what it will do
    /// before it actually happens.
    /// </summary>
    class ScratchLayerState : IEditState
    {
        private TileBlock _tiles;
        /// <summary>
        /// The tiles used by the scratch layer to preview creative actions.
        /// </summary>
        public TileBlock Tiles
        {
            get { return _tiles; }
        }

        private bool[,] _mask;
        /// <summary>
        /// The tile-by-tile mask of what areas of this scratch layer have drawn onto it.
        /// </summary>
        public bool[,] Mask
        {
            get { return _mask; }
        }

        /// <summary>
        /// Tracks the layer most recently opened for scratch space. Until a layer
        /// has been opened, this is negative one.
        /// </summary>
        private int _layerIndex = -1;
        /// <summary>
        /// The index of the current scratch space layer. Only valid if InUse is
        /// true.
        /// </summary>
        public int LayerIndex
        {
            get { return _layerIndex; }
        }

        private bool _inUse;
        /// <summary>
        /// True if this scratch layer is currently being used for scratch space, false
        /// if the scratch layer is currently not in use.
        /// </summary>
        public bool InUse
        {
            get { return _inUse; }
        }

        /// <summary>
        /// Creates a new scratch layer.
        /// </summary>
        /// <param name="initialWidth">The initial tile width of the scratch layer.</param>
        /// <param name="initialHeight">The initial tile height of the scratch layer.</param>
        public ScratchLayerState(int initialWidth, int initialHeight)
        {
            // Tiles and mask always share dimensions, and Open reallocates both together.
            _tiles = new TileBlock(initialWidth, initialHeight);
            _mask = new bool[initialWidth, initialHeight];
        }

        /// <summary>
        /// Opens the scratch layer for the specified layer index with a minimum size.
        /// </summary>
        /// <param name="layerIndex">The index of the layer the data will be copied from.</param>
        /// <param name="requiredWidth">The minimum width of the scratch layer.</param>
        /// <param name="requiredHeight">The minimum height of the scratch layer.</param>
        public void Open(int layerIndex, int requiredWidth, int requiredHeight)
        {
            // Open is refused while the layer is already open, so Close must run first.
            if (_inUse)
            {
                throw new Exception("Not validated.");
            }

            // Grows only and never shrinks. Each side becomes the larger of the requested and
            // current size, so 20x10 asked for 15x30 becomes 20x30. Growing discards the old tiles
            // and mask. Otherwise both persist between opens.
            if (requiredWidth > _tiles.Width || requiredHeight > _tiles.Height)
            {
                _tiles = new TileBlock(Math.Max(requiredWidth, _tiles.Width),
                    Math.Max(requiredHeight, _tiles.Height));
                _mask = new bool[_tiles.Width, _tiles.Height];
            }

            // Kept after Close, so the value is only meaningful while InUse is true.
            _layerIndex = layerIndex;
            _inUse = true;
        }

        /// <summary>
        /// Adds the source mask's set cells into the scratch mask, clipped to the scratch bounds.
        /// Nothing is cleared here; only Close clears bits.
        /// </summary>
        public void ORMask(bool[,] sourceMask, int width, int height, int destinationX, int destinationY)
        {
            // Precache bounds
            int clipLeft = (destinationX < 0) ? 0 : destinationX;
            int clipTop = (destinationY < 0) ? 0 : destinationY;
            int clipRight = (destinationX + width > _tiles.Width) ? _tiles.Width : destinationX + width;
            int clipBottom = (destinationY + height > _tiles.Height) ? _tiles.Height : destinationY + height;
            // OR the source mask into the scratch layer's mask
            for (int y = clipTop; y < clipBottom; y++)
            {
                for (int x = clipLeft; x < clipRight; x++)
                {
                    // The source is indexed relative to the destination, so parts off the edge are
                    // skipped. With destinationX -3, scratch x 0 reads source column 3.
                    _mask[x, y] |= sourceMask[x - destinationX, y - destinationY];
                }
            }
        }

        /// <summary>
        /// Creates a patch by copying the given region of the source tiles and
        /// replacing every tile that is set in the scratch layer's mask with the
        /// scratch layer's tile at the same position.
        /// </summary>
        /// <param name="source">The tiles the patch is copied from.</param>
        /// <param name="left">The x-coordinate of the left side of the region.</param>
        /// <param name="top">The y-coordinate of the top side of the region.</param>
        /// <param name="width">The width of the region.</param>
        /// <param name="height">The height of the region.</param>
        /// <returns>A copy of the region with the masked scratch tiles applied to it.</returns>
        public TileBlock MakePatch(TileBlock source, int left, int top, int width, int height)
        {
            int right = left + width;
            int bottom = top + height;

            // The region must lie inside both the source and the scratch layer, because no
            // clipping happens here. Scratch (x, y) maps to patch (x - left, y - top).
            TileBlock patch = source.Clone(left, top, width, height);
            for (int y = top; y < bottom; y++)
            {
                for (int x = left; x < right; x++)
                {
                    if (_mask[x, y])
                    {
                        patch[x - left, y - top] = _tiles[x, y];
                    }
                }
            }

            return patch;
        }

        /// <summary>
        /// Closes the scratch layer, making it available to other actions.
        /// </summary>
        /// <param name="dirtyRegionLeft">The left-most coordinate of the region that needs updated.</param>
        /// <param name="dirtyRegionTop">The top-most coordinate of the region that needs updated.</param>
        /// <param name="dirtyRegionWidth">The width of the region that needs updated.</param>
        /// <param name="dirtyRegionHeight">The height of the region that needs updated.</param>
        public void Close(int dirtyRegionLeft, int dirtyRegionTop, int dirtyRegionWidth, int dirtyRegionHeight)
        {
            // Precache bounds
            int left = (dirtyRegionLeft < 0) ? 0 : dirtyRegionLeft;
            // Only the dirty region of the mask is cleared, clamped to the scratch bounds. Mask
            // bits set outside it stay set into the next Open.
            int top = (dirtyRegionTop < 0) ? 0 : dirtyRegionTop;
            int right = (dirtyRegionLeft + dirtyRegionWidth > _tiles.Width) ? _tiles.Width : dirtyRegionLeft + dirtyRegionWidth;
            int bottom = (dirtyRegionTop + dirtyRegionHeight > _tiles.Height) ? _tiles.Height : dirtyRegionTop + dirtyRegionHeight;
            // Clear the area we used on our mask
            for (int y = top; y < bottom; y++)
            {
                for (int x = left; x < right; x++)
                {
                    _mask[x, y] = false;
                }
            }

            // Tiles are left as they are. The mask alone decides which scratch tiles take effect.
            _inUse = false;
        }
    }
}
