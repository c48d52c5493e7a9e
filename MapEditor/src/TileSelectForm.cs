/*
 * Lets the user pick tiles from a tileset image and publishes the pick as a TileSelection.
 * Assigning GlobalTilesets fills the tileset list and resets all selection state. Choosing a list
 * entry loads that image into the picture box, looks up its global id and resizes the form around
 * it. A drag with the left or right button is tracked in tile units: MouseMove only moves the red
 * outline, while MouseUp builds a single-tile, block or random selection whose tiles carry local
 * tileset ids from ActiveTilesetIdMapper. Changing the fill mode rebuilds the current multi-tile
 * selection from the outlined area, and GetTileSelectionView wraps a selection in its matching
 * view.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using MapEditor.Document;
using MapEditor.TileSelections;

namespace MapEditor
{
	public class TileSelectForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Sentinel meaning no tileset is chosen, the id the table gives for a name it lacks.
		/// </summary>
		private const ushort EmptyTilesetId = TilesetTable.InvalidTilesetId;

		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.PictureBox _tilesetPictureBox;
		private System.Windows.Forms.GroupBox _tilesetViewGroupBox;
		private System.Windows.Forms.ComboBox _tilesetComboBox;
		private System.Windows.Forms.Panel _topPanel;
		private System.Windows.Forms.ComboBox _fillModeComboBox;

		/// <summary>
		/// Pixel rectangle of the red outline, a whole number of tiles on each side. MouseMove sets
		/// it during a drag and MouseUp sets it on release, and the fill-mode handler divides it
		/// back into tiles.
		/// </summary>
		private Rectangle _selectionArea;

		/// <summary>
		/// True from an accepted MouseDown until the matching MouseUp. While it is set, further
		/// presses are ignored and MouseMove redraws the outline.
		/// </summary>
		bool _dragging;
		/// <summary>
		/// Button that began the drag; MouseUp ignores the release of any other button.
		/// </summary>
		MouseButtons _dragButton;
		/// <summary>
		/// Pixel point of the press, the fixed corner of the dragged rectangle.
		/// </summary>
		Point _dragStart = Point.Empty;
		Document.TilesetTable _globalTilesets;
		TileSelection _tileSelection = new EmptyTileSelection();
		/// <summary>
		/// Global id of the tileset currently shown in the combo box, or EmptyTilesetId when none
		/// is shown.
		/// </summary>
		ushort _selectedGlobalTilesetId = EmptyTilesetId;

		/// <summary>
		/// Global id of the tileset that the current selection and _selectionArea were made in.
		/// Comparing it with _selectedGlobalTilesetId tells whether the outline belongs to the
		/// image on screen.
		/// </summary>
		ushort _tilesetId = EmptyTilesetId;

		public TileSelectForm()
		{
			InitializeComponent();
		}

		#region Cleanup
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this._tilesetPictureBox = new System.Windows.Forms.PictureBox();
			this._tilesetViewGroupBox = new System.Windows.Forms.GroupBox();
			this._tilesetComboBox = new System.Windows.Forms.ComboBox();
			this._topPanel = new System.Windows.Forms.Panel();
			this._fillModeComboBox = new System.Windows.Forms.ComboBox();
			((System.ComponentModel.ISupportInitialize)(this._tilesetPictureBox)).BeginInit();
			this._tilesetViewGroupBox.SuspendLayout();
			this._topPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// _tilesetPictureBox
			// 
			this._tilesetPictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this._tilesetPictureBox.Location = new System.Drawing.Point(3, 16);
			this._tilesetPictureBox.Name = "_tilesetPictureBox";
			this._tilesetPictureBox.Size = new System.Drawing.Size(331, 280);
			this._tilesetPictureBox.TabIndex = 0;
			this._tilesetPictureBox.TabStop = false;
			this._tilesetPictureBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this._tilesetPictureBox_MouseDown);
			this._tilesetPictureBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this._tilesetPictureBox_MouseMove);
			this._tilesetPictureBox.Paint += new System.Windows.Forms.PaintEventHandler(this._tilesetPictureBox_Paint);
			this._tilesetPictureBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this._tilesetPictureBox_MouseUp);
			// 
			// _tilesetViewGroupBox
			// 
			this._tilesetViewGroupBox.Controls.Add(this._tilesetPictureBox);
			this._tilesetViewGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this._tilesetViewGroupBox.Location = new System.Drawing.Point(0, 24);
			this._tilesetViewGroupBox.Name = "_tilesetViewGroupBox";
			this._tilesetViewGroupBox.Size = new System.Drawing.Size(337, 299);
			this._tilesetViewGroupBox.TabIndex = 1;
			this._tilesetViewGroupBox.TabStop = false;
			this._tilesetViewGroupBox.Text = "Tileset View";
			// 
			// _tilesetComboBox
			// 
			this._tilesetComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._tilesetComboBox.DropDownHeight = 200;
			this._tilesetComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._tilesetComboBox.FormattingEnabled = true;
			this._tilesetComboBox.IntegralHeight = false;
			this._tilesetComboBox.Location = new System.Drawing.Point(0, 0);
			this._tilesetComboBox.Name = "_tilesetComboBox";
			this._tilesetComboBox.Size = new System.Drawing.Size(235, 21);
			this._tilesetComboBox.TabIndex = 2;
			this._tilesetComboBox.SelectedIndexChanged += new System.EventHandler(this._tilesetComboBox_SelectedIndexChanged);
			// 
			// _topPanel
			// 
			this._topPanel.Controls.Add(this._fillModeComboBox);
			this._topPanel.Controls.Add(this._tilesetComboBox);
			this._topPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this._topPanel.Location = new System.Drawing.Point(0, 0);
			this._topPanel.Name = "_topPanel";
			this._topPanel.Size = new System.Drawing.Size(337, 24);
			this._topPanel.TabIndex = 3;
			// 
			// _fillModeComboBox
			// 
			this._fillModeComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._fillModeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._fillModeComboBox.FormattingEnabled = true;
			this._fillModeComboBox.Items.AddRange(new object[] {
																   "Block",
																   "Random"});
			this._fillModeComboBox.Location = new System.Drawing.Point(241, 0);
			this._fillModeComboBox.Name = "_fillModeComboBox";
			this._fillModeComboBox.Size = new System.Drawing.Size(96, 21);
			this._fillModeComboBox.TabIndex = 3;
			this._fillModeComboBox.SelectedIndexChanged += new System.EventHandler(this._fillModeComboBox_SelectedIndexChanged);
			// 
			// TileSelectForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(337, 323);
			this.Controls.Add(this._tilesetViewGroupBox);
			this.Controls.Add(this._topPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TileSelectForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "Select Tile";
			this.TopMost = true;
			((System.ComponentModel.ISupportInitialize)(this._tilesetPictureBox)).EndInit();
			this._tilesetViewGroupBox.ResumeLayout(false);
			this._topPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Events
		/// <summary>
		/// Raised at the end of OnGlobalTilesetsChanged, after the list and the selection state
		/// have been reset.
		/// </summary>
		public event System.EventHandler GlobalTilesetsChanged;
		/// <summary>
		/// Raised whenever the TileSelection property accepts a new value. OnGlobalTilesetsChanged
		/// replaces the selection through the field, so it does not raise this event.
		/// </summary>
		public event System.EventHandler TileSelectionChanged;
		#endregion

		#region Public Properties
		public Document.TilesetTable GlobalTilesets
		{
			get
			{
				return _globalTilesets;
			}
			set
			{
				if( (object)_activeTilesetIdMapper != (object)value )
				{
					_globalTilesets = value;
					OnGlobalTilesetsChanged();
				}
			}
		}

		private ITilesetIdMapper _activeTilesetIdMapper;
		public ITilesetIdMapper ActiveTilesetIdMapper
		{
			get
			{
				return _activeTilesetIdMapper;
			}
			set
			{
				_activeTilesetIdMapper = value;
			}
		}

		public TileSelection TileSelection
		{
			get
			{
				return _tileSelection;
			}
			set
			{
				// A null value, or the selection already held, is ignored, so listeners hear only
				// of a new selection.
				if( (value != null) && (value != _tileSelection) )
				{
					_tileSelection = value;
					OnSelectedTileChanged();
				}
			}
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// Returns the view matching the selection's concrete type, or null for a type
		/// _findTileSelectionView does not handle.
		/// </summary>
		public ITileSelectionView GetTileSelectionView( TileSelection tileSelection )
		{
			return _findTileSelectionView( tileSelection );
		}

		#endregion

		#region Protected Methods
		protected void OnSelectedTileChanged()
		{
			if( TileSelectionChanged != null )
				TileSelectionChanged( this, EventArgs.Empty );
			
			// Block versus random fill only applies to selections larger than one tile, so the box
			// is disabled for a one-by-one selection.
			_fillModeComboBox.Enabled = 
				(_tileSelection.Width > 1 || _tileSelection.Height > 1);

			// Highlight the tile region
			_tilesetPictureBox.Invalidate();
		}

		protected void OnGlobalTilesetsChanged()
		{
			// All selection and drag state is reset before the combo boxes are touched. Setting
			// their SelectedIndex below runs their handlers, and those handlers read this state.
			_tilesetComboBox.Items.Clear();
			_selectedGlobalTilesetId = EmptyTilesetId;
			_tileSelection = new EmptyTileSelection();
			_selectionArea = Rectangle.Empty;
			_tilesetId = EmptyTilesetId;
			_dragging = false;

			if( GlobalTilesets != null )
			{
				foreach ( Tileset tileset in GlobalTilesets )
				{
					_tilesetComboBox.Items.Add( tileset );
				}
			}

			// The fill-mode handler runs here while both tileset ids are still EmptyTilesetId, so
			// it builds no selection. It also leaves SelectedItem set for
			// _createMultipleTileSelection.
			_fillModeComboBox.SelectedIndex = 0;
			// Selecting the first tileset raises _tilesetComboBox_SelectedIndexChanged, which
			// loads that image and resizes the form.
			if( _tilesetComboBox.Items.Count > 0 )
				_tilesetComboBox.SelectedIndex = 0;

			_tilesetPictureBox.Invalidate();

			if( GlobalTilesetsChanged != null )
				GlobalTilesetsChanged( this, EventArgs.Empty );
		}

		#endregion

		#region Private Methods
		/// <summary>
		/// Tests the concrete selection type in turn and wraps the selection in its view; any other
		/// type, including null, yields null.
		/// </summary>
		private ITileSelectionView _findTileSelectionView( TileSelection tileSelection )
		{
			if( tileSelection is EmptyTileSelection )
				return new TileSelectionViews.EmptyTileSelectionView();

			if( tileSelection is SingleTileSelection )
				return new TileSelectionViews.SingleTileSelectionView( (SingleTileSelection)tileSelection );

			if( tileSelection is BlockTileSelection )
				return new TileSelectionViews.BlockTileSelectionView( (BlockTileSelection)tileSelection );

			if( tileSelection is RandomTileSelection )
				return new TileSelectionViews.RandomTileSelectionView( (RandomTileSelection)tileSelection );

			return null;
		}
		#endregion

		#region Event Handlers

		/// <summary>
		/// Runs whenever the chosen tileset changes, including when OnGlobalTilesetsChanged selects
		/// the first entry.
		/// </summary>
		private void _tilesetComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if( _tilesetComboBox.SelectedIndex != -1 )
			{
				Tileset tileset = (_tilesetComboBox.SelectedItem as Tileset);

				// Image.FromFile keeps the file locked while the image lives, so the image that
				// was there before is disposed.
				Image previousImage					= _tilesetPictureBox.BackgroundImage;
				_tilesetPictureBox.BackgroundImage	= Image.FromFile( tileset.Filename );
				if( previousImage != null )
					previousImage.Dispose();
				// The id is looked up by name. If the table returns EmptyTilesetId, MouseDown
				// refuses to start a drag on this image.
				_selectedGlobalTilesetId			= _globalTilesets[tileset.Name];
				
				// Resizing comes after the new image is in place, because the new form size is
				// computed from the image's size.
				_resizeToFitImage();
				_tilesetPictureBox.Invalidate();
			}
			else
			{
				_tilesetPictureBox.BackgroundImage	= null;
				_selectedGlobalTilesetId			= EmptyTilesetId;
			}
		}

		private void _tilesetPictureBox_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// The outline is drawn only while the shown tileset is the one the selection was made
			// in. During a drag in another tileset it stays hidden until MouseUp updates
			// _tilesetId.
			if( _selectedGlobalTilesetId == _tilesetId )
				e.Graphics.DrawRectangle( Pens.Red, _selectionArea );
		}

		/// <summary>
		/// Sets the form size to the image size plus everything between the picture box's client
		/// area and the form's outer edge. That is each control's border plus its left and top
		/// offset inside its parent. With the picture box at (3,16) inside the group box at (0,24),
		/// the offsets add 3 across and 40 down.
		/// </summary>
		private void _resizeToFitImage()
		{
			Size borders		= ( _tilesetPictureBox != null ?
									_findMinimumSize( _tilesetPictureBox ) :
									Size.Empty );
	
			this.Size			= Size.Add( borders, _tilesetPictureBox.BackgroundImage.Size );
		}

		/// <summary>
		/// Recurses up the parent chain. It adds each control's border (outer size minus client
		/// size) and, for each control that has a parent, its Left and Top; the top-level form's
		/// own position is left out.
		/// </summary>
		private Size _findMinimumSize( Control control )
		{
			Size parentSize		= ( control.Parent != null ? 
									_findMinimumSize( control.Parent ) :
									Size.Empty );

			Size borderSize		= new Size( control.Size.Width - control.ClientSize.Width,
											control.Size.Height - control.ClientSize.Height  );
			Size pos			= ( control.Parent != null ? new Size(control.Left, control.Top) : Size.Empty );

			return Size.Add( parentSize, Size.Add( pos, borderSize ) );
		}

		/// <summary>
		/// Maps a tile id to its pixel rectangle, with ids counted row by row across the image. A
		/// 256-pixel-wide image with 32 by 32 tiles has 8 tiles a row, so id 19 is column 3, row 2,
		/// at (96, 64, 32, 32). Rectangle.Empty comes back when no image or no tileset is chosen.
		/// </summary>
		private Rectangle _getTileRectangle( ushort tileId )
		{
			if( ( _tilesetPictureBox.BackgroundImage != null ) &&
				( _selectedGlobalTilesetId != EmptyTilesetId ) )
			{
				Tileset tileset = _globalTilesets[ _selectedGlobalTilesetId ];

				return new Rectangle( (tileId % ( _tilesetPictureBox.BackgroundImage.Width / tileset.TileWidth ) ) * tileset.TileWidth,
									  ( tileId / ( _tilesetPictureBox.BackgroundImage.Width / tileset.TileWidth ) ) * tileset.TileHeight,
									  tileset.TileWidth,
									  tileset.TileHeight );
			}

			return Rectangle.Empty;
		}

		private void _tilesetPictureBox_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Only the button that began the drag may end it; releasing the other button, or a
			// release with no drag begun, is ignored.
			if( e.Button != _dragButton || !_dragging )
				return;

			if( _selectedGlobalTilesetId == EmptyTilesetId )
				return;

			_dragging = false;

			Tileset tileset = _globalTilesets[_selectedGlobalTilesetId];
			TileSelection selection = null;
			// ActiveTilesetIdMapper is dereferenced here, so it has to be assigned before a drag
			// ends. Every tile in the new selection carries the local id it returns.
			ushort localTilesetId = ActiveTilesetIdMapper.GetLocalIdFromGlobalId( _selectedGlobalTilesetId);

			int numTilesX = _tilesetPictureBox.BackgroundImage.Width / tileset.TileWidth;
			int numTilesY = _tilesetPictureBox.BackgroundImage.Height / tileset.TileHeight;

			// Pixel corners become tile indices, with the right and bottom edges exclusive. For 32
			// by 32 tiles, a drag from (40,10) to (100,70) gives left 1, top 0, right 4, bottom 3:
			// three tiles by three.
			int tileLeft	= Math.Min(_dragStart.X, e.X) / tileset.TileWidth;
			int tileTop		= Math.Min(_dragStart.Y, e.Y) / tileset.TileHeight;
			int tileRight	= Math.Max(_dragStart.X, e.X) / tileset.TileWidth + 1;
			int tileBottom	= Math.Max(_dragStart.Y, e.Y) / tileset.TileHeight + 1;

			// If we just pressed and clicked the button without dragging
			tileRight		= (tileRight  == tileLeft) ? tileLeft + 1 : tileRight;
			tileBottom		= (tileBottom == tileTop) ? tileTop + 1 : tileBottom;
					
			// Clamp the values
			tileLeft		= (tileLeft < 0 ? 0 : tileLeft);
			tileTop			= (tileTop  < 0 ? 0 : tileTop);
			// Right and bottom are capped at the tile counts, the exclusive edges of the image's
			// grid. On the left and top, integer division truncates toward zero, so an index goes
			// negative only when the release is at least a whole tile past the edge.
			tileRight		= (tileRight  > numTilesX ? numTilesX : tileRight);
			tileBottom		= (tileBottom > numTilesY ? numTilesY : tileBottom);

			Rectangle tileRect		= Rectangle.FromLTRB(tileLeft, tileTop, tileRight, tileBottom);
			// Pixel rectangle of the outline; the example drag above gives (32, 0, 96, 96).
			Rectangle selectionRect	= new Rectangle(tileRect.Left * tileset.TileWidth, 
													tileRect.Top * tileset.TileHeight,
													tileRect.Width *  tileset.TileWidth,
													tileRect.Height * tileset.TileHeight );

			if( tileRect.Size == new Size(1,1) )
			{
				// For a single tile the id comes from the clamped rectangle, the tile the outline
				// shows, so a release outside the image gives no id past its edge.
				int tileY		= tileRect.Top;
				int tileX		= tileRect.Left;
				// Row-major id: on an 8-tile-wide image, column 3 of row 2 is id 19.
				ushort tileId	= (ushort)(tileY * numTilesX + tileX);

				selection = new SingleTileSelection( new Tile( localTilesetId, tileId ) );
			}
			else
			{
				// Rectangles larger than one tile become a block or a random selection, following
				// the fill-mode box.
				selection = _createMultipleTileSelection( localTilesetId, tileset.TileWidth, tileset.TileHeight, tileRect );
			}

			// Assigning through the property raises TileSelectionChanged before _tilesetId and
			// _selectionArea are updated on the next lines.
			TileSelection = selection;
			_tilesetId = _selectedGlobalTilesetId;
			_selectionArea = selectionRect;
			_tilesetPictureBox.Invalidate();
		}

		private void _tilesetPictureBox_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if( _selectedGlobalTilesetId != EmptyTilesetId )
			{
				// Only the left and right buttons start a drag. A press while a drag is under way
				// is ignored, so the first button keeps the drag until its release.
				if( (e.Button == MouseButtons.Left || e.Button == MouseButtons.Right) )
				{
					if( !_dragging )
					{
						_dragging		= true;
						_dragStart		= e.Location;
						_dragButton		= e.Button;

						// Passing the press to MouseMove draws a one-tile outline at once, before
						// the mouse has moved.
						_tilesetPictureBox_MouseMove( sender, e );
					}
				}
			}
		}

		/// <summary>
		/// Repeats MouseUp's tile arithmetic to move the outline during a drag; the selection
		/// itself is built only on release.
		/// </summary>
		private void _tilesetPictureBox_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if( _dragging )
			{
				Tileset tileset			= _globalTilesets[ _selectedGlobalTilesetId ];
				int numTilesX			= _tilesetPictureBox.BackgroundImage.Width / tileset.TileWidth;
				int numTilesY			= _tilesetPictureBox.BackgroundImage.Height / tileset.TileHeight;

				int tileLeft			= Math.Min(_dragStart.X, e.X) / tileset.TileWidth;
				int tileTop				= Math.Min(_dragStart.Y, e.Y) / tileset.TileHeight;
				int tileRight			= Math.Max(_dragStart.X, e.X) / tileset.TileWidth + 1;
				int tileBottom			= Math.Max(_dragStart.Y, e.Y) / tileset.TileHeight + 1;

				// If we just pressed and clicked the button without dragging
				tileRight				= (tileRight  == tileLeft) ? tileLeft + 1 : tileRight;
				tileBottom				= (tileBottom == tileTop) ? tileTop + 1 : tileBottom;
					
				// Clamp the values
				tileLeft				= (tileLeft < 0 ? 0 : tileLeft);
				tileTop					= (tileTop  < 0 ? 0 : tileTop);
				tileRight				= (tileRight  > numTilesX ? numTilesX : tileRight);
				tileBottom				= (tileBottom > numTilesY ? numTilesY : tileBottom);

				Rectangle tileRect		= Rectangle.FromLTRB( tileLeft, tileTop, tileRight, tileBottom );
				Rectangle selectionRect	= new Rectangle( tileRect.Left * tileset.TileWidth, 
														tileRect.Top * tileset.TileHeight,
														tileRect.Width * tileset.TileWidth,
														tileRect.Height * tileset.TileHeight );
				
				_selectionArea			= selectionRect;
				_tilesetPictureBox.Invalidate();
			}
		}

		private void _fillModeComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Only while the tileset the selection was made in is the one shown, since the ids are
			// rebuilt from the image shown.
			if( _selectedGlobalTilesetId != EmptyTilesetId && _selectedGlobalTilesetId == _tilesetId )
			{
				Tileset tileset = _globalTilesets[ _tilesetId ];

				int numTilesX = _tilesetPictureBox.BackgroundImage.Width / tileset.TileWidth;
				int numTilesY = _tilesetPictureBox.BackgroundImage.Height / tileset.TileHeight;
				// Turns the outline's pixel rectangle back into tiles by dividing by the tile
				// size. (32, 0, 96, 96) with 32 by 32 tiles gives tiles (1, 0, 3, 3).
				Rectangle tileRect		= new Rectangle( 
					_selectionArea.Left		/ tileset.TileWidth,
					_selectionArea.Top		/ tileset.TileHeight,
					_selectionArea.Width	/ tileset.TileWidth,
					_selectionArea.Height	/ tileset.TileHeight );

				// Always builds a multi-tile selection in the newly chosen mode, reusing the tiles
				// already outlined.
				TileSelection = _createMultipleTileSelection( ActiveTilesetIdMapper.GetLocalIdFromGlobalId(_selectedGlobalTilesetId), tileset.TileWidth, tileset.TileHeight, tileRect );
				_tilesetId = _selectedGlobalTilesetId;
			}
		}

		/// <summary>
		/// Fills a TileBlock of the rectangle's size with row-major ids taken from the shown image,
		/// indexed from the rectangle's top-left corner, then wraps it according to the fill mode.
		/// For tiles (1, 0, 3, 3) on an 8-tile-wide image, block[0,0] holds id 1 and block[2,2]
		/// holds id 19.
		/// </summary>
		private TileSelection _createMultipleTileSelection( ushort localTilesetId, int tileWidth, int tileHeight, Rectangle tiles )
		{
			int numTilesX = _tilesetPictureBox.BackgroundImage.Width / tileWidth;
			TileBlock block = new TileBlock( tiles.Width, tiles.Height );

			for( int y = tiles.Top; y  < tiles.Bottom; ++y )
			{
				for( int x = tiles.Left; x < tiles.Right; ++x )
				{
					ushort tileId = (ushort)(y * numTilesX + x);
					
					block[ x - tiles.Left, y - tiles.Top ] = new Tile( localTilesetId, tileId );
				}
			}
			
			// Any item other than "Block" produces a random selection.
			if( _fillModeComboBox.SelectedItem.Equals( "Block" ) )
				return new BlockTileSelection( block, tileWidth, tileHeight );

			return new RandomTileSelection( block, tileWidth, tileHeight );
		}

		#endregion
	}
}
