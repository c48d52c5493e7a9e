using System;

namespace MapEditor.FilterAttributes
{
	/// <summary>
	/// Specifies a name and category for filters.
	/// </summary>
	internal class DescriptionAttribute : Attribute
	{
		/// <summary>
		/// These are public readonly fields, fixed by the constructor, so attribute readers see
		/// exactly the constructor arguments.
		/// </summary>
		public readonly string Name;
		public readonly string Category;

		/// <summary>
		/// Initializes a new instance of <c>DescriptionAttribute</c>.
		/// </summary>
		/// <param name="name">The name of the filter.</param>
		/// <param name="category">The name of the filter category.</param>
		public DescriptionAttribute(string name, string category)
		{
			this.Name = name;
			this.Category = category;
		}
	}
}
