using System.IO;
using MapEditor.Document;

namespace MapEditor
{
	/// <summary>
	/// Represents an object copied to, or retrieved from the clipboard.
	/// </summary>
	internal class ClipboardObject
	{
		/// <summary>
		/// The tiles in this object.
		/// </summary>
		private TileBlock _tiles;

		/// <summary>
		/// Width of a tile in this cliboard object.
		/// </summary>
		private int _tileWidth;

		/// <summary>
		/// Height of a tile in this clipboard object.
		/// </summary>
		private int _tileHeight;

		/// <summary>
		/// Gets the data this clipboard object contains.
		/// </summary>
		public TileBlock Tiles
		{
			get { return _tiles; }
		}

		/// <summary>
		/// Gets the width of a tile in this clipboard object.
		/// </summary>
		public int TileWidth
		{
			get { return _tileWidth; }
		}

		/// <summary>
		/// Gets the height of a tile in this clipboard object.
		/// </summary>
		public int TileHeight
		{
			get { return _tileHeight; }
		}

		/// <summary>
		/// Initializes a new instance of <c>ClipboardObject</c>.
		/// </summary>
		/// <param name="tiles">The tiles in this clipboard object.</param>
		/// <param name="tileWidth">The width of a tile.</param>
		/// <param name="tileHeight">The height of a tile.</param>
		public ClipboardObject(TileBlock tiles, int tileWidth, int tileHeight)
		{
			_tileWidth = tileWidth;
			_tileHeight = tileHeight;
			_tiles = tiles;
		}

		/// <summary>
		/// Loads this object from a memory stream.
		/// </summary>
		/// <param name="stream">The stream to read from.</param>
		public ClipboardObject(MemoryStream stream)
		{
			// The reader is deliberately not disposed, because disposing a BinaryReader would
			// close the stream it reads from.
			BinaryReader reader = new BinaryReader(stream);
			// The read order must match GetMemoryStream exactly: tile width, tile height, block
			// width, block height, then each tile row by row as TilesetId and TileId.
			_tileWidth = reader.ReadInt32();
			_tileHeight = reader.ReadInt32();
			int width = reader.ReadInt32();
			int height = reader.ReadInt32();

			_tiles = new TileBlock(width, height);

			for (int y = 0; y < height; ++y)
			{
				for (int x = 0; x < width; ++x)
				{
					// The TilesetId is read first, matching the Tile(tilesetId, tileId) argument
					// order and the write order in GetMemoryStream.
					_tiles[x, y] = new Tile(reader.ReadUInt16(), reader.ReadUInt16());
				}
			}
		}

		/// <summary>
		/// Gets a memory stream representation of this clipboard object.
		/// </summary>
		/// <returns>A memory stream representation of this clipboard object.</returns>
		public MemoryStream GetMemoryStream()
		{
			// The stream is returned open and the writer is left undisposed, because disposing the
			// writer would close the stream.
			MemoryStream stream = new MemoryStream();

			BinaryWriter writer = new BinaryWriter(stream);
			writer.Write(_tileWidth);
			writer.Write(_tileHeight);
			writer.Write(_tiles.Width);
			writer.Write(_tiles.Height);

			// Row-major order with x innermost is the layout the MemoryStream constructor expects.
			// Each tile takes 4 bytes after the 16-byte header.
			for (int y = 0; y < _tiles.Height; ++y)
			{
				for (int x = 0; x < _tiles.Width; ++x)
				{
					writer.Write(_tiles[x, y].TilesetId);
					writer.Write(_tiles[x, y].TileId);
				}
			}

			// The stream is rewound so the caller can read it from the start without seeking
			// first.
			writer.Seek(0, SeekOrigin.Begin);
			return stream;
		}

	}
}
