/*
 * Hosts the map's rendering surface. ViewportControl owns a GFX.D3D device bound to an inner
 * WmPaintPanel, plus two scroll bars data-bound to the active ViewportState. It raises
 * ViewportInvalidated between the device's StartRender and EndRender so listeners can draw.
 * MapView, given a map and a device, keeps one TilesetView per tileset id and draws the visible
 * layers tile by tile, replacing tiles with scratch tiles where a ScratchLayerState mask is set.
 * The device exists only after the control is created outside the designer, and is disposed when
 * its handle is destroyed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using GFX;
using GFX.D3D;
using MapEditor.EditStates;

#pragma warning disable 1591

namespace MapEditor.DocumentView
{
    /// <summary>
    /// Handlers receive the device while a render is in progress.
    /// </summary>
    delegate void ViewportInvalidatedEventHandler(object sender, ViewportInvalidatedEventArgs e);

    /// <summary>
    /// Provides a visible surface and scroll region to show a document of some
    /// sort.
    /// </summary>
    class ViewportControl : System.Windows.Forms.UserControl, GFX.IViewport
    {
        public ViewportState ActiveViewportState
        {
            get { return _activeViewportState; }
            set
            {
                // On a switch, the old state's bindings and Scrolled subscription are cleared
                // first, then the new state is bound. Setting null only unbinds.
                if (this._activeViewportState != value)
                {
                    this.OnActiveViewportStateChanging();
                    _activeViewportState = value;
                    this.OnActiveViewportStateChanged();
                }
            }
        }

        public event EventHandler ActiveViewportStateChanged;

        public GFX.IDevice GFXDevice
        {
            get { return _device; }
        }

        public event ViewportInvalidatedEventHandler ViewportInvalidated;

        public ViewportControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Creates a newly initialized viewport state object.
        /// </summary>
        public ViewportState CreateViewportState()
        {
            return new ViewportState(_viewport);
        }

        private void OnActiveViewportStateChanged()
        {
            if (_activeViewportState != null)
            {
                // OnPropertyChanged pushes each scroll-bar move into the state at once rather than
                // waiting for validation.
                Binding scrollXBinding = new Binding("Value", ActiveViewportState, "ScrollX");
                scrollXBinding.DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged;
                this._horizontalScroll.DataBindings.Add(scrollXBinding);

                Binding scrollYBinding = new Binding("Value", ActiveViewportState, "ScrollY");
                scrollYBinding.DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged;
                this._verticalScroll.DataBindings.Add(scrollYBinding);

                this._horizontalScroll.DataBindings.Add("Maximum", ActiveViewportState, "MaxScrollX");
                this._verticalScroll.DataBindings.Add("Maximum", ActiveViewportState, "MaxScrollY");

                // Removed again in OnActiveViewportStateChanging.
                this._activeViewportState.Scrolled += new EventHandler(_activeViewportState_Scrolled);
                this._viewport.DataBindings.Add("Cursor", ActiveViewportState, "Cursor");
            }

            if (this.ActiveViewportStateChanged != null)
                this.ActiveViewportStateChanged(this, EventArgs.Empty);
        }

        private void _activeViewportState_Scrolled(object sender, EventArgs e)
        {
            // Scrolling redraws right away instead of waiting for a paint message.
            this._redraw();
        }

        private void OnActiveViewportStateChanging()
        {
            if (_activeViewportState != null)
            {
                // Clear drops every binding on the bars and the panel, so the next state starts
                // from none.
                this._horizontalScroll.DataBindings.Clear();
                this._verticalScroll.DataBindings.Clear();

                this._viewport.DataBindings.Clear();
                this._activeViewportState.Scrolled -= new EventHandler(_activeViewportState_Scrolled);
            }
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();

            if (!DesignMode)
            {
                // The device is created only at run time. Until then, _redraw does nothing because
                // it checks for null.
                this._device = new GFX.D3D.Device(this._viewport);
                // Panel mouse events are passed to base.OnMouseDown and the related methods, which
                // raise this control's MouseDown, MouseUp and MouseMove with panel coordinates.
                _viewport.MouseMove += new MouseEventHandler(_viewport_MouseMove);
                _viewport.MouseUp += new MouseEventHandler(_viewport_MouseUp);
                _viewport.MouseDown += new MouseEventHandler(_viewport_MouseDown);
            }
        }

        void _viewport_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseDown(e);
        }

        void _viewport_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseUp(e);
        }

        void _viewport_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseMove(e);
        }

        #region IViewport Members

        /// <summary>
        /// Declared without override, so it hides Control.Invalidate(). Calls through this type or
        /// IViewport redraw at once, while calls through a Control reference still queue an
        /// ordinary paint.
        /// </summary>
        public void Invalidate()
        {
            this._redraw();
        }

        #endregion

        protected override void OnHandleDestroyed(EventArgs e)
        {
            // Clearing the state first unbinds the scroll bars and unhooks Scrolled, so the state
            // cannot trigger a redraw while the device is being disposed.
            this.ActiveViewportState = null;

            if (this._device != null)
                this._device.Dispose();

            this._device = null;

            base.OnHandleDestroyed(e);
        }

        /// <summary>
        /// Left empty so that only panel input, forwarded by the handlers above, reaches MouseDown
        /// subscribers; MouseUp and MouseMove work the same way.
        /// </summary>
        protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
        {
        }

        protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
        {
        }

        protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
        {
        }

        private void _viewport_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            _redraw();
        }

        private void _redraw()
        {
            if (_device != null)
            {
                // Tells the device which viewport to render into before each frame.
                _device.ActiveViewport = this;
                // When StartRender reports failure, nothing is drawn and EndRender is not called.
                if (_device.StartRender())
                {
                    try
                    {
                        if (this.ViewportInvalidated != null)
                            this.ViewportInvalidated(this, new ViewportInvalidatedEventArgs(_device));
                    }
                    finally
                    {
                        // Runs even if a handler throws, so StartRender and EndRender stay paired.
                        _device.EndRender();
                    }
                }
            }
        }

        #region IViewport Members

        public PointF Pan
        {
            get
            {
                // With no active state the pan is the origin; otherwise it is the current scroll
                // position.
                if (this.ActiveViewportState == null)
                    return PointF.Empty;
                else
                    return new PointF(this.ActiveViewportState.ScrollX, this.ActiveViewportState.ScrollY);
            }
        }

        SizeF IViewport.Size
        {
            get
            {
                // The device sees the panel's client area, not including the scroll bars.
                return _viewport.ClientSize;
            }
        }
        #endregion

        #region Member Variables

        private MapEditor.EditStates.ViewportState _activeViewportState;

        private GFX.IDevice _device;

        #endregion

        #region Auto-Generated Code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this._horizontalScroll = new System.Windows.Forms.HScrollBar();
            this._verticalScroll = new System.Windows.Forms.VScrollBar();
            this._viewport = new WmPaintPanel();
            this.SuspendLayout();
            // 
            // _horizontalScroll
            // 
            this._horizontalScroll.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._horizontalScroll.Location = new System.Drawing.Point(4, 419);
            this._horizontalScroll.Name = "_horizontalScroll";
            this._horizontalScroll.Size = new System.Drawing.Size(421, 16);
            this._horizontalScroll.TabIndex = 1;
            // 
            // _verticalScroll
            // 
            this._verticalScroll.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._verticalScroll.Location = new System.Drawing.Point(424, 4);
            this._verticalScroll.Name = "_verticalScroll";
            this._verticalScroll.Size = new System.Drawing.Size(16, 415);
            this._verticalScroll.TabIndex = 2;
            // 
            // _viewport
            // 
            this._viewport.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._viewport.Location = new System.Drawing.Point(4, 4);
            this._viewport.Name = "_viewport";
            this._viewport.Size = new System.Drawing.Size(420, 415);
            this._viewport.TabIndex = 0;
            this._viewport.Render += new System.Windows.Forms.PaintEventHandler(this._viewport_Paint);
            // 
            // ViewportControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._verticalScroll);
            this.Controls.Add(this._horizontalScroll);
            this.Controls.Add(this._viewport);
            this.Name = "ViewportControl";
            this.Size = new System.Drawing.Size(444, 439);
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.HScrollBar _horizontalScroll;
        private System.Windows.Forms.VScrollBar _verticalScroll;
        private MapEditor.DocumentView.WmPaintPanel _viewport;
        #endregion
    }

    /// <summary>
    /// View that provides the renderable representation of a map, including
    /// tileset objects as necessary.
    /// </summary>
    class MapView : IDisposable
    {
        private MapEditor.Document.Map _map;
        private IDevice _device;
        private bool _disposed = false;

        private List<TilesetView> _tilesets =  new List<TilesetView>();

        /// <summary>
        /// Constructs a new map view that supports rendering via the specified
        /// device.
        /// </summary>
        public MapView(MapEditor.Document.Map map, IDevice device)
        {
            if (map == null)
                throw new ArgumentNullException("map");

            this._map = map;
            this._device = device;

            // Make sure we initialize for existing tilesets
            ushort i = 0;
            // Existing tilesets go through the same handler as later additions, each numbered by
            // its position in the table.
            foreach (MapEditor.Document.Tileset tileset in this._map.Tilesets)
            {
                this._tilesets_TilesetAdded(map, new MapEditor.Document.TilesetAddedEventArgs(i, tileset));
                i++;
            }

            // Stays subscribed until Dispose(true); the finalizer path does not unhook it.
            this._map.Tilesets.TilesetAdded += new MapEditor.Document.TilesetAddedEventHandler(_tilesets_TilesetAdded);
        }

        /// <summary>
        /// Draws a portion of the map using all registered layers.
        /// </summary>
        /// <param name="region">Bounds to render, in map pixels</param>
        public void DrawRegion(Rectangle region, ScratchLayerState scratchLayer)
        {
            // The first visible layer is drawn at depth 100 and each later one a step lower.
            // Hidden layers skip the decrement.
            float depth = 100;

            for (int i = 0; i < _map.Layers.Count; i++)
            {
                MapEditor.Document.Layer layer = this._map.Layers[i];
                if (!layer.Visible)
                    continue;

                MapEditor.Document.TileBlock tiles = layer.Tiles;

                // Converts the pixel region to tile cells, adding one extra cell on the right and
                // bottom so partly covered tiles are drawn, then clamps to the block. For example,
                // a region from 0 to 100 with 32-pixel tiles covers columns 0 up to, but not
                // including, 4.
                int left    = region.Left / layer.TileWidth;
                int top     = region.Top / layer.TileHeight;
                int right   = region.Right / layer.TileWidth + 1;
                int bottom  = region.Bottom / layer.TileHeight + 1;

                left        = left < 0 ? 0 : left;
                top         = top < 0 ? 0 : top;
                right       = right > tiles.Width ? tiles.Width : right;
                bottom      = bottom > tiles.Height ? tiles.Height : bottom;

                // Only the layer named by the scratch state, and only while that state is in use,
                // takes the masked path.
                if (i == scratchLayer.LayerIndex && scratchLayer.InUse)
                    _drawScratchTiles(tiles, depth, left, top, right, bottom, layer.TileWidth, layer.TileHeight, scratchLayer);
                else
                    _drawTiles(tiles, depth, left, top, right, bottom, layer.TileWidth, layer.TileHeight);

                depth -= 1;
            }
        }

        private void _drawTiles(MapEditor.Document.TileBlock tiles, float depth,
            int left, int top, int right, int bottom, int tileWidth, int tileHeight)
        {
            for (int y = top; y < bottom; y++)
            {
                for (int x = left; x < right; x++)
                {
                    MapEditor.Document.Tile tile = tiles[x, y];
                    // Empty cells are skipped. Other tiles find their TilesetView by TilesetId,
                    // which must already have a view.
                    if (tile == MapEditor.Document.Tile.Empty)
                        continue;

                    TilesetView tileset = this._tilesets[tile.TilesetId];
                    tileset.DrawTile(tile.TileId,
                        new PointF(x * tileWidth, y * tileHeight), depth);
                }
            }
        }

        private void _drawScratchTiles(MapEditor.Document.TileBlock tiles, float depth,
            int left, int top, int right, int bottom, int tileWidth, int tileHeight,
            ScratchLayerState scratchLayer)
        {
            // Blit with the ghosted tiles
            for (int y = top; y < bottom; y++)
            {
                for (int x = left; x < right; x++)
                {
                    // Mask and scratch tiles are indexed in layer coordinates. Where the mask is
                    // set, the scratch tile wins even when it is empty, which leaves that cell
                    // blank.
                    MapEditor.Document.Tile tile = scratchLayer.Mask[x, y]
                        ? scratchLayer.Tiles[x, y]
                        : tiles[x, y];

                    if (tile == MapEditor.Document.Tile.Empty)
                        continue;

                    TilesetView tileset = this._tilesets[tile.TilesetId];
                    tileset.DrawTile(tile.TileId,
                        new PointF(x * tileWidth, y * tileHeight), depth);
                }
            }
        }

        private void _tilesets_TilesetAdded(object sender, MapEditor.Document.TilesetAddedEventArgs e)
        {
            // Pads the list with nulls so the id can serve as an index: adding id 3 to an empty
            // list creates slots 0 to 3, with 0 to 2 left null.
            while (this._tilesets.Count <= e.TilesetId)
                this._tilesets.Add(null);

            this._tilesets[e.TilesetId] = new TilesetView(
                this._device.SpriteFactory, e.Tileset.Filename,
                e.Tileset.TileWidth, e.Tileset.TileHeight);
        }

        ~MapView()
        {
            Dispose(false);
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
        }

        protected void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                // Only explicit disposal unhooks the map event and disposes the views; the
                // finalizer path just drops references.
                if (disposing)
                {
                    this._map.Tilesets.TilesetAdded -= new MapEditor.Document.TilesetAddedEventHandler(_tilesets_TilesetAdded);
                    // Ids skipped by the padding in _tilesets_TilesetAdded hold no view.
                    foreach (TilesetView tilesetView in this._tilesets)
                        if (tilesetView != null)
                            tilesetView.Dispose();
                }

                this._map = null;
                this._device = null;
                this._tilesets = null;

                _disposed = true;
            }
        }
        #endregion

    }

    class ViewportInvalidatedEventArgs
    {
        /// <summary>
        /// The device sits between StartRender and EndRender while the event runs.
        /// </summary>
        public readonly IDevice Device;

        public ViewportInvalidatedEventArgs(IDevice device)
        {
            Device = device;
        }
    }

    /// <summary>
    /// Provides a convenient subclass of Panel that always draws mapbackground through
    /// the render event.
    /// </summary>
    public class WmPaintPanel : Panel
    {
        public event PaintEventHandler Render;

        public WmPaintPanel()
            : base()
        {
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();

            if (!DesignMode)
            {
                // Set after creation and only at run time: all painting happens in WM_PAINT,
                // resizes repaint the whole panel, and the control paints itself.
                SetStyle(ControlStyles.AllPaintingInWmPaint, true);
                SetStyle(ControlStyles.ResizeRedraw, true);
                SetStyle(ControlStyles.UserPaint, true);
            }
        }

        protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs pevent)
        {
            // Background erase is skipped at run time so the default background paint does not
            // clear the area before the rendered frame.
            if (DesignMode)
                base.OnPaintBackground(pevent);
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);

            // With no Render handler attached, the panel paints its normal background instead.
            if (Render != null)
                Render(this, pe);
            else
                base.OnPaintBackground(pe);
        }
    }
}
