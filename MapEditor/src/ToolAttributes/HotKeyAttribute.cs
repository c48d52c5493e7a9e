using System;
using System.Windows.Forms;

namespace MapEditor.ToolAttributes {
    /// <summary>
    /// Attribute that gives a class a keyboard shortcut; it may be applied more than once, so one
    /// class can have several keys.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple=true)]
    public class HotKeyAttribute : Attribute {
        private Keys _hotKey;

        public Keys HotKey {
            get {
                return _hotKey;
            }
        }

        public HotKeyAttribute(Keys hotKey) {
            _hotKey = hotKey;
        }
    }
}
