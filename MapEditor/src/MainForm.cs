using System;
using System.Drawing;
using System.Windows.Forms;

using MapEditor.EditStates;
using MapEditor.Document;
using MapEditor.DocumentFile;
using MapEditor.Dialogs;
using MapEditor.DocumentView;
using MapEditor.Actions;
using MapEditor.Actions.Transforms;
using MapEditor.Preview;
using MapEditor.Tools;

using GFX;
using System.IO;
using Tile = MapEditor.Document.Tile;

namespace MapEditor
{
	public partial class MainForm : Form
	{
		// Data model
		private IGrid _grid;
		
		// Edit state
		private EditContext _editContext = null;
		
		// Global tileset collection
		private GlobalTilesetTable _availableGlobalTilesets = null;
		
		// View of the map document
		private MapView _mapView;
		
		// View of the selection
		private SelectionView _selectionView;
		
		// Filter menu
		private FilterMenuItem _filterMenuItem;
		
		protected bool Editing
		{
			// This becomes true once a map is created or opened, and is reset only when the form
			// closes.
			get { return _editContext != null; }
		}

		public MainForm()
		{
			InitializeComponent();
		}

		private void MainForm_Load(object sender, EventArgs e)
		{
			_filterMenuItem = new FilterMenuItem();
			_filterMenuItem.Text = "&Filter";
			// Inserting at Count - 1 puts the Filter menu just before the last top-level item, so
			// Help stays rightmost.
			_mainMenuStrip.Items.Insert(_mainMenuStrip.Items.Count - 1, _filterMenuItem);

			// We want to know about keypresses
			KeyPreview = true;

			// Set up a grid
			_grid = _viewportControl.GFXDevice.GridFactory.ConstructGrid();
			
			// Find the available global tilesets
			_availableGlobalTilesets = new GlobalTilesetTable(MapEditor.Document.TilesetTable.FindAvailableTilesets());
			
			// Set up selection view
			_selectionView = new SelectionView(_viewportControl.GFXDevice);
		}

		private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Dispose of map view
			if (null != _mapView)
				_mapView.Dispose();
			
			if (null != _selectionView)
				_selectionView.Dispose();
			
			// Dispose of grid
			if (null != _grid)
				_grid.Dispose();

			// Drop references to the states and detach the layer control so nothing touches the
			// disposed views during close.
			_mapView = null;
			_selectionView = null;
			_grid = null;
			_editContext = null;
			_availableGlobalTilesets = null;
			_layerControl.ActiveMapState = null;
		}

		private void _newMap_Click(object sender, EventArgs e)
		{
			Map map = null;
			
			// Ask for user parameters for the map
			using (MapEditor.Dialogs.NewMapForm newMapForm = new MapEditor.Dialogs.NewMapForm())
			{
				// Bail out if it's been canceled
				if (DialogResult.OK != newMapForm.ShowDialog())
					return;

				// Create a new map object
				map = new Map(newMapForm.SelectedMapWidth, newMapForm.SelectedMapHeight);
				// A new map starts with a single layer, so SelectedLayerIndex 0 is valid straight
				// away.
				map.Layers.Add(map.CreateLayer("Base", 32, 32));

				// And view it
				_setupEditState(map);
			}
		}
		
