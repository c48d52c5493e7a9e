/*
 * Tests the tools on a 1024 x 1024 map whose Base layer is 32 x 32 tiles. Input goes through the
 * Editor helpers: Drag sends map-pixel points with a mouse button, Key presses a shortcut, and
 * SelectTool picks a tool by name. WithPalette sets a foreground and a background tile, which the
 * left and right buttons use respectively. The tests check the painted tiles, the undo actions
 * recorded and what a single Undo reverts, and they cover strokes and clicks outside the layer.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MapEditor.Document;
using MapEditor.EditStates;
using MapEditor.TileSelections;
using MapEditor.Tools;
using Xunit;
using D3D = Microsoft.DirectX.Direct3D;

namespace MapEditor.Tests
{
    /// <summary>The tools on a 1024 x 1024 map whose Base layer has 32 px tiles; tile (x, y) has its centre at map pixel (32x + 16, 32y + 16).</summary>
    public class ToolTests
    {
        /// <summary>
        /// Gives a tile's centre in map pixels, for example C(5) = 176.
        /// </summary>
        private static int C(int tile) { return tile * 32 + 16; }

        /// <summary>
        /// The caller owns the returned editor and disposes it. The two out tiles are Default tiles
        /// 1 and 2.
        /// </summary>
        private static Editor WithPalette(out Tile foreground, out Tile background)
        {
            Editor editor = new Editor(Editor.NewMap(1024, 1024));
            foreground = editor.DefaultTile(1);
            background = editor.DefaultTile(2);
            editor.State<PaletteState>().ForegroundTileSelection = new SingleTileSelection(foreground);
            editor.State<PaletteState>().BackgroundTileSelection = new SingleTileSelection(background);
            return editor;
        }

        private static TileBlock Tiles(Editor editor) { return editor.Map.Layers[0].Tiles; }

        [Fact]
        public void PencilPaintsEachStrokeWithTheBrushAsOneAction()
        {
            Tile a, b;
            using (Editor editor = WithPalette(out a, out b))
            {
                // The first control in the options box is the Pencil's, since Pencil is the tool
                // selected at start.
                PencilToolOptions options = (PencilToolOptions)editor.Field<GroupBox>("_toolOptionsGroupBox").Controls[0];
                Editor.Get<ComboBox>(options, "_brushShapeComboBox").SelectedItem = "Square";
                Editor.Get<TrackBar>(options, "_brushSizeTrackBar").Value = 3;

                editor.Drag(MouseButtons.Left, C(5), C(5), C(8), C(5));
                editor.Drag(MouseButtons.Right, C(20), C(20));

                TileBlock tiles = Tiles(editor);
                // A 3 x 3 square brush dragged from tile 5 to tile 8 along row 5 covers x 4..9 and
                // y 4..6, so (3, 5) and (10, 5) stay empty.
                Assert.Equal(new[] { Tile.Empty, a, a, a, Tile.Empty }, new[] { tiles[3, 5], tiles[4, 4], tiles[9, 6], tiles[6, 5], tiles[10, 5] });
                // A right click at (20, 20) stamps the background tile over 19..21, leaving (22,
                // 20) empty.
                Assert.Equal(new[] { b, b, Tile.Empty }, new[] { tiles[19, 19], tiles[21, 21], tiles[22, 20] });
                // Each press-to-release stroke is one undo action. Undo therefore removes only the
                // right-click stroke.
                Assert.Equal(2, editor.State<UndoHistoryState>().ActionCount);

                editor.Undo();
                Assert.Equal(new[] { Tile.Empty, a }, new[] { tiles[20, 20], tiles[6, 5] });
            }
        }

        [Fact]
        public void FillFloodsTheConnectedAreaOfTheClickedTile()
        {
            Tile a, b;
            using (Editor editor = WithPalette(out a, out b))
            {
                TileBlock tiles = Tiles(editor);
                // A column of b at x = 10 splits the layer into two separate empty areas.
                for (int y = 0; y < tiles.Height; y++)
                    tiles[10, y] = b;
                editor.Key(Keys.F);

                editor.Drag(MouseButtons.Left, C(2), C(2));
                // The left fill from (2, 2) stops at the wall and covers x 0..9 with a, leaving
                // the wall and everything east of it unchanged.
                Assert.Equal(new[] { a, a, b, Tile.Empty }, new[] { tiles[0, 0], tiles[9, 31], tiles[10, 5], tiles[11, 5] });

                // The right fill from (20, 30) floods only the empty area at x 11..31 with b.
                editor.Drag(MouseButtons.Right, C(20), C(30));
                Assert.Equal(new[] { b, b, a }, new[] { tiles[11, 0], tiles[31, 31], tiles[9, 0] });

                editor.Undo();
                Assert.Equal(Tile.Empty, tiles[31, 31]);
            }
        }

        [Fact]
        public void EyedropperPicksTheTileUnderTheCursor()
        {
            Tile a, b;
            using (Editor editor = WithPalette(out a, out b))
            {
                Tiles(editor)[3, 3] = b;
                editor.SelectTool("Eyedropper");

                // The left click copies b from (3, 3) into the foreground. The right click on the
                // empty (4, 4) sets the background to the empty selection.
                editor.Drag(MouseButtons.Left, C(3), C(3));
                editor.Drag(MouseButtons.Right, C(4), C(4));

                PaletteState palette = editor.State<PaletteState>();
                Assert.Equal(b, ((SingleTileSelection)palette.ForegroundTileSelection).SelectedTile);
                Assert.IsType<EmptyTileSelection>(palette.BackgroundTileSelection);
            }
        }

        [Fact]
        public void ClearLayerFillsTheWholeLayer()
        {
            Tile a, b;
            using (Editor editor = WithPalette(out a, out b))
            {
                TileBlock tiles = Tiles(editor);
                tiles[7, 7] = b;
                editor.SelectTool("Clear Layer");

                editor.Drag(MouseButtons.Left, C(1), C(1));
                // A left click anywhere fills all 32 * 32 cells with the foreground tile,
                // overwriting the b at (7, 7).
                Assert.True(Enumerable.Range(0, 32 * 32).All(i => tiles[i % 32, i / 32] == a));

                editor.Undo();
                Assert.Equal(new[] { b, Tile.Empty }, new[] { tiles[7, 7], tiles[0, 0] });

                editor.Drag(MouseButtons.Right, C(1), C(1));
                // The right button fills the whole layer with the background tile.
                Assert.Equal(new[] { b, b }, new[] { tiles[7, 7], tiles[0, 0] });
            }
        }

        [Fact]
        public void HandDragsTheViewAndTheMiddleButtonLendsIt()
        {
            Tile a, b;
            using (Editor editor = WithPalette(out a, out b))
            {
                ViewportState viewport = editor.State<ViewportState>();
                // The middle button uses the hand without switching tools. Moving from (300, 300)
                // to (200, 250) scrolls by the opposite of the movement, giving (100, 50), and
                // records no undo action.
                editor.Drag(MouseButtons.Middle, 300, 300, 200, 250);
                Assert.Equal(new Point(100, 50), viewport.Scroll);
                Assert.Equal("Pencil", editor.Field<ToolsToolStrip>("_toolsToolStrip").SelectedToolName);
                Assert.Equal(0, editor.State<UndoHistoryState>().ActionCount);

                editor.Key(Keys.H);
                editor.Drag(MouseButtons.Left, 300, 300, 310, 330);
                // After H selects the hand, a left drag of (+10, +30) takes the scroll from (100,
                // 50) to (90, 20).
                Assert.Equal(new Point(90, 20), viewport.Scroll);
            }
        }

        [Fact]
        public void TileStampPlacesTheBlockCentredAndTheRightButtonErases()
        {
            Tile a, b;
            using (Editor editor = WithPalette(out a, out b))
            {
                // A 3 x 2 block of the tileset's tiles 0, 1, 2 over 8, 9, 10.
                TileBlock block = new TileBlock(3, 2);
                for (int i = 0; i < 6; i++)
                    block[i % 3, i / 3] = editor.DefaultTile((ushort)(i % 3 + i / 3 * 8));
                editor.State<PaletteState>().ForegroundTileSelection = new BlockTileSelection(block, 32, 32);
                editor.Key(Keys.T);
                TileBlock tiles = Tiles(editor);
                tiles[12, 10] = a;

                editor.Drag(MouseButtons.Left, C(10), C(10));
                // Centred on (10, 10), the 3 x 2 block has its top-left at (9, 9) and covers x
                // 9..11, y 9..10. The a at (12, 10) and the cell at (8, 9) lie outside and are
                // untouched.
                Assert.Equal(new[] { block[0, 0], block[2, 1], a, Tile.Empty }, new[] { tiles[9, 9], tiles[11, 10], tiles[12, 10], tiles[8, 9] });

                // The right button empties the same footprint and leaves the neighbouring a in
                // place.
                editor.Drag(MouseButtons.Right, C(10), C(10));
                Assert.Equal(new[] { Tile.Empty, Tile.Empty, a }, new[] { tiles[9, 9], tiles[11, 10], tiles[12, 10] });

                editor.Undo();
                Assert.Equal(block[2, 1], tiles[11, 10]);
            }
        }

        [Fact]
        public void SelectionSelectsARectangleOfTilesDrawnOverTheMap()
        {
            using (Editor editor = new Editor(Editor.NewMap(1024, 1024)))
            {
                editor.Key(Keys.S);
                // S selects the selection tool. Dragging from tile (2, 2) to (4, 3) selects 3 x 2
                // = 6 tiles.
                editor.Drag(MouseButtons.Left, C(2), C(2), C(4), C(3));

                TileBlock selection = editor.State<SelectionState>().GetSelectionForTileSize(32, 32);
                Assert.Equal(6, Enumerable.Range(0, 32 * 32).Count(i => selection[i % 32, i / 32] != Tile.Empty));
                Assert.NotEqual(Tile.Empty, selection[4, 3]);
                D3D.Device device = MainWindowTests.Direct3D(editor.Field<DocumentView.ViewportControl>("_viewportControl").GFXDevice);
                // Each selected tile is drawn as one quad of 4 vertices with the Selection.dds
                // texture, so 6 * 4 vertices.
                Assert.Equal(6 * 4, device.Draws.Where(d => d.Texture != null && d.Texture.Filename == "Selection.dds").Sum(d => d.Vertices.Length));

                // A right click clears the selection, after which no selection block is returned
                // for 32 px tiles.
                editor.Drag(MouseButtons.Right, C(2), C(2));
                Assert.Null(editor.State<SelectionState>().GetSelectionForTileSize(32, 32));
            }
        }

        [Fact]
        public void APencilStrokeOutsideTheLayerChangesNothingAndThePencilKeepsWorking()
        {
            Tile a, b;
            using (Editor editor = WithPalette(out a, out b))
            {
                // A stroke lying wholly at negative coordinates paints nothing and records no
                // action, and the next stroke still paints.
                editor.Drag(MouseButtons.Left, -300, -300, -200, -250);
                Assert.Equal(0, editor.State<UndoHistoryState>().ActionCount);

                editor.Drag(MouseButtons.Left, C(5), C(5));
                Assert.Equal(a, Tiles(editor)[5, 5]);
            }
        }

        [Fact]
        public void AFillClickOutsideTheLayerChangesNothing()
        {
            Tile a, b;
            using (Editor editor = WithPalette(out a, out b))
            {
                editor.Key(Keys.F);
                // x = 2000 lies past the 1024 px layer, so the fill finds no start tile and
                // records no action.
                editor.Drag(MouseButtons.Left, 2000, C(3));
                Assert.Equal(0, editor.State<UndoHistoryState>().ActionCount);
            }
        }
    }
}
