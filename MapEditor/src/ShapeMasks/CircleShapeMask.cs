namespace MapEditor.ShapeMasks
{
	/// <summary>
	/// Represents a circular shape mask.
	/// </summary>
	internal class CircleShapeMask : IShapeMask
	{
		/// <summary>
		/// Creates a shape mask.
		/// </summary>
		/// <param name="size">The size of the shape mask.</param>
		/// <param name="maskWidth">The width of the returned shape mask.</param>
		/// <param name="maskHeight">The height of the returned shape mask.</param>
		/// <returns>An array indicating the brush mask. Empty (transparent) spots are described with
		/// the value <c>false</c>; non-empty spots are described with the value <c>true</c>.</returns>
		public bool[,] GetBrushMask(int size, out int maskWidth, out int maskHeight)
		{
			// Size is equal to the diameter
			int radius = size / 2;
			// The mask always has an odd side length so there is a centre cell. For example, size
			// 6 or 7 gives radius 3 and a 7×7 mask.
			maskWidth = maskHeight = radius * 2 + 1;

			bool[,] mask = new bool[maskWidth, maskHeight];

			// The array is already false after allocation; this loop only makes the initial state
			// explicit.
			for (int x2 = 0; x2 < maskHeight; ++x2)
			{
				for (int y2 = 0; y2 < maskWidth; ++y2)
				{
					mask[x2, y2] = false;
				}
			}

			// This is the midpoint circle decision variable. A negative value keeps y, otherwise y
			// steps inward, and each step traces one octant.
			int d = 3 - 2 * radius;
			int x = 0, y = radius;
			// The loop stops where x passes y. The eight-way symmetry in the helpers covers the
			// rest of the circle.
			for (; x <= y; ++x)
			{
				_fillCirclePoints(mask, radius, x, y);
				if (d < 0)
				{
					d = d + 4 * x + 6;
				}
				else
				{
					d = d + 4 * (x - y) + 10;
					--y;
				}
			}

			return mask;
		}

		/// <summary>
		/// Creates an outline shape mask.
		/// </summary>
		/// <param name="size">The size of the shape mask.</param>
		/// <param name="maskWidth">The width of the returned shape mask.</param>
		/// <param name="maskHeight">The height of the returned shape mask.</param>
		/// <returns>An array indicating the brush mask. Empty (transparent) spots are described with
		/// the value <c>false</c>; non-empty spots are described with the value <c>true</c>.</returns>
		public bool[,] GetBrushMaskOutline(int size, out int maskWidth, out int maskHeight)
		{
			// Size is equal to the diameter
			int radius = size / 2;
			maskWidth = maskHeight = radius * 2 + 1;

			bool[,] mask = new bool[maskWidth, maskHeight];

			for (int x2 = 0; x2 < maskHeight; ++x2)
			{
				for (int y2 = 0; y2 < maskWidth; ++y2)
				{
					mask[x2, y2] = false;
				}
			}

			int d = 3 - 2 * radius;
			int x = 0, y = radius;
			for (; x <= y; ++x)
			{
				_plotCirclePoints(mask, radius, x, y);
				if (d < 0)
				{
					d = d + 4 * x + 6;
				}
				else
				{
					d = d + 4 * (x - y) + 10;
					--y;
				}
			}

			return mask;
		}

		/// <summary>
		/// Fills the horizontal scan lines between the symmetric points of the circle.
		/// </summary>
		private static void _fillCirclePoints(bool[,] mask, int radius, int x, int y)
		{
			// Four scan lines per step fill both octant pairs. Overlapping rows are harmless
			// because the cells are only ever set to true.
			_fillHorizontalScanLine(mask, radius - x, radius + x, radius + y);
			_fillHorizontalScanLine(mask, radius - x, radius + x, radius - y);
			_fillHorizontalScanLine(mask, radius - y, radius + y, radius + x);
			_fillHorizontalScanLine(mask, radius - y, radius + y, radius - x);
		}

		private static void _plotCirclePoints(bool[,] mask, int radius, int x, int y)
		{
			// All indices stay within 0 to 2·radius because x and y never exceed the radius.
			mask[radius - x, radius + y] = true;
			mask[radius - x, radius - y] = true;
			mask[radius + x, radius + y] = true;
			mask[radius + x, radius - y] = true;
			mask[radius - y, radius + x] = true;
			mask[radius - y, radius - x] = true;
			mask[radius + y, radius + x] = true;
			mask[radius + y, radius - x] = true;
		}

		/// <summary>
		/// Both ends are inclusive, so a line from radius−x to radius+x covers 2x+1 cells.
		/// </summary>
		private static void _fillHorizontalScanLine(bool[,] mask, int left, int right, int y)
		{
			for (int x = left; x <= right; ++x)
			{
				mask[x, y] = true;
			}
		}
	}
}
