using System;

namespace MapEditor.Document
{
	/// <summary>
	/// Represents a tile.
	/// </summary>
    public struct Tile
    {
		/// <summary>
		/// A value indicating that a particular <see cref="Tile"/> does not have a valid tileset.
		/// </summary>
		public const ushort InvalidTileset = UInt16.MaxValue;

		/// <summary>
		/// A value indicating that a particular <see cref="Tile"/> does not refer to a valid tile.
		/// </summary>
		public const ushort InvalidTile = UInt16.MaxValue;
		
		/// <summary>
		/// The tileset this tile is a part of.
		/// </summary>
        public ushort TilesetId;

		/// <summary>
		/// The tile index in the given tileset.
		/// </summary>
        public ushort TileId;

		/// <summary>
		/// Initializes a new instance of <see cref="Tile"/> with the given tileset and tile index.
		/// </summary>
		/// <param name="tilesetId">The tileset this tile is a part of.</param>
		/// <param name="tileId">The tile index in the given tileset.</param>
        public Tile(ushort tilesetId, ushort tileId)
        {
            TilesetId = tilesetId;
            TileId = tileId;
        }

		/// <summary>
		/// A value representing an empty tile. TileId and TilesetId are set to <see cref="Tile.InvalidTile"/>
		/// and <see cref="Tile.InvalidTileset"/>, respectively.
		/// </summary>
		public static Tile Empty = new Tile(InvalidTileset, InvalidTile);

		/// <summary>
		/// Returns a value indicating whether the given object is equal to this one.
		/// </summary>
		/// <param name="obj">The object to compare with this one.</param>
		/// <returns><c>true</c> if the given object is a <see cref="Tile"/> and its TilesetId and
		/// TileId matches that of this object's; otherwise, <c>false</c>.</returns>
		public override bool Equals(object obj)
		{
			// A boxed Tile of another struct type, or null, returns false here before the cast.
			if (!(obj is Tile))
				return false;

			return ((Tile)obj == this);
		}

		/// <summary>
		/// Returns a value indicating whether the specified tiles are equal.
		/// </summary>
		/// <param name="a">The first tile to compare.</param>
		/// <param name="b">The second tile to compare.</param>
		/// <returns><c>true</c> if a and b's TileId and TilesetId match; otherwise, <c>false</c>.</returns>
		public static bool operator ==(Tile a, Tile b)
		{
			// Both ids must match. A tile with only one id set to UInt16.MaxValue is therefore not
			// equal to Empty.
			return a.TileId == b.TileId && a.TilesetId == b.TilesetId;
		}

		/// <summary>
		/// Returns a value indicating whether the specified tiles are not equal.
		/// </summary>
		/// <param name="a">The first tile to compare.</param>
		/// <param name="b">The second tile to compare.</param>
		/// <returns><c>true</c> if a and b's TileId or TilesetId differ; otherwise, <c>false</c>.</returns>
		public static bool operator !=(Tile a, Tile b)
		{
			return !(a == b);
		}

		/// <summary>
		/// Returns a hash code for this tile.
		/// </summary>
		/// <returns>A hash code for this tile.</returns>
		public override int GetHashCode()
		{
			// The hash is a sum, so swapped pairs such as (1,2) and (2,1) collide; this affects
			// only hashing speed, not equality.
			return this.TileId.GetHashCode() + this.TilesetId.GetHashCode();
		}

    }
}
