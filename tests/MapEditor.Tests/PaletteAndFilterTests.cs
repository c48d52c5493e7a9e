/*
 * Drives the palette swatches, the tile picker and the Filter menu of an editor built around a
 * fresh 320 x 320 map, and checks the palette state, the map's layers and tilesets, and the undo
 * history. Private event handlers are called by name through reflection, and private controls are
 * read through the Editor helpers. A click that opens a dialog needs its answer registered first
 * with Editor.Answer. Picker has to run before PickTiles, because the picker form is only
 * reachable once the swatch has shown it. Every test disposes its editor.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MapEditor.Document;
using MapEditor.EditStates;
using MapEditor.Filters;
using MapEditor.TileSelections;
using Xunit;

namespace MapEditor.Tests
{
    /// <summary>The palette, the tile picker and the Filter menu, on a 320 x 320 map: a Base layer of 10 x 10 tiles of 32 px.</summary>
    public class PaletteAndFilterTests
    {
        private static void Invoke(object owner, string method, params object[] args)
        {
            // Only non-public instance methods are found. A misspelt name makes GetMethod return
            // null, so the test fails with a NullReferenceException instead of doing nothing.
            owner.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, args);
        }

        /// <summary>Clicks an entry of the Filter menu.</summary>
        private static void Filter(Editor editor, string category, string name)
        {
            // The menu is walked by display text. Single throws when an entry is missing or
            // appears twice, so a renamed entry fails the test rather than clicking the wrong
            // item.
            ToolStripMenuItem menu = editor.Field<ToolStripMenuItem>("_filterMenuItem");
            ToolStripMenuItem group = menu.DropDownItems.Cast<ToolStripMenuItem>().Single(i => i.Text == category);
            group.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == name).PerformClick();
        }

        private static void RandomNoise(Editor editor, int density)
        {
            // The answer is registered before the click that shows the dialog. It moves the
            // density track bar to the requested share (100 paints every cell, 50 about half) and
            // confirms with OK.
            Editor.Answer<RandomNoiseForm>(form => { Editor.Get<TrackBar>(form, "_densityTrackBar").Value = density; return DialogResult.OK; });
            Filter(editor, "Render", "Random Noise");
        }

        private static IEnumerable<Tile> All(TileBlock tiles)
        {
            // Walks the block row by row: index i maps to x = i % Width and y = i / Width, so in a
            // 10-wide block i = 23 is cell (3, 2). A block with no cells yields an empty sequence.
            return Enumerable.Range(0, tiles.Width * tiles.Height).Select(i => tiles[i % tiles.Width, i / tiles.Width]);
        }

        /// <summary>The foreground picker, shown as the foreground swatch's left click shows it.</summary>
        private static TileSelectForm Picker(Editor editor)
        {
            PaletteControl palette = editor.Field<PaletteControl>("_paletteControl");
            // A left release at (5, 5) on the foreground swatch shows the picker. A right release
            // sets the eraser instead, as the first test checks.
            Invoke(palette, "_foregroundTileSelection_MouseUp", palette, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            return Editor.Get<TileSelectForm>(palette, "_foregroundTileSelector");
        }

        /// <summary>Drags over the picker's tileset image from one tile to another.</summary>
        private static void PickTiles(TileSelectForm picker, int fromX, int fromY, int toX, int toY)
        {
            PictureBox image = Editor.Get<PictureBox>(picker, "_tilesetPictureBox");
            // Each point is 5 px inside a 32 px tileset tile, so tile (2, 1) is pressed at (69,
            // 37). The move and the release both use the end tile, which gives a single tile when
            // the start and end tiles are the same.
            Invoke(picker, "_tilesetPictureBox_MouseDown", image, new MouseEventArgs(MouseButtons.Left, 1, fromX * 32 + 5, fromY * 32 + 5, 0));
            Invoke(picker, "_tilesetPictureBox_MouseMove", image, new MouseEventArgs(MouseButtons.Left, 1, toX * 32 + 5, toY * 32 + 5, 0));
            Invoke(picker, "_tilesetPictureBox_MouseUp", image, new MouseEventArgs(MouseButtons.Left, 1, toX * 32 + 5, toY * 32 + 5, 0));
        }

        /// <summary>
        /// Setting the foreground selection redraws the swatch as one 32 x 32 tile. A right click
        /// swaps in the empty selection, which the swatch paints magenta.
        /// </summary>
        [Fact]
        public void TheSwatchesShowTheSelectionsAndARightClickSetsTheEraser()
        {
            using (Editor editor = new Editor(Editor.NewMap(320, 320)))
            {
                PaletteControl palette = editor.Field<PaletteControl>("_paletteControl");
                PictureBox foreground = Editor.Get<PictureBox>(palette, "_foregroundTileSelection");
                editor.State<PaletteState>().ForegroundTileSelection = new SingleTileSelection(editor.DefaultTile(3));
                Assert.Equal(new System.Drawing.Size(32, 32), foreground.BackgroundImage.Size);
                Assert.NotEqual(System.Drawing.Color.Magenta.ToArgb(), ((System.Drawing.Bitmap)foreground.BackgroundImage).GetPixel(5, 5).ToArgb());

                Invoke(palette, "_foregroundTileSelection_MouseUp", palette, new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0));
                Assert.IsType<EmptyTileSelection>(editor.State<PaletteState>().ForegroundTileSelection);
                Assert.Equal(System.Drawing.Color.Magenta.ToArgb(), ((System.Drawing.Bitmap)foreground.BackgroundImage).GetPixel(5, 5).ToArgb());

                // The picker opened by a left click afterwards must be visible.
                Assert.True(Picker(editor).Visible);
            }
        }

        [Fact]
        public void ThePickerSelectsATileOrABlockAndAddsItsTilesetToTheMap()
        {
            using (Editor editor = new Editor(Editor.NewMap(320, 320)))
            {
                TileSelectForm picker = Picker(editor);
                ComboBox tilesets = Editor.Get<ComboBox>(picker, "_tilesetComboBox");
                // Both the Default and Fringe tilesets are offered. They are sorted by name so
                // that the comparison does not depend on list order.
                Assert.Equal(new[] { "Default", "Fringe" }, tilesets.Items.Cast<Tileset>().Select(t => t.Name).OrderBy(n => n));
                tilesets.SelectedItem = tilesets.Items.Cast<Tileset>().Single(t => t.Name == "Default");
                // Choosing Default in the list does not add it to the map. The name still maps to
                // InvalidTilesetId until a tile is actually picked.
                Assert.Equal(TilesetTable.InvalidTilesetId, editor.Map.Tilesets["Default"]);

                PickTiles(picker, 2, 1, 2, 1);
                ushort local = editor.Map.Tilesets["Default"];
                Assert.NotEqual(TilesetTable.InvalidTilesetId, local);
                // Picking a tile gives the tileset a local id. Tile (2, 1) becomes id 10 = 1 * 8 +
                // 2, so the tileset is 8 tiles wide.
                Assert.Equal(new Tile(local, 10), ((SingleTileSelection)editor.State<PaletteState>().ForegroundTileSelection).SelectedTile);

                // A press on the last tile released below and right of the image picks the outlined tile.
                PickTiles(picker, 7, 3, 8, 4);
                // Id 31 = 3 * 8 + 7, the last tile of a 4-row tileset. The release at (8, 4) lies
                // past the image, and the outlined tile is picked.
                Assert.Equal(new Tile(local, 31), ((SingleTileSelection)editor.State<PaletteState>().ForegroundTileSelection).SelectedTile);

                PickTiles(picker, 0, 0, 2, 1);
                BlockTileSelection block = (BlockTileSelection)editor.State<PaletteState>().ForegroundTileSelection;
                // Dragging from (0, 0) to (2, 1) gives a 3 x 2 block. Its corners hold ids 0 and 2
                // on the top row and id 10 at (2, 1).
                Assert.Equal(new[] { new Tile(local, 0), new Tile(local, 2), new Tile(local, 10) }, new[] { block.Tiles[0, 0], block.Tiles[2, 0], block.Tiles[2, 1] });

                // Switching the fill mode to Random converts the block into a RandomTileSelection
                // that holds the same tiles in the same order.
                Editor.Get<ComboBox>(picker, "_fillModeComboBox").SelectedItem = "Random";
                RandomTileSelection random = (RandomTileSelection)editor.State<PaletteState>().ForegroundTileSelection;
                Assert.Equal(All(block.Tiles), All(random.Tiles));
            }
        }

        [Fact]
        public void RandomNoisePaintsTheForegroundIntoThatShareOfTheCells()
        {
            using (Editor editor = new Editor(Editor.NewMap(320, 320)))
            {
                Tile b = editor.DefaultTile(2);
                editor.State<PaletteState>().ForegroundTileSelection = new SingleTileSelection(b);
                RandomNoise(editor, 100);
                // A density of 100 puts the foreground tile into all 100 cells of the 10 x 10 Base
                // layer, and a single Undo clears them all again.
                Assert.True(All(editor.Map.Layers[0].Tiles).All(t => t == b));

                editor.Undo();
                Assert.True(All(editor.Map.Layers[0].Tiles).All(t => t == Tile.Empty));
            }
        }

        [Fact]
        public void RandomNoiseKeepsTheTilesItDoesNotPaint()
        {
            using (Editor editor = new Editor(Editor.NewMap(320, 320)))
            {
                Tile a = editor.DefaultTile(1), b = editor.DefaultTile(2);
                TileBlock tiles = editor.Map.Layers[0].Tiles;
                // Fills all 100 cells with a first, so any cell the noise skips keeps a and never
                // becomes empty.
                for (int i = 0; i < 100; i++)
                    tiles[i % 10, i / 10] = a;
                editor.State<PaletteState>().ForegroundTileSelection = new SingleTileSelection(b);

                RandomNoise(editor, 50);
                // Every cell ends up as a or b. The two Contains checks expect a density of 50 to
                // leave at least one of each.
                Assert.True(All(tiles).All(t => t == a || t == b));
                Assert.Contains(a, All(tiles));
                Assert.Contains(b, All(tiles));
            }
        }

        [Fact]
        public void AutoFringeAddsAFringeLayerAroundTheTilesThatNameOne()
        {
            using (Editor editor = new Editor(Editor.NewMap(320, 320)))
            {
                TileBlock tiles = editor.Map.Layers[0].Tiles;
                // Places a 3 x 3 square of Default tile 0 at tiles (3..5, 3..5). Tile 0 is the
                // tile that names a fringe set.
                for (int i = 0; i < 9; i++)
                    tiles[3 + i % 3, 3 + i / 3] = editor.DefaultTile(0);

                Filter(editor, "Render", "Auto Fringe");
                Layer fringe = editor.Map.Layers[1];
                // The new layer has 16 px tiles, so it is 320 / 16 = 20 tiles wide. Its name is
                // built from the source layer name and the tile size.
                Assert.Equal(new object[] { "Base Fringe 16x16", 16, 20 }, new object[] { fringe.Name, fringe.TileWidth, fringe.Tiles.Width });
                ushort local = editor.Map.Tilesets["Fringe"];
                // West edge (4) left of the square, north-west outer corner (0) diagonally out from it.
                Assert.Equal(new[] { new Tile(local, 4), new Tile(local, 4), new Tile(local, 0), Tile.Empty },
                    new[] { fringe.Tiles[5, 8], fringe.Tiles[5, 9], fringe.Tiles[5, 5], fringe.Tiles[8, 8] });

                editor.Undo();
                // One Undo removes the whole fringe layer, including its creation, leaving only
                // Base.
                Assert.Single(editor.Map.Layers);

                // A tileset written out as XML reads back with its fringe tiles.
                AutoFringeTiles saved = new Tileset(editor.Map.Tilesets[editor.Map.Tilesets["Default"]].SaveAsXml()).AutoFringeMap[0];
                Assert.Equal(new object[] { "Fringe", (ushort)4, (ushort)11 }, new object[] { saved.TilesetName, saved.WestOuterTileId, saved.SouthEastInnerTileId });
            }
        }

        [Fact]
        public void RandomDisperseScattersTheLayersOwnTilesAsOneAction()
        {
            using (Editor editor = new Editor(Editor.NewMap(320, 320)))
            {
                TileBlock tiles = editor.Map.Layers[0].Tiles;
                for (int i = 0; i < 100; i++)
                    tiles[i % 10, i / 10] = editor.DefaultTile((ushort)(i % 32));
                Tile[] before = All(tiles).ToArray();

                Filter(editor, "Distort", "Random Disperse");
                // After sorting by id the contents match: the filter only moves tiles around the
                // layer, neither adding nor dropping any.
                Assert.Equal(before.OrderBy(t => t.TileId), All(tiles).OrderBy(t => t.TileId));
                Assert.NotEqual(before, All(tiles));
                // The whole scatter is recorded as one undo action named after the filter, so one
                // Undo restores the exact layout.
                Assert.Equal("Random Disperse", editor.State<UndoHistoryState>().CurrentAction.ToString());

                editor.Undo();
                Assert.Equal(before, All(tiles));
            }
        }

        [Fact]
        public void TheFillModeRebuildsABlockOnlyInTheTilesetItWasPickedFrom()
        {
            using (Editor editor = new Editor(Editor.NewMap(320, 320)))
            {
                TileSelectForm picker = Picker(editor);
                ComboBox tilesets = Editor.Get<ComboBox>(picker, "_tilesetComboBox"), fillMode = Editor.Get<ComboBox>(picker, "_fillModeComboBox");
                tilesets.SelectedItem = tilesets.Items.Cast<Tileset>().Single(t => t.Name == "Default");
                PickTiles(picker, 0, 0, 2, 1);
                TileSelection picked = editor.State<PaletteState>().ForegroundTileSelection;

                // Changing the fill mode while a different tileset is shown in the list leaves the
                // same selection object in place, as Assert.Same checks.
                tilesets.SelectedItem = tilesets.Items.Cast<Tileset>().Single(t => t.Name == "Fringe");
                fillMode.SelectedItem = "Random";
                Assert.Same(picked, editor.State<PaletteState>().ForegroundTileSelection);

                tilesets.SelectedItem = tilesets.Items.Cast<Tileset>().Single(t => t.Name == "Default");
                fillMode.SelectedItem = "Block";
                // Back on Default, Block mode rebuilds a block with the same tiles in the same
                // order. The cast works because the Random switch was skipped.
                Assert.Equal(All(((BlockTileSelection)picked).Tiles), All(((BlockTileSelection)editor.State<PaletteState>().ForegroundTileSelection).Tiles));
            }
        }
    }
}
