/*
 * Option panel for a PencilTool: a track bar and a label show and edit the brush size, and a combo
 * box switches the brush shape between square and circle masks. The constructor that takes a
 * pencil binds the controls and selects the combo item matching the pencil's current shape. That
 * selection runs the shape handler, which gives the pencil a new mask of the same kind.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using MapEditor.ShapeMasks;

namespace MapEditor.Tools
{
	internal class PencilToolOptions : System.Windows.Forms.UserControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		
		private PencilTool _pencil;
		private System.Windows.Forms.TrackBar _brushSizeTrackBar;
		private System.Windows.Forms.Label _brushSizeLabel;
		private System.Windows.Forms.ComboBox _brushShapeComboBox;

		/// <summary>
		/// Parameterless form for the designer; no pencil is attached, so no bindings are made.
		/// </summary>
		public PencilToolOptions()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		public PencilToolOptions( PencilTool pencil )
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			_pencil = pencil;
			Binding brushSizeBinding = new Binding( "Value", _pencil, "BrushSize" );
			// Writes each track bar move to BrushSize as soon as Value changes, instead of waiting
			// for validation; the designer limits the value to 1 through 20.
			brushSizeBinding.DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged;
			_brushSizeTrackBar.DataBindings.Add( brushSizeBinding );

			_brushSizeLabel.DataBindings.Add( "Text", _pencil, "BrushSize" );

			// Matches on the mask's type name; a shape of any other type leaves the combo box with
			// no selection.
			switch( _pencil.BrushShape.GetType().Name )
			{
				case "CircleShapeMask":
					_brushShapeComboBox.SelectedItem = "Circle";
					break;

				case "SquareShapeMask":
					_brushShapeComboBox.SelectedItem = "Square";
					break;
			}
		}

		private void _brushShapeComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			IShapeMask shapeMask = null;
			// The item text decides the mask; an item that matches neither case leaves the
			// pencil's shape unchanged.
			switch( _brushShapeComboBox.SelectedItem.ToString() )
			{
				case "Square":
					shapeMask = new SquareShapeMask();
					break;

				case "Circle":
					shapeMask = new CircleShapeMask();
					break;
			}

			if( shapeMask != null )
				_pencil.BrushShape = shapeMask;
		}
		
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this._brushSizeTrackBar = new System.Windows.Forms.TrackBar();
			this._brushSizeLabel = new System.Windows.Forms.Label();
			this._brushShapeComboBox = new System.Windows.Forms.ComboBox();
			((System.ComponentModel.ISupportInitialize)(this._brushSizeTrackBar)).BeginInit();
			this.SuspendLayout();
			// 
			// _brushSizeTrackBar
			// 
			this._brushSizeTrackBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._brushSizeTrackBar.Location = new System.Drawing.Point(3, 28);
			this._brushSizeTrackBar.Maximum = 20;
			this._brushSizeTrackBar.Minimum = 1;
			this._brushSizeTrackBar.Name = "_brushSizeTrackBar";
			this._brushSizeTrackBar.Size = new System.Drawing.Size(115, 42);
			this._brushSizeTrackBar.TabIndex = 0;
			this._brushSizeTrackBar.Value = 1;
			// 
			// _brushSizeLabel
			// 
			this._brushSizeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._brushSizeLabel.AutoSize = true;
			this._brushSizeLabel.Location = new System.Drawing.Point(124, 33);
			this._brushSizeLabel.Name = "_brushSizeLabel";
			this._brushSizeLabel.Size = new System.Drawing.Size(13, 13);
			this._brushSizeLabel.TabIndex = 1;
			this._brushSizeLabel.Text = "1";
			// 
			// _brushShapeComboBox
			// 
			this._brushShapeComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._brushShapeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._brushShapeComboBox.FormattingEnabled = true;
			this._brushShapeComboBox.Items.AddRange(new object[] {
																	 "Square",
																	 "Circle"});
			this._brushShapeComboBox.Location = new System.Drawing.Point(3, 1);
			this._brushShapeComboBox.Name = "_brushShapeComboBox";
			this._brushShapeComboBox.Size = new System.Drawing.Size(134, 21);
			this._brushShapeComboBox.TabIndex = 2;
			this._brushShapeComboBox.SelectedIndexChanged += new System.EventHandler(this._brushShapeComboBox_SelectedIndexChanged);
			// 
			// PencilToolOptions
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._brushShapeComboBox);
			this.Controls.Add(this._brushSizeLabel);
			this.Controls.Add(this._brushSizeTrackBar);
			this.Name = "PencilToolOptions";
			this.Size = new System.Drawing.Size(140, 73);
			((System.ComponentModel.ISupportInitialize)(this._brushSizeTrackBar)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
