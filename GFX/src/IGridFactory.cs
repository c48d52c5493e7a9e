/*
 * Creates grids without parameters, since all sizes are passed when drawing.
 */
namespace GFX
{
    public interface IGridFactory
    {
        IGrid ConstructGrid();
    }
}
