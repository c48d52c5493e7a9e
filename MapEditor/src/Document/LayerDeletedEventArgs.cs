/*
 * Carries the index of a deleted layer to event handlers.
 */
namespace MapEditor.Document {
    public class LayerDeletedEventArgs {
        public readonly int LayerIndex;

        public LayerDeletedEventArgs (int layerIndex) {
            LayerIndex = layerIndex;
        }
    }
}
