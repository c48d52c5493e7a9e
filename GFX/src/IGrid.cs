/*
 * Draws a grid at a position and depth, given overall and cell sizes.
 */
using System;

namespace GFX
{
    public interface IGrid : IDisposable
    {
        void Draw(float x, float y, float z, float width, float height, float cellWidth, float cellHeight);
    }
}
