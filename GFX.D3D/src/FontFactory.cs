/*
 * Builds fonts bound to the device supplied at construction. The two-argument overload asks for
 * regular weight, and the other passes the bold flag through.
 */
using GFX;

namespace GFX.D3D
{
	class FontFactory : IFontFactory
	{
		#region Private Variables
		private Microsoft.DirectX.Direct3D.Device _Device;
		#endregion

		#region Constructors
		public FontFactory(Microsoft.DirectX.Direct3D.Device device)
		{
			_Device = device;
		}
		#endregion

		#region IFontFactory Members
		public IFont ConstructFont(string family, int size)
		{
			return new Font(_Device, family, size, false);
		}

		public IFont ConstructFont(string family, int size, bool isBold)
		{
			return new Font(_Device, family, size, isBold);
		}
		#endregion
	}
}
