/*
 * Clickable three-by-three grid that picks an AnchorStyles value. A mouse press maps to one cell,
 * giving Left or Right plus Top or Bottom, or no flag for the middle column or row. Setting
 * SelectedAnchor repaints and raises SelectedAnchorChanged only when the value actually differs.
 * OnPaint reverses the mapping, turning the flags back into the highlighted cell, and draws the
 * grid lines over it.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace MapEditor.Dialogs
{
    /// <summary>
    /// This control represents a 'tic-tac-toe' input up control.
    /// </summary>
    class AnchorControl : PictureBox
    {
        private AnchorStyles _selectedAnchor;
        public AnchorStyles SelectedAnchor
        {
            get { return _selectedAnchor; }
            set
            {
                if (_selectedAnchor != value)
                {
                    _selectedAnchor = value;
                    Invalidate();

                    if (SelectedAnchorChanged != null)
                        SelectedAnchorChanged(this, EventArgs.Empty);
                }
            }
        }

        public event EventHandler SelectedAnchorChanged;

        protected override void OnCreateControl()
        {
            base.OnCreateControl();

            if (!DesignMode)
                Cursor = Cursors.Hand;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            // Hit-testing uses integer thirds. With a width of 100, x below 33 is Left, x above 66
            // is Right, and 33 to 66 inclusive is the centre column.
            int clickXDivision = ClientSize.Width / 3;
            int clickYDivision = ClientSize.Height / 3;

            AnchorStyles anchor = AnchorStyles.None;
            if (e.X < clickXDivision)
                anchor |= AnchorStyles.Left;
            else if (e.X > clickXDivision * 2)
                anchor |= AnchorStyles.Right;

            if (e.Y < clickYDivision)
                anchor |= AnchorStyles.Top;
            else if (e.Y > clickYDivision * 2)
                anchor |= AnchorStyles.Bottom;

            // Set through the property so the repaint and change event happen only when the cell
            // really changed.
            SelectedAnchor = anchor;
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);

            float xDivision = ClientSize.Width / 3.0f;
            float yDivision = ClientSize.Height / 3.0f;

            pe.Graphics.Clear(Color.White);

            // Starts as the centre cell. Each axis moves to the first or last third only when its
            // flag is set, with Left winning over Right and Top over Bottom if both are present.
            RectangleF selectedRect = new RectangleF(xDivision, yDivision, xDivision, yDivision);

            if ((_selectedAnchor & AnchorStyles.Left) != 0)
                selectedRect.X = 0.0f;
            else if ((_selectedAnchor & AnchorStyles.Right) != 0)
                selectedRect.X = xDivision * 2.0f;

            if ((_selectedAnchor & AnchorStyles.Top) != 0)
                selectedRect.Y = 0.0f;
            else if ((_selectedAnchor & AnchorStyles.Bottom) != 0)
                selectedRect.Y = yDivision * 2.0f;

            pe.Graphics.FillRectangle(SystemBrushes.ActiveCaption, selectedRect);

            pe.Graphics.DrawRectangle(Pens.Black, 0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
            pe.Graphics.DrawLine(Pens.Black, 0f, yDivision, ClientSize.Width, yDivision);
            pe.Graphics.DrawLine(Pens.Black, 0f, yDivision * 2f, ClientSize.Width, yDivision * 2f);
            pe.Graphics.DrawLine(Pens.Black, xDivision, 0.0f, xDivision, ClientSize.Height);
            pe.Graphics.DrawLine(Pens.Black, xDivision * 2.0f, 0.0f, xDivision * 2.0f, ClientSize.Height);
        }
    }
}
