/*
 * Shows a scaled-down image of the whole map with a white rectangle marking the area the viewport
 * shows, and scrolls the viewport to the point clicked. It keeps one reduced bitmap per map layer,
 * built from cached reduced tilesets, and keeps that list in step with the map's layer added,
 * deleted, moved and invalidated events. Any change to a layer bitmap marks the merged image
 * stale, and the next paint composites the visible layers over black into a control-sized cache
 * and draws from it. GlobalTilesets and ActiveTilesetIdMapper need to be set before
 * ActiveMapState, since assigning a map state builds the layer bitmaps at once.
 */
using System;
using System.Drawing;
using MapEditor.EditStates;
using System.Windows.Forms;
using MapEditor.Document;
using System.Collections.Generic;
using System.Drawing.Imaging;

namespace MapEditor.Preview
{
	/// <summary>
	/// Represents a static preview of the map.
	/// </summary>
	internal class PreviewControl : PictureBox
	{
		/// <summary>
		/// Fixed scale of the layer and tileset bitmaps: each tile is drawn at one sixteenth of its
		/// size, so a 32-pixel tile becomes 2 pixels.
		/// </summary>
		private const float ReductionFactor = 16;

		/// <summary>
		/// Map units per control pixel, refitted whenever the map state or the control size
		/// changes.
		/// </summary>
		private float _reductionFactor = 32;
		private Bitmap _mapPreviewCache;
		/// <summary>
		/// Set whenever a layer bitmap changes or the layer order shifts; OnPaint rebuilds
		/// _mapPreviewCache only while this is true.
		/// </summary>
		private bool _cacheOutOfDate;
		/// <summary>
		/// Reduced tilesets keyed by global tileset id; they are kept across map state changes and
		/// freed only when the handle is destroyed.
		/// </summary>
		private Dictionary<ushort, TilesetPreview> _tilesets = new Dictionary<ushort, TilesetPreview>();
		/// <summary>
		/// One bitmap per map layer, in the same order as Map.Layers; _mergeLayers and the event
		/// handlers index both lists with the same value.
		/// </summary>
		private List<Bitmap> _layerPreviews = new List<Bitmap>();
		private MapState _activeMapState;
		private ViewportState _activeViewportState;
		private ITilesetIdMapper _activeTilesetIdMapper;
		private TilesetTable _globalTilesets;

		public MapState ActiveMapState
		{
			get { return _activeMapState; }
			set
			{
				// The equality check keeps handlers from being attached twice when the same state
				// is assigned again.
				if (_activeMapState != value)
				{
					OnActiveMapStateChanging();
					_activeMapState = value;
					OnActiveMapStateChanged();
				}
			}
		}

		public ViewportState ActiveViewportState
		{
			get { return _activeViewportState; }
			set
			{
				if (_activeViewportState != value)
				{
					OnActiveViewportStateChanging();
					_activeViewportState = value;
					OnActiveViewportStateChanged();
				}
			}
		}

		public ITilesetIdMapper ActiveTilesetIdMapper
		{
			get { return _activeTilesetIdMapper; }
			set
			{
				_activeTilesetIdMapper = value;
			}
		}

		public TilesetTable GlobalTilesets
		{
			get { return _globalTilesets; }
			set
			{
				_globalTilesets = value;
			}
		}

		public event LayerPreviewUpdatedEventHandler LayerPreviewUpdated;

		/// <summary>
		/// Returns null for an index outside the list instead of throwing.
		/// </summary>
		public Bitmap GetLayerPreview(int layerIndex)
		{
			if (layerIndex >= 0 && layerIndex < _layerPreviews.Count)
				return _layerPreviews[layerIndex];

			return null;
		}

		#region preview logic

		#region initialization

		private void OnActiveViewportStateChanging()
		{
			if (_activeViewportState != null)
			{
				// Removing a newly built delegate works because delegates compare equal on target
				// and method.
				_activeViewportState.ScrollXChanged -= new EventHandler(_activeViewportState_ScrollXChanged);
				_activeViewportState.ScrollYChanged -= new EventHandler(_activeViewportState_ScrollYChanged);
			}
		}

		private void OnActiveViewportStateChanged()
		{
			if (_activeViewportState != null)
			{
				_activeViewportState.ScrollXChanged += new EventHandler(_activeViewportState_ScrollXChanged);
				_activeViewportState.ScrollYChanged += new EventHandler(_activeViewportState_ScrollYChanged);
			}
		}

