using MapEditor.Document;

namespace MapEditor.TileSelections
{
	internal class EmptyTileSelection : TileSelection
	{
		/// <summary>
		/// The selection reports itself as one tile, the same size as a single-tile selection.
		/// </summary>
		public override int Width { get { return 1; } }
		public override int Height { get { return 1; } }
		
		/// <summary>
		/// With no mask, every clipped cell is cleared. A null mask means the whole area.
		/// </summary>
		public override void FillArea(TileBlock layer, int left, int top, int width, int height)
		{
			FillArea(layer, left, top, width, height, null, 0, 0);
		}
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
					if(mask == null || mask[x - left + maskLeft, y - top + maskTop]) layer[x, y] = Tile.Empty;
				}
			}
		}
	}
}
