using System;

namespace MapEditor.EditStates
{
	/// <summary>
	/// Provides data for the <see cref="MapState.MapInvalidated"/> event.
	/// </summary>
	internal class MapInvalidatedEventArgs
	{
		/// <summary>
		/// The index of the layer that was invalidated. <see cref="Int32.MaxValue"/> when the entire map must be invalidated.
		/// </summary>
		public readonly int LayerIndex;

		/// <summary>
		/// The x-coordinate of the left edge of the invalidated area in layer coordinates. This value is
		/// ignored when <see cref="LayerIndex"/> is <see cref="Int32.MaxValue"/>.
		/// </summary>
		public readonly int Left;

		/// <summary>
		/// The y-coordinate of the top edge of the invalidated area in layer coordinates. This value is
		/// ignored when <see cref="LayerIndex"/> is <see cref="Int32.MaxValue"/>.
		/// </summary>
		public readonly int Top;

		/// <summary>
		/// The width of the invalidated area. This value is ignored when
		/// <see cref="LayerIndex"/> is <see cref="Int32.MaxValue"/>.
		/// </summary>
		public readonly int Width;

		/// <summary>
		/// The height of the invaldiated area. This value is ignored when
		/// <see cref="LayerIndex"/> is <see cref="Int32.MaxValue"/>.
		/// </summary>
		public readonly int Height;

		/// <summary>
		/// Initializes a new instance of <c>MapInvalidatedEventArgs</c> to represent a 
		/// total invaldiation.
		/// </summary>
		public MapInvalidatedEventArgs()
		{
			// Int32.MaxValue is reserved as the whole-map marker, so a real layer index must never
			// take this value or it would be read as a global invalidation.
			this.LayerIndex = Int32.MaxValue;
			// The area fields are zeroed only to give them a defined value; consumers ignore them
			// when IsGlobalInvalidate returns true.
			this.Left = this.Top = this.Width = this.Height = 0;
		}

		/// <summary>
		/// Initializes a new instance of <c>MapInvalidatedEventArgs</c>.
		/// </summary>
		public MapInvalidatedEventArgs(int layer, int left, int top, int width, int height)
		{
			this.LayerIndex = layer;
			this.Left = left;
			this.Top = top;
			this.Width = width;
			this.Height = height;
		}

		/// <summary>
		/// Returns a value indicating whether or not this object represents an invalidation
		/// of the entire map.
		/// </summary>
		/// <returns><c>true</c> if the entire map was invalidated; otherwise, <c>false</c>.</returns>
		public bool IsGlobalInvalidate()
		{
			// This is the only test for a global invalidation; handlers must check it before using
			// LayerIndex as a list index.
			return this.LayerIndex == Int32.MaxValue;
		}

		/// <summary>
		/// One shared instance serves every global invalidation. This is possible because all its
		/// fields are readonly.
		/// </summary>
		public static MapInvalidatedEventArgs GlobalInvalidate = new MapInvalidatedEventArgs();
	}
}
