/*
 * A list box whose items can be reordered by dragging. Pressing the left button on an item selects
 * it and starts a move drag carrying the item and its index. Each drag-over above a different item
 * moves the item there at once, not on drop. Subscribers to ListBoxItemMoving can cancel any
 * single move.
 */
using System;
using System.Windows.Forms;

namespace MapEditor {
    public class DragListBox : ListBox {
        public DragListBox() {
            this.AllowDrop = true;
        }

        private class DragData {
            public object Data;
            public int Index;

            public DragData(object data, int index) {
                Data = data;
                Index = index;
            }
        }

        public void MoveItem(int originalItemIndex, int destinationItemIndex) {
            object temp = Items[originalItemIndex];
            // Because the item is removed before it is inserted, destinationItemIndex counts
            // positions after removal: moving item 0 to 2 in [a, b, c] gives [b, c, a].
            Items.RemoveAt(originalItemIndex);
            Items.Insert(destinationItemIndex, temp);
        }

        public event ListBoxItemMovingEventHandler ListBoxItemMoving;

        protected override void OnMouseDown(MouseEventArgs e) {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left) {
                int index = IndexFromPoint(e.X, e.Y);
                if (index >= 0 && index < Items.Count) {
                    // Clearing first means the next assignment is a real change even when the item
                    // was already selected.
                    this.SelectedIndex = -1;
                    this.SelectedIndex = index;
                    DoDragDrop(new DragData(Items[index], index), DragDropEffects.Move);
                }
            }
        }

        protected override void OnDragOver(DragEventArgs drgevent) {
            base.OnDragOver(drgevent);

            DragData dragData = drgevent.Data.GetData(typeof(DragData)) as DragData;

            if (dragData != null && (drgevent.AllowedEffect & DragDropEffects.Move) != 0) {
                drgevent.Effect = DragDropEffects.Move;
                // Drag coordinates arrive in screen space, so they are converted to client space
                // before hit-testing.
                int newIndex = IndexFromPoint(this.PointToClient(new System.Drawing.Point(drgevent.X, drgevent.Y)));
                if (newIndex >= 0 && newIndex < Items.Count && newIndex != dragData.Index) {
                    int oldIndex = dragData.Index;

                    bool doMove = true;
                    if (ListBoxItemMoving != null) {
                        ListBoxItemMovingEventArgs e = new ListBoxItemMovingEventArgs(dragData.Data, oldIndex, newIndex);
                        ListBoxItemMoving(this, e);
                        doMove = !e.Cancel;
                    }

                    if (doMove) {
                        MoveItem(oldIndex, newIndex);
                    }
                    dragData.Index = newIndex;
                    SelectedIndex = newIndex;
                }
            }
        }
    }
}
