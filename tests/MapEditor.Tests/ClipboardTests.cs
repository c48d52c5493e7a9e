/*
 * Tests the editor's clipboard through its menu items and toolbar buttons. Each test fills and
 * selects a 3 x 2 block of tiles by dragging the Selection tool, then copies or cuts it and pastes
 * it with a click of the paste tool. The tests check where the paste lands, that each step undoes
 * as one action, and that pasting into a new layer adds that layer first. They also check that a
 * paste into another map uses that map's own tileset ids, and that loading a map ends a pending
 * paste.
 */
using System.Linq;
using System.Windows.Forms;
using MapEditor.Document;
using MapEditor.EditStates;
using MapEditor.Tools;
using Xunit;

namespace MapEditor.Tests
{
    /// <summary>Copy, Cut and Paste on a 1024 x 1024 map with a Base layer of 32 px tiles; tile (x, y) has its centre at map pixel (32x + 16, 32y + 16).</summary>
    public class ClipboardTests
    {
        /// <summary>
        /// Gives the pixel at the centre of a tile along one axis: C(2) = 2 * 32 + 16 = 80.
        /// </summary>
        private static int C(int tile) { return tile * 32 + 16; }

        /// <summary>A map with tiles 1 to 6 in the 3 x 2 block at (2, 2), selected with the Selection tool.</summary>
        private static Editor WithSelection(out Tile[] block)
        {
            // Index i runs row by row over the block: i % 3 is the column offset and i / 3 the row
            // offset, so tiles 1 to 3 fill row 2 and tiles 4 to 6 fill row 3.
            Editor editor = new Editor(Editor.NewMap(1024, 1024));
            block = new Tile[6];
            for (int i = 0; i < 6; i++)
                editor.Map.Layers[0].Tiles[2 + i % 3, 2 + i / 3] = block[i] = editor.DefaultTile((ushort)(i + 1));
            editor.SelectTool("Selection");
            // Dragging from the centre of tile (2, 2) to the centre of tile (4, 3) selects exactly
            // the 3 x 2 block.
            editor.Drag(MouseButtons.Left, C(2), C(2), C(4), C(3));
            return editor;
        }

        /// <summary>
        /// Reads the block in the same order WithSelection wrote it, so Assert.Equal compares tile
        /// by tile.
        /// </summary>
        private static Tile[] Block(TileBlock tiles, int left, int top)
        {
            Tile[] block = new Tile[6];
            for (int i = 0; i < 6; i++)
                block[i] = tiles[left + i % 3, top + i / 3];
            return block;
        }

        [Fact]
        public void CopyThenPasteIntoTheSelectedLayerPlacesTheBlockWhereClicked()
        {
            Tile[] block;
            using (Editor editor = WithSelection(out block))
            {
                editor.Click("_editCopyMenuItem");
                editor.Click("_editPasteIntoSelectedLayerMenuItem");
                Assert.IsType<PasteClipboardTool>(editor.Field<ToolsToolStrip>("_toolsToolStrip").SelectedTool);

                // A click on tile (10, 10) puts the block's top-left corner at (9, 9), so the
                // block covers columns 9 to 11 and rows 9 to 10.
                editor.Drag(MouseButtons.Left, C(10), C(10));
                TileBlock tiles = editor.Map.Layers[0].Tiles;
                Assert.Equal(block, Block(tiles, 9, 9));
                // Copying leaves the source tiles in place, and after the paste the Selection tool
                // is active again.
                Assert.Equal(block, Block(tiles, 2, 2));
                Assert.Equal("Selection", editor.Field<ToolsToolStrip>("_toolsToolStrip").SelectedToolName);

                editor.Undo();
                // A single undo removes the whole paste.
                Assert.Equal(Tile.Empty, tiles[9, 9]);
            }
        }

