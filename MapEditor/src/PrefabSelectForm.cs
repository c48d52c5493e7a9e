/*
 * Resizable tool window laid out as a drop-down list of prefab groups docked above a group box
 * that holds a list view of available prefabs.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MapEditor.Document;

namespace MapEditor {
    public class PrefabSelectForm : Form {
        private IContainer components;
        private System.Windows.Forms.GroupBox _availablePrefabsGroupBox;
        private ListView _availablePrefabsListView;
        private ComboBox _prefabGroupsComboBox;

        public PrefabSelectForm() {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this._availablePrefabsGroupBox = new System.Windows.Forms.GroupBox();
            this._prefabGroupsComboBox = new System.Windows.Forms.ComboBox();
            this._availablePrefabsListView = new System.Windows.Forms.ListView();
            this._availablePrefabsGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // _availablePrefabsGroupBox
            // 
            this._availablePrefabsGroupBox.Controls.Add(this._availablePrefabsListView);
            this._availablePrefabsGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this._availablePrefabsGroupBox.Location = new System.Drawing.Point(0, 21);
            this._availablePrefabsGroupBox.Name = "_availablePrefabsGroupBox";
            this._availablePrefabsGroupBox.Size = new System.Drawing.Size(374, 308);
            this._availablePrefabsGroupBox.TabIndex = 0;
            this._availablePrefabsGroupBox.TabStop = false;
            this._availablePrefabsGroupBox.Text = "Available Prefabs";
            // 
            // _prefabGroupsComboBox
            // 
            this._prefabGroupsComboBox.Dock = System.Windows.Forms.DockStyle.Top;
            this._prefabGroupsComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._prefabGroupsComboBox.FormattingEnabled = true;
            this._prefabGroupsComboBox.Location = new System.Drawing.Point(0, 0);
            this._prefabGroupsComboBox.Name = "_prefabGroupsComboBox";
            this._prefabGroupsComboBox.Size = new System.Drawing.Size(374, 21);
            this._prefabGroupsComboBox.TabIndex = 1;
            // 
            // _availablePrefabsListView
            // 
            this._availablePrefabsListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._availablePrefabsListView.Location = new System.Drawing.Point(3, 16);
            this._availablePrefabsListView.Name = "_availablePrefabsListView";
            this._availablePrefabsListView.Size = new System.Drawing.Size(368, 289);
            this._availablePrefabsListView.TabIndex = 0;
            this._availablePrefabsListView.UseCompatibleStateImageBehavior = false;
            // 
            // PrefabSelectForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(374, 329);
            this.Controls.Add(this._availablePrefabsGroupBox);
            this.Controls.Add(this._prefabGroupsComboBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "PrefabSelectForm";
            this.Text = "Select Prefab";
            this._availablePrefabsGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
