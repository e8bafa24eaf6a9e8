/*
 * Saves and loads a TilingComposition as an XML document, with side files for wall boards. Saving
 * writes the name, the tile set ID, the material, the floor, main and accent tile IDs, and one
 * SanitaryAreaProperties element per area. Each area's board goes to its own .brd file beside the
 * XML, after earlier board files for that name are deleted. Loading parses the areas, resolves
 * tiles and the tile set through global managers, and attaches boards found next to the file. It
 * then builds a separate tile set from the chosen tiles and fills any missing tile from the
 * composition itself. The static entry points all go through one shared serializer instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Tiles.Tiling;
using Priteza.Datamodel.Tiling.Boards;
using Priteza.Datamodel.XmlSerialization;
using Priteza.Framework.Document;
using Priteza.Framework.Document.Selectors;
using Priteza.Framework.Settings;

namespace Priteza.Framework.XmlSerializers
{
    public sealed class TilingCompositionXmlSerializer : BaseXmlSerializer<TilingComposition>
    {
        /// <summary>
        /// Element and attribute names shared by writer and reader. TileWalls, RoomWallboard,
        /// UseTileSet, UseFloorTile and BaseBoard are only read here, never written.
        /// </summary>
        private const string RootNode = "TilingComposition";
        private const string AreaElementName = "SanitaryAreaProperties";
        private const string NameElement = "Name";
        private const string TileSetElement = "TileSet";
        private const string TileWallsElement = "TileWalls";
        private const string RoomWallboard = "RoomWallboard";
        //Floor
        private const string EnabledTileFloorElement = "EnabledTileFloor";
        private const string FloorTileElement = "FloorTile";
        //Other properties
        private const string UseTileSetElement = "UseTileSet";
        private const string MainTileElement = "MainTile";
        private const string AccentTileElement = "AccentTile";
        //SanitaryAreaBasicTilingProperties
        private const string TagAreaType = "AreaType";
        private const string TagAreaEnabled = "Enabled";
        private const string TagRegionHeight = "RegionHeight";
        private const string TagBaseBoard = "BaseBoard";
        private const string TagUseFloorTile = "UseFloorTile";
        private const string TagTilingType = "TilingType";
        private const string TagMargins = "Margins";
        private const string TagSnapDistance = "SnapDistance";
        private const string TagSideFitTileType = "SideFitTileType";
        private const string TagTopFitTileType = "TopFitTileType";
        private const string TagTilingRuleType = "TilingRuleType";
        private const string TagMaterial = "Material";

        public static string DefaultFolderPath => AllUsersDataPaths.TilingCompositionDirectoryPath;        

        #region Save Tile Combination file
        public static void SaveTileComposition(TilingComposition data)
        {
            // For example, a composition named Bath is saved as Bath.xml in DefaultFolderPath.
            string filePath = Path.Combine(DefaultFolderPath, data.Name + ".xml");
            defaultSerializer.SaveXml(filePath, data);
        }

        public static void SaveTileComposition(string filePath, TilingComposition data)
        {
            defaultSerializer.SaveXml(filePath, data);
        }

        /// <summary>
        /// Besides building the document, this rewrites the board files next to filepath. The stem
        /// is cut by length, so filepath must end in a four-character extension such as .xml.
        /// </summary>
        protected override XmlDocument FormXmlDocument(TilingComposition tc, string filepath)
        {
            XmlDocument retDocument = new XmlDocument();

            XmlElement rootElement = retDocument.CreateElement(TilingCompositionXmlSerializer.RootNode);
            retDocument.AppendChild(rootElement);

            //Name
            XmlElement element = FormNameElement(retDocument, tc.Name, filepath);
            rootElement.AppendChild(element);

            //TileSet
            element = retDocument.CreateElement(TilingCompositionXmlSerializer.TileSetElement);
            var tileset = tc.TileSet;
            element.InnerText = tileset == null ? string.Empty : tileset.ID;

            rootElement.AppendChild(element);

            SerializeMaterial(retDocument, rootElement, tc.Material);

            // Example: C:\Data\Bath.xml gives directory C:\Data\Bath (the full path minus
            // extension) and filename Bath, so boards become C:\Data\Bath_<region type
            // number>.brd.
            string directory = filepath.Substring(0, filepath.Length - 4);            
            string filename = Path.GetFileNameWithoutExtension(directory);            

            //Clean old boards
            try
            {
                // Removes a plain Bath.brd and numbered Bath_N.brd files before new boards are
                // written, so an area that no longer has a board leaves no file from an earlier
                // save. Any exception in this cleanup is caught and ignored, and saving goes on.
                if (File.Exists(directory + ".brd"))
                {
                    File.Delete(directory + ".brd");
                }
                var files = Directory.GetFiles(Path.GetDirectoryName(filepath), filename + "_*.brd");
                foreach (var file in files)
                {
                    // Only "<name>_<int region type>.brd" belongs to this composition.
                    var suffix = Path.GetFileNameWithoutExtension(file).Substring(filename.Length + 1);
                    // For Bath_12.brd the suffix is 12 and the file is deleted; for Bath_old.brd
                    // it is old and the file is kept.
                    if (!int.TryParse(suffix, out _)) continue;
                    File.Delete(file);
                }
            }
            catch (Exception)
            {                
            }

            //Auxiliary Tiles                                    
            element = retDocument.CreateElement(TilingCompositionXmlSerializer.EnabledTileFloorElement);
            // Written as True or False.
            element.InnerText = tc.EnabledTileFloor.ToString();
            rootElement.AppendChild(element);

            element = retDocument.CreateElement(TilingCompositionXmlSerializer.FloorTileElement);
            // A missing tile is written as empty text, which the reader skips.
            element.InnerText = tc.FloorTile == null? string.Empty : tc.FloorTile.TileID.ToString();
            rootElement.AppendChild(element);

            element = retDocument.CreateElement(TilingCompositionXmlSerializer.MainTileElement);
            element.InnerText = tc.MainTile == null ? string.Empty : tc.MainTile.TileID.ToString();
            rootElement.AppendChild(element);

            element = retDocument.CreateElement(TilingCompositionXmlSerializer.AccentTileElement);
            element.InnerText = tc.AccentTile == null ? string.Empty : tc.AccentTile.TileID.ToString();
            rootElement.AppendChild(element);

            // Areas are written in the order GetAreaProperties returns, and each area's board file
            // is saved while its element is built.
            var properties = tc.GetAreaProperties();

            foreach (SanitaryAreaTilingProperties property in properties)
            {
                element = SerializeArea(retDocument, directory, property);
                rootElement.AppendChild(element);
            }

            return retDocument;
        }

        private static XmlElement SerializeArea(XmlDocument doc, string directoryname, SanitaryAreaTilingProperties property)
        {
            XmlElement element = doc.CreateElement(TilingCompositionXmlSerializer.AreaElementName);
            // The attribute holds the enum name, while the board file name uses the enum's integer
            // value.
            element.SetAttribute(TilingCompositionXmlSerializer.TagAreaType, property.RegionType.ToString());

            XmlElement elem = doc.CreateElement(TilingCompositionXmlSerializer.TagAreaEnabled);
            elem.InnerText = property.Enabled.ToString();
            element.AppendChild(elem);

            elem = doc.CreateElement(TilingCompositionXmlSerializer.TagRegionHeight);
            // Invariant culture writes 1.5 as 1.5 on every locale, never 1,5.
            elem.InnerText = property.RegionHeight.ToString(System.Globalization.CultureInfo.InvariantCulture);
            element.AppendChild(elem);


            // No XML element points to this file, e.g. C:\Data\Bath_2.brd for region type 2; the
            // reader rebuilds the same name from the file path and the AreaType attribute.
            SerializeBoard(property.BaseBoard, directoryname + "_" + ((int)property.RegionType).ToString());


            elem = doc.CreateElement(TilingCompositionXmlSerializer.TagTilingType);
            elem.InnerText = property.TilingType.ToString();
            element.AppendChild(elem);

            elem = doc.CreateElement(TilingCompositionXmlSerializer.TagMargins);
            elem.InnerText = property.Margins.ToString(System.Globalization.CultureInfo.InvariantCulture);
            element.AppendChild(elem);

            elem = doc.CreateElement(TilingCompositionXmlSerializer.TagSideFitTileType);
            elem.InnerText = property.SideFitTileType.ToString();
            element.AppendChild(elem);

            // SnapDistance comes after SideFitTileType here; order is irrelevant because the
            // reader finds each child by tag name.
            elem = doc.CreateElement(TilingCompositionXmlSerializer.TagSnapDistance);
            elem.InnerText = property.MaxSnapDistance.ToString(System.Globalization.CultureInfo.InvariantCulture);
            element.AppendChild(elem);

            elem = doc.CreateElement(TilingCompositionXmlSerializer.TagTopFitTileType);
            elem.InnerText = property.TopFitTileType.ToString();
            element.AppendChild(elem);


            elem = doc.CreateElement(TilingCompositionXmlSerializer.TagTilingRuleType);
            elem.InnerText = property.TilingRuleType.ToString();
            element.AppendChild(elem);

            return element;
        }
        
        private static void SerializeBoard(WallTileBoard board, string filepath)
        {
            // A null board writes no file.
            if (board != null)
            {
                var boardfile = filepath + ".brd";
                Serializer.SaveWallTileBoard(board, boardfile);
            }
        }

        /// <summary>
        /// The material is serialized to an XML string stored as this element's text, so it sits
        /// escaped inside the document rather than as nested elements. A null material writes no
        /// element.
        /// </summary>
        private static void SerializeMaterial(XmlDocument doc, XmlElement rootElement, RegionMaterial material)
        {
            if (material == null) return;
            XmlElement element = doc.CreateElement(TilingCompositionXmlSerializer.TagMaterial);
            element.InnerText = XmlSerializer.SerializeToString(TilingCompositionXmlSerializer.TagMaterial, material);
            rootElement.AppendChild(element);
        }

        #endregion

        #region Read Tile Composition

        public static TilingComposition ReadTileComposition(string fileName)
        {
            return defaultSerializer.ReadData(fileName);
        }

        protected override TilingComposition FormData(XmlDocument document, string path)
        {
            // A document whose root is not TilingComposition fails with a FormatException before
            // anything else is read.
            if (document.DocumentElement == null || document.DocumentElement.Name != TilingCompositionXmlSerializer.RootNode)
            {
                throw new FormatException("Xml document doesn't represents TileComposition");
            }

            XmlElement rootElement = document.DocumentElement;

            string name = ReadString(rootElement, TilingCompositionXmlSerializer.NameElement);

            // The ID text is also handed to board lookups; when it is empty or missing, tileSet
            // stays null.
            var id = ReadString(rootElement, TileSetElement);

            TileSet tileSet = null;
            if (!string.IsNullOrEmpty(id))
            {
                tileSet = TilesetManager.Instance.GetTileSetByID(id);
            }

            // Board stem matching the writer's, e.g. C:\Data\Bath.xml becomes C:\Data\Bath.
            string filename = path.Replace(".xml", string.Empty);
            var properties = DeserializeAreas(rootElement, id, filename);

            // When TileWalls holds a parseable bool, an extra Undefined-region Wallboard area is
            // added. Its board comes from Bath_<RoomWallboard text>.brd, or from Bath.brd when
            // that element is absent.
            XmlNodeList list = rootElement.GetElementsByTagName(TileWallsElement);
            if (list.Count > 0)
            {

                bool value;
                if (list[0] is XmlElement && bool.TryParse(((XmlElement)list[0]).InnerText, out value))
                {
                    var roomWallProperty =
                        new SanitaryAreaTilingProperties(Datamodel.Regions.RegionAllocationTypes.Undefined)
                        {
                            Enabled = value,
                        };
                    var roombaseboard = DeserializeBoard(rootElement, RoomWallboard, filename, id);
                    roomWallProperty.TilingType = TilingTypes.Wallboard;
                    roomWallProperty.BaseBoard = roombaseboard;

                    properties.Add(roomWallProperty);
                }
            }

            // FileName is the bare file name, which can differ from the Name element.
            TilingComposition retTC = new TilingComposition(name, properties);            
            retTC.FileName = Path.GetFileNameWithoutExtension(path);
            
            retTC.TileSet = tileSet;
            // True is passed as the fallback for EnabledTileFloor.
            retTC.EnabledTileFloor = ReadBool(rootElement, TilingCompositionXmlSerializer.EnabledTileFloorElement, true);
            string floorattr = ReadString(rootElement, TilingCompositionXmlSerializer.FloorTileElement);
            if (!string.IsNullOrEmpty(floorattr))
            {
                uint value = 0;
                // Tile IDs must parse as uint; other text leaves the tile null here, for the later
                // fallbacks to fill.
                if (uint.TryParse(floorattr, out value))
                {
                    retTC.FloorTile = Get.TileDBManager.GetTileByID(value);
                }
            }

            string mainattr = ReadString(rootElement, TilingCompositionXmlSerializer.MainTileElement);
            if (!string.IsNullOrEmpty(mainattr))
            {
                uint value = 0;
                if (uint.TryParse(mainattr, out value))
                {
                    retTC.MainTile = Get.TileDBManager.GetTileByID(value);
                }
            }
            string acceattr = ReadString(rootElement, TilingCompositionXmlSerializer.AccentTileElement);
            if (!string.IsNullOrEmpty(acceattr))
            {
                uint value = 0;
                if (uint.TryParse(acceattr, out value))
                {
                    retTC.AccentTile = Get.TileDBManager.GetTileByID(value);
                }
            }

            retTC.Material = DeserializeMaterial(rootElement);

            list = rootElement.GetElementsByTagName(UseTileSetElement);
            if (list.Count > 0)
            {
                bool value;
                if (list[0] is XmlElement && bool.TryParse(((XmlElement)list[0]).InnerText, out value))
                {
                    // When UseTileSet is true and a set was resolved, the set's main and accent
                    // tiles replace those read above. A floor tile already read from FloorTile is
                    // kept.
                    if (value && tileSet != null)
                    {
                        (Tile MainTile, Tile AccentTile, Tile FloorTile) result = TilingComposition.GetTilesFormSet(tileSet);
                        retTC.MainTile = result.MainTile;
                        retTC.AccentTile = result.AccentTile;
                        if (retTC.FloorTile == null)
                        {
                            retTC.FloorTile = result.FloorTile;
                        }
                    }
                }
            }

            tileSet = retTC.TileSet;
            // Boards get a new non-original tile set built only from the non-null main, accent and
            // floor tiles.
            tileSet = new TileSet { IsOriginal = false };
            if (retTC.MainTile != null)
                tileSet.AddTile(new TSetTileContainer(retTC.MainTile));
            if (retTC.AccentTile != null)
                tileSet.AddTile(new TSetTileContainer(retTC.AccentTile));
            if (retTC.FloorTile != null)
                tileSet.AddTile(new TSetTileContainer(retTC.FloorTile));

            // The set's uint ID is cast to int, and every board in the composition receives the
            // same set object.
            var setId = (int)(tileSet == null ? uint.MaxValue : tileSet.TileSetID);
            foreach (SanitaryAreaTilingProperties props in retTC.GetAreaProperties())
            {
                if (props.BaseBoard != null)
                {
                    props.BaseBoard.TileSet = tileSet;
                    props.BaseBoard.SourceTileSetId = setId;
                }
            }

            // Any tile still null is taken from the composition's own GetTiles. This runs after
            // the boards got their tile set, so tiles filled here are not in it.
            if (retTC.MainTile == null || retTC.AccentTile == null || retTC.FloorTile == null)
            {
                var returnvalue = retTC.GetTiles();
                if (retTC.MainTile == null)
                {
                    retTC.MainTile = returnvalue.mainTile;
                }
                if (retTC.AccentTile == null)
                {
                    retTC.AccentTile = returnvalue.accentTile;
                }
                if (retTC.FloorTile == null)
                {
                    retTC.FloorTile = returnvalue.floorTile;
                }
            }

            return retTC;
        }

        /// <summary>
        /// Reads every SanitaryAreaProperties element below the root into area settings, skipping
        /// those whose AreaType attribute is not a RegionAllocationTypes name.
        /// </summary>
        private static List<SanitaryAreaTilingProperties> DeserializeAreas(XmlElement rootElement, string tilesetid,
            string filename)
        {
            XmlNodeList list = rootElement.GetElementsByTagName(TilingCompositionXmlSerializer.AreaElementName);
            var areas = new List<SanitaryAreaTilingProperties>();

            foreach (object node in list)
            {
                var node1 = node as XmlElement;
                if (node1 == null) continue;
                string strRegionType = node1.GetAttribute(TilingCompositionXmlSerializer.TagAreaType);
                Datamodel.Regions.RegionAllocationTypes regionType;
                if (Enum.TryParse(strRegionType, out regionType) == false) continue;

                // False and NaN are passed as the fallbacks for Enabled and RegionHeight.
                bool enabled = ReadBool(node1, TilingCompositionXmlSerializer.TagAreaEnabled, false);
                double height = ReadDouble(node1, TilingCompositionXmlSerializer.TagRegionHeight,
                    double.NaN);

                var prop = new SanitaryAreaTilingProperties(regionType) { Enabled = enabled, RegionHeight = height };

                // An explicit TilingType wins, and an unparseable one becomes MainTile. Without
                // it, UseFloorTile true maps to FloorTile and false to Wallboard. With neither
                // element present, the area uses MainTile.
                TilingTypes type = TilingTypes.MainTile;
                var typesElement = node1.GetElementsByTagName(TagTilingType);
                if (typesElement.Count > 0)
                {
                    if (!(typesElement[0] is XmlElement) || !Enum.TryParse((typesElement[0] as XmlElement).InnerText, out type))
                    {
                        type = TilingTypes.MainTile;
                    }
                }
                else
                {
                    var floorElements = node1.GetElementsByTagName(TagUseFloorTile);
                    if (floorElements.Count > 0)
                    {
                        bool useFloorTile;
                        if (floorElements[0] is XmlElement && bool.TryParse(((XmlElement)floorElements[0]).InnerText, out useFloorTile))
                        {
                            if (useFloorTile)
                            {
                                type = TilingTypes.FloorTile;
                            }
                            else
                            {
                                type = TilingTypes.Wallboard;
                            }
                        }
                    }
                }

                prop.TilingType = type;

                // Boards are loaded only for enabled Wallboard areas. For region type 2 this is
                // Bath_2.brd, or Bath_2_<BaseBoard text>.brd when a BaseBoard element is present.
                if (prop.Enabled && prop.TilingType == TilingTypes.Wallboard)
                {
                    var name = filename + "_" + ((int)regionType).ToString();
                    prop.BaseBoard = DeserializeBoard(node1, TagBaseBoard, name, tilesetid);
                }

                // 300 is the fallback for both margins and snap distance.
                prop.Margins = ReadDouble(node1, TilingCompositionXmlSerializer.TagMargins, 300);
                prop.MaxSnapDistance = ReadDouble(node1, TilingCompositionXmlSerializer.TagSnapDistance, 300);

                // With no SideFitTileType element the enum's default value is used, but an element
                // that fails to parse gives ToTile. TopFitTileType uses ToTile in both cases.
                var sideFit = default(SanitaryAreaTilingProperties.SideFitTileTypes);
                XmlNodeList fitTypeNodes = node1.GetElementsByTagName(TagSideFitTileType);
                if (fitTypeNodes.Count > 0)
                {
                    var fitElement = fitTypeNodes[0] as XmlElement;
                    if (fitElement == null || !Enum.TryParse(fitElement.InnerText, out sideFit))
                    {
                        sideFit = SanitaryAreaTilingProperties.SideFitTileTypes.ToTile;
                    }
                }
                prop.SideFitTileType = sideFit;

                var topFit = SanitaryAreaTilingProperties.TopFitTileTypes.ToTile;
                fitTypeNodes = node1.GetElementsByTagName(TagTopFitTileType);
                if (fitTypeNodes.Count > 0)
                {
                    var fitElement = fitTypeNodes[0] as XmlElement;
                    if (fitElement == null || !Enum.TryParse(fitElement.InnerText, out topFit))
                    {
                        topFit = SanitaryAreaTilingProperties.TopFitTileTypes.ToTile;
                    }
                }
                prop.TopFitTileType = topFit;

                //Tiling Rule
                var tilingRuleType =
                    SanitaryAreaTilingProperties.TilingRuleTypes.BackSide;
                // BackSide is kept for a missing or unparseable TilingRuleType.
                var defaultTilingRule =
                    tilingRuleType;
                fitTypeNodes = node1.GetElementsByTagName(TagTilingRuleType);
                if (fitTypeNodes.Count > 0)
                {
                    var tilingRuleElement = fitTypeNodes[0] as XmlElement;
                    if (tilingRuleElement == null ||
                        !Enum.TryParse(tilingRuleElement.InnerText, out tilingRuleType))
                    {
                        tilingRuleType = defaultTilingRule;
                    }
                }
                prop.TilingRuleType = tilingRuleType;

                areas.Add(prop);
            }

            return areas;
        }

        /// <summary>
        /// Only the first Material element is used. Content that throws while deserializing gives
        /// null, as does a missing element.
        /// </summary>
        private static RegionMaterial DeserializeMaterial(XmlElement rootElement)
        {
            var list = rootElement.GetElementsByTagName(TilingCompositionXmlSerializer.TagMaterial);
            RegionMaterial returnmaterial;
            if (list.Count > 0 && list[0].NodeType == XmlNodeType.Element)
            {
                try
                {
                    returnmaterial = XmlSerializer.Deserialize<RegionMaterial>(list[0].InnerText, TilingCompositionXmlSerializer.TagMaterial);
                }
                catch (Exception)
                {
                    returnmaterial = null;
                }
            }
            else
            {
                return null;
            }

            return returnmaterial;
        }
        #endregion

        /// <summary>
        /// Tries directory + optional _&lt;element text&gt; + .brd, then the same stem with the
        /// portable board extension from settings. Only if the element named id supplied a name
        /// does it look that board up by name in the given tile set through the operation manager,
        /// and it returns null when every step fails. Example: element text Oak under
        /// C:\Data\Bath_2 tries Bath_2_Oak.brd, then Bath_2_Oak with the portable extension, then
        /// the board Oak.
        /// </summary>
        private static WallTileBoard DeserializeBoard(XmlElement rootElement, string id, string directory, string tilesetid)
        {
            string boardname = string.Empty;
            var list = rootElement.GetElementsByTagName(id);
            if (list.Count > 0 && list[0].NodeType == XmlNodeType.Element)
            {
                boardname = "_" + list[0].InnerText;
            }

            WallTileBoard baseBoard = null;
            var boardFile = directory + boardname + ".brd";
            if (File.Exists(boardFile))
            {
                baseBoard = Serializer.LoadWallTileBoard(boardFile);
            }
            else
            {
                var portable = directory + boardname + Get.PritezaSettings.PortableBoardFileExtension;
                if (File.Exists(portable))
                {
                    baseBoard = Serializer.LoadWallTileBoard(portable);
                }
                else if(!string.IsNullOrEmpty(boardname))
                {
                    // The underscore added above is stripped so the lookup gets the bare board
                    // name.
                    boardname = boardname.TrimStart('_');
                    baseBoard = (WallTileBoard)Get.OperationManager.Execute("WallTileBoard TilingFunctionality::GetWallTileBoardByName(string tilesetId, string wallBoardName)", tilesetid, boardname);
                }
            }
            return baseBoard;
        } 

        /// <summary>
        /// Single shared instance used by all static save and read methods.
        /// </summary>
        private static TilingCompositionXmlSerializer defaultSerializer = new TilingCompositionXmlSerializer();
    }
}
