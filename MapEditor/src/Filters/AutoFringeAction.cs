/*
 * Generates a fringe layer from one source layer of the map. The new layer has tiles half as wide
 * and high and a grid twice as wide and high, so each source tile covers a 2x2 block of fringe
 * cells. Where a source tile has an auto-fringe entry in its tileset, border tiles from the named
 * fringe tileset are written into neighbouring cells wherever an adjacent tile differs. Apply
 * appends the layer and records its index, and Revert removes it again.
 */
using System;
using MapEditor.EditStates;
using MapEditor.Document;
using System.Drawing;

namespace MapEditor.Filters
{
    internal class AutoFringeAction : IAction
    {
        public AutoFringeAction(int sourceLayerIndex)
        {
            _sourceLayerIndex = sourceLayerIndex;
        }

        public void Apply(IEditContext context)
        {
            MapState mapState = context.GetEditState<MapState>();
            TilesetTableState tilesetTableState = context.GetEditState<TilesetTableState>();

            Layer sourceLayer = mapState.Map.Layers[_sourceLayerIndex];
            TileBlock sourceTileBlock = sourceLayer.Tiles;
            // Example: a source layer with 32x32 tiles gives 16x16 fringe tiles, and a 10x8 tile
            // grid gives a 20x16 fringe grid.
            Size fringeTileSize = new Size(sourceLayer.TileWidth / 2, sourceLayer.TileHeight / 2);
            
            TileBlock newFringeTiles = new TileBlock(sourceTileBlock.Width * 2, sourceTileBlock.Height * 2);
            // Named like "Ground Fringe 16x16" for a source layer called Ground with 32x32 tiles.
            Layer fringeLayer = new Layer(String.Format("{0} Fringe {1}x{2}", sourceLayer.Name, fringeTileSize.Width, fringeTileSize.Height), newFringeTiles, fringeTileSize.Width, fringeTileSize.Height);

            // First, do all of the top-down tiles
            for (int y = 0; y < sourceTileBlock.Height; ++y)
            {
                for (int x = 0; x < sourceTileBlock.Width; ++x)
                {
                    Tile tile = sourceTileBlock[x, y];
                    // Empty tiles and tiles without an AutoFringeMap entry produce no fringe.
                    if (tile == Tile.Empty)
                    {
                        continue;
                    }
                    Tileset tileset = mapState.Map.Tilesets[tile.TilesetId];
                    if (!tileset.AutoFringeMap.ContainsKey(tile.TileId))
                    {
                        continue;
                    }

                    AutoFringeTiles afTiles = tileset.AutoFringeMap[tile.TileId];
                    string fringeTilesetName = afTiles.TilesetName;

                    // Resolving the name through TilesetTableState can add the fringe tileset to
                    // the local table if it is not there yet.
                    ushort localId = tilesetTableState.GetLocalIdFromName(fringeTilesetName);
                    Tileset fringeTileset = mapState.Map.Tilesets[localId];

                    // The fringe tileset's tiles must be exactly half the source tile size,
                    // otherwise this source tile is skipped.
                    if (fringeTileset.TileWidth != fringeTileSize.Width || fringeTileset.TileHeight != fringeTileSize.Height)
                    {
                        continue;
                    }

                    // Source tile (x, y) covers fringe columns 2x..2x+1 and rows 2y..2y+1, so
                    // column 2x-1 is the east half of the west neighbour. Example: x=3, y=1 writes
                    // cells (5, 2) and (5, 3). The fringe is drawn on the differing neighbour's
                    // side, never on the tile itself.
                    if (x > 0 && sourceTileBlock[x - 1, y] != tile)
                    {
                        newFringeTiles[x * 2 - 1, y * 2    ] = new Tile(localId, afTiles.WestOuterTileId);
                        newFringeTiles[x * 2 - 1, y * 2 + 1] = new Tile(localId, afTiles.WestOuterTileId);
                    }

                    if (y > 0 && sourceTileBlock[x, y - 1] != tile)
                    {
                        newFringeTiles[x * 2    , y * 2 - 1] = new Tile(localId, afTiles.NorthOuterTileId);
                        newFringeTiles[x * 2 + 1, y * 2 - 1] = new Tile(localId, afTiles.NorthOuterTileId);
                    }

                    // (x+1)*2 is the west column of the east neighbour. The north and south cases
                    // use rows the same way.
                    if (x < sourceTileBlock.Width - 1 && sourceTileBlock[x + 1, y] != tile)
                    {
                        newFringeTiles[(x + 1) * 2, y * 2    ] = new Tile(localId, afTiles.EastOuterTileId);
                        newFringeTiles[(x + 1) * 2, y * 2 + 1] = new Tile(localId, afTiles.EastOuterTileId);
                    }

                    if (y < sourceTileBlock.Height - 1 && sourceTileBlock[x, y + 1] != tile)
                    {
                        newFringeTiles[x * 2    , (y + 1) * 2] = new Tile(localId, afTiles.SouthOuterTileId);
                        newFringeTiles[x * 2 + 1, (y + 1) * 2] = new Tile(localId, afTiles.SouthOuterTileId);
                    }
                }
            }

            // Now do the diagonals
            for (int y = 0; y < sourceTileBlock.Height; ++y)
            {
                // This pass runs after the edge pass, so corner cells written here replace edge
                // tiles written there. Within each pass, later tiles in scan order overwrite
                // earlier writes to the same cell.
                for (int x = 0; x < sourceTileBlock.Width; ++x)
                {
                    Tile tile = sourceTileBlock[x, y];
                    if (tile == Tile.Empty)
                    {
                        continue;
                    }
                    Tileset tileset = mapState.Map.Tilesets[tile.TilesetId];
                    if (!tileset.AutoFringeMap.ContainsKey(tile.TileId))
                    {
                        continue;
                    }

                    AutoFringeTiles afTiles = tileset.AutoFringeMap[tile.TileId];
                    string fringeTilesetName = afTiles.TilesetName;

                    // Looks the fringe tileset up by name in the map's own table rather than
                    // through TilesetTableState.
                    ushort localId = mapState.Map.Tilesets[fringeTilesetName];
                    Tileset fringeTileset = mapState.Map.Tilesets[localId];

                    if (fringeTileset.TileWidth != fringeTileSize.Width || fringeTileset.TileHeight != fringeTileSize.Height)
                    {
                        continue;
                    }

                    if (x > 0 && y > 0)
                    {
                        // For each corner, if both orthogonal neighbours match the tile and the
                        // diagonal one differs, an inner corner tile goes into the diagonal
                        // neighbour's nearest cell. If all three neighbours differ, an outer
                        // corner tile goes there instead. Other combinations leave the edge tiles
                        // in place. Example: at (2, 2) the north-west corner cell is (3, 3).
                        if (sourceTileBlock[x - 1, y] == tile && sourceTileBlock[x, y - 1] == tile && sourceTileBlock[x - 1, y - 1] != tile)
                        {
                            newFringeTiles[x * 2 - 1, y * 2 - 1] = new Tile(localId, afTiles.SouthEastInnerTileId);
                        }
                        else if (sourceTileBlock[x - 1, y] != tile && sourceTileBlock[x, y - 1] != tile && sourceTileBlock[x - 1, y - 1] != tile)
                        {
                            newFringeTiles[x * 2 - 1, y * 2 - 1] = new Tile(localId, afTiles.NorthWestOuterTileId);
                        }
                    }

                    if (x < sourceTileBlock.Width - 1 && y > 0)
                    {
                        if (sourceTileBlock[x + 1, y] == tile && sourceTileBlock[x, y - 1] == tile && sourceTileBlock[x + 1, y - 1] != tile)
                        {
                            // x*2+2 is the west column of the east neighbour, just as y*2-1 is the
                            // south row of the north neighbour.
                            newFringeTiles[x * 2 + 2, y * 2 - 1] = new Tile(localId, afTiles.SouthWestInnerTileId);
                        }
                        else if (sourceTileBlock[x + 1, y] != tile && sourceTileBlock[x, y - 1] != tile && sourceTileBlock[x + 1, y - 1] != tile)
                        {
                            newFringeTiles[x * 2 + 2, y * 2 - 1] = new Tile(localId, afTiles.NorthEastOuterTileId);
                        }
                    }

                    if (x > 0 && y < sourceTileBlock.Height - 1)
                    {
                        if (sourceTileBlock[x - 1, y] == tile && sourceTileBlock[x, y + 1] == tile && sourceTileBlock[x - 1, y + 1] != tile)
                        {
                            newFringeTiles[x * 2 - 1, y * 2 + 2] = new Tile(localId, afTiles.NorthEastInnerTileId);
                        }
                        else if (sourceTileBlock[x - 1, y] != tile && sourceTileBlock[x, y + 1] != tile && sourceTileBlock[x - 1, y + 1] != tile)
                        {
                            newFringeTiles[x * 2 - 1, y * 2 + 2] = new Tile(localId, afTiles.SouthWestOuterTileId);
                        }
                    }

                    if (x < sourceTileBlock.Width - 1 && y < sourceTileBlock.Height - 1)
                    {
                        if (sourceTileBlock[x + 1, y] == tile && sourceTileBlock[x, y + 1] == tile && sourceTileBlock[x + 1, y + 1] != tile)
                        {
                            newFringeTiles[x * 2 + 2, y * 2 + 2] = new Tile(localId, afTiles.NorthWestInnerTileId);
                        }
                        else if (sourceTileBlock[x + 1, y] != tile && sourceTileBlock[x, y + 1] != tile && sourceTileBlock[x + 1, y + 1] != tile)
                        {
                            newFringeTiles[x * 2 + 2, y * 2 + 2] = new Tile(localId, afTiles.SouthEastOuterTileId);
                        }
                    }
                }
            }


            // The layer is appended, so its index is the layer count before Add.
            _fringeLayerIndex = mapState.Map.Layers.Count;
            mapState.Map.Layers.Add(fringeLayer);
        }

        public void Revert(IEditContext context)
        {
            // -1 means Apply has not run or the layer was already removed, so a second Revert does
            // nothing. Removal relies on the layer still being at the index recorded by Apply.
            if (_fringeLayerIndex != -1)
            {
                MapState mapState = context.GetEditState<MapState>();
                mapState.Map.Layers.RemoveAt(_fringeLayerIndex);
                _fringeLayerIndex = -1;
            }
        }

        public override string ToString()
        {
            return "Auto Fringe";
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        int _sourceLayerIndex;
        int _fringeLayerIndex = -1;
    }
}
