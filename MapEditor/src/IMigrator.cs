using MapEditor.EditStates;

namespace MapEditor
{
    /// <summary>
    /// An edit service that commits actions.
    /// </summary>
    interface IMigrator : IEditService
    {
        /// <summary>
        /// Committing an action applies it through the migrator, which records it for revert.
        /// </summary>
        void CommitAction(IAction action);
    }
}
