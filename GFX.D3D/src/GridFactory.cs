/*
 * Creates a new Grid bound to the device supplied at construction on each call, with no caching.
 */
namespace GFX.D3D
{
    class GridFactory : IGridFactory
    {
        Microsoft.DirectX.Direct3D.Device _device;

        public GridFactory(Microsoft.DirectX.Direct3D.Device device)
        {
            _device = device;
        }

        #region IGridFactory Members

        public IGrid ConstructGrid()
        {
            return new Grid(_device);
        }
        #endregion
    }
}
