using System;
using MapEditor.Actions;
using MapEditor.Document;
using MapEditor.EditStates;
using MapEditor.FilterAttributes;

namespace MapEditor.Filters {
    /// <summary>
    /// Registered as a "Distort" filter. Scatters the selected layer's tiles: each cell swaps with a
    /// random neighbour within one tile, so the layer keeps the same tiles.
    /// </summary>
    [DescriptionAttribute("Random Disperse", "Distort")]
    internal class RandomDisperseFilter : IFilter {
        public void Filter(IEditContext state) {
            MapState mapState = state.GetEditState<MapState>();
            if (!mapState.IsSelectedLayerValid()) {
                return;
            }

            TileBlock tiles = mapState.Map.Layers[mapState.SelectedLayerIndex].Tiles.Clone();
            Random rand = new Random();
            for (int y = 0; y < tiles.Height; y++) {
                for (int x = 0; x < tiles.Width; x++) {
                    // The neighbour is clipped to the layer, so edge cells swap inwards or stay.
                    int neighbourX = Math.Min(Math.Max(x + rand.Next(-1, 2), 0), tiles.Width - 1);
                    int neighbourY = Math.Min(Math.Max(y + rand.Next(-1, 2), 0), tiles.Height - 1);
                    Tile tile = tiles[x, y];
                    tiles[x, y] = tiles[neighbourX, neighbourY];
                    tiles[neighbourX, neighbourY] = tile;
                }
            }

            state.GetEditService<IMigrator>("Migrator").CommitAction(new PlaceTilesAction("Random Disperse", mapState.SelectedLayerIndex, tiles, 0, 0));
        }
    }
}