		/// <summary>
		/// Creates an appropriate edit state for the supplied map, and creates a view of that map ready for editing.
		/// </summary>
		/// <param name="map">A Map object.</param>
		private void _setupEditState(Map map)
		{
			// Create the map view, releasing the previous map's
			if (null != _mapView)
				_mapView.Dispose();
			_mapView = new MapView(map, _viewportControl.GFXDevice);

			// Unregister prior event handlers
			if (null != _editContext)
			{
				// Detach the old map and selection states before the context is replaced.
				// Otherwise they would keep calling _redraw and the layer handler, which then read
				// the new context.
				MapState priorMapState = _editContext.GetEditState<MapState>("MapState");
				priorMapState.MapInvalidated -= _map_Invalidated;
				priorMapState.SelectedLayerIndexChanged -= _map_SelectedLayerIndexChanged;
				priorMapState.MapChanged -= _map_Changed;

				SelectionState selectionState = _editContext.GetEditState<SelectionState>("SelectionState");
				selectionState.SelectionChanged -= _editState_SelectionChanged;
			}

			// Create new edit states		
				
			// Create new filename state object
			FilenameState filenameState = new FilenameState();
			
			// Create tileset state
			TilesetTableState tilesetTableState = new TilesetTableState(_availableGlobalTilesets.GlobalTilesets);
			// The tileset state and the global table both point at the map's own local tilesets,
			// so tile ids resolve against this map.
			tilesetTableState.LocalTilesets = map.Tilesets;
			_availableGlobalTilesets.LocalTilesets = map.Tilesets;

			// Create map state
			MapState mapState = new MapState();
			mapState.Map = map;
			mapState.SelectedLayerIndex = 0;
			mapState.MapInvalidated += _map_Invalidated;

			// Create viewport state
			ViewportState viewportState = _viewportControl.CreateViewportState();
			PaletteState paletteState = new PaletteState();
			
			// Initialise maximum scroll as the map size
			viewportState.MaxScrollX = map.Width;
			viewportState.MaxScrollY = map.Height;

			// Create selection state
			SelectionState newSelectionState = new SelectionState();
			newSelectionState.SelectionChanged += _editState_SelectionChanged;
			
			// Create undo history state
			UndoHistoryState undoHistoryState = new UndoHistoryState();
			
			// Create scratch layer state
			ScratchLayerState scratchState = new ScratchLayerState(map.Width / 16, map.Height / 16);
			
			// Push these states onto the edit context
			EditContext editContext = new EditContext();
			editContext.Add(viewportState);
			editContext.Add(filenameState);
			editContext.Add(tilesetTableState);
			editContext.Add(mapState);
			editContext.Add(paletteState);
			editContext.Add(newSelectionState);
			editContext.Add(undoHistoryState);
			editContext.Add(scratchState);
			
			// This must be assigned before the handler call below and before the controls are
			// wired. _map_SelectedLayerIndexChanged and _redraw read _editContext, not their
			// sender.
			_editContext = editContext;
			
			// Create a migrator
			Migrator migrator = new Migrator(editContext);
			editContext.Add(migrator);
			
			_viewportControl.ActiveViewportState = viewportState;
			
			// A paste still pending in the last map ends first, so the tool buttons come back.
			while (_toolsToolStrip.HasSuspendedTools)
				_toolsToolStrip.UnsuspendTool();

			// We're editing a map, so we should activate the tools
			_toolsToolStrip.ActiveEditState = _editContext;
			_toolsToolStrip.SelectTool("Pencil");
			
			// Bind the form title to the filename state
			this.DataBindings.Clear();
			Binding filenameBinding = new Binding("Text", filenameState, "Filename");
			filenameBinding.Format += (object o, ConvertEventArgs ev) => {
				// An empty filename shows as "Unnamed". Otherwise the title uses the name without
				// folder or extension, e.g. "C:\maps\town.dampz" gives "town - ...".
				ev.Value = ((string)ev.Value == string.Empty ? "Unnamed - Valnonia Map Editor" : string.Format("{0} - Valnonia Map Editor", Path.GetFileNameWithoutExtension((string)ev.Value)));
			};
			this.DataBindings.Add(filenameBinding);
			
			// Attach the map view to the active map view state
			mapState.SelectedLayerIndexChanged += _map_SelectedLayerIndexChanged;
			mapState.MapChanged += _map_Changed;
			// SelectedLayerIndex was set to 0 before this handler was attached, so call it once by
			// hand to fill the status label and draw the first frame.
			_map_SelectedLayerIndexChanged(mapState, EventArgs.Empty);
			
			// Set up the tileset controls
			_paletteControl.ActiveTilesetIdMapper = _availableGlobalTilesets;
			_paletteControl.GlobalTilesets = _availableGlobalTilesets.GlobalTilesets;
			_paletteControl.ActivePaletteState = paletteState;
			
			// Tell the filter menu item which EditState we're active for
			_filterMenuItem.ActiveEditState = _editContext;
			
			// Set up the layer control
			_layerControl.ActiveMapState = mapState;
			_layerControl.Migrator = migrator;
			
			// Set up the preview control
			_previewControl.GlobalTilesets = _availableGlobalTilesets.GlobalTilesets;
			_previewControl.ActiveTilesetIdMapper = _availableGlobalTilesets;
			_previewControl.ActiveMapState = mapState;
			_previewControl.ActiveViewportState = viewportState;

			// Setup undo/redo buttons
			_editUndoButton.Enabled = undoHistoryState.CanRevert;
			_editUndoMenuItem.Enabled = undoHistoryState.CanRevert;
			_editRedoButton.Enabled = undoHistoryState.CanApply;
			_editRedoMenuItem.Enabled = undoHistoryState.CanApply;
			
			// We will need to be told when we can and can't undo/redo
			undoHistoryState.CanRevertChanged += (object o, EventArgs ev) =>
			{
				_editUndoButton.Enabled = (o as UndoHistoryState).CanRevert;
				_editUndoMenuItem.Enabled = (o as UndoHistoryState).CanRevert;
			};
				
			undoHistoryState.CanApplyChanged += (object o, EventArgs ev) =>
			{
				_editRedoButton.Enabled = (o as UndoHistoryState).CanApply;
				_editRedoMenuItem.Enabled = (o as UndoHistoryState).CanApply;
			};
			
			// Give the history view something to load in
			_undoHistoryControl.Activate(_editContext);
	
			// Refresh the display
			_redraw();
		}
		
