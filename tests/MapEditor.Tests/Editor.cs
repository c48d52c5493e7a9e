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

        /// <summary>
        /// Presses a mouse button on the viewport at the first map pixel, moves through the others
        /// and releases it at the last, through the window's own viewport mouse handlers.
        /// </summary>
        public void Drag(MouseButtons button, params int[] mapPixels)
        {
            // The window points are those of the view as the drag starts.
            ViewportState viewport = State<ViewportState>();
            System.Drawing.Point[] points = new System.Drawing.Point[mapPixels.Length / 2];
            for (int i = 0; i < points.Length; i++)
                points[i] = viewport.MapMapCoordToWindowCoord(mapPixels[i * 2], mapPixels[i * 2 + 1]);
            for (int i = 0; i < mapPixels.Length; i += 2)
            {
                MouseEventArgs e = new MouseEventArgs(button, 1, points[i / 2].X, points[i / 2].Y, 0);
                if (i == 0)
                    Call("_viewportControl_MouseDown", Form, e);
                Call("_viewportControl_MouseMove", Form, e);
                if (i == mapPixels.Length - 2)
                    Call("_viewportControl_MouseUp", Form, e);
            }
        }

        /// <summary>Chooses a tool by its button on the tool strip.</summary>
        public void SelectTool(string name)
        {
            Field<ToolsToolStrip>("_toolsToolStrip").Items["_" + name + "ToolButton"].PerformClick();
        }

        /// <summary>Presses a key on the window, as its hotkeys are pressed.</summary>
        public void Key(Keys key)
        {
            Call("MainForm_KeyDown", Form, new KeyEventArgs(key));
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
