/*
 * Drives the editor window through its menu items, dialogs and private handlers to check layer
 * editing, flips, the undo history and the preview. Each test builds an Editor around a fresh 1024
 * x 1024 map, changes it the way a user would, then asserts on both the Map model and the controls
 * that show it. Dialogs and message boxes are answered in advance through Editor.Answer and
 * Editor.AnswerMessageBox, because the click that opens them waits until they return. Several
 * tests end by undoing, so each action is also checked to be reversible.
 */
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MapEditor.Dialogs;
using MapEditor.Document;
using MapEditor.DocumentView;
using MapEditor.EditStates;
using MapEditor.Preview;
using MapEditor.TileSelections;
using Xunit;

namespace MapEditor.Tests
{
    /// <summary>Layers, flips, the history and the preview on a 1024 x 1024 map with a Base layer of 32 px tiles.</summary>
    public class LayerTests
    {
        /// <summary>
        /// Reads the editor's private layer pane by its field name.
        /// </summary>
        private static LayerControl Pane(Editor editor) { return editor.Field<LayerControl>("_layerControl"); }

        private static void Invoke(object owner, string method, params object[] args)
        {
            // Looks the method up by name among non-public instance methods, so private handlers
            // and protected overrides such as OnMouseDown can be raised directly. GetMethod by
            // name alone expects a single match, so the target must not be overloaded.
            owner.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, args);
        }

        /// <summary>Adds a layer through the Add Layer dialog, as Layer > Add Layer does.</summary>
        private static void AddLayer(Editor editor, string name, string tileSize)
        {
            // The answer is registered before the click because the dialog opens inside Click. The
            // tile size is chosen by its text, so it must equal one of the combo box items, such
            // as "16".
            Editor.Answer<NewLayerForm>(form =>
            {
                Editor.Get<TextBox>(form, "_nameTextBox").Text = name;
                Editor.Get<ComboBox>(form, "_tileWidthComboBox").SelectedItem = tileSize;
                return DialogResult.OK;
            });
            editor.Click("_layerAddLayerMenuItem");
        }

        [Fact]
        public void AddLayerMakesALayerOfTheChosenNameAndTileSize()
        {
            using (Editor editor = new Editor(Editor.NewMap(1024, 1024)))
            {
                // With 16 px tiles on a 1024 px map the layer is 1024 / 16 = 64 tiles wide, which
                // the Tiles.Width check expects. The list shows the newest, topmost layer at row
                // 0.
                AddLayer(editor, "Detail", "16");
                Layer added = editor.Map.Layers[1];
                Assert.Equal(new object[] { "Detail", 16, 16, 64 }, new object[] { added.Name, added.TileWidth, added.TileHeight, added.Tiles.Width });
                Assert.Equal("Detail", Editor.Get<LayerListBox>(Pane(editor), "_layerList").Items[0].ToString());

                // One undo removes the added layer, leaving only Base.
                editor.Undo();
                Assert.Equal(1, editor.Map.Layers.Count);
            }
        }

        [Fact]
        public void DeleteSelectedLayerRemovesItAfterTheConfirmation()
        {
            using (Editor editor = new Editor(Editor.NewMap(1024, 1024)))
            {
                AddLayer(editor, "Detail", "32");
                Layer detail = editor.Map.Layers[1];
                // Selects Detail so that the delete targets it rather than Base.
                editor.State<MapState>().SelectedLayerIndex = 1;

                // Yes answers the confirmation prompt so that the delete goes ahead.
                Editor.AnswerMessageBox(text => DialogResult.Yes);
                Pane(editor).DeleteSelectedLayer();
                Assert.Equal(new[] { "Base" }, editor.Map.Layers.Select(l => l.Name));

                editor.Undo();
                // Undo puts back the same Layer object, not a copy, at its old index.
                Assert.Same(detail, editor.Map.Layers[1]);
            }
        }

