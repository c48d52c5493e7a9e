namespace MapEditor.Document
{
    /// <summary>
    /// Contains the origin and destination layer index for a MovingLayers event.
    /// </summary>
    public class LayerMovedEventArgs
    {
        /// <summary>
        /// The original position of the layer being moved.
        /// </summary>
        public readonly int OriginalLayerIndex;

        /// <summary>
        /// The new position of the layer being moved.
        /// </summary>
        public readonly int NewLayerIndex;

        /// <summary>
        /// Constructs a new eventargs with the given info.
        /// </summary>
        public LayerMovedEventArgs(int originalLayerIndex, int newLayerIndex)
        {
            // Both indices are fixed at construction. The fields are readonly, so handlers cannot
            // alter them.
            OriginalLayerIndex = originalLayerIndex;
            NewLayerIndex = newLayerIndex;
        }
    }
}
