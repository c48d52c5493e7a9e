/*
 * Renders a grid of tiles as one indexed triangle list. Each tile becomes a textured quad whose
 * texture coordinates select one cell of the tileset image. Setting a tile marks the sheet dirty.
 * Update rebuilds the whole vertex and index buffers only while the sheet is dirty, and Draw
 * renders whatever the buffers last held, so changes show only after Update. Draw adds an offset
 * to the current world transform and restores it afterwards.
 */
using System;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace GFX.D3D
{
	internal class TileSheet : ITileSheet, IDisposable
	{
		private Microsoft.DirectX.Direct3D.Device _Device;

		private Microsoft.DirectX.Direct3D.IndexBuffer _Indices;
		private Microsoft.DirectX.Direct3D.VertexBuffer _Vertices;

		private Tileset _Tileset;
		private Tile[,] _Tiles;
		private int _Width;
		private int _Height;

		private bool _Disposed;
		private bool _NeedsUpdate = true;

		public TileSheet(DeviceUtility utility, int width, int height, string tilesetName, int tileWidth, int tileHeight)
		{
			_Device = utility.Device;

			_Tileset = new Tileset(utility.TextureManager, tilesetName, tileWidth, tileHeight);

			_Width = width;
			_Height = height;
			// New tiles start at their default value, which the Update call below reads right
			// away.
			_Tiles = new Tile[width, height];

			// _NeedsUpdate starts true, so the buffers are built and filled before the first Draw.
			Update();
		}

		public ITileset Tileset
		{
			get { return _Tileset; }
		}

		public Tile this[int x, int y]
		{
			get
			{
				if (x < 0 || x >= Width)
					throw new ArgumentOutOfRangeException("x");
				if (y < 0 || y >= Height)
					throw new ArgumentOutOfRangeException("y");

				return _Tiles[x, y];
			}
			set
			{
				if (x < 0 || x >= Width)
					throw new ArgumentOutOfRangeException("x");
				if (y < 0 || y >= Height)
					throw new ArgumentOutOfRangeException("y");

				// The index must name a tileset cell. For example, an 8 by 4 tileset allows 0 to
				// 31.
				if (value.TileIndex < 0 || value.TileIndex >= Tileset.Width * Tileset.Height)
					throw new ArgumentOutOfRangeException("value.TileIndex");

				_Tiles[x, y] = value;
				_NeedsUpdate = true;
			}
		}

		public bool NeedsUpdate
		{
			get { return _NeedsUpdate; }
		}

		public int Width
		{
			get { return _Width; }
		}

		public int Height
		{
			get { return _Height; }
		}

		public void Update()
		{
			if (NeedsUpdate)
			{
				// Every tile gets 4 vertices and 6 indices.
				int tileCount = Width * Height;
				int numVertices = tileCount * 4;
				int numIndices = tileCount * 6;

				// The buffers are created once, sized from the fixed grid dimensions. Later
				// updates overwrite them instead of reallocating.
				if (_Vertices == null)
					_Vertices = new VertexBuffer(typeof(CustomVertex.PositionTextured), numVertices, _Device, Usage.None, VertexFormats.Texture1 | VertexFormats.Position, Pool.Managed);
				if (_Indices == null)
					_Indices = new IndexBuffer(typeof(ushort), numIndices, _Device, Usage.None, Pool.Managed);

				CustomVertex.PositionTextured[] vertices = new CustomVertex.PositionTextured[numVertices];
				// Indices are 16-bit, so a sheet of more than 16384 tiles wraps the vertex
				// numbers; the position in the index array is an int.
				ushort[] indices = new ushort[numIndices];

				ushort vertex = 0;
				int index = 0;

				float twidth = Tileset.TileWidth;
				float theight = Tileset.TileHeight;
				// These fractions are the size of one tileset cell in texture coordinates, for
				// example 0.125 for 8 columns.
				float uvwidth = 1.0f / Tileset.Width;
				float uvheight = 1.0f / Tileset.Height;

				for (int y = 0; y < Height; y++)
				{
					for (int x = 0; x < Width; x++)
					{
						float xpos = x * twidth;
						float ypos = y * theight;
						// The tile index is read row by row across the tileset. With an 8 by 4
						// tileset, index 11 is column 3, row 1, so xuv = 0.375 and yuv = 0.25.
						float xuv = (float)(_Tiles[x, y].TileIndex % Tileset.Width) / Tileset.Width;
						float yuv = (float)(_Tiles[x, y].TileIndex / Tileset.Width) / Tileset.Height;

						// 0-------1
						// |	   |
						// |	   |
						// 3-------2
						vertices[vertex] = new CustomVertex.PositionTextured(xpos, ypos, 0, xuv, yuv); // 0
						vertices[vertex + 1] = new CustomVertex.PositionTextured(xpos + twidth, ypos, 0, xuv + uvwidth, yuv); // 1
						vertices[vertex + 2] = new CustomVertex.PositionTextured(xpos + twidth, ypos + theight, 0, xuv + uvwidth, yuv + uvheight); // 2
						vertices[vertex + 3] = new CustomVertex.PositionTextured(xpos, ypos + theight, 0, xuv, yuv + uvheight); // 3

						// face 1
						indices[index] = vertex;
						indices[index + 1] = (ushort)(vertex + 1);
						indices[index + 2] = (ushort)(vertex + 2);

						// face 2
						indices[index + 3] = vertex;
						indices[index + 4] = (ushort)(vertex + 2);
						indices[index + 5] = (ushort)(vertex + 3);

						vertex += 4; // every tile has 4 vertices
						index += 6; // every square has 2 triangles, or 6 indices
					}
				}

				// Both arrays are written in full from offset 0, replacing all previous contents.
				_Vertices.SetData(vertices, 0, LockFlags.None);
				_Indices.SetData(indices, 0, LockFlags.None);

				_NeedsUpdate = false;
			}
		}

		public void Draw(float x, float y, float z)
		{
			if (_Indices != null && _Vertices != null)
			{
				Matrix oldWorld = _Device.Transform.World;
				try
				{
					// The offset is combined with the world transform already set, so an existing
					// world translation such as a viewport pan still applies.
					_Device.Transform.World = oldWorld * Matrix.Translation(x, y, z);

					_Device.Indices = _Indices;
					_Device.SetStreamSource(0, _Vertices, 0);

					if (_Tileset != null)
						_Tileset.BindTexture();

					_Device.VertexFormat = VertexFormats.Texture1 | VertexFormats.Position;

					int tileCount = Width * Height;

					// Each tile adds four vertices and two triangles. A 10 by 10 sheet draws 400
					// vertices and 200 triangles.
					_Device.DrawIndexedPrimitives(PrimitiveType.TriangleList, 0, 0, tileCount * 4, 0, tileCount * 2);
				}
				finally
				{
					// Restoring in finally keeps the caller's world transform even if drawing
					// throws.
					_Device.Transform.World = oldWorld;
				}
			}
		}

		~TileSheet()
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
				// The tileset and both buffers are disposed only on an explicit Dispose; the
				// finalizer just clears the references.
				if (disposing)
				{
					if (_Tileset != null)
						_Tileset.Dispose();
					if (_Vertices != null)
						_Vertices.Dispose();
					if (_Indices != null)
						_Indices.Dispose();
				}
				_Tileset = null;
				_Vertices = null;
				_Indices = null;
				_Device = null;

				_Disposed = true;
			}
		}
		#endregion
	}
}
