/*
 * Holds the foreground and background tile selections, each of which raises its own change event
 * when it is replaced by a different non-null selection.
 */
using System;
using MapEditor.Document;
using MapEditor.TileSelections;

namespace MapEditor.EditStates
{
    internal class PaletteState : IEditState
    {
        public event EventHandler ForegroundTileSelectionChanged;
        
        public TileSelection ForegroundTileSelection
        {
            get { return _foregroundTileSelection; }
            set
            {
                // Null and the same instance are ignored, so the property never becomes null and
                // the event fires only on a real change. The comparison uses the != operator.
                if (value != null && _foregroundTileSelection != value)
                {
                    _foregroundTileSelection = value;
                    if (ForegroundTileSelectionChanged != null)
                    {
                        ForegroundTileSelectionChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        public event EventHandler BackgroundTileSelectionChanged;
        /// <summary>
        /// Follows the same rules as ForegroundTileSelection.
        /// </summary>
        public TileSelection BackgroundTileSelection
        {
            get { return _backgroundTileSelection; }
            set
            {
                if (value != null && _backgroundTileSelection != value)
                {
                    _backgroundTileSelection = value;
                    if (BackgroundTileSelectionChanged != null)
                    {
                        BackgroundTileSelectionChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Both start as EmptyTileSelection so readers get a non-null selection before anything is
        /// picked.
        /// </summary>
        private TileSelection _foregroundTileSelection = new EmptyTileSelection();
        private TileSelection _backgroundTileSelection = new EmptyTileSelection();
    }
}
