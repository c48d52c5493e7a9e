/*
 * Draws single tiles cut from one tileset sprite sheet. The constructor gets the sheet from the
 * sprite factory and works out how many whole tiles fit across and down. GetTileRectangle turns a
 * tile id into its source rectangle in row-major order, and DrawTile hands that rectangle to the
 * sprite. Disposing releases the sprite.
 */
using System;
using GFX;
using System.Drawing;

namespace MapEditor.DocumentView
{
    class TilesetView : IDisposable
    {
        private ISprite _tilesetSprite;
        private float _tileWidth, _tileHeight;
        private int _numTilesWide, _numTilesHigh;

        private bool _disposed = false;

        public TilesetView(ISpriteFactory spriteFactory, string filename, int tileWidth, int tileHeight)
        {
            this._tilesetSprite = spriteFactory.ConstructSprite(filename);
            Size tilesetSize = this._tilesetSprite.SpriteSheetSize;
            this._tileWidth = tileWidth;
            this._tileHeight = tileHeight;

            // Integer division drops partial tiles: a 100-pixel-wide sheet with 32-pixel tiles
            // gives 3 columns.
            this._numTilesWide = tilesetSize.Width / tileWidth;
            this._numTilesHigh = tilesetSize.Height / tileHeight;
        }

        public RectangleF GetTileRectangle(ushort tileId)
        {
            // Row-major ids: with 3 columns, id 7 is column 1, row 2, so the source rectangle
            // starts at (32, 64) for 32-pixel tiles.
            return new RectangleF(
                (tileId % this._numTilesWide) * this._tileWidth,
                (tileId / this._numTilesWide) * this._tileHeight,
                this._tileWidth, this._tileHeight);
        }

        public void DrawTile(ushort tileId, PointF destination, float depth)
        {
            RectangleF tileRect = this.GetTileRectangle(tileId);
            this._tilesetSprite.Draw(destination, new SizeF(this._tileWidth, this._tileHeight), depth, tileRect.Location, tileRect.Size);
        }

        ~TilesetView()
        {
            Dispose(false);
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
        }

        protected void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                // Only explicit disposal touches the sprite; the finalizer path just drops the
                // reference.
                if (disposing)
                {
                    this._tilesetSprite.Dispose();
                }

                this._tilesetSprite = null;

                _disposed = true;
            }
        }
        #endregion
    }
}
