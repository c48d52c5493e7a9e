using System;

namespace GFX
{
    /// <summary>
    /// Represents a graphics device
    /// </summary>
    public interface IDevice : IDisposable
    {
        /// <summary>
        /// Gets the sprite factory
        /// </summary>
        ISpriteFactory SpriteFactory { get; }

        /// <summary>
        /// Gets the tilesheet factory
        /// </summary>
        ITileSheetFactory TileSheetFactory { get; }

        /// <summary>
        /// Gets the Font factory
        /// </summary>
        IFontFactory FontFactory { get; }
        
        /// <summary>
        /// Gets the Grid factory
        /// </summary>
        IGridFactory GridFactory { get; }

        /// <summary>
        /// Retrieves or sets the active viewport
        /// </summary>
        IViewport ActiveViewport { get;set; }

        /// <summary>
        /// Gets the clipping region
        /// </summary>
        IClipRegion ClipRegion { get; }

        /// <summary>
        /// Gets a string detailing the device
        /// </summary>
        string Information { get; }
        
        /// <summary>
        /// Indicates the grpahics device is ready to start drawing frame
        /// </summary>
        /// <returns></returns>
        bool StartRender();

        /// <summary>
        /// Indicates the grpahics device is finished with this frame.
        /// This should flip the back buffer to the front.
        /// </summary>
        void EndRender();
    }
}
