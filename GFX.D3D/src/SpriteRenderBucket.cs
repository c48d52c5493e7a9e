/*
 * Collects textured quads for one texture in a CPU array and draws them as one batch. Each
 * WriteSprite appends four corner vertices. Draw uploads the array into a dynamic vertex buffer
 * and draws it with the index buffer the caller has already set on the device, then empties the
 * bucket. IsFull tells the caller when it must draw before writing more.
 */
using Microsoft.DirectX.Direct3D;

namespace GFX.D3D
{
	class SpriteRenderBucket : System.IDisposable
	{
		public const int MaxSprites = 1000;

		Microsoft.DirectX.Direct3D.Device _Device = null;

		VertexBuffer _VertexBuffer = null;

		CustomVertex.PositionTextured[] _Vertices = null;

		/// <summary>
		/// Index of the next free vertex slot; it grows by four per sprite, so it is always four
		/// times the number of sprites held.
		/// </summary>
		int _WritePosition = 0;

		public bool IsEmpty
		{
			get{ return _WritePosition == 0; }
		}
		
		public bool IsFull
		{
			get{ return _WritePosition == 4 * MaxSprites; } 
		}
		
		private bool _Disposed = false;

		public SpriteRenderBucket( Microsoft.DirectX.Direct3D.Device device )
		{
			_Device = device;

			_VertexBuffer = new VertexBuffer(typeof (CustomVertex.PositionTextured), 
				MaxSprites * 4, _Device, Usage.Dynamic | Usage.WriteOnly, CustomVertex.PositionTextured.Format,
				Pool.Default);

			// A Created event from the buffer empties the bucket; the direct call sets the same
			// start state once.
			_VertexBuffer.Created += new System.EventHandler(_VertexBuffer_Created);
			_VertexBuffer_Created(_VertexBuffer, System.EventArgs.Empty);

			_Vertices = new CustomVertex.PositionTextured[MaxSprites*4];
		}

		private void _VertexBuffer_Created(object sender, System.EventArgs e)
		{
			_WritePosition = 0;
		}

		/// <returns>true if added to bucket successfully. If return false, Bucket is full and cannot add any additional sprites</returns>
		public bool WriteSprite(float x, float y, float z, float width, float height, 
												float u, float v, float texFrameWidth, float texFrameHeight )
		{
			// Corners go in the order (x,y), (x+w,y), (x+w,y+h), (x,y+h), which the shared 0-1-2
			// and 0-2-3 index pattern splits into two triangles.
			_Vertices[_WritePosition] = new CustomVertex.PositionTextured(x, y, z, u, v);
			_Vertices[_WritePosition+1] = new CustomVertex.PositionTextured(x + width, y, z, u + texFrameWidth, v);
			_Vertices[_WritePosition+2] = new CustomVertex.PositionTextured(x + width, y + height, z, u + texFrameWidth, v + texFrameHeight);
			_Vertices[_WritePosition+3] = new CustomVertex.PositionTextured(x, y + height, z, u, v + texFrameHeight);
			
			_WritePosition += 4;

			// Returns false right after the sprite that fills the last slot; the caller must draw
			// before the next write, because this method does not check the array bounds.
			return !IsFull;
		}

		public void Draw()
		{
			_VertexBuffer.SetData(_Vertices, 0, LockFlags.Discard);
			_Device.SetStreamSource(0, _VertexBuffer, 0);
			_Device.VertexFormat = CustomVertex.PositionTextured.Format;
			
			// Two triangles per sprite: with 3 sprites, _WritePosition is 12, so 12 vertices and 6
			// triangles are drawn.
			_Device.DrawIndexedPrimitives(PrimitiveType.TriangleList, 0, 0, _WritePosition, 0, _WritePosition/2);

			_WritePosition = 0;
		}

		#region IDisposable Members
		~SpriteRenderBucket()
		{
			Dispose(false);
		}

		public void Dispose()
		{
			Dispose(true);
		}

		protected void Dispose(bool disposing)
		{
			if( !_Disposed)
			{
				if( disposing )
				{
					if(_VertexBuffer != null)
					{
						_VertexBuffer.Dispose();
					}
				}
				
				_VertexBuffer =  null;
				_Device = null;
				_Vertices = null;
				_Disposed = true;
			}		
		}
		#endregion
	}
}
