namespace MapEditor.EditStates
{
    /// <summary>
    /// A piece of editor state that an edit context holds and hands out by type or name.
    /// </summary>
    interface IEditState
    {
    }
}