        [Fact]
        public void DeletingTheOnlyLayerLeavesTheEditorRunningAndUndoBringsItBack()
        {
            using (Editor editor = new Editor(Editor.NewMap(1024, 1024)))
            {
                // A tile is set before the delete so that the undo can be checked to restore the
                // layer's content.
                editor.Map.Layers[0].Tiles[1, 1] = editor.DefaultTile(3);
                ToolStripStatusLabel cursor = editor.Field<ToolStripStatusLabel>("_cursorStatusLabel");

                Editor.AnswerMessageBox(text => DialogResult.Yes);
                Pane(editor).DeleteSelectedLayer();
                // A mouse move with no layers left must not fail and must leave the tile out of
                // the cursor readout.
                editor.Call("_viewportControl_MouseMove", editor.Form, new MouseEventArgs(MouseButtons.None, 0, 10, 10, 0));
                Assert.DoesNotContain("tile", cursor.Text);

                editor.Undo();
                editor.Call("_viewportControl_MouseMove", editor.Form, new MouseEventArgs(MouseButtons.None, 0, 10, 10, 0));
                // With Base restored the readout names a tile again, and the tile set before the
                // delete is still there.
                Assert.Contains(", tile ", cursor.Text);
                Assert.Equal(editor.DefaultTile(3), editor.Map.Layers[0].Tiles[1, 1]);
            }
        }

        [Fact]
        public void PropertiesRenameAndHideALayerAsOneAction()
        {
            using (Editor editor = new Editor(Editor.NewMap(1024, 1024)))
            {
                Editor.Answer<LayerPropertiesForm>(form =>
                {
                    // The dialog must open with the layer shown as visible. Name and visibility
                    // are then both changed before a single OK.
                    Assert.True(Editor.Get<CheckBox>(form, "_visibleCheckBox").Checked);
                    Editor.Get<TextBox>(form, "_nameTextBox").Text = "Ground";
                    Editor.Get<CheckBox>(form, "_visibleCheckBox").Checked = false;
                    return DialogResult.OK;
                });
                editor.Click("_layerPropertiesMenuItem");
                Layer layer = editor.Map.Layers[0];
                Assert.Equal("Ground", layer.Name);
                Assert.False(layer.Visible);

                // A single undo restores both the name and the visibility, so they were recorded
                // as one action.
                editor.Undo();
                Assert.Equal("Base", layer.Name);
                Assert.True(layer.Visible);
            }
        }

        [Fact]
        public void MergeDownMergesTheSelectedLayerIntoTheOneBelow()
        {
            using (Editor editor = new Editor(Editor.NewMap(1024, 1024)))
            {
                // Base gets a in columns 0 and 1 and Detail gets b in column 1 only. The merged
                // row 0 should therefore read a, b: Base's tile shows where Detail is empty, and
                // Detail's tile wins where it is set.
                Tile a = editor.DefaultTile(1), b = editor.DefaultTile(2);
                AddLayer(editor, "Detail", "32");
                editor.Map.Layers[0].Tiles[0, 0] = a;
                editor.Map.Layers[0].Tiles[1, 0] = a;
                editor.Map.Layers[1].Tiles[1, 0] = b;
                editor.State<MapState>().SelectedLayerIndex = 1;

                editor.Click("_layerMergeDownMenuItem");
                TileBlock merged = editor.Map.Layers.Single().Tiles;
                Assert.Equal(new[] { a, b }, new[] { merged[0, 0], merged[1, 0] });

                // On the bottom layer nothing happens.
                editor.Click("_layerMergeDownMenuItem");
                Assert.Single(editor.Map.Layers);
                // Two history entries, the layer add and the first merge, show that the second
                // click recorded nothing.
                Assert.Equal(2, editor.State<UndoHistoryState>().ActionCount);
            }
        }