		/// <summary>
		/// Updates the UI's representation of the currently selected layer when the map's layer selection changes.
		/// </summary>
		private void _map_SelectedLayerIndexChanged(object sender, EventArgs e)
		{
			MapState ms = _editContext.GetEditState<MapState>("MapState");
			
			// Do we have a valid layer selected?
			if (ms.IsSelectedLayerValid())
			{
				_mapStatusLabel.Text =
				string.Format("Map size: {0}x{1} px, selected layer size: {2}x{3} tiles",
				              ms.Map.Width,
				              ms.Map.Height,
				              ms.Map.Layers[ms.SelectedLayerIndex].Tiles.Width,
				              ms.Map.Layers[ms.SelectedLayerIndex].Tiles.Height);
			}
			else
			{
				_mapStatusLabel.Text =
				string.Format("Map size: {0}x{1} px, no selected layer",
				              ms.Map.Width,
				              ms.Map.Height);
			}
			
			_redraw();
		}

		/// <summary>
		/// Follows a change of the map's size: the scroll range, the status bar and the preview.
		/// </summary>
		private void _map_Changed(object sender, EventArgs e)
		{
			MapState mapState = (MapState)sender;
			ViewportState viewportState = _editContext.GetEditState<ViewportState>("ViewportState");
			viewportState.MaxScrollX = mapState.Map.Width;
			viewportState.MaxScrollY = mapState.Map.Height;

			// The preview sizes itself and its layer images when it is given a map state.
			_previewControl.ActiveMapState = null;
			_previewControl.ActiveMapState = mapState;

			_map_SelectedLayerIndexChanged(mapState, EventArgs.Empty);
		}

		private void _map_Invalidated(object sender, MapInvalidatedEventArgs e)
		{
			_redraw();
		}

		private void _editState_SelectionChanged(object sender, EventArgs e)
		{
			_redraw();
		}

		/// <summary>
		/// Redraws the viewport control.
		/// </summary>
		private void _redraw()
		{
			// _redraw can be reached before any map exists, e.g. from the grid toggle, so do
			// nothing then.
			if (Editing)
			{
				MapState mapState = _editContext.GetEditState<MapState>("MapState");
				_viewportControl.Invalidate();
				mapState.Validate();
			}
		}

