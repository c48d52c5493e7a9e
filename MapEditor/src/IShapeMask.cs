namespace MapEditor
{
    /// <summary>
    /// Provides boolean masks of a brush shape at a given size.
    /// </summary>
    public interface IShapeMask
    {
        /// <summary>
        /// Returns a mask and reports its width and height through the out parameters.
        /// </summary>
        bool[,] GetBrushMask(int size, out int maskWidth, out int maskHeight);

        bool[,] GetBrushMaskOutline(int size, out int maskWidth, out int maskHeight);
    }
}
