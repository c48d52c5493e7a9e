using MapEditor.Document;

namespace MapEditor.TileSelections
{
	///<summary>
	///A selection that contains a single tile.
	///</summary>
	internal class SingleTileSelection : TileSelection
	{
		///<summary>
		///The selected tile.
		///</summary>
		public Tile SelectedTile
		{
			get { return _selectedTile; }
		}
		
		///<summary>
		///Creates an instance of the SingleTileSelection class with the given tile.
		///</summary>
		///<param name="tile">The tile to select.</param>
		public SingleTileSelection(Tile tile)
		{
			_selectedTile = tile;
		}
		
		///<summary>
		///Gets the dimensions of this tile selection.
		///</summary>
		public override int Width { get { return 1; } }
		///<summary>
		///Gets the dimensions of this tile selection.
		///</summary>
		public override int Height { get { return 1; } }
		
		///<summary>
		///Fills an area of the given TileBlock.
		///</summary>
		///<param name="layer">The layer to fill.</param>
		///<param name="left">The left of the area to fill, in tiles.</param>
		///<param name="top">The top of the area to fill, in tiles.</param>
		///<param name="width">The width of the area to fill, in tiles.</param>
		///<param name="height">The height of the area to fill, in tiles.</param>
		public override void FillArea(TileBlock layer, int left, int top, int width, int height)
		{
			int clipLeft, clipTop, clipRight, clipBottom;
			TileSelection.Clip(layer, left, top, width, height, out clipLeft, out clipTop, out clipRight, out clipBottom);
			// Clip limits the loops to the part of the area that lies inside the block. The right
			// and bottom values are exclusive.
			for(int y = clipTop; y < clipBottom; y++)
			{
				for(int x = clipLeft; x < clipRight; x++)
				{
					layer[x, y] = _selectedTile;
				}
			}
		}
		/// <summary>
		/// With no offset given, the mask's origin lines up with (left, top).
		/// </summary>
		public override void FillArea(TileBlock layer, int left, int top, int width, int height, bool[,] mask)
		{
			FillArea(layer, left, top, width, height, mask, 0, 0);
		}
		public override void FillArea(TileBlock layer, int left, int top, int width, int height, bool[,] mask, int maskLeft, int maskTop)
		{
			int clipLeft, clipTop, clipRight, clipBottom;
			TileSelection.Clip(layer, left, top, width, height, out clipLeft, out clipTop, out clipRight, out clipBottom);
			for(int y = clipTop; y < clipBottom; y++)
			{
				for(int x = clipLeft; x < clipRight; x++)
				{
					// The mask is indexed relative to the fill area plus the mask offset: x - left
					// + maskLeft. The mask must cover every clipped cell or an index exception is
					// thrown.
					if(mask[x - left + maskLeft, y - top + maskTop]) layer[x, y] = _selectedTile;
				}
			}
		}
		
		private Tile _selectedTile = Tile.Empty;
	}
}
