/*
 * Holds the editor's current map, its selected layer index and a flag that marks the map as
 * needing a redraw, and raises events when any of these change. Setting Map moves the LayerDeleted
 * subscription from the old map's layer list to the new one before MapChanged fires, so deleting
 * the selected layer always acts on the current map. Invalidate sets the flag and reports either
 * the whole map or one layer rectangle to listeners; Validate only clears the flag and raises
 * nothing.
 */
using System;
using System.Windows.Forms;

using MapEditor.Document;
using MapEditor.TileSelections;

namespace MapEditor.EditStates
{
	internal class MapState : IEditState
	{
		public Map Map
		{
			get { return _map; }
			set
			{
				OnMapChanging();
				_map = value;
				OnMapChanged();
			}
		}
		public event EventHandler MapChanged;
		

		///<summary>
		///The currently selected layer.
		///</summary>
		public int SelectedLayerIndex
		{
			get { return _selectedLayerIndex; }
			set
			{
				if(_selectedLayerIndex != value)
				{
					// The index -1 means no layer is selected; leaving -1 accepts any value, but
					// after that only indexes valid for the current map are accepted, so the
					// setter never returns the selection to -1.
					if(_selectedLayerIndex == -1 || _map.IsValidLayerIndex(value))
					{
						_selectedLayerIndex = value;
						if(SelectedLayerIndexChanged != null)
							SelectedLayerIndexChanged(this, EventArgs.Empty);
					}
				}
			}
		}
		///<summary>
		///An event that is raised whenever the selected layer is changed.
		///</summary>
		public event EventHandler SelectedLayerIndexChanged;
		
		public bool IsSelectedLayerValid()
		{
			return _map.IsValidLayerIndex(_selectedLayerIndex);
		}


		public bool IsMapInvalidated
		{
			get { return _invalidated; }
		}
		///<summary>
		///An event that is raised whenever the map has changed in some way
		///and needs to be refreshed.
		///</summary>
		public event MapInvalidatedEventHandler MapInvalidated;
		public void Invalidate()
		{
			_invalidated = true;
			if(MapInvalidated != null)
				MapInvalidated(this, MapInvalidatedEventArgs.GlobalInvalidate);
		}
		public void Invalidate(int layer, int left, int top, int width, int height)
		{
			_invalidated = true;
			if(MapInvalidated != null)
				MapInvalidated(this, new MapInvalidatedEventArgs(layer, left, top, width, height));
		}
		public void Validate()
		{
			_invalidated = false;
		}

		#region Private Members
		private Map _map = null;

		private int _selectedLayerIndex = -1;
		
		private bool _invalidated = false;
		#endregion

		#region Private methods
		protected void OnMapChanging()
		{
			if(_map != null)
			{
				_map.Layers.LayerDeleted -= new LayerDeletedEventHandler(_map_LayerDeleted);
			}
		}
		protected void OnMapChanged()
		{
			if(_map != null)
			{
				_map.Layers.LayerDeleted += new LayerDeletedEventHandler(_map_LayerDeleted);
			}
			if(MapChanged != null) MapChanged(this, EventArgs.Empty);
		}
		
		private void _map_LayerDeleted(object sender, LayerDeletedEventArgs e)
		{
			// Deleting the selected layer moves the selection to the layer before it; when that
			// layer was index 0 the new value -1 is not a valid index, so the setter rejects it
			// and the selection stays at 0.
			if(SelectedLayerIndex == e.LayerIndex) SelectedLayerIndex--;
		}
		#endregion
	}
}
