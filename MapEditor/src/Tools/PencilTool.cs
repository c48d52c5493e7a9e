/*
 * Paints with a shaped brush while a mouse button is held. The left button paints the palette's
 * foreground selection and the right button its background selection. MouseDown opens a scratch
 * layer the size of the selected layer. Each stamp fills the masked cells of that scratch layer
 * and merges the mask into it. MouseUp turns the touched region into a patch, commits it as one
 * PlaceTilesAction, and closes the scratch layer. Changing the brush size or shape rebuilds both
 * the mask and the outline cursor. Activate must come before any mouse call.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using MapEditor.EditStates;
using MapEditor.Document;
using MapEditor.ToolAttributes;

namespace MapEditor.Tools
{
    [HotKey(Keys.P)]
    [Description("Pencil", "Pencil tool")]
    class PencilTool : ITool
    {
        private MapState _mapState;
        private PaletteState _paletteState;
        private ViewportState _viewportState;
        private ScratchLayerState _scratchLayerState;
        private IMigrator _migrator;

        /// <summary>
        /// Brush size as passed to the shape mask. The cursor is this many layer tiles wide in
        /// pixels.
        /// </summary>
        private int _brushSize = 5;
        private IShapeMask _shape;
        /// <summary>
        /// Paint mask built from the shape at the current brush size, with its width and height.
        /// Every stamp uses it and its dimensions.
        /// </summary>
        private bool[,] _basicShapeMask;
        private int _basicShapeMaskWidth;
        private int _basicShapeMaskHeight;

        /// <summary>
        /// Forces the next refresh to rebuild the cursor even when the pixel size is unchanged. It
        /// starts true so the first refresh always builds one.
        /// </summary>
        private bool _cursorInvalidated = true;
        private Cursor _currentCursor;
        /// <summary>
        /// Pixel size the current cursor was built for.
        /// </summary>
        private int _cursorSize = 32;

        private bool _draggingMouse;
        /// <summary>
        /// Tile rectangle that covers every stamp of the current drag. It is seeded in MouseDown
        /// and widened in _placeBrush.
        /// </summary>
        private Rectangle _maxDragExtents = Rectangle.Empty;
        /// <summary>
        /// The button that began the drag. Moves and releases with any other button are ignored
        /// until this one is released.
        /// </summary>
        private MouseButtons _dragButton;

        #region public stuff
        public int BrushSize
        {
            get { return _brushSize; }
            set
            {
                // Assigning the size it already has raises no event and rebuilds nothing.
                if (_brushSize != value)
                {
                    _brushSize = value;
                    OnBrushSizeChanged();
                }
            }
        }

        public event EventHandler BrushSizeChanged;

        public IShapeMask BrushShape
        {
            get { return _shape; }
            set
            {
                // A null value is ignored, so a shape is always present once the constructor has
                // run.
                if (value != null)
                {
                    _shape = value;
                    OnBrushShapeChanged();
                }
            }
        }

        public event EventHandler BrushShapeChanged;
        #endregion

        public PencilTool()
        {
            // seed with a circle
            BrushShape = new MapEditor.ShapeMasks.CircleShapeMask();
        }

        public Control CreateOptionsControl()
        {
            return new PencilToolOptions(this);
        }

        public void Activate(IEditContext state)
        {
            _mapState = state.GetEditState<MapState>();
            _paletteState = state.GetEditState<PaletteState>();
            _viewportState = state.GetEditState<ViewportState>();
            _scratchLayerState = state.GetEditState<ScratchLayerState>();
            _migrator = state.GetEditService<IMigrator>("Migrator");
            _refreshCursor();
            _mapState.SelectedLayerIndexChanged += _selectedLayerIndexChanged;
        }

        private void _selectedLayerIndexChanged(object sender, EventArgs e)
        {
            _refreshCursor();
        }

        public void Deactivate()
        {
            _mapState.SelectedLayerIndexChanged -= _selectedLayerIndexChanged;
            _viewportState.Cursor = Cursors.Default;
            _mapState = null;
            _paletteState = null;
            _viewportState = null;
            _scratchLayerState = null;
            _migrator = null;
        }

        public void MouseDown(int x, int y, MouseButtons button)
        {
            // Pressing a second button during a drag does not start a new stroke.
            if (!_draggingMouse && _mapState.IsSelectedLayerValid())
            {
                Point mousePos = _viewportState.MapWindowCoordToMapCoord(x, y);
                Layer selectedLayer = _mapState.Map.Layers[_mapState.SelectedLayerIndex];
                _draggingMouse = true;
                _dragButton = button;
                // Seeded with the clicked tile in layer tile units. Each stamp then widens it.
                _maxDragExtents = new Rectangle(mousePos.X / selectedLayer.TileWidth, mousePos.Y / selectedLayer.TileHeight, 1, 1);
                // The scratch layer matches the layer's size, so stamps can use layer tile
                // coordinates directly.
                _scratchLayerState.Open(_mapState.SelectedLayerIndex, selectedLayer.Tiles.Width, selectedLayer.Tiles.Height);
                _placeBrush(x, y, button);
            }
        }

        public void MouseUp(int x, int y, MouseButtons button)
        {
            if (_draggingMouse && button == _dragButton)
            {
                // If the layer stops being valid mid-drag, nothing is committed, but the scratch
                // layer is still closed below.
                if (_mapState.IsSelectedLayerValid())
                {
                    int layerIndex = _mapState.SelectedLayerIndex;
                    TileBlock tiles = _mapState.Map.Layers[layerIndex].Tiles;
                    // Clamps the extents to the layer. On a 4-wide layer, a stroke from tile -2 to
                    // tile 5 commits tiles 0 up to 4, because Left becomes 0 and Right becomes 4.
                    Rectangle clippedDragExtents = Rectangle.FromLTRB(
                        _maxDragExtents.Left < 0 ? 0 : _maxDragExtents.Left,
                        _maxDragExtents.Top < 0 ? 0 : _maxDragExtents.Top,
                        _maxDragExtents.Right > tiles.Width ? tiles.Width : _maxDragExtents.Right,
                        _maxDragExtents.Bottom > tiles.Height ? tiles.Height : _maxDragExtents.Bottom);

                    // A stroke wholly outside the layer clips to nothing and changes nothing.
                    if (clippedDragExtents.Width > 0 && clippedDragExtents.Height > 0)
                    {
                        TileBlock patchToCommit = _scratchLayerState.MakePatch(
                            tiles,
                            clippedDragExtents.Left,
                            clippedDragExtents.Top,
                            clippedDragExtents.Width,
                            clippedDragExtents.Height);

                        // The patch covers only the clipped rectangle, so it is placed at that
                        // rectangle's top-left corner.
                        _migrator.CommitAction(
                            new Actions.PlaceTilesAction("Pencil", layerIndex, patchToCommit,
                                clippedDragExtents.Left, clippedDragExtents.Top));
                    }
                }

                // Closed with the unclipped extents, which still cover every region a stamp
                // touched.
                _scratchLayerState.Close(_maxDragExtents.Left, _maxDragExtents.Top, _maxDragExtents.Width, _maxDragExtents.Height);
                _draggingMouse = false;
                _dragButton = MouseButtons.None;
            }
        }

        public void MouseMove(int x, int y, MouseButtons button)
        {
            if (_draggingMouse && _dragButton == button)
            {
                _placeBrush(x, y, button);
            }
        }

        protected void OnBrushSizeChanged()
        {
            _updateBrush();

            if (BrushSizeChanged != null)
            {
                BrushSizeChanged(this, EventArgs.Empty);
            }
        }

        protected void OnBrushShapeChanged()
        {
            // A new shape can keep the same pixel size, so this flag makes _refreshCursor rebuild
            // the cursor anyway.
            _cursorInvalidated = true;
            _updateBrush();

            if (BrushShapeChanged != null)
            {
                BrushShapeChanged(this, EventArgs.Empty);
            }
        }

        private void _updateBrush()
        {
            _makeShapeMask();
            _refreshCursor();
        }

        private void _placeBrush(int mouseX, int mouseY, MouseButtons button)
        {
            switch (button)
            {
                // Only the left and right buttons stamp; any other button paints nothing.
                case MouseButtons.Left:
                    _placeBrush(mouseX, mouseY, _paletteState.ForegroundTileSelection);
                    break;
                case MouseButtons.Right:
                    _placeBrush(mouseX, mouseY, _paletteState.BackgroundTileSelection);
                    break;
            }
        }

        private void _placeBrush(int mouseX, int mouseY, TileSelection tile)
        {
            Point mousePos = _viewportState.MapWindowCoordToMapCoord(mouseX, mouseY);

            if (_mapState.IsSelectedLayerValid())
            {
                Layer selectedLayer = _mapState.Map.Layers[_mapState.SelectedLayerIndex];
                TileBlock selectedLayerTiles = selectedLayer.Tiles;
                Size tileSize = new Size(selectedLayer.TileWidth, selectedLayer.TileHeight);

                // Centres the mask on the tile under the mouse. A 5-wide mask with the mouse on
                // tile 10 covers tiles 8 to 12.
                Rectangle brushExtents = new Rectangle(
                    (mousePos.X / tileSize.Width) - (_basicShapeMaskWidth / 2),
                    (mousePos.Y / tileSize.Height) - (_basicShapeMaskHeight / 2),
                    _basicShapeMaskWidth, _basicShapeMaskHeight);

                tile.FillArea(
                    _scratchLayerState.Tiles,
                    brushExtents.Left,
                    brushExtents.Top,
                    brushExtents.Width,
                    brushExtents.Height,
                    _basicShapeMask);

                // Merges this stamp's mask into the scratch layer at the brush position, so the
                // painted cells build up over the drag.
                _scratchLayerState.ORMask(_basicShapeMask, _basicShapeMaskWidth, _basicShapeMaskHeight,
                    brushExtents.Left, brushExtents.Top);

                // Union with the earlier extents, so the commit at MouseUp covers the whole
                // stroke.
                _maxDragExtents = Rectangle.FromLTRB
                (
                    brushExtents.Left < _maxDragExtents.Left ? brushExtents.Left : _maxDragExtents.Left,
                    brushExtents.Top < _maxDragExtents.Top ? brushExtents.Top : _maxDragExtents.Top,
                    brushExtents.Right > _maxDragExtents.Right ? brushExtents.Right : _maxDragExtents.Right,
                    brushExtents.Bottom > _maxDragExtents.Bottom ? brushExtents.Bottom : _maxDragExtents.Bottom
                );

                // invalidate region
                _mapState.Invalidate(
                    _mapState.SelectedLayerIndex,
                    brushExtents.Left,
                    brushExtents.Top,
                    brushExtents.Width,
                    brushExtents.Height);
            }
        }

        private void _makeShapeMask()
        {
            _basicShapeMask = _shape.GetBrushMask(BrushSize, out _basicShapeMaskWidth, out _basicShapeMaskHeight);
        }

        private void _refreshCursor()
        {
            // Both are null before Activate and after Deactivate. In that case a brush change
            // updates the mask only, and the cursor waits for the next Activate.
            if (_mapState != null && _viewportState != null)
            {
                if (_mapState.IsSelectedLayerValid())
                {
                    Layer selectedLayer = _mapState.Map.Layers[_mapState.SelectedLayerIndex];
                    // Only TileWidth is used, so the cursor's pixel size is the brush size times
                    // the layer's tile width, for example 5 × 32 = 160.
                    int cursorSize = selectedLayer.TileWidth * _brushSize;

                    if (cursorSize != _cursorSize || _cursorInvalidated) // if size is the same as before, don't rebuild cursor
                    {
                        _makeCursor(cursorSize);
                    }

                    _viewportState.Cursor = _currentCursor;
                }
                else
                {
                    _viewportState.Cursor = Cursors.Cross;
                }
            }
        }

        private void _makeCursor(int size)
        {
            int maskWidth, maskHeight;
            // The outline is requested in pixels, while the paint mask from _makeShapeMask uses
            // the brush size.
            bool[,] outlineMask = _shape.GetBrushMaskOutline(size, out maskWidth, out maskHeight);
            Cursor newCursor = CustomCursor.CreateInversingCursor(outlineMask, maskWidth, maskHeight);
            // The new cursor is created before the old one is disposed. _cursorSize and the flag
            // are then updated, so the next refresh skips rebuilding.
            if (_currentCursor != null)
            {
                CustomCursor.DisposeCursor(_currentCursor);
            }
            _currentCursor = newCursor;
            _cursorSize = size;
            _cursorInvalidated = false;
        }
    }
}
