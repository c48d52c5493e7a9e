/*
 * Eyedropper tool that picks up the tile under the mouse into the palette: a left click sets the
 * foreground tile selection and a right click the background one. Activate looks up the map,
 * palette and viewport states by name and must run before any mouse call, since the handlers use
 * them without null checks; Deactivate restores the cursor and drops the references.
 */
using System.Drawing;
using System.Windows.Forms;

using MapEditor.Document;
using MapEditor.EditStates;
using MapEditor.TileSelections;
using MapEditor.ToolAttributes;

namespace MapEditor.Tools
{
	[Description("Eyedropper", "Eyedropper tool")]
	[HotKey(Keys.E)]
	internal class EyedropperTool : ITool
	{
		public Control CreateOptionsControl() { return null; }

		public void Activate(IEditContext state)
		{
			_mapState = state.GetEditState<MapState>("MapState");
			_paletteState = state.GetEditState<PaletteState>("PaletteState");
			_viewportState = state.GetEditState<ViewportState>("ViewportState");
			
			_viewportState.Cursor = Cursors.Cross;
		}
		public void Deactivate()
		{
			_viewportState.Cursor = Cursors.Default;
			_mapState = null;
			_paletteState = null;
			_viewportState = null;
		}

		#region Input Handling
		public void MouseDown(int mouseX, int mouseY, MouseButtons button)
		{
			// The viewport turns window pixels into map pixels, which are then divided by the
			// layer's tile size.
			Point coord = _viewportState.MapWindowCoordToMapCoord(mouseX, mouseY);
			
			if(!_mapState.IsSelectedLayerValid()) return;
			Layer layer = _mapState.Map.Layers[_mapState.SelectedLayerIndex];
			TileBlock data = layer.Tiles;
			
			Size tileSize = new Size(layer.TileWidth, layer.TileHeight);
			
			// Rounded down, so a click just left of or above the layer gives tile -1.
			Point tileCoord = new Point((int)System.Math.Floor((double)coord.X / tileSize.Width), (int)System.Math.Floor((double)coord.Y / tileSize.Height));

			// Clicks outside the layer's tile block do nothing. Example: with 32-pixel tiles, map
			// point (70, 10) gives tile (2, 0).
			if(tileCoord.X >= 0 && tileCoord.Y >= 0
				&& tileCoord.X < data.Width && tileCoord.Y < data.Height)
			{
				Tile selected = data[tileCoord.X, tileCoord.Y];

				// An empty tile is picked up as an EmptyTileSelection rather than as a single-tile
				// selection holding Tile.Empty.
				TileSelection tileSel = (selected != Tile.Empty)
					? new SingleTileSelection(selected) as TileSelection
					: new EmptyTileSelection() as TileSelection;

				// Other buttons, such as the middle one, change nothing in the palette.
				switch(button)
				{
				case MouseButtons.Left:
					_paletteState.ForegroundTileSelection = tileSel;
					break;
				case MouseButtons.Right:
					_paletteState.BackgroundTileSelection = tileSel;
					break;
				}
			}
		}
		public void MouseUp(int x, int y, MouseButtons button) { }
		public void MouseMove(int x, int y, MouseButtons button) { }
		#endregion
		
		#region Private members
		private MapState _mapState;
		private PaletteState _paletteState;
		private ViewportState _viewportState;
		#endregion
	}
}
