using MapEditor.Document;

namespace MapEditor.Document
{
	///<summary>
	///A tile layer.
	///</summary>
	public class Layer
	{
		///<summary>
		///The name of this layer.
		///</summary>
		public string Name
		{
			get { return _name; }
		}

		///<summary>
		///A read only view into the underlying tile data.
		///</summary>
		public TileBlock Tiles
		{
			get { return _tiles; }
		}

		///<summary>
		///Initializes a new Layer instance with the given name, and populated
		///with tiles from the given TileBlock
		///</summary>
		///<param name="name">The name of the layer.</param>
		///<param name="tiles">The TileBlock containing the initial tile data.</param>
		///<param name="tileWidth">The width of tiles on this layer, in pixels.</param>
		///<param name="tileHeight">The height of tiles on this layer, in pixels.</param>
		public Layer(string name, TileBlock tiles, int tileWidth, int tileHeight)
		{
			_name = name;
			_tiles = tiles;
			_tileWidth = tileWidth;
			_tileHeight = tileHeight;
		}

		/// <summary>
		/// These are the tile width and height in pixels, used to turn map pixel coordinates into
		/// tile indices. Tools divide by them, so they must be nonzero.
		/// </summary>
		public int TileWidth
		{
			get { return _tileWidth; }
		}
		public int TileHeight
		{
			get { return _tileHeight; }
		}

		private string _name = "Layer";
		private TileBlock _tiles = null;
		private int _tileWidth = 0;
		private int _tileHeight = 0;
	}
}
