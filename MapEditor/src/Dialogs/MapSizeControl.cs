/*
 * Lets the user pick a map width and height in pixels on two track bars that run from 1024 to
 * 8192, with labels showing each value as "N px". While the square box is checked, the height
 * controls are disabled and the height bar is data-bound to the width bar, so it follows it.
 * Unchecking the box removes that binding. Setting either size property resyncs the box to whether
 * width equals height. The label bindings and the initial square state are applied in OnLoad,
 * outside design mode.
 */
using System;
using System.Windows.Forms;

namespace MapEditor.Dialogs
{
	public class MapSizeControl : UserControl
	{
		private System.ComponentModel.IContainer components;
		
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
			this._squareCheckBox = new System.Windows.Forms.CheckBox();
			this._heightNumberLabel = new System.Windows.Forms.Label();
			this._widthNumberLabel = new System.Windows.Forms.Label();
			this._heightLabel = new System.Windows.Forms.Label();
			this._widthLabel = new System.Windows.Forms.Label();
			this._heightTrackBar = new System.Windows.Forms.TrackBar();
			this._widthTrackBar = new System.Windows.Forms.TrackBar();
			((System.ComponentModel.ISupportInitialize)(this._heightTrackBar)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._widthTrackBar)).BeginInit();
			this.SuspendLayout();
			// 
			// _squareCheckBox
			// 
			this._squareCheckBox.AutoSize = true;
			this._squareCheckBox.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._squareCheckBox.Checked = true;
			this._squareCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this._squareCheckBox.Location = new System.Drawing.Point(3, 3);
			this._squareCheckBox.Name = "_squareCheckBox";
			this._squareCheckBox.Size = new System.Drawing.Size(63, 17);
			this._squareCheckBox.TabIndex = 10;
			this._squareCheckBox.Text = "Square ";
			this._squareCheckBox.UseVisualStyleBackColor = true;
			this._squareCheckBox.CheckedChanged += new System.EventHandler(this._squareCheckBox_CheckedChanged);
			// 
			// _heightNumberLabel
			// 
			this._heightNumberLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._heightNumberLabel.AutoSize = true;
			this._heightNumberLabel.Location = new System.Drawing.Point(207, 71);
			this._heightNumberLabel.Name = "_heightNumberLabel";
			this._heightNumberLabel.Size = new System.Drawing.Size(45, 13);
			this._heightNumberLabel.TabIndex = 8;
			this._heightNumberLabel.Text = "2048 px";
			// 
			// _widthNumberLabel
			// 
			this._widthNumberLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._widthNumberLabel.AutoSize = true;
			this._widthNumberLabel.Location = new System.Drawing.Point(207, 38);
			this._widthNumberLabel.Name = "_widthNumberLabel";
			this._widthNumberLabel.Size = new System.Drawing.Size(45, 13);
			this._widthNumberLabel.TabIndex = 9;
			this._widthNumberLabel.Text = "2048 px";
			// 
			// _heightLabel
			// 
			this._heightLabel.AutoSize = true;
			this._heightLabel.Location = new System.Drawing.Point(7, 71);
			this._heightLabel.Name = "_heightLabel";
			this._heightLabel.Size = new System.Drawing.Size(38, 13);
			this._heightLabel.TabIndex = 7;
			this._heightLabel.Text = "Height";
			// 
			// _widthLabel
			// 
			this._widthLabel.AutoSize = true;
			this._widthLabel.Location = new System.Drawing.Point(7, 38);
			this._widthLabel.Name = "_widthLabel";
			this._widthLabel.Size = new System.Drawing.Size(35, 13);
			this._widthLabel.TabIndex = 6;
			this._widthLabel.Text = "Width";
			// 
			// _heightTrackBar
			// 
			this._heightTrackBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			this._heightTrackBar.LargeChange = 1024;
			this._heightTrackBar.Location = new System.Drawing.Point(45, 62);
			this._heightTrackBar.Maximum = 8192;
			this._heightTrackBar.Minimum = 1024;
			this._heightTrackBar.Name = "_heightTrackBar";
			this._heightTrackBar.Size = new System.Drawing.Size(156, 42);
			this._heightTrackBar.SmallChange = 256;
			this._heightTrackBar.TabIndex = 4;
			this._heightTrackBar.TickFrequency = 1024;
			this._heightTrackBar.Value = 1024;
			// 
			// _widthTrackBar
			// 
			this._widthTrackBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			this._widthTrackBar.LargeChange = 1024;
			this._widthTrackBar.Location = new System.Drawing.Point(45, 29);
			this._widthTrackBar.Maximum = 8192;
			this._widthTrackBar.Minimum = 1024;
			this._widthTrackBar.Name = "_widthTrackBar";
			this._widthTrackBar.Size = new System.Drawing.Size(156, 42);
			this._widthTrackBar.SmallChange = 256;
			this._widthTrackBar.TabIndex = 5;
			this._widthTrackBar.TickFrequency = 1024;
			this._widthTrackBar.Value = 1024;
			this._widthTrackBar.Scroll += new System.EventHandler(this._sizeTrackBar_Scroll);
			// 
			// MapSizeControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._squareCheckBox);
			this.Controls.Add(this._heightNumberLabel);
			this.Controls.Add(this._widthNumberLabel);
			this.Controls.Add(this._heightLabel);
			this.Controls.Add(this._widthLabel);
			this.Controls.Add(this._heightTrackBar);
			this.Controls.Add(this._widthTrackBar);
			this.Name = "MapSizeControl";
			this.Size = new System.Drawing.Size(264, 112);
			((System.ComponentModel.ISupportInitialize)(this._heightTrackBar)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._widthTrackBar)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		private System.Windows.Forms.CheckBox _squareCheckBox;
		private System.Windows.Forms.Label _heightNumberLabel;
		private System.Windows.Forms.Label _widthNumberLabel;
		private System.Windows.Forms.Label _heightLabel;
		private System.Windows.Forms.Label _widthLabel;
		private System.Windows.Forms.TrackBar _heightTrackBar;
		private System.Windows.Forms.TrackBar _widthTrackBar;
		#endregion
		
