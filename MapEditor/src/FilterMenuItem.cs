/*
 * Builds a menu of filters found by reflection and runs the chosen one on the current edit
 * context. The constructor scans the running assembly for types that implement an interface named
 * IFilter. It groups them by the Category of each DescriptionAttribute, then sorts categories and
 * filter names alphabetically into submenus. Each menu item's Tag holds an index into two parallel
 * lists of filter types and names. Clicking an item creates a fresh filter instance and applies it
 * to ActiveEditState, which must be set first.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using MapEditor.FilterAttributes;
using MapEditor.Filters;

namespace MapEditor
{
    class FilterMenuItem : ToolStripMenuItem
    {
        /// <summary>
        /// The edit state that was active when you activated this menu.
        /// </summary>
        public IEditContext ActiveEditState
        {
            get
            {
                return _activeState;
            }
            set
            {
                _activeState = value;
            }
        }
        IEditContext _activeState;

        /// <summary>
        /// Parallel to the local name list in _enumerateFilters, so an index stored in a menu
        /// item's Tag selects the same filter in both.
        /// </summary>
        List<Type> _filterTypes = new List<Type>();

        public FilterMenuItem()
        {
            if (!this.DesignMode)
            {
                _enumerateFilters();
            }
        }

        void _enumerateFilters()
        {
            // Refresh the menu item with custom filters
            Dictionary<string, List<int>> _categories = new Dictionary<string, List<int>>();
            List<string> filterNames = new List<string>();
            _filterTypes.Clear();
            DropDownItems.Clear();
            foreach (Type _type in _findFilterTypes())
            {
                object[] _customAttributes = _type.GetCustomAttributes(typeof(DescriptionAttribute), false);
                if (_customAttributes != null)
                {
                    foreach (DescriptionAttribute _attr in _customAttributes)
                    {
                        string _category = _attr.Category;
                        if (!_categories.ContainsKey(_category))
                        {
                            _categories.Add(_category, new List<int>());
                        }
                        // A type that carries several Description attributes gets one entry and
                        // one menu item per attribute.
                        _filterTypes.Add(_type);
                        filterNames.Add(_attr.Name);
                        _categories[_category].Add(_filterTypes.Count - 1);
                    }
                }
            }

            string[] _catKeys = new string[_categories.Count];
            _categories.Keys.CopyTo(_catKeys, 0);
            Array.Sort(_catKeys);
            foreach (string _cat in _catKeys)
            {
                ToolStripMenuItem _catMenuItem = new ToolStripMenuItem(_cat);
                List<int> _filterIndexList = _categories[_cat];

                // Sorts the stored indices by filter name, so the items within a category appear
                // alphabetically even though their indices keep their discovery order.
                _filterIndexList.Sort(delegate(int a, int b) { return filterNames[a].CompareTo(filterNames[b]); });

                foreach (int _filterNumber in _categories[_cat])
                {
                    ToolStripMenuItem _filterMenuItem = new ToolStripMenuItem(filterNames[_filterNumber], null, _filter_Clicked);
                    _filterMenuItem.Tag = _filterNumber;
                    _catMenuItem.DropDownItems.Add(_filterMenuItem);
                }

                DropDownItems.Add(_catMenuItem);
            }
        }

        void _filter_Clicked(object sender, EventArgs e)
        {
            // With no active context, a click does nothing.
            if (_activeState != null)
            {
                ToolStripMenuItem _menuItem = (ToolStripMenuItem)sender;
                int _filterNumber = (int)_menuItem.Tag;

                Type _filterType = _filterTypes[_filterNumber];
                // A new instance is made on every click, so the type needs a public parameterless
                // constructor and no filter state carries over between runs.
                IFilter _filter = (IFilter)Activator.CreateInstance(_filterType);
                _filter.Filter(_activeState);
            }
        }

        static Type[] _findFilterTypes()
        {
            System.Reflection.Assembly _thisAssembly = System.Reflection.Assembly.GetExecutingAssembly();
            List<Type> _typeList = new List<Type>();
            foreach (Type _type in _thisAssembly.GetTypes())
            {
                Type _iFilter = _type.GetInterface("IFilter");
                if (_iFilter != null)
                {
                    _typeList.Add(_type);
                }
            }
            return _typeList.ToArray();
        }
    }
}
