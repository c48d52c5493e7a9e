/*
 * Describes a tileset image, its tile size and a map from tile IDs to auto-fringe definitions, and
 * converts it to and from XML. One constructor builds a tileset from a name and tile size and
 * derives the image path. The other reads an XmlDocument. SaveAsXml writes the same element and
 * attribute names back, so a saved document can be loaded again by the XML constructor. The XML
 * constructor fills AutoFringeMap, and callers can also change it, because the property returns
 * the live dictionary.
 */
using System.Collections.Generic;
using System.Xml;


namespace MapEditor.Document
{
    /// <summary>
    /// ToString and GetHashCode both use Name, so two tilesets with the same name hash alike.
    /// </summary>
    public class Tileset
    {
        /// <summary>
        /// Represents the tileset and where to place the 47 fringe tiles that make up the auto fringe feature
        /// </summary>
        public Dictionary<ushort, AutoFringeTiles> AutoFringeMap
        {
            get { return _autoFringeMap; }
        }
        /// <summary>
        /// Keyed by tile ID, and each key may appear only once, which matters because the XML
        /// constructor fills it with Add.
        /// </summary>
        private Dictionary<ushort, AutoFringeTiles> _autoFringeMap = new Dictionary<ushort, AutoFringeTiles>();

        public string Name = string.Empty;
        public string Filename = string.Empty;
        public int TileWidth = 32;
        public int TileHeight = 32;

        public Tileset(string name, int tileWidth, int tileHeight)
        {
            this.Name = name;
            // For example, the name Grass gives the relative path Tilesets\Grass.png; neither the
            // name nor the tile size is checked.
            this.Filename = string.Format(@"Tilesets\{0}.png", name);
            this.TileWidth = tileWidth;
            this.TileHeight = tileHeight;
        }

        public Tileset(XmlDocument xml)
        {
            // Only the first Tileset element is read. If there is none, the indexer yields null
            // and the attribute reads below throw. A missing attribute also throws, and int.Parse
            // throws on text that is not a whole number.
            XmlNode _tilesetNode = xml.GetElementsByTagName("Tileset")[0];
            this.Name = _tilesetNode.Attributes["Name"].Value;
            this.Filename = _tilesetNode.Attributes["Filename"].Value;
            this.TileWidth = int.Parse(_tilesetNode.Attributes["TileWidth"].Value);
            this.TileHeight = int.Parse(_tilesetNode.Attributes["TileHeight"].Value);

            // AutoFringe elements are collected from anywhere in the document, not only from under
            // the Tileset element. Every ID must parse as a ushort, so a value such as 70000
            // throws.
            XmlNodeList _autoFringeNodeList = xml.GetElementsByTagName("AutoFringe");
            foreach (XmlNode _autoFringeNode in _autoFringeNodeList)
            {
                AutoFringeTiles _fringeDef = new AutoFringeTiles(_autoFringeNode.Attributes["Tileset"].Value,
                    ushort.Parse(_autoFringeNode.Attributes["NWOId"].Value),
                    ushort.Parse(_autoFringeNode.Attributes["NEOId"].Value),
                    ushort.Parse(_autoFringeNode.Attributes["SWOId"].Value),
                    ushort.Parse(_autoFringeNode.Attributes["SEOId"].Value),
                    ushort.Parse(_autoFringeNode.Attributes["WOId"].Value),
                    ushort.Parse(_autoFringeNode.Attributes["EOId"].Value),
                    ushort.Parse(_autoFringeNode.Attributes["NOId"].Value),
                    ushort.Parse(_autoFringeNode.Attributes["SOId"].Value),
                    ushort.Parse(_autoFringeNode.Attributes["NWIId"].Value),
                    ushort.Parse(_autoFringeNode.Attributes["NEIId"].Value),
                    ushort.Parse(_autoFringeNode.Attributes["SWIId"].Value),
                    ushort.Parse(_autoFringeNode.Attributes["SEIId"].Value));

                // A repeated TileId makes Add throw, so the constructor fails on duplicate fringe
                // entries.
                _autoFringeMap.Add(ushort.Parse(_autoFringeNode.Attributes["TileId"].Value), _fringeDef);
            }
        }

        /// <summary>
        /// Writes a single Tileset element as the document root, with an AutoFringe element for each
        /// fringe entry, using the same attribute names the XML constructor reads.
        /// </summary>
        public XmlDocument SaveAsXml()
        {
            XmlDocument xml = new XmlDocument();
            XmlNode node = xml.CreateNode(XmlNodeType.Element, "Tileset", "");
            XmlAttribute _nameAttr = xml.CreateAttribute("Name");
            _nameAttr.Value = this.Name;
            XmlAttribute _filenameAttr = xml.CreateAttribute("Filename");
            _filenameAttr.Value = this.Filename;
            XmlAttribute _tileWidthAttr = xml.CreateAttribute("TileWidth");
            _tileWidthAttr.Value = this.TileWidth.ToString();
            XmlAttribute _tileHeightAttr = xml.CreateAttribute("TileHeight");
            _tileHeightAttr.Value = this.TileHeight.ToString();

            node.Attributes.Append(_nameAttr);
            node.Attributes.Append(_filenameAttr);
            node.Attributes.Append(_tileWidthAttr);
            node.Attributes.Append(_tileHeightAttr);

            // Each fringe entry becomes one AutoFringe child holding its key as TileId plus the
            // twelve tile IDs, in the form the XML constructor parses.
            foreach (KeyValuePair<ushort, AutoFringeTiles> _fringe in _autoFringeMap)
            {
                XmlElement _autoFringeNode = xml.CreateElement("AutoFringe");
                AutoFringeTiles _fringeDef = _fringe.Value;
                _autoFringeNode.SetAttribute("TileId", _fringe.Key.ToString());
                _autoFringeNode.SetAttribute("Tileset", _fringeDef.TilesetName);
                _autoFringeNode.SetAttribute("NWOId", _fringeDef.NorthWestOuterTileId.ToString());
                _autoFringeNode.SetAttribute("NEOId", _fringeDef.NorthEastOuterTileId.ToString());
                _autoFringeNode.SetAttribute("SWOId", _fringeDef.SouthWestOuterTileId.ToString());
                _autoFringeNode.SetAttribute("SEOId", _fringeDef.SouthEastOuterTileId.ToString());
                _autoFringeNode.SetAttribute("WOId", _fringeDef.WestOuterTileId.ToString());
                _autoFringeNode.SetAttribute("EOId", _fringeDef.EastOuterTileId.ToString());
                _autoFringeNode.SetAttribute("NOId", _fringeDef.NorthOuterTileId.ToString());
                _autoFringeNode.SetAttribute("SOId", _fringeDef.SouthOuterTileId.ToString());
                _autoFringeNode.SetAttribute("NWIId", _fringeDef.NorthWestInnerTileId.ToString());
                _autoFringeNode.SetAttribute("NEIId", _fringeDef.NorthEastInnerTileId.ToString());
                _autoFringeNode.SetAttribute("SWIId", _fringeDef.SouthWestInnerTileId.ToString());
                _autoFringeNode.SetAttribute("SEIId", _fringeDef.SouthEastInnerTileId.ToString());
                node.AppendChild(_autoFringeNode);
            }

            // The Tileset element becomes the single document root, attached only after all its
            // children are added.
            xml.AppendChild(node);

            return xml;
        }

        public override string ToString()
        {
            return Name;
        }

        public override int GetHashCode()
        {
            return this.Name.GetHashCode();
        }
    }
}
