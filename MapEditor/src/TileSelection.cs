using MapEditor.Document;

namespace MapEditor
{
    /// <summary>
    /// Describes a selected region of a tilemap or tilesheet.
    /// </summary>
    public abstract class TileSelection
    {
        /// <summary>
        /// Describes the width of the underlying selection, in tiles. This
        /// width is not always the same as the width of the selection region in a
        /// tile layer or tile sheet.
        /// </summary>
        /// <example>A copy-and-paste operation constrained by the mask of a
        /// rotated selection is conceptually two times as wide as the selection,
        /// reguardless of its rotated oreintation.</example>
        public abstract int Width { get; }
        /// <summary>
        /// Describes the height of the underlying selection, in tiles. This
        /// height is not always the same as the height of the selection region in a
        /// tile layer or tile sheet.
        /// </summary>
        /// <example>A copy-and-paste operation constrained by the mask of a
        /// rotated selection is conceptually two times as wide as the selection,
        /// reguardless of its rotated oreintation.</example>
        public abstract int Height { get; }

        /// <summary>
        /// Runs a creative action on the given layer by performing
        /// pure-Impressionist painting.
        /// </summary>
        /// <param name="tiles">The layer to paint onto.</param>
        /// <param name="left">The x-coordinate of the cursor on the layer.</param>
        /// <param name="top">The y-coordinate of the cursor on the layer.</param>
        /// <param name="width">The width of the drawing operation in tiles.</param>
        /// <param name="height">The height of the drawing operation in tiles.</param>
        public abstract void FillArea(TileBlock tiles, int left, int top, int width, int height);

        /// <summary>
        /// Runs a creative action on the given layer by performing
        /// Impressionist painting, drawing only in the mask locations.
        /// </summary>
        /// <param name="tiles">The layer to paint onto.</param>
        /// <param name="left">The x-coordinate of the cursor on the layer.</param>
        /// <param name="top">The y-coordinate of the cursor on the layer.</param>
        /// <param name="width">The width of the mask in tiles.</param>
        /// <param name="height">The height of the mask in tiles.</param>
        /// <param name="mask">The mask, describing where drawing is allowed.</param>
        public abstract void FillArea(TileBlock tiles, int left, int top, int width, int height, bool[,] mask);

        /// <summary>
        /// Runs a creative action on the given layer by performing
        /// Impressionist painting, drawing only in the mask locations.
        /// </summary>
        /// <param name="tiles">The layer to paint onto.</param>
        /// <param name="left">The x-coordinate of the cursor on the layer.</param>
        /// <param name="top">The y-coordinate of the cursor on the layer.</param>
        /// <param name="width">The width of the mask in tiles.</param>
        /// <param name="height">The height of the mask in tiles.</param>
        /// <param name="mask">The mask, describing where drawing is allowed.</param>
        public abstract void FillArea(TileBlock tiles, int left, int top, int width, int height, bool[,] mask, int maskLeft, int maskTop);

        /// <summary>
        /// Calculates the clipped area rectangle from the tile block being drawn onto and the left, top, width, and
        /// height of the area being drawn onto.
        /// </summary>
        /// <param name="tiles">The destination layer</param>
        /// <param name="left">The left edge of the area being drawn onto the destination layer</param>
        /// <param name="top">The rop edge of the area being drawn onto the destination layer</param>
        /// <param name="width">The width of the area being drawn onto the destination layer</param>
        /// <param name="height">The height of the area being drawn onto the destination layer</param>
        /// <param name="clipLeft">The x-coordinate the effective drawing area begins at</param>
        /// <param name="clipTop">The y-coordinate the effective drawing area begins at</param>
        /// <param name="clipRight">The x-coordinate the effective drawing area ends at</param>
        /// <param name="clipBottom">The y-coordinate the effective drawing area ends at</param>
        protected static void Clip(TileBlock tiles, int left, int top, int width, int height, out int clipLeft, out int clipTop, out int clipRight, out int clipBottom)
        {
            // Produces a half-open range: drawing covers clipLeft <= x < clipRight and clipTop <=
            // y < clipBottom, matching the callers' loops. Negative near edges clamp to 0. The
            // result can be an empty or inverted range, and loops using < then run zero times, so
            // callers need no separate bounds check.
            clipTop = (top < 0) ? 0 : top;
            clipLeft = (left < 0) ? 0 : left;
            // The far edge clamps to the block size. For example, left 8 and width 5 on a block 10
            // wide give clipLeft 8 and clipRight 10, so only two columns are drawn.
            clipRight = (left + width > tiles.Width) ? tiles.Width : left + width;
            // An area wholly outside the block yields an inverted range. For example, top 12 on a
            // block 10 high gives clipTop 12 and clipBottom 10, and top -5 with height 3 gives
            // clipTop 0 and clipBottom -2. Both draw nothing.
            clipBottom = (top + height > tiles.Height) ? tiles.Height : top + height;
        }
    }
}
