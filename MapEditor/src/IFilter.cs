namespace MapEditor
{
    /// <summary>
    /// Represents a type that is capable of improving the tile attributes
    /// tileset information from the document.
    /// </summary>
    interface IFilter
    {
        /// <summary>
        /// Runs against the whole edit context, not one layer.
        /// </summary>
        void Filter(IEditContext state);
    }
}
