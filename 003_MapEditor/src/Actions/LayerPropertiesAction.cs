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
        private int _layerIndex;
        private string _newName;
        /// <summary>
        /// Holds a usable value only after Apply; calling Revert before Apply would set the name to
        /// an empty string.
        /// </summary>
        private string _oldName = string.Empty;

        public LayerPropertiesAction(int layerIndex, string name)
        {
            _layerIndex = layerIndex;
            _newName = name;
        }

        #region IAction Members

        public void Apply(IEditContext context)
        {
            MapState mapState = context.GetEditState<MapState>("MapState");

            // Capture the old name and write the new one
            _oldName = mapState.Map.Layers[_layerIndex].Name;
            mapState.Map.Layers[_layerIndex].Name = _newName;
        }

        public void Revert(IEditContext context)
        {
            MapState mapState = context.GetEditState<MapState>("MapState");

            mapState.Map.Layers[_layerIndex].Name = _oldName;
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
