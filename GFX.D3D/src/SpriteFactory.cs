using GFX;

namespace GFX.D3D
{
	/// <summary>
	/// Direct 3D implementation of the <see cref="ISpriteFactory"/> interface.
	/// </summary>
	class SpriteFactory : ISpriteFactory
	{
		private DeviceUtility _Utility;
		private SpriteRenderCache _Cache;

		/// <summary>
		/// Initialises a new instance of the <see cref="SpriteFactory"/> class.
		/// </summary>
		/// <param name="utility">The Direct 3D device utility.</param>
		/// <param name="cache">The cache of sprites to render.</param>
		public SpriteFactory(DeviceUtility utility, SpriteRenderCache cache)
		{
			_Utility = utility;
			_Cache = cache;
		}

		#region ISpriteFactory Members

		/// <summary>
		/// Constructs a new sprite, loading the given file.
		/// </summary>
		/// <param name="filename">The filename of the file to load for the sprite.</param>
		/// <returns>A sprite.</returns>
		public ISprite ConstructSprite(string filename)
		{
			// Each call opens the texture through the shared texture manager, so sprites made from
			// the same file share one texture and add one to its reference count.
			return new Sprite(_Cache, _Utility.TextureManager, filename);
		}

		#endregion
	}
}