        [Fact]
        public void LayerAndMapFlipsAreUndoable()
        {
            using (Editor editor = new Editor(Editor.NewMap(1024, 1024)))
            {
                Tile a = editor.DefaultTile(1);
                AddLayer(editor, "Detail", "16");
                editor.State<MapState>().SelectedLayerIndex = 0;
                // The TileBlocks are kept in variables, so the asserts below also check that flips
                // rearrange these same blocks in place.
                TileBlock ground = editor.Map.Layers[0].Tiles, detail = editor.Map.Layers[1].Tiles;
                ground[0, 0] = a;
                detail[0, 0] = a;

                // Flipping the selected Base layer moves a from column 0 to column 31, the last of
                // 1024 / 32 = 32 columns, while Detail stays where it was.
                editor.Click("_layerFlipHorizontalMenuItem");
                Assert.Equal(new[] { a, a }, new[] { ground[31, 0], detail[0, 0] });
                editor.Click("_layerFlipVerticalMenuItem");
                Assert.Equal(a, ground[31, 31]);
                // Map flips act on every layer. After both flips, Base's a goes from [31, 31] to
                // [0, 0], and Detail's goes from [0, 0] to its far corner [63, 63], as Detail is
                // 64 tiles a side.
                editor.Click("_mapFlipHorizontalMenuItem");
                editor.Click("_mapFlipVerticalMenuItem");
                Assert.Equal(new[] { a, a }, new[] { ground[0, 0], detail[63, 63] });

                // Undoing only the vertical map flip leaves the horizontal one, so Base has a at
                // [0, 31] and Detail at [63, 0]. Three more undos unwind the rest back to the
                // starting cells.
                editor.Undo();
                Assert.Equal(new[] { a, a }, new[] { ground[0, 31], detail[63, 0] });
                editor.Undo();
                editor.Undo();
                editor.Undo();
                Assert.Equal(new[] { a, a }, new[] { ground[0, 0], detail[0, 0] });
            }
        }