		/// <summary>
		/// Draws the grid on the viewport.
		/// </summary>
		private void _drawGrid()
		{
			// There is no Editing check here. This is called only from the viewport handler, which
			// already requires a map.
			if (_viewGridMenuItem.Checked)
			{
				// Draw the grid
				ViewportState viewportState = _editContext.GetEditState<ViewportState>("ViewportState");
				MapState mapState = _editContext.GetEditState<MapState>(typeof(MapState));

				Map map = mapState.Map;
				Layer layer = null;
				if (mapState.IsSelectedLayerValid())
					layer = map.Layers[mapState.SelectedLayerIndex];

				if (null == layer)
					return;

				// Calculate the on-screen tile size and location
				Point topLeftMap = viewportState.MapWindowCoordToMapCoord(0, 0);
				Point bottomRightMap = viewportState.MapWindowCoordToMapCoord(_viewportControl.Width, _viewportControl.Height);

				int xTileSize = layer.TileWidth;
				int yTileSize = layer.TileHeight;

				// Draw the grid within the selection
				Rectangle gridDrawRegion = Rectangle.FromLTRB(
					/* left */ (0 < topLeftMap.X) ? -topLeftMap.X % xTileSize + topLeftMap.X : 0,
					/* top */ (0 < topLeftMap.Y) ? -topLeftMap.Y % yTileSize + topLeftMap.Y : 0,
					/* right */ (map.Width > bottomRightMap.X) ? bottomRightMap.X : map.Width,
					/* bottom */ (map.Height > bottomRightMap.Y) ? bottomRightMap.Y : map.Height
				);

				_grid.Draw(gridDrawRegion.Left, gridDrawRegion.Top, 0.0f, gridDrawRegion.Width, gridDrawRegion.Height,
					layer.TileWidth, layer.TileHeight);
			}
		}

		// Draw the current selection
		private void _drawSelection()
		{
			if (Editing)
			{
				MapState mapState = _editContext.GetEditState<MapState>("MapState");
				SelectionState selectionState = _editContext.GetEditState<SelectionState>("SelectionState");
				
				if (mapState.IsSelectedLayerValid())
				{
					Layer selectedLayer = mapState.Map.Layers[mapState.SelectedLayerIndex];
					int tileWidth = selectedLayer.TileWidth;
					int tileHeight = selectedLayer.TileHeight;
					
					_selectionView.DrawSelection(selectionState, tileWidth, tileHeight);
				}
			}
		}

		// Process editing on mouse events on the viewport control
		private void _viewportControl_MouseDown(object sender, MouseEventArgs e)
		{
			if (Editing && null != _toolsToolStrip.SelectedTool)
			{
				// The middle button temporarily switches to the Hand tool, so this MouseDown goes
				// to the Hand tool, not the user's tool.
				if (MouseButtons.Middle == e.Button)
					_toolsToolStrip.SuspendToolFor("Hand");
				_toolsToolStrip.SelectedTool.MouseDown(e.X, e.Y, e.Button);
			}
		}

		private void _viewportControl_MouseMove(object sender, MouseEventArgs e)
		{
			if (Editing)
			{
				// Signal the currently selected tool
				if (null != _toolsToolStrip.SelectedTool)
					_toolsToolStrip.SelectedTool.MouseMove(e.X, e.Y, e.Button);

				// Show where we are over the map
				MapState ms = _editContext.GetEditState<MapState>("MapState");
				ViewportState vs = _editContext.GetEditState<ViewportState>("ViewportState");
				
				Point vcpoint = vs.MapWindowCoordToMapCoord(e.X, e.Y);
				
				if (ms.IsSelectedLayerValid())
				{
					Layer l = ms.Map.Layers[ms.SelectedLayerIndex];
					// Integer division turns pixels into tiles, e.g. px 70 with 32 px tiles is
					// tile 2. It truncates toward zero, so -10 also reports tile 0.
					Point lcpoint = new Point(vcpoint.X / l.TileWidth, vcpoint.Y / l.TileHeight);
					
					_cursorStatusLabel.Text =
						string.Format("Cursor position: px {0}x{1}, tile {2},{3}", vcpoint.X, vcpoint.Y, lcpoint.X, lcpoint.Y);
				}
				else
				{
					_cursorStatusLabel.Text =
						string.Format("Cursor position: px {0}x{1}", vcpoint.X, vcpoint.Y);
				}
			}
		}

