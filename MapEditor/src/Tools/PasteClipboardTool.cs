/*
 * Lets the user stamp the clipboard's tiles onto the selected layer with a click. Activate stores
 * the edit states and the migrator and subscribes to selected-layer changes. Deactivate
 * unsubscribes and clears them, so the mouse handlers work only between those two calls. On each
 * click, the block is rescaled if its tile size differs from the layer's, committed as a
 * PlaceTilesAction, and followed by PasteComplete. The cursor is an inverting outline sized to the
 * block in pixels.
 */
using System;

using System.Windows.Forms;
using System.Drawing;
using MapEditor.EditStates;
using MapEditor.Document;
using MapEditor.ToolAttributes;

namespace MapEditor.Tools
{
    /// <summary>
    /// Places the clipboard's tiles where the user clicks, then raises PasteComplete; its cursor
    /// outlines the block.
    /// </summary>
    class PasteClipboardTool : ITool
    {
        private ClipboardObject _clipboard;

        /// <summary>
        /// The cursor and the pixel size it was built for. Size.Empty stands for no cursor built
        /// yet.
        /// </summary>
        private Cursor _currentCursor;
        private Size _cursorSize = Size.Empty;

        private MapState _mapState;
        private ViewportState _viewportState;
        private IMigrator _migrator;

        public event EventHandler PasteComplete;

        public PasteClipboardTool(ClipboardObject clipboardContents)
        {
            _clipboard = clipboardContents;
        }

        public Control CreateOptionsControl()
        {
            return null; // no options available
        }

        public void Activate(IEditContext state)
        {
            _mapState = state.GetEditState<MapState>("MapState");
            _viewportState = state.GetEditState<ViewportState>("ViewportState");
            _migrator = state.GetEditService<IMigrator>("Migrator");

            // The block is measured in the selected layer's tiles, so the cursor follows it.
            _mapState.SelectedLayerIndexChanged += SelectedLayer_SelectedLayerIndexChanged;
            _refreshCursor();
        }

        void SelectedLayer_SelectedLayerIndexChanged(object sender, EventArgs e)
        {
            _refreshCursor();
        }

        public void Deactivate()
        {
            _mapState.SelectedLayerIndexChanged -= SelectedLayer_SelectedLayerIndexChanged;
            // The built cursor is kept rather than disposed. A later Activate whose block has the
            // same pixel size reuses it.
            _viewportState.Cursor = Cursors.Default;

            _mapState = null;
            _viewportState = null;
            _migrator = null;
        }

        public void MouseDown(int x, int y, MouseButtons button)
        {
            // Without a valid layer there is no tile size to convert the click, so the click is
            // ignored and PasteComplete is not raised.
            if (!_mapState.IsSelectedLayerValid())
                return;

            int layerIndex = _mapState.SelectedLayerIndex;
            Layer layer = _mapState.Map.Layers[layerIndex];
            TileBlock tiles = _getLayerTiles(layer);
            Point mapCoords = _viewportState.MapWindowCoordToMapCoord(x, y);

            // The block is centred on the click, as the cursor shows it; PlaceTilesAction clips it
            // to the layer.
            int left = mapCoords.X / layer.TileWidth - tiles.Width / 2;
            // Integer division places the block's centre on the clicked tile. For example, a
            // 4-wide block clicked on tile 10 starts at tile 8.
            int top = mapCoords.Y / layer.TileHeight - tiles.Height / 2;
            _migrator.CommitAction(new Actions.PlaceTilesAction("Paste", layerIndex, tiles, left, top));

            if (PasteComplete != null)
                PasteComplete(this, EventArgs.Empty);
        }

        public void MouseUp(int x, int y, MouseButtons button)
        {
        }

        public void MouseMove(int x, int y, MouseButtons button)
        {
        }

        /// <summary>
        /// The clipboard's tiles at the layer's tile size, scaled as SelectionState scales a
        /// selection when the sizes differ; at least one tile each way.
        /// </summary>
        private TileBlock _getLayerTiles(Layer layer)
        {
            TileBlock tiles = _clipboard.Tiles;
            if (_clipboard.TileWidth == layer.TileWidth && _clipboard.TileHeight == layer.TileHeight)
                return tiles;

            // Keeps the block's width in pixels about the same. Four 32-pixel clipboard tiles give
            // 8 tiles on a 16-pixel layer and 2 on a 64-pixel layer. Truncation could reach 0,
            // which is why there is a floor of 1.
            int width = Math.Max(1, (int)(tiles.Width * (float)_clipboard.TileWidth / layer.TileWidth));
            int height = Math.Max(1, (int)(tiles.Height * (float)_clipboard.TileHeight / layer.TileHeight));
            return tiles.Scale(width, height);
        }

        private void _refreshCursor()
        {
            if (_mapState.IsSelectedLayerValid())
            {
                Layer layer = _mapState.Map.Layers[_mapState.SelectedLayerIndex];
                TileBlock tiles = _getLayerTiles(layer);
                Size cursorSize = new Size(tiles.Width * layer.TileWidth, tiles.Height * layer.TileHeight);

                // Rebuilt only when the pixel size changes.
                if (cursorSize != _cursorSize)
                    _buildCursor(cursorSize);

                _viewportState.Cursor = _currentCursor;
            }
            else
            {
                // A plain cross shows when no layer is selected, matching the clicks that
                // MouseDown ignores in that state.
                _viewportState.Cursor = Cursors.Cross;
            }
        }

        private void _buildCursor(Size cursorSize)
        {
            if (_currentCursor != null)
                CustomCursor.DisposeCursor(_currentCursor);

            // The outline of the block.
            bool[,] cursorMask = new bool[cursorSize.Width, cursorSize.Height];
            // Top and bottom rows, then left and right columns, give a one-pixel frame around the
            // block.
            for (int x = 0; x < cursorSize.Width; x++)
                cursorMask[x, 0] = cursorMask[x, cursorSize.Height - 1] = true;
            for (int y = 0; y < cursorSize.Height; y++)
                cursorMask[0, y] = cursorMask[cursorSize.Width - 1, y] = true;

            _currentCursor = CustomCursor.CreateInversingCursor(cursorMask, cursorSize.Width, cursorSize.Height);
            _cursorSize = cursorSize;
        }
    }
}
