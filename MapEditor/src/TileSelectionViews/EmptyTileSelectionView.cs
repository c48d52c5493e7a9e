/*
 * Supplies the palette image for an empty selection: a new 32 by 32 bitmap filled with magenta on
 * each call.
 */
using System.Drawing;
using MapEditor.Document;

namespace MapEditor.TileSelectionViews
{
	internal class EmptyTileSelectionView : ITileSelectionView
	{
		public Bitmap GetPaletteImage(TilesetTable globalTilesets, ITilesetIdMapper mapper)
		{
			Bitmap result = new Bitmap(32, 32);
			using (Graphics g = Graphics.FromImage(result))
			{
				g.Clear(Color.Magenta);
			}
			return result;
		}
	}
}
