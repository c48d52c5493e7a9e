/*
 * Keeps two-way id maps between a fixed global tileset table and a replaceable local one, matching
 * tilesets by name. Assigning LocalTilesets unhooks the old table and clears the maps. It then
 * seeds the maps from each tileset in the new table that also has a global entry, and subscribes
 * to later additions. GetLocalIdFromGlobalId and GetLocalIdFromName add a global tileset to the
 * local table on demand. After seeding, the maps grow only through the TilesetAdded handler.
 */
using System.Collections.Generic;
using MapEditor.Document;

namespace MapEditor
{
    /// <summary>
    /// A conversion table between global tileset IDs and local tileset IDs.
    /// </summary>
    public class GlobalTilesetTable : ITilesetIdMapper
    {
        private TilesetTable _globalTilesets;
        private TilesetTable _localTilesets;

        /// <summary>
        /// The two maps are kept as exact inverses: every pair is added to both, and both are
        /// cleared together.
        /// </summary>
        Dictionary<ushort, ushort> _globalToLocalMap = new Dictionary<ushort, ushort>();
        Dictionary<ushort, ushort> _localToGlobalMap = new Dictionary<ushort, ushort>();

        public TilesetTable LocalTilesets
        {
            get
            {
                return _localTilesets;
            }
            // Changing runs before the swap and Changed after it, so the old table's handler is
            // removed and the maps are rebuilt for the new table. Assigning the same table does
            // nothing.
            set
            {
                if (value != _localTilesets)
                {
                    OnLocalTilesetsChanging();
                    _localTilesets = value;
                    OnLocalTilesetsChanged();
                }
            }
        }
        public TilesetTable GlobalTilesets
        {
            get
            {
                return _globalTilesets;
            }
        }

        public GlobalTilesetTable(TilesetTable globalTilesets)
        {
            this._globalTilesets = globalTilesets;
        }

        /// <summary>
        /// Gets the global tileset id of the specified tileset.
        /// </summary>
        /// <param name="localTilesetId"></param>
        /// <returns></returns>
        public ushort GetGlobalIdFromLocalId(ushort localTilesetId)
        {
            // Answers only from the map and never loads anything. Local tilesets with no global
            // counterpart give InvalidTilesetId.
            if (!_localToGlobalMap.ContainsKey(localTilesetId))
                return TilesetTable.InvalidTilesetId;

            return _localToGlobalMap[localTilesetId];
        }
        /// <summary>
        /// Gets the loaded tileset id of the specified global tileset. Loads the tileset if necessary.
        /// </summary>
        /// <param name="globalTilesetId"></param>
        /// <returns></returns>
        public ushort GetLocalIdFromGlobalId(ushort globalTilesetId)
        {
            // A global id not yet mapped is looked up in the global table and added to the local
            // table, so LocalTilesets must be set first. A null result means there is no such
            // global tileset.
            if (_globalToLocalMap.ContainsKey(globalTilesetId))
            {
                return _globalToLocalMap[globalTilesetId];
            }
            else
            {
                Tileset t = _globalTilesets[globalTilesetId];
                if (t == null)
                {
                    return TilesetTable.InvalidTilesetId;
                }
                else
                {
                    return _localTilesets.AddTileset(t);
                }
            }
        }
        /// <summary>
        /// Prefers a tileset already present locally under that name; otherwise it loads the
        /// tileset from the global table. The result is InvalidTilesetId only when neither table
        /// knows the name. LocalTilesets must be set before this is called.
        /// </summary>
        public ushort GetLocalIdFromName (string tilesetName)
        {
            ushort localId = _localTilesets[tilesetName];
            if (localId == TilesetTable.InvalidTilesetId) // not in the local tilesets
            {
                ushort globalId = _globalTilesets[tilesetName];

                if (globalId == TilesetTable.InvalidTilesetId)
                {
                    // it just isn't loaded
                    return TilesetTable.InvalidTilesetId;
                }

                localId = GetLocalIdFromGlobalId(globalId);
                // Checked only in debug builds.
                System.Diagnostics.Debug.Assert(localId != TilesetTable.InvalidTilesetId, "Global2local returned invalid");
            }

            return localId;
        }


        protected void OnLocalTilesetsChanging()
        {
            if (_localTilesets != null)
            {
                // Unsubscribing first keeps the old table from extending maps that now belong to
                // the new one.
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

                // Both lookups go by name; a local tileset without a global entry stays unmapped.
                foreach (Tileset t in _localTilesets)
                {
                    ushort local = _localTilesets[t.Name];
                    ushort global = _globalTilesets[t.Name];
                    if (local != TilesetTable.InvalidTilesetId && global != TilesetTable.InvalidTilesetId)
                    { // needs to already exist in both for a conversion to exist
                        _globalToLocalMap.Add(global, local);
                        _localToGlobalMap.Add(local, global);
                    }
                }
            }
        }
        private void _localTilesets_TilesetAdded(object sender, TilesetAddedEventArgs e)
        {
            string name = e.Tileset.Name;
            ushort global = GlobalTilesets[name];
            if (global == TilesetTable.InvalidTilesetId)
                return;
            // Dictionary.Add throws if either id is already mapped, so each global tileset may
            // appear in the local table only once.
            _localToGlobalMap.Add(e.TilesetId, global);
            _globalToLocalMap.Add(global, e.TilesetId);
        }
    }
}