        [Fact]
        public void CutEmptiesTheSelectedTilesAsOneAction()
        {
            Tile[] block;
            using (Editor editor = WithSelection(out block))
            {
                editor.Click("_editCutButton");
                TileBlock tiles = editor.Map.Layers[0].Tiles;
                Assert.All(Block(tiles, 2, 2), t => Assert.Equal(Tile.Empty, t));

                // One undo brings back all six tiles, so the cut was recorded as one action.
                editor.Undo();
                Assert.Equal(block, Block(tiles, 2, 2));

                // The cut tiles are still on the clipboard, and this time the paste is started
                // from the toolbar button.
                editor.Click("_editPasteIntoSelectedLayerButtonItem");
                editor.Drag(MouseButtons.Left, C(20), C(20));
                Assert.Equal(block, Block(tiles, 19, 19));
            }
        }

        [Fact]
        public void PasteIntoANewLayerAddsALayerOfTheClipboardsTileSizeFirst()
        {
            Tile[] block;
            using (Editor editor = WithSelection(out block))
            {
                editor.Click("_editCopyButton");
                editor.Click("_editPasteIntoNewLayerMenuItem");
                // The new layer is added at index 1 and becomes the selected layer before the
                // paste is placed.
                Assert.Equal(1, editor.State<MapState>().SelectedLayerIndex);

                editor.Drag(MouseButtons.Left, C(10), C(10));
                Layer pasted = editor.Map.Layers[1];
                Assert.Equal(32, pasted.TileWidth);
                Assert.Equal(block, Block(pasted.Tiles, 9, 9));

                // Two undos are needed: the first removes the paste and the second removes the
                // added layer.
                editor.Undo();
                editor.Undo();
                Assert.Single(editor.Map.Layers);
            }
        }

        [Fact]
        public void APasteIntoAnotherMapPutsDownTheSameTilesetsTiles()
        {
            Tile[] block;
            using (Editor editor = WithSelection(out block))
            {
                editor.Click("_editCopyMenuItem");

                // The next map lists Fringe first, so its own id for Default differs.
                TilesetTable global = editor.Field<GlobalTilesetTable>("_availableGlobalTilesets").GlobalTilesets;
                Map next = Editor.NewMap(1024, 1024);
                next.Tilesets.AddTileset(global[global["Fringe"]]);
                editor.Call("_setupEditState", next);

                editor.Click("_editPasteIntoSelectedLayerMenuItem");
                editor.Drag(MouseButtons.Left, C(10), C(10));
                ushort local = next.Tilesets["Default"];
                // Tiles (9, 9) and (11, 10) are the block's first and last tiles, with tile ids 1
                // and 6 under the next map's own id for Default.
                Assert.Equal(new[] { new Tile(local, 1), new Tile(local, 6) }, new[] { next.Layers[0].Tiles[9, 9], next.Layers[0].Tiles[11, 10] });
            }

            // Tilesets that the global table lacks stay without a global id.
            TilesetTableState tilesets = new TilesetTableState(new TilesetTable()) { LocalTilesets = new TilesetTable() };
            tilesets.LocalTilesets.AddTileset(new Tileset("Grass", 32, 32));
            tilesets.LocalTilesets.AddTileset(new Tileset("Lava", 32, 32));
            Assert.Equal(TilesetTable.InvalidTilesetId, tilesets.GetGlobalIdFromLocalId(1));
        }

        [Fact]
        public void SettingUpAMapEndsAPendingPaste()
        {
            Tile[] block;
            using (Editor editor = WithSelection(out block))
            {
                editor.Click("_editCopyMenuItem");
                editor.Click("_editPasteIntoSelectedLayerMenuItem");
                // The map is set up while the paste tool is still waiting for its click.
                editor.Call("_setupEditState", Editor.NewMap(1024, 1024));

                ToolsToolStrip tools = editor.Field<ToolsToolStrip>("_toolsToolStrip");
                // Every tool button is enabled again and Fill can be selected, so the pending
                // paste no longer holds the tool strip.
                Assert.All(tools.Items.Cast<ToolStripItem>(), button => Assert.True(button.Enabled));
                editor.SelectTool("Fill");
                Assert.IsType<FillTool>(tools.SelectedTool);
            }
        }
    }
}
