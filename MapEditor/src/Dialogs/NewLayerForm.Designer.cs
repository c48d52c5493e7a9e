namespace MapEditor.Dialogs
{
    partial class NewLayerForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button _okButton;
        private System.Windows.Forms.GroupBox _layerDetailsGroupBox;
        private System.Windows.Forms.Button _cancelButton;
        private System.Windows.Forms.Label _tileHeightLabel;
        private System.Windows.Forms.Label _tileWidthLabel;
        private System.Windows.Forms.TextBox _nameTextBox;
        private System.Windows.Forms.Label _nameLabel;
        private System.Windows.Forms.ComboBox _tileHeightComboBox;
        private System.Windows.Forms.ComboBox _tileWidthComboBox;
        private System.Windows.Forms.CheckBox _squareTilesCheckBox;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._okButton = new System.Windows.Forms.Button();
            this._layerDetailsGroupBox = new System.Windows.Forms.GroupBox();
            this._cancelButton = new System.Windows.Forms.Button();
            this._nameLabel = new System.Windows.Forms.Label();
            this._nameTextBox = new System.Windows.Forms.TextBox();
            this._tileWidthLabel = new System.Windows.Forms.Label();
            this._tileHeightLabel = new System.Windows.Forms.Label();
            this._squareTilesCheckBox = new System.Windows.Forms.CheckBox();
            this._tileWidthComboBox = new System.Windows.Forms.ComboBox();
            this._tileHeightComboBox = new System.Windows.Forms.ComboBox();
            this._layerDetailsGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // _okButton
            // 
            this._okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._okButton.Location = new System.Drawing.Point(63, 142);
            this._okButton.Name = "_okButton";
            this._okButton.Size = new System.Drawing.Size(75, 23);
            this._okButton.TabIndex = 1;
            this._okButton.Text = "OK";
            this._okButton.UseVisualStyleBackColor = true;
            this._okButton.Click += new System.EventHandler(this._okButton_Click);
            // 
            // _layerDetailsGroupBox
            // 
            this._layerDetailsGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._layerDetailsGroupBox.Controls.Add(this._tileHeightComboBox);
            this._layerDetailsGroupBox.Controls.Add(this._tileWidthComboBox);
            this._layerDetailsGroupBox.Controls.Add(this._squareTilesCheckBox);
            this._layerDetailsGroupBox.Controls.Add(this._tileHeightLabel);
            this._layerDetailsGroupBox.Controls.Add(this._tileWidthLabel);
            this._layerDetailsGroupBox.Controls.Add(this._nameTextBox);
            this._layerDetailsGroupBox.Controls.Add(this._nameLabel);
            this._layerDetailsGroupBox.Location = new System.Drawing.Point(12, 12);
            this._layerDetailsGroupBox.Name = "_layerDetailsGroupBox";
            this._layerDetailsGroupBox.Size = new System.Drawing.Size(263, 124);
            this._layerDetailsGroupBox.TabIndex = 0;
            this._layerDetailsGroupBox.TabStop = false;
            this._layerDetailsGroupBox.Text = "Layer Details";
            // 
            // _cancelButton
            // 
            this._cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cancelButton.Location = new System.Drawing.Point(144, 142);
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.Size = new System.Drawing.Size(75, 23);
            this._cancelButton.TabIndex = 2;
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
            this._nameLabel.TabIndex = 4;
            this._nameLabel.Text = "Name";
            // 
            // _nameTextBox
            // 
            this._nameTextBox.Location = new System.Drawing.Point(75, 23);
            this._nameTextBox.Name = "_nameTextBox";
            this._nameTextBox.Size = new System.Drawing.Size(182, 20);
            this._nameTextBox.TabIndex = 0;
            // 
            // _tileWidthLabel
            // 
            this._tileWidthLabel.AutoSize = true;
            this._tileWidthLabel.Location = new System.Drawing.Point(6, 75);
            this._tileWidthLabel.Name = "_tileWidthLabel";
            this._tileWidthLabel.Size = new System.Drawing.Size(55, 13);
            this._tileWidthLabel.TabIndex = 5;
            this._tileWidthLabel.Text = "Tile Width";
            // 
            // _tileHeightLabel
            // 
            this._tileHeightLabel.AutoSize = true;
            this._tileHeightLabel.Location = new System.Drawing.Point(6, 98);
            this._tileHeightLabel.Name = "_tileHeightLabel";
            this._tileHeightLabel.Size = new System.Drawing.Size(58, 13);
            this._tileHeightLabel.TabIndex = 6;
            this._tileHeightLabel.Text = "Tile Height";
            // 
            // _squareTilesCheckBox
            // 
            this._squareTilesCheckBox.AutoSize = true;
            this._squareTilesCheckBox.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._squareTilesCheckBox.Checked = true;
            this._squareTilesCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this._squareTilesCheckBox.Location = new System.Drawing.Point(4, 49);
            this._squareTilesCheckBox.Name = "_squareTilesCheckBox";
            this._squareTilesCheckBox.Size = new System.Drawing.Size(85, 17);
            this._squareTilesCheckBox.TabIndex = 1;
            this._squareTilesCheckBox.Text = "Square Tiles";
            this._squareTilesCheckBox.UseVisualStyleBackColor = true;
            // 
            // _tileWidthComboBox
            // 
            this._tileWidthComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._tileWidthComboBox.FormattingEnabled = true;
            this._tileWidthComboBox.Items.AddRange(new object[] {
            "16",
            "32"});
            this._tileWidthComboBox.Location = new System.Drawing.Point(75, 72);
            this._tileWidthComboBox.Name = "_tileWidthComboBox";
            this._tileWidthComboBox.Size = new System.Drawing.Size(62, 21);
            this._tileWidthComboBox.TabIndex = 2;
            // 
            // _tileHeightComboBox
            // 
            this._tileHeightComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._tileHeightComboBox.FormattingEnabled = true;
            this._tileHeightComboBox.Items.AddRange(new object[] {
            "16",
            "32"});
            this._tileHeightComboBox.Location = new System.Drawing.Point(75, 95);
            this._tileHeightComboBox.Name = "_tileHeightComboBox";
            this._tileHeightComboBox.Size = new System.Drawing.Size(62, 21);
            this._tileHeightComboBox.TabIndex = 3;
            // 
            // NewLayerForm
            // 
            this.AcceptButton = this._okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._cancelButton;
            this.ClientSize = new System.Drawing.Size(287, 177);
            this.Controls.Add(this._layerDetailsGroupBox);
            this.Controls.Add(this._cancelButton);
            this.Controls.Add(this._okButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NewLayerForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Add A New Layer";
            this.Load += new System.EventHandler(this.NewLayerForm_Load);
            this._layerDetailsGroupBox.ResumeLayout(false);
            this._layerDetailsGroupBox.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
