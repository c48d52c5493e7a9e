/*
 * Renders a block tile selection into one bitmap for use as a palette image, copying each tile out
 * of its tileset's image file.
 */
using System.Collections.Generic;

using MapEditor.TileSelections;
using System.Drawing;
using MapEditor.Document;

namespace MapEditor.TileSelectionViews
{
	class BlockTileSelectionView : ITileSelectionView
	{
		BlockTileSelection _tileSelection;

		public BlockTileSelectionView( BlockTileSelection tileSelection )
		{
			_tileSelection = tileSelection;
		}

		/// <summary>
		/// The bitmap's size uses the selection's tile width and height, but each tile is drawn at
		/// its own tileset's tile size. Each tileset image is loaded at most once per call, keyed
		/// by local tileset id. All loaded images are disposed in finally, whether drawing succeeds
		/// or throws.
		/// </summary>
		public Bitmap GetPaletteImage( TilesetTable globalTilesets, ITilesetIdMapper mapper )
		{
			TileBlock block = _tileSelection.Tiles;
			Bitmap result = new Bitmap( block.Width * _tileSelection.TileWidth, block.Height * _tileSelection.TileHeight );
			Dictionary<ushort,Bitmap> tilesetImages = new Dictionary<ushort,Bitmap>();

			try
			{
				using( Graphics g = Graphics.FromImage( result ) )
				{
					for( int y = 0; y < block.Height; ++y )
					{
						for( int x = 0; x < block.Width; ++x )
						{
							Tile tile = block[x,y];
							// Tiles hold local tileset ids, so the mapper converts each one to the
							// global id that the table is indexed by.
							Tileset tileset = globalTilesets[ mapper.GetGlobalIdFromLocalId(tile.TilesetId) ];
							int tileWidth = tileset.TileWidth;
							int tileHeight = tileset.TileHeight;

							if( tilesetImages.ContainsKey( tile.TilesetId ) == false )
								tilesetImages.Add( tile.TilesetId, (Bitmap)Bitmap.FromFile( tileset.Filename ) );

							Bitmap tileImages = tilesetImages[ tile.TilesetId ];
							// Number of tile columns in the tileset image; with 8 columns, tile id
							// 10 is read from column 2, row 1.
							int tilesetWidth = ( tileImages.Width / tileset.TileWidth );

							g.DrawImage( tileImages, new Rectangle( x * tileWidth, y * tileHeight, tileWidth, tileHeight ),
								new Rectangle( (tile.TileId % tilesetWidth) * tileWidth, (tile.TileId / tilesetWidth) * tileHeight, tileWidth, tileHeight ), GraphicsUnit.Pixel );
						}
					}
				}
			}
			catch
			{
				// The caller never gets the result when drawing throws, so it is freed here.
				result.Dispose();
				throw;
			}
			finally
			{
				foreach( KeyValuePair<ushort,Bitmap> pair in tilesetImages )
				{
					pair.Value.Dispose();
				}
			}

			return result;
		}
	}
}
