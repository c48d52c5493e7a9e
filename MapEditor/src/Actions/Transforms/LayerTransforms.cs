/*
 * Mirrors a layer's tile grid in place along either axis, swapping cells in pairs from the outer
 * edges towards the middle of the block the layer holds.
 */
using MapEditor.Document;

namespace MapEditor.Actions.Transforms {
    internal class LayerTransforms {
        public static void FlipLayerVertical (Layer layer) {
            TileBlock tileBlock = layer.Tiles;

            // The bound y < Height - y stops after the top half. For Height 5, rows 0, 1 and 2
            // run, and row 2 swaps with itself; running row 3 would undo the swap made for row 1.
            for (int y = 0; y < tileBlock.Height - y; ++y) {
                for (int x = 0; x < tileBlock.Width; ++x) {
                    Tile tmp = tileBlock[x, y];
                    tileBlock[x, y] = tileBlock[x, tileBlock.Height - y - 1];
                    tileBlock[x, tileBlock.Height - y - 1] = tmp;
                }
            }
        }

        public static void FlipLayerHorizontal (Layer layer) {
            TileBlock tileBlock = layer.Tiles;

            for (int y = 0; y < tileBlock.Height; ++y) {
                // The same half-way bound applies to columns. For Width 4, only columns 0 and 1
                // run, swapping with columns 3 and 2.
                for (int x = 0; x < tileBlock.Width - x; ++x) {
                    Tile tmp = tileBlock[x, y];
                    tileBlock[x, y] = tileBlock[tileBlock.Width - x - 1, y];
                    tileBlock[tileBlock.Width - x - 1, y] = tmp;
                }
            }
        }
    }
}
