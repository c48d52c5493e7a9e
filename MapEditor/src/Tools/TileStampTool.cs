/*
 * Stamps the foreground tile selection onto the selected map layer, centred on the clicked tile; a
 * right click erases the same area instead. Activate gathers the map, palette and viewport states
 * and the migrator, replaces the background selection with an empty one, and sets an outline
 * cursor sized to the selection in pixels. Deactivate restores that selection and releases the
 * states. Each stamp is committed through the migrator as a PlaceTilesAction. The cursor is
 * refreshed when the foreground selection or the selected layer changes, but it is rebuilt only if
 * its size differs.
 */
using System.Windows.Forms;

using MapEditor.Actions;
using MapEditor.Document;
using MapEditor.EditStates;
using MapEditor.ToolAttributes;
using MapEditor.TileSelections;

namespace MapEditor.Tools
{
    [Description("Tile Stamp", "Place the foreground selection as it was selected from the tileset")]
    [HotKey(Keys.T)]
    class TileStampTool : ITool
    {
        MapState _mapState;
        PaletteState _paletteState;
        ViewportState _viewportState;
        IMigrator _migrator;

        Cursor _currentCursor;
        System.Drawing.Size _cursorSize = System.Drawing.Size.Empty;

        /// <summary>
        /// Saved in Activate and restored in Deactivate, so the empty background this tool installs
        /// does not outlast it.
        /// </summary>
        TileSelection _oldBackgroundSelection;

        #region ITool Members
        public Control CreateOptionsControl()
        {
            return null;
        }

        public void Activate(IEditContext state)
        {
            _mapState = state.GetEditState<MapState>("MapState");
            _paletteState = state.GetEditState<PaletteState>("PaletteState");
            _viewportState = state.GetEditState<ViewportState>("ViewportState");
            _migrator = state.GetEditService<IMigrator>("Migrator");

            // Both handlers only refresh the cursor, and Deactivate removes them before clearing
            // the state fields.
            _mapState.SelectedLayerIndexChanged += _selectedLayerIndexChanged;
            _paletteState.ForegroundTileSelectionChanged += _paletteState_ForegroundTileSelectionChanged;

            _oldBackgroundSelection = _paletteState.BackgroundTileSelection;

            // Set a blank background
            _paletteState.BackgroundTileSelection = new EmptyTileSelection();

            _refreshCursor();
        }

        public void Deactivate()
        {
            // Restore background selection
            _paletteState.BackgroundTileSelection = _oldBackgroundSelection;

            _viewportState.Cursor = Cursors.Default;

            _mapState.SelectedLayerIndexChanged -= _selectedLayerIndexChanged;
            _paletteState.ForegroundTileSelectionChanged -= _paletteState_ForegroundTileSelectionChanged;

            _mapState = null;
            _paletteState = null;
            _viewportState = null;
            _migrator = null;
        }

        public void MouseDown(int x, int y, MouseButtons button)
        {
            // Clicks made while no valid layer is selected are ignored.
            Layer _layer = _mapState.IsSelectedLayerValid() ? _mapState.Map.Layers[_mapState.SelectedLayerIndex] : null;
            if (_layer == null)
                return;
            TileBlock _layerTiles = _layer.Tiles;

            TileSelection _selection = _paletteState.ForegroundTileSelection;
            System.Drawing.Point _mapCoords = _viewportState.MapWindowCoordToMapCoord(x, y);

            int _width = _selection.Width;
            int _height = _selection.Height;
            // Where the user clicked, at the tile level
            int _currentTileX = _mapCoords.X / _layer.TileWidth;
            int _currentTileY = _mapCoords.Y / _layer.TileHeight;
            // Centres the stamp on the clicked tile. A click at map pixel (100, 70) on 32x32 tiles
            // hits tile (3, 2), so a 3x2 selection starts at (2, 1). With an even size, the
            // clicked tile falls in the right or lower half of the stamp.
            int _startTileX = _currentTileX - _width / 2;
            int _startTileY = _currentTileY - _height / 2;

            // Setup the blanked out tile block -- used if right clicking
            TileBlock _tileStamp = new TileBlock(_width, _height);

            // Any other button places nothing.
            switch (button)
            {
                case MouseButtons.Left:
                    _paletteState.ForegroundTileSelection.FillArea(_tileStamp, 0, 0, _width, _height);
                    break;
                // Fills the same-size block from an empty selection, so committing it clears the
                // area the stamp would cover.
                case MouseButtons.Right:
                    // Add in a fake tile for right click erasing
                    new EmptyTileSelection().FillArea(_tileStamp, 0, 0, _width, _height);
                    break;
                default:
                    return;
            }
            // The placement goes through the migrator rather than being written into the layer
            // directly.
            _migrator.CommitAction(new PlaceTilesAction("Tile Stamp", _mapState.SelectedLayerIndex, _tileStamp, _startTileX, _startTileY));
        }

        public void MouseUp(int x, int y, MouseButtons button)
        {
        }

        public void MouseMove(int x, int y, MouseButtons button)
        {
        }
        #endregion

        void _paletteState_ForegroundTileSelectionChanged(object sender, System.EventArgs e)
        {
            _refreshCursor();
        }

        void _selectedLayerIndexChanged(object sender, System.EventArgs e)
        {
            _refreshCursor();
        }

        void _refreshCursor()
        {
            if (_mapState == null || _viewportState == null)
                return;

            if (_mapState.IsSelectedLayerValid())
            {
                Layer _selectedLayer = _mapState.Map.Layers[_mapState.SelectedLayerIndex];

                // The cursor size in pixels is the selection size in tiles times the layer's tile
                // size; for example, a 2x1 selection on 32x32 tiles gives 64x32.
                System.Drawing.Size paletteSize = new System.Drawing.Size(
                    _paletteState.ForegroundTileSelection.Width * _selectedLayer.TileWidth,
                    _paletteState.ForegroundTileSelection.Height * _selectedLayer.TileHeight);

                // The rebuild is skipped when the size is unchanged, so any selection of the same
                // size reuses the existing cursor.
                if (paletteSize != _cursorSize)
                    _buildCursor(paletteSize);

                _viewportState.Cursor = _currentCursor;
            }
            else
            {
                _viewportState.Cursor = Cursors.Cross;
            }
        }

        void _buildCursor(System.Drawing.Size cursorSize)
        {
            // The previous cursor is released before a new one replaces it.
            if (_currentCursor != null)
                CustomCursor.DisposeCursor(_currentCursor);

            // Draw in the outline of the stamp
            bool[,] _cursorMask = new bool[cursorSize.Width, cursorSize.Height];
            // Only the four edges of the mask are set, giving a rectangle outline the size of the
            // stamp.
            for (int x = 0; x < cursorSize.Width; x++) _cursorMask[x, 0] = true;
            for (int x = 0; x < cursorSize.Width; x++) _cursorMask[x, cursorSize.Height - 1] = true;
            for (int y = 0; y < cursorSize.Height; y++) _cursorMask[0, y] = true;
            for (int y = 0; y < cursorSize.Height; y++) _cursorMask[cursorSize.Width - 1, y] = true;

            _currentCursor = CustomCursor.CreateInversingCursor(_cursorMask, cursorSize.Width, cursorSize.Height);
            _cursorSize = cursorSize;
        }
    }
}
