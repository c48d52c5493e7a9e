/*
 * Draws the current selection by stamping one sprite over each non-empty cell of the selection
 * block for the given tile size. The tile size sets both where each sprite goes and how large it
 * is drawn. The sprite is built once from the device's sprite factory and released on Dispose; the
 * finalizer only drops references.
 */
using System;
using GFX;
using MapEditor.EditStates;
using System.Drawing;
using MapEditor.Document;
using Tile = MapEditor.Document.Tile;

namespace MapEditor {
    internal class SelectionView : IDisposable {
        private IDevice _device;

        private ISprite _sprite;

        public SelectionView(IDevice device) {
            _device = device;

            _sprite = device.SpriteFactory.ConstructSprite("Selection.dds");
        }

        public void DrawSelection(SelectionState selection, int tileWidth, int tileHeight) {
            // A null block means there is nothing to draw at this tile size.
            TileBlock tileBlock = selection.GetSelectionForTileSize(tileWidth, tileHeight);

            if (tileBlock == null) {
                return;
            }

            SizeF tileSize = new SizeF(tileWidth, tileHeight);

            for (int y = 0; y < tileBlock.Height; ++y) {
                for (int x = 0; x < tileBlock.Width; ++x) {
                    if (tileBlock[x, y] == Tile.Empty) {
                        continue;
                    }
                    // Cells are placed at column times tile width and row times tile height; with
                    // 32 by 32 tiles, cell (2, 1) is drawn at (64, 32).
                    _sprite.Draw(new PointF(x * tileWidth, y * tileHeight), tileSize, 0, PointF.Empty, tileSize);
                }
            }
        }

        #region IDisposable
        ~SelectionView() {
            Dispose(false);
        }

        public void Dispose() {
            Dispose(true);
        }

        private bool _disposed = false;

        protected void Dispose(bool disposing) {
            if (!_disposed) {
                if (disposing) {
                    if (_sprite != null) {
                        _sprite.Dispose();
                    }
                }
                _device = null;
                _sprite = null;

                _disposed = true;
            }
        }
        #endregion
    }
}
