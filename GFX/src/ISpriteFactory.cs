/*
 * Creates a sprite from the given file name.
 */
namespace GFX
{
    public interface ISpriteFactory
    {
        ISprite ConstructSprite(string filename);
    }
}