		private void _activeViewportState_ScrollYChanged(object sender, EventArgs e)
		{
			this.Invalidate();
		}

		private void _activeViewportState_ScrollXChanged(object sender, EventArgs e)
		{
			this.Invalidate();
		}

		/// <summary>
		/// Ties various events up.
		/// </summary>
		private void OnActiveMapStateChanged()
		{
			if (_activeMapState != null)
			{
				_activeMapState.Map.Layers.LayerAdded += new LayerAddedEventHandler(_map_LayerAdded);
				_activeMapState.Map.Layers.LayerDeleted += new LayerDeletedEventHandler(_map_LayerDeleted);
				_activeMapState.Map.Layers.LayerMoved += new LayerMovedEventHandler(_map_LayerMoved);
				_activeMapState.MapInvalidated += new MapInvalidatedEventHandler(_map_MapInvalidated);

				// Fits the map's longer side into the control's shorter side: a 3200 by 1600 map
				// in a 200 by 150 control gives 3200 / 150, about 21.3 map units per pixel.
				_reductionFactor = (float)Math.Max(_activeMapState.Map.Width, _activeMapState.Map.Height) /
					Math.Min(Width, Height);

				// Building every layer bitmap draws tiles through _getTilesetPreview, so the
				// tileset mapper and table must already be set.
				_makeLayerPreviews();
				this.Invalidate();
			}
		}

		private void OnActiveMapStateChanging()
		{
			if (_activeMapState != null)
			{
				_activeMapState.Map.Layers.LayerAdded -= new LayerAddedEventHandler(_map_LayerAdded);
				_activeMapState.Map.Layers.LayerDeleted -= new LayerDeletedEventHandler(_map_LayerDeleted);
				_activeMapState.Map.Layers.LayerMoved -= new LayerMovedEventHandler(_map_LayerMoved);
				_activeMapState.MapInvalidated -= new MapInvalidatedEventHandler(_map_MapInvalidated);

				// Layer bitmaps belong to the old map and are freed; tileset previews stay cached.
				_cleanupLayerPreviews();
			}
		}

		#endregion

		#region event handlers

		private void _map_MapInvalidated(object sender, MapInvalidatedEventArgs e)
		{
			if (e.IsGlobalInvalidate())
			{
				_updateLayerPreviews();
			}
			else
			{
				// A partial invalidation redraws only the given rectangle, in tiles, of that
				// layer's bitmap.
				_updateLayerPreview(e.LayerIndex, _layerPreviews[e.LayerIndex], new Rectangle(e.Left, e.Top, e.Width, e.Height));
			}

			this.Invalidate();
		}

		/// <summary>
		/// Handles the LayerAdded event.
		/// </summary>
		private void _map_LayerAdded(object sender, LayerAddedEventArgs e)
		{
			// _makeLayerPreview reads the layer from the map at this index, so the map must
			// already hold it; the LayerPreviewUpdated raised while building comes before the
			// bitmap is in the list.
			_layerPreviews.Insert(e.LayerIndex, _makeLayerPreview(e.LayerIndex));
			this.Invalidate();
		}

		/// <summary>
		/// Handles the LayerDeleted event.
		/// </summary>
		private void _map_LayerDeleted(object sender, LayerDeletedEventArgs e)
		{
			_layerPreviews[e.LayerIndex].Dispose();
			_layerPreviews.RemoveAt(e.LayerIndex);
			_cacheOutOfDate = true;
			this.Invalidate();
		}

		private void _map_LayerMoved(object sender, LayerMovedEventArgs e)
		{
			// The bitmap is reused rather than redrawn. Removal happens first, so the new index
			// counts from the shortened list: moving 0 to 2 in A, B, C gives B, C, A.
			Bitmap bmp = _layerPreviews[e.OriginalLayerIndex];
			_layerPreviews.RemoveAt(e.OriginalLayerIndex);
			_layerPreviews.Insert(e.NewLayerIndex, bmp);
			_cacheOutOfDate = true;
			this.Invalidate();
		}

		#endregion

		#region overridden methods

		protected override void OnCreateControl()
		{
			base.OnCreateControl();

			if (!this.DesignMode)
			{
				this.Cursor = Cursors.Hand;

				// No cache is created in design mode. OnPaint then relies on OnSizeChanged having
				// created one, which is replaced here.
				if (_mapPreviewCache != null)
					_mapPreviewCache.Dispose();
				_mapPreviewCache = new Bitmap(Width, Height);
				_cacheOutOfDate = true;
			}
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);

