/*
 * Merges the layer at the given index into the layer at the previous index and removes the upper
 * one from the list. Apply keeps the removed layer object and a clone of the lower layer's tiles
 * taken before the merge. Revert reinserts that layer, swaps the clone back in and clears both
 * fields, so each Revert needs its own preceding Apply. An index below 1 makes both methods return
 * without doing anything.
 */
using MapEditor.EditStates;
using MapEditor.Document;

namespace MapEditor.Actions.Transforms
{
    class MergeLayerDownAction : IAction
    {
        private int _layerIndex;
        private Layer _sourceLayer;
        private TileBlock _destinationTiles;

        public MergeLayerDownAction(int layerIndex)
        {
            _layerIndex = layerIndex;
        }

        public void Apply(IEditContext context)
        {
            MapState mapState = context.GetEditState<MapState>("MapState");
            if (_layerIndex < 1)
            {
                return; // merge only possible if layer index is at least 1
            }
            int sourceLayerIndex = _layerIndex;
            int destinationLayerIndex = _layerIndex - 1;
            Layer sourceLayer = mapState.Map.Layers[sourceLayerIndex];
            Layer destinationLayer = mapState.Map.Layers[destinationLayerIndex];
            TileBlock sourceTiles = sourceLayer.Tiles;
            TileBlock destinationTiles = destinationLayer.Tiles;
            // The clone is taken before the loop writes into destinationTiles, so it holds the
            // lower layer as it was before the merge.
            _destinationTiles = destinationTiles.Clone();
            _sourceLayer = sourceLayer;

            // These ratios map lower-layer cells to upper-layer cells when the two layers use
            // different tile sizes. For example, 32-pixel destination tiles over 16-pixel source
            // tiles give 2.0, so destination column 3 reads source column 6.
            float tileCoordsMultWidth = (float)destinationLayer.TileWidth / sourceLayer.TileWidth;
            float tileCoordsMultHeight = (float)destinationLayer.TileHeight / sourceLayer.TileHeight;

            for (int y = 0; y < destinationTiles.Height; y++)
            {
                for (int x = 0; x < destinationTiles.Width; x++)
                {
                    Tile t = sourceTiles[(int)(x * tileCoordsMultWidth), (int)(y * tileCoordsMultHeight)];
                    // Empty source tiles leave the lower layer's tile in place.
                    if (t != Tile.Empty)
                    {
                        destinationTiles[x, y] = t;
                    }
                }
            }

            mapState.Map.Layers.RemoveAt(sourceLayerIndex);

            mapState.Invalidate(destinationLayerIndex, 0, 0, destinationTiles.Width, destinationTiles.Height);
        }

        public void Revert(IEditContext context)
        {
            MapState mapState = context.GetEditState<MapState>("MapState");

            if (_layerIndex < 1)
            {
                return;
            }

            // Reached when Revert runs without a preceding Apply, or twice in a row, because both
            // fields are cleared at the end.
            if (_sourceLayer == null || _destinationTiles == null)
            {
                throw new ActionNotAppliedException();
            }

            int sourceLayerIndex = _layerIndex;
            int destinationLayerIndex = _layerIndex - 1;
            // Inserting at the original index pushes the later layers back up, which restores the
            // layer order from before Apply.
            mapState.Map.Layers.Insert(sourceLayerIndex, _sourceLayer);
            mapState.Map.Layers[destinationLayerIndex].Tiles = _destinationTiles;
            mapState.Invalidate(destinationLayerIndex, 0, 0, _destinationTiles.Width, _destinationTiles.Height);
            _sourceLayer = null;
            _destinationTiles = null;
        }

        public override string ToString()
        {
            return "Merge Layer Down";
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
