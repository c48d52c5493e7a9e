/*
 * Saves a map as a chunked file tagged CHNKMAP at version 2, and loads it back into a Map. Save
 * writes a header chunk, one tileset table chunk, and then for each layer a layer header chunk
 * followed by its tile block chunk. Load rejects a wrong tag or a newer version and requires the
 * first chunk to be the header. It builds the map from that header, and then ChunkedMapReader
 * handles the remaining chunks through per-type callbacks, in file order. A tile block names its
 * layer by index, so that layer's header chunk must already have been read.
 */
using System;
using System.IO;
using MapEditor.ChunkedFile;
using MapEditor.Document;
namespace MapEditor.DocumentFile
{
	class ChunkedMap
	{
		/// <summary>
		/// Files newer than this are refused; files below version 2 have the older one-dimension
		/// header.
		/// </summary>
		const int Version = 2;
		const string IdTag = "CHNKMAP";
		
		enum ChunkTypes
		{
			Header = 1,
			TilesetTable = 2,
			LayerHeader = 3,
			LayerTileBlock = 4,
		}
		
		public static Map Load(string filename, TilesetTable globalTilesets)
		{		
			using (InputFile file = new InputFile(filename))
			{
				return _load(file, globalTilesets);
			}
		}
		
		public static Map Load(Stream inputStream, TilesetTable globalTilesets)
		{
			BinaryReader br = new BinaryReader(inputStream);
			using (InputFile file = new InputFile(br))
			{
				return _load(file, globalTilesets);
			}
		}
		
		static Map _load(InputFile input, TilesetTable globalTilesets)
		{
			if (input.IdTag != IdTag)
			{
				throw new Exception("Not a valid chunked map file.");
			}
			
			if (input.Version > Version)
			{
				throw new Exception("Not a recognised version.");
			}
			
			Chunk chunk = input.ReadChunk();
			
			if (chunk.Id != (int)ChunkTypes.Header)
			{
				throw new Exception("First chunk is not a header.");
			}
			
			Map map = _loadMapHeader(input.Version, chunk);
			// The constructor does all the reading and fills the map in place, so the reader
			// object is not kept.
			new ChunkedMapReader(map, globalTilesets, input);
			
			return map;
		}
		
		/// <summary>
		/// Binds the map and the global tileset table into the chunk callbacks, so the static
		/// loaders get them while InputFile drives the reading.
		/// </summary>
		class ChunkedMapReader
		{
		
			Map _map;
			TilesetTable _globalTilesets;
			int _fileVersion;
			
			public ChunkedMapReader(Map map, TilesetTable globalTilesets, InputFile input)
			{
				_map = map;
				_globalTilesets = globalTilesets;
				_fileVersion = input.Version;
				
				input.RegisterChunkReadCallback((int)ChunkTypes.TilesetTable, new ChunkReadEventHandler(_ChunkRead_TilesetTable));
				input.RegisterChunkReadCallback((int)ChunkTypes.LayerHeader, new ChunkReadEventHandler(_ChunkRead_LayerHeader));
				input.RegisterChunkReadCallback((int)ChunkTypes.LayerTileBlock, new ChunkReadEventHandler(_ChunkRead_LayerTileBlock));
				
				input.ReadAllChunks();
			}
			
			void _ChunkRead_TilesetTable(object sender, ChunkReadEventArgs e)
			{
				_loadMapTilesetTable(e.Chunk, _globalTilesets, _map.Tilesets);
			}
			
			void _ChunkRead_LayerHeader(object sender, ChunkReadEventArgs e)
			{
				_loadLayerHeader(e.Chunk, _map);
			}
			
			void _ChunkRead_LayerTileBlock(object sender, ChunkReadEventArgs e)
			{
				_loadLayerTileBlock(e.Chunk, _map);
			}
		}
		
		public static void Save(Map map, string filename)
		{
			using (OutputFile file = new OutputFile(filename, IdTag, Version))
			{
				_save(map, file);
			}
		}
		
		public static void Save(Map map, Stream stream)
		{
			BinaryWriter bw = new BinaryWriter(stream);
			using (OutputFile file = new OutputFile(bw, IdTag, Version))
			{
				_save(map, file);
			}
		}
		
