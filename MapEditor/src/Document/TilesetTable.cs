/*
 * Keeps an ordered table of tilesets in which each added tileset gets the next sequential ushort
 * id, which is also its index in the list. Each tileset can also be reached by name.
 * FindAvailableTilesets fills a table from XML files on disk, AddTileset assigns ids and raises
 * TilesetAdded, and the two indexers translate names to ids and ids back to tilesets.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace MapEditor.Document
{
    public class TilesetTable : System.Collections.Generic.IEnumerable<Tileset>
    {
        public const ushort InvalidTilesetId = ushort.MaxValue;

        public int TilesetCount
        {
            get { return _tilesets.Count; }
        }

        /// <summary>
        /// Returns InvalidTilesetId for an unknown name instead of throwing.
        /// </summary>
        public ushort this[string tilesetName]
        {
            get
            {
                if (!_tilesetIdMap.ContainsKey(tilesetName))
                {
                    return InvalidTilesetId;
                }
                return _tilesetIdMap[tilesetName];
            }
        }

        public Tileset this[ushort tilesetId]
        {
            // Indexes the list directly, so an id beyond the last added one throws
            // ArgumentOutOfRangeException.
            get { return _tilesets[tilesetId]; }
        }

        private Dictionary<string, ushort> _tilesetIdMap = new Dictionary<string, ushort>();
        private List<Tileset> _tilesets = new List<Tileset>();
        private ushort _nextTilesetId = 0;

        public TilesetAddedEventHandler TilesetAdded;

        public static TilesetTable FindAvailableTilesets()
        {
            TilesetTable tilesets = new TilesetTable();

            // The Tilesets folder is resolved against the current working directory. A file that
            // fails to load as XML throws out of this method.
            DirectoryInfo tilesetsDir = new DirectoryInfo("Tilesets");
            foreach (FileInfo di in tilesetsDir.GetFiles("*.xml") )
            {
                XmlDocument tilesetDoc = new XmlDocument();
                tilesetDoc.Load(di.FullName);
                tilesets.AddTileset(new Tileset(tilesetDoc));
            }

            return tilesets;
        }

        public ushort AddTileset(Tileset tileset)
        {
            ushort tilesetId = _nextTilesetId;
            _nextTilesetId++;
            // A second tileset with an existing name overwrites the name entry. The name then maps
            // to the newer id, while the older tileset keeps its slot in the list.
            _tilesetIdMap[tileset.Name] = tilesetId;
            // Grows the list with null slots until tilesetId is a valid index.
            while (_tilesets.Count <= tilesetId)
            {
                _tilesets.Add(null);
            }
            _tilesets[tilesetId] = tileset;

            // Raised after the list and the name map are updated, so handlers can already look the
            // tileset up by id or by name.
            if (TilesetAdded != null)
            {
                TilesetAdded(this, new TilesetAddedEventArgs(tilesetId, tileset));
            }

            return tilesetId;
        }

        #region IEnumerable<Tileset> Members

        public IEnumerator<Tileset> GetEnumerator()
        {
            // Enumerates in id order, including any null slots.
            return _tilesets.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _tilesets.GetEnumerator();
        }

        #endregion
    }
}
