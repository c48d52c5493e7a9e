/*
 * A tool strip that discovers tool classes by reflection, creates one instance and one button per
 * tool, and keeps the selected tool active against the current edit context. Tools are chosen by
 * button, name or hotkey through _switchToTool, which deactivates the old tool, activates the new
 * one and raises SelectedToolChanged. SuspendToolFor and UnsuspendTool form a stack: a temporary
 * tool takes over while the buttons are disabled, and the previous tool is restored afterwards.
 * Tool ids are indexes into _tools and are shared by the name map, the key map and each button's
 * Tag.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Reflection;

namespace MapEditor
{
    internal class ToolsToolStrip : ToolStrip
    {
        public ITool SelectedTool
        {
            get { return _selectedTool; }
        }

        public event EventHandler SelectedToolChanged;

        public string SelectedToolName
        {
            get { return _selectedToolName; }
        }

        /// <summary>
        /// Changing the context reactivates the selected tool against the new one.
        /// </summary>
        public IEditContext ActiveEditState
        {
            get { return _activeEditState; }
            set
            {
                if (value != _activeEditState)
                {
                    _activeEditState = value;
                    OnActiveEditStateChanged();
                }
            }
        }

        public bool HasSuspendedTools
        {
            get { return _suspendedTools.Count > 0; }
        }

        /// <summary>
        /// Stays -1 until a tool is switched to by id. Suspension does not change it.
        /// </summary>
        private int _selectedToolId = -1;
        private string _selectedToolName = String.Empty;
        private ITool _selectedTool;

        private Stack<ITool> _suspendedTools = new Stack<ITool>();
        private List<ITool> _tools = new List<ITool>();
        /// <summary>
        /// Hotkey and name lookups both resolve to ids into _tools.
        /// </summary>
        private Dictionary<Keys, int> _toolsKeyMap = new Dictionary<Keys, int>();
        private Dictionary<string, int> _toolsNameMap = new Dictionary<string, int>();
        private IEditContext _activeEditState;

        public ToolsToolStrip()
        {
        }

        public void SelectTool(string toolName)
        {
            if (_toolsNameMap.ContainsKey(toolName))
            {
                _switchToTool(_toolsNameMap[toolName]);
            }
        }

        public void SelectTool(Keys keyCode)
        {
            if (_toolsKeyMap.ContainsKey(keyCode))
            {
                _switchToTool(_toolsKeyMap[keyCode]);
            }
        }

        public void SuspendToolFor(ITool tool)
        {
            // Requires a tool to be selected already. The current tool is pushed so UnsuspendTool
            // can restore it, and calls can nest, each pushing one more level.
            _selectedTool.Deactivate();
            _suspendedTools.Push(_selectedTool);
            _selectedTool = tool;
            _selectedTool.Activate(_activeEditState);
            _highlightToolButton(_selectedTool);
            // The buttons stay disabled while any tool is suspended, so the user cannot switch
            // tools until the stack is emptied.
            _enableItems(false);
            if (SelectedToolChanged != null)
            {
                SelectedToolChanged(this, EventArgs.Empty);
            }
        }

        public void SuspendToolFor(string toolName)
        {
            if (!_toolsNameMap.ContainsKey(toolName))
            {
                // Unlike SelectTool, an unknown name throws here.
                throw new Exception("Invalid tool name.");
            }
            int toolId = _toolsNameMap[toolName];
            ITool tool = _tools[toolId];

            SuspendToolFor(tool);
        }

        public void UnsuspendTool()
        {
            if (_suspendedTools.Count > 0)
            {
                _selectedTool.Deactivate();
                ITool tool = _suspendedTools.Pop();
                _selectedTool = tool;
                tool.Activate(_activeEditState);
                _highlightToolButton(_selectedTool);
                // Re-enables the buttons only once the last suspended tool has been restored.
                if (_suspendedTools.Count == 0)
                {
                    _enableItems(true);
                }
                if (SelectedToolChanged != null)
                {
                    SelectedToolChanged(this, EventArgs.Empty);
                }
            }
        }

        protected void OnActiveEditStateChanged()
        {
            if (_selectedTool != null)
            {
                _selectedTool.Deactivate();
                // The tool is given the new context, which may be null.
                _selectedTool.Activate(_activeEditState);
            }
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            // Tools are registered only at run time, not while the strip is hosted in the
            // designer.
            if (!DesignMode)
            {
                _registerTools();
            }
        }

        private void _enableItems(bool enabled)
        {
            // The foreach casts every item to ToolStripButton, so an item of any other kind would
            // throw InvalidCastException.
            foreach (ToolStripButton item in this.Items)
            {
                item.Enabled = enabled;
            }
        }

        private void _switchToTool(int toolId)
        {
            // Re-selecting the current tool, or selecting with no edit context, does nothing.
            if (_selectedToolId == toolId)
            {
                return;
            }
            if (ActiveEditState == null)
            {
                return;
            }
            if (_selectedTool != null)
            {
                _selectedTool.Deactivate();
            }
            ITool tool = _tools[toolId];
            
            _selectedTool = tool;
            _selectedToolId = toolId;
            _selectedTool.Activate(ActiveEditState);
            _highlightToolButton(tool);

            if (SelectedToolChanged != null)
            {
                SelectedToolChanged(this, EventArgs.Empty);
            }
        }
        
        private void _highlightToolButton(ITool tool)
        {
            // Matches the tool to its button by the DescriptionAttribute name, the same scheme
            // _registerTools uses to name buttons. So a tool passed to SuspendToolFor also checks
            // its own button when it has the attribute. Without the attribute, every button is
            // unchecked and SelectedToolName keeps its old value.
            Object[] descAttribs = tool.GetType().GetCustomAttributes(typeof(ToolAttributes.DescriptionAttribute), false);
            if (descAttribs.Length > 0)
            {
                ToolAttributes.DescriptionAttribute attrib = (ToolAttributes.DescriptionAttribute)descAttribs[0];
                string selectedBtnName = String.Format("_{0}ToolButton", attrib.Name);
                _selectedToolName = attrib.Name;
                foreach (ToolStripButton btn in Items)
                {
                    btn.Checked = (btn.Name == selectedBtnName);
                }
            }
            else
            {
                foreach (ToolStripButton btn in Items)
                {
                    btn.Checked = false;
                }
            }
        }

        private void _registerTools()
        {
            List<Type> toolTypes = new List<Type>();
            Dictionary<string, int> toolMap = new Dictionary<string, int>();

            foreach (Type t in _findToolTypes())
            {
                ToolAttributes.DescriptionAttribute[] descAttribs = t.GetCustomAttributes(typeof(ToolAttributes.DescriptionAttribute), false) as ToolAttributes.DescriptionAttribute[];
                if (descAttribs != null && descAttribs.Length > 0)
                {
                    toolTypes.Add(t);
                    // Add throws if two tool types share a description name.
                    toolMap.Add(descAttribs[0].Name, toolTypes.Count - 1);
                }
            }

            string[] toolNames = new string[toolMap.Count];
            toolMap.Keys.CopyTo(toolNames, 0);
            // Tools get their ids, buttons and order alphabetically by name, independent of type
            // order in the assembly.
            Array.Sort<string>(toolNames);

            foreach (string name in toolNames)
            {
                Type t = toolTypes[toolMap[name]];

                ToolAttributes.DescriptionAttribute[] descAttribs = t.GetCustomAttributes(typeof(ToolAttributes.DescriptionAttribute), false) as ToolAttributes.DescriptionAttribute[];

                // Activator.CreateInstance needs a parameterless constructor on each tool type.
                _tools.Add(Activator.CreateInstance(t) as ITool);
                int toolId = _tools.Count - 1;
                _toolsNameMap[descAttribs[0].Name] = toolId;
                
                ToolAttributes.HotKeyAttribute[] keyAttribs = t.GetCustomAttributes(typeof(ToolAttributes.HotKeyAttribute), false) as ToolAttributes.HotKeyAttribute[];
                if (keyAttribs != null)
                {
                    foreach (ToolAttributes.HotKeyAttribute ka in keyAttribs)
                    {
                        // A hotkey claimed by several tools goes to the last one registered in
                        // name order.
                        _toolsKeyMap[ka.HotKey] = toolId;
                    }
                }

                ToolStripButton btn = new ToolStripButton(descAttribs[0].Name);
                btn.Name = String.Format("_{0}ToolButton", descAttribs[0].Name);
                // The Tag carries the tool id that toolButton_Click reads back.
                btn.Tag = toolId;
                btn.ToolTipText = descAttribs[0].Description;
                btn.Click += new EventHandler(toolButton_Click);
                Items.Add(btn);
            }
        }

        private void toolButton_Click(Object sender, EventArgs e)
        {
            ToolStripButton btn = sender as ToolStripButton;
            _switchToTool((int)btn.Tag);
        }

        private static Type[] _findToolTypes()
        {
            Assembly me = Assembly.GetExecutingAssembly();
            List<Type> types = new List<Type>();
            foreach (Type t in me.GetTypes())
            {
                // Matches interfaces by simple name, so any type implementing an interface called
                // ITool is picked up. Types without a DescriptionAttribute are dropped in
                // _registerTools.
                if (t.GetInterface("ITool") != null)
                {
                    types.Add(t);
                }
            }
            return types.ToArray();
        }
    }
}
