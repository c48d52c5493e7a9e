/*
 * Holds a fixed set of tile ids from one named tileset. There are eight outer ids, one for each
 * corner and each side, and four inner ids, one for each corner only. The constructor copies its
 * thirteen arguments straight into readonly fields, so nothing changes after construction. No
 * check is made on the name or on any id.
 */
namespace MapEditor.Document
{
    public class AutoFringeTiles
    {
        /// <summary>
        /// Name of the tileset the ids belong to. Every id is a ushort, so each one lies between 0
        /// and 65535.
        /// </summary>
        public readonly string TilesetName;
        public readonly ushort NorthWestOuterTileId;
        public readonly ushort NorthEastOuterTileId;
        public readonly ushort SouthWestOuterTileId;
        public readonly ushort SouthEastOuterTileId;
        public readonly ushort WestOuterTileId;
        public readonly ushort EastOuterTileId;
        public readonly ushort NorthOuterTileId;
        public readonly ushort SouthOuterTileId;
        /// <summary>
        /// The inner set has corners only; it has no side ids, unlike the outer set above.
        /// </summary>
        public readonly ushort NorthWestInnerTileId;
        public readonly ushort NorthEastInnerTileId;
        public readonly ushort SouthWestInnerTileId;
        public readonly ushort SouthEastInnerTileId;

        public AutoFringeTiles(
            string tilesetName,
            ushort northWestOuterTileId,
            ushort northEastOuterTileId,
            ushort southWestOuterTileId,
            ushort southEastOuterTileId,
            ushort westOuterTileId,
            ushort eastOuterTileId,
            ushort northOuterTileId,
            ushort southOuterTileId,
            ushort northWestInnerTileId,
            ushort northEastInnerTileId,
            ushort southWestInnerTileId,
            ushort southEastInnerTileId)
        {
            this.TilesetName = tilesetName;
            this.NorthWestOuterTileId = northWestOuterTileId;
            this.NorthEastOuterTileId = northEastOuterTileId;
            this.SouthWestOuterTileId = southWestOuterTileId;
            this.SouthEastOuterTileId = southEastOuterTileId;
            this.WestOuterTileId = westOuterTileId;
            this.EastOuterTileId = eastOuterTileId;
            this.NorthOuterTileId = northOuterTileId;
            this.SouthOuterTileId = southOuterTileId;
            this.NorthWestInnerTileId = northWestInnerTileId;
            this.NorthEastInnerTileId = northEastInnerTileId;
            this.SouthWestInnerTileId = southWestInnerTileId;
            this.SouthEastInnerTileId = southEastInnerTileId;
        }

    }
}
