namespace MapEditor.Document
{
	public class TilesetAddedEventArgs
	{
		public readonly ushort TilesetId;
		public readonly Tileset Tileset;
		
		public TilesetAddedEventArgs(ushort tilesetId, Tileset tileset)
		{
			TilesetId = tilesetId;
			Tileset = tileset;
		}
	}

	///<summary>
	///Contains all tile layers in the current map.
	///</summary>
	public class Map
	{
		///<summary>
		///All the layers of this map.
		///</summary>
		public LayerList Layers
		{
			get { return _layers; }
		}
		public TilesetTable Tilesets
		{
			get { return _tilesets; }
		}

		///<summary>
		///Width of the map in pixels.
		///</summary>
		public int Width
		{
			get { return _width; }
		}
		///<summary>
		///Height of the map in pixels.
		///</summary>
		public int Height
		{
			get { return _height; }
		}
		
		///<summary>
		///Initialize a new Map instance with the default width and height. The
		///layers list is empty.
		///</summary>
		public Map()
		{
		}
		///<summary>
		///Initialize a new Map instance with the given width and height. The
		///layers list is empty.
		///</summary>
		public Map(int width, int height)
		{
			_width = width;
			_height = height;
		}

		//Creates a new layer of the specified tile dimensions with no tile data.
		public Layer CreateLayer(int tileWidth, int tileHeight)
		{
			return CreateLayer("Layer", tileWidth, tileHeight);
		}
		public Layer CreateLayer(string name, int tileWidth, int tileHeight)
		{
			// Layer tile counts use integer division of the map's pixel size, so leftover pixels
			// are dropped: a 2048-pixel width with 48-pixel tiles gives 42 columns. A zero tile
			// size throws.
			TileBlock tb = new TileBlock(_width / tileWidth, _height / tileHeight);
			return new Layer(name, tb, tileWidth, tileHeight);
		}
		
		///<summary>
		///Gives the map a new size in pixels; the layers' tile blocks are left as they are.
		///</summary>
		public void Resize(int width, int height)
		{
			_width = width;
			_height = height;
		}
		
		public bool IsValidLayerIndex(int index)
		{
			return index >= 0 && index < Layers.Count;
		}
		
		private LayerList _layers = new LayerList();
		private TilesetTable _tilesets = new TilesetTable();
		/// <summary>
		/// The map size is given in pixels, and the parameterless constructor keeps these defaults.
		/// </summary>
		private int _width = 2048, _height = 2048;
	}
}
