/*
 * Builds square brush masks indexed [x, y], with both sides equal to the brush size: one mask
 * fully filled, the other with only its border cells set.
 */
namespace MapEditor.ShapeMasks
{
    /// <summary>
    /// Square shape mask
    /// </summary>
    class SquareShapeMask : IShapeMask
    {
        public bool[,] GetBrushMask(int size, out int maskWidth, out int maskHeight)
        {
            maskWidth = maskHeight = size;
            bool[,] mask = new bool[maskWidth, maskHeight];
            for (int y = 0; y < maskHeight; y++)
            {
                for (int x = 0; x < maskWidth; x++)
                {
                    mask[x, y] = true;
                }
            }
            return mask;
        }
        /// <summary>
        /// With size 1, all four loops set the single cell [0,0]. With size 3, only the centre
        /// [1,1] stays false. Size 0 gives an empty array because no loop body runs.
        /// </summary>
        public bool[,] GetBrushMaskOutline(int size, out int maskWidth, out int maskHeight)
        {
            maskWidth = maskHeight = size;
            bool[,] mask = new bool[maskWidth, maskHeight];

            for (int y = 0; y < maskHeight; y++)
            {
                mask[0, y] = true;
            }
            for (int y = 0; y < maskHeight; y++)
            {
                mask[maskWidth - 1, y] = true;
            }
            for (int x = 0; x < maskWidth; x++)
            {
                mask[x, 0] = true;
            }
            for (int x = 0; x < maskWidth; x++)
            {
                mask[x, maskHeight - 1] = true;
            }

            return mask;
        }
    }
}
