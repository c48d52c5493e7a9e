/*
 * Dialog that collects a name and a tile width and height for a new layer. The designer fills both
 * tile combo boxes with "16" and "32". On load, the height controls' Enabled state is bound to the
 * inverse of the square-tiles checkbox, and the first item is selected in each combo. After the
 * dialog closes, callers read the three properties.
 */
using System;
using System.Windows.Forms;

namespace MapEditor.Dialogs
{
    public partial class NewLayerForm : Form
    {
        public string SelectedName
        {
            get
            {
                return _nameTextBox.Text;
            }
        }

        public int SelectedTileWidth
        {
            get
            {
                // Parses the chosen item text. Load selects index 0, so if the user changes
                // nothing this returns 16.
                return int.Parse((string)_tileWidthComboBox.SelectedItem);
            }
        }

        public int SelectedTileHeight
        {
            get
            {
                // While square tiles is checked, the height combo is ignored. For example, width
                // 32 with the box checked gives height 32.
                return _squareTilesCheckBox.Checked? SelectedTileWidth : int.Parse((string)_tileHeightComboBox.SelectedItem);
            }
        }

        public NewLayerForm()
        {
            InitializeComponent();
        }

        private void _okButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }

        private void _cancelButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void NewLayerForm_Load(object sender, EventArgs e)
        {
            // Enabled follows Checked through the negating Format handler, so checking square
            // tiles disables the height combo.
            Binding squareBinding = new Binding("Enabled", _squareTilesCheckBox, "Checked");
            squareBinding.Format += _negateBinding;
            _tileHeightComboBox.DataBindings.Add(squareBinding);

            Binding squareLabelBinding = new Binding("Enabled", _squareTilesCheckBox, "Checked");
            squareLabelBinding.Format += _negateBinding;
            _tileHeightLabel.DataBindings.Add(squareLabelBinding);

            _tileWidthComboBox.SelectedIndex = 0;
            _tileHeightComboBox.SelectedIndex = 0;
        }

        private static void _negateBinding(object sender, ConvertEventArgs e)
        {
            // Only a bool bound to a bool property is flipped. Any other value passes through
            // unchanged.
            if (e.DesiredType == typeof(bool) && e.Value is bool)
            {
                e.Value = !((bool)e.Value);
            }
        }
    }
}
