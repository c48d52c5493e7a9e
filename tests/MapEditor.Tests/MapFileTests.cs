/*
 * Round-trips maps through the File menu's save and open commands and checks what the loaders
 * accept, convert or refuse. Each test instance gets its own temporary folder, created in the
 * constructor and deleted with its contents in Dispose, which xUnit calls after each test. Dialogs
 * are answered with a filename before the menu click, so the real load and save code runs against
 * real files in that folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using MapEditor.Document;
using MapEditor.EditStates;
using MapEditor.Filters;
using Xunit;

namespace MapEditor.Tests
{
    public class MapFileTests : IDisposable
    {
        /// <summary>
        /// A GUID in N format gives each test instance a folder name of its own.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        public MapFileTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        /// <summary>File > Open, with the open dialog answered by the file.</summary>
        private static void Open(Editor editor, string filename)
        {
            Editor.AnswerFile(editor.Field<OpenFileDialog>("_openMapDialog"), filename);
            editor.Click("_fileOpenMenuItem");
        }

        [Theory]
        [InlineData("town.damp")]
        [InlineData("town.dampz")]
        [InlineData("town.DAMP")]
        public void SaveAsThenOpenBringsTheMapBack(string name)
        {
            // Runs for the plain extension, the dampz extension and an upper-case extension, so
            // extension matching must ignore case.
            string filename = Path.Combine(_folder, name);
            using (Editor editor = new Editor(Editor.NewMap(1024, 512)))
            {
                Map map = editor.Map;
                // On a 1024 x 512 map, Base's 32 px tiles give 512 / 32 = 16 rows and Detail's 16
                // px tiles give 32 rows, which the heights check below expects. [63, 31] is
                // Detail's last cell.
                map.Layers.Add(map.CreateLayer("Detail", 16, 16));
                map.Layers[1].Visible = false;
                map.Layers[0].Tiles[3, 2] = editor.DefaultTile(7);
                map.Layers[1].Tiles[63, 31] = editor.DefaultTile(1);

                Editor.AnswerFile(editor.Field<SaveFileDialog>("_saveMapDialog"), filename);
                editor.Click("_fileSaveAsMenuItem");
                // Saving sets the window title to the file name without its extension.
                Assert.Equal("town - Valnonia Map Editor", editor.Form.Text);

                Open(editor, filename);
                Map opened = editor.Map;
                // Opening builds a new Map rather than reusing the one that was saved.
                Assert.NotSame(map, opened);
                Assert.Equal(new[] { 1024, 512 }, new[] { opened.Width, opened.Height });
                Assert.Equal(new[] { "Base", "Detail" }, opened.Layers.Select(l => l.Name));
                Assert.Equal(new[] { true, false }, opened.Layers.Select(l => l.Visible));
                Assert.Equal(new[] { 32, 16 }, opened.Layers.Select(l => l.TileWidth));
                Assert.Equal(new[] { 16, 32 }, opened.Layers.Select(l => l.Tiles.Height));
                Assert.Equal(map.Tilesets.Select(t => t.Name), opened.Tilesets.Select(t => t.Name));
                Assert.Equal(editor.DefaultTile(7), opened.Layers[0].Tiles[3, 2]);
                Assert.Equal(editor.DefaultTile(1), opened.Layers[1].Tiles[63, 31]);
                // Cells that were never painted come back as Tile.Empty.
                Assert.Equal(Tile.Empty, opened.Layers[1].Tiles[0, 0]);
                Assert.Equal("town - Valnonia Map Editor", editor.Form.Text);

                // File > Save writes to the same file again.
                opened.Layers[0].Tiles[0, 0] = editor.DefaultTile(2);
                // Save shows no dialog and writes to the file that was last opened.
                editor.Click("_fileSaveMenuItem");
                Open(editor, filename);
                Assert.Equal(editor.DefaultTile(2), editor.Map.Layers[0].Tiles[0, 0]);
            }
        }

        [Fact]
        public void AMapWithAFringeLayerOfItsOwnSizeOpensAgain()
        {
            string filename = Path.Combine(_folder, "fringe.damp");
            using (Editor editor = new Editor(Editor.NewMap(1024, 1040)))
            {
                editor.Map.Layers[0].Tiles[4, 4] = editor.DefaultTile(0);
                // The fringe filter adds a second layer whose size, 64 rows here, is its own
                // rather than Base's.
                new AutoFringeFilter().Filter(editor.Context);
                TileBlock fringe = editor.Map.Layers[1].Tiles;
                Assert.Equal(64, fringe.Height);

                // _saveMap is called directly, so no Save dialog is shown.
                editor.Call("_saveMap", filename);
                Open(editor, filename);

                TileBlock opened = editor.Map.Layers[1].Tiles;
                Assert.Equal(new[] { 64, 64 }, new[] { opened.Width, opened.Height });
                // [7, 8] is a cell the fringe filled, so matching it and checking it is not empty
                // shows that the fringe tiles were kept.
                Assert.Equal(fringe[7, 8], opened[7, 8]);
                Assert.NotEqual(Tile.Empty, opened[7, 8]);
            }
        }

        [Fact]
        public void AnOldToolkitMapLoadsItsLayersAndReportsWhatItSkipped()
        {
            string filename = Path.Combine(_folder, "area.data");
            using (BinaryWriter writer = new BinaryWriter(File.Create(filename)))
            {
                // The legacy file is written by hand. It holds a leading byte, the version, an
                // empty game name, fog and resource counts, a 64 x 64 size and two layers. Each
                // layer has a length-prefixed name and tileset name, a 2 x 2 size and four tiles.
                writer.Write((byte)0);
                writer.Write(1);            // version
                writer.Write((byte)0);      // game name length
                writer.Write(0);            // fog
                writer.Write(0);            // resources
                writer.Write(64);           // map width
                writer.Write(64);           // map height
                writer.Write(2);            // layers
                foreach (string tileset in new[] { "Grass", "Lava" })
                {
                    writer.Write(tileset + " layer");
                    writer.Write(tileset);
                    writer.Write(2);
                    writer.Write(2);
                    // Tiles go row by row, each followed by two zero bytes: 5 and 1024 fill row 0,
                    // and 0 and 3 fill row 1.
                    foreach (ushort tile in new ushort[] { 5, 1024, 0, 3 })
                    {
                        writer.Write(tile);
                        writer.Write((byte)0);
                        writer.Write((byte)0);
                    }
                }
            }

            using (Editor editor = new Editor(null))
            {
                XmlDocument legacy = new XmlDocument();
                // Only Grass gets a matching Legacy. tileset, so the Lava layer has nothing to
                // resolve to.
                legacy.LoadXml("<Tileset Name='Legacy.Grass' Filename='Tilesets/Default.png' TileWidth='32' TileHeight='32' />");
                editor.Field<GlobalTilesetTable>("_availableGlobalTilesets").GlobalTilesets.AddTileset(new Tileset(legacy));
                string warning = null;
                Editor.AnswerMessageBox(text => { warning = text; return DialogResult.OK; });
                Editor.AnswerFile(editor.Field<OpenFileDialog>("_openMapDialog"), filename);
                editor.Click("_fileOpenMenuItem");

                // The loader reports the skipped layer in one message box and still loads the
                // other layer.
                Assert.Equal("The following warnings were generated when loading the map:\r\nCouldn't find legacy tileset Lava for layer Lava layer. Layer skipped.\r\n", warning);
                Layer layer = editor.Map.Layers.Single();
                Assert.Equal("Grass layer", layer.Name);
                ushort grass = editor.Map.Tilesets["Legacy.Grass"];
                // Tiles are compared against the Legacy.Grass index. The stored 1024 comes back as
                // Tile.Empty, while 5, 0 and 3 keep their values.
                Assert.Equal(new[] { new Tile(grass, 5), Tile.Empty, new Tile(grass, 0), new Tile(grass, 3) },
                    new[] { layer.Tiles[0, 0], layer.Tiles[1, 0], layer.Tiles[0, 1], layer.Tiles[1, 1] });
            }
        }

        [Fact]
        public void FilesTheCodeDoesNotKnowAreRefused()
        {
            string wrongTag = Path.Combine(_folder, "tag.damp"), wrongVersion = Path.Combine(_folder, "version.damp"), image = Path.Combine(_folder, "map.png");
            File.WriteAllBytes(image, new byte[12]);
            File.WriteAllBytes(wrongTag, new byte[] { (byte)'N', (byte)'O', (byte)'T', (byte)'A', (byte)'M', (byte)'A', (byte)'P', 0, 2, 0, 0, 0 });
            File.WriteAllBytes(wrongVersion, new byte[] { (byte)'C', (byte)'H', (byte)'N', (byte)'K', (byte)'M', (byte)'A', (byte)'P', 0, 3, 0, 0, 0 });

            using (Editor editor = new Editor(Editor.NewMap(1024, 1024)))
            {
                Map map = editor.Map;
                // Each unknown file is refused by an exception with its own message, and the map
                // already open stays in place.
                Assert.Equal("Not a valid chunked map file.", Assert.Throws<Exception>(() => Open(editor, wrongTag)).Message);
                Assert.Equal("Not a recognised version.", Assert.Throws<Exception>(() => Open(editor, wrongVersion)).Message);
                Assert.Equal("Unrecognised map extension.", Assert.Throws<Exception>(() => Open(editor, image)).Message);
                // Saving to an unknown extension is refused as well.
                Assert.Equal("Unrecognised extension.", Assert.Throws<Exception>(() => editor.Call("_saveMap", image)).Message);
                Assert.Same(map, editor.Map);
            }
        }
    }
}
