/*
 * Each alignment value is a distinct bit, so choices can be combined, e.g. Right | Bottom = 48.
 */
namespace GFX
{
    public enum TextAlignment
    {
        Default = 0,
        Left = 1 << 0,
        Top = 1 << 1,

        HorizontalCentre = 1 << 2,
        VerticalCentre = 1 << 3,

        Right = 1 << 4,
        Bottom = 1 << 5
    }
}
