using System;
using System.Drawing;
using System.Windows.Forms;
using GFX;
using Texture = Microsoft.DirectX.Direct3D.Texture;

namespace GFX.D3D
{
	#region Device class
	/// <summary>
	/// Direct3D implementation of the <see cref="IDevice"/> interface.
	/// </summary>
	public class Device : IDevice, IDisposable
	{
		private DeviceUtility _Utility;
		private SpriteRenderCache _SpriteCache;
		private SpriteFactory _SpriteFactory;
		private TileSheetFactory _TileSheetFactory;
		private FontFactory _FontFactory;
        private GridFactory _gridFactory;
		private IViewport _ActiveViewport;
		private ClipRegion _ClipRegion;
		private Microsoft.DirectX.Direct3D.CreateFlags _deviceCreateFlags;

		private bool _inRender;
		private bool _Disposed;

		private Microsoft.DirectX.Direct3D.PresentParameters _presentParameters = new Microsoft.DirectX.Direct3D.PresentParameters();

		#region Constructors
		/// <summary>
		/// Initialises a new instance of the <see cref="Device"/> class.
		/// </summary>
		/// <param name="output">The control to use as the render surface.</param>
		public Device(Control output)
		{
			_InitialiseGraphics(output);
		}
		#endregion

		#region Properties
		/// <summary>
		/// Gets the sprite factory associated with the device.
		/// </summary>
		public ISpriteFactory SpriteFactory
		{
			get { return _SpriteFactory; }
		}

		/// <summary>
		/// Gets the tilesheet factory associated with the device.
		/// </summary>
		public ITileSheetFactory TileSheetFactory
		{
			get { return _TileSheetFactory; }
		}

		/// <summary>
		/// Gets the font factory associated with the device.
		/// </summary>
		public IFontFactory FontFactory
		{
			get { return _FontFactory; }
		}

        /// <summary>
        /// Gets the grid factory associated with the device.
        /// </summary>
        public IGridFactory GridFactory
        {
            get { return _gridFactory; }
        }

		/// <summary>
		/// Gets or sets the active viewport.
		/// </summary>
		public IViewport ActiveViewport
		{
			get { return _ActiveViewport; }
			set
			{
				if (value != null)
					_ActiveViewport = value;
			}
		}

		/// <summary>
		/// Gets the clip region associated with the device.
		/// </summary>
		public IClipRegion ClipRegion
		{
			get { return _ClipRegion; }
		}

		/// <summary>
		/// Gets information about the device.
		/// </summary>
		public string Information
		{
			get
			{
				return String.Format("Direct3D Renderer.\r\n\tDevice create flags: {0}", _deviceCreateFlags.ToString());
			}
		}
		#endregion