		private void _viewportControl_MouseUp(object sender, MouseEventArgs e)
		{
			if (Editing && null != _toolsToolStrip.SelectedTool)
			{
				// Send MouseUp before unsuspending so the Hand tool that got the MouseDown also
				// gets the release.
				_toolsToolStrip.SelectedTool.MouseUp(e.X, e.Y, e.Button);
				if (MouseButtons.Middle == e.Button)
					_toolsToolStrip.UnsuspendTool();
			}
		}

		private void _fileExitMenuItem_Click(object sender, EventArgs e)
		{
			Close();
		}
		
		/// <summary>
		/// Handles keypress events on the main form. We use this to provide shortcuts to some of the tools
		/// in the tools toolbar.
		/// </summary>
		private void MainForm_KeyDown(object sender, KeyEventArgs e)
		{
			// Every key reaches the form first because KeyPreview is set in MainForm_Load, and
			// each one is offered to the tool strip as a shortcut.
			_toolsToolStrip.SelectTool(e.KeyCode);
		}
		
		/// <summary>
		/// Event handler - called when "Undo" is clicked in the Edit menu.
		/// </summary>
		private void _editUndo_Click(object sender, EventArgs e)
		{
			if (Editing)
			{
				UndoHistoryState undoHistoryState = _editContext.GetEditState<UndoHistoryState>(typeof(UndoHistoryState));

				if (undoHistoryState.CanRevert)
					undoHistoryState.RevertAction(_editContext);
			}
		}
		
		/// <summary>
		/// Event handler - called when "Redo" is clicked in the Edit menu.
		/// </summary>
		private void _editRedo_Click(object sender, EventArgs e)
		{
			if (Editing)
			{
				UndoHistoryState undoHistoryState = _editContext.GetEditState<UndoHistoryState>(typeof(UndoHistoryState));
				
				if (undoHistoryState.CanApply)
					undoHistoryState.ApplyAction(_editContext);
			}
		}

		private void _toolsToolStrip_SelectedToolChanged(object sender, EventArgs e)
		{
			ToolsToolStrip tss = (ToolsToolStrip)sender;
			
			// Wipe the options clean in the tool options group box
			if (_toolOptionsGroupBox.Controls.Count > 0)
			{
				// Controls.Clear only removes the old options controls, so each one is disposed
				// here.
				foreach (Control c in _toolOptionsGroupBox.Controls)
					c.Dispose();
				
				_toolOptionsGroupBox.Controls.Clear();
			}
			
			{
				// Set up new options for the active tool
				if (null != tss.SelectedTool)
				{
					Control cs = tss.SelectedTool.CreateOptionsControl();
					if (null != cs)
					{
						_toolOptionsGroupBox.Controls.Add(cs);
						// Fill the options group box with the new tool's options control.
						cs.Dock = DockStyle.Fill;
					}
				}
			}
		}

		private void _viewGridMenuItem_Click(object sender, EventArgs e)
		{
			// Toggle the grid visibility
			_viewGridMenuItem.Checked = !_viewGridMenuItem.Checked;
			_redraw();
		}

