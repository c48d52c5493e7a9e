/*
 * Carries the index of the layer whose preview was updated to event handlers.
 */
using MapEditor.Document;

namespace MapEditor.Preview {
    internal class LayerPreviewUpdatedEventArgs {
        public readonly int LayerIndex;

        public LayerPreviewUpdatedEventArgs(int layerIndex) {
            LayerIndex = layerIndex;
        }
    }
}
