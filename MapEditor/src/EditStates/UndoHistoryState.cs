/*
 * Keeps an undo history as a linked list with a cursor. _current is the last applied action, or
 * null when all have been reverted, and every node after it is a redo step. AddAction drops all
 * redo steps and appends the new action without applying it, so it becomes the next step for
 * ApplyAction. RevertAction undoes the action at the cursor and steps back; ApplyAction runs the
 * next one and steps forward. Both raise CanApplyChanged and CanRevertChanged only when those
 * values change, while AddAction raises CanApplyChanged every time.
 */
using System;
using System.Collections.Generic;

namespace MapEditor.EditStates {
    internal class UndoHistoryState : IEditState, IEnumerable<IAction> {
        private LinkedList<IAction> _actions = new LinkedList<IAction>();
        private LinkedListNode<IAction> _current;
        /// <summary>
        /// Tracks the cursor's position: -1 while _current is null, 0 at the first node.
        /// </summary>
        private int _currentIndex = -1;

        /// <summary>
        /// Gets whether any action can be reverted
        /// </summary>
        public bool CanRevert {
            get {
                return _current != null;
            }
        }

        public event EventHandler CanRevertChanged;

        public bool CanApply {
            get {
                // True while any node follows the cursor. With an empty list both sides are null,
                // so it is false.
                return _current != _actions.Last;
            }
        }

        public void AddAction(IAction action) {
            // Removing from the end down to the cursor drops every redo step. With a null cursor
            // the whole list is cleared.
            while (_actions.Last != _current) {
                _actions.RemoveLast();
            }
            _actions.AddLast(action);

            if (CanApplyChanged != null) {
                CanApplyChanged(this, EventArgs.Empty);
            }
            if (ActionAdded != null) {
                ActionAdded(this, EventArgs.Empty);
            }
        }

        public void ApplyAction(IEditContext editState) {
            bool oldCanApply = CanApply;
            bool oldCanRevert = CanRevert;

            // An action is applied only when a node follows the cursor or the cursor is null. At
            // the last node nothing changes, yet AppliedAction is still raised.
            if (_current != null && _current.Next != null) {
                _current.Next.Value.Apply(editState);
                _current = _current.Next;
                _currentIndex++;
            } else if (_current == null) {
                _actions.First.Value.Apply(editState);
                _current = _actions.First;
                _currentIndex = 0;
            }

            if (CanApply != oldCanApply) {
                if (CanApplyChanged != null) {
                    CanApplyChanged(this, EventArgs.Empty);
                }
            }
            if (CanRevert != oldCanRevert) {
                if (CanRevertChanged != null) {
                    CanRevertChanged(this, EventArgs.Empty);
                }
            }
            if (AppliedAction != null) {
                AppliedAction(this, EventArgs.Empty);
            }
        }

        public event EventHandler CanApplyChanged;

        public event EventHandler ActionAdded;

        public event EventHandler AppliedAction;

        public void RevertAction(IEditContext editState) {
            bool oldCanApply = CanApply;
            bool oldCanRevert = CanRevert;

            if (_current != null) {
                _current.Value.Revert(editState);
                // Stepping back from the first node leaves the cursor null and the index at -1.
                _current = _current.Previous;
                _currentIndex--;
            }

            if (CanApply != oldCanApply) {
                if (CanApplyChanged != null) {
                    CanApplyChanged(this, EventArgs.Empty);
                }
            }
            if (CanRevert != oldCanRevert) {
                if (CanRevertChanged != null) {
                    CanRevertChanged(this, EventArgs.Empty);
                }
            }
            if (RevertedAction != null) {
                RevertedAction(this, EventArgs.Empty);
            }
        }

        public int ActionCount {
            get {
                return _actions.Count;
            }
        }

        public IAction TopAction {
            get {
                // This is the newest node, which may be a redo step rather than the applied
                // action; CurrentAction gives the one at the cursor.
                return _actions.Last.Value;
            }
        }

        public IAction CurrentAction {
            get {
                if (_current == null) {
                    return null;
                }
                return _current.Value;
            }
        }

        public event EventHandler RevertedAction;

        public int CurrentActionIndex {
            get {
                return _currentIndex;
            }
        }

        public IEnumerator<IAction> GetEnumerator() {
            // Enumeration yields applied and redo actions alike, oldest first.
            return _actions.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
            return _actions.GetEnumerator();
        }
    }
}
