/*
 * Attribute carrying a display name and a description, both set at construction and exposed
 * read-only. The constructor always replaces the string.Empty field defaults, even with null
 * arguments.
 */
using System;

namespace MapEditor.ToolAttributes
{
    public class DescriptionAttribute : Attribute
    {
        public string Name
        {
            get
            {
                return _name;
            }
        }

        public string Description
        {
            get
            {
                return _description;
            }
        }

        private string _name = string.Empty;
        private string _description = string.Empty;

        public DescriptionAttribute(string name, string description)
        {
            this._name = name;
            this._description = description;
        }
    }
}