		#region Publics Methods
		/// <summary>
		/// Starts rendering the current frame.
		/// </summary>
		/// <returns>True if the scene is ready to be rendered; false otherwise.</returns>
		public bool StartRender()
		{
			// The utility is null when initialisation failed or the device was disposed, so every
			// frame is skipped instead of throwing.
			if (_Utility == null || _Utility.Device == null)
				return false;

			// bail if the control is invisible
			Control output = _Utility.Device.CreationParameters.FocusWindow;
			// A minimised or zero-sized window has nothing to draw into, so the frame is skipped
			// before BeginScene.
			if (output.Width <= 0 || output.Height <= 0)
				return false;

			// Runs before BeginScene so a lost device can be reset before any drawing is
			// attempted; while the device stays lost the frame is skipped.
			if (!_checkStatus())
				return false;

			try
			{
				_Utility.Device.BeginScene();
				// Set only after BeginScene succeeds, so EndRender only ends a scene that was
				// actually begun.
				_inRender = true;

				// Begin the scene
				_Utility.Device.Clear(Microsoft.DirectX.Direct3D.ClearFlags.Target | Microsoft.DirectX.Direct3D.ClearFlags.ZBuffer, Color.Black, 1.0f, 0);

				if (_ActiveViewport != null)
				{
					// An empty viewport size falls back to the window's client size, so one unit
					// maps to one pixel.
					if (_ActiveViewport.Size == SizeF.Empty)
						_Utility.Device.Transform.Projection = Microsoft.DirectX.Matrix.OrthoLH(output.ClientSize.Width, -output.ClientSize.Height, -100.0f, 100.0f);
					else
						_Utility.Device.Transform.Projection = Microsoft.DirectX.Matrix.OrthoLH(_ActiveViewport.Size.Width, -_ActiveViewport.Size.Height, -100.0f, 100.0f);
					// Panning is a negative world translation: a pan of (50, 20) moves everything
					// 50 left and 20 up.
					_Utility.Device.Transform.World = Microsoft.DirectX.Matrix.Translation(-_ActiveViewport.Pan.X, -_ActiveViewport.Pan.Y, 0);
				}
				else
				{
					// initial projection and world transforms
					_Utility.Device.Transform.Projection = Microsoft.DirectX.Matrix.OrthoLH(output.ClientSize.Width, -output.ClientSize.Height, -100.0f, 100.0f);
				}
			}
			catch (Microsoft.DirectX.DirectXException directxe)
			{
				MessageBox.Show(output, directxe.Message, "DirectX Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			// A frame whose BeginScene threw is skipped; one that was begun is still drawn and
			// ended by EndRender.
			return _inRender;
		}

		private bool _checkStatus()
		{
			// check status of device
			try
			{
				// Throws rather than returning a code when the device is lost or needs resetting.
				_Utility.Device.TestCooperativeLevel();
			}
			catch (Microsoft.DirectX.Direct3D.DeviceLostException)
			{
				// the device can't be reset yet
				return false;
			}
			catch (Microsoft.DirectX.Direct3D.DeviceNotResetException)
			{
				// Reset reuses the parameters from creation; DeviceReset then restores the render
				// states that a reset clears.
				_Utility.Device.Reset(new Microsoft.DirectX.Direct3D.PresentParameters[] { _presentParameters });
			}
			return true;
		}

		/// <summary>
		/// Ends rendering the current frame.
		/// </summary>
		public void EndRender()
		{
			if (_Utility != null && _Utility.Device != null)
			{
				Control output = _Utility.Device.CreationParameters.FocusWindow;
				if (_inRender)
				{
					try
					{
						// Queued sprites must be drawn before EndScene, or the batched sprites of
						// this frame are never drawn.
						_SpriteCache.Flush();
						_Utility.Device.EndScene();
						// Cleared once the scene has ended, so a failed Present leaves no scene
						// for the next EndRender to end again.
						_inRender = false;
						_Utility.Device.Present();
					}
					catch (Microsoft.DirectX.Direct3D.DeviceLostException)
					{
						// the next StartRender skips frames until the device can be reset
					}
					catch (Microsoft.DirectX.DirectXException directxe)
					{
						MessageBox.Show(output, directxe.Message, "DirectX Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
			}
		}
		#endregion

		#region Protected/Private Methods
		/// <summary>
		/// Dispose the Direct3D wrappers and objects.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
		}

		/// <summary>
		/// Destructor
		/// </summary>
		~Device()
		{
			// Runs on the finalizer thread, so other managed objects are not touched.
			Dispose(false);
		}

		/// <summary>
		/// Disposes managed objects
		/// </summary>
		/// <param name="disposing">True to indicate disposing.</param>
		protected void Dispose(bool disposing)
		{
			if (disposing)
			{
				// The guard covers only the native disposals; the references below are cleared on
				// every call.
				if (!_Disposed && _Utility != null)
				{
					if (_Utility.Device != null)
						_Utility.Device.Dispose();
					if (_Utility.TextureManager != null)
						_Utility.TextureManager.Dispose();
				}

				_SpriteFactory = null;
				_TileSheetFactory = null;
				_ActiveViewport = null;
				_ClipRegion = null;
				_Utility = null;
			}
			_Disposed = true;
		}

		/// <summary>
		/// Constructs and initialises the Direct 3D device.
		/// </summary>
		/// <param name="output">The control to use as the render surface.</param>
		private void _InitialiseGraphics(Control output)
		{
			// catch any DirectX exceptions that occur
			try
			{
				// select the device
				Microsoft.DirectX.Direct3D.DisplayMode dm = Microsoft.DirectX.Direct3D.Manager.Adapters[0].CurrentDisplayMode;
				// Only the first adapter is checked, with the format of the current display mode,
				// because the device below is created on that adapter.
				if (!Microsoft.DirectX.Direct3D.Manager.CheckDeviceFormat(0, Microsoft.DirectX.Direct3D.DeviceType.Hardware, dm.Format,
					Microsoft.DirectX.Direct3D.Usage.DepthStencil, Microsoft.DirectX.Direct3D.ResourceType.Surface, Microsoft.DirectX.Direct3D.DepthFormat.D16))
				{
					MessageBox.Show(output, "Your video card doesn't support a 16 bit depth buffer.");
					// Leaves the device and all factories null; StartRender then returns false for
					// every frame.
					return;
				}
				else
				{
					Microsoft.DirectX.Direct3D.Capabilities caps = Microsoft.DirectX.Direct3D.Manager.GetDeviceCaps(0, Microsoft.DirectX.Direct3D.DeviceType.Hardware);
				}

				// describe the presentation properties
				_presentParameters.Windowed = true;
				// Discard lets the driver throw away the back buffer after Present, so each frame
				// must clear and redraw it, as StartRender does.
				_presentParameters.SwapEffect = Microsoft.DirectX.Direct3D.SwapEffect.Discard;
				// Presenting once per screen refresh waits for vertical sync, which caps the frame
				// rate at the refresh rate.
				_presentParameters.PresentationInterval = Microsoft.DirectX.Direct3D.PresentInterval.One;

				// turn on an automatic depth buffer, with a 16-bit depth buffer
				_presentParameters.EnableAutoDepthStencil = true;
				_presentParameters.AutoDepthStencilFormat = Microsoft.DirectX.Direct3D.DepthFormat.D16;

				// no multi-sampling
				_presentParameters.MultiSample = Microsoft.DirectX.Direct3D.MultiSampleType.None;
				_presentParameters.MultiSampleQuality = 0;

				// same format as the back buffer
				_presentParameters.BackBufferFormat = dm.Format;

				// create the graphics device
				Microsoft.DirectX.Direct3D.Device device = null;
				// Tries hardware, then mixed, then software vertex processing; if software also
				// fails, the exception reaches the outer catch when it is a DirectXException.
				try
				{
					// hardware vertex processing
					device = new Microsoft.DirectX.Direct3D.Device(0,
						Microsoft.DirectX.Direct3D.DeviceType.Hardware, output,
						Microsoft.DirectX.Direct3D.CreateFlags.HardwareVertexProcessing,
						new Microsoft.DirectX.Direct3D.PresentParameters[] { _presentParameters });

					// Recorded so that Information can report the vertex processing mode that was
					// chosen.
					_deviceCreateFlags = Microsoft.DirectX.Direct3D.CreateFlags.HardwareVertexProcessing;
				}
				catch (Exception)
				{
					try
					{
						// mixed vertex processing
						device = new Microsoft.DirectX.Direct3D.Device(0,
							Microsoft.DirectX.Direct3D.DeviceType.Hardware, output,
							Microsoft.DirectX.Direct3D.CreateFlags.MixedVertexProcessing,
							new Microsoft.DirectX.Direct3D.PresentParameters[] { _presentParameters });
						_deviceCreateFlags = Microsoft.DirectX.Direct3D.CreateFlags.MixedVertexProcessing;
					}
					catch (Exception)
					{
						// software vertex processing
						device = new Microsoft.DirectX.Direct3D.Device(0,
							Microsoft.DirectX.Direct3D.DeviceType.Hardware, output,
							Microsoft.DirectX.Direct3D.CreateFlags.SoftwareVertexProcessing,
							new Microsoft.DirectX.Direct3D.PresentParameters[] { _presentParameters });
						_deviceCreateFlags = Microsoft.DirectX.Direct3D.CreateFlags.SoftwareVertexProcessing;
					}
				}

				// event handling
				device.DeviceReset += new System.EventHandler(_Device_DeviceReset);
				// The handlers must be attached before the first manual call, so later resets
				// reapply the same states.
				device.DeviceLost += new System.EventHandler(device_DeviceLost);
				device.DeviceResizing += new System.ComponentModel.CancelEventHandler(device_DeviceResizing);

				// Called by hand because the device raises no reset event when it is first
				// created.
				_Device_DeviceReset(device, EventArgs.Empty);

				// fill out the helper classes
				_Utility = new DeviceUtility(device);
				// The sprite cache uses the same texture manager as the sprites, so it can bind a
				// texture from its id.
				_SpriteCache = new SpriteRenderCache(device, _Utility.TextureManager);
				_SpriteFactory = new SpriteFactory(_Utility, _SpriteCache);
				_TileSheetFactory = new TileSheetFactory(_Utility);
				_FontFactory = new FontFactory(_Utility.Device);
				_gridFactory = new GridFactory(_Utility.Device);
				_ClipRegion = new ClipRegion(_Utility.Device);
			}
			catch (Microsoft.DirectX.DirectXException directxe)
			{
				MessageBox.Show(output, directxe.Message, "DirectX Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void device_DeviceResizing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			Size size = _Utility.Device.CreationParameters.FocusWindow.Size;
			// Cancelling the resize while the window has zero width or height avoids resetting the
			// device to an empty back buffer.
			e.Cancel = size.Width == 0 || size.Height == 0;
		}

		private void device_DeviceLost(object sender, System.EventArgs e)
		{
			// do nothing
		}

		private void _Device_DeviceReset(object sender, System.EventArgs e)
		{
			Microsoft.DirectX.Direct3D.Device device = sender as Microsoft.DirectX.Direct3D.Device;
			Control output = device.CreationParameters.FocusWindow;

			try
			{
				// turn off culling, so we see the front and back of the triangles
				device.RenderState.CullMode = Microsoft.DirectX.Direct3D.Cull.None;

				// turn off lighting
				device.RenderState.Lighting = false;

				// turn on the z-buffer
				device.RenderState.ZBufferEnable = true;

				// enable alpha testing
				device.RenderState.AlphaTestEnable = true;
				// Pixels with alpha below 8 are dropped, so transparent areas of a texture leave
				// the depth buffer unchanged.
				device.RenderState.AlphaFunction = Microsoft.DirectX.Direct3D.Compare.GreaterEqual;
				device.RenderState.ReferenceAlpha = 8;
			}
			catch (Microsoft.DirectX.DirectXException directxe)
			{
				MessageBox.Show(output, directxe.Message, "DirectX Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		#endregion
	}
	#endregion
}
