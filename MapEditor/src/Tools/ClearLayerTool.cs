using System.Windows.Forms;
using MapEditor.EditStates;
using MapEditor.ToolAttributes;
using MapEditor.Document;
using MapEditor.Actions;

namespace MapEditor.Tools
{
	/// <summary>
	/// Represents a tool used to clear a layer of all data.
	/// </summary>
	[Description("Clear Layer", "Clear layer tool")]
	[HotKey(Keys.C)]
	internal class ClearLayerTool : ITool
	{
		/// <summary>
		/// Reference to the map state.
		/// </summary>
		private MapState _mapState;

		/// <summary>
		/// Reference to the palette state.
		/// </summary>
		private PaletteState _paletteState;

		/// <summary>
		/// Reference to the viewport state.
		/// </summary>
		private ViewportState _viewportState;

		/// <summary>
		/// The migrator.
		/// </summary>
		private IMigrator _migrator;

		/// <summary>
		/// Creates the optional tool options control (see OptionsForm class).
		/// May return a null reference indicating that no options exist for this tool.
		/// </summary>
		/// <returns>The tool options control.</returns>
		public Control CreateOptionsControl()
		{
			return null;
		}

		/// <summary>
		/// Activates this tool.
		/// </summary>
		/// <param name="state">The current edit context.</param>
		public void Activate(IEditContext state)
		{
			_mapState = state.GetEditState<MapState>();
			_paletteState = state.GetEditState<PaletteState>();
			_viewportState = state.GetEditState<ViewportState>();
			// The migrator is looked up by name; the edit states are looked up by type alone.
			_migrator = state.GetEditService<IMigrator>("Migrator");

			// Activate must run before Deactivate, because Deactivate dereferences _viewportState.
			_viewportState.Cursor = Cursors.Cross;
		}

		/// <summary>
		/// Deactivates this tool. Removes this tool's custom cursor, if one
		/// previously existed.
		/// </summary>
		public void Deactivate()
		{
			_viewportState.Cursor = Cursors.Default;

			_mapState = null;
			_paletteState = null;
			// _migrator is not cleared here, unlike the state fields; the next Activate overwrites
			// it.
			_viewportState = null;
		}

		/// <summary>
		/// Occurs when the user presses a mouse button. Handles user input.
		/// </summary>
		/// <param name="x">The mouse's current x-coordinate in map window coordinates.</param>
		/// <param name="y">The mouse's current y-coordinate in map window coordinates.</param>
		/// <param name="button">The mouse button pressed.</param>
		public void MouseDown(int x, int y, MouseButtons button)
		{
			// The left button fills with the foreground selection and the right button with the
			// background selection. Any other button does nothing.
			TileSelection selection;
			switch (button)
			{
				case MouseButtons.Left:
					selection = _paletteState.ForegroundTileSelection;
					break;
				case MouseButtons.Right:
					selection = _paletteState.BackgroundTileSelection;
					break;
				default:
					return;
			}

			// The check comes after the button switch, so an invalid layer never builds a block
			// the size of the whole layer.
			if (!_mapState.IsSelectedLayerValid())
				return;

			Layer selectedLayer = _mapState.Map.Layers[_mapState.SelectedLayerIndex];
			// The block covers the whole layer, so a single action replaces every tile and one
			// undo restores the entire layer.
			TileBlock tiles = new TileBlock(selectedLayer.Tiles.Width, selectedLayer.Tiles.Height);

			selection.FillArea(tiles, 0, 0, selectedLayer.Tiles.Width, selectedLayer.Tiles.Height);

			// The change goes through the migrator, so it is recorded in the undo history before
			// it is applied.
			_migrator.CommitAction(new PlaceTilesAction("Clear Layer", _mapState.SelectedLayerIndex, tiles, 0, 0));
		}

		/// <summary>
		/// Occurs when the user releases a mouse button. Handles user input.
		/// </summary>
		/// <param name="x">The mouse's current x-coordinate in map window coordinates.</param>
		/// <param name="y">The mouse's current y-coordinate in map window coordinates.</param>
		/// <param name="button">The mouse button released.</param>
		public void MouseUp(int x, int y, MouseButtons button)
		{
		}

		/// <summary>
		/// Occurs when the user moves their mouse across the map window. Handles user input.
		/// </summary>
		/// <param name="x">The mouse's current x-coordinate in map window coordinates.</param>
		/// <param name="y">The mouse's current y-coordinate in map window coordinates.</param>
		/// <param name="button">The mouse button held while moving. Will be
		/// <see cref="System.Windows.Forms.MouseButtons.None"/> if no button was held.</param>
		public void MouseMove(int x, int y, MouseButtons button)
		{
		}
	}
}
