using System.Windows.Forms;
using MapEditor.EditStates;
using System.Drawing;
using MapEditor.ToolAttributes;

namespace MapEditor.Tools {
    /// <summary>
    /// Drag-to-pan tool: the view moves with the pointer.
    /// </summary>
    [HotKeyAttribute(Keys.H)]
    [DescriptionAttribute("Hand", "Hand tool")]
    internal class HandTool : ITool {
        private ViewportState _viewportState;
        private bool _dragging;
        private MouseButtons _dragButton;
        private Point _start = Point.Empty;
        private Point _scrollStart = Point.Empty;

        public HandTool() {
        }

        /// <summary>
        /// Create a custom options control for the tool.
        /// </summary>
        /// <returns>A <see cref="ToolControl"/> if the tool has customizable options, otherwise null.</returns>
        public Control CreateOptionsControl() {
            return null;
        }

        /// <summary>
        /// Called when a tool is made active.
        /// </summary>
        public void Activate(IEditContext state) {
            // Activate must be called before any mouse callback, since they all read
            // _viewportState.
            _viewportState = state.GetEditState<ViewportState>("ViewportState");

            _viewportState.Cursor = Cursors.Hand;
        }

        /// <summary>
        /// Called when a tool is made inactive.
        /// </summary>
        public void Deactivate() {
            _viewportState.Cursor = Cursors.Default;
            _viewportState = null;
        }

        /// <summary>
        /// Called when a mouse button is pressed down.
        /// </summary>
        /// <param name="x">The X location of the mouse in window coordinates</param>
        /// <param name="y">The Y location of the mouse in window coordinates</param>
        /// <param name="button">The mouse button that was pressed down</param>
        public void MouseDown(int x, int y, MouseButtons button) {
            // A press that comes while already dragging does not restart the drag. Only the first
            // button is tracked.
            if (button != MouseButtons.None && !_dragging) {
                _start = new Point(x, y);
                // The scroll at the press is the base, so each move sets an absolute scroll rather
                // than adding deltas.
                _scrollStart = new Point(_viewportState.ScrollX, _viewportState.ScrollY);
                _dragging = true;
                _dragButton = button;
            }
        }

        /// <summary>
        /// Called when a mouse button is released.
        /// </summary>
        /// <param name="x">The X location of the mouse in window coordinates</param>
        /// <param name="y">The Y location of the mouse in window coordinates</param>
        /// <param name="button">The mouse button that has been released</param>
        public void MouseUp(int x, int y, MouseButtons button) {
            // Only releasing the button that started the drag ends it.
            if (button == _dragButton) {
                _dragging = false;
            }
        }

        /// <summary>
        /// Called when the mouse moves.
        /// </summary>
        /// <param name="x">The X location of the mouse in window coordinates</param>
        /// <param name="y">The Y location of the mouse in window coordinates</param>
        /// <param name="button">The mouse button(s) that are currently being pressed.</param>
        public void MouseMove(int x, int y, MouseButtons button) {
            if (_dragging) {
                // Scroll moves the opposite way to the pointer. Dragging 10 px right from scroll
                // (100, 0) gives scroll (90, 0).
                Point offset = new Point(x - _start.X, y - _start.Y);
                _viewportState.Scroll = new Point(_scrollStart.X - offset.X, _scrollStart.Y - offset.Y);
            }
        }
    }
}
