/*
 * Loads textures from files and shares them by filename. Each file gets one Direct3D texture and
 * an id counted from 1. Opening it again raises a reference count, and closing lowers it,
 * releasing the texture at zero. Two dictionaries, filename to id and id to entry, are kept in
 * step by OpenTexture and CloseTexture. GetTextureSize, CloseTexture and BindTexture ignore
 * unknown ids.
 */
using System;
using System.Drawing;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using GFX;

namespace GFX.D3D
{
	internal class TextureManager : IDisposable
	{
		class Texture
		{
			public String Filename;
			public Microsoft.DirectX.Direct3D.Texture D3DTexture;
			public int RefCount;
		}

		private Microsoft.DirectX.Direct3D.Device _Device;

		private bool _Disposed;
		private int _NextTextureId = 1;
		private System.Collections.Generic.Dictionary<String, int> _TextureFilenames = new System.Collections.Generic.Dictionary<String, int>();
		private System.Collections.Generic.Dictionary<int, Texture> _Textures = new System.Collections.Generic.Dictionary<int, Texture>();

		public TextureManager(Microsoft.DirectX.Direct3D.Device device)
		{
			_Device = device;
		}

		public int OpenTexture(string filename)
		{
			if (_TextureFilenames.ContainsKey(filename))
			{
				int id = _TextureFilenames[filename];
				// A repeated filename reuses the loaded texture; the file is not read again.
				_Textures[id].RefCount++;
				return id;
			}
			else
			{
				Texture texture = new Texture();
				texture.Filename = filename;
				// Width and height of 0 take the size from the file, with one mip level in the
				// managed pool. Magenta pixels are color-keyed to transparent.
				texture.D3DTexture = TextureLoader.FromFile(_Device, filename, 0, 0, 1, Usage.None, Format.Unknown,
					Pool.Managed, Filter.None, Filter.None, System.Drawing.Color.Magenta.ToArgb());
				texture.RefCount++;

				int id = _NextTextureId;
				_NextTextureId++;

				_Textures[id] = texture;
				_TextureFilenames[filename] = id;

				return id;
			}
		}

		public Size GetTextureSize(int textureId)
		{
			if (!_Textures.ContainsKey(textureId))
				return Size.Empty;

			// The size comes from the top surface, and the using block releases that surface
			// reference.
			using (Surface surface = _Textures[textureId].D3DTexture.GetSurfaceLevel(0))
			{
				SurfaceDescription desc = surface.Description;
				return new Size(desc.Width, desc.Height);
			}
		}

		public void CloseTexture(int textureId)
		{
			if (_Textures.ContainsKey(textureId))
			{
				_Textures[textureId].RefCount--;

				// The entry is removed from both maps, so a later OpenTexture of the same file
				// loads it again under a new id.
				if (_Textures[textureId].RefCount <= 0)
				{
					_TextureFilenames.Remove(_Textures[textureId].Filename);
					// Disposed here, since the manager's own disposal no longer sees it.
					_Textures[textureId].D3DTexture.Dispose();
					_Textures.Remove(textureId);
				}
			}
		}

		public void BindTexture(int textureId)
		{
			if (_Textures.ContainsKey(textureId))
				_Device.SetTexture(0, _Textures[textureId].D3DTexture);
		}

		~TextureManager()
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
					// Only textures still open at this point are disposed here.
					foreach (Texture texture in _Textures.Values)
					{
						texture.D3DTexture.Dispose();
					}
				}
				_Textures = null;
				_TextureFilenames = null;

				_Disposed = true;
			}
		}
		#endregion
	}
}
