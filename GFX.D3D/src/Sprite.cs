/*
 * Draws a region of a shared texture. Pixel source coordinates are converted to 0-1 texture
 * coordinates, and the quad is queued in the render cache instead of being drawn at once. The
 * texture is opened through the texture manager, which counts references per filename, and Dispose
 * closes it.
 */
using System;
using System.Drawing;
using GFX;

namespace GFX.D3D
{
	class Sprite : ISprite, IDisposable
	{
		private SpriteRenderCache _Cache;
		private TextureManager _Textures;

		private int _TextureId;
		private SizeF _TextureSize = Size.Empty;

		private bool _Disposed;

		public Sprite(SpriteRenderCache cache, TextureManager textures, string filename)
		{
			_Cache = cache;
			_Textures = textures;
			_TextureId = textures.OpenTexture(filename);

			Size size = textures.GetTextureSize(_TextureId);
			// The size is kept as floats once so each draw can divide without asking the texture
			// again.
			_TextureSize = new SizeF(size.Width, size.Height);
		}

		public Size SpriteSheetSize
		{
			get { return _Textures.GetTextureSize(_TextureId); }
		}

		public void Draw(float x, float y, float z, PointF uv, SizeF frameSize)
		{
			// Example: a 32 by 32 frame at (64, 32) on a 256 by 128 texture gives u 0.25, v 0.25,
			// w 0.125 and h 0.25. The frame size is also the drawn size.
			float u = uv.X / _TextureSize.Width,
				v = uv.Y / _TextureSize.Height,
				w = frameSize.Width / _TextureSize.Width,
				h = frameSize.Height / _TextureSize.Height;

			_Cache.WriteSprite(x, y, z, frameSize.Width, frameSize.Height, _TextureId, u, v, w, h);
		}

		public void Draw(PointF destPosition, SizeF destSize, float destDepth, PointF sourcePosition, SizeF sourceSize)
		{
			float u = sourcePosition.X / _TextureSize.Width,
				v = sourcePosition.Y / _TextureSize.Height,
				w = sourceSize.Width / _TextureSize.Width,
				h = sourceSize.Height / _TextureSize.Height;

			// Unlike the other overload, the drawn size is independent of the source size, so the
			// region is stretched to fit.
			_Cache.WriteSprite(destPosition.X, destPosition.Y, destDepth, destSize.Width, destSize.Height, _TextureId, u, v, w, h);
		}

		~Sprite()
		{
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
					// The manager's ids start at 1, so 0 means no texture is open.
					if (_TextureId != 0)
						_Textures.CloseTexture(_TextureId);
				}
				_TextureId = 0;
				_Textures = null;
				_Cache = null;

				_Disposed = true;
			}
		}
		#endregion

	}
}