		private void _openMap_Click(object sender, EventArgs e)
		{
			if (DialogResult.OK == _openMapDialog.ShowDialog())
			{
				Map map = null;
				// The extension is matched in any case. Any other extension leaves map null and
				// ends in the exception below.
				switch (Path.GetExtension(_openMapDialog.FileName).ToLowerInvariant())
				{
					case ".damp":
						map = ChunkedMap.Load(_openMapDialog.FileName, _availableGlobalTilesets.GlobalTilesets);
						break;
					case ".dampz":
						map = ChunkedMap7z.Load(_openMapDialog.FileName, _availableGlobalTilesets.GlobalTilesets);
						break;
					case ".data":
						string warnings;
						map = OldToolkitMap.Load(_openMapDialog.FileName, _availableGlobalTilesets.GlobalTilesets, out warnings);
						
						// Only the old toolkit format reports load warnings, and the box appears
						// only when there are some.
						if (warnings != string.Empty)
						{
							MessageBox.Show(this, "The following warnings were generated when loading the map:\r\n" + warnings, "Warning", MessageBoxButtons.OK);
						}
						break;
				}
				
				if (null == map)
					throw new Exception ("Unrecognised map extension.");
				
				_setupEditState(map);
				
				// Set the filename only after _setupEditState. That method creates a fresh, empty
				// FilenameState, so any earlier value would be lost.
				FilenameState fn = _editContext.GetEditState<FilenameState>("FilenameState");
				fn.Filename = _openMapDialog.FileName;
			}
		}

		private void _saveMap_Click(object sender, EventArgs e)
		{
			if (Editing)
			{
				FilenameState fn = _editContext.GetEditState<FilenameState>("FilenameState");
				if (fn.HasFilename)
				{
					_saveMap(fn.Filename);
				}
				else
				{
					// The map has never been saved, give them the SaveAs dialog box
					_saveAsMap_Click(this, EventArgs.Empty);
				}
			}
		}

		private void _saveAsMap_Click(object sender, EventArgs e)
		{
			if (Editing)
			{

				if (DialogResult.OK == _saveMapDialog.ShowDialog())
				{
					_saveMap(_saveMapDialog.FileName);
				}
			}

		}

		// Save a map to the disk
		private void _saveMap(string filename)
		{
			MapState mapState = _editContext.GetEditState<MapState>("MapState");
			FilenameState fnState = _editContext.GetEditState<FilenameState>("FilenameState");
			
			// Only the two native formats can be written. A map opened from ".data" has to be
			// saved under one of them.
			switch (Path.GetExtension(filename).ToLowerInvariant())
			{
				case ".damp":
					ChunkedMap.Save(mapState.Map, filename);
					break;
				case ".dampz":
					ChunkedMap7z.Save(mapState.Map, filename);
					break;
				default:
					throw new Exception("Unrecognised extension.");
			}
			
			// This is reached only when the save did not throw, so the title changes only after a
			// successful write.
			fnState.Filename = filename;
		}

		// The clipboard format that a ClipboardObject's stream is put under.
		private const string ClipboardFormat = "MapEditor.ClipboardObject";

		/// <summary>
		/// Puts the selected layer's tiles under the selection on the clipboard, cut to the
		/// selection's bounds with the cells outside it empty.
		/// </summary>
		/// <returns>The selection at the layer's tile size, or null when nothing was copied.</returns>
		private TileBlock _copySelection(out Rectangle bounds)
		{
			bounds = Rectangle.Empty;
			if (!Editing)
				return null;

			MapState mapState = _editContext.GetEditState<MapState>("MapState");
			SelectionState selectionState = _editContext.GetEditState<SelectionState>("SelectionState");
			if (!mapState.IsSelectedLayerValid())
				return null;

			Layer layer = mapState.Map.Layers[mapState.SelectedLayerIndex];
			TileBlock selection = selectionState.GetSelectionForTileSize(layer.TileWidth, layer.TileHeight);
			if (selection == null)
				return null;

			// The bounds of the selected cells that lie on the layer.
			for (int y = 0; y < Math.Min(selection.Height, layer.Tiles.Height); y++)
			{
				for (int x = 0; x < Math.Min(selection.Width, layer.Tiles.Width); x++)
				{
					if (selection[x, y] != Tile.Empty)
						bounds = bounds.IsEmpty ? new Rectangle(x, y, 1, 1) : Rectangle.Union(bounds, new Rectangle(x, y, 1, 1));
				}
			}
			if (bounds.IsEmpty)
				return null;

			TileBlock tiles = new TileBlock(bounds.Width, bounds.Height);
			for (int y = bounds.Top; y < bounds.Bottom; y++)
			{
				for (int x = bounds.Left; x < bounds.Right; x++)
				{
					if (selection[x, y] != Tile.Empty)
					{
						// The clipboard names tilesets by their global ids, so another map can take them.
						Tile tile = layer.Tiles[x, y];
						if (tile != Tile.Empty)
							tile.TilesetId = _availableGlobalTilesets.GetGlobalIdFromLocalId(tile.TilesetId);
						tiles[x - bounds.Left, y - bounds.Top] = tile;
					}
				}
			}

			Clipboard.SetData(ClipboardFormat, new ClipboardObject(tiles, layer.TileWidth, layer.TileHeight).GetMemoryStream());
			return selection;
		}

