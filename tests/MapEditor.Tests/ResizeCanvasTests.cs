/*
 * Covers Map > Resize Canvas. The ResizeCanvas helper registers an answer for the dialog, giving a
 * size in pixels, an anchor and OK or Cancel, and then clicks the menu item. The tests check that
 * every layer is resized in its own tile units, that tiles shift according to the anchor, and that
 * the viewport limits, status bar and preview follow the new size. Undo and Redo must restore or
 * re-apply the whole change.
 */
using System.Windows.Forms;
using MapEditor.Dialogs;
using MapEditor.Document;
using MapEditor.EditStates;
using MapEditor.Preview;
using Xunit;

namespace MapEditor.Tests
{
    public class ResizeCanvasTests
    {
        /// <summary>Map > Resize Canvas, answering its dialog with the size and anchor.</summary>
        private static void ResizeCanvas(Editor editor, int width, int height, AnchorStyles anchor, DialogResult result)
        {
            // The answer is registered before the click that opens the dialog. Cancel must leave
            // the map untouched.
            Editor.Answer<ResizeMapCanvasForm>(form =>
            {
                MapSizeControl size = Editor.Get<MapSizeControl>(form, "_mapSizeControl");
                size.SelectedWidth = width;
                size.SelectedHeight = height;
                Editor.Get<AnchorControl>(form, "anchorControl1").SelectedAnchor = anchor;
                return result;
            });
            editor.Click("_mapResizeCanvasMenuItem");
        }

        [Fact]
        public void GrowingAnchoredBottomRightKeepsTheTilesInThatCorner()
        {
            using (Editor editor = new Editor(Editor.NewMap(1024, 1024)))
            {
                Tile a = editor.DefaultTile(1);
                // The Detail layer uses 16 px tiles, so on a 1024 px map it is 64 x 64 tiles while
                // Base is 32 x 32.
                editor.Map.Layers.Add(editor.Map.CreateLayer("Detail", 16, 16));
                TileBlock ground = editor.Map.Layers[0].Tiles;
                ground[0, 0] = a;
                ground[31, 31] = a;
                editor.Map.Layers[1].Tiles[63, 0] = a;

                ResizeCanvas(editor, 2048, 1536, AnchorStyles.Bottom | AnchorStyles.Right, DialogResult.Cancel);
                Assert.Equal(1024, editor.Map.Width);

                ResizeCanvas(editor, 2048, 1536, AnchorStyles.Bottom | AnchorStyles.Right, DialogResult.OK);
                TileBlock grown = editor.Map.Layers[0].Tiles, detail = editor.Map.Layers[1].Tiles;
                // In tile counts: 2048 / 32 = 64 and 1536 / 32 = 48 for Base, and 2048 / 16 = 128
                // and 1536 / 16 = 96 for Detail.
                Assert.Equal(new[] { 2048, 1536, 64, 48, 128, 96 }, new[] { editor.Map.Width, editor.Map.Height, grown.Width, grown.Height, detail.Width, detail.Height });
                // Anchoring bottom-right moves the tiles by the columns and rows added. Base gains
                // 32 and 16, so (0, 0) goes to (32, 16) and (31, 31) to (63, 47). Detail gains 64
                // and 32, so (63, 0) goes to (127, 32).
                Assert.Equal(new[] { a, a, a, Tile.Empty }, new[] { grown[32, 16], grown[63, 47], detail[127, 32], grown[0, 0] });
                // The scroll limit and the status bar must show the new pixel size right after the
                // resize.
                Assert.Equal(2048, editor.State<ViewportState>().MaxScrollX);
                Assert.StartsWith("Map size: 2048x1536 px", editor.Field<ToolStripStatusLabel>("_mapStatusLabel").Text);
                Assert.Equal(128, editor.Field<PreviewControl>("_previewControl").GetLayerPreview(0).Width);

                editor.Undo();
                Assert.Equal(new[] { 1024, 1024 }, new[] { editor.Map.Width, editor.Map.Height });
                // Undo restores the very same TileBlock object, not an equal copy, along with the
                // old scroll limit.
                Assert.Same(ground, editor.Map.Layers[0].Tiles);
                Assert.Equal(1024, editor.State<ViewportState>().MaxScrollY);
            }
        }

        [Fact]
        public void ShrinkingAroundTheCentreDropsTheTilesPastTheNewEdges()
        {
            // 2048 px is 64 x 64 tiles. Shrinking to 32 x 32 around the centre drops 16 tiles on
            // each side, so (16, 16) becomes (0, 0), (47, 47) becomes (31, 31), and b at (0, 0) is
            // cut off.
            using (Editor editor = new Editor(Editor.NewMap(2048, 2048)))
            {
                Tile a = editor.DefaultTile(1), b = editor.DefaultTile(2);
                TileBlock ground = editor.Map.Layers[0].Tiles;
                ground[0, 0] = b;
                ground[16, 16] = a;
                ground[47, 47] = a;

                ResizeCanvas(editor, 1024, 1024, AnchorStyles.None, DialogResult.OK);
                TileBlock shrunk = editor.Map.Layers[0].Tiles;
                Assert.Equal(new[] { 32, 32 }, new[] { shrunk.Width, shrunk.Height });
                Assert.Equal(new[] { a, a }, new[] { shrunk[0, 0], shrunk[31, 31] });

                // Redo must apply the crop again after Undo, leaving the shifted tile at (0, 0)
                // and the map 1024 px high.
                editor.Undo();
                editor.Redo();
                Assert.Equal(a, editor.Map.Layers[0].Tiles[0, 0]);
                Assert.Equal(1024, editor.Map.Height);
            }
        }
    }
}
