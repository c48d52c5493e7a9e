/*
 * Owner-drawn list box that marks one item as the current position in a history. Items after
 * ActiveMigrationIndex are drawn shaded and in italics. The item at that index is drawn in bold
 * with a ">" marker, and earlier items are drawn on white; a selected row gets the caption colours
 * instead. The two styled fonts are created with the control and disposed with its handle.
 * Changing the index repaints only the old row and the new row.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace MapEditor
{
    class UndoHistoryListBox : ListBox
    {
        /// <summary>
        /// May lie outside the item range; with -1, every item counts as later and is drawn shaded.
        /// </summary>
        private int _activeMigrationIndex = 0;
        public int ActiveMigrationIndex
        {
            get
            {
                return _activeMigrationIndex;
            }
            set
            {
                if (_activeMigrationIndex != value)
                {
                    // Invalidated before and after the change, so both the row losing the marker
                    // and the row gaining it are repainted.
                    _invalidateActiveMigrationIndex();
                    _activeMigrationIndex = value;
                    _invalidateActiveMigrationIndex();
                }
            }
        }
        private Font _inactiveFont;
        private Font _activeFont;

        public UndoHistoryListBox()
            : base()
        {
            // OwnerDrawFixed makes every row ItemHeight (20) pixels tall and routes all painting
            // through OnDrawItem.
            this.ItemHeight = 20;
            this.DrawMode = DrawMode.OwnerDrawFixed;
        }

        protected override void OnCreateControl()
        {
            // The fonts are derived from the control's Font when the control is created; until
            // then they are null.
            _inactiveFont = new Font(this.Font, FontStyle.Italic);
            _activeFont = new Font(this.Font, FontStyle.Bold);

        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            // The derived fonts are disposed and nulled, so a later handle destruction does not
            // dispose them again.
            base.OnHandleDestroyed(e);

            if (_inactiveFont != null)
                _inactiveFont.Dispose();
            if (_activeFont != null)
                _activeFont.Dispose();
            _inactiveFont = null;
            _activeFont = null;
        }
        
        private void _invalidateActiveMigrationIndex()
        {
            if (_activeMigrationIndex >= 0 && _activeMigrationIndex < this.Items.Count)
                this.Invalidate(GetItemRectangle(_activeMigrationIndex));
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            base.OnDrawItem(e);

            if (e.Index >= 0 && e.Index < this.Items.Count)
            {
                string text = Items[e.Index].ToString();

                if ((e.State & DrawItemState.Selected) != 0)
                {
                    // Draw normally - we're re-doing the item at the moment
                    e.Graphics.FillRectangle(SystemBrushes.ActiveCaption, e.Bounds);
                }
                else if (e.Index > _activeMigrationIndex)
                {
                    // Draw shaded
                    e.Graphics.FillRectangle(SystemBrushes.InactiveBorder, e.Bounds);
                }
                else
                {
                    // Draw highlighted
                    e.Graphics.FillRectangle(Brushes.White, e.Bounds);
                }

                Brush textColor = (e.State & DrawItemState.Selected) != 0 ? SystemBrushes.ActiveCaptionText : SystemBrushes.ControlText;
                Font font = Font;
                if (e.Index > _activeMigrationIndex)
                {
                    font = _inactiveFont;
                }
                else if (e.Index == _activeMigrationIndex)
                {
                    font = _activeFont;
                }

                // Centres the text vertically using the base Font's height: bounds 40–60 with a 13
                // px font give y = 50 - 6 = 44.
                int y = (e.Bounds.Top + e.Bounds.Bottom) / 2 - Font.Height / 2;

                if (e.Index == _activeMigrationIndex)
                {
                    e.Graphics.DrawString(">", font, textColor, new Point(0, y));
                }

                // The marker sits at x 0 and the item text at x 10, so the marker never overlaps
                // the text.
                e.Graphics.DrawString(text, font, textColor, new Point(10, y));

                e.DrawFocusRectangle();
            }
        }
    }
}
