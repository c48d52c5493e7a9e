/*
 * Flips every layer of the map vertically in place, then invalidates the map state. Flipping twice
 * restores the original, so Revert applies the flip again and the action keeps no saved state.
 */
using MapEditor.EditStates;
using MapEditor.Document;
namespace MapEditor.Actions.Transforms
{
    class FlipMapVerticalAction : IAction
    {
        public void Apply(IEditContext context)
        {
            MapState mapState = context.GetEditState<MapState>("MapState");

            foreach (Layer l in mapState.Map.Layers)
            {
                LayerTransforms.FlipLayerVertical(l);
            }

            mapState.Invalidate();
        }

        public void Revert(IEditContext context)
        {
            // flipping is its own reversal
            Apply(context);
        }

        public override string ToString()
        {
            return "Flip Map Vertically";
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
