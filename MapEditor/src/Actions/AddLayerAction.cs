/*
 * Undoable action that appends a new layer to the map held by the "MapState" edit state and
 * removes it again on revert. Apply records the index the layer landed at, and Revert removes the
 * layer at that position and resets the index. Because removal is by position, the layer list must
 * be as Apply left it when Revert runs.
 */
using MapEditor.EditStates;
using MapEditor.Document;

namespace MapEditor.Actions
{
    class AddLayerAction : IAction
    {
        /// <summary>
        /// -1 means not applied; Revert throws ActionNotAppliedException while the field holds this
        /// value.
        /// </summary>
        private int _layerIndex = -1;
        private string _name;
        private int _tileWidth;
        private int _tileHeight;

        public AddLayerAction (string name, int tileWidth, int tileHeight)
        {
            this._name = name;
            this._tileWidth = tileWidth;
            this._tileHeight = tileHeight;
        }

        #region IAction Members

        public void Apply(IEditContext editState)
        {
            MapState mapState = editState.GetEditState<MapState>("MapState");
            // The count before Add is the new layer's index: with 3 existing layers, the new layer
            // gets index 3.
            _layerIndex = mapState.Map.Layers.Count;
            mapState.Map.Layers.Add(mapState.Map.CreateLayer(_name, _tileWidth, _tileHeight));
            mapState.Invalidate(0, 0, 0, 0, 0);
        }

        public void Revert(IEditContext editState)
        {
            if (_layerIndex == -1)
            {
                throw new ActionNotAppliedException();
            }
            MapState mapState = editState.GetEditState<MapState>("MapState");
            mapState.Map.Layers.RemoveAt(_layerIndex);
            // Reset so that a second Revert without a new Apply throws instead of removing another
            // layer.
            _layerIndex = -1;
            mapState.Invalidate(0, 0, 0, 0, 0);
        }

        #endregion
        public override string ToString()
        {
            return string.Format("Add layer {0}", _name);
        }
        /// <summary>
        /// Defers to object's hash, so each instance hashes by identity.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
