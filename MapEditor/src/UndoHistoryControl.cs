/*
 * Mirrors an undo history in a list box. Entry 0 is "Base State" and entry i+1 is action i.
 * ActiveMigrationIndex marks the entry for the current state. Activate subscribes to the history's
 * events and refills the list. Deactivate unsubscribes and clears it, so the two calls must come
 * in pairs. Clicking an entry reverts or applies actions one at a time until the history reaches
 * that entry.
 */
using System;
using System.Windows.Forms;
using MapEditor.EditStates;

namespace MapEditor
{
    partial class UndoHistoryControl : UserControl
    {
        private IEditContext _context;
        private UndoHistoryState _activeUndoHistoryState;

        public UndoHistoryControl()
        {
            InitializeComponent();
        }

        public void Activate(IEditContext context)
        {
            _context = context;

            _activeUndoHistoryState = context.GetEditState<UndoHistoryState>();
            _activeUndoHistoryState.ActionAdded += _activeUndoHistoryState_ActionAdded;
            _activeUndoHistoryState.AppliedAction += _activeUndoHistoryState_AppliedAction;
            _activeUndoHistoryState.RevertedAction += _activeUndoHistoryState_RevertedAction;

            _historyListBox.Items.Clear();
            _historyListBox.Items.Add("Base State");
            foreach (IAction action in _activeUndoHistoryState)
            {
                _historyListBox.Items.Add(action.ToString());
            }
            // The list has one entry per action plus the base, so with three actions this marks
            // index 3, the last entry.
            _historyListBox.ActiveMigrationIndex = (_historyListBox.Items.Count - 1);
            _historyListBox.SelectedIndex = _historyListBox.ActiveMigrationIndex;
        }

        public void Deactivate()
        {
            // Uses the state saved by Activate, so Activate must have run first.
            _activeUndoHistoryState.ActionAdded -= _activeUndoHistoryState_ActionAdded;
            _activeUndoHistoryState.AppliedAction -= _activeUndoHistoryState_AppliedAction;
            _activeUndoHistoryState.RevertedAction -= _activeUndoHistoryState_RevertedAction;

            _activeUndoHistoryState = null;
            _context = null;

            _historyListBox.Items.Clear();
        }

        private void _activeUndoHistoryState_RevertedAction(object sender, EventArgs e)
        {
            // Each reverted action moves the marker up exactly one entry, and each applied action
            // moves it down one.
            _historyListBox.ActiveMigrationIndex--;
            _historyListBox.SelectedIndex = _historyListBox.ActiveMigrationIndex;
        }

        private void _activeUndoHistoryState_AppliedAction(object sender, EventArgs e)
        {
            _historyListBox.ActiveMigrationIndex++;
            _historyListBox.SelectedIndex = _historyListBox.ActiveMigrationIndex;
        }

        private void _activeUndoHistoryState_ActionAdded(object sender, EventArgs e)
        {
            // Count - 1 is the number of actions listed. Trimming to ActionCount - 1 entries, then
            // adding TopAction, leaves exactly one entry per action. For example, with six entries
            // and ActionCount 4, two are removed and one is added.
            while (_historyListBox.Items.Count - 1 >= _activeUndoHistoryState.ActionCount)
            {
                _historyListBox.Items.RemoveAt(_historyListBox.Items.Count - 1);
            }
            // Set before the new entry is appended, so the marker points at the entry just above
            // the new action.
            _historyListBox.ActiveMigrationIndex = (_historyListBox.Items.Count - 1);
            _historyListBox.Items.Add(_activeUndoHistoryState.TopAction.ToString());
            _historyListBox.SelectedIndex = _historyListBox.ActiveMigrationIndex;
        }

        private void _historyListBox_MouseClick(object sender, MouseEventArgs e)
        {
            // Clicks after Deactivate do nothing.
            if (_activeUndoHistoryState != null)
            {
                // Subtracting one turns a list index into an action index, so clicking "Base
                // State" targets -1, which reverts every action.
                int desiredHistoryStateIndex = _historyListBox.SelectedIndex - 1;
                while (_activeUndoHistoryState.CurrentActionIndex != desiredHistoryStateIndex)
                {
                    if (_activeUndoHistoryState.CurrentActionIndex > desiredHistoryStateIndex)
                    {
                        _activeUndoHistoryState.RevertAction(_context);
                    }
                    else
                    {
                        _activeUndoHistoryState.ApplyAction(_context);
                    }
                }
                _historyListBox.ActiveMigrationIndex = _historyListBox.SelectedIndex;
            }
        }

        private void _historyListBox_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
    }
}
