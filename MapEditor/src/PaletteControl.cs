/*
 * Palette widget with two 34-pixel swatches that show the foreground and background tile
 * selections of the active palette state. Left-clicking a swatch shows its tile picker window, and
 * right-clicking resets that selection to an empty one. The swatches and the pickers are
 * data-bound to the state's selection properties, so a pick made in either window is written to
 * the state. The pickers are created with the control, only hidden when closed, and disposed when
 * the control's handle is destroyed. Tileset settings given to this control are passed on to both
 * pickers.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using MapEditor.EditStates;
using System.Drawing;
using MapEditor.TileSelections;
using MapEditor.Actions.Transforms;
using MapEditor.Document;

namespace MapEditor {
    internal class PaletteControl : UserControl {
        private IContainer components;
        private PictureBox _foregroundTileSelection;
        private PictureBox _backgroundTileSelection;
        /// <summary>
        /// The pickers exist only from OnCreateControl until OnHandleDestroyed and are null outside
        /// that span.
        /// </summary>
        private TileSelectForm _foregroundTileSelector;
        private TileSelectForm _backgroundTileSelector;
        private PaletteState _activePaletteState;
        private ITilesetIdMapper _activeTilesetIdMapper;
        private TilesetTable _globalTilesets;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this._foregroundTileSelection = new System.Windows.Forms.PictureBox();
            this._backgroundTileSelection = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this._foregroundTileSelection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._backgroundTileSelection)).BeginInit();
            this.SuspendLayout();
            // 
            // _foregroundTileSelection
            // 
            this._foregroundTileSelection.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this._foregroundTileSelection.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._foregroundTileSelection.Cursor = System.Windows.Forms.Cursors.Hand;
            this._foregroundTileSelection.Location = new System.Drawing.Point(3, 3);
            this._foregroundTileSelection.Name = "_foregroundTileSelection";
            this._foregroundTileSelection.Size = new System.Drawing.Size(34, 34);
            this._foregroundTileSelection.TabIndex = 0;
            this._foregroundTileSelection.TabStop = false;
            this._foregroundTileSelection.MouseUp += new System.Windows.Forms.MouseEventHandler(this._foregroundTileSelection_MouseUp);
            // 
            // _backgroundTileSelection
            // 
            this._backgroundTileSelection.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this._backgroundTileSelection.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._backgroundTileSelection.Cursor = System.Windows.Forms.Cursors.Hand;
            this._backgroundTileSelection.Location = new System.Drawing.Point(3, 43);
            this._backgroundTileSelection.Name = "_backgroundTileSelection";
            this._backgroundTileSelection.Size = new System.Drawing.Size(34, 34);
            this._backgroundTileSelection.TabIndex = 0;
            this._backgroundTileSelection.TabStop = false;
            this._backgroundTileSelection.MouseUp += new System.Windows.Forms.MouseEventHandler(this._backgroundTileSelection_MouseUp);
            // 
            // PaletteControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._backgroundTileSelection);
            this.Controls.Add(this._foregroundTileSelection);
            this.Name = "PaletteControl";
            this.Size = new System.Drawing.Size(39, 81);
            ((System.ComponentModel.ISupportInitialize)(this._foregroundTileSelection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._backgroundTileSelection)).EndInit();
            this.ResumeLayout(false);

        }

        public PaletteState ActivePaletteState {
            get {
                return _activePaletteState;
            }
            set {
                // Assigning the current state again does nothing. Otherwise bindings to the old
                // state are cleared before the new state is stored and bound.
                if (value != _activePaletteState) {
                    OnActivePaletteStateChanging();
                    _activePaletteState = value;
                    OnActivePaletteStateChanged();
                }
            }
        }

        public event EventHandler ActivePaletteStateChanged;

        public ITilesetIdMapper ActiveTilesetIdMapper {
            get {
                return _activeTilesetIdMapper;
            }
            set {
                _activeTilesetIdMapper = value;
                // The null checks cover the time before OnCreateControl builds the pickers; the
                // swatch images read the mapper from this control's own property.
                if (_foregroundTileSelector != null) {
                    _foregroundTileSelector.ActiveTilesetIdMapper = value;
                }
                if (_backgroundTileSelector != null) {
                    _backgroundTileSelector.ActiveTilesetIdMapper = value;
                }
            }
        }

        public TilesetTable GlobalTilesets {
            get {
                return _globalTilesets;
            }
            set {
                _globalTilesets = value;
                if (_foregroundTileSelector != null) {
                    _foregroundTileSelector.GlobalTilesets = value;
                }
                if (_backgroundTileSelector != null) {
                    _backgroundTileSelector.GlobalTilesets = value;
                }
            }
        }
        
        
        public PaletteControl () {
            InitializeComponent();
        }
        
        protected override void OnCreateControl() {
            base.OnCreateControl();

            _foregroundTileSelector = new TileSelectForm();
            _foregroundTileSelector.FormClosing += new FormClosingEventHandler(this._tileSelector_FormClosing);
            _foregroundTileSelector.Text = "Select Tile [Foreground]";

            _backgroundTileSelector = new TileSelectForm();
            _backgroundTileSelector.FormClosing += new FormClosingEventHandler(this._tileSelector_FormClosing);
            _backgroundTileSelector.Text = "Select Tile [Background]";
        }

        private void _tileSelector_FormClosing(object sender, FormClosingEventArgs e) {
            // Cancelling the close keeps the picker and its bindings alive; it is only hidden and
            // can be shown again by a swatch click.
            e.Cancel = true;
            ((TileSelectForm)sender).Hide();
        }

        protected void OnActivePaletteStateChanging () {
            if (_activePaletteState != null) {
                // The pickers are used here without null checks, as they are in
                // OnActivePaletteStateChanged. A non-null state may therefore be assigned only
                // while the control is created and its handle still exists.
                _foregroundTileSelection.DataBindings.Clear();
                _backgroundTileSelection.DataBindings.Clear();
                _foregroundTileSelector.DataBindings.Clear();
                _backgroundTileSelector.DataBindings.Clear();
            }
        }

        protected void OnActivePaletteStateChanged () {
            if (_activePaletteState != null) {
                _foregroundTileSelection.DataBindings.Clear();
                // Each swatch binds BackgroundImage to a selection object; the Format handler
                // turns the selection into an image for display.
                Binding foregroundTileBinding = new Binding("BackgroundImage", _activePaletteState, "ForegroundTileSelection");
                foregroundTileBinding.Format += new ConvertEventHandler(this._selectedTileBinding_Format);
                _foregroundTileSelection.DataBindings.Add(foregroundTileBinding);

                _backgroundTileSelection.DataBindings.Clear();
                Binding backgroundTileBinding = new Binding("BackgroundImage", _activePaletteState, "BackgroundTileSelection");
                backgroundTileBinding.Format += new ConvertEventHandler(this._selectedTileBinding_Format);
                _backgroundTileSelection.DataBindings.Add(backgroundTileBinding);

                _backgroundTileSelector.DataBindings.Clear();
                Binding backgroundTileSelectBinding = new Binding("TileSelection", _activePaletteState, "BackgroundTileSelection");
                // OnPropertyChanged writes a picker's TileSelection to the state as soon as it
                // changes, rather than on validation.
                backgroundTileSelectBinding.DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged;
                _backgroundTileSelector.DataBindings.Add(backgroundTileSelectBinding);

                _foregroundTileSelector.DataBindings.Clear();
                Binding foregroundTileSelectBinding = new Binding("TileSelection", _activePaletteState, "ForegroundTileSelection");
                foregroundTileSelectBinding.DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged;
                _foregroundTileSelector.DataBindings.Add(foregroundTileSelectBinding);
            }
            // This event is raised even when the new state is null, after any bindings are in
            // place.
            if (ActivePaletteStateChanged != null) {
                ActivePaletteStateChanged(this, EventArgs.Empty);
            }
        }

        protected override void OnHandleDestroyed(EventArgs e) {
            base.OnHandleDestroyed(e);

            // Disposed rather than closed, since closing a picker only hides it.
            if (_foregroundTileSelector != null) {
                _foregroundTileSelector.Dispose();
            }
            if (_backgroundTileSelector != null) {
                _backgroundTileSelector.Dispose();
            }
            // Nulling the fields lets the tileset setters skip the disposed pickers.
            _foregroundTileSelector = null;
            _backgroundTileSelector = null;
        }

        void _selectedTileBinding_Format(object sender, ConvertEventArgs e) {
            // Only conversions of a TileSelection to an Image are altered; any other value passes
            // through unchanged.
            if (e.DesiredType == typeof(Image) && e.Value is TileSelection) {
                TileSelection selection = (TileSelection)e.Value;
                // Both swatches ask the foreground picker for the view, so it serves the
                // background swatch too. With no view, a blank 32 by 32 bitmap is shown.
                ITileSelectionView view = _foregroundTileSelector.GetTileSelectionView(selection);
                if (view != null) {
                    e.Value = view.GetPaletteImage(this.GlobalTilesets, this.ActiveTilesetIdMapper);
                } else {
                    e.Value = new Bitmap(32, 32);
                }
            }
        }

        private void _foregroundTileSelection_MouseUp(object sender, MouseEventArgs e) {
            switch (e.Button) {
                case MouseButtons.Left:
                    _foregroundTileSelector.Show();
                    _foregroundTileSelector.Focus();
                    break;
                case MouseButtons.Right:
                    // The empty selection is assigned directly on the state, so ActivePaletteState
                    // must be set before any right-click arrives.
                    ActivePaletteState.ForegroundTileSelection = new EmptyTileSelection();
                    break;
            }
        }

        private void _backgroundTileSelection_MouseUp(object sender, MouseEventArgs e) {
            switch (e.Button) {
                case MouseButtons.Left:
                    _backgroundTileSelector.Show();
                    _backgroundTileSelector.Focus();
                    break;
                case MouseButtons.Right:
                    ActivePaletteState.BackgroundTileSelection = new EmptyTileSelection();
                    break;
            }
        }
    }
}
