/*
 * Undoable horizontal flip of every layer in the map, each done in place by LayerTransforms,
 * followed by a full-map invalidate. Revert reapplies the flip, which undoes it because mirroring
 * twice restores the original.
 */
using MapEditor.EditStates;

namespace MapEditor.Actions.Transforms
{
    class FlipMapHorizontalAction : IAction
    {
        #region IAction Members

        public void Apply(IEditContext context)
        {
            MapState mapState = context.GetEditState<MapState>("MapState");

            foreach (MapEditor.Document.Layer layer in mapState.Map.Layers)
                LayerTransforms.FlipLayerHorizontal(layer);
            
            mapState.Invalidate();
        }

        public void Revert(IEditContext context)
        {
            Apply(context);
        }

        #endregion

        public override string ToString()
        {
            return "Flip Map Horizontally";
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