		private void _editCopy_Click(object sender, EventArgs e)
		{
			Rectangle bounds;
			_copySelection(out bounds);
		}

		private void _editCut_Click(object sender, EventArgs e)
		{
			Rectangle bounds;
			TileBlock selection = _copySelection(out bounds);
			if (null == selection)
				return;

			// The copied tiles are emptied in the layer, as one action.
			int layerIndex = _getSelectedLayerIndex();
			MapState mapState = _editContext.GetEditState<MapState>("MapState");
			TileBlock patch = mapState.Map.Layers[layerIndex].Tiles.Clone(bounds.Left, bounds.Top, bounds.Width, bounds.Height);
			for (int y = bounds.Top; y < bounds.Bottom; y++)
			{
				for (int x = bounds.Left; x < bounds.Right; x++)
				{
					if (selection[x, y] != Tile.Empty)
						patch[x - bounds.Left, y - bounds.Top] = Tile.Empty;
				}
			}
			_addAction(new PlaceTilesAction("Cut", layerIndex, patch, bounds.Left, bounds.Top));
		}

		/// <summary>
		/// Reads back what Copy or Cut put on the clipboard, or null when there is nothing.
		/// </summary>
		private ClipboardObject _getClipboard()
		{
			if (!Editing)
				return null;

			MemoryStream stream = Clipboard.GetData(ClipboardFormat) as MemoryStream;
			if (null == stream)
				return null;

			// Within one process Mono hands back the same stream each time, so it is rewound.
			stream.Position = 0;
			ClipboardObject clipboard = new ClipboardObject(stream);

			// The global tileset ids become this map's own, adding a tileset it doesn't have yet.
			for (int y = 0; y < clipboard.Tiles.Height; y++)
			{
				for (int x = 0; x < clipboard.Tiles.Width; x++)
				{
					Tile tile = clipboard.Tiles[x, y];
					if (tile != Tile.Empty)
						clipboard.Tiles[x, y] = new Tile(_availableGlobalTilesets.GetLocalIdFromGlobalId(tile.TilesetId), tile.TileId);
				}
			}
			return clipboard;
		}

		/// <summary>
		/// Lends the viewport to a paste tool until it has placed the tiles.
		/// </summary>
		private void _paste(ClipboardObject clipboard)
		{
			PasteClipboardTool pasteTool = new PasteClipboardTool(clipboard);
			pasteTool.PasteComplete += (object o, EventArgs ev) => _toolsToolStrip.UnsuspendTool();
			_toolsToolStrip.SuspendToolFor(pasteTool);
		}

		private void _editPasteIntoSelectedLayer_Click(object sender, EventArgs e)
		{
			ClipboardObject clipboard = _getClipboard();
			if (null != clipboard)
				_paste(clipboard);
		}

		private void _editPasteIntoNewLayer_Click(object sender, EventArgs e)
		{
			ClipboardObject clipboard = _getClipboard();
			if (null != clipboard)
			{
				// A layer of the clipboard's tile size is added and selected, then pasted into.
				_addAction(new AddLayerAction("Pasted Layer", clipboard.TileWidth, clipboard.TileHeight));
				MapState mapState = _editContext.GetEditState<MapState>("MapState");
				mapState.SelectedLayerIndex = mapState.Map.Layers.Count - 1;
				_paste(clipboard);
			}
		}

