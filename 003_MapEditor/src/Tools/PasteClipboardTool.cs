using System;

using System.Windows.Forms;
using System.Drawing;
using MapEditor.EditStates;
using MapEditor.Document;
using MapEditor.ToolAttributes;

namespace MapEditor.Tools
{
    /// <summary>
    /// Every member has an empty body: the clipboard argument is not stored and the tool does
    /// nothing on input.
    /// </summary>
    class PasteClipboardTool : ITool
    {
        private ClipboardObject _clipboard;

        private Cursor _currentCursor;
        private Size _cursorSize = Size.Empty;

        public event EventHandler PasteComplete;

        public PasteClipboardTool(ClipboardObject clipboardContents)
        {

        }

        public Control CreateOptionsControl()
        {
            // Returning null means the tool has no options panel.
            return null; // no options available
        }

        public void Activate(IEditContext state)
        {

        }

        void SelectedLayer_SelectedLayerIndexChanged(object sender, EventArgs e)
        {

        }

        public void Deactivate()
        {

        }

        public void MouseDown(int x, int y, MouseButtons button)
        {

        }

        public void MouseUp(int x, int y, MouseButtons button)
        {

        }

        public void MouseMove(int x, int y, MouseButtons button)
        {

        }

        private void _refreshCursor()
        {

        }

        private void _buildCursor(Size cursorSize)
        {

        }
    }
}
