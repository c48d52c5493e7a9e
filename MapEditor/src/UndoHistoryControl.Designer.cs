namespace MapEditor
{
    partial class UndoHistoryControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private UndoHistoryListBox _historyListBox;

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._historyListBox = new UndoHistoryListBox();
            this.SuspendLayout();
            // 
            // _historyListBox
            // 
            this._historyListBox.ActiveMigrationIndex = 0;
            this._historyListBox.BackColor = System.Drawing.SystemColors.InactiveBorder;
            this._historyListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this._historyListBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this._historyListBox.FormattingEnabled = true;
            this._historyListBox.IntegralHeight = false;
            this._historyListBox.ItemHeight = 20;
            this._historyListBox.Location = new System.Drawing.Point(0, 0);
            this._historyListBox.Name = "_historyListBox";
            this._historyListBox.Size = new System.Drawing.Size(96, 170);
            this._historyListBox.TabIndex = 1;
            this._historyListBox.MouseClick += new System.Windows.Forms.MouseEventHandler(this._historyListBox_MouseClick);
            // 
            // UndoHistoryControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._historyListBox);
            this.Name = "UndoHistoryControl";
            this.Size = new System.Drawing.Size(96, 170);
            this.ResumeLayout(false);

        }

        #endregion

    }
}