		/// <summary>
		/// The order matters: _load throws unless the header comes first, and each layer's header
		/// must come before its tile block.
		/// </summary>
		static void _save(Map map, OutputFile file)
		{
			_saveMapHeader(file, map);
			_saveMapTilesetTable(file, map.Tilesets);
			_saveLayers(file, map);
		}
		
		#region Map Header

		static void _saveMapHeader(OutputFile file, Map map)
		{			
			using (Chunk chunk = new Chunk((int)ChunkTypes.Header))
			{
				// Read back by _loadMapHeader as two Int32s, width first.
				chunk.Writer.Write(map.Width);
				chunk.Writer.Write(map.Height);

				file.WriteChunk(chunk);
			}
		}
		
		static Map _loadMapHeader(int fileVersion, Chunk chunk)
		{				
			// A version 1 header holds one Int32 used for both sides, so 64 gives a 64 x 64 map.
			if (fileVersion < 2)
			{
				int dimension = chunk.Reader.ReadInt32();		
				if (dimension < 0)
				{
					throw new Exception("Invalid map size.");
				}
				return new Map(dimension, dimension);
			}
			else
			{
				int width = chunk.Reader.ReadInt32();
				int height = chunk.Reader.ReadInt32();
				if (width < 0 || height < 0)
				{
					throw new Exception("Invalid map size.");
				}
				return new Map(width, height);
			}
		}
		
		/// <summary>
		/// Checks a length taken from the file before bytes are read. A negative count always
		/// throws. On a seekable stream, a count past the remaining bytes also throws: at position
		/// 10 of a 20-byte stream, 11 fails and 10 passes. On a non-seekable stream, only the
		/// negative check applies.
		/// </summary>
		static byte[] _readBytes(Chunk chunk, int count)
		{
			Stream stream = chunk.Reader.BaseStream;
			if (count < 0 || (stream.CanSeek && count > stream.Length - stream.Position))
			{
				throw new Exception("Invalid string length.");
			}
			return chunk.Reader.ReadBytes(count);
		}
		#endregion
		
		#region Map Tileset Table
		/// <summary>
		/// Layout: an Int32 count, then for each tileset a UInt16 id, an Int32 byte length and the
		/// UTF-8 name bytes.
		/// </summary>
		static void _saveMapTilesetTable(OutputFile file, TilesetTable table)
		{
			using (Chunk chunk = new Chunk((int)ChunkTypes.TilesetTable))
			{
				// Write the number of tilesets to follow.
				chunk.Writer.Write(table.TilesetCount);
								
								
				foreach (Tileset tileset in table)
				{
					// The id this map's table gives the tileset, looked up by its name.
					ushort tilesetId = table[tileset.Name];
					// Tileset ID.
					chunk.Writer.Write(tilesetId);
					
					// String length.
					byte[] nameBytes = System.Text.Encoding.UTF8.GetBytes(tileset.Name);
					// The length is a byte count, not a character count, because UTF-8 can take
					// more bytes than characters: "Café" has 4 characters but 5 bytes.
					chunk.Writer.Write(nameBytes.Length);

					// String data.
					chunk.Writer.Write(nameBytes);
				}
				
				file.WriteChunk(chunk);
			}
		}
		
		static void _loadMapTilesetTable(Chunk chunk, TilesetTable globalTilesets, TilesetTable table)
		{
			int numTilesets = chunk.Reader.ReadInt32();
			for (int i = 0; i < numTilesets; i++)
			{
				ushort tilesetId = chunk.Reader.ReadUInt16();

				int nameByteLength = chunk.Reader.ReadInt32();
				byte[] nameBytes = _readBytes(chunk, nameByteLength);
				string name = System.Text.Encoding.UTF8.GetString(nameBytes);
				
				// The name is turned into a global id and then into the global Tileset object,
				// which is added to the map's own table in file order.
				table.AddTileset(globalTilesets[globalTilesets[name]]);
			}
		}
		#endregion
		#region Layer
		/// <summary>
		/// Layer i's header is written just before its tile block, which carries i as its layer
		/// index.
		/// </summary>
		static void _saveLayers(OutputFile file, Map map)
		{
			for (int i = 0; i < map.Layers.Count; i++)
			{
				_saveLayerHeader(file, i, map.Layers[i]);
				_saveLayerTileBlock(file, i, map.Layers[i].Tiles);
			}
		}
		