		private void _viewportControl_ViewportInvalidated(object sender, ViewportInvalidatedEventArgs e)
		{
			if (Editing && null != _mapView)
			{
				ViewportState viewportState = _editContext.GetEditState<ViewportState>("ViewportState");
				ScratchLayerState scratchState = _editContext.GetEditState<ScratchLayerState>("ScratchLayerState");
				
				// Calculate the tilesize and the size of the map visible on-screen
				Point topLeftMap = viewportState.MapWindowCoordToMapCoord(0, 0);
				Point bottomRightMap = viewportState.MapWindowCoordToMapCoord(_viewportControl.ClientSize.Width, _viewportControl.ClientSize.Height);
				_mapView.DrawRegion(Rectangle.FromLTRB(topLeftMap.X, topLeftMap.Y, bottomRightMap.X, bottomRightMap.Y), scratchState);
				
				// Order matters: the map is drawn first, then the grid, then the selection on top.
				_drawGrid();
				_drawSelection();
			}
		}

		private void _layerAddLayerMenuItem_Click(object sender, EventArgs e)
		{
			_layerControl.AddLayer();
		}

		private void _layerDeleteSelectedLayerMenuItem_Click(object sender, EventArgs e)
		{
			_layerControl.DeleteSelectedLayer();
		}

		private void _layerPropertiesMenuItem_Click(object sender, EventArgs e)
		{
			_layerControl.SelectedLayerProperties();
		}

		private void _mapResizeCanvasMenuItem_Click(object sender, EventArgs e)
		{
			if (Editing)
			{
				MapState mapState = _editContext.GetEditState<MapState>("MapState");

				// Create a resize options dialog for resizing the map canvas
				using (ResizeMapCanvasForm resizeForm = new ResizeMapCanvasForm(mapState.Map.Width, mapState.Map.Height))
				{
					if (DialogResult.OK == resizeForm.ShowDialog())
						_addAction(new ResizeMapCanvasAction(resizeForm.SelectedWidth, resizeForm.SelectedHeight, resizeForm.SelectedAnchor));
				}
			}
		}
		
		private void _addAction(IAction action)
		{
			// All layer and map transforms are committed through the migrator that _setupEditState
			// added to the context.
			IMigrator migrator = _editContext.GetEditService<IMigrator>("Migrator");
			migrator.CommitAction(action);
		}
		
		private int _getSelectedLayerIndex()
		{
			MapState mapState = _editContext.GetEditState<MapState>("MapState");
			return mapState.SelectedLayerIndex;
		}

		private void _layerFlipVerticalMenuItem_Click(object sender, EventArgs e)
		{
			if (Editing)
			{
				_addAction(new FlipLayerVerticalAction(_getSelectedLayerIndex()));
			}
		}

		private void _layerFlipHorizontalMenuItem_Click(object sender, EventArgs e)
		{
			if (Editing)
			{
				_addAction(new FlipLayerHorizontalAction(_getSelectedLayerIndex()));
			}
		}

		private void _layerMergeDownMenuItem_Click(object sender, EventArgs e)
		{
			// Merging down needs a layer below, so index 0 and "no layer" (-1) are ignored.
			if (Editing && _getSelectedLayerIndex() >= 1)
			{
				_addAction(new MergeLayerDownAction(_getSelectedLayerIndex()));
			}
		}

		private void _mapFlipHorizontalMenuItem_Click(object sender, EventArgs e)
		{
			if (Editing)
			{
				_addAction( new FlipMapHorizontalAction() );
			}
		}

		private void _mapFlipVerticalMenuItem_Click(object sender, EventArgs e)
		{
			if (Editing)
			{
				_addAction( new FlipMapVerticalAction() );
			}
		}

		private void _helpAboutMenuItem_Click(object sender, EventArgs e)
		{
			using (AboutBox aboutBox = new AboutBox())
				aboutBox.ShowDialog();
		}

		private void _viewRendererInformationMenuItem_Click(object sender, EventArgs e)
		{
			MessageBox.Show(this, _viewportControl.GFXDevice.Information, "Renderer Information", MessageBoxButtons.OK);
		}
	}
}
