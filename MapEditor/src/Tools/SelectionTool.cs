/*
 * Lets the user drag a rectangle over the selected layer to choose tiles: a left press starts the
 * drag, each move updates the selection and the release sets it a final time, while a right press
 * when not dragging clears the selection. The selection is handed to the selection state as a
 * layer-sized tile block in which the chosen cells hold a marker tile and the rest are not set.
 * Activate must run before the mouse handlers, which use the looked-up states directly.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using MapEditor.Document;
using MapEditor.EditStates;
using MapEditor.ToolAttributes;

namespace MapEditor.Tools
{
	[Description("Selection", "Select an area of tiles to cut/copy/paste")]
	[HotKey(Keys.S)]
	internal class SelectionTool : ITool
	{
		public Control CreateOptionsControl()
		{
			return null;
		}

		public void Activate(IEditContext state)
		{
			_mapState = state.GetEditState<MapState>("MapState");
			_selectionState = state.GetEditState<SelectionState>("SelectionState");
			_viewportState = state.GetEditState<ViewportState>("ViewportState");

			_viewportState.Cursor = Cursors.Cross;
		}
		public void Deactivate()
		{
			_viewportState.Cursor = Cursors.Default;
			_mapState = null;
			_selectionState = null;
			_viewportState = null;
		}
		public void MouseDown(int x, int y, MouseButtons button)
		{
			if(!_isDragging)
			{
				if(button == MouseButtons.Left)
				{
					_isDragging = true;

					_dragStartPx = _viewportState.MapWindowCoordToMapCoord(x, y);
					// Remembered so that only releasing this same button ends the drag.
					_dragButton = button;
				}
				else if(button == MouseButtons.Right)
				{
					_selectionState.ClearSelection();
				}
			}
		}
		public void MouseUp(int mouseX, int mouseY, MouseButtons button)
		{
			if(_isDragging && button == _dragButton)
			{
				_isDragging = false;
				
				_updateSelection(mouseX, mouseY);
			}
		}
		public void MouseMove(int x, int y, MouseButtons button)
		{
			if(_isDragging)
			{
				_updateSelection(x, y);
			}
		}
		#region Private Members
		private Point _dragStartPx = Point.Empty;

		private MapState _mapState;
		private SelectionState _selectionState;
		private ViewportState _viewportState;
		private bool _isDragging;
		private MouseButtons _dragButton;
		#endregion
		
		#region Private methods
		private void _updateSelection(int mouseX, int mouseY)
		{
			Point curPx = _viewportState.MapWindowCoordToMapCoord(mouseX, mouseY);
			// Ordering the drag start and current point makes the rectangle the same whichever
			// direction the mouse moves.
			Rectangle selArea = Rectangle.FromLTRB(
				Math.Min(_dragStartPx.X, curPx.X), Math.Min(_dragStartPx.Y, curPx.Y),
				Math.Max(_dragStartPx.X, curPx.X), Math.Max(_dragStartPx.Y, curPx.Y)
			);
			
			if(_mapState.IsSelectedLayerValid())
			{
				Layer layer = _mapState.Map.Layers[_mapState.SelectedLayerIndex];
				
				// Converts pixels to tiles by integer division; the +1 makes the tiles holding the
				// right and bottom corner pixels inclusive. Example: with 32-pixel tiles, pixels
				// 40 to 100 across give tiles 1 up to but not including 4.
				Rectangle selTileArea = Rectangle.FromLTRB(
					selArea.Left / layer.TileWidth,
					selArea.Top / layer.TileHeight,
					selArea.Right / layer.TileWidth + 1,
					selArea.Bottom / layer.TileHeight + 1
				);
				// Clipping to the layer's tile block keeps the loops below in bounds when the drag
				// runs past the edge of the layer.
				selTileArea = Rectangle.Intersect(selTileArea,
				                                  new Rectangle(0, 0, layer.Tiles.Width, layer.Tiles.Height));
				
				TileBlock tiles = new TileBlock(layer.Tiles.Width, layer.Tiles.Height);
				
				for(int y = selTileArea.Top; y < selTileArea.Bottom; y++)
				{
					for(int x = selTileArea.Left; x < selTileArea.Right; x++)
					{
						// Each chosen cell gets the same marker tile, so the block works as a mask
						// over the whole layer rather than as a copy of its tiles.
						tiles[x, y] = new Tile(0, 1);
					}
				}
				
				// This runs on every mouse move during the drag as well as on release, so the
				// stored selection follows the mouse.
				_selectionState.SetSelection(tiles, layer.TileWidth, layer.TileHeight);
			}
		}
		#endregion
	}
}
