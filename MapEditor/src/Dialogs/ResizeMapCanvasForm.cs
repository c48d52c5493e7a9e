/*
 * Shows the map's current size and lets the user choose a new width, height and anchor, which the
 * caller reads through the Selected properties after the dialog closes. The two-argument
 * constructor stores the current size, and OnLoad later copies it into the labels and the size
 * control, so the stored values take effect only once the form is shown.
 */
using System;
using System.Windows.Forms;

namespace MapEditor.Dialogs
{
    public class ResizeMapCanvasForm : Form
    {
        private System.ComponentModel.IContainer components;
        private GroupBox _currentStateGroupBox;
        private Label _heightLabel;
        private Label _widthLabel;
        private GroupBox _newStateGroupBox;
        private Button _okButton;
        private Button _cancelButton;
        private MapSizeControl _mapSizeControl;
        private AnchorControl anchorControl1;
        private Label _anchorLabel;

        /// <summary>
        /// Set only by the two-argument constructor and read once in OnLoad.
        /// </summary>
        int _originalWidth;
        int _originalHeight;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this._currentStateGroupBox = new System.Windows.Forms.GroupBox();
            this._heightLabel = new System.Windows.Forms.Label();
            this._widthLabel = new System.Windows.Forms.Label();
            this._newStateGroupBox = new System.Windows.Forms.GroupBox();
            this._okButton = new System.Windows.Forms.Button();
            this._cancelButton = new System.Windows.Forms.Button();
            this.anchorControl1 = new AnchorControl();
            this._mapSizeControl = new MapSizeControl();
            this._anchorLabel = new System.Windows.Forms.Label();
            this._currentStateGroupBox.SuspendLayout();
            this._newStateGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.anchorControl1)).BeginInit();
            this.SuspendLayout();
            // 
            // _currentStateGroupBox
            // 
            this._currentStateGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._currentStateGroupBox.Controls.Add(this._heightLabel);
            this._currentStateGroupBox.Controls.Add(this._widthLabel);
            this._currentStateGroupBox.Location = new System.Drawing.Point(12, 12);
            this._currentStateGroupBox.Name = "_currentStateGroupBox";
            this._currentStateGroupBox.Size = new System.Drawing.Size(268, 54);
            this._currentStateGroupBox.TabIndex = 0;
            this._currentStateGroupBox.TabStop = false;
            this._currentStateGroupBox.Text = "Current State";
            // 
            // _heightLabel
            // 
            this._heightLabel.AutoSize = true;
            this._heightLabel.Location = new System.Drawing.Point(109, 24);
            this._heightLabel.Name = "_heightLabel";
            this._heightLabel.Size = new System.Drawing.Size(44, 13);
            this._heightLabel.TabIndex = 0;
            this._heightLabel.Text = "Height: ";
            // 
            // _widthLabel
            // 
            this._widthLabel.AutoSize = true;
            this._widthLabel.Location = new System.Drawing.Point(6, 24);
            this._widthLabel.Name = "_widthLabel";
            this._widthLabel.Size = new System.Drawing.Size(41, 13);
            this._widthLabel.TabIndex = 0;
            this._widthLabel.Text = "Width: ";
            // 
            // _newStateGroupBox
            // 
            this._newStateGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._newStateGroupBox.Controls.Add(this._anchorLabel);
            this._newStateGroupBox.Controls.Add(this.anchorControl1);
            this._newStateGroupBox.Controls.Add(this._mapSizeControl);
            this._newStateGroupBox.Location = new System.Drawing.Point(12, 72);
            this._newStateGroupBox.Name = "_newStateGroupBox";
            this._newStateGroupBox.Size = new System.Drawing.Size(268, 230);
            this._newStateGroupBox.TabIndex = 1;
            this._newStateGroupBox.TabStop = false;
            this._newStateGroupBox.Text = "New State";
            // 
            // _okButton
            // 
            this._okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._okButton.Location = new System.Drawing.Point(60, 314);
            this._okButton.Name = "_okButton";
            this._okButton.Size = new System.Drawing.Size(75, 23);
            this._okButton.TabIndex = 2;
            this._okButton.Text = "OK";
            this._okButton.UseVisualStyleBackColor = true;
            this._okButton.Click += new System.EventHandler(this._okButton_Click);
            // 
            // _cancelButton
            // 
            this._cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cancelButton.Location = new System.Drawing.Point(141, 314);
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.Size = new System.Drawing.Size(75, 23);
            this._cancelButton.TabIndex = 2;
            this._cancelButton.Text = "Cancel Button";
            this._cancelButton.UseVisualStyleBackColor = true;
            this._cancelButton.Click += new System.EventHandler(this._cancelButton_Click);
            // 
            // anchorControl1
            // 
            this.anchorControl1.Location = new System.Drawing.Point(91, 140);
            this.anchorControl1.Name = "anchorControl1";
            this.anchorControl1.SelectedAnchor = System.Windows.Forms.AnchorStyles.None;
            this.anchorControl1.Size = new System.Drawing.Size(80, 80);
            this.anchorControl1.TabIndex = 1;
            this.anchorControl1.TabStop = false;
            // 
            // _mapSizeControl
            // 
            this._mapSizeControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._mapSizeControl.Location = new System.Drawing.Point(6, 22);
            this._mapSizeControl.Name = "_mapSizeControl";
            this._mapSizeControl.SelectedHeight = 1024;
            this._mapSizeControl.SelectedWidth = 1024;
            this._mapSizeControl.Size = new System.Drawing.Size(256, 112);
            this._mapSizeControl.TabIndex = 0;
            // 
            // _anchorLabel
            // 
            this._anchorLabel.AutoSize = true;
            this._anchorLabel.Location = new System.Drawing.Point(12, 172);
            this._anchorLabel.Name = "_anchorLabel";
            this._anchorLabel.Size = new System.Drawing.Size(41, 13);
            this._anchorLabel.TabIndex = 2;
            this._anchorLabel.Text = "Anchor";
            // 
            // ResizeMapCanvasForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 349);
            this.Controls.Add(this._newStateGroupBox);
            this.Controls.Add(this._currentStateGroupBox);
            this.Controls.Add(this._cancelButton);
            this.Controls.Add(this._okButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ResizeMapCanvasForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Resize Map Canvas";
            this._currentStateGroupBox.ResumeLayout(false);
            this._currentStateGroupBox.PerformLayout();
            this._newStateGroupBox.ResumeLayout(false);
            this._newStateGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.anchorControl1)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// The chosen width and height in pixels, and the side the old tiles keep to (None for the
        /// centre).
        /// </summary>
        public int SelectedWidth
        {
            // Read live from the control, so it holds the edited value even after Cancel; the
            // caller must check the dialog result before using it.
            get { return _mapSizeControl.SelectedWidth; }
        }

        public int SelectedHeight
        {
            get { return _mapSizeControl.SelectedHeight; }
        }

        public AnchorStyles SelectedAnchor
        {
            get { return anchorControl1.SelectedAnchor; }
        }

        /// <summary>
        /// With this constructor the original size stays 0, so the labels show "0 px" and the size
        /// control is set to 0 by 0.
        /// </summary>
        public ResizeMapCanvasForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Chains to the parameterless constructor so the controls exist before OnLoad writes into
        /// them.
        /// </summary>
        public ResizeMapCanvasForm(int currentWidth, int currentHeight)
            : this()
        {
            this._originalWidth = currentWidth;
            this._originalHeight = currentHeight;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // The designer text ends in a space, so appending gives, for example, "Width: 640 px".
            this._widthLabel.Text += string.Format("{0} px", _originalWidth);
            this._heightLabel.Text += string.Format("{0} px", _originalHeight);

            // Replaces the designer default of 1024 so the new size starts equal to the current
            // size.
            this._mapSizeControl.SelectedWidth = _originalWidth;
            this._mapSizeControl.SelectedHeight = _originalHeight;
        }

        private void _okButton_Click(object sender, EventArgs e)
        {
            // On a form shown with ShowDialog, setting DialogResult closes it and makes ShowDialog
            // return OK.
            DialogResult = DialogResult.OK;
        }

        private void _cancelButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }
    }
}
