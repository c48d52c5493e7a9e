namespace MapEditor
{
    /// <summary>
    /// An action that can be performed in the map editor application at the
    /// edit state level.
    /// </summary>
    interface IAction
    {
        /// <summary>
        /// On execution of the action, modifies the state provided in state to
        /// perform the given action and update the state as necessary.
        /// </summary>
        /// <param name="context"></param>
        void Apply(IEditContext context);

        /// <summary>
        /// Reverts the document state and active state based on the provided
        /// context.
        /// </summary>
        /// <param name="context"></param>
        void Revert(IEditContext context);
    }
}
