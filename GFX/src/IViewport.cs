using System.Drawing;

namespace GFX
{
    /// <summary>
    /// Represents the rendering part of a window
    /// Pan = The point the top left of the viewport represents
    /// Size = The size of the viewport in world space
    /// </summary>
    public interface IViewport
    {
        /// <summary>
        /// Pan and Size are in world units, not screen pixels.
        /// </summary>
        PointF Pan { get; }
        SizeF Size { get; }
    }
}
