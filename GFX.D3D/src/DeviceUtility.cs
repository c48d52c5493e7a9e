namespace GFX.D3D
{
	/// <summary>
	/// Utility class for the Direct3D implementation.
	/// </summary>
	internal class DeviceUtility
	{
		private Microsoft.DirectX.Direct3D.Device _Device;
		private TextureManager _TextureManager;

		#region Properties
		/// <summary>
		/// Gets the Direct3D device.
		/// </summary>
		public Microsoft.DirectX.Direct3D.Device Device
		{
			get { return _Device; }
		}

		/// <summary>
		/// Gets the texture manager.
		/// </summary>
		public TextureManager TextureManager
		{
			get { return _TextureManager; }
		}
		#endregion

		/// <summary>
		/// Initialises a new instance of the <see cref="DeviceUtility"/> class.
		/// </summary>
		/// <param name="device">Direct3D device.</param>
		public DeviceUtility(Microsoft.DirectX.Direct3D.Device device)
		{
			_Device = device;
			// The utility creates and owns the one texture manager that all factories share for
			// this device.
			_TextureManager = new TextureManager(_Device);
		}
	}
}
