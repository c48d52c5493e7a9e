/*
 * Asks the user for a density percentage, then paints the foreground tile selection into a random
 * subset of the selected layer's cells. The result is committed through the migrator as a single
 * PlaceTilesAction. Cancelling the dialog, or having no valid selected layer, ends the filter with
 * no change.
 */
using System;
using MapEditor.FilterAttributes;
using MapEditor.Actions;
using MapEditor.EditStates;
using MapEditor.Document;
using System.Windows.Forms;

namespace MapEditor.Filters
{
    [Description("Random Noise", "Render")]
    class RandomNoiseFilter : IFilter
    {
        public void Filter(IEditContext state)
        {
            MapState mapState = state.GetEditState<MapState>();
            PaletteState paletteState = state.GetEditState<PaletteState>();
            IMigrator migrator = state.GetEditService<IMigrator>("Migrator");

            int percentFill;
            using (RandomNoiseForm form = new RandomNoiseForm())
            {
                if (form.ShowDialog() == DialogResult.OK)
                {
                    percentFill = form.Density;
                }
                else
                {
                    return;
                }
            }

            // The layer is checked only after the dialog closes, so the user is prompted even when
            // nothing can be drawn.
            if (!mapState.IsSelectedLayerValid())
            {
                return;
            }

            TileBlock selectedLayer = mapState.Map.Layers[mapState.SelectedLayerIndex].Tiles;

            bool[,] mask = new bool[selectedLayer.Width, selectedLayer.Height];
            Random rand = new Random();
            for (int y = 0; y < selectedLayer.Height; y++)
            {
                for (int x = 0; x < selectedLayer.Width; x++)
                {
                    // Next(100) yields 0 to 99, so each cell is picked with a chance of
                    // percentFill in 100. A density of 30 marks about 30% of cells, 0 marks none,
                    // and 100 or more marks all of them.
                    if (rand.Next(100) < percentFill)
                    {
                        mask[x, y] = true;
                    }
                }
            }

            // The patch starts from the layer's own tiles, so only the masked cells change; it
            // covers the whole layer and is committed at origin 0, 0.
            TileBlock tiles = selectedLayer.Clone();
            paletteState.ForegroundTileSelection.FillArea(tiles, 0, 0, selectedLayer.Width, selectedLayer.Height, mask);
            PlaceTilesAction action = new PlaceTilesAction("Random Noise", mapState.SelectedLayerIndex, tiles, 0, 0);
            migrator.CommitAction(action);
        }
    }
}
