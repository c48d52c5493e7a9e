/*
 * Carries the item being moved and its old and new index as read-only fields, plus a writable
 * Cancel flag for handlers to set.
 */
using System;

namespace MapEditor
{
    public class ListBoxItemMovingEventArgs
    {
        public readonly object Object;
        public readonly int OriginalItemIndex;
        public readonly int NewItemIndex;
        public bool Cancel;

        public ListBoxItemMovingEventArgs(object o, int originalItemIndex, int newItemIndex)
        {
            this.Object = o;
            this.OriginalItemIndex = originalItemIndex;
            this.NewItemIndex = newItemIndex;
        }
    }
}
