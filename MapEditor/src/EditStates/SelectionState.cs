/*
 * Stores the current tile selection together with the tile size it was made at. On request it
 * hands out copies rescaled to other tile sizes, caching one copy per tile size. SetSelection and
 * ClearSelection reset that cache and raise SelectionChanged.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using MapEditor.Document;

namespace MapEditor.EditStates
{
    internal class SelectionState : IEditState
    {
        public event EventHandler SelectionChanged;

        private System.Drawing.Size _originalSelectionSize = System.Drawing.Size.Empty;
        private Dictionary<System.Drawing.Size, TileBlock> _selections = new Dictionary<System.Drawing.Size, TileBlock>();

        public TileBlock GetSelectionForTileSize(int tileWidth, int tileHeight)
        {
            Size tileSize = new Size(tileWidth, tileHeight);
            // Returns null when nothing is selected, including after ClearSelection.
            if (_selections.Count == 0)
            {
                return null;
            }
            if (_selections.ContainsKey(tileSize))
            {
                return _selections[tileSize];
            }
            // The scale is the original tile size divided by the requested tile size. It is
            // applied to the selection's extent in tiles and the result is truncated. Example: a
            // 4x3 selection made at 32x32 and requested at 16x16 gives scale 2 and an 8x6 block,
            // which is then cached.
            float xScale = (float)_originalSelectionSize.Width / tileSize.Width;
            float yScale = (float)_originalSelectionSize.Height / tileSize.Height;
            int width = (int)(_selections[_originalSelectionSize].Width * xScale);
            int height = (int)(_selections[_originalSelectionSize].Height * yScale);
            _selections[tileSize] = _selections[_originalSelectionSize].Scale(width, height);
            return _selections[tileSize];
        }

        public void SetSelection(TileBlock selection, int tileWidth, int tileHeight)
        {
            // Drops cached rescaled copies, since they were derived from the previous selection.
            _selections.Clear();
            _originalSelectionSize = new Size(tileWidth, tileHeight);
            _selections[_originalSelectionSize] = selection;

            if (SelectionChanged != null)
            {
                SelectionChanged(this, EventArgs.Empty);
            }
        }

        public void ClearSelection()
        {
            _selections.Clear();
            _originalSelectionSize = Size.Empty;

            if (SelectionChanged != null)
            {
                SelectionChanged(this, EventArgs.Empty);
            }
        }
    }
}
