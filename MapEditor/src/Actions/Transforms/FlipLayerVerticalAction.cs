/*
 * Undoable action that mirrors one layer's rows top to bottom and marks the whole layer for
 * redraw; Revert simply flips again, since two vertical flips restore the original rows.
 */
namespace MapEditor.Actions.Transforms {
    internal class FlipLayerVerticalAction : IAction {
        private int _layerIndex;

        public FlipLayerVerticalAction(int layerIndex) {
            _layerIndex = layerIndex;
        }

        public void Apply (IEditContext context) {
            EditStates.MapState mapState = context.GetEditState<EditStates.MapState>("MapState");

            // The layer is looked up by index on each Apply and Revert, so that index must still
            // name the same layer when undo runs.
            Document.Layer layer = mapState.Map.Layers[_layerIndex];
            LayerTransforms.FlipLayerVertical(layer);

            // The whole layer is invalidated, since every row may have moved.
            mapState.Invalidate(_layerIndex, 0, 0, layer.Tiles.Width, layer.Tiles.Height);
        }

        public void Revert (IEditContext context) {
            Apply(context);
        }

        public override string ToString() {
            return "Flip Layer Vertically";
        }

        public override int  GetHashCode() {
 	        return base.GetHashCode();
        }
    }
}
