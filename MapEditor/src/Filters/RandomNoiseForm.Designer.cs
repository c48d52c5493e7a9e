namespace MapEditor.Filters
{
    partial class RandomNoiseForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this._noiseDetailsGroupBox = new System.Windows.Forms.GroupBox();
            this._densityLabel = new System.Windows.Forms.Label();
            this._densityTrackBar = new System.Windows.Forms.TrackBar();
            this._densityValueLabel = new System.Windows.Forms.Label();
            this._okButton = new System.Windows.Forms.Button();
            this._cancelButton = new System.Windows.Forms.Button();
            this._noiseDetailsGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._densityTrackBar)).BeginInit();
            this.SuspendLayout();
            // 
            // _noiseDetailsGroupBox
            // 
            this._noiseDetailsGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._noiseDetailsGroupBox.Controls.Add(this._densityValueLabel);
            this._noiseDetailsGroupBox.Controls.Add(this._densityTrackBar);
            this._noiseDetailsGroupBox.Controls.Add(this._densityLabel);
            this._noiseDetailsGroupBox.Location = new System.Drawing.Point(12, 12);
            this._noiseDetailsGroupBox.Name = "_noiseDetailsGroupBox";
            this._noiseDetailsGroupBox.Size = new System.Drawing.Size(268, 66);
            this._noiseDetailsGroupBox.TabIndex = 0;
            this._noiseDetailsGroupBox.TabStop = false;
            this._noiseDetailsGroupBox.Text = "Noise Details";
            // 
            // _densityLabel
            // 
            this._densityLabel.AutoSize = true;
            this._densityLabel.Location = new System.Drawing.Point(6, 28);
            this._densityLabel.Name = "_densityLabel";
            this._densityLabel.Size = new System.Drawing.Size(42, 13);
            this._densityLabel.TabIndex = 0;
            this._densityLabel.Text = "Density";
            // 
            // _densityTrackBar
            // 
            this._densityTrackBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._densityTrackBar.LargeChange = 10;
            this._densityTrackBar.Location = new System.Drawing.Point(47, 19);
            this._densityTrackBar.Maximum = 100;
            this._densityTrackBar.Name = "_densityTrackBar";
            this._densityTrackBar.Size = new System.Drawing.Size(174, 42);
            this._densityTrackBar.TabIndex = 1;
            this._densityTrackBar.TickFrequency = 10;
            this._densityTrackBar.Value = 25;
            // 
            // _densityValueLabel
            // 
            this._densityValueLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._densityValueLabel.AutoSize = true;
            this._densityValueLabel.Location = new System.Drawing.Point(227, 28);
            this._densityValueLabel.Name = "_densityValueLabel";
            this._densityValueLabel.Size = new System.Drawing.Size(27, 13);
            this._densityValueLabel.TabIndex = 2;
            this._densityValueLabel.Text = "25%";
            // 
            // _okButton
            // 
            this._okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._okButton.Location = new System.Drawing.Point(68, 86);
            this._okButton.Name = "_okButton";
            this._okButton.Size = new System.Drawing.Size(75, 23);
            this._okButton.TabIndex = 1;
            this._okButton.Text = "OK";
            this._okButton.UseVisualStyleBackColor = true;
            this._okButton.Click += new System.EventHandler(this._okButton_Click);
            // 
            // _cancelButton
            // 
            this._cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cancelButton.Location = new System.Drawing.Point(149, 86);
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.Size = new System.Drawing.Size(75, 23);
            this._cancelButton.TabIndex = 1;
            this._cancelButton.Text = "Cancel";
            this._cancelButton.UseVisualStyleBackColor = true;
            this._cancelButton.Click += new System.EventHandler(this._cancelButton_Click);
            // 
            // RandomNoiseForm
            // 
            this.AcceptButton = this._okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._cancelButton;
            this.ClientSize = new System.Drawing.Size(292, 121);
            this.Controls.Add(this._cancelButton);
            this.Controls.Add(this._okButton);
            this.Controls.Add(this._noiseDetailsGroupBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RandomNoiseForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Render Random Noise";
            this.Load += new System.EventHandler(this.RandomNoiseForm_Load);
            this._noiseDetailsGroupBox.ResumeLayout(false);
            this._noiseDetailsGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._densityTrackBar)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox _noiseDetailsGroupBox;
        private System.Windows.Forms.Label _densityValueLabel;
        private System.Windows.Forms.TrackBar _densityTrackBar;
        private System.Windows.Forms.Label _densityLabel;
        private System.Windows.Forms.Button _okButton;
        private System.Windows.Forms.Button _cancelButton;
    }
}
