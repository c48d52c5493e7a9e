/*
 * Loads a tileset image as a texture through the texture manager and reports the image's size in
 * whole tiles. The bitmap is opened only to measure it. The texture id is what later binding and
 * disposal use.
 */
using System;
using System.Drawing;

namespace GFX.D3D
{
	class Tileset : ITileset, IDisposable
	{
		TextureManager _Textures = null;
		int _TextureId = 0;

		public int TextureId
		{
			get{ return _TextureId; }
		}

		int _Width = 0;

		int _Height = 0;

		int _TileWidth = 0;

		int _TileHeight = 0;

		bool _Disposed = false;

		public Tileset(TextureManager textureManager, string tilesetName, int tileWidth, int tileHeight)
		{
			_Textures = textureManager;
			_TileWidth = tileWidth;
			_TileHeight = tileHeight;
			using( Bitmap tilesetBitmap = Bitmap.FromFile(tilesetName) as Bitmap)
			{
				// Integer division drops partial tiles: a 100-pixel-wide image with 32-pixel tiles
				// gives 3 columns.
				_Width = tilesetBitmap.Width / TileWidth;
				_Height = tilesetBitmap.Height / TileHeight;
			}
			_TextureId = _Textures.OpenTexture(tilesetName);
		}

		public void BindTexture()
		{
			_Textures.BindTexture(_TextureId);
		}

		public int TileWidth
		{
			get{ return _TileWidth; }
		}

		public int TileHeight
		{
			get{ return _TileHeight; }
		}

		public int Width
		{
			get{ return _Width; }
		}

		public int Height
		{
			get{ return _Height; }
		}

		~Tileset()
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
			if( !_Disposed )
			{
				// The texture is released only on an explicit Dispose; the finalizer path just
				// clears the fields. An id of 0 leaves nothing to close.
				if( disposing )
				{
					if(_TextureId != 0)
					{
						_Textures.CloseTexture(_TextureId);
					}
				}

				//Clear Unmanaged Resources here:
				_TextureId = 0;

				_Textures = null;
				
				_Disposed = true;
			}
		}
		#endregion
	}
}