		/// <summary>
		/// Layout: an Int32 name length, the UTF-8 name, a bool for visibility, then the tile width
		/// and height, which _loadLayerHeader reads back as Int32s.
		/// </summary>
		static void _saveLayerHeader(OutputFile file, int layerIx, Layer layer)
		{
			using (Chunk chunk = new Chunk((int)ChunkTypes.LayerHeader))
			{
				// Layer name length.
				byte[] nameBytes = System.Text.Encoding.UTF8.GetBytes(layer.Name);
				chunk.Writer.Write(nameBytes.Length);
				
				// Layer name.
				chunk.Writer.Write(nameBytes);
				
				// Visibility.
				chunk.Writer.Write(layer.Visible);
				
				// Block size.
				chunk.Writer.Write(layer.TileWidth);
				chunk.Writer.Write(layer.TileHeight);
				
				file.WriteChunk(chunk);
			}
		}
		
		static void _loadLayerHeader(Chunk chunk, Map map)
		{			
			// Layer name length.
			int nameBytesLength = chunk.Reader.ReadInt32();
			byte[] nameBytes = _readBytes(chunk, nameBytesLength);
			
			// Layer name.
			string name = System.Text.Encoding.UTF8.GetString(nameBytes);
			
			// Visibility.
			bool visible = chunk.Reader.ReadBoolean();
			
			// Block size.		
			int tileWidth = chunk.Reader.ReadInt32();
			int tileHeight = chunk.Reader.ReadInt32();
			
			// Layers are appended in header order, and tile block chunks refer to them by that
			// position.
			map.Layers.Add(map.CreateLayer(name, tileWidth, tileHeight));
			// The new layer is the last one, so visibility is set on it after it is added.
			map.Layers[map.Layers.Count - 1].Visible = visible;
		}

		
		/// <summary>
		/// Layout: Int32 layer index, width and height, then every tileset id row by row, then
		/// every tile id row by row. A 2 x 2 block thus holds four tileset ids followed by four
		/// tile ids.
		/// </summary>
		static void _saveLayerTileBlock(OutputFile file, int layerIx, TileBlock tiles)
		{		
			using (Chunk chunk = new Chunk((int)ChunkTypes.LayerTileBlock))
			{
				// Layer index.
				chunk.Writer.Write(layerIx);
				
				// Block size.
				chunk.Writer.Write(tiles.Width);
				chunk.Writer.Write(tiles.Height);
				
				for (int y = 0; y < tiles.Height; y++)
				{
					for (int x = 0; x < tiles.Width; x++)
					{
						// Tileset ID.
						chunk.Writer.Write(tiles[x, y].TilesetId);
					}
				}
				
				for (int y = 0; y < tiles.Height; y++)
				{
					for (int x = 0; x < tiles.Width; x++)
					{
						// Tile ID.
						chunk.Writer.Write(tiles[x, y].TileId);
					}
				}
				
				file.WriteChunk(chunk);
			}
		}
		
		static void _loadLayerTileBlock(Chunk chunk, Map map)
		{
			int layerIx = chunk.Reader.ReadInt32();
			int width = chunk.Reader.ReadInt32();
			int height = chunk.Reader.ReadInt32();
			
			// Only layers whose headers were read earlier in the file are counted here.
			if (layerIx < 0 || layerIx >= map.Layers.Count)
			{
				throw new Exception("Invalid layer index.");
			}
			
			// The block keeps the size it was saved with, which need not be map size / tile size.
			Layer layer = map.Layers[layerIx];
			layer.Tiles = new TileBlock(width, height);
			TileBlock tiles = layer.Tiles;
			
			// The first pass reads the tileset ids and puts 0 as a placeholder tile id.
			for (int y = 0; y < tiles.Height; y++)
			{
				for (int x = 0; x < tiles.Width; x++)
				{
					// Tileset ID.
					tiles[x, y] = 
						new Tile(chunk.Reader.ReadUInt16(), 0);
				}
			}

			for (int y = 0; y < tiles.Height; y++)
			{
				for (int x = 0; x < tiles.Width; x++)
				{
					// Tile ID.
					Tile orig = tiles[x, y];
					// The Tile is rebuilt with the first pass's tileset id and the tile id read
					// now.
					tiles[x, y] = 
						new Tile(orig.TilesetId, chunk.Reader.ReadUInt16());
				}
			}
		}
		#endregion
	}
}
