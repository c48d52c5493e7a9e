/*
 * Owner-drawn list of map layers. Its index conversions assume the items are the layers in reverse
 * order, so the last layer is the top row. Each 40-pixel row draws a visibility icon in the
 * leftmost 20 pixels, a 40-by-40 preview from the attached PreviewControl, and the layer name.
 * Clicking the icon strip toggles the layer's Visible flag directly and raises VisibilityClicked.
 * Preview-update events repaint only the affected row, and keyboard input is swallowed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using MapEditor.Document;
using MapEditor.Preview;

namespace MapEditor.DocumentView
{
    /// <summary>
    /// Summary description for LayerListBox.
    /// </summary>
    class LayerListBox : DragListBox
    {
        private Image _visibilityIcon;
        /// <summary>
        /// Selection expressed as a layer index, or -1 when nothing is selected.
        /// </summary>
        public int SelectedLayerIndex
        {
            get
            {
                if (this.SelectedIndex != -1)
                    return this.ToLayerIndex(this.SelectedIndex);
                else
                    return -1;
            }

            set
            {
                if (value != this.SelectedLayerIndex)
                {
                    // Converted with ToItemIndex: with 5 items, layer 0 becomes item 4.
                    this.SelectedIndex = this.ToItemIndex(value);

                    if (SelectedLayerIndexChanged != null)
                        SelectedLayerIndexChanged(this, EventArgs.Empty);
                }
            }
        }

        public event EventHandler SelectedLayerIndexChanged;
        private PreviewControl _previewControl;
        public PreviewControl PreviewControl
        {
            get { return _previewControl; }
            set
            {
                // Moves the LayerPreviewUpdated subscription: the old control is unhooked before
                // the field changes and the new one is hooked after.
                if (!object.ReferenceEquals(_previewControl, value))
                {
                    this.OnPreviewControlChanging();
                    this._previewControl = value;
                    this.OnPreviewControlChanged();
                }
            }
        }

        public event EventHandler VisibilityClicked;

        public LayerListBox()
            : base()
        {
            DrawMode = DrawMode.OwnerDrawFixed;
            // Row height matches the 40-pixel preview drawn in OnDrawItem.
            ItemHeight = 40;
        }

        protected override void OnCreateControl()
        {
            if (!DesignMode)
            {
                // The icon is loaded only outside the designer, and OnDrawItem reads its height to
                // centre it, so drawing depends on this having run.
                using (Stream iconFile = Assembly.GetExecutingAssembly().GetManifestResourceStream("MapEditor.Icons.Visibility.gif"))
                {
                    // Copied, since a bitmap needs its stream for as long as it lives.
                    using (Bitmap tmp = new Bitmap(iconFile))
                        this._visibilityIcon = new Bitmap(tmp);
                }
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // The base handler is not called, so KeyDown listeners never see keys.
            e.Handled = true;
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            e.Handled = true;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            int itemIndex = this.IndexFromPoint(e.X, e.Y);
            // IndexFromPoint returns -1 when no item is under the point, hence the range check.
            if (itemIndex >= 0 && itemIndex < this.Items.Count)
            {
                MapEditor.Document.Layer layer
                    = (MapEditor.Document.Layer)this.Items[itemIndex];

                // The first 20 pixels of a row are the icon column. A click there flips Visible on
                // the layer object itself and repaints only that row.
                if (e.X < 20)
                {
                    layer.Visible = !layer.Visible;
                    if (this.VisibilityClicked != null)
                        this.VisibilityClicked(this, EventArgs.Empty);

                    this.Invalidate(this.GetItemRectangle(itemIndex));
                }
            }
        }

        private void OnPreviewControlChanged()
        {
            if (this._previewControl != null)
            {
                this._previewControl.LayerPreviewUpdated += new LayerPreviewUpdatedEventHandler(_previewControl_LayerPreviewUpdated);
            }
        }

        void _previewControl_LayerPreviewUpdated(object sender, LayerPreviewUpdatedEventArgs e)
        {
            if (e.LayerIndex >= 0 && e.LayerIndex < this.Items.Count)
            {
                // Events use layer numbering: with 5 items, an update for layer 1 repaints item 3.
                this.Invalidate(this.GetItemRectangle(this.ToItemIndex(e.LayerIndex)));
            }
        }

        private void OnPreviewControlChanging()
        {
            if (_previewControl != null)
            {
                // A fresh delegate still unsubscribes, because removal matches on target and
                // method.
                this._previewControl.LayerPreviewUpdated -= new LayerPreviewUpdatedEventHandler(_previewControl_LayerPreviewUpdated);
            }
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);

            // Every selection change, by mouse or through SelectedIndex, is reported again in
            // layer terms.
            if (SelectedLayerIndexChanged != null)
                SelectedLayerIndexChanged(this, EventArgs.Empty);
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            base.OnDrawItem(e);

            if (e.Index >= 0 && e.Index < this.Items.Count)
            {
                MapEditor.Document.Layer item = (MapEditor.Document.Layer)this.Items[e.Index];

                e.DrawBackground();

                System.Drawing.Color textColor = (e.State & DrawItemState.Selected) != 0
                    ? System.Drawing.SystemColors.ActiveCaptionText
                    : System.Drawing.SystemColors.ControlText;

                if ((e.State & DrawItemState.Selected) != 0)
                    e.Graphics.FillRectangle(SystemBrushes.ActiveCaption, e.Bounds);

                Bitmap previewImage;
                if (_previewControl != null)
                {
                    // The preview is fetched by layer index and scaled from its full size into the
                    // 40-by-40 box right of the icon column.
                    previewImage = this._previewControl.GetLayerPreview(this.ToLayerIndex(e.Index));
                    if (previewImage != null)
                        e.Graphics.DrawImage(previewImage, new Rectangle(e.Bounds.Left + 20, e.Bounds.Top, 40, 40), new Rectangle(0, 0, previewImage.Width, previewImage.Height), GraphicsUnit.Pixel);
                }

                using (System.Drawing.Brush stringBrush = new System.Drawing.SolidBrush(textColor))
                {
                    // Centres the text vertically. The x of 65 is absolute, not offset from
                    // e.Bounds.Left; for a row starting at 0 this places the text just right of
                    // the preview, which ends at 60.
                    int textTop = (e.Bounds.Top + e.Bounds.Bottom) / 2 - this.Font.Height / 2;
                    e.Graphics.DrawString(item.Name, this.Font,
                                          stringBrush, new Point(65, textTop));

                    int iconTop = (e.Bounds.Top + e.Bounds.Bottom) / 2 - this._visibilityIcon.Height / 2;

                    if (item.Visible)
                        e.Graphics.DrawImage(this._visibilityIcon, new Point(e.Bounds.Left, iconTop));
                }

                e.DrawFocusRectangle();
            }
        }

        public int ToItemIndex(int layerIndex)
        {
            // Mirror mapping Count-1-i. It is its own inverse, so this method and ToLayerIndex
            // compute the same value.
            return this.Items.Count - 1 - layerIndex;
        }

        public int ToLayerIndex(int itemIndex)
        {
            return this.Items.Count - 1 - itemIndex;
        }
    }
}
