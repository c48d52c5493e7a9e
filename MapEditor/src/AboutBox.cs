/*
 * A fixed-size About dialog, centred on its parent and kept out of the taskbar, whose label shows
 * the assembly's product name and version on two lines. The OK button is the accept button and
 * closes it with DialogResult.OK.
 */
using System.Reflection;
using System.Windows.Forms;

namespace MapEditor
{
    /// <summary>
    /// Shows the program's product name and version, with an OK button to close it.
    /// </summary>
    public class AboutBox : Form
    {
        private Label _productLabel;
        private Button _okButton;

        public AboutBox()
        {
            InitializeComponent();

            // The name and version are those the assembly was built with.
            Assembly assembly = typeof(AboutBox).Assembly;
            // Indexing [0] throws if the assembly carries no AssemblyProductAttribute.
            AssemblyProductAttribute product = (AssemblyProductAttribute)assembly.GetCustomAttributes(typeof(AssemblyProductAttribute), false)[0];
            _productLabel.Text = string.Format("{0}\r\nVersion {1}", product.Product, assembly.GetName().Version);
        }

        private void InitializeComponent()
        {
            this._productLabel = new System.Windows.Forms.Label();
            this._okButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _productLabel
            // 
            this._productLabel.Location = new System.Drawing.Point(12, 12);
            this._productLabel.Name = "_productLabel";
            this._productLabel.Size = new System.Drawing.Size(268, 40);
            this._productLabel.TabIndex = 0;
            // 
            // _okButton
            // 
            this._okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._okButton.Location = new System.Drawing.Point(108, 60);
            this._okButton.Name = "_okButton";
            this._okButton.Size = new System.Drawing.Size(75, 23);
            this._okButton.TabIndex = 1;
            this._okButton.Text = "OK";
            this._okButton.UseVisualStyleBackColor = true;
            // 
            // AboutBox
            // 
            this.AcceptButton = this._okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 95);
            this.Controls.Add(this._okButton);
            this.Controls.Add(this._productLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutBox";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "About";
            this.ResumeLayout(false);
        }
    }
}
