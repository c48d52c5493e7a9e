using System;
using System.Drawing;

namespace GFX
{
    public interface ISprite : IDisposable
    {
        /// <summary>
        /// Gets the total size of the tilesheet
        /// </summary>
        Size SpriteSheetSize { get;}


        /// <summary>
        /// uv is the source corner on the sheet and frameSize the region copied, which is also the
        /// drawn size.
        /// </summary>
        void Draw(float x, float y, float z, PointF uv, SizeF frameSize);
        /// <summary>
        /// Separate destination and source sizes allow scaling, e.g. a 16x16 source drawn at 32x32.
        /// </summary>
        void Draw(PointF destPosition, SizeF destSize, float destDepth, PointF sourcePosition, SizeF sourceSize);
    }
}
