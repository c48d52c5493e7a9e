/*
 * Deletes one map layer as an undoable action. Apply removes the layer at the index and keeps it
 * with its name; Revert puts it back at the same index. The stored layer marks the applied state,
 * so Revert must follow Apply.
 */
namespace MapEditor.Actions
{
    class DeleteLayerAction : IAction
    {
        #region Fields (3) 

        int _layerIndex;
        /// <summary>
        /// Null until Apply and again after Revert; Revert throws while it is null.
        /// </summary>
        MapEditor.Document.Layer _layer;
        /// <summary>
        /// Still set after Revert, so ToString keeps naming the layer.
        /// </summary>
        string _layerName = string.Empty;

        #endregion Fields 

        #region Constructors (1) 

        public DeleteLayerAction(int layerIndex)
        {
            _layerIndex = layerIndex;
        }

        #endregion Constructors 

        #region Methods (4) 

        // Public Methods (4) 

        public void Apply(IEditContext editState)
        {
            MapEditor.EditStates.MapState mapEditState = editState.GetEditState<MapEditor.EditStates.MapState>(typeof(MapEditor.EditStates.MapState));
            // The index must be in range, because it is used directly.
            _layer = mapEditState.Map.Layers[_layerIndex];
            _layerName = _layer.Name;
            mapEditState.Map.Layers.RemoveAt(_layerIndex);
            mapEditState.Invalidate();
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public void Revert(IEditContext editState)
        {
            if (_layer == null)
            {
                throw new ActionNotAppliedException();
            }
            MapEditor.EditStates.MapState mapEditState = editState.GetEditState<MapEditor.EditStates.MapState>(typeof(MapEditor.EditStates.MapState));
            // Restores the old order only if the list is as Apply left it.
            mapEditState.Map.Layers.Insert(_layerIndex, _layer);
            _layer = null;

            mapEditState.Invalidate();
        }

        public override string ToString()
        {
            return string.Format("Delete layer {0}", _layerName);
        }

        #endregion Methods 
    }
}
