using System;

namespace MapEditor.Document {
    /// <summary>
    /// A width x height grid of tiles indexed [x, y]. Every cell starts as Tile.Empty.
    /// </summary>
    public class TileBlock {
        private Tile[,] _tiles;
        /// <summary>
        /// Gets the width of the <see cref="TileBlock"/>.
        /// </summary>
        public int Width {
            get {
                return _width;
            }
        }

        /// <summary>
        /// Gets the height of the <see cref="TileBlock"/>
        /// </summary>
        public int Height {
            get {
                return _height;
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="Tile"/> at the specified index.
        /// </summary>
        /// <param name="x">The x-index of the tile</param>
        /// <param name="y">The y-index of the tile</param>
        /// <returns>The <see cref="Tile"/> at the given index</returns>
        /// <exception cref="IndexOutOfRangeException">If the x or y index is out-of-range</exception>
        public Tile this[int x, int y] {
            get {
                return _tiles[x, y];
            }
            set {
                _tiles[x, y] = value;
            }
        }
        
        /// <summary>
        /// These defaults are always replaced by the constructor.
        /// </summary>
        private int _width = 64;
        private int _height = 64;

        /// <summary>
        /// Create a new <see cref="TileBlock"/>.
        /// </summary>
        /// <param name="width">The width of the new <see cref="TileBlock"/></param>
        /// <param name="height">The height ofthe new <see cref="TileBlock"/></param>
        public TileBlock(int width, int height) {
            _width = width;
            _height = height;
            // A zero width or height gives an empty grid, and the loops then do nothing.
            _tiles = new Tile[width, height];
            for (int y = 0; y < height; ++y) {
                for (int x = 0; x < width; ++x) {
                    _tiles[x, y] = Tile.Empty;
                }
            }
        }

        /// <summary>
        /// Copy the <see cref="TileBlock"/>.
        /// </summary>
        /// <returns>A new copy of the <see cref="TileBlock"/></returns>
        public TileBlock Clone() {
            TileBlock newBlock = new TileBlock(Width, Height);
            for (int y = 0; y < Height; ++y) {
                for (int x = 0; x < Width; ++x) {
                    // Tiles are assigned cell by cell, so Tile's own copy semantics apply.
                    newBlock[x, y] = this[x, y];
                }
            }
            return newBlock;
        }

        /// <summary>
        /// Copy a region of the <see cref="TileBlock"/>.
        /// </summary>
        /// <param name="left">The left-most point in the region</param>
        /// <param name="top">The top-most point in the region</param>
        /// <param name="width">The width in tiles of the region</param>
        /// <param name="height">The height in tiles of the region</param>
        /// <exception cref="ArgumentOutOfRangeException">If the copied region is not contained within the block.</exception>
        /// <returns>A new copy of the <see cref="TileBlock"/></returns>
        public TileBlock Clone(int left, int top, int width, int height) {
            // Negative width or height is not checked and gives an error from the array allocation
            // instead.
            if (left < 0) {
                throw new ArgumentOutOfRangeException();
            }
            if (top < 0) {
                throw new ArgumentOutOfRangeException();
            }
            if (left + width > Width) {
                throw new ArgumentOutOfRangeException();
            }
            if (top + height > Height) {
                throw new ArgumentOutOfRangeException();
            }
            // Region cells map to the new block shifted by (left, top). For left=2, cell x=2
            // becomes 0.
            TileBlock newBlock = new TileBlock(width, height);
            for (int y = top; y < top + height; ++y) {
                for (int x = left; x < left + width; ++x) {
                    newBlock[x - left, y - top] = this[x, y];
                }
            }
            return newBlock;
        }

        /// <summary>
        /// Scale a <see cref="TileBlock"/> to a specified size.
        /// </summary>
        /// <param name="outputWidth">The width of the scaled <see cref="TileBlock"/>.</param>
        /// <param name="outputHeight">The height of the scaled <see cref="TileBlock"/>.</param>
        /// <returns>A scaled <see cref="TileBlock"/></returns>
        public TileBlock Scale(int outputWidth, int outputHeight) {
            // Nearest-neighbour sampling: out index / scale, truncated, picks the source cell.
            // Going from 4 to 8 wide, scale is 2, so outX 5 reads inX 2.
            TileBlock scaledBlock = new TileBlock(outputWidth, outputHeight);

            // A source with zero width or height gives a division by zero.
            float xScale = (float)outputWidth / Width;
            float yScale = (float)outputHeight / Height;

            for (int outY = 0; outY < outputHeight; ++outY) {
                int inY = (int)(outY / yScale);
                for (int outX = 0; outX < outputWidth; ++outX) {
                    int inX = (int)(outX / xScale);
                    scaledBlock[outX, outY] = this._tiles[inX, inY];    
                }
            }
            return scaledBlock;
        }
    }
}
