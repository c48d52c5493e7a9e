using System;
using System.Drawing;
using MapEditor.Document;

namespace MapEditor.Preview
{
	/// <summary>
	/// Represents a preview of a tileset of a smaller dimension.
	/// </summary>
	internal class TilesetPreview : IDisposable
	{
		#region Class fields

		/// <summary>
		/// The tileset preview image.
		/// </summary>
		private Bitmap _previewImage;

		private int _numTilesWide;
		private float _tileWidth;
		private float _tileHeight;

		/// <summary>
		/// Indicates whether or not this object has been disposed.
		/// </summary>
		private bool _disposed;

		#endregion

		/// <summary>
		/// Initializes a new instance of <c>TilesetPreview</c>.
		/// </summary>
		/// <param name="tileset">The tileset to preview.</param>
		/// <param name="reductionFactor">The reduction factor.</param>
		public TilesetPreview(Tileset tileset, float reductionFactor)
		{
			// The tile size stays a float, so reduction factors that do not divide the tile size
			// evenly keep subpixel source rectangles.
			_tileWidth = tileset.TileWidth / reductionFactor;
			_tileHeight = tileset.TileHeight / reductionFactor;

			// The file is opened only long enough to build the scaled copy. The using block then
			// releases the original and its file handle.
			using (Bitmap original = (Bitmap)Image.FromFile(tileset.Filename))
			{
				// The column count comes from the unscaled width. For example, a 256-pixel-wide
				// image with 32-pixel tiles gives 8 columns, so tile 10 is at column 2, row 1.
				_numTilesWide = original.Width / tileset.TileWidth;
				// The preview is scaled with truncation. An image width that is not a multiple of
				// reductionFactor can lose its last partial pixel.
				_previewImage = new Bitmap(original, new Size((int)(original.Width / reductionFactor),
					(int)(original.Height / reductionFactor)));
			}
		}

		/// <summary>
		/// Draws the given tile at the given point.
		/// </summary>
		/// <param name="tileId">The tile to draw.</param>
		/// <param name="g">The target graphics object.</param>
		/// <param name="destination">The destination of the tile drawn.</param>
		public void DrawTile(ushort tileId, Graphics g, Point destination)
		{
			// The tile id is laid out row-major across the tileset. An id beyond the image maps to
			// a source rectangle outside it.
			int x = tileId % _numTilesWide;
			int y = tileId / _numTilesWide;
			g.DrawImage(_previewImage, destination.X, destination.Y,
				new RectangleF(x * _tileWidth, y * _tileHeight, _tileWidth, _tileHeight), GraphicsUnit.Pixel);
		}

		/// <summary>
		/// Draws the given tile at the given point.
		/// </summary>
		/// <param name="tileId">The tile to draw.</param>
		/// <param name="g">The target graphics object.</param>
		/// <param name="destination">The destination of the tile drawn.</param>
		public void DrawTile(ushort tileId, Graphics g, PointF destination)
		{
			// The modulo and the division happen in integer arithmetic before the conversion to
			// float, so the row and column stay whole numbers.
			float x = tileId % _numTilesWide;
			float y = tileId / _numTilesWide;
			g.DrawImage(_previewImage, destination.X, destination.Y,
				new RectangleF(x * _tileWidth, y * _tileHeight, _tileWidth, _tileHeight), GraphicsUnit.Pixel);
		}

		#region Dispose code

		/// <summary>
		/// Releases all resources owned by this object.
		/// </summary>
		~TilesetPreview()
		{
			this.Dispose(false);
		}

		/// <summary>
		/// Releases all resources owned by this object.
		/// </summary>
		public void Dispose()
		{
			this.Dispose(true);
		}

		/// <summary>
		/// Releases all resources owned by this object, if <c>disposing</c> is <c>true</c>.
		/// <c>disposing</c> should be <c>false</c> when called from a finalizer.
		/// </summary>
		protected void Dispose(bool disposing)
		{
			if (!_disposed)
			{
				if (disposing)
				{
					if (_previewImage != null)
						_previewImage.Dispose();
				}

				_previewImage = null;
				_disposed = true;
			}
		}

		#endregion
	}
}
