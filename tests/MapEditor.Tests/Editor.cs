using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MapEditor;
using MapEditor.Document;
using MapEditor.EditStates;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MapEditor.Tests
{
    /// <summary>
    /// The main window, shown, with a map set up by its own _setupEditState, as File > New does.
    /// </summary>
    internal sealed class Editor : IDisposable
    {
        public readonly MainForm Form;

        public Editor(Map map)
        {
            // The program reads Tilesets/ and Selection.dds from the working directory.
            Directory.SetCurrentDirectory(Path.GetDirectoryName(typeof(Editor).Assembly.Location));
            Form = new MainForm();
            Form.Show();
            Application.DoEvents();
            if (map != null)
                Call("_setupEditState", map);
        }

        public EditContext Context { get { return Field<EditContext>("_editContext"); } }

        public Map Map { get { return State<MapState>().Map; } }

        public T State<T>() where T : class, IEditState { return Context.GetEditState<T>(); }

        public IMigrator Migrator { get { return Context.GetEditService<IMigrator>("Migrator"); } }

        public T Field<T>(string name)
        {
            return (T)typeof(MainForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
        }

        public object Call(string method, params object[] args)
        {
            try
            {
                return typeof(MainForm).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Form, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        /// <summary>Clicks a menu item or button of the window by its field name.</summary>
        public void Click(string field)
        {
            Field<ToolStripItem>(field).PerformClick();
            Application.DoEvents();
        }

        /// <summary>Presses and releases a mouse button at a map pixel on the viewport, with the tool selected now.</summary>
        public void Drag(MouseButtons button, params int[] mapPixels)
        {
            ViewportState viewport = State<ViewportState>();
            ITool tool = Field<ToolsToolStrip>("_toolsToolStrip").SelectedTool;
            for (int i = 0; i < mapPixels.Length; i += 2)
            {
                System.Drawing.Point p = viewport.MapMapCoordToWindowCoord(mapPixels[i], mapPixels[i + 1]);
                if (i == 0)
                    tool.MouseDown(p.X, p.Y, button);
                tool.MouseMove(p.X, p.Y, button);
                if (i == mapPixels.Length - 2)
                    tool.MouseUp(p.X, p.Y, button);
            }
        }

        public void Undo() { Click("_editUndoMenuItem"); }

        public void Redo() { Click("_editRedoMenuItem"); }

        public void Dispose()
        {
            Form.Close();
            Form.Dispose();
        }

        /// <summary>A map of the given size with one "Base" layer of 32 px tiles, as File > New makes it.</summary>
        public static Map NewMap(int width, int height)
        {
            Map map = new Map(width, height);
            map.Layers.Add(map.CreateLayer("Base", 32, 32));
            return map;
        }

        /// <summary>
        /// Answers the next modal dialog that matches: answer sets it up and gives its result.
        /// </summary>
        public static void Answer<T>(Func<T, DialogResult> answer, Func<T, bool> which = null) where T : Form
        {
            Timer timer = new Timer { Interval = 20 };
            timer.Tick += (sender, e) =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && f.Modal && (which == null || which(f)));
                if (form == null)
                    return;
                timer.Stop();
                timer.Dispose();
                form.DialogResult = answer(form);
            };
            timer.Start();
        }

        /// <summary>Answers the next message box: answer gets its text and gives its result.</summary>
        public static void AnswerMessageBox(Func<string, DialogResult> answer)
        {
            Answer<Form>(box => answer(Get<string>(box, "msgbox_text")), box => box.GetType().Name == "MessageBoxForm");
        }

        /// <summary>Answers the file dialog's next showing with the file, as its Open or Save button does.</summary>
        public static void AnswerFile(FileDialog dialog, string filename)
        {
            dialog.FileName = filename;
            Answer<Form>(form =>
            {
                ((Button)typeof(FileDialog).GetField("openSaveButton", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog)).PerformClick();
                return form.DialogResult;
            }, form => form.GetType().Name == "DialogForm");
        }

        /// <summary>Reads a private field of a dialog or control.</summary>
        public static T Get<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>The tile that the Default tileset's tile id stands for in this map.</summary>
        public Tile DefaultTile(ushort tileId)
        {
            return new Tile(State<TilesetTableState>().GetLocalIdFromName("Default"), tileId);
        }
    }
}
