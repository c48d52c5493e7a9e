/*
 * Draws text with a Direct3D font batched through its own sprite, and each call makes a single
 * Begin/End pair. The sprite's transform holds only the depth, and the ObjectSpace flag makes the
 * text go through the device's world, view and projection transforms. DoNotModifyRenderState
 * leaves the device's render state as it is, so alpha testing and depth testing set elsewhere
 * still apply. The aligned overload measures the string first and then places it inside the given
 * area. The font and sprite are released only by Dispose, not by the finalizer.
 */
using System;
using System.Drawing;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using GFX;

namespace GFX.D3D
{
	class Font : IFont, IDisposable
	{
		private Microsoft.DirectX.Direct3D.Device _Device;
		private Microsoft.DirectX.Direct3D.Font _Font;
		private Microsoft.DirectX.Direct3D.Sprite _FontSprite;

		private bool _Disposed;

		public Font(Microsoft.DirectX.Direct3D.Device device, string family, int size, bool isBold)
		{
			_Device = device;
			_FontSprite = new Microsoft.DirectX.Direct3D.Sprite(device);

			_Font = new Microsoft.DirectX.Direct3D.Font(device, size, 0, isBold ? FontWeight.Bold : FontWeight.Regular, 0,
				false, CharacterSet.Default, Precision.Default, FontQuality.Default, PitchAndFamily.FamilyDoNotCare, family);
		}

		public void Draw(string text, float x, float y, float z)
		{
			// Only z goes into the transform; x and y are given through the text rectangle.
			_FontSprite.Transform = Matrix.Translation(0, 0, z);
			_FontSprite.Begin(SpriteFlags.DoNotSaveState | SpriteFlags.DoNotModifyRenderState | SpriteFlags.ObjectSpace);
			// With NoClip, the 200 by 200 rectangle only anchors the top-left corner, and longer
			// text is not cut.
			_Font.DrawText(_FontSprite, text, new Rectangle((int)x, (int)y, 200, 200), DrawTextFormat.NoClip, Color.White);
			_FontSprite.End();
		}

		public void Draw(string text, RectangleF area, float z, TextAlignment alignment)
		{
			// if nothing was specified for the alignment, default to top-left
			if (alignment == TextAlignment.Default)
				alignment = TextAlignment.Left | TextAlignment.Top;

			DrawTextFormat format = DrawTextFormat.NoClip;

			_FontSprite.Transform = Matrix.Translation(0, 0, z);

			_FontSprite.Begin(SpriteFlags.DoNotSaveState | SpriteFlags.DoNotModifyRenderState | SpriteFlags.ObjectSpace);

			// measure the required size of the string
			Rectangle textarea = _Font.MeasureString(_FontSprite, text, DrawTextFormat.None, Color.White);

			// If no flag matches on an axis, that coordinate stays 0. Centring example: Left 100,
			// Right 300 and a text width of 50 give x = 200 - 25 = 175.
			int x = 0, y = 0;
			// HorizontalCentre is tested before Left and Right, so a value that has both bits uses centring.
			if ((alignment & TextAlignment.HorizontalCentre) == TextAlignment.HorizontalCentre)
				x = ((int)area.Left + (int)area.Right) / 2 - textarea.Width / 2;
			else if ((alignment & TextAlignment.Left) == TextAlignment.Left)
				x = (int)area.Left;
			else if ((alignment & TextAlignment.Right) == TextAlignment.Right)
				x = (int)area.Right - textarea.Width;

			// Top is tested before VerticalCentre, so a value with both flags aligns to the top.
			if ((alignment & TextAlignment.Top) == TextAlignment.Top)
				y = (int)area.Top;
			else if ((alignment & TextAlignment.VerticalCentre) == TextAlignment.VerticalCentre)
				y = ((int)area.Top + (int)area.Bottom) / 2 - textarea.Height / 2;
			else if ((alignment & TextAlignment.Bottom) == TextAlignment.Bottom)
				y = (int)area.Bottom - textarea.Height;

			// The rectangle's width and height do not limit the text, because the format is
			// NoClip.
			_Font.DrawText(_FontSprite, text, new Rectangle(x, y, (int)area.Width, (int)area.Height), format, Color.White);
			_FontSprite.End();
		}

		~Font()
		{
			// Passing false skips disposing the font and sprite; the references are only cleared.
			Dispose(false);
		}

		#region IDisposable Members
		public void Dispose()
		{
			Dispose(true);
		}

		protected void Dispose(bool disposing)
		{
			if (!_Disposed)
			{
				if (disposing)
				{
					if (_FontSprite != null)
						_FontSprite.Dispose();
					if (_Font != null)
						_Font.Dispose();
				}
				_Device = null;
				_FontSprite = null;
				_Font = null;

				_Disposed = true;
			}
		}
		#endregion
	}
}
