namespace MapEditor.TileSelections
{
    /// <summary>
    /// Describes the result of erasing with area or mask.
    /// </summary>
    internal class EmptyTileSelection : TileSelection
    {
        /// <summary>
        /// 1
        /// </summary>
        public override int Width
        {
            // Fixed at 1x1. FillArea ignores this size and erases whatever width and height it is
            // given.
            get { return 1; }
        }

        /// <summary>
        /// 1
        /// </summary>
        public override int Height
        {
            get { return 1; }
        }

        /// <summary>
        /// Fills an area of the given layer with an eraser.
        /// </summary>
        /// <param name="layer">The layer to erase.</param>
        /// <param name="left">The x-coordinate of the left side the erasing region will be drawn at.</param>
        /// <param name="top">The y-coordinate of the top side the erasing region will be drawn at.</param>
        /// <param name="width">The width of the erasing region.</param>
        /// <param name="height">The height of the erasing region.</param>
        public override void FillArea(Document.TileBlock layer, int left, int top, int width, int height)
        {
            // Only the overlap with the layer is erased. For example, left -2 and width 5 on a
            // layer 10 wide erase x 0 to 2. A region wholly off the layer erases nothing.
            int clipTop, clipLeft, clipRight, clipBottom;
            Clip(layer, left, top, width, height,
                out clipLeft, out clipTop, out clipRight, out clipBottom);


            for (int y = clipTop; y < clipBottom; y++)
            {
                for (int x = clipLeft; x < clipRight; x++)
                {
                    layer[x, y] = Document.Tile.Empty;
                }
            }
        }

        /// <summary>
        /// Fills an area of the given layer with an eraser. The eraser will
        /// only draw at positions where the mask is true.
        /// </summary>
        /// <param name="layer">The layer to erase.</param>
        /// <param name="left">The x-coordinate of the left side the erasing region will be drawn at.</param>
        /// <param name="top">The y-coordinate of the top side the erasing region will be drawn at.</param>
        /// <param name="width">The width of the erasing region.</param>
        /// <param name="height">The height of the erasing region.</param>
        /// <param name="mask">The pre-generated boolean mask of where the eraser should be drawn.</param>
        public override void FillArea(Document.TileBlock layer, int left, int top, int width, int height, bool[,] mask)
        {
            // A zero mask origin lines mask[0, 0] up with (left, top).
            FillArea(layer, left, top, width, height, mask, 0, 0);
        }

        /// <summary>
        /// Fills an area of the given layer with an eraser. The eraser will
        /// only draw at positions where the mask is true.
        /// </summary>
        /// <param name="layer">The layer to erase.</param>
        /// <param name="left">The x-coordinate of the left side the erasing region will be drawn at.</param>
        /// <param name="top">The y-coordinate of the top side the erasing region will be drawn at.</param>
        /// <param name="width">The width of the erasing region.</param>
        /// <param name="height">The height of the erasing region.</param>
        /// <param name="mask">The pre-generated boolean mask of where the eraser should be drawn.</param>
        /// <param name="maskLeft">The x-coordinate this portion of the mask should be drawn at.</param>
        /// <param name="maskTop">The y-coordinate this portion of the mask should be drawn at.</param>
        public override void FillArea(Document.TileBlock layer, int left, int top, int width, int height, bool[,] mask, int maskLeft, int maskTop)
        {
            int clipTop, clipLeft, clipRight, clipBottom;
            Clip(layer, left, top, width, height,
                out clipLeft, out clipTop, out clipRight, out clipBottom);


            for (int y = clipTop; y < clipBottom; y++)
            {
                for (int x = clipLeft; x < clipRight; x++)
                {
                    // The mask is indexed from the unclipped origin, so clipping does not shift
                    // it. With left -2, layer x 0 reads mask column 2 + maskLeft. Indices past the
                    // mask's bounds throw. A null mask means the whole area.
                    if (mask == null || mask[x - left + maskLeft, y - top + maskTop])
                    {
                        layer[x, y] = Document.Tile.Empty;
                    }
                }
            }
        }
    }
}
