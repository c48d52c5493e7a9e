/*
 * Undoable horizontal flip of one layer's tiles using LayerTransforms. Flipping twice restores the
 * original, so no earlier state is stored and Revert just flips again.
 */
using MapEditor.EditStates;
using MapEditor.Document;

namespace MapEditor.Actions.Transforms
{
    class FlipLayerHorizontalAction : IAction
    {
        private int _layerIndex;

        public FlipLayerHorizontalAction(int layerIndex)
        {
            _layerIndex = layerIndex;
        }

        #region IAction Members

        public void Apply(IEditContext context)
        {
            MapState mapState = context.GetEditState<MapState>("MapState");
            Layer layer = mapState.Map.Layers[_layerIndex];
            LayerTransforms.FlipLayerHorizontal(layer);
            // Only this layer's view is invalidated, not the whole map, but all of the layer.
            mapState.Invalidate(_layerIndex, 0, 0, layer.Tiles.Width, layer.Tiles.Height);
        }

        public void Revert(IEditContext context)
        {
            // Correct only because a second mirror cancels the first.
            Apply(context);
        }

        #endregion

        public override string ToString()
        {
            return "Flip Layer Horizontally";
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
