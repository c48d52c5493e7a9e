/*
 * Copies a rectangular block of tiles into one layer of the map in an undoable way. Apply clips
 * the block to the layer, saves each tile it will overwrite into a backup block, writes the new
 * tiles and invalidates the changed rectangle. Revert recomputes the same clip and writes the
 * saved tiles back, so it must follow an Apply on a layer of unchanged size.
 */
using MapEditor.Document;
using MapEditor.EditStates;

namespace MapEditor.Actions
{
    internal class PlaceTilesAction : IAction
    {
        #region Construction

        /// <summary>
        /// The backup covers the whole block, but only the part that lands on the layer is ever
        /// filled.
        /// </summary>
        public PlaceTilesAction(string actionDescription, int layerIndex, TileBlock tiles, int destinationX, int destinationY)
        {
            _actionDescription = actionDescription;
            _layerIndex = layerIndex;
            _destinationX = destinationX;
            _destinationY = destinationY;
            _tiles = tiles;
            _tilesBackup = new TileBlock(tiles.Width, tiles.Height);
        }

        #endregion
        #region IAction Members

        public void Apply(IEditContext context)
        {
            MapState mapState = context.GetEditState<MapState>();
            // The layer is found by index on each call, so the action works on whichever layer
            // holds that index when it runs.
            Layer layer = mapState.Map.Layers[_layerIndex];
            TileBlock tiles = layer.Tiles;

            // Edges are clamped to the layer, then shifted back into block coordinates by
            // subtracting the destination. For example, destination x -2, block width 5 and layer
            // width 10 give layer columns 0 to 2, taken from block columns 2 to 4.
            int clampedDestinationX = _destinationX < 0 ? 0 : _destinationX;
            int clampedDestinationY = _destinationY < 0 ? 0 : _destinationY;

            int clampedRightX = (_destinationX + _tiles.Width) > tiles.Width ? tiles.Width : _destinationX + _tiles.Width;
            int clampedBottomY = (_destinationY + _tiles.Height) > tiles.Height ? tiles.Height : _destinationY + _tiles.Height;

            int adjustedStartX = clampedDestinationX - _destinationX;
            int adjustedStartY = clampedDestinationY - _destinationY;

            int adjustedRightX = clampedRightX - _destinationX;
            int adjustedBottomY = clampedBottomY - _destinationY;


            // A block that lies wholly off the layer gives an empty range and copies nothing.
            for (int block_y = adjustedStartY; block_y < adjustedBottomY; ++block_y)
            {
                for (int block_x = adjustedStartX; block_x < adjustedRightX; ++block_x)
                {
                    // Saving must come before the write below, since both address the same layer
                    // cell.
                    _tilesBackup[block_x, block_y] = tiles[block_x + _destinationX, block_y + _destinationY];
                    tiles[block_x + _destinationX, block_y + _destinationY] = _tiles[block_x, block_y];
                }
            }

            // The invalidated rectangle is the clipped area in layer coordinates; destination x 8
            // with block width 5 on a 10-wide layer gives column 8 and width 2.
            mapState.Invalidate(_layerIndex, clampedDestinationX, clampedDestinationY, clampedRightX - clampedDestinationX, clampedBottomY - clampedDestinationY);
        }

        #endregion
        #region IAction Members

        public void Revert(IEditContext context)
        {
            MapState mapState = context.GetEditState<MapState>();
            Layer layer = mapState.Map.Layers[_layerIndex];
            TileBlock tiles = layer.Tiles;

            int clampedDestinationX = _destinationX < 0 ? 0 : _destinationX;
            int clampedDestinationY = _destinationY < 0 ? 0 : _destinationY;

            int clampedRightX = (_destinationX + _tiles.Width) > tiles.Width ? tiles.Width : _destinationX + _tiles.Width;
            int clampedBottomY = (_destinationY + _tiles.Height) > tiles.Height ? tiles.Height : _destinationY + _tiles.Height;

            int adjustedStartX = clampedDestinationX - _destinationX;
            int adjustedStartY = clampedDestinationY - _destinationY;

            int adjustedRightX = clampedRightX - _destinationX;
            int adjustedBottomY = clampedBottomY - _destinationY;


            for (int block_y = adjustedStartY; block_y < adjustedBottomY; ++block_y)
            {
                for (int block_x = adjustedStartX; block_x < adjustedRightX; ++block_x)
                {
                    tiles[block_x + _destinationX, block_y + _destinationY] = _tilesBackup[block_x, block_y];
                }
            }

            mapState.Invalidate(_layerIndex, clampedDestinationX, clampedDestinationY, clampedRightX - clampedDestinationX, clampedBottomY - clampedDestinationY);
        }

        #endregion



        #region Fields

        private int _layerIndex;
        private int _destinationX;
        private int _destinationY;
        private TileBlock _tiles;
        private TileBlock _tilesBackup;
        private string _actionDescription = string.Empty;

        #endregion

        public override string ToString()
        {
            return _actionDescription;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
