/*
 * Reads a legacy binary map format into a Map, keeping only the tile layers. Load(filename) opens
 * the file and passes the stream to Load(stream), which reads, in this order, header sections
 * gated on the format version, the map size, and then each layer's name, tileset name, dimensions
 * and per-tile records. Each layer's tileset name is resolved through OldTilesetLoader against the
 * map's own tileset table first and the global table second. Layers whose tileset can't be
 * resolved are read past and reported in the warnings string. Both Save overloads throw.
 */
using System;
using System.IO;
using System.Text;
using MapEditor.Document;  

namespace MapEditor.DocumentFile
{
    // for reading maps from the old toolkit
    class OldToolkitMap
    {
        private const int MapWidthPx = 2048;
        private const int MapHeightPx = 2048;

        private class OldTileset
        {
            private string _filename;
            private int _tileWidth, _tileHeight;
            private int _numTiles, _numTilesWide, _numTilesHigh;

            public string Filename
            {
                get
                {
                    return _filename;
                }
            }
            public int TileWidth
            {
                get
                {
                    return _tileWidth;
                }
            }
            public int TileHeight
            {
                get
                {
                    return _tileHeight;
                }
            }
            public int NumTiles
            {
                get
                {
                    return _numTiles;
                }
            }
            public int NumTilesWide
            {
                get
                {
                    return _numTilesWide;
                }
            }
            public int NumTilesHigh
            {
                get
                {
                    return _numTilesHigh;
                }
            }

            public OldTileset(BinaryReader reader)
            {
                if (reader.ReadByte() != 0)
                    throw new Exception("Invalid old tileset.");
                int version = reader.ReadInt32();
                if (version != 1)
                    throw new Exception("Unknown old tileset version.");
                _filename = reader.ReadString();
                _tileWidth = reader.ReadInt32();
                _tileHeight = reader.ReadInt32();
                _numTiles = reader.ReadInt32();
                _numTilesHigh = reader.ReadInt32();
                _numTilesWide = reader.ReadInt32();
                reader.BaseStream.Seek(NumTiles * 18, SeekOrigin.Current);
            }
        }

        private class OldTilesetLoader
        {

            public OldTilesetLoader()
            {
            }
            public bool Initialise()
            {
                return true;
            }

            /// <summary>
            /// Adds the "Legacy." prefix to the name, then looks it up. A tileset already in the
            /// map's local table is reused. One that exists only in the global table is added to
            /// the local table, and its new local id is returned. Otherwise the result is
            /// InvalidTilesetId. For example, "grass" is looked up as "Legacy.grass".
            /// </summary>
            public ushort ImportTileset(string tilesetName, TilesetTable localTilesets, TilesetTable globalTilesets)
            {
                tilesetName = string.Format("Legacy.{0}", tilesetName);
                if (localTilesets[tilesetName] != TilesetTable.InvalidTilesetId)
                    return localTilesets[tilesetName];
                if (globalTilesets[tilesetName] != TilesetTable.InvalidTilesetId)
                {
                    Tileset globalTileset = globalTilesets[globalTilesets[tilesetName]];
                    return localTilesets.AddTileset(globalTileset);
                }
                return TilesetTable.InvalidTilesetId;
            }
        }

