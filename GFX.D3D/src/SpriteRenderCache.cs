/*
 * Batches sprite draws by texture. Each texture id gets its own bucket, created on first use, and
 * all buckets share one index buffer that describes two triangles per quad. WriteSprite adds a
 * sprite and draws its bucket at once when the bucket fills. Flush turns on alpha blending and
 * draws every bucket that holds sprites.
 */
using System.Collections.Generic;
using Microsoft.DirectX.Direct3D;

namespace GFX.D3D
{
	class SpriteRenderCache : System.IDisposable
	{
		private Microsoft.DirectX.Direct3D.Device _Device = null;

		private TextureManager _TextureManager = null;

		private Dictionary<int, SpriteRenderBucket> _Buckets = new Dictionary<int, SpriteRenderBucket>();

		private IndexBuffer _Indices;

		private bool _Disposed = false;

		public SpriteRenderCache(Microsoft.DirectX.Direct3D.Device device, TextureManager manager)
		{
			_Device = device;
			_TextureManager = manager;

			// Six indices per sprite cover its two triangles; the largest vertex index, 3999, fits
			// in a ushort.
			int indexCount = SpriteRenderBucket.MaxSprites * 6;

			_Indices = new IndexBuffer(typeof(ushort), indexCount, device, 0, Pool.Managed);

			ushort[] indexData = new ushort[indexCount]; 

			for(int i = 0; i < SpriteRenderBucket.MaxSprites; i++)
			{
				// For sprite i=2 this writes 8, 9, 10, 8, 10, 11.
				indexData[i*6+0] = (ushort)(i*4); 
				indexData[i*6+1] = (ushort)(i*4 + 1);
				indexData[i*6+2] = (ushort)(i*4 + 2);
			
				indexData[i*6+3] = (ushort)(i*4);
				indexData[i*6+4] = (ushort)(i*4 + 2);
				indexData[i*6+5] = (ushort)(i*4 + 3); 
			}
			
			_Indices.SetData(indexData, 0, 0);
		}


        public void WriteSprite(float x, float y, float z, float width, float height, int textureId, 
												float u, float v, float texFrameWidth, float texFrameHeight )
		{
			if( !_Buckets.ContainsKey(textureId))
			{
				_Buckets.Add(textureId, new SpriteRenderBucket(_Device));
			}

			if(!_Buckets[textureId].WriteSprite(x, y, z, width, height, u, v, texFrameWidth, texFrameHeight))
			{
				// A full bucket is drawn here with its own texture and emptied so later sprites
				// still fit; the shared index buffer is set first because the bucket's Draw relies
				// on it.
				_Device.Indices = _Indices;
				_TextureManager.BindTexture(textureId);
				_Buckets[textureId].Draw();
			}
		}

		public void Flush()
		{
			_Device.Indices = _Indices;
			// The result is source colour times its alpha plus destination colour times one minus
			// that alpha.
			_Device.RenderState.AlphaBlendEnable = true;
			_Device.RenderState.SourceBlend = Blend.SourceAlpha;
			_Device.RenderState.DestinationBlend = Blend.InvSourceAlpha;

			// Buckets stay in the dictionary after drawing; Draw only resets their write position.
			foreach( KeyValuePair<int, SpriteRenderBucket> bucketPair in _Buckets)
			{
				if( !bucketPair.Value.IsEmpty)
				{
					_TextureManager.BindTexture(bucketPair.Key);
					bucketPair.Value.Draw();
				}
			}
		}

		#region IDisposable Members

		~SpriteRenderCache()
		{
			Dispose(false);
		}

		public void Dispose()
		{
			Dispose(true);
		}

		protected void Dispose(bool disposing)
		{
			if( !_Disposed )
			{
				if( disposing )
				{
					foreach(KeyValuePair<int, SpriteRenderBucket> bucketPair in _Buckets)
					{
						bucketPair.Value.Dispose();
					}
					
					if(_Indices != null)
					{
						_Indices.Dispose();
					}
				}

				_Buckets = null;
				_Indices = null;
				_Device = null;
				_TextureManager = null;
				
				_Disposed = true;
			}
		}

		#endregion
	}
}
