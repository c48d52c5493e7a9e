/*
 * Exposes a clip rectangle together with a flag that switches clipping on or off.
 */
using System.Drawing;

namespace GFX
{
    public interface IClipRegion
    {
        bool ClipEnabled { get;set; }
        RectangleF ClipArea { get; set; }
    }
}
