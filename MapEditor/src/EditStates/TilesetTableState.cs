/*
 * Maps between tileset ids of a global table, fixed at construction, and those of a replaceable
 * local table, keeping two dictionaries in step. When a global tileset is requested that the local
 * table lacks, it is added to the local table, and that table's TilesetAdded event records the new
 * pair. Replacing LocalTilesets unhooks the old table, clears both maps and rebuilds them by
 * matching tileset names found in both tables.
 */
using System;
using System.Collections.Generic;
using MapEditor.Document;

namespace MapEditor.EditStates
{
    internal class TilesetTableState : ITilesetIdMapper, IEditState
    {
        /// <summary>
        /// The two maps are kept as inverses of each other. Both are filled only in
        /// OnLocalTilesetsChanged and in the TilesetAdded handler.
        /// </summary>
        private Dictionary<ushort, ushort> _globalToLocalMap = new Dictionary<ushort, ushort>();
        private Dictionary<ushort, ushort> _localToGlobalMap = new Dictionary<ushort, ushort>();
        private TilesetTable _globalTilesets;
        private TilesetTable _localTilesets;

        public TilesetTable LocalTilesets
        {
            get { return _localTilesets; }
            set
            {
                if (value != _localTilesets)
                {
                    // Must run while the field still holds the old table, so that its handler is
                    // detached and its pairs are dropped.
                    OnLocalTilesetsChanging();
                    _localTilesets = value;
                    OnLocalTilesetsChanged();
                }
            }
        }

        public TilesetTable GlobalTilesets
        {
            get { return _globalTilesets; }
        }

        public TilesetTableState(TilesetTable globalTilesets)
        {
            _globalTilesets = globalTilesets;
        }

        public ushort GetGlobalIdFromLocalId(ushort localTilesetId)
        {
            // Unmapped local ids return InvalidTilesetId. This includes local tilesets whose name
            // is unknown globally.
            if (!_localToGlobalMap.ContainsKey(localTilesetId))
            {
                return TilesetTable.InvalidTilesetId;
            }
            return _localToGlobalMap[localTilesetId];
        }

        public ushort GetLocalIdFromGlobalId(ushort globalTilesetId)
        {
            if (_globalToLocalMap.ContainsKey(globalTilesetId))
            {
                return _globalToLocalMap[globalTilesetId];
            }
            // A null slot yields InvalidTilesetId, while an id past the end of the global list
            // throws from the list indexer.
            Tileset tileset = _globalTilesets[globalTilesetId];
            if (tileset == null)
            {
                return TilesetTable.InvalidTilesetId;
            }
            // AddTileset raises TilesetAdded, whose handler stores the pair, so a later call for
            // the same id is answered from the map. Requires LocalTilesets to be set.
            return _localTilesets.AddTileset(tileset);
        }

        public ushort GetLocalIdFromName(string tilesetName)
        {
            // Looks in the local table first. Only a name missing there is looked up globally and
            // then copied into the local table.
            ushort localId = _localTilesets[tilesetName];
            if (localId == TilesetTable.InvalidTilesetId)
            {
                ushort globalId = _globalTilesets[tilesetName];
                if (globalId == TilesetTable.InvalidTilesetId)
                {
                    return TilesetTable.InvalidTilesetId;
                }
                localId = GetLocalIdFromGlobalId(globalId);
            }
            return localId;
        }

        protected void OnLocalTilesetsChanging()
        {
            if (_localTilesets != null)
            {
                _localTilesets.TilesetAdded -= _localTilesets_TilesetAdded;
                _globalToLocalMap.Clear();
                _localToGlobalMap.Clear();
            }
        }

        protected void OnLocalTilesetsChanged()
        {
            if (_localTilesets != null)
            {
                _localTilesets.TilesetAdded += _localTilesets_TilesetAdded;

                // Pairs are keyed by name: each local tileset is matched with the global tileset
                // of the same name.
                foreach (Tileset t in _localTilesets)
                {
                    ushort localId = _localTilesets[t.Name];
                    ushort globalId = _globalTilesets[t.Name];
                    if (localId != TilesetTable.InvalidTilesetId && globalId != TilesetTable.InvalidTilesetId)
                    {
                        _globalToLocalMap.Add(globalId, localId);
                        _localToGlobalMap.Add(localId, globalId);
                    }
                }
            }
        }

        /// <summary>
        /// Throws on a duplicate global id, e.g. when the same global tileset is added twice by
        /// name; a name unknown globally stays unmapped, as in OnLocalTilesetsChanged.
        /// </summary>
        private void _localTilesets_TilesetAdded(Object sender, TilesetAddedEventArgs e)
        {
            string name = e.Tileset.Name;
            // The event carries only the local id, so the global id is found by name.
            ushort globalId = GlobalTilesets[name];
            if (globalId == TilesetTable.InvalidTilesetId)
                return;
            _localToGlobalMap.Add(e.TilesetId, globalId);
            _globalToLocalMap.Add(globalId, e.TilesetId);
        }
    }
}
