namespace MapEditor.EditStates
{
    /// <summary>
    /// A service that an edit context holds and hands out by type or name, such as the migrator.
    /// </summary>
    interface IEditService
    {
    }
}
