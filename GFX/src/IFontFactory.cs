/*
 * Creates fonts from a family name and size, with an optional bold flag.
 */
namespace GFX
{
    public interface IFontFactory
    {
        IFont ConstructFont(string family, int size);
        IFont ConstructFont(string family, int size, bool isBold);
    }
}
