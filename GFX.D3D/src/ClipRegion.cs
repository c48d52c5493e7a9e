/*
 * Wraps the Direct3D scissor test. ClipEnabled switches the device's ScissorTestEnable render
 * state. Setting ClipArea sends the rectangle's two corners through the device's current world,
 * view and projection transforms and converts them to pixels of the focus window's client area,
 * which become the scissor rectangle. Because the transforms are read at that moment, later
 * transform changes do not move an area that is already set.
 */
using System;
using System.Drawing;
using Microsoft.DirectX;

namespace GFX.D3D
{
	internal class ClipRegion : IClipRegion
	{
		private Microsoft.DirectX.Direct3D.Device _Device;
		private bool _ClipEnabled;
		private RectangleF _ClipArea = RectangleF.Empty;

		#region Constructors
		public ClipRegion(Microsoft.DirectX.Direct3D.Device device)
		{
			_Device = device;
			// The field starts false, so this writes false to the device and the render state
			// begins in step with ClipEnabled.
			_Device.RenderState.ScissorTestEnable = ClipEnabled;
		}
		#endregion

		#region Properties
		/// <summary>
		/// Gets or sets whether clipping of any graphics is enabled when <see cref="ClipArea" /> is set.
		/// </summary>
		public bool ClipEnabled
		{
			get { return _ClipEnabled; }
			set
			{
				// When the value is unchanged, the render state is not written again.
				if (_ClipEnabled != value)
				{
					_ClipEnabled = value;
					_Device.RenderState.ScissorTestEnable = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the clip area.
		/// </summary>
		public RectangleF ClipArea
		{
			get { return _ClipArea; }
			set
			{
				_ClipArea = value;

				Matrix transform = _Device.Transform.World * _Device.Transform.View * _Device.Transform.Projection;
				Vector4 clipMin = Vector3.Transform(new Vector3(value.Left, value.Top, 0), transform);
				Vector4 clipMax = Vector3.Transform(new Vector3(value.Right, value.Bottom, 0), transform);

				int width, height;
				int clipX, clipY, clipW, clipH;

				// convert the clip region into a 0-1 range
				width = _Device.CreationParameters.FocusWindow.ClientSize.Width;
				height = _Device.CreationParameters.FocusWindow.ClientSize.Height;

				// The formula is (1 - y/w) / 2 * height, which flips y. For example, a corner at
				// y/w = 0.5 with a 600-pixel height gives 150. Floor on the first corner and
				// ceiling on the second widen the area to whole pixels. clipH and clipW hold the
				// bottom and right edges, not sizes.
				clipY = (int)Math.Floor((1 + clipMin.Y / -clipMin.W) / 2 * height);
				clipH = (int)Math.Ceiling((1 + clipMax.Y / -clipMax.W) / 2 * height);

				// For example, x/w = 0 with an 800-pixel width gives column 400, and x/w = -1
				// gives 0.
				clipX = (int)Math.Floor((1 + clipMin.X / clipMin.W) / 2 * width);
				clipW = (int)Math.Ceiling((1 + clipMax.X / clipMax.W) / 2 * width);

				_Device.ScissorRectangle = Rectangle.FromLTRB(clipX, clipY, clipW, clipH);
			}
		}
		#endregion
	}
}
