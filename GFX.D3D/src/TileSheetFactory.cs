namespace GFX.D3D
{
	/// <summary>
	/// Direct3D implementation of the <see cref="ITileSheetFactory"/> interface.
	/// </summary>
	class TileSheetFactory : ITileSheetFactory
	{
		private DeviceUtility _Utility;

		/// <summary>
		/// Initialises a new instance of the <see cref="TileSheetFactory"/> class.
		/// </summary>
		/// <param name="utility">The Direct3D device utility.</param>
		public TileSheetFactory(DeviceUtility utility)
		{
			_Utility = utility;
		}

		#region ITileSheetFactory Members

		/// <summary>
		/// Constructs a new tile sheet.
		/// </summary>
		/// <param name="width">The width, in number of tiles, of the tile sheet.</param>
		/// <param name="height">The height, in number of tiles, of the tile sheet.</param>
		/// <param name="tilesetName">The filename of the tileset.</param>
		/// <param name="tileWidth">The width, in pixels, of each tile.</param>
		/// <param name="tileHeight">The height, in pixels, of each tile.</param>
		/// <returns>A tile sheet.</returns>
		public ITileSheet ConstructTileSheet(int width, int height, string tilesetName, int tileWidth, int tileHeight)
		{
			// The tile sheet loads its tileset texture through the shared texture manager.
			return new TileSheet(_Utility, width, height, tilesetName, tileWidth, tileHeight);
		}
		#endregion
	}
}
