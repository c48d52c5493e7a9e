using System;
using System.Drawing;

using Microsoft.DirectX.Direct3D;
using GFX;

namespace GFX.D3D
{
	/// <summary>
	/// Draws the grid outline as red line segments; must be drawn between BeginScene and EndScene.
	/// </summary>
	class Grid : IGrid, IDisposable
	{
		/// <summary>
		/// Vertices of the first buffer; each grid line takes two, and Draw makes a larger buffer
		/// when a grid has more lines.
		/// </summary>
		const int NumGridVertices = 500;

		//Holds info on direct3d stuff::
		Microsoft.DirectX.Direct3D.Device _device = null;

		VertexBuffer _vertexBuffer = null;

		CustomVertex.PositionColored[] _buffer = new CustomVertex.PositionColored[NumGridVertices];

		bool _disposed = false;

		public Grid(Microsoft.DirectX.Direct3D.Device device)
		{
			_device = device;
			
			// Create a vertex buffer.
			_vertexBuffer = new VertexBuffer(typeof (CustomVertex.PositionColored), 
				NumGridVertices, _device, Usage.Dynamic | Usage.WriteOnly, CustomVertex.PositionColored.Format,
				Pool.Default);
		}

		/// <summary>
		/// Call to render the grid on screen. The call must be made inside the BeginScene and EndScene
		/// functions
		/// </summary>
		/// <param name="x">X coordinate of grid, specified in pixels </param>
		/// <param name="y">Y coordinate of grid, specified in pixels</param>
		/// <param name="z">Z depth coordinate of grid, specified in pixels</param>
		/// <param name="width">Width of grid, specified in pixels </param>
		/// <param name="height">Height of grid, specified in pixels</param>
		/// <param name="cellWidth">Width of a grid square, specified in pixels</param>
		/// <param name="cellHeight">Height of a grid square, specified in pixels</param>
		public void Draw( float x, float y, float z, float width, float height, float cellWidth, float cellHeight )
		{
			int nextVertex = 0;
			int color = Color.Red.ToArgb();
			// At most two lines more than whole cells in each direction, two vertices each.
			int neededVertices = ((int)(height / cellHeight) + (int)(width / cellWidth) + 4) * 2;
			if (neededVertices > _buffer.Length)
				_buffer = new CustomVertex.PositionColored[neededVertices];
			
			// Runs one step past y + height so the closing edge gets a line; with height 64 and
			// cellHeight 32 lines sit at y, y+32 and y+64.
			for( float i=y; i< y + height + cellHeight; i+=cellHeight)
			{
				// Each line is a pair of consecutive vertices in the line list.
				_buffer[nextVertex++] = new CustomVertex.PositionColored(x, i, z, color);
				_buffer[nextVertex++] = new CustomVertex.PositionColored(x + width, i, z, color);
			}
			
			for( float i = x; i < x + width + cellWidth; i+=cellWidth )
			{
				_buffer[nextVertex++] = new CustomVertex.PositionColored(i, y, z, color);
				_buffer[nextVertex++] = new CustomVertex.PositionColored(i, y + height, z, color);
			}

			_device.VertexFormat = CustomVertex.PositionColored.Format;

			// Clears any texture left bound by sprite drawing so lines take only their vertex
			// colour.
			_device.SetTexture(0, null);

			// Two vertices per line, so the primitive count is half the vertices written.
			_device.DrawUserPrimitives(PrimitiveType.LineList, nextVertex/2, _buffer);
		}

		~Grid()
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
			if( !_disposed)
			{
				if( disposing )
				{
					// Only on explicit dispose; the finalizer must not touch other managed
					// objects.
					_vertexBuffer.Dispose();
				}

				_device =  null;
				_vertexBuffer = null;
				_disposed = true;
			}		
		}

		#endregion
	}
}
