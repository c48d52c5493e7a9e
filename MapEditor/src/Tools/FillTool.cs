/*
 * Flood-fills the connected area of matching tiles under the mouse with the palette's foreground
 * selection on a left click or its background selection on a right click, and commits the result
 * as a PlaceTilesAction through the migrator service. A scanline queue builds a boolean mask over
 * the whole layer and tracks the bounding box of the filled tiles; only that box is then copied,
 * the selection paints the masked tiles into the copy, and the copy goes to the action. Activate
 * must run first, since the handlers use the looked-up states and service directly.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using MapEditor.Actions;
using MapEditor.Document;
using MapEditor.EditStates;
using MapEditor.TileSelections;
using MapEditor.ToolAttributes;

namespace MapEditor.Tools
{
	[HotKey(Keys.F)]
	[Description("Fill", "Fill tool")]
	internal class FillTool : ITool
	{
		public Control CreateOptionsControl() { return null; }

		public void Activate(IEditContext state)
		{
			_mapState = state.GetEditState<MapState>("MapState");
			_paletteState = state.GetEditState<PaletteState>("PaletteState");
			_viewportState = state.GetEditState<ViewportState>("ViewportState");
			_migrator = state.GetEditService<IMigrator>("Migrator");

			_viewportState.Cursor = Cursors.Cross;
		}
		public void Deactivate()
		{
			_viewportState.Cursor = Cursors.Default;
			_mapState = null;
			_paletteState = null;
			_viewportState = null;
			_migrator = null;
		}

		#region Input Handling
		public void MouseDown(int mouseX, int mouseY, MouseButtons button)
		{
			TileSelection selection = null;
			switch(button)
			{
			case MouseButtons.Left:	selection = _paletteState.ForegroundTileSelection; break;
			case MouseButtons.Right: selection = _paletteState.BackgroundTileSelection; break;
			}

			// Buttons other than left and right, or an unset palette selection, leave the map
			// unchanged.
			if(selection == null) return;

			Point coord = _viewportState.MapWindowCoordToMapCoord(mouseX, mouseY);
			
			if(!_mapState.IsSelectedLayerValid()) return;
			Layer layer = _mapState.Map.Layers[_mapState.SelectedLayerIndex];
			TileBlock data = layer.Tiles;
			
			// One flag per tile of the layer; true marks tiles already filled, so the scans below
			// never revisit them.
			bool[,] region = new bool[data.Width, data.Height];

			Size tileSize = new Size(layer.TileWidth, layer.TileHeight);
			// Rounded down, so a click just left of or above the layer gives tile -1.
			Point tileCoord = new Point((int)System.Math.Floor((double)coord.X / tileSize.Width), (int)System.Math.Floor((double)coord.Y / tileSize.Height));

			// The bounds start at the clicked tile and grow with the fill.
			int minx = tileCoord.X, maxx = tileCoord.X;
			int miny = tileCoord.Y, maxy = tileCoord.Y;

			//Flood fill
			if(tileCoord.X >= 0 && tileCoord.Y >= 0
				&& tileCoord.X < data.Width && tileCoord.Y < data.Height)
			{
				Tile start = data[tileCoord.X, tileCoord.Y];

				Queue<Point> queue = new Queue<Point>(30);
				queue.Enqueue(tileCoord);
				while(queue.Count > 0)
				{
					Point pt = queue.Dequeue();
					if(pt.Y < miny) miny = pt.Y; if(pt.Y > maxy) maxy = pt.Y;
					
					int left, right;
					// Scans outward from the dequeued point along its row while neighbours match
					// the start tile and are not yet filled, giving the run from left to right
					// inclusive.
					for(left = pt.X; (left > 0 && data[left - 1, pt.Y] == start && !region[left - 1, pt.Y]); left--) ;
					for(right = pt.X; (right < data.Width - 1 && data[right + 1, pt.Y] == start && !region[right + 1, pt.Y]); right++) ;
					
					if(left < minx) minx = left; if(right > maxx) maxx = right;

					// Each tile of the run is marked, and matching unfilled tiles directly above
					// and below are queued, so every row of the connected area is reached.
					// Example: clicking (2, 0) in a row whose tiles 1 to 4 match fills tiles 1 to
					// 4 and queues the matching ones in row 1.
					for(int i = left; i <= right; i++)
					{
						region[i, pt.Y] = true;

						//Queue points on the line above for processing
						if(pt.Y > 0 && data[i, pt.Y - 1] == start && !region[i, pt.Y - 1])
							queue.Enqueue(new Point(i, pt.Y - 1));
						//...and below as well
						if(pt.Y < data.Height - 1 && data[i, pt.Y + 1] == start && !region[i, pt.Y + 1])
							queue.Enqueue(new Point(i, pt.Y + 1));
					}
				}

				// Copies only the bounding box of the fill; with x from 1 to 4 and y from 0 to 2
				// the buffer is 4 by 3 tiles.
				TileBlock clipbuffer = data.Clone(minx, miny, maxx - minx + 1, maxy - miny + 1);
				// The mask offsets minx and miny line buffer tile (0, 0) up with region[minx,
				// miny], so only filled tiles change while the rest of the box keeps its current
				// tiles.
				selection.FillArea(clipbuffer, 0, 0, clipbuffer.Width, clipbuffer.Height, region, minx, miny);

				// The action receives the painted buffer together with its position minx, miny on
				// the selected layer.
				_migrator.CommitAction(new PlaceTilesAction("Fill", _mapState.SelectedLayerIndex, clipbuffer, minx, miny));
			}
		}
		public void MouseUp(int x, int y, MouseButtons button) { }
		public void MouseMove(int x, int y, MouseButtons button) { }
		#endregion
		
		#region Private members
		private MapState _mapState;
		private PaletteState _paletteState;
		private ViewportState _viewportState;
		
		private IMigrator _migrator;
		#endregion
	}
}