        /// <summary>
        /// Opens the file read-only and disposes the stream after parsing, whether or not parsing
        /// throws.
        /// </summary>
        public static Map Load(string filename, TilesetTable globalTilesets, out string warnings)
        {
            using (Stream stream = File.OpenRead(filename))
            {
                return Load(stream, globalTilesets, out warnings);
            }
        }
        public static Map Load(Stream input, TilesetTable globalTilesets, out string warnings)
        {
            // Starts empty and gains one CRLF-terminated line for each skipped layer.
            warnings = string.Empty;

            // The reader is not wrapped in using, so the caller's stream is left open; the caller
            // owns it.
            BinaryReader reader = new BinaryReader(input);

            // The format starts with a zero byte; any other value is rejected before the version
            // is read.
            if (reader.ReadByte() != 0)
                throw new Exception("Invalid old toolkit map file.");
            int version = reader.ReadInt32();
            // This block is length-prefixed by a single byte, so 0 to 255 bytes are consumed.
            int gameIndexLength = reader.ReadByte();
            Encoding.ASCII.GetString(reader.ReadBytes(gameIndexLength)); // skip
            int fogEnabled = reader.ReadInt32();
            // Each later version appends sections after the earlier ones, so a version 4 file
            // passes through all three gated blocks, in file order.
            if (version >= 2)
            {
                // Four length-prefixed strings are present from version 2 onward; they are read
                // only to advance the stream.
                reader.ReadString();
                reader.ReadString();
                reader.ReadString();
                reader.ReadString();
            }
            int numResources = reader.ReadInt32();
            for (int i = 0; i < numResources; i++)
            {
                reader.ReadString(); // resource type
                reader.ReadInt32(); // num resources
                reader.ReadInt32(); // num repeated
            }
            if (version >= 3)
            {
                int numNodes = reader.ReadInt32();
                for (int i = 0; i < numNodes; i++)
                {
                    reader.ReadString(); // node name
                    reader.ReadString(); // node type
                    reader.ReadInt32(); // x pos
                    reader.ReadInt32(); // y pos
                    reader.ReadInt32(); // width
                    reader.ReadInt32(); // height
                    reader.ReadInt32(); // cost
                }
            }
            if (version >= 4)
            {
                // Seeking needs a seekable stream, so version 4 input from a non-seekable stream
                // throws NotSupportedException here.
                const int playerStructSize = 16384;
                reader.BaseStream.Seek(playerStructSize, SeekOrigin.Current);
            }
            // The map dimensions follow the header and are passed straight to Map, with no check
            // here.
            int mapWidth = reader.ReadInt32();
            int mapHeight = reader.ReadInt32();
            Map map = new Map(mapWidth, mapHeight);
            OldTilesetLoader tilesetLoader = new OldTilesetLoader();
            if (!tilesetLoader.Initialise())
                return null; // Couldn't load the tileset loader for some reason. Shouldn't be possible.
            int numLayers = reader.ReadInt32();
            for (int j = 0; j < numLayers; j++)
            {
                string layerName = reader.ReadString();
                string tilesetName = reader.ReadString();

                // The lookup happens before the tile data, but a failed lookup only takes effect
                // after the tiles are consumed, so the stream stays aligned for the next layer.
                ushort tilesetId = tilesetLoader.ImportTileset(tilesetName, map.Tilesets, globalTilesets);
                int width = reader.ReadInt32();
                int height = reader.ReadInt32();
                // Rejects negative sizes and products that overflow int. The multiply is done in
                // long, so 50000 × 50000 = 2.5e9 is caught instead of wrapping.
                if (width < 0 || height < 0 || (long)width * height > int.MaxValue)
                    throw new Exception("Layer size is invalid.");
                int tileCount = width * height;
                // Each tile record is 4 bytes (a ushort index and two flag bytes). On a seekable
                // stream, a layer that claims more than (remaining bytes) / 4 tiles is refused
                // before the arrays are allocated; non-seekable streams skip this check.
                if (reader.BaseStream.CanSeek && (long)tileCount * 4 > reader.BaseStream.Length - reader.BaseStream.Position)
                    throw new Exception("Layer size is invalid.");
                
                ushort[] tiles = new ushort[tileCount];
                byte[] flags1 = new byte[tileCount];
                byte[] flags2 = new byte[tileCount];

                // Records are read in file order: a 2-byte tile index, then two flag bytes.
                for (int i = 0; i < tileCount; i++)
                {
                    tiles[i] = reader.ReadUInt16();
                    flags1[i] = reader.ReadByte();
                    flags2[i] = reader.ReadByte();
                }

                // A skipped layer has already consumed its tile records above, so later layers are
                // read from the right offset.
                if (tilesetId == TilesetTable.InvalidTilesetId)
                {
                    warnings += string.Format("Couldn't find legacy tileset {0} for layer {1}. Layer skipped.\r\n", tilesetName, layerName);
                    continue;
                }

                Tileset tileset = map.Tilesets[tilesetId];
                int newLayerIndex = map.Layers.Count;
                // The new layer's dimensions come from CreateLayer with the tileset's tile size,
                // not from the file's width and height, which is why the two checks below compare
                // them.
                map.Layers.Add(map.CreateLayer(layerName, tileset.TileWidth, tileset.TileHeight));
                Layer newLayer = map.Layers[newLayerIndex];
                // paranoia check
                if (width != newLayer.Tiles.Width)
                    throw new Exception("Width of layer is invalid.");
                if (height != newLayer.Tiles.Height)
                    throw new Exception("Height of layer is invalid.");
                int tileIndex = 0;
                for (int y = 0; y < height; y++)
                {
                    for (int x = 0; x < width; x++)
                    {
                        // Tiles are stored row-major, so tileIndex = y * width + x. Tile indices of
                        // 1024 or more become Tile.Empty.
                        newLayer.Tiles[x, y] = (tiles[tileIndex] >= 1024) ? Tile.Empty : new Tile (tilesetId, tiles[tileIndex]);
                        tileIndex++;
                    }
                }
            }
            return map;
        }

        /// <summary>
        /// Reading the format is supported but writing it is not: both Save overloads always throw
        /// NotSupportedException.
        /// </summary>
        public static void Save(Map map, string filename)
        {
            throw new NotSupportedException("This is a deprecated file format, and as such will never be implemented.");
        }

        public static void Save(Map map, Stream output)
        {
            throw new NotSupportedException("This is a deprecated file format, and as such will never be implemented.");
        }
    }
}
