/*
 * Panel that lists the active map's layers in a list box, topmost layer first, and turns toolbar,
 * context menu and drag gestures into add, delete, properties and move actions handed to the
 * migrator. Setting ActiveMapState unhooks the old map's layer events and selection binding,
 * refills the rows and hooks the new map, after which the layer list's events keep the rows in
 * step. Row indexes run opposite to layer indexes, and the list box's selected index is bound to
 * the map state's.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using MapEditor.Document;
using MapEditor.DocumentView;
using MapEditor.Actions;
using MapEditor.Dialogs;

namespace MapEditor
{
    internal partial class LayerControl : UserControl
    {
        #region Fields

        private EditStates.MapState _activeMapState;
        private IMigrator _migrator;

        #endregion
        #region Properties

        public EditStates.MapState ActiveMapState
        {
            get
            {
                return _activeMapState;
            }
            set
            {
                // Skipping an unchanged value keeps the handlers from being attached twice;
                // Changing must run while the old state is still stored so it can unhook from it.
                if (_activeMapState != value)
                {
                    OnActiveMapStateChanging();
                    _activeMapState = value;
                    OnActiveMapStateChanged();
                }
            }
        }

        #endregion
        #region Properties

        public IMigrator Migrator
        {
            get
            {
                return _migrator;
            }
            set
            {
                _migrator = value;
            }
        }

        #endregion
        #region Properties

        /// <summary>
        /// Passed straight through to the list box, which holds the value.
        /// </summary>
        public Preview.PreviewControl PreviewControl
        {
            get
            {
                return _layerList.PreviewControl;
            }
            set
            {
                _layerList.PreviewControl = value;
            }
        }

        #endregion

        #region Construction

        public LayerControl()
        {
            InitializeComponent();
        }

        #endregion
        #region Methods

        public void AddLayer()
        {
            // Does nothing until both a map state and a migrator are set.
            if (_activeMapState != null && _migrator != null)
            {
                using (NewLayerForm form = new NewLayerForm())
                {
                    if (form.ShowDialog() == DialogResult.OK)
                    {
                        AddLayerAction action = new AddLayerAction(form.SelectedName, form.SelectedTileWidth, form.SelectedTileHeight);
                        _migrator.CommitAction(action);
                    }
                }
            }
        }

        #endregion
        #region Methods

        /// <summary>
        /// Asks for Yes/No confirmation first; any other answer leaves the map unchanged.
        /// </summary>
        public void DeleteSelectedLayer()
        {
            if (_activeMapState != null && _migrator != null)
            {
                DialogResult deleteDlg = MessageBox.Show(this, "Delete selected layer, are you sure?", "Delete Selected Layer", MessageBoxButtons.YesNo);
                if (deleteDlg == DialogResult.Yes)
                {
                    // The index is read when the user confirms, from the map state rather than the
                    // list box.
                    DeleteLayerAction action = new DeleteLayerAction(_activeMapState.SelectedLayerIndex);
                    _migrator.CommitAction(action);
                }
            }
        }

        #endregion

        #region Methods

        public void SelectedLayerProperties()
        {
            if (_activeMapState != null && _activeMapState.IsSelectedLayerValid())
            {
                Layer selectedLayer = _activeMapState.Map.Layers[_activeMapState.SelectedLayerIndex];

                // The form gets both the index and the layer so its commit action targets the same
                // layer it shows.
                using (LayerPropertiesForm form = new LayerPropertiesForm(_activeMapState.SelectedLayerIndex, selectedLayer))
                {
                    if (form.ShowDialog() == DialogResult.OK)
                    {
                        _migrator.CommitAction(form.GetCommitAction());
                    }
                }

                // Runs whether the dialog was accepted or cancelled, so the selected row is
                // repainted either way.
                _layerList.Invalidate(_layerList.GetItemRectangle(_layerList.ToItemIndex(_activeMapState.SelectedLayerIndex)));
            }
        }

        #endregion

        #region Methods

        protected void OnActiveMapStateChanging()
        {
            if (_activeMapState != null)
            {
                _activeMapState.Map.Layers.LayerAdded -= _map_LayerAdded;
                _activeMapState.Map.Layers.LayerDeleted -= _map_LayerDeleted;
                _activeMapState.Map.Layers.LayerMoved -= _map_LayerMoved;

                // Clearing the bindings detaches the list box's selection from the old map state.
                _layerList.DataBindings.Clear();
            }
        }

        #endregion
        #region Methods

        protected void OnActiveMapStateChanged()
        {
            if (_activeMapState != null)
            {
                _enumerateLayers();
                
                _activeMapState.Map.Layers.LayerAdded += _map_LayerAdded;
                _activeMapState.Map.Layers.LayerDeleted += _map_LayerDeleted;
                _activeMapState.Map.Layers.LayerMoved += _map_LayerMoved;

                Binding selectedLayerIndexBinding = new Binding("SelectedLayerIndex", _activeMapState, "SelectedLayerIndex");
                // OnPropertyChanged writes the list box's selection to the map state as soon as it
                // changes, not on validation.
                selectedLayerIndexBinding.DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged;
                _layerList.DataBindings.Add(selectedLayerIndexBinding);
            }
        }

        #endregion

        #region Methods

        private void _map_LayerMoved(object sender, LayerMovedEventArgs e)
        {
            // the layer list and the layer list bindings are in reversed order
            _changeItems(() => _layerList.MoveItem(_layerList.ToItemIndex(e.OriginalLayerIndex), _layerList.ToItemIndex(e.NewLayerIndex)));
        }

        #endregion
        #region Methods

        private void _map_LayerAdded(object sender, LayerAddedEventArgs e)
        {
            LayerList layers = sender as LayerList;
            if (layers == _activeMapState.Map.Layers)
            {
                // LayerAdded is raised after the insert, so the new layer is already in the list
                // and Count includes it. With 3 layers after adding one at index 0, the row is 2,
                // the bottom of the list box.
                Layer addedLayer = layers[e.LayerIndex];

                // the layer list and the layer list bindings are in reversed order
                int insertAt = (layers.Count - 1) - e.LayerIndex;

                _changeItems(() => _layerList.Items.Insert(insertAt, addedLayer));
            }
        }

        #endregion

        #region Methods

        private void _map_LayerDeleted(object sender, LayerDeletedEventArgs e)
        {
            LayerList layers = sender as LayerList;
            // Only the active map's list is handled.
            if (layers == _activeMapState.Map.Layers)
            {
                _changeItems(() => _layerList.Items.RemoveAt(_layerList.ToItemIndex(e.LayerIndex)));
                // LayerDeleted is raised before the layer is removed, so Count still includes it
                // and Count - 2 is the last layer left. With 3 layers and selection 2, the
                // selection becomes 1; deleting the only layer makes it -1.
                if (_layerList.SelectedLayerIndex >= layers.Count - 1)
                {
                    _layerList.SelectedLayerIndex = layers.Count - 2;
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Mono's ListBox moves its selection while a row is still being inserted or removed, and
        /// the selection binding carries that half-done index into the map state; so the selected
        /// layer is put back in both once the rows have changed.
        /// </summary>
        private void _changeItems(Action change)
        {
            int selectedLayerIndex = _activeMapState.SelectedLayerIndex;
            change();
            _activeMapState.SelectedLayerIndex = selectedLayerIndex;
            _layerList.SelectedLayerIndex = selectedLayerIndex;
        }

        #endregion

        #region Methods

        private void _enumerateLayers()
        {
            _layerList.Items.Clear();
            foreach (Layer layer in _activeMapState.Map.Layers)
            {
                // Inserting each layer at row 0 reverses the order, so the last layer ends up as
                // the first row.
                _layerList.Items.Insert(0, layer);
            }

            // An empty map leaves the selection untouched.
            if (_layerList.Items.Count > 0)
            {
                _layerList.SelectedLayerIndex = 0;
            }
        }

        #endregion

        #region Event Handlers

        private void _addLayer_Click(object sender, EventArgs e)
        {
            AddLayer();
        }

        #endregion
        #region Event Handlers

        private void _deleteSelectedLayer_Click(object sender, EventArgs e)
        {
            DeleteSelectedLayer();
        }

        #endregion

        #region Event Handlers

        private void _layerContextMenu_Opening(object sender, CancelEventArgs e)
        {
            // The menu always opens; only the Properties item is disabled when nothing is
            // selected.
            _layerPropertiesContextMenuItem.Enabled = (_layerList.SelectedLayerIndex != -1);
        }

        #endregion
        #region Event Handlers

        private void _layerProperties_Click(object sender, EventArgs e)
        {
            SelectedLayerProperties();
        }

        #endregion
        #region Event Handlers

        private void _layerList_ListBoxItemMoving(object sender, ListBoxItemMovingEventArgs e)
        {
            // cancel the ListBox itself from changing the item order
            e.Cancel = true;

            // the layer list and the layer list bindings are in reversed order
            _migrator.CommitAction(new MoveLayerAction(_layerList.ToLayerIndex(e.OriginalItemIndex), _layerList.ToLayerIndex(e.NewItemIndex)));
        }

        #endregion

        #region Event Handlers

        private void _layerList_VisibilityClicked(object sender, EventArgs e)
        {
            _activeMapState.Invalidate(0, 0, 0, 0, 0);
        }

        #endregion
    }
}