		/// <summary>
		/// Out-of-range values are ignored without error. An accepted value resyncs the square box,
		/// and a change to Checked runs the CheckedChanged handler, which adds or drops the height
		/// binding.
		/// </summary>
		public int SelectedWidth
		{
			get
			{
				return _widthTrackBar.Value;
			}
			set
			{
				if (value >= _widthTrackBar.Minimum && value <= _widthTrackBar.Maximum)
				{
					_widthTrackBar.Value = value;
					_squareCheckBox.Checked = (SelectedWidth == SelectedHeight);
				}
			}
		}
		
		public int SelectedHeight
		{
			get
			{
				return _heightTrackBar.Value;
			}
			set
			{
				// Limits are read from the width bar, whose range matches the height bar's.
				if (value >= _widthTrackBar.Minimum && value <= _widthTrackBar.Maximum)
				{
					_heightTrackBar.Value = value;
					_squareCheckBox.Checked = (SelectedWidth == SelectedHeight);
				}
			}
		}
		
		public MapSizeControl()
		{
			InitializeComponent();
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			
			if (!DesignMode)
			{
				Binding b = new Binding("Text", _widthTrackBar, "Value");
				b.Format += new ConvertEventHandler(b_Format);
				
				_widthNumberLabel.DataBindings.Add(b);
				
				Binding b2 = new Binding("Text", _heightTrackBar, "Value");
				b2.Format += new ConvertEventHandler(b_Format);
				
				_heightNumberLabel.DataBindings.Add(b2);
				
				// A binding added by a size set before the control loaded is dropped, so the call
				// below leaves just one.
				_heightTrackBar.DataBindings.Clear();
				// The designer sets Checked before wiring the handler, so it is run once here to
				// disable the height controls and bind height to width.
				_squareCheckBox_CheckedChanged(_squareCheckBox, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Only text targets get the unit: 2048 becomes "2048 px".
		/// </summary>
		void b_Format(object sender, ConvertEventArgs e)
		{
			if (e.DesiredType == typeof(string))
			{
				e.Value = string.Format("{0} px", e.Value);
			}
		}
		
		void _sizeTrackBar_Scroll(object sender, EventArgs e)
		{
			// Snaps the width to a multiple of SmallChange by integer division: 1500 / 256 = 5,
			// and 5 * 256 = 1280.
			_widthTrackBar.Value = (_widthTrackBar.Value / _widthTrackBar.SmallChange) * _widthTrackBar.SmallChange;
		}

		void _squareCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			_heightLabel.Enabled = !_squareCheckBox.Checked;
			_heightTrackBar.Enabled = !_squareCheckBox.Checked;
			_heightNumberLabel.Enabled = !_squareCheckBox.Checked;
			
			if (_squareCheckBox.Checked)
			{
				// While bound, the height bar copies every width change, snapped values included.
				_heightTrackBar.DataBindings.Add("Value", _widthTrackBar, "Value");
			}
			else
			{
				// Mono keeps a removed binding live, so it is stilled before it is removed.
				foreach (Binding b in _heightTrackBar.DataBindings)
				{
					b.ControlUpdateMode = ControlUpdateMode.Never;
					b.DataSourceUpdateMode = DataSourceUpdateMode.Never;
				}
				_heightTrackBar.DataBindings.Clear();
			}
			
		}
	}
}
