namespace MapEditor
{
    partial class LayerControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LayerControl));
            this._layersToolStrip = new System.Windows.Forms.ToolStrip();
            this._addLayerButton = new System.Windows.Forms.ToolStripButton();
            this._deleteLayerButton = new System.Windows.Forms.ToolStripButton();
            this._layerContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._layerPropertiesContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._layerList = new MapEditor.DocumentView.LayerListBox();
            this._layersToolStrip.SuspendLayout();
            this._layerContextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // _layersToolStrip
            // 
            this._layersToolStrip.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._layersToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this._layersToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._addLayerButton,
            this._deleteLayerButton});
            this._layersToolStrip.Location = new System.Drawing.Point(0, 300);
            this._layersToolStrip.Name = "_layersToolStrip";
            this._layersToolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this._layersToolStrip.Size = new System.Drawing.Size(158, 25);
            this._layersToolStrip.TabIndex = 1;
            this._layersToolStrip.Text = "toolStrip2";
            // 
            // _addLayerButton
            // 
            this._addLayerButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._addLayerButton.Image = ((System.Drawing.Image)(resources.GetObject("_addLayerButton.Image")));
            this._addLayerButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._addLayerButton.Name = "_addLayerButton";
            this._addLayerButton.Size = new System.Drawing.Size(23, 22);
            this._addLayerButton.Text = "Add layer";
            this._addLayerButton.Click += new System.EventHandler(this._addLayer_Click);
            // 
            // _deleteLayerButton
            // 
            this._deleteLayerButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._deleteLayerButton.Image = ((System.Drawing.Image)(resources.GetObject("_deleteLayerButton.Image")));
            this._deleteLayerButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._deleteLayerButton.Name = "_deleteLayerButton";
            this._deleteLayerButton.Size = new System.Drawing.Size(23, 22);
            this._deleteLayerButton.Text = "Delete selected layer";
            this._deleteLayerButton.Click += new System.EventHandler(this._deleteSelectedLayer_Click);
            // 
            // _layerContextMenu
            // 
            this._layerContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._layerPropertiesContextMenuItem});
            this._layerContextMenu.Name = "_layerContextMenu";
            this._layerContextMenu.Size = new System.Drawing.Size(135, 26);
            this._layerContextMenu.Opening += new System.ComponentModel.CancelEventHandler(this._layerContextMenu_Opening);
            // 
            // _layerPropertiesContextMenuItem
            // 
            this._layerPropertiesContextMenuItem.Name = "_layerPropertiesContextMenuItem";
            this._layerPropertiesContextMenuItem.Size = new System.Drawing.Size(134, 22);
            this._layerPropertiesContextMenuItem.Text = "&Properties";
            this._layerPropertiesContextMenuItem.Click += new System.EventHandler(this._layerProperties_Click);
            // 
            // _layerList
            // 
            this._layerList.AllowDrop = true;
            this._layerList.ContextMenuStrip = this._layerContextMenu;
            this._layerList.Dock = System.Windows.Forms.DockStyle.Fill;
            this._layerList.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this._layerList.FormattingEnabled = true;
            this._layerList.IntegralHeight = false;
            this._layerList.ItemHeight = 40;
            this._layerList.Location = new System.Drawing.Point(0, 0);
            this._layerList.Name = "_layerList";
            this._layerList.PreviewControl = null;
            this._layerList.SelectedLayerIndex = -1;
            this._layerList.Size = new System.Drawing.Size(158, 300);
            this._layerList.TabIndex = 0;
            this._layerList.VisibilityClicked += new System.EventHandler(this._layerList_VisibilityClicked);
            this._layerList.ListBoxItemMoving += new ListBoxItemMovingEventHandler(this._layerList_ListBoxItemMoving);
            // 
            // LayerControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._layerList);
            this.Controls.Add(this._layersToolStrip);
            this.Name = "LayerControl";
            this.Size = new System.Drawing.Size(158, 325);
            this._layersToolStrip.ResumeLayout(false);
            this._layersToolStrip.PerformLayout();
            this._layerContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private MapEditor.DocumentView.LayerListBox _layerList;
        private System.Windows.Forms.ToolStrip _layersToolStrip;
        private System.Windows.Forms.ToolStripButton _addLayerButton;
        private System.Windows.Forms.ToolStripButton _deleteLayerButton;
        private System.Windows.Forms.ContextMenuStrip _layerContextMenu;
        private System.Windows.Forms.ToolStripMenuItem _layerPropertiesContextMenuItem;
    }
}
