/*
 * Dialog that shows one layer's name and visibility and, once the user presses OK, turns the
 * edited values into a layer properties action for that layer's index.
 */
using System;
using System.Windows.Forms;
using MapEditor.Document;
using MapEditor.Actions;

namespace MapEditor.Dialogs
{
    internal partial class LayerPropertiesForm : Form
    {
        #region Fields
        
        private int _layerIndex;
        private Layer _layer;

        #endregion
        #region Construction

        /// <summary>
        /// Without a layer, _layerIndex stays 0 and OnLoad fills nothing.
        /// </summary>
        public LayerPropertiesForm()
        {
            InitializeComponent();
        }

        #endregion

        #region Construction

        public LayerPropertiesForm(int layerIndex, Layer layer)
        {
            _layerIndex = layerIndex;
            _layer = layer;
            InitializeComponent();
        }

        #endregion
        #region Methods

        /// <summary>
        /// Reads the controls at call time, so call it after ShowDialog returns OK and before the
        /// form is disposed.
        /// </summary>
        public IAction GetCommitAction()
        {
            return new LayerPropertiesAction(_layerIndex, _nameTextBox.Text, _visibleCheckBox.Checked);
        }

        #endregion
        #region Event Handlers

        private void _okButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        #endregion
        #region Event Handlers

        private void _cancelButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        #endregion

        #region Event Handlers

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // The controls are filled just before the dialog is first shown; a null layer leaves
            // them at their designer defaults.
            if (_layer != null)
            {
                _nameTextBox.Text = _layer.Name;
                _visibleCheckBox.Checked = _layer.Visible;
            }
        }

        #endregion
    }
}
