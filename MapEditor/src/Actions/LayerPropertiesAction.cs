/*
 * Undoable edit that sets one layer's name and visibility through the "MapState" edit state. Apply
 * saves the layer's current name and visibility just before overwriting them, so Revert restores
 * correct values only after Apply has run on the same layer. Both calls then invalidate that
 * layer.
 */
using GFX;
using MapEditor.Document;
using MapEditor.EditStates;

namespace MapEditor.Actions
{
    /// <summary>
    /// Edits some layer properties, keeping track of enough state to be able to
    /// revert.
    /// </summary>
    class LayerPropertiesAction : IAction
    {
        /// <summary>
        /// Position in the map's layer list. It is not range-checked here, so it must still name
        /// the same layer when Revert runs.
        /// </summary>
        private int _layerIndex;
        private string _newName;
        /// <summary>
        /// Stays empty until Apply records the real name.
        /// </summary>
        private string _oldName = string.Empty;
        private bool _newVisible;
        private bool _oldVisible;

        public LayerPropertiesAction(int layerIndex, string name, bool visible)
        {
            _layerIndex = layerIndex;
            _newName = name;
            _newVisible = visible;
        }

        #region IAction Members

        public void Apply(IEditContext context)
        {
            MapState mapState = context.GetEditState<MapState>("MapState");

            // Capture the old name and write the new one
            _oldName = mapState.Map.Layers[_layerIndex].Name;
            mapState.Map.Layers[_layerIndex].Name = _newName;
            _oldVisible = mapState.Map.Layers[_layerIndex].Visible;
            mapState.Map.Layers[_layerIndex].Visible = _newVisible;
            // Passes the layer index with a zero-sized area, since only properties changed and no
            // tiles moved.
            mapState.Invalidate(_layerIndex, 0, 0, 0, 0);
        }

        public void Revert(IEditContext context)
        {
            MapState mapState = context.GetEditState<MapState>("MapState");

            mapState.Map.Layers[_layerIndex].Name = _oldName;
            mapState.Map.Layers[_layerIndex].Visible = _oldVisible;
            mapState.Invalidate(_layerIndex, 0, 0, 0, 0);
        }

        #endregion

        public override string ToString()
        {
            return "Layer Properties";
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
