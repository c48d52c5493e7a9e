using MapEditor.EditStates;

namespace MapEditor
{
	/// <summary>
	/// Used to migrate a document from one state to another.
	/// </summary>
	internal class Migrator : IMigrator, IEditService
	{
		#region IMigrator members

		private IEditContext _editState;
		private UndoHistoryState _historyState;

		public Migrator(IEditContext editState)
		{
			_editState = editState;
			_historyState = editState.GetEditState<UndoHistoryState>(typeof(UndoHistoryState));
		}

		public void CommitAction(IAction action)
		{
			// The action is added to the history before it is applied; ApplyAction then applies
			// the pending action.
			_historyState.AddAction(action);
			_historyState.ApplyAction(_editState);
		}

		#endregion
	}
}
