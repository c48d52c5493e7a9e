using System.Windows.Forms;

namespace MapEditor
{
    /// <summary>
    /// An editing tool that reacts to mouse input in the viewport.
    /// </summary>
    interface ITool
    {
        Control CreateOptionsControl();

        /// <summary>
        /// Activate and Deactivate bracket the tool's use; mouse calls receive map coordinates.
        /// </summary>
        void Activate(IEditContext context);

        void Deactivate();

        void MouseDown(int x, int y, MouseButtons button);

        void MouseUp(int x, int y, MouseButtons button);

        void MouseMove(int x, int y, MouseButtons button);
    }
}
