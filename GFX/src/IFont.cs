/*
 * Draws text at a point or aligned inside a rectangle, each at depth z.
 */
using System;
using System.Drawing;

namespace GFX
{
    public interface IFont : IDisposable
    {
        void Draw(string text, float x, float y, float z);
        void Draw(string text, RectangleF area, float z, TextAlignment alignment);
    }
}