        [Fact]
        public void ThePaneReordersLayersByDragAndHidesThemByTheEye()
        {
            using (Editor editor = new Editor(Editor.NewMap(1024, 1024)))
            {
                AddLayer(editor, "Detail", "32");
                // The list shows layers top first, the reverse of Map.Layers, so row 0 is Detail.
                LayerListBox list = Editor.Get<LayerListBox>(Pane(editor), "_layerList");

                // Dragging the top row (Detail) over the bottom one moves it under Base.
                ListBoxItemMovingEventArgs moving = new ListBoxItemMovingEventArgs(list.Items[0], 0, 1);
                // The move event goes straight to the pane's handler, the way a finished drag
                // would raise it.
                Invoke(Pane(editor), "_layerList_ListBoxItemMoving", list, moving);
                Assert.Equal(new[] { "Detail", "Base" }, editor.Map.Layers.Select(l => l.Name));
                Assert.Equal(new[] { "Base", "Detail" }, list.Items.Cast<Layer>().Select(l => l.Name));
                editor.Undo();
                Assert.Equal(new[] { "Base", "Detail" }, editor.Map.Layers.Select(l => l.Name));

                // The eye is the left 20 pixels of a row; a right click, since a left one starts a drag.
                Rectangle row = list.GetItemRectangle(1);
                // After the undo, row 1 is Base again, so a click at x = 5 on that row hits Base's
                // eye and toggles Map.Layers[0]. A second identical click turns it back on.
                Invoke(list, "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, 5, row.Top + 5, 0));
                Assert.False(editor.Map.Layers[0].Visible);
                Invoke(list, "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, 5, row.Top + 5, 0));
                Assert.True(editor.Map.Layers[0].Visible);
            }
        }

        [Fact]
        public void UndoRedoButtonsAndTheHistoryPaneFollowTheHistory()
        {
            using (Editor editor = new Editor(Editor.NewMap(1024, 1024)))
            {
                ToolStripButton undo = editor.Field<ToolStripButton>("_editUndoButton"), redo = editor.Field<ToolStripButton>("_editRedoButton");
                // On an empty history both buttons start disabled.
                Assert.False(undo.Enabled || redo.Enabled);

                editor.Click("_mapFlipHorizontalMenuItem");
                editor.Click("_layerFlipVerticalMenuItem");
                Assert.True(undo.Enabled);
                Assert.False(redo.Enabled);

                // Undoing one step enables Redo, and redoing it disables Redo again because
                // nothing is left ahead.
                editor.Click("_editUndoButton");
                Assert.True(redo.Enabled);
                editor.Click("_editRedoButton");
                Assert.False(redo.Enabled);

                UndoHistoryControl history = editor.Field<UndoHistoryControl>("_undoHistoryControl");
                ListBox rows = Editor.Get<ListBox>(history, "_historyListBox");
                // A Base State row comes before the actions, so row i stands for action index i -
                // 1.
                Assert.Equal(new[] { "Base State", "Flip Map Horizontally", "Flip Layer Vertically" }, rows.Items.Cast<string>());
                rows.SelectedIndex = 0;
                // Clicking row 0 jumps to Base State, which is index -1 with nothing applied, so
                // Undo turns off. Clicking row 2 then returns to index 1, the last flip.
                Invoke(history, "_historyListBox_MouseClick", rows, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                Assert.Equal(-1, editor.State<UndoHistoryState>().CurrentActionIndex);
                Assert.False(undo.Enabled);
                rows.SelectedIndex = 2;
                Invoke(history, "_historyListBox_MouseClick", rows, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                Assert.Equal(1, editor.State<UndoHistoryState>().CurrentActionIndex);
            }
        }

        [Fact]
        public void ThePreviewFollowsChangesAndAClickScrollsTheViewThere()
        {
            using (Editor editor = new Editor(Editor.NewMap(1024, 1024)))
            {
                PreviewControl preview = editor.Field<PreviewControl>("_previewControl");
                // An empty layer previews as magenta at its first pixel.
                Assert.Equal(Color.Magenta.ToArgb(), preview.GetLayerPreview(0).GetPixel(0, 0).ToArgb());

                // Tile 1 becomes the foreground brush, and a left drag at (16, 16) in the viewport
                // paints it, which must change that preview pixel.
                editor.State<PaletteState>().ForegroundTileSelection = new SingleTileSelection(editor.DefaultTile(1));
                editor.Drag(MouseButtons.Left, 16, 16);
                Assert.NotEqual(Color.Magenta.ToArgb(), preview.GetLayerPreview(0).GetPixel(0, 0).ToArgb());

                // The map is fitted to the preview again when its side panel is dragged narrower.
                editor.Field<Panel>("_rightSidePanel").Width -= 60;
                // DoEvents lets the resize and layout run before the preview's size is read.
                Application.DoEvents();
                // The map is fitted to the preview's shorter side. A 128 px preview, for example,
                // gives 1024 / 128 = 8, so the click at (10, 5) should scroll the view to (80,
                // 40).
                float scale = 1024f / System.Math.Min(preview.Width, preview.Height);
                Invoke(preview, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 10, 5, 0));
                Assert.Equal(new Point((int)(10 * scale), (int)(5 * scale)), editor.State<ViewportState>().Scroll);
            }
        }

        [Fact]
        public void FlippingALayerRedrawsItsPreview()
        {
            using (Editor editor = new Editor(Editor.NewMap(1024, 1024)))
            {
                editor.Map.Layers[0].Tiles[0, 0] = editor.DefaultTile(1);
                // The tile is set straight on the model, and Invalidate is then called so the
                // preview redraws with it before the flips.
                editor.State<MapState>().Invalidate();
                Bitmap preview = editor.Field<PreviewControl>("_previewControl").GetLayerPreview(0);
                int magenta = Color.Magenta.ToArgb();

                // After the horizontal flip the painted tile no longer shows at column 0 but at
                // column 63 of the preview. The vertical flip then moves it down to row 63.
                editor.Click("_layerFlipHorizontalMenuItem");
                Assert.Equal(magenta, preview.GetPixel(0, 0).ToArgb());
                Assert.NotEqual(magenta, preview.GetPixel(63, 0).ToArgb());

                editor.Click("_layerFlipVerticalMenuItem");
                Assert.Equal(magenta, preview.GetPixel(63, 0).ToArgb());
                Assert.NotEqual(magenta, preview.GetPixel(63, 63).ToArgb());
            }
        }
    }
}
