/*
 * Dialog that asks for a map size and exposes the width and height held by the embedded
 * MapSizeControl. Callers show it, check DialogResult, then read the two properties.
 */
using System;
using System.Windows.Forms;

namespace MapEditor.Dialogs
{
    public partial class NewMapForm : Form
    {
        public NewMapForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns the selected map width.
        /// </summary>
        public int SelectedMapWidth
        {
            get
            {
                return _mapSizeControl.SelectedWidth;
            }
        }

        /// <summary>
        /// Returns the selected map height.
        /// </summary>
        public int SelectedMapHeight
        {
            get
            {
                return _mapSizeControl.SelectedHeight;
            }
        }

        private void _okButton_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a form shown modally closes it, with OK as the result.
            this.DialogResult = DialogResult.OK;
        }

        private void _cancelButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }
    }
}
