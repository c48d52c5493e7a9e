namespace MapEditor
{
	partial class MainForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this._mainToolStrip = new System.Windows.Forms.ToolStrip();
			this._newMapButton = new System.Windows.Forms.ToolStripButton();
			this._openMapButton = new System.Windows.Forms.ToolStripButton();
			this._saveMapButton = new System.Windows.Forms.ToolStripButton();
			this._mainToolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this._editCutButton = new System.Windows.Forms.ToolStripButton();
			this._editCopyButton = new System.Windows.Forms.ToolStripButton();
			this._editPasteButton = new System.Windows.Forms.ToolStripSplitButton();
			this._editPasteIntoSelectedLayerButtonItem = new System.Windows.Forms.ToolStripMenuItem();
			this._editPasteIntoNewLayerButtonItem = new System.Windows.Forms.ToolStripMenuItem();
			this._mainToolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this._editUndoButton = new System.Windows.Forms.ToolStripButton();
			this._editRedoButton = new System.Windows.Forms.ToolStripButton();
			this._toolsGroupBox = new System.Windows.Forms.GroupBox();
			this._toolsToolStrip = new MapEditor.ToolsToolStrip();
			this._leftSidePanel = new System.Windows.Forms.Panel();
			this.splitter3 = new System.Windows.Forms.Splitter();
			this._undoHistoryGroupBox = new System.Windows.Forms.GroupBox();
			this._undoHistoryControl = new MapEditor.UndoHistoryControl();
			this._paletteGroupBox = new System.Windows.Forms.GroupBox();
			this._paletteControl = new MapEditor.PaletteControl();
			this._rightSidePanel = new System.Windows.Forms.Panel();
			this._layersGroupBox = new System.Windows.Forms.GroupBox();
			this._layerControl = new MapEditor.LayerControl();
			this._previewControl = new MapEditor.Preview.PreviewControl();
			this._previewGroupBox = new System.Windows.Forms.GroupBox();
			this._toolOptionsGroupBox = new System.Windows.Forms.GroupBox();
			this._mainMenuStrip = new System.Windows.Forms.MenuStrip();
			this._fileMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._fileNewMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._fileOpenMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._fileSaveMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._fileSaveAsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
			this._fileExitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._editMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._editUndoMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._editRedoMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
			this._editCutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._editCopyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._editPasteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._editPasteIntoSelectedLayerMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._editPasteIntoNewLayerMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._viewMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._viewGridMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._mapMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._mapResizeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._mapResizeCanvasMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
			this._mapFlipHorizontalMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._mapFlipVerticalMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._layerMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._layerPropertiesMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
			this._layerAddLayerMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._layerDeleteSelectedLayerMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
			this._layerMergeDownMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._layerFlipHorizontalMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._layerFlipVerticalMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._helpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._helpAboutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._openMapDialog = new System.Windows.Forms.OpenFileDialog();
			this._saveMapDialog = new System.Windows.Forms.SaveFileDialog();
			this._statusStrip = new System.Windows.Forms.StatusStrip();
			this._mapStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
			this._cursorStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.splitter2 = new System.Windows.Forms.Splitter();
			this._viewportControl = new MapEditor.DocumentView.ViewportControl();
			this._viewRendererInformationMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._mainToolStrip.SuspendLayout();
			this._toolsGroupBox.SuspendLayout();
			this._leftSidePanel.SuspendLayout();
			this._undoHistoryGroupBox.SuspendLayout();
			this._paletteGroupBox.SuspendLayout();
			this._rightSidePanel.SuspendLayout();
			this._layersGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._previewControl)).BeginInit();
			this._previewGroupBox.SuspendLayout();
			this._mainMenuStrip.SuspendLayout();
			this._statusStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// _mainToolStrip
			// 
			this._mainToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this._newMapButton,
			this._openMapButton,
			this._saveMapButton,
			this._mainToolStripSeparator1,
			this._editCutButton,
			this._editCopyButton,
			this._editPasteButton,
			this._mainToolStripSeparator2,
			this._editUndoButton,
			this._editRedoButton});
			this._mainToolStrip.Location = new System.Drawing.Point(0, 24);
			this._mainToolStrip.Name = "_mainToolStrip";
			this._mainToolStrip.Size = new System.Drawing.Size(831, 25);
			this._mainToolStrip.TabIndex = 1;
			this._mainToolStrip.Text = "toolStrip1";
			// 
			// _newMapButton
			// 
			this._newMapButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this._newMapButton.Image = ((System.Drawing.Image)(resources.GetObject("_newMapButton.Image")));
			this._newMapButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._newMapButton.Name = "_newMapButton";
			this._newMapButton.Size = new System.Drawing.Size(23, 22);
			this._newMapButton.Text = "Create a new map";
			this._newMapButton.Click += new System.EventHandler(this._newMap_Click);
			// 
			// _openMapButton
			// 
			this._openMapButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this._openMapButton.Image = ((System.Drawing.Image)(resources.GetObject("_openMapButton.Image")));
			this._openMapButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._openMapButton.Name = "_openMapButton";
			this._openMapButton.Size = new System.Drawing.Size(23, 22);
			this._openMapButton.Text = "Open map";
			this._openMapButton.Click += new System.EventHandler(this._openMap_Click);
			// 
			// _saveMapButton
			// 
			this._saveMapButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this._saveMapButton.Image = ((System.Drawing.Image)(resources.GetObject("_saveMapButton.Image")));
			this._saveMapButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._saveMapButton.Name = "_saveMapButton";
			this._saveMapButton.Size = new System.Drawing.Size(23, 22);
			this._saveMapButton.Text = "Save map";
			this._saveMapButton.Click += new System.EventHandler(this._saveMap_Click);
			// 
			// _mainToolStripSeparator1
			// 
			this._mainToolStripSeparator1.Name = "_mainToolStripSeparator1";
			this._mainToolStripSeparator1.Size = new System.Drawing.Size(6, 25);
			// 
			// _editCutButton
			// 
			this._editCutButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this._editCutButton.Image = ((System.Drawing.Image)(resources.GetObject("_editCutButton.Image")));
			this._editCutButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._editCutButton.Name = "_editCutButton";
			this._editCutButton.Size = new System.Drawing.Size(23, 22);
			this._editCutButton.Text = "Cut";
			this._editCutButton.Click += new System.EventHandler(this._editCut_Click);
			// 
			// _editCopyButton
			// 
			this._editCopyButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this._editCopyButton.Image = ((System.Drawing.Image)(resources.GetObject("_editCopyButton.Image")));
			this._editCopyButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._editCopyButton.Name = "_editCopyButton";
			this._editCopyButton.Size = new System.Drawing.Size(23, 22);
			this._editCopyButton.Text = "Copy";
			this._editCopyButton.Click += new System.EventHandler(this._editCopy_Click);
			// 
			// _editPasteButton
			// 
			this._editPasteButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this._editPasteButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this._editPasteIntoSelectedLayerButtonItem,
			this._editPasteIntoNewLayerButtonItem});
			this._editPasteButton.Image = ((System.Drawing.Image)(resources.GetObject("_editPasteButton.Image")));
			this._editPasteButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._editPasteButton.Name = "_editPasteButton";
			this._editPasteButton.Size = new System.Drawing.Size(32, 22);
			this._editPasteButton.Text = "Paste";
			// 
			// _editPasteIntoSelectedLayerButtonItem
			// 
			this._editPasteIntoSelectedLayerButtonItem.Name = "_editPasteIntoSelectedLayerButtonItem";
			this._editPasteIntoSelectedLayerButtonItem.Size = new System.Drawing.Size(179, 22);
			this._editPasteIntoSelectedLayerButtonItem.Text = "Into &Selected Layer";
			this._editPasteIntoSelectedLayerButtonItem.Click += new System.EventHandler(this._editPasteIntoSelectedLayer_Click);
			// 
			// _editPasteIntoNewLayerButtonItem
			// 
			this._editPasteIntoNewLayerButtonItem.Name = "_editPasteIntoNewLayerButtonItem";
			this._editPasteIntoNewLayerButtonItem.Size = new System.Drawing.Size(179, 22);
			this._editPasteIntoNewLayerButtonItem.Text = "Into &New Layer";
			this._editPasteIntoNewLayerButtonItem.Click += new System.EventHandler(this._editPasteIntoNewLayer_Click);
			// 
			// _mainToolStripSeparator2
			// 
			this._mainToolStripSeparator2.Name = "_mainToolStripSeparator2";
			this._mainToolStripSeparator2.Size = new System.Drawing.Size(6, 25);
			// 
			// _editUndoButton
			// 
			this._editUndoButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this._editUndoButton.Image = ((System.Drawing.Image)(resources.GetObject("_editUndoButton.Image")));
			this._editUndoButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._editUndoButton.Name = "_editUndoButton";
			this._editUndoButton.Size = new System.Drawing.Size(23, 22);
			this._editUndoButton.Text = "Undo";
			this._editUndoButton.Click += new System.EventHandler(this._editUndo_Click);
			// 
			// _editRedoButton
			// 
			this._editRedoButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this._editRedoButton.Image = ((System.Drawing.Image)(resources.GetObject("_editRedoButton.Image")));
			this._editRedoButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._editRedoButton.Name = "_editRedoButton";
			this._editRedoButton.Size = new System.Drawing.Size(23, 22);
			this._editRedoButton.Text = "Redo";
			this._editRedoButton.Click += new System.EventHandler(this._editRedo_Click);
			// 
			// _toolsGroupBox
			// 
			this._toolsGroupBox.Controls.Add(this._toolsToolStrip);
			this._toolsGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this._toolsGroupBox.Location = new System.Drawing.Point(0, 0);
			this._toolsGroupBox.Name = "_toolsGroupBox";
			this._toolsGroupBox.Size = new System.Drawing.Size(102, 250);
			this._toolsGroupBox.TabIndex = 6;
			this._toolsGroupBox.TabStop = false;
			this._toolsGroupBox.Text = "Tools";
			// 
			// _toolsToolStrip
			// 
			this._toolsToolStrip.ActiveEditState = null;
			this._toolsToolStrip.Dock = System.Windows.Forms.DockStyle.Fill;
			this._toolsToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this._toolsToolStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.VerticalStackWithOverflow;
			this._toolsToolStrip.Location = new System.Drawing.Point(3, 16);
			this._toolsToolStrip.Name = "_toolsToolStrip";
			this._toolsToolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			this._toolsToolStrip.Size = new System.Drawing.Size(96, 231);
			this._toolsToolStrip.TabIndex = 0;
			this._toolsToolStrip.Text = "toolStrip1";
			this._toolsToolStrip.SelectedToolChanged += new System.EventHandler(this._toolsToolStrip_SelectedToolChanged);
			// 
			// _leftSidePanel
			// 
			this._leftSidePanel.Controls.Add(this.splitter3);
			this._leftSidePanel.Controls.Add(this._toolsGroupBox);
			this._leftSidePanel.Controls.Add(this._undoHistoryGroupBox);
			this._leftSidePanel.Controls.Add(this._paletteGroupBox);
			this._leftSidePanel.Dock = System.Windows.Forms.DockStyle.Left;
			this._leftSidePanel.Location = new System.Drawing.Point(0, 49);
			this._leftSidePanel.Name = "_leftSidePanel";
			this._leftSidePanel.Size = new System.Drawing.Size(102, 522);
			this._leftSidePanel.TabIndex = 6;
			// 
			// splitter3
			// 
			this.splitter3.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.splitter3.Location = new System.Drawing.Point(0, 247);
			this.splitter3.Name = "splitter3";
			this.splitter3.Size = new System.Drawing.Size(102, 3);
			this.splitter3.TabIndex = 8;
			this.splitter3.TabStop = false;
			// 
			// _undoHistoryGroupBox
			// 
			this._undoHistoryGroupBox.Controls.Add(this._undoHistoryControl);
			this._undoHistoryGroupBox.Dock = System.Windows.Forms.DockStyle.Bottom;
			this._undoHistoryGroupBox.Location = new System.Drawing.Point(0, 250);
			this._undoHistoryGroupBox.Name = "_undoHistoryGroupBox";
			this._undoHistoryGroupBox.Size = new System.Drawing.Size(102, 168);
			this._undoHistoryGroupBox.TabIndex = 2;
			this._undoHistoryGroupBox.TabStop = false;
			this._undoHistoryGroupBox.Text = "History";
			// 
			// _undoHistoryControl
			// 
			this._undoHistoryControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this._undoHistoryControl.Location = new System.Drawing.Point(3, 16);
			this._undoHistoryControl.Name = "_undoHistoryControl";
			this._undoHistoryControl.Size = new System.Drawing.Size(96, 149);
			this._undoHistoryControl.TabIndex = 1;
			// 
			// _paletteGroupBox
			// 
			this._paletteGroupBox.Controls.Add(this._paletteControl);
			this._paletteGroupBox.Dock = System.Windows.Forms.DockStyle.Bottom;
			this._paletteGroupBox.Location = new System.Drawing.Point(0, 418);
			this._paletteGroupBox.Name = "_paletteGroupBox";
			this._paletteGroupBox.Size = new System.Drawing.Size(102, 104);
			this._paletteGroupBox.TabIndex = 7;
			this._paletteGroupBox.TabStop = false;
			this._paletteGroupBox.Text = "Palette";
			// 
			// _paletteControl
			// 
			this._paletteControl.ActivePaletteState = null;
			this._paletteControl.ActiveTilesetIdMapper = null;
			this._paletteControl.GlobalTilesets = null;
			this._paletteControl.Location = new System.Drawing.Point(6, 17);
			this._paletteControl.Name = "_paletteControl";
			this._paletteControl.Size = new System.Drawing.Size(39, 81);
			this._paletteControl.TabIndex = 0;
			// 
			// _rightSidePanel
			// 
			this._rightSidePanel.Controls.Add(this._layersGroupBox);
			this._rightSidePanel.Controls.Add(this._previewGroupBox);
			this._rightSidePanel.Controls.Add(this._toolOptionsGroupBox);
			this._rightSidePanel.Dock = System.Windows.Forms.DockStyle.Right;
			this._rightSidePanel.Location = new System.Drawing.Point(705, 49);
			this._rightSidePanel.Name = "_rightSidePanel";
			this._rightSidePanel.Size = new System.Drawing.Size(126, 522);
			this._rightSidePanel.TabIndex = 7;
			// 
			// _layersGroupBox
			// 
			this._layersGroupBox.Controls.Add(this._layerControl);
			this._layersGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this._layersGroupBox.Location = new System.Drawing.Point(0, 250);
			this._layersGroupBox.Name = "_layersGroupBox";
			this._layersGroupBox.Size = new System.Drawing.Size(126, 272);
			this._layersGroupBox.TabIndex = 1;
			this._layersGroupBox.TabStop = false;
			this._layersGroupBox.Text = "Layers";
			// 
			// _layerControl
			// 
			this._layerControl.ActiveMapState = null;
			this._layerControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this._layerControl.Location = new System.Drawing.Point(3, 16);
			this._layerControl.Migrator = null;
			this._layerControl.Name = "_layerControl";
			this._layerControl.PreviewControl = this._previewControl;
			this._layerControl.Size = new System.Drawing.Size(120, 253);
			this._layerControl.TabIndex = 0;
			// 
			// _previewControl
			// 
			this._previewControl.ActiveMapState = null;
			this._previewControl.ActiveTilesetIdMapper = null;
			this._previewControl.ActiveViewportState = null;
			this._previewControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this._previewControl.GlobalTilesets = null;
			this._previewControl.Location = new System.Drawing.Point(3, 16);
			this._previewControl.Name = "_previewControl";
			this._previewControl.Size = new System.Drawing.Size(120, 101);
			this._previewControl.TabIndex = 0;
			this._previewControl.TabStop = false;
			// 
			// _previewGroupBox
			// 
			this._previewGroupBox.Controls.Add(this._previewControl);
			this._previewGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
			this._previewGroupBox.Location = new System.Drawing.Point(0, 130);
			this._previewGroupBox.Name = "_previewGroupBox";
			this._previewGroupBox.Size = new System.Drawing.Size(126, 120);
			this._previewGroupBox.TabIndex = 2;
			this._previewGroupBox.TabStop = false;
			this._previewGroupBox.Text = "Preview";
			// 
			// _toolOptionsGroupBox
			// 
			this._toolOptionsGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
			this._toolOptionsGroupBox.Location = new System.Drawing.Point(0, 0);
			this._toolOptionsGroupBox.Name = "_toolOptionsGroupBox";
			this._toolOptionsGroupBox.Size = new System.Drawing.Size(126, 130);
			this._toolOptionsGroupBox.TabIndex = 0;
			this._toolOptionsGroupBox.TabStop = false;
			this._toolOptionsGroupBox.Text = "Tool Options";
			// 
			// _mainMenuStrip
			// 
			this._mainMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this._fileMenuItem,
			this._editMenuItem,
			this._viewMenuItem,
			this._mapMenuItem,
			this._layerMenuItem,
			this._helpMenuItem});
			this._mainMenuStrip.Location = new System.Drawing.Point(0, 0);
			this._mainMenuStrip.Name = "_mainMenuStrip";
			this._mainMenuStrip.Size = new System.Drawing.Size(831, 24);
			this._mainMenuStrip.TabIndex = 8;
			this._mainMenuStrip.Text = "menuStrip1";
			// 
			// _fileMenuItem
			// 
			this._fileMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this._fileNewMenuItem,
			this._fileOpenMenuItem,
			this._fileSaveMenuItem,
			this._fileSaveAsMenuItem,
			this.toolStripMenuItem2,
			this._fileExitMenuItem});
			this._fileMenuItem.Name = "_fileMenuItem";
			this._fileMenuItem.Size = new System.Drawing.Size(35, 20);
			this._fileMenuItem.Text = "&File";
			// 
			// _fileNewMenuItem
			// 
			this._fileNewMenuItem.Name = "_fileNewMenuItem";
			this._fileNewMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
			this._fileNewMenuItem.Size = new System.Drawing.Size(152, 22);
			this._fileNewMenuItem.Text = "&New";
			this._fileNewMenuItem.Click += new System.EventHandler(this._newMap_Click);
			// 
			// _fileOpenMenuItem
			// 
			this._fileOpenMenuItem.Name = "_fileOpenMenuItem";
			this._fileOpenMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
			this._fileOpenMenuItem.Size = new System.Drawing.Size(152, 22);
			this._fileOpenMenuItem.Text = "&Open";
			this._fileOpenMenuItem.Click += new System.EventHandler(this._openMap_Click);
			// 
			// _fileSaveMenuItem
			// 
			this._fileSaveMenuItem.Name = "_fileSaveMenuItem";
			this._fileSaveMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
			this._fileSaveMenuItem.Size = new System.Drawing.Size(152, 22);
			this._fileSaveMenuItem.Text = "&Save";
			this._fileSaveMenuItem.Click += new System.EventHandler(this._saveMap_Click);
			// 
			// _fileSaveAsMenuItem
			// 
			this._fileSaveAsMenuItem.Name = "_fileSaveAsMenuItem";
			this._fileSaveAsMenuItem.Size = new System.Drawing.Size(152, 22);
			this._fileSaveAsMenuItem.Text = "Save &As";
			this._fileSaveAsMenuItem.Click += new System.EventHandler(this._saveAsMap_Click);
			// 
			// toolStripMenuItem2
			// 
			this.toolStripMenuItem2.Name = "toolStripMenuItem2";
			this.toolStripMenuItem2.Size = new System.Drawing.Size(149, 6);
			// 
			// _fileExitMenuItem
			// 
			this._fileExitMenuItem.Name = "_fileExitMenuItem";
			this._fileExitMenuItem.Size = new System.Drawing.Size(152, 22);
			this._fileExitMenuItem.Text = "E&xit";
			this._fileExitMenuItem.Click += new System.EventHandler(this._fileExitMenuItem_Click);
			// 
			// _editMenuItem
			// 
			this._editMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this._editUndoMenuItem,
			this._editRedoMenuItem,
			this.toolStripMenuItem1,
			this._editCutMenuItem,
			this._editCopyMenuItem,
			this._editPasteMenuItem});
			this._editMenuItem.Name = "_editMenuItem";
			this._editMenuItem.Size = new System.Drawing.Size(37, 20);
			this._editMenuItem.Text = "&Edit";
			// 
			// _editUndoMenuItem
			// 
			this._editUndoMenuItem.Name = "_editUndoMenuItem";
			this._editUndoMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z)));
			this._editUndoMenuItem.Size = new System.Drawing.Size(149, 22);
			this._editUndoMenuItem.Text = "Undo";
			this._editUndoMenuItem.Click += new System.EventHandler(this._editUndo_Click);
			// 
			// _editRedoMenuItem
			// 
			this._editRedoMenuItem.Name = "_editRedoMenuItem";
			this._editRedoMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Y)));
			this._editRedoMenuItem.Size = new System.Drawing.Size(149, 22);
			this._editRedoMenuItem.Text = "Redo";
			this._editRedoMenuItem.Click += new System.EventHandler(this._editRedo_Click);
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new System.Drawing.Size(146, 6);
			// 
			// _editCutMenuItem
			// 
			this._editCutMenuItem.Name = "_editCutMenuItem";
			this._editCutMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X)));
			this._editCutMenuItem.Size = new System.Drawing.Size(149, 22);
			this._editCutMenuItem.Text = "Cu&t";
			this._editCutMenuItem.Click += new System.EventHandler(this._editCut_Click);
			// 
			// _editCopyMenuItem
			// 
			this._editCopyMenuItem.Name = "_editCopyMenuItem";
			this._editCopyMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
			this._editCopyMenuItem.Size = new System.Drawing.Size(149, 22);
			this._editCopyMenuItem.Text = "&Copy";
			this._editCopyMenuItem.Click += new System.EventHandler(this._editCopy_Click);
			// 
			// _editPasteMenuItem
			// 
			this._editPasteMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this._editPasteIntoSelectedLayerMenuItem,
			this._editPasteIntoNewLayerMenuItem});
			this._editPasteMenuItem.Name = "_editPasteMenuItem";
			this._editPasteMenuItem.Size = new System.Drawing.Size(149, 22);
			this._editPasteMenuItem.Text = "&Paste";
			// 
			// _editPasteIntoSelectedLayerMenuItem
			// 
			this._editPasteIntoSelectedLayerMenuItem.Name = "_editPasteIntoSelectedLayerMenuItem";
			this._editPasteIntoSelectedLayerMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
			this._editPasteIntoSelectedLayerMenuItem.Size = new System.Drawing.Size(227, 22);
			this._editPasteIntoSelectedLayerMenuItem.Text = "Into &Selected Layer";
			this._editPasteIntoSelectedLayerMenuItem.Click += new System.EventHandler(this._editPasteIntoSelectedLayer_Click);
			// 
			// _editPasteIntoNewLayerMenuItem
			// 
			this._editPasteIntoNewLayerMenuItem.Name = "_editPasteIntoNewLayerMenuItem";
			this._editPasteIntoNewLayerMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
			| System.Windows.Forms.Keys.V)));
			this._editPasteIntoNewLayerMenuItem.Size = new System.Drawing.Size(227, 22);
			this._editPasteIntoNewLayerMenuItem.Text = "Into &New Layer";
			this._editPasteIntoNewLayerMenuItem.Click += new System.EventHandler(this._editPasteIntoNewLayer_Click);
			// 
			// _viewMenuItem
			// 
			this._viewMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this._viewGridMenuItem,
			this._viewRendererInformationMenuItem});
			this._viewMenuItem.Name = "_viewMenuItem";
			this._viewMenuItem.Size = new System.Drawing.Size(41, 20);
			this._viewMenuItem.Text = "&View";
			// 
			// _viewGridMenuItem
			// 
			this._viewGridMenuItem.Checked = true;
			this._viewGridMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
			this._viewGridMenuItem.Name = "_viewGridMenuItem";
			this._viewGridMenuItem.Size = new System.Drawing.Size(189, 22);
			this._viewGridMenuItem.Text = "&Grid";
			this._viewGridMenuItem.Click += new System.EventHandler(this._viewGridMenuItem_Click);
			// 
			// _mapMenuItem
			// 
			this._mapMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this._mapResizeMenuItem,
			this._mapResizeCanvasMenuItem,
			this.toolStripMenuItem5,
			this._mapFlipHorizontalMenuItem,
			this._mapFlipVerticalMenuItem});
			this._mapMenuItem.Name = "_mapMenuItem";
			this._mapMenuItem.Size = new System.Drawing.Size(39, 20);
			this._mapMenuItem.Text = "&Map";
			// 
			// _mapResizeMenuItem
			// 
			this._mapResizeMenuItem.Name = "_mapResizeMenuItem";
			this._mapResizeMenuItem.Size = new System.Drawing.Size(155, 22);
			this._mapResizeMenuItem.Text = "&Resize";
			// 
			// _mapResizeCanvasMenuItem
			// 
			this._mapResizeCanvasMenuItem.Name = "_mapResizeCanvasMenuItem";
			this._mapResizeCanvasMenuItem.Size = new System.Drawing.Size(155, 22);
			this._mapResizeCanvasMenuItem.Text = "Resize &Canvas";
			this._mapResizeCanvasMenuItem.Click += new System.EventHandler(this._mapResizeCanvasMenuItem_Click);
			// 
			// toolStripMenuItem5
			// 
			this.toolStripMenuItem5.Name = "toolStripMenuItem5";
			this.toolStripMenuItem5.Size = new System.Drawing.Size(152, 6);
			// 
			// _mapFlipHorizontalMenuItem
			// 
			this._mapFlipHorizontalMenuItem.Name = "_mapFlipHorizontalMenuItem";
			this._mapFlipHorizontalMenuItem.Size = new System.Drawing.Size(155, 22);
			this._mapFlipHorizontalMenuItem.Text = "Flip &Horizontal";
			this._mapFlipHorizontalMenuItem.Click += new System.EventHandler(this._mapFlipHorizontalMenuItem_Click);
			// 
			// _mapFlipVerticalMenuItem
			// 
			this._mapFlipVerticalMenuItem.Name = "_mapFlipVerticalMenuItem";
			this._mapFlipVerticalMenuItem.Size = new System.Drawing.Size(155, 22);
			this._mapFlipVerticalMenuItem.Text = "Flip &Vertical";
			this._mapFlipVerticalMenuItem.Click += new System.EventHandler(this._mapFlipVerticalMenuItem_Click);
			// 
			// _layerMenuItem
			// 
			this._layerMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this._layerPropertiesMenuItem,
			this.toolStripMenuItem3,
			this._layerAddLayerMenuItem,
			this._layerDeleteSelectedLayerMenuItem,
			this.toolStripMenuItem4,
			this._layerMergeDownMenuItem,
			this._layerFlipHorizontalMenuItem,
			this._layerFlipVerticalMenuItem});
			this._layerMenuItem.Name = "_layerMenuItem";
			this._layerMenuItem.Size = new System.Drawing.Size(46, 20);
			this._layerMenuItem.Text = "&Layer";
			// 
			// _layerPropertiesMenuItem
			// 
			this._layerPropertiesMenuItem.Name = "_layerPropertiesMenuItem";
			this._layerPropertiesMenuItem.Size = new System.Drawing.Size(190, 22);
			this._layerPropertiesMenuItem.Text = "&Properties";
			this._layerPropertiesMenuItem.Click += new System.EventHandler(this._layerPropertiesMenuItem_Click);
			// 
			// toolStripMenuItem3
			// 
			this.toolStripMenuItem3.Name = "toolStripMenuItem3";
			this.toolStripMenuItem3.Size = new System.Drawing.Size(187, 6);
			// 
			// _layerAddLayerMenuItem
			// 
			this._layerAddLayerMenuItem.Name = "_layerAddLayerMenuItem";
			this._layerAddLayerMenuItem.Size = new System.Drawing.Size(190, 22);
			this._layerAddLayerMenuItem.Text = "&Add Layer";
			this._layerAddLayerMenuItem.Click += new System.EventHandler(this._layerAddLayerMenuItem_Click);
			// 
			// _layerDeleteSelectedLayerMenuItem
			// 
			this._layerDeleteSelectedLayerMenuItem.Name = "_layerDeleteSelectedLayerMenuItem";
			this._layerDeleteSelectedLayerMenuItem.Size = new System.Drawing.Size(190, 22);
			this._layerDeleteSelectedLayerMenuItem.Text = "&Delete Selected Layer";
			this._layerDeleteSelectedLayerMenuItem.Click += new System.EventHandler(this._layerDeleteSelectedLayerMenuItem_Click);
			// 
			// toolStripMenuItem4
			// 
			this.toolStripMenuItem4.Name = "toolStripMenuItem4";
			this.toolStripMenuItem4.Size = new System.Drawing.Size(187, 6);
			// 
			// _layerMergeDownMenuItem
			// 
			this._layerMergeDownMenuItem.Name = "_layerMergeDownMenuItem";
			this._layerMergeDownMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.E)));
			this._layerMergeDownMenuItem.Size = new System.Drawing.Size(190, 22);
			this._layerMergeDownMenuItem.Text = "&Merge Down";
			this._layerMergeDownMenuItem.Click += new System.EventHandler(this._layerMergeDownMenuItem_Click);
			// 
			// _layerFlipHorizontalMenuItem
			// 
			this._layerFlipHorizontalMenuItem.Name = "_layerFlipHorizontalMenuItem";
			this._layerFlipHorizontalMenuItem.Size = new System.Drawing.Size(190, 22);
			this._layerFlipHorizontalMenuItem.Text = "Flip &Horizontal";
			this._layerFlipHorizontalMenuItem.Click += new System.EventHandler(this._layerFlipHorizontalMenuItem_Click);
			// 
			// _layerFlipVerticalMenuItem
			// 
			this._layerFlipVerticalMenuItem.Name = "_layerFlipVerticalMenuItem";
			this._layerFlipVerticalMenuItem.Size = new System.Drawing.Size(190, 22);
			this._layerFlipVerticalMenuItem.Text = "Flip &Vertical";
			this._layerFlipVerticalMenuItem.Click += new System.EventHandler(this._layerFlipVerticalMenuItem_Click);
			// 
			// _helpMenuItem
			// 
			this._helpMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this._helpAboutMenuItem});
			this._helpMenuItem.Name = "_helpMenuItem";
			this._helpMenuItem.Size = new System.Drawing.Size(40, 20);
			this._helpMenuItem.Text = "&Help";
			// 
			// _helpAboutMenuItem
			// 
			this._helpAboutMenuItem.Name = "_helpAboutMenuItem";
			this._helpAboutMenuItem.Size = new System.Drawing.Size(114, 22);
			this._helpAboutMenuItem.Text = "&About";
			this._helpAboutMenuItem.Click += new System.EventHandler(this._helpAboutMenuItem_Click);
			// 
			// _openMapDialog
			// 
			this._openMapDialog.DefaultExt = "*.dampz";
			this._openMapDialog.Filter = "All Valnonia Map Files|*.dampz;*.damp;*.data|Compressed Valnonia Map Files|*.dampz|Valnonia Map Files|*.damp|Old Toolkit Area Files|*.data";
			this._openMapDialog.RestoreDirectory = true;
			this._openMapDialog.Title = "Open A Map";
			// 
			// _saveMapDialog
			// 
			this._saveMapDialog.DefaultExt = "*.dampz";
			this._saveMapDialog.Filter = "All Valnonia Map Files|*.dampz;*.damp|Compressed Valnonia Map Files|*.dampz|Valnonia Map Files|*.damp";
			this._saveMapDialog.RestoreDirectory = true;
			this._saveMapDialog.Title = "Save Map";
			// 
			// _statusStrip
			// 
			this._statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this._mapStatusLabel,
			this._cursorStatusLabel});
			this._statusStrip.Location = new System.Drawing.Point(0, 571);
			this._statusStrip.Name = "_statusStrip";
			this._statusStrip.Size = new System.Drawing.Size(831, 22);
			this._statusStrip.TabIndex = 10;
			this._statusStrip.Text = "statusStrip1";
			// 
			// _mapStatusLabel
			// 
			this._mapStatusLabel.AutoSize = false;
			this._mapStatusLabel.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
			this._mapStatusLabel.BorderStyle = System.Windows.Forms.Border3DStyle.Etched;
			this._mapStatusLabel.DoubleClickEnabled = true;
			this._mapStatusLabel.Name = "_mapStatusLabel";
			this._mapStatusLabel.Size = new System.Drawing.Size(300, 17);
			this._mapStatusLabel.Text = "Map Status";
			// 
			// _cursorStatusLabel
			// 
			this._cursorStatusLabel.AutoSize = false;
			this._cursorStatusLabel.Name = "_cursorStatusLabel";
			this._cursorStatusLabel.Size = new System.Drawing.Size(300, 17);
			this._cursorStatusLabel.Text = "Cursor Status";
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Right;
			this.splitter1.Location = new System.Drawing.Point(702, 49);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(3, 522);
			this.splitter1.TabIndex = 11;
			this.splitter1.TabStop = false;
			// 
			// splitter2
			// 
			this.splitter2.Location = new System.Drawing.Point(102, 49);
			this.splitter2.Name = "splitter2";
			this.splitter2.Size = new System.Drawing.Size(3, 522);
			this.splitter2.TabIndex = 12;
			this.splitter2.TabStop = false;
			// 
			// _viewportControl
			// 
			this._viewportControl.ActiveViewportState = null;
			this._viewportControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this._viewportControl.Location = new System.Drawing.Point(102, 49);
			this._viewportControl.Name = "_viewportControl";
			this._viewportControl.Size = new System.Drawing.Size(603, 522);
			this._viewportControl.TabIndex = 9;
			this._viewportControl.ViewportInvalidated += new MapEditor.DocumentView.ViewportInvalidatedEventHandler(this._viewportControl_ViewportInvalidated);
			this._viewportControl.MouseDown += new System.Windows.Forms.MouseEventHandler(this._viewportControl_MouseDown);
			this._viewportControl.MouseMove += new System.Windows.Forms.MouseEventHandler(this._viewportControl_MouseMove);
			this._viewportControl.MouseUp += new System.Windows.Forms.MouseEventHandler(this._viewportControl_MouseUp);
			// 
			// _viewRendererInformationMenuItem
			// 
			this._viewRendererInformationMenuItem.Name = "_viewRendererInformationMenuItem";
			this._viewRendererInformationMenuItem.Size = new System.Drawing.Size(189, 22);
			this._viewRendererInformationMenuItem.Text = "&Renderer Information";
			this._viewRendererInformationMenuItem.Click += new System.EventHandler(this._viewRendererInformationMenuItem_Click);
			// 
			// MainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(831, 593);
			this.Controls.Add(this.splitter2);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this._viewportControl);
			this.Controls.Add(this._rightSidePanel);
			this.Controls.Add(this._leftSidePanel);
			this.Controls.Add(this._mainToolStrip);
			this.Controls.Add(this._mainMenuStrip);
			this.Controls.Add(this._statusStrip);
			this.MainMenuStrip = this._mainMenuStrip;
			this.Name = "MainForm";
			this.Text = "Map Editor";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);
			this.Load += new System.EventHandler(this.MainForm_Load);
			this._mainToolStrip.ResumeLayout(false);
			this._mainToolStrip.PerformLayout();
			this._toolsGroupBox.ResumeLayout(false);
			this._toolsGroupBox.PerformLayout();
			this._leftSidePanel.ResumeLayout(false);
			this._undoHistoryGroupBox.ResumeLayout(false);
			this._paletteGroupBox.ResumeLayout(false);
			this._rightSidePanel.ResumeLayout(false);
			this._layersGroupBox.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._previewControl)).EndInit();
			this._previewGroupBox.ResumeLayout(false);
			this._mainMenuStrip.ResumeLayout(false);
			this._mainMenuStrip.PerformLayout();
			this._statusStrip.ResumeLayout(false);
			this._statusStrip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.ToolStrip _mainToolStrip;
		private System.Windows.Forms.ToolStripButton _newMapButton;
		private System.Windows.Forms.GroupBox _toolsGroupBox;
		private System.Windows.Forms.Panel _leftSidePanel;
		private System.Windows.Forms.GroupBox _paletteGroupBox;
		private System.Windows.Forms.Panel _rightSidePanel;
		private System.Windows.Forms.GroupBox _layersGroupBox;
		private System.Windows.Forms.GroupBox _toolOptionsGroupBox;
		private System.Windows.Forms.GroupBox _previewGroupBox;
		private System.Windows.Forms.MenuStrip _mainMenuStrip;
		private System.Windows.Forms.ToolStripMenuItem _fileMenuItem;
		private System.Windows.Forms.ToolStripMenuItem _fileExitMenuItem;
		private MapEditor.ToolsToolStrip _toolsToolStrip;
		private System.Windows.Forms.ToolStripMenuItem _editMenuItem;
		private System.Windows.Forms.ToolStripMenuItem _editUndoMenuItem;
		private System.Windows.Forms.ToolStripMenuItem _editRedoMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem _editCutMenuItem;
		private System.Windows.Forms.ToolStripMenuItem _editCopyMenuItem;
		private System.Windows.Forms.ToolStripMenuItem _editPasteMenuItem;
		private System.Windows.Forms.ToolStripMenuItem _editPasteIntoSelectedLayerMenuItem;
		private System.Windows.Forms.ToolStripMenuItem _editPasteIntoNewLayerMenuItem;
		private System.Windows.Forms.ToolStripMenuItem _layerMenuItem;
		private System.Windows.Forms.ToolStripMenuItem _layerAddLayerMenuItem;
		private System.Windows.Forms.ToolStripMenuItem _layerDeleteSelectedLayerMenuItem;
		private System.Windows.Forms.ToolStripMenuItem _layerMergeDownMenuItem;
		private System.Windows.Forms.ToolStripMenuItem _fileNewMenuItem;
		private System.Windows.Forms.ToolStripMenuItem _fileOpenMenuItem;
		private System.Windows.Forms.ToolStripMenuItem _fileSaveMenuItem;
		private System.Windows.Forms.ToolStripMenuItem _fileSaveAsMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
		private System.Windows.Forms.ToolStripButton _openMapButton;
		private System.Windows.Forms.ToolStripButton _saveMapButton;
		private System.Windows.Forms.ToolStripSeparator _mainToolStripSeparator1;
		private System.Windows.Forms.ToolStripButton _editCutButton;
		private System.Windows.Forms.ToolStripButton _editCopyButton;
		private System.Windows.Forms.ToolStripSplitButton _editPasteButton;
		private System.Windows.Forms.ToolStripMenuItem _editPasteIntoSelectedLayerButtonItem;
		private System.Windows.Forms.ToolStripMenuItem _editPasteIntoNewLayerButtonItem;
		private System.Windows.Forms.ToolStripSeparator _mainToolStripSeparator2;
		private System.Windows.Forms.ToolStripButton _editUndoButton;
		private System.Windows.Forms.ToolStripButton _editRedoButton;
		private System.Windows.Forms.ToolStripMenuItem _viewMenuItem;
		private System.Windows.Forms.ToolStripMenuItem _viewGridMenuItem;
		private System.Windows.Forms.ToolStripMenuItem _layerPropertiesMenuItem;
		private System.Windows.Forms.OpenFileDialog _openMapDialog;
		private System.Windows.Forms.SaveFileDialog _saveMapDialog;
		private MapEditor.DocumentView.ViewportControl _viewportControl;
		private MapEditor.PaletteControl _paletteControl;
		private MapEditor.LayerControl _layerControl;
		private MapEditor.Preview.PreviewControl _previewControl;
		private System.Windows.Forms.StatusStrip _statusStrip;
		private System.Windows.Forms.ToolStripStatusLabel _mapStatusLabel;
		private System.Windows.Forms.ToolStripStatusLabel _cursorStatusLabel;
		private System.Windows.Forms.ToolStripMenuItem _mapMenuItem;
		private System.Windows.Forms.ToolStripMenuItem _mapResizeMenuItem;
		private System.Windows.Forms.ToolStripMenuItem _mapResizeCanvasMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
		private System.Windows.Forms.ToolStripMenuItem _layerFlipHorizontalMenuItem;
		private System.Windows.Forms.ToolStripMenuItem _layerFlipVerticalMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem5;
		private System.Windows.Forms.ToolStripMenuItem _mapFlipHorizontalMenuItem;
		private System.Windows.Forms.ToolStripMenuItem _mapFlipVerticalMenuItem;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.Splitter splitter2;
		private MapEditor.UndoHistoryControl _undoHistoryControl;
		private System.Windows.Forms.GroupBox _undoHistoryGroupBox;
		private System.Windows.Forms.Splitter splitter3;
		private System.Windows.Forms.ToolStripMenuItem _helpMenuItem;
		private System.Windows.Forms.ToolStripMenuItem _helpAboutMenuItem;
		private System.Windows.Forms.ToolStripMenuItem _viewRendererInformationMenuItem;
	}
}