			if (_mapPreviewCache != null)
			{
				_mapPreviewCache.Dispose();
			}

			_mapPreviewCache = new Bitmap(Width, Height);
			_cacheOutOfDate = true;

			// The map is fitted to the new size, as OnActiveMapStateChanged fits it.
			if (_activeMapState != null)
				_reductionFactor = (float)Math.Max(_activeMapState.Map.Width, _activeMapState.Map.Height) /
					Math.Min(Width, Height);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);

			if (_activeViewportState != null && _activeMapState != null && e.Button == MouseButtons.Left)
			{
				// Control pixels times the fit factor give map units; a click at (10, 5) with a
				// factor of 20 scrolls to (200, 100).
				float x = e.X * _reductionFactor;
				float y = e.Y * _reductionFactor;
				_activeViewportState.Scroll = new Point((int)x, (int)y);
			}
		}

		protected override void OnPaint(PaintEventArgs pe)
		{
			base.OnPaint(pe);

			if (_cacheOutOfDate)
			{
				using (Graphics g = Graphics.FromImage(_mapPreviewCache))
				{
					_mergeLayers(g, new Rectangle(0, 0, Width, Height));
				}
				_cacheOutOfDate = false;
			}

			// Copies only the clip rectangle from the cache, to the same position.
			pe.Graphics.DrawImage(_mapPreviewCache, pe.ClipRectangle.X, pe.ClipRectangle.Y, pe.ClipRectangle, GraphicsUnit.Pixel);

			if (_activeViewportState != null && _activeMapState != null)
			{
				Point topLeftMap = _activeViewportState.MapWindowCoordToMapCoord(0, 0);
				Point bottomRightMap = _activeViewportState.MapWindowCoordToMapCoord(_activeViewportState.Width,
					_activeViewportState.Height);

				// Map coordinates of the viewport's corners, divided by the fit factor, give the
				// outline in control pixels.
				float factor = 1f / _reductionFactor;
				float x = topLeftMap.X;
				float y = topLeftMap.Y;
				float width = bottomRightMap.X - x;
				float height = bottomRightMap.Y - y;

				pe.Graphics.DrawRectangle(Pens.White, x * factor, y * factor, width * factor, height * factor);
			}
		}

		protected override void OnHandleDestroyed(EventArgs e)
		{
			base.OnHandleDestroyed(e);

			// Only bitmaps are freed here; the event subscriptions to the map and viewport states
			// remain.
			_cleanupLayerPreviews();
			_cleanupTilesetPreviews();
			if (_mapPreviewCache != null)
			{
				_mapPreviewCache.Dispose();
				_mapPreviewCache = null;
			}
		}

		#endregion

		#region preview modification code

		private void _cleanupLayerPreviews()
		{
			foreach (Bitmap bmp in _layerPreviews)
			{
				bmp.Dispose();
			}
			_layerPreviews.Clear();
		}

		private void _cleanupTilesetPreviews()
		{
			foreach (KeyValuePair<ushort, TilesetPreview> pair in _tilesets)
			{
				pair.Value.Dispose();
			}
			_tilesets.Clear();
		}

		private void _makeLayerPreviews()
		{
			// Starts from an empty list so the indexes line up with Map.Layers.
			_cleanupLayerPreviews();

			LayerList layers = _activeMapState.Map.Layers;
			for (int i = 0; i < layers.Count; ++i)
			{
				_layerPreviews.Add(_makeLayerPreview(i));
			}
		}

		private Bitmap _makeLayerPreview(int layerIndex)
		{
			Layer layer = _activeMapState.Map.Layers[layerIndex];
			// Bitmap size is the layer's pixel size over 16: 100 by 80 tiles of 32 pixels give a
			// 200 by 160 bitmap.
			Bitmap layerPreview = new Bitmap(
				(int)(layer.Tiles.Width * layer.TileWidth / ReductionFactor),
				(int)(layer.Tiles.Height * layer.TileHeight / ReductionFactor));

			_updateLayerPreview(layerIndex, layerPreview);

			return layerPreview;
		}

		/// <summary>
		/// Updates all layer previews.
		/// </summary>
		private void _updateLayerPreviews()
		{
			for (int i = 0; i < _layerPreviews.Count; ++i)
			{
				Bitmap bmp = _layerPreviews[i];
				_updateLayerPreview(i, bmp);
			}
		}

		/// <summary>
		/// Updates a layer preview.
		/// </summary>
		/// <param name="layerIndex">The index of the layer to update.</param>
		/// <param name="layerPreview">The layer preview image.</param>
		private void _updateLayerPreview(int layerIndex, Bitmap layerPreview)
		{
			Layer layer = _activeMapState.Map.Layers[layerIndex];
			_updateLayerPreview(layerIndex, layerPreview, new Rectangle(0, 0, layer.Tiles.Width, layer.Tiles.Height));
		}

		private void _updateLayerPreview(int layerIndex, Bitmap layerPreview, Rectangle area)
		{
			Layer layer = _activeMapState.Map.Layers[layerIndex];

			using (Graphics g = Graphics.FromImage(layerPreview))
			{
				float tileWidth = layer.TileWidth / ReductionFactor;
				float tileHeight = layer.TileHeight / ReductionFactor;

				// Clears the area to magenta, which _mergeLayers treats as transparent; empty
				// tiles are skipped below and so stay see-through. The fill uses the unclamped
				// area, and drawing outside the bitmap is clipped.
				g.FillRectangle(Brushes.Magenta, new RectangleF(
					area.X * tileWidth, area.Y * tileHeight,
					area.Width * tileWidth, area.Height * tileHeight));

				Tile tile;
				TileBlock tiles = layer.Tiles;
				// Clamps the tile area to the block so indexing stays in range; the loops draw
				// nothing when the area lies wholly outside.
				Rectangle bounds = Rectangle.FromLTRB(
					area.Left < 0 ? 0 : area.Left,
					area.Top < 0 ? 0 : area.Top,
					area.Right > tiles.Width ? tiles.Width : area.Right,
					area.Bottom > tiles.Height ? tiles.Height : area.Bottom);
				TilesetPreview preview;
				for (int y = bounds.Top; y < bounds.Bottom; ++y)
				{
					for (int x = bounds.Left; x < bounds.Right; ++x)
					{
						tile = tiles[x, y];
						if (tile == Tile.Empty)
							continue;

						preview = _getTilesetPreview(tile.TilesetId);
						preview.DrawTile(tile.TileId, g, new PointF(x * tileWidth, y * tileHeight));
					}
				}
			}
			// Marks the merged image stale so the next OnPaint recomposites it.
			_cacheOutOfDate = true;

			if (LayerPreviewUpdated != null)
				LayerPreviewUpdated(this, new LayerPreviewUpdatedEventArgs(layerIndex));
		}

		private void _mergeLayers(Graphics g, Rectangle area)
		{
			g.FillRectangle(Brushes.Black, area);
			// Magenta pixels in the layer bitmaps become transparent, letting lower layers show
			// through.
			ImageAttributes attrs = new ImageAttributes();
			attrs.SetColorKey(Color.Magenta, Color.Magenta);

			// Converts control pixels to layer-bitmap pixels: with a fit factor of 21.3 the ratio
			// is about 1.33, so a 200 by 150 control reads about a 266 by 200 region of each
			// bitmap.
			float factor = _reductionFactor / ReductionFactor;
			Rectangle bitmapArea = new Rectangle((int)(area.X * factor), (int)(area.Y * factor),
				(int)(area.Width * factor), (int)(area.Height * factor));

			// Layers are drawn in index order over the black fill, so higher indexes cover lower
			// ones; visibility is read from Map.Layers at the same index.
			for (int i = 0; i < _layerPreviews.Count; ++i)
			{
				if (!_activeMapState.Map.Layers[i].Visible)
					continue;

				Bitmap preview = _layerPreviews[i];
				g.DrawImage(preview, area,
					bitmapArea.Left, bitmapArea.Top, bitmapArea.Width, bitmapArea.Height, GraphicsUnit.Pixel, attrs);
			}
			attrs.Dispose();
		}

		private TilesetPreview _getTilesetPreview(ushort localTilesetId)
		{
			// Tiles hold local tileset ids; the mapper turns them into global ids so the cache and
			// GlobalTilesets are keyed the same way.
			ushort globalTilesetId = _activeTilesetIdMapper.GetGlobalIdFromLocalId(localTilesetId);
			if (_tilesets.ContainsKey(globalTilesetId))
				return _tilesets[globalTilesetId];
			else
			{
				// Built on first use at the fixed scale, then reused for every later tile of that
				// tileset.
				TilesetPreview result = new TilesetPreview(_globalTilesets[globalTilesetId], ReductionFactor);

				_tilesets[globalTilesetId] = result;

				return result;
			}
		}

		#endregion

		#endregion
	}
}
