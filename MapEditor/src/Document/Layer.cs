using System;

namespace MapEditor.Document
{
    /// <summary>
    /// Represents a subdivision of a map used for layered drawing.
    /// </summary>
    public class Layer
    {
        private string _name = string.Empty;
        private bool _visible = true;
        private TileBlock _tiles;
        private int _tileWidth = 32;
        private int _tileHeight = 32;

        /// <summary>
        /// Gets or sets the layer name.
        /// </summary>
        public string Name
        {
            get
            {
                // Empty rather than null by default, so ToString and GetHashCode work on an
                // unnamed layer.
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        /// <summary>
        /// These are the tile width and height in pixels, used to turn map pixel coordinates into
        /// tile indices. Tools divide by them, so they must be nonzero.
        /// </summary>
        public int TileWidth { get { return _tileWidth; } }

        public int TileHeight { get { return _tileHeight; } }

        /// <summary>
        /// Gets or sets a value indicating if this layer should be visible at all. If false,
        /// tools may not work as expected on this layer to avoid confusion (e.g., placing tiles
        /// in an invisible later in an attempt to change in-game appearance would not work).
        /// </summary>
        public bool Visible
        {
            get
            {
                return _visible;
            }
            set
            {
                _visible = value;
            }
        }

        /// <summary>
        /// Gets or sets the tile block for this layer.
        /// </summary>
        public TileBlock Tiles
        {
            get
            {
                return _tiles;
            }
            // A null value is ignored, so Tiles never becomes null once constructed.
            set
            {
                if (value != null)
                {
                    _tiles = value;
                }
            }
        }

        /// <summary>
        /// Tiles may not be null; tile width and height are fixed here and have no setters.
        /// </summary>
        public Layer(TileBlock tiles, int tileWidth, int tileHeight)
        {
            if (tiles == null)
            {
                throw new ArgumentNullException("tiles");
            }
            _tiles = tiles;
            _tileWidth = tileWidth;
            _tileHeight = tileHeight;
        }

        /// <summary>
        /// Creates a new Layer.
        /// </summary>
        /// <param name="name">Layer name.</param>
        /// <param name="tiles">Tiles.</param>
        public Layer(string name, TileBlock tiles, int tileWidth, int tileHeight)
            : this(tiles, tileWidth, tileHeight)
        {
            _name = name;
        }

        /// <summary>
        /// Gets a string representation of the instance.
        /// </summary>
        /// <returns>The layer name.</returns>
        public override string ToString()
        {
            return this.Name;
        }

        /// <summary>
        /// Gets a hash code for this layer.
        /// </summary>
        /// <returns>Layer name hash code.</returns>
        public override int GetHashCode()
        {
            // Hashes by name, so renaming a layer changes its hash while it sits in any hash-based
            // collection.
            return this.Name.GetHashCode();
        }
    }
}
