namespace MapEditor.Dialogs
{
    partial class LayerPropertiesForm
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
            this._basicDetailsGroupBox = new System.Windows.Forms.GroupBox();
            this._okButton = new System.Windows.Forms.Button();
            this._cancelButton = new System.Windows.Forms.Button();
            this._nameLabel = new System.Windows.Forms.Label();
            this._nameTextBox = new System.Windows.Forms.TextBox();
            this._visibleCheckBox = new System.Windows.Forms.CheckBox();
            this._basicDetailsGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // _basicDetailsGroupBox
            // 
            this._basicDetailsGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._basicDetailsGroupBox.Controls.Add(this._visibleCheckBox);
            this._basicDetailsGroupBox.Controls.Add(this._nameTextBox);
            this._basicDetailsGroupBox.Controls.Add(this._nameLabel);
            this._basicDetailsGroupBox.Location = new System.Drawing.Point(12, 12);
            this._basicDetailsGroupBox.Name = "_basicDetailsGroupBox";
            this._basicDetailsGroupBox.Size = new System.Drawing.Size(268, 81);
            this._basicDetailsGroupBox.TabIndex = 0;
            this._basicDetailsGroupBox.TabStop = false;
            this._basicDetailsGroupBox.Text = "Basic Details";
            // 
            // _okButton
            // 
            this._okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._okButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._okButton.Location = new System.Drawing.Point(63, 99);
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
            this._cancelButton.Location = new System.Drawing.Point(144, 99);
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.Size = new System.Drawing.Size(75, 23);
            this._cancelButton.TabIndex = 1;
            this._cancelButton.Text = "Cancel";
            this._cancelButton.UseVisualStyleBackColor = true;
            this._cancelButton.Click += new System.EventHandler(this._cancelButton_Click);
            // 
            // _nameLabel
            // 
            this._nameLabel.AutoSize = true;
            this._nameLabel.Location = new System.Drawing.Point(6, 26);
            this._nameLabel.Name = "_nameLabel";
            this._nameLabel.Size = new System.Drawing.Size(35, 13);
            this._nameLabel.TabIndex = 0;
            this._nameLabel.Text = "Name";
            // 
            // _nameTextBox
            // 
            this._nameTextBox.Location = new System.Drawing.Point(63, 23);
            this._nameTextBox.Name = "_nameTextBox";
            this._nameTextBox.Size = new System.Drawing.Size(199, 20);
            this._nameTextBox.TabIndex = 1;
            // 
            // _visibleCheckBox
            // 
            this._visibleCheckBox.AutoSize = true;
            this._visibleCheckBox.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._visibleCheckBox.Location = new System.Drawing.Point(6, 49);
            this._visibleCheckBox.Name = "_visibleCheckBox";
            this._visibleCheckBox.Size = new System.Drawing.Size(56, 17);
            this._visibleCheckBox.TabIndex = 2;
            this._visibleCheckBox.Text = "Visible";
            this._visibleCheckBox.UseVisualStyleBackColor = true;
            // 
            // LayerPropertiesForm
            // 
            this.AcceptButton = this._okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._cancelButton;
            this.ClientSize = new System.Drawing.Size(292, 134);
            this.Controls.Add(this._cancelButton);
            this.Controls.Add(this._okButton);
            this.Controls.Add(this._basicDetailsGroupBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LayerPropertiesForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Layer Properties";
            this._basicDetailsGroupBox.ResumeLayout(false);
            this._basicDetailsGroupBox.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox _basicDetailsGroupBox;
        private System.Windows.Forms.Button _okButton;
        private System.Windows.Forms.Button _cancelButton;
        private System.Windows.Forms.TextBox _nameTextBox;
        private System.Windows.Forms.Label _nameLabel;
        private System.Windows.Forms.CheckBox _visibleCheckBox;
    }
}
