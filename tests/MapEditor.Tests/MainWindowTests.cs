/*
 * Checks the main window's startup contents and its File, View and Help commands by driving
 * private menu items and dialogs through the Editor harness. Tests that need no map start the
 * editor with null, and the rest pass a fresh map. The Direct3D device behind the viewport is
 * reached through reflection, so tests can inspect the draw calls the viewport sent to it.
 */
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MapEditor.Dialogs;
using MapEditor.EditStates;
using MapEditor.Tools;
using Xunit;
using D3D = Microsoft.DirectX.Direct3D;

namespace MapEditor.Tests
{
    public class MainWindowTests
    {
        /// <summary>The Direct3D stand-in's device behind the viewport's GFX device.</summary>
        internal static D3D.Device Direct3D(GFX.IDevice device)
        {
            // Reads the GFX device's private _Utility field and then that object's Device
            // property. The argument must therefore be a GFX.D3D.Device, because the field is
            // looked up on that type.
            object utility = typeof(GFX.D3D.Device).GetField("_Utility", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(device);
            return (D3D.Device)utility.GetType().GetProperty("Device").GetValue(utility);
        }

        [Fact]
        public void TheWindowOpensWithItsToolsFiltersAndDevice()
        {
            using (Editor editor = new Editor(null))
            {
                ToolStrip tools = editor.Field<ToolStrip>("_toolsToolStrip");
                // The tool buttons are expected in exactly this order.
                Assert.Equal(new[] { "Clear Layer", "Eyedropper", "Fill", "Hand", "Pencil", "Selection", "Tile Stamp" },
                    tools.Items.Cast<ToolStripItem>().Select(i => i.Text));

                MenuStrip menu = editor.Field<MenuStrip>("_mainMenuStrip");
                // Filter is taken as the second-to-last top-level menu, so adding a menu after it
                // changes which item this reads.
                ToolStripMenuItem filter = (ToolStripMenuItem)menu.Items[menu.Items.Count - 2];
                Assert.Equal("&Filter", filter.Text);
                Assert.Equal(new[] { "Distort", "Render" }, filter.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));

                Assert.IsType<GFX.D3D.Device>(editor.Field<DocumentView.ViewportControl>("_viewportControl").GFXDevice);
            }
        }

        [Fact]
        public void FileNewMakesAMapOfTheChosenSizeWithABaseLayer()
        {
            using (Editor editor = new Editor(null))
            {
                Editor.Answer<NewMapForm>(form =>
                {
                    // Dragging the width slider to 1300 px snaps it to 1280; the height follows while Square is ticked.
                    TrackBar width = Editor.Get<TrackBar>(Editor.Get<MapSizeControl>(form, "_mapSizeControl"), "_widthTrackBar");
                    width.Value = 1300;
                    // Setting Value does not raise Scroll, so OnScroll is invoked to run the
                    // handling a user's drag would trigger.
                    typeof(TrackBar).GetMethod("OnScroll", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(width, new object[] { System.EventArgs.Empty });
                    return DialogResult.OK;
                });
                editor.Click("_fileNewMenuItem");

                Assert.Equal(1280, editor.Map.Width);
                Assert.Equal(1280, editor.Map.Height);
                Assert.Equal("Base", editor.Map.Layers.Single().Name);
                Assert.StartsWith("Map size: 1280x1280 px", editor.Field<ToolStripStatusLabel>("_mapStatusLabel").Text);
                Assert.Equal("Pencil", editor.Field<ToolsToolStrip>("_toolsToolStrip").SelectedToolName);
                // A new map selects the Pencil tool, and the Pencil options become the first
                // control in the tool options box.
                Assert.IsType<PencilToolOptions>(editor.Field<GroupBox>("_toolOptionsGroupBox").Controls[0]);

                // The next map's view replaces the first, which lets go of its tilesets and its map.
                DocumentView.MapView first = editor.Field<DocumentView.MapView>("_mapView");
                Document.Map firstMap = editor.Map;
                // Setting up a second map must release the first view's tilesets. Changing the
                // first map afterwards must still run without error.
                editor.Call("_setupEditState", Editor.NewMap(1024, 1024));
                Assert.Null(Editor.Get<object>(first, "_tilesets"));
                firstMap.Tilesets.AddTileset(editor.Field<GlobalTilesetTable>("_availableGlobalTilesets").GlobalTilesets[0]);
            }
        }

        [Fact]
        public void UntickingSquareLetsFileNewMakeAMapOfAnyHeight()
        {
            using (Editor editor = new Editor(null))
            {
                Editor.Answer<NewMapForm>(form =>
                {
                    MapSizeControl size = Editor.Get<MapSizeControl>(form, "_mapSizeControl");
                    // Square is unticked first so that setting one side no longer changes the
                    // other. No scroll is raised, so both values are used exactly as set.
                    Editor.Get<CheckBox>(size, "_squareCheckBox").Checked = false;
                    Editor.Get<TrackBar>(size, "_heightTrackBar").Value = 2048;
                    Editor.Get<TrackBar>(size, "_widthTrackBar").Value = 1536;
                    return DialogResult.OK;
                });
                editor.Click("_fileNewMenuItem");

                Assert.Equal(new[] { 1536, 2048 }, new[] { editor.Map.Width, editor.Map.Height });
            }
        }

        [Fact]
        public void ViewMenuShowsRendererInformationAndTogglesTheGrid()
        {
            using (Editor editor = new Editor(Editor.NewMap(1024, 1024)))
            {
                string information = null;
                // The message box text is captured to check that it names the Direct3D renderer.
                Editor.AnswerMessageBox(text => { information = text; return DialogResult.OK; });
                editor.Click("_viewRendererInformationMenuItem");
                Assert.StartsWith("Direct3D Renderer.", information);

                D3D.Device device = Direct3D(editor.Field<DocumentView.ViewportControl>("_viewportControl").GFXDevice);
                // The grid starts shown; each click toggles it and redraws.
                editor.Click("_viewGridMenuItem");
                // With the grid off, no recorded draw is a line list. Turning the grid back on
                // adds a line list of at least one primitive.
                Assert.DoesNotContain(device.Draws, d => d.PrimitiveType == D3D.PrimitiveType.LineList);
                editor.Click("_viewGridMenuItem");
                Assert.Contains(device.Draws, d => d.PrimitiveType == D3D.PrimitiveType.LineList && d.PrimitiveCount > 0);
            }
        }

        [Fact]
        public void HelpAboutShowsTheProductAndVersion()
        {
            using (Editor editor = new Editor(null))
            {
                string text = null;
                Editor.Answer<AboutBox>(box => { text = Editor.Get<Label>(box, "_productLabel").Text; return DialogResult.OK; });
                editor.Click("_helpAboutMenuItem");
                // The label joins the product name and the assembly version with CRLF.
                Assert.Equal("Map Editor\r\nVersion " + typeof(MainForm).Assembly.GetName().Version, text);
            }
        }
    }
}
