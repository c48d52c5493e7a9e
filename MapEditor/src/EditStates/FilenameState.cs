/*
 * Holds a document filename that starts empty and raises FilenameChanged only when a different
 * value is assigned; HasFilename is true once it is non-empty.
 */
using System;

namespace MapEditor.EditStates
{
    class FilenameState : IEditState
    {
        public string Filename
        {
            get
            {
                return _filename;
            }
            set
            {
                // Assigning the current string again raises no event.
                if (value != _filename)
                {
                    _filename = value;
                    if (FilenameChanged != null)
                        FilenameChanged(this, EventArgs.Empty);
                }
            }
        }
        string _filename = string.Empty;

        public bool HasFilename
        {
            get
            {
                return _filename != string.Empty;
            }
        }
        public event EventHandler FilenameChanged;
    }
}
