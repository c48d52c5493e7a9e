/*
 * Dialog for choosing a noise density from 0 to 100 on a track bar, starting at 25, with a label
 * that echoes the value as a percentage.
 */
using System;
using System.Windows.Forms;

namespace MapEditor.Filters
{
    public partial class RandomNoiseForm : Form
    {
        #region Properties

        /// <summary>
        /// Read it after ShowDialog returns OK; it is the track bar's current value.
        /// </summary>
        public int Density
        {
            get
            {
                return _densityTrackBar.Value;
            }
        }

        #endregion


        public RandomNoiseForm()
        {
            InitializeComponent();
        }

        private void _okButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        private void _cancelButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void RandomNoiseForm_Load(object sender, EventArgs e)
        {
            // Binds the label's Text to the track bar's Value; the Format handler turns 40 into
            // "40%".
            Binding densityBinding = new Binding("Text", _densityTrackBar, "Value");
            densityBinding.Format += (bSender, bE) =>
            {
                if (bE.DesiredType == typeof(string))
                {
                    bE.Value = string.Format("{0}%", bE.Value);
                }
            };
            _densityValueLabel.DataBindings.Add(densityBinding);
        }
    }
}
