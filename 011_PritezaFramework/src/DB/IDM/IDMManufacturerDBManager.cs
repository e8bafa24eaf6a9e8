/*
 * Loads a manufacturer catalog kept as an XML document, either plain or in a .bin form that has a
 * 16-byte header and nibble-swapped bytes, and turns its sections into in-memory maps of series,
 * product groups, option definitions, features, restrictions, price data and item objects. Callers
 * load the document first and then read the catalog info and series. The remaining definition data
 * is read lazily in a fixed order, because later readers look up maps that earlier readers build.
 * Editing methods change the XmlDocument node by node, keep the matching map or list in step,
 * stamp a MODIFY_DATE attribute and usually write the file straight away.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Sql;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml;
using Priteza.Datamodel;
using Priteza.Datamodel.Sani;
using Priteza.Datamodel.IDM;

using Priteza.Framework.Diagnostics;
using System.Windows.Documents;
using System.IO.Compression;
using System.Text.RegularExpressions;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Price;

namespace Priteza.Framework.DB.IDM
{
    /// <summary>
    /// Holds one loaded document and the maps read from it. Every read and write method works on
    /// the same theXmlDocument, so it needs LoadDocument to have succeeded and not to have been
    /// undone since by UnLoadDocument or Dispouse.
    /// </summary>
    public class IDMManufacturerDBManager: IIDMDatabaseManager
    {
        #region Properties       

        #region Public Properties
        public string FullFileName { get { return _FullFileName; } }
        /// <summary>
        /// Identifier given by the caller. It becomes DatabseInfo.ID and, through that, the BrandID
        /// on materials, styles and options. AddIDMObject also uses it to name the folder that
        /// holds preview images.
        /// </summary>
        public string DatabaseID { get; private set; }
        /// <summary>
        /// Null until ReadDatabaseInfo finds exactly one CATALOG element. ReadOptionDefinitions and
        /// ReadFeatures read its ID, so those readers fail while it is still null.
        /// </summary>
        public IDMDatabaseInfo DatabseInfo { get; private set; }
        public List<IDMSeries> Series { get; private set; }
        /// <summary>
        /// Explicit interface member that returns the same list instance, so a change made through
        /// either view is seen through the other.
        /// </summary>
        IList<IDMSeries> IIDMDatabaseManager.Series => Series;
        /// <summary>
        /// Keyed by IDMProductGroup.ID. ReadItemObjects looks groups up here with a key built from
        /// the serie number, the group text and the feature class number, so both methods depend on
        /// that key format.
        /// </summary>
        public Dictionary<string, IDMProductGroup> MapProductGroups { get; private set; }

        /// <summary>
        /// Filled only by ReadGlobalRestrictionRefs, which appends and never clears. The list is
        /// created once, together with the manager.
        /// </summary>
        public List<IDMRestrictionRef> RestrictionRefs { get; } = new List<IDMRestrictionRef>();
        /// <summary>
        /// Keyed by DEFAULT_OPTION_GROUP_NO across all series. ReadOptionDefinitions resolves each
        /// style's group references against this map, so ReadSeriesAndProductGroups has to run
        /// first.
        /// </summary>
        public Dictionary<uint, IDMDefaultOptionGroup> MapDefaultOptionGroups { get; private set; }
        /// <summary>
        /// Built lazily by ReadItemObjects and stored in reverse comparer order. Every Get... query
        /// method calls ReadItemObjects while this list is still null.
        /// </summary>
        public List<IDMObject> IDMObjects { get; private set; }
        /// <summary>
        /// Items whose ITEM has no BASIC_PROFILE/CARCASE_BASIC_SHAPE. They also appear in
        /// IDMObjects, so this list is a subset of it.
        /// </summary>
        public List<IDMObject> IDMObjectsWithoutProfile { get; private set; }
        /// <summary>
        /// Holds materials, styles and forms together, keyed by each definition's ID. When two
        /// definitions share an ID, the first one read is kept.
        /// </summary>
        public Dictionary<string, IDMOptionDefinition> MapOptionDefinitions { get; private set; }
        public Dictionary<string, IDMStyle> MapStyles { get; private set; }
        public Dictionary<string, IDMMaterial> MapMaterials { get; private set; }
        public Dictionary<string, IDMForm> MapForms { get; private set; }
        /// <summary>
        /// Keyed by FEATURE_NO. A FEATURE element without an OPTIONS child never gets an entry
        /// here.
        /// </summary>
        public Dictionary<uint, IDMFeature> MapFeatures { get; private set; }


        public Dictionary<string, IDMFeatureClass> MapFeatureClasses { get; private set; }
        /// <summary>
        /// Must be filled before ReadFeatures runs, because ReadFeatures looks up each option's
        /// DETAIL_INFO_REF in this map.
        /// </summary>
        public Dictionary<uint, IDMGlobalDetailInfo> MapGlobalDetailInfos { get; private set; }

        public Dictionary<uint,IDMRestriction> MapRestrictions { get; private set; }
        public Dictionary<uint, IDMPriceFeatureGroup> MapPriceFeatureGroups { get; private set; }
        public Dictionary<uint, IDMPriceType> MapPriceTypes { get; private set; }
        public Dictionary<string, IDMMerchandiseGroup> MapMerchandiseGroups { get; private set; }
        public Dictionary<uint, IDMHandleOrientation> MapHandleOrientations { get; private set; }
        public Dictionary<uint, IDMFrontAppearence> MapFrontAppearences { get; private set; }
        /// <summary>
        /// Starts out as an empty map so that it can be used before ReadFeatures runs; ReadFeatures
        /// then replaces it with a new map.
        /// </summary>
        public Dictionary<string, IDMCombinedFeature> MapCombinedFeatures { get; private set; } = new Dictionary<string, IDMCombinedFeature>();
        public XmlDocument XmlDocument { get { return theXmlDocument; } }
        public bool IsLoaded { get { return _IsLoaded; } }
        #endregion
        #region Private Properties
        private readonly string _FullFileName = "";
        /// <summary>
        /// Set only after a load succeeds. While it is false, the save methods write nothing and
        /// return false.
        /// </summary>
        private bool _IsLoaded = false;
        /// <summary>
        /// Counts LoadDocument calls minus UnLoadDocument calls. The document is released only when
        /// the count falls to zero or below.
        /// </summary>
        private int CountLoads { get; set; }
        /// <summary>
        /// Shared by every read and write method. It is null while nothing is loaded.
        /// </summary>
        private XmlDocument theXmlDocument = null;
        #endregion

        #endregion

        #region Public Methods
        /// <summary>
        /// Only stores the path and the ID; nothing is read from disk until LoadDocument is called.
        /// </summary>
        public IDMManufacturerDBManager(string fullFileName,string databaseID)
        {
            _FullFileName = fullFileName;
            DatabaseID = databaseID;
        }
        /// <summary>
        /// Returns true when the document is already loaded or loads now. It returns false after a
        /// failure, which has first been reported through ErrorManager.
        /// </summary>
        public bool LoadDocument()
        {
            // Counted on every call, including calls made while the document is already loaded.
            // Each call therefore needs a matching UnLoadDocument before the document is released.
            CountLoads++;
            if (!_IsLoaded)
            {
                try
                {
                    theXmlDocument = new XmlDocument();
                    // With no resolver set, Load does not fetch external resources such as DTDs or
                    // external entities that the file refers to.
                    theXmlDocument.XmlResolver = null;
                    // The extension check is case-insensitive, so both .BIN and .bin take the
                    // decoding path. Any other extension is loaded as plain XML.
                    if (Path.GetExtension(_FullFileName).ToLower() == ".bin")
                    {
                        using (var fs = File.OpenRead(_FullFileName))
                        {
                            // Decoding skips the 16-byte header and swaps the two nibbles of every
                            // byte back. XmlDocument then detects the text encoding from the
                            // decoded bytes, just as it would for a plain file.
                            using (var ms = DecodeStreamFromFileFromBIN(fs))
                            {
                                theXmlDocument.Load(ms);
                            }
                        }
                    }                       
                    else
                        theXmlDocument.Load(_FullFileName);

                    // Set only after Load has returned, so a load that throws part way never marks
                    // the document as loaded.
                    _IsLoaded = true;
                }
                catch (XmlException)
                {                    
                    // An XmlException on the first attempt leads to one retry that reads the bytes
                    // as ISO-8859-1. That encoding maps every byte to one character, so text that
                    // is not valid in the detected encoding can still load.
                    try
                    {
                    if (Path.GetExtension(_FullFileName).ToLower() == ".bin")
                    {
                        using (var fs = File.OpenRead(_FullFileName))
                        {
                            using (var ms = DecodeStreamFromFileFromBIN(fs))
                            {
                                // Loading through a StreamReader makes the reader's ISO-8859-1
                                // decoding apply, instead of the encoding that the document
                                // declares.
                                using (var reader = new StreamReader(ms, System.Text.Encoding.GetEncoding("ISO-8859-1")))
                                {
                                    theXmlDocument.Load(reader);
                                    _IsLoaded = true;
                                }
                            }
                        }
                    }                       
                    else
                    {
                        using (var reader = new StreamReader(_FullFileName, System.Text.Encoding.GetEncoding("ISO-8859-1")))
                        {
                            theXmlDocument.Load(reader);
                            _IsLoaded = true;
                        }
                    }                        
                    }
                    catch (Exception ex)
                    {
                        // A failure in the retry is reported and ends the load, with _IsLoaded
                        // still false.
                        ErrorManager.Report("IDMManufacturerDBManager::LoadDocument", ex);
                        return false;
                    }
                }
                catch (Exception ex)
                {                    
                    // Errors other than an XmlException on the first attempt, such as a missing
                    // file, are reported without a retry.
                    ErrorManager.Report("IDMManufacturerDBManager::LoadDocument", ex);
                    return false;
                }
            }
            return true;
        }       

        /// <summary>
        /// Writes the document back to its own path, in the form that matches the extension.
        /// Returns false when nothing is loaded or when writing fails.
        /// </summary>
        public bool SaveDB()
        {
            bool ret = false;
            if (_IsLoaded)
            {
                try
                {
                    if (Path.GetExtension(_FullFileName).ToLower() == ".bin")
                    {
                        // For a .bin path, SaveDBEncoded builds its file name by replacing ".xml"
                        // in the path. A .bin path contains no ".xml", so the same file is
                        // overwritten.
                        ret = SaveDBEncoded();
                    }
                    else
                    {
                        // Plain XML is written with XmlDocument.Save, which replaces the whole
                        // file.
                        theXmlDocument.Save(_FullFileName);
                        ret = true;
                    }
                }
                catch (Exception ex)
                {                    
                    ErrorManager.Report("IDMManufacturerDBManager::SaveDB", ex);
                    return false;
                }
            }

            return ret;
        }

        /// <summary>
        /// Serialises the document to memory, encodes it and writes it with the 16-byte header.
        /// fileName defaults to the current path with ".xml" replaced by ".bin", so "catalog.xml"
        /// becomes "catalog.bin".
        /// </summary>
        public bool SaveDBEncoded(string fileName = null)
        {
            bool ret = false;
            if (_IsLoaded)
            {
                try
                {
                    using (var ms = new MemoryStream())
                    {
                        // Saving to a memory stream first lets the encoder work on exactly the
                        // bytes XmlDocument would otherwise write to disk.
                        theXmlDocument.Save(ms);
                        if (fileName == null)
                            fileName = _FullFileName.Replace(".xml", ".bin");
                        WriteAndEncodeStreamInFile(ms, fileName);                        
                        ret = true;
                    }
                }
                catch (Exception ex)
                {                    
                    ErrorManager.Report("IDMManufacturerDBManager::SaveDBEncoded", ex);
                    return false;
                }
            }

            return ret;
        }

        /// <summary>
        /// Writes plain XML to any path, without encoding and without changing _FullFileName, so
        /// later SaveDB calls still go to the original file.
        /// </summary>
        public bool SaveAsXML(string fileName)
        {
            bool ret = false;
            if (_IsLoaded)
            {
                try
                {
                    theXmlDocument.Save(fileName);                    
                    ret = true;
                }
                catch (Exception ex)
                {
                    ErrorManager.Report("IDMManufacturerDBManager::SaveAsXML", ex);
                    return false;
                }
            }
            return ret;
        }
        #endregion
        #region Private Methods

        /// <summary>
        /// Reads the whole payload into memory, so the returned stream does not depend on fileBIN
        /// and can still be used after fileBIN is closed.
        /// </summary>
        internal static Stream DecodeStreamFromFileFromBIN(Stream fileBIN)
        {
            // start from the begining of the file (skip the GUID with 16 bytes)
            var startByteIndex = 16;
            fileBIN.Seek(startByteIndex, SeekOrigin.Begin);
            // decode the file into a memory array
            var resultByteArray = new byte[fileBIN.Length - startByteIndex];
            for (int i = 0; i < resultByteArray.Length; i++)
            {
                // ReadByte returns each byte as an int. Shifting it left by 4, OR-ing in the right
                // shift by 4 and truncating to a byte swaps the two nibbles: 0x3C gives 0x3C0 |
                // 0x03 = 0x3C3, which truncates to 0xC3.
                var byteValue = fileBIN.ReadByte();
                resultByteArray[i] = (byte)((byteValue << 4) | (byteValue >> 4)); // swap the two halves of each byte
            }
            // The nibble swap is its own inverse, so the same transform both encodes and decodes.
            return new MemoryStream(resultByteArray, 0, resultByteArray.Length);
        }

        /// <summary>
        /// Encodes in place. GetBuffer returns the stream's own backing array, so the MemoryStream
        /// holds nibble-swapped bytes after this call.
        /// </summary>
        internal static void WriteAndEncodeStreamInFile(MemoryStream xmlMemoryStream, string fileName)
        {
            var byteArray = xmlMemoryStream.GetBuffer(); // contains the XML data as bytes
            // The loop covers the whole backing buffer, which can be longer than the data. Only
            // the first Length bytes are written below.
            for (int i = 0; i < byteArray.Length; i++)            
                byteArray[i] = (byte)((((byteArray[i]) << 4) | (byteArray[i]) >> 4));
            using (var fs = File.Create(fileName))
            {
                // write the heder with the GUID: 0A490C08-375D-11DF-BC0A-FF5955D89593 (will be skipped when decoding)
                var guid = new Guid("0A490C08-375D-11DF-BC0A-FF5955D89593");
                // Guid.ToByteArray always yields 16 bytes, which matches the 16 bytes that
                // DecodeStreamFromFileFromBIN skips. The decoder does not check what the header
                // contains.
                var guidByteArray = guid.ToByteArray();
                fs.Write(guidByteArray, 0, guidByteArray.Length);
                // The cast to int limits the payload that can be written to int.MaxValue bytes.
                fs.Write(byteArray, 0, (int)xmlMemoryStream.Length);
            }
        }

        /// <summary>
        /// Converts a plain XML file into the .bin form byte for byte, without parsing it. Errors
        /// are reported and then swallowed, so the caller gets no signal that the conversion
        /// failed.
        /// </summary>
        public static void EncodeXmlToBin(string sourceXmlFile, string destBinFile)
        {
            try
            {
                using (var fs = File.OpenRead(sourceXmlFile))
                {                    
                    using (var ms = new MemoryStream())
                    {
                        // Copying into a MemoryStream gives WriteAndEncodeStreamInFile the buffer
                        // it needs for GetBuffer.
                        fs.CopyTo(ms);
                        WriteAndEncodeStreamInFile(ms, destBinFile);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorManager.Report("IDMManufacturerDBManager::EncodeXmlToBin()", ex);
            }            
        }

        /// <summary>
        /// Pairs with LoadDocument. After two loads, the first unload only lowers the count to 1
        /// and the document stays; the second unload releases it. Maps that were read earlier are
        /// kept in both cases.
        /// </summary>
        public void UnLoadDocument()
        {
            CountLoads--;
            if (CountLoads <= 0)
            {
                _IsLoaded = false;
                // RemoveAll empties the document before the reference is dropped, so any node a
                // caller still holds is left detached from its tree.
                theXmlDocument?.RemoveAll();
                theXmlDocument = null;
            }
        }

        /// <summary>
        /// Releases the document at once, whatever the load count is, and resets the count so that
        /// the next LoadDocument starts again from one.
        /// </summary>
        public void Dispouse()
        {
            CountLoads = 0;
            _IsLoaded = false;
            theXmlDocument?.RemoveAll();
            theXmlDocument = null;
        }
        #region Read Methods
        /// <summary>
        /// Builds DatabseInfo from the single CATALOG element, then reads the series and product
        /// groups. With zero or several CATALOG elements, DatabseInfo keeps its previous value, but
        /// the series are still read.
        /// </summary>
        public void ReadDatabaseInfo()
        {
            // GetElementsByTagName searches the whole tree, so a CATALOG element at any depth is
            // counted.
            var catalogNodes = this.XmlDocument.GetElementsByTagName("CATALOG");
            string Name = "";
            if (catalogNodes.Count == 1)
            {
                var catalogNode = catalogNodes[0];
                Name = getInnerText(catalogNode["CATALOG_NAME"]);
                // EDITABLE counts as true only for "1" or "true", in any letter case. When the
                // element is missing, the database is marked read-only.
                bool dbEditable = getBoolTagValue(catalogNode, "EDITABLE");
                IDMCatalog dbCatalog = readDatabaseCatalog(catalogNode);

                // The catalog name fills both Name and NativeBrandName.
                DatabseInfo = new IDMDatabaseInfo() { ID = DatabaseID, Name = Name,NativeBrandName= Name, Catalog = dbCatalog, Readonly = !dbEditable };
            }
            ReadSeriesAndProductGroups();
        }

        /// <summary>
        /// Fills an IDMCatalog field by field. Any exception, such as a missing CATALOG_NAME or a
        /// repeated dictionary key, stops the filling, and the catalog is returned with only the
        /// fields set so far.
        /// </summary>
        private IDMCatalog readDatabaseCatalog(XmlNode catalogNode)
        {
            IDMCatalog catalog = new IDMCatalog();
            try
            {
                // Date children that are missing or cannot be parsed become DateTime.MinValue.
                catalog.File_Release_Date = getChildDateValue(catalogNode, "FILE_RELEASE_DATE");

                // Identification values come from the child elements of CATALOG_IDENTIFICATION,
                // and a missing child leaves 0 or an empty string. A missing
                // CATALOG_IDENTIFICATION makes the helper throw, which ends the filling at this
                // point.
                catalog.Manufacturer_ID = getUIntValue(catalogNode["CATALOG_IDENTIFICATION"], "MANUFACTURER_ID");
                catalog.Catalog_ID = getStringValue(catalogNode["CATALOG_IDENTIFICATION"], "CATALOG_ID");
                catalog.ISO_Language_ID = getStringValue(catalogNode["CATALOG_IDENTIFICATION"], "ISO_LANGUAGE_ID");
                catalog.Currency_Key = getStringValue(catalogNode["CATALOG_IDENTIFICATION"], "CURRENCY_KEY");
                catalog.Country_ID = getStringValue(catalogNode["CATALOG_IDENTIFICATION"], "COUNTRY_ID");
                catalog.Catalog_Kind = getUIntValue(catalogNode["CATALOG_IDENTIFICATION"], "CATALOG_KIND");
                catalog.Product_Brand_Name = getUIntValue(catalogNode["CATALOG_IDENTIFICATION"], "PRODUCT_BRANDNAME");
                catalog.Price_ID = getUIntValue(catalogNode["CATALOG_IDENTIFICATION"], "PRICE_ID");
                catalog.VAT = getStringValue(catalogNode["CATALOG_IDENTIFICATION"], "VAT");
               
                catalog.Catalog_NUMBER = getStringValue(catalogNode, "CATALOG_NUMBER");

                catalog.Catalog_YEAR = getStringValue(catalogNode, "CATALOG_YEAR");

                catalog.Major_NO = getUIntValue(catalogNode, "MAJOR_NO");
                catalog.Minor_NO = getUIntValue(catalogNode, "MINOR_NO");
                catalog.Revision_NO = getUIntValue(catalogNode, "REVISION_NO");

                // Catalog_Name takes the text of the first LANGUAGE only; the loop below keeps the
                // name in every language.
                catalog.Catalog_Name = getInnerText(catalogNode["CATALOG_NAME"]);

                // Enumerating an XmlElement walks its child nodes; here that is one LANGUAGE
                // element per language.
                foreach (XmlNode catalogName in catalogNode["CATALOG_NAME"])
                {
                    string languageID = getAttributeValue(catalogName, "ISO_LANGUAGE_ID");
                    string catalogNamePart = getStringValue(catalogName, "TEXT");
                    if (!catalog.CatalogNames.ContainsKey(languageID))
                        catalog.CatalogNames.Add(languageID, string.Empty);
                    // TEXT is read as a direct child of LANGUAGE, so a name stored under TEXT_LINE
                    // gives an empty string here. A repeated language replaces the text read
                    // earlier for it.
                    catalog.CatalogNames[languageID] = catalogNamePart;
                }

                catalog.Data_Version = getChildDateValue(catalogNode, "DATA_VERSION");
                catalog.Valid_From_Date = getChildDateValue(catalogNode, "VALID_FROM_DATE");
                catalog.File_ID = getStringValue(catalogNode, "FILE_ID");
                catalog.Catalog_Mark= getStringValue(catalogNode, "CATALOG_MARK");
                catalog.Filling_Level = getStringValue(catalogNode, "FILLING_LEVEL");                
                catalog.Pricing_Terms= getStringValue(catalogNode, "PRICING_TERMS");
                // read CATALOG_INFO
                var catalogInfoNode = catalogNode["CATALOG_INFO"];
                // CATALOG_INFO is optional. Without it, the catalog is returned with no info
                // lines.
                if (catalogInfoNode == null)
                    return catalog;

                foreach (XmlNode languageNode in catalogInfoNode)
                {
                    string languageID = getAttributeValue(languageNode, "ISO_LANGUAGE_ID");

                    foreach (XmlNode catalogInfoLine in languageNode.ChildNodes)
                    {
                        string sequence_No = getAttributeValue(catalogInfoLine, "SEQUENCE_NO");
                        string infoLine = getStringValue(catalogInfoLine, "TEXT");

                        // Info lines are grouped by language and keyed by the text of their
                        // SEQUENCE_NO attribute, so a number repeated within one language keeps
                        // only the last line.
                        if (!catalog.Catalog_INFO.ContainsKey(languageID))
                            catalog.Catalog_INFO.Add(languageID, new Dictionary<string, string>());
                        if (!catalog.Catalog_INFO[languageID].ContainsKey(sequence_No))
                            catalog.Catalog_INFO[languageID].Add(sequence_No, string.Empty);
                        catalog.Catalog_INFO[languageID][sequence_No] = infoLine;
                    }
                }

            }
            catch { }                      
            
            return catalog;
        }

        /// <summary>
        /// Reads every SERIE of the first SERIES element into Series, MapProductGroups and
        /// MapDefaultOptionGroups, replacing all three when it finishes. With no SERIES element,
        /// all three are set to empty collections.
        /// </summary>
        public void ReadSeriesAndProductGroups()
        {
            var seriesNodes = this.XmlDocument.GetElementsByTagName("SERIES");

            List<IDMSeries> series = new List<IDMSeries>();
            Dictionary<string, IDMProductGroup> mapProductGroups = new Dictionary<string, IDMProductGroup>();
            Dictionary<uint, IDMDefaultOptionGroup> mapDefaultOptionGroups = new Dictionary<uint, IDMDefaultOptionGroup>();
            // The XmlNodeList indexer returns null for an index out of range; that is how a
            // missing SERIES element is detected here.
            var seriesNode = seriesNodes[0];
            if (seriesNode == null)
            {
                this.Series = series;
                this.MapProductGroups = mapProductGroups;
                this.MapDefaultOptionGroups = mapDefaultOptionGroups;
                return;
            }
            foreach (XmlNode node in seriesNode.ChildNodes)
            {
                // Children other than SERIE, such as the global RESTRICTIONS that
                // ReadGlobalRestrictionRefs reads, are skipped here.
                if (node.Name == "SERIE")
                {
                    string seriesName = getInnerText(node["SERIES_NAME"]);
                    uint seriesNO = getUIntAttributeValue(node, "SERIE_NO");
                    // DatabseInfo should already be set by ReadDatabaseInfo; otherwise each series
                    // is given null.
                    IDMSeries theSeries = new IDMSeries() { SeriesID = seriesNO, Name = seriesName, Description = seriesName,DatabaseInfo= DatabseInfo};
                    series.Add(theSeries);

                    var prodGroupsNode = node["PRODUCT_GROUPS"];

                    // Default option groups and series restrictions are read inside this block, so
                    // a SERIE without PRODUCT_GROUPS contributes neither.
                    if (prodGroupsNode != null)
                    {
                        // Every child of PRODUCT_GROUPS is treated as a product group; its element
                        // name is not checked.
                        foreach (XmlNode productGroupNode in prodGroupsNode)
                        {
                            string productGroupsTextTmp = getInnerText(productGroupNode["PRODUCT_GROUP_TEXT"]);
                            string feature_Class_No = string.Empty;
                            // A group without FEATURE_CLASS_REF keeps an empty feature class
                            // number, which then becomes part of its key.
                            XmlElement entryClassNode = productGroupNode["FEATURE_CLASS_REF"];
                            if (entryClassNode != null)
                            {
                                feature_Class_No = getAttributeValue(entryClassNode, "FEATURE_CLASS_NO");
                            }

                            IDMProductGroup theProductGroup = new IDMProductGroup() { Name = productGroupsTextTmp, Series = theSeries, FeatureClassID = feature_Class_No };

                            var restrictionRefs = productGroupNode["RESTRICTIONS"];                            
                            if (restrictionRefs != null)
                            {
                                // Group-level RESTRICTION_REF entries keep only their
                                // RESTRICTION_NO and SEQUENCE numbers. Missing attributes read as
                                // 0, and nothing is resolved against MapRestrictions here.
                                foreach (var restrictionRef in restrictionRefs.ChildNodes)
                                {
                                    if ((restrictionRef as XmlNode).Name == "RESTRICTION_REF")
                                    {
                                        IDMRestrictionRef theRestrictionRef = new IDMRestrictionRef();
                                        theRestrictionRef.RESTRICTION_NO = getUIntAttributeValue(restrictionRef as XmlNode, "RESTRICTION_NO");
                                        theRestrictionRef.SEQUENCE = getUIntAttributeValue(restrictionRef as XmlNode, "SEQUENCE");
                                        theProductGroup.Restrictions.Add(theRestrictionRef);
                                    }
                                }
                            }

                            // On a key collision, SubID is set to "1" and the key is checked
                            // again. If the key still collides, the group is left out of the map.
                            if (!mapProductGroups.ContainsKey(theProductGroup.ID))
                            {
                                mapProductGroups.Add(theProductGroup.ID, theProductGroup);
                            }
                            else
                            {
                                theProductGroup.SubID = "1";                                
                                if (!mapProductGroups.ContainsKey(theProductGroup.ID))
                                    mapProductGroups.Add(theProductGroup.ID, theProductGroup);
                            }                                
                        }

                        var defaultOptionGroups = node["DEFAULT_OPTION_GROUPS"];
                        if (defaultOptionGroups != null)
                        {
                            foreach (XmlNode DefaultOptionGroup in defaultOptionGroups)
                            {
                                string name = getInnerText(DefaultOptionGroup["DEFAULT_OPTION_GROUP_NAME"]);
                                uint option_Group_No = getUIntAttributeValue(DefaultOptionGroup, "DEFAULT_OPTION_GROUP_NO");
                                List<IDMOptionRef> optionRefs = new List<IDMOptionRef>();
                                IDMDefaultOptionGroup theDefaultOptionGroup = new IDMDefaultOptionGroup() { OPTION_GROUP_NO = option_Group_No, Name = name, OptionRefs = optionRefs };                                
                                // Group numbers share one map across all series. The first group
                                // with a number is kept, and a later group with the same number is
                                // not stored.
                                if (!mapDefaultOptionGroups.ContainsKey(option_Group_No))
                                    mapDefaultOptionGroups.Add(option_Group_No, theDefaultOptionGroup);
                                // OPTION_REF children fill optionRefs, which is the list the group
                                // object already holds, so refs added after the map entry are
                                // still seen through the map.
                                foreach (XmlNode optionRefNode in DefaultOptionGroup)
                                {
                                    if (optionRefNode.Name != "OPTION_REF")
                                        continue;
                                    uint feature_No = getUIntAttributeValue(optionRefNode, "FEATURE_NO");
                                    string optionKey = getAttributeValue(optionRefNode, "OPTION_KEY");

                                    IDMOptionRef optionRef = new IDMOptionRef() { FeatureID = feature_No, OptionKey = optionKey };
                                    optionRefs.Add(optionRef);
                                }

                            }
                        }

                        var theRestrictions = node["RESTRICTIONS"];
                        if (theRestrictions != null)
                        {
                            foreach (var restrictionRef in theRestrictions.ChildNodes)
                            {
                                if ((restrictionRef as XmlNode).Name == "RESTRICTION_REF")
                                {
                                    // Series-level restriction refs are stored as numbers in the
                                    // same way as the group-level ones above.
                                    IDMRestrictionRef theRestrictionRef = new IDMRestrictionRef();
                                    theRestrictionRef.RESTRICTION_NO = getUIntAttributeValue(restrictionRef as XmlNode, "RESTRICTION_NO");
                                    theRestrictionRef.SEQUENCE = getUIntAttributeValue(restrictionRef as XmlNode, "SEQUENCE");
                                    theSeries.Restrictions.Add(theRestrictionRef);
                                }
                            }
                        }
                    }
                }
            }

            this.Series = series;
            this.MapProductGroups = mapProductGroups;
            this.MapDefaultOptionGroups = mapDefaultOptionGroups;
        }

        /// <summary>
        /// Appends the RESTRICTION_REF entries found in RESTRICTIONS elements directly under the
        /// first SERIES to RestrictionRefs. A document without a SERIES element makes the loop
        /// below throw.
        /// </summary>
        public void ReadGlobalRestrictionRefs()
        {
            var seriesNodes = XmlDocument.GetElementsByTagName("SERIES");
            // Calling this twice stores every ref twice, because RestrictionRefs is never cleared.
            // ReadVariationsDataIfNecessary calls it once per manager.
            foreach (XmlNode node in seriesNodes[0].ChildNodes)
            {
                if (node.Name == "RESTRICTIONS")
                {
                    foreach (var restrictionRef in node.ChildNodes)
                    {
                        if ((restrictionRef as XmlNode).Name == "RESTRICTION_REF")
                        {
                            IDMRestrictionRef theRestrictionRef = new IDMRestrictionRef();
                            theRestrictionRef.RESTRICTION_NO = getUIntAttributeValue(restrictionRef as XmlNode, "RESTRICTION_NO");
                            theRestrictionRef.SEQUENCE = getUIntAttributeValue(restrictionRef as XmlNode, "SEQUENCE");
                            RestrictionRefs.Add(theRestrictionRef);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the material, style and form maps from the OPTION_DEFINITION of the single
        /// FEATURE_DEFINITION. All four maps are reset first, so they are left empty, not stale,
        /// when the section is absent.
        /// </summary>
        public void ReadOptionDefinitions()
        {
            MapOptionDefinitions = new Dictionary<string, IDMOptionDefinition>();
            MapStyles = new Dictionary<string, IDMStyle>();
            MapMaterials = new Dictionary<string, IDMMaterial>();
            MapForms = new Dictionary<string, IDMForm>();

            var FeatureDefinitionNodes = XmlDocument.GetElementsByTagName("FEATURE_DEFINITION");
            if (FeatureDefinitionNodes == null)
                return;
            // Zero FEATURE_DEFINITION elements and several of them are both treated as no data.
            if (FeatureDefinitionNodes.Count != 1)
                return;

            var optionDefinitionNode = FeatureDefinitionNodes[0]["OPTION_DEFINITION"];
            if (optionDefinitionNode == null)
                return;
            foreach (XmlNode node in optionDefinitionNode.ChildNodes)
            {
                IDMOptionDefinition theoptionDefinition = null;
                // Each MATERIAL, STYLE and FORM child becomes its own typed object and also enters
                // MapOptionDefinitions; children with any other name are skipped.
                if (node.Name == "MATERIAL")
                {
                    string material_NO = getAttributeValue(node, "MATERIAL_NO");
                    IDMMaterial theMaterial = new IDMMaterial() { MATERIAL_NO = material_NO};                
                    var textureFileName = node["TEXTURE"];
                                      
                    if (textureFileName != null) // it can be this xml node TEXTURE not exists for same materials
                    {
                        string textureFileNameValue = getStringValue(textureFileName, "FILE_NAME_TEXTURE");
                        theMaterial.TextureFileName = textureFileNameValue;
                        // TEXTURE_TILE is an attribute of TEXTURE_REPEAT, while the two real
                        // measurements are its child elements.
                        XmlElement repeatTexture = textureFileName["TEXTURE_REPEAT"];
                        if (repeatTexture != null)
                        {
                            theMaterial.TEXTURE_TILE = getUIntAttributeValue(repeatTexture, "TEXTURE_TILE");
                            theMaterial.REAL_MEASUREMENT_X = getUIntValue(repeatTexture, "REAL_MEASUREMENT_X");
                            theMaterial.REAL_MEASUREMENT_Y = getUIntValue(repeatTexture, "REAL_MEASUREMENT_Y");
                        }
                        theMaterial.TEXTURE_DELIVERED_ORIENTATION = getStringValue(textureFileName, "TEXTURE_DELIVERED_ORIENTATION");
                    }
                    var theColor = node["COLOR"];
                    if (theColor != null)
                    {
                        // Missing RGB children read as 0. Color.FromArgb throws when a component
                        // lies outside 0 to 255, which ends the whole read.
                        int red = getIntValue(theColor, "RGB_RED");
                        int green = getIntValue(theColor, "RGB_GREEN");
                        int blue = getIntValue(theColor, "RGB_BLUE");
                        theMaterial.Color = Color.FromArgb(red, green, blue);
                    }
                    // TRANSPARENCY is parsed as an unsigned integer, so text such as "0.5" reads
                    // as 0. REFLECTIVITY and GLOSSINESS below go through ParseDouble and keep
                    // their fractions.
                    var transparency = node["TRANSPARENCY"];                    
                    if (transparency != null) // it can be this xml node transparency not exists
                        theMaterial.TRANSPARENCY = getUIntValue(transparency);
                    var reflectivity = node["REFLECTIVITY"];                    
                    if (reflectivity != null) // it can be this xml node reflectivity not exists
                        theMaterial.Reflectivity =  convertToFloat(reflectivity);
                    var glossiness = node["GLOSSINESS"];                    
                    if (glossiness != null) // it can be this xml node glossiness not exists
                        theMaterial.Glossiness = convertToFloat(glossiness);
                    var materialName = node["MATERIAL_NAME"];
                    if (materialName != null)
                        theMaterial.MATERIAL_NAME = getStringValue(materialName);
                    
                    // BrandID comes from DatabseInfo, so ReadDatabaseInfo must have set it before
                    // this runs.
                    theMaterial.BrandID = DatabseInfo.ID;

                    // The optional mapping values are read only when their elements exist;
                    // otherwise the properties keep their defaults.
                    if(node["CALC_MAPPING_ALGORITM"] != null)
                        theMaterial.CALC_MAPPING_ALGORITM = getUIntValue(node, "CALC_MAPPING_ALGORITM");

                    if (node["MAPPING_SCALE"] != null)
                        theMaterial.MAPPING_SCALE = convertToFloat(node, "MAPPING_SCALE");


                    // Dictionary.Add throws on a repeated MATERIAL_NO, and that stops the whole
                    // read. The same holds for STYLE_NO and FORM_NO below.
                    MapMaterials.Add(theMaterial.MATERIAL_NO, theMaterial);
                    theoptionDefinition = theMaterial;
                }
                else if (node.Name == "STYLE")
                {
                    string style_NO = getAttributeValue(node, "STYLE_NO");
                    IDMStyle theStyle = new IDMStyle() { STYLE_NO = style_NO };
                    uint frontDepth = getUIntValue(node, "FRONT_DEPTH");
                    theStyle.FrontDepth = frontDepth;
                    theStyle.FRONT_DISTANCE = getUIntValue(node, "FRONT_DISTANCE");

                    // Reads the FRONT_APPEARANCE_NO attribute of the FRONT_APPEARANCE_REF child; a
                    // missing child or attribute gives 0.
                    theStyle.FRONT_APPEARANCE_REF = getUIntValue(node, "FRONT_APPEARANCE_REF", "FRONT_APPEARANCE_NO");
                    theStyle.DefaultOptionGroups = new List<IDMDefaultOptionGroup>();

                    // DEFAULT_OPTION_GROUP_REF numbers are resolved against
                    // MapDefaultOptionGroups, which ReadSeriesAndProductGroups fills. Unknown
                    // numbers are dropped without notice.
                    foreach (XmlNode defaultOptionGroupRef in node)
                    {
                        if (defaultOptionGroupRef.Name != "DEFAULT_OPTION_GROUP_REF")
                            continue;
                        uint DEFAULT_OPTION_GROUP_NOTmp = getUIntAttributeValue(defaultOptionGroupRef, "DEFAULT_OPTION_GROUP_NO");
                        if(this.MapDefaultOptionGroups.ContainsKey(DEFAULT_OPTION_GROUP_NOTmp))
                            theStyle.DefaultOptionGroups.Add(this.MapDefaultOptionGroups[DEFAULT_OPTION_GROUP_NOTmp]);

                    }

                    theStyle.BrandID = DatabseInfo.ID;
                    theStyle.BASIC_FRONT_SHAPE_ID = getStringValue(node, "BASIC_FRONT_SHAPE_ID");

                    MapStyles.Add(theStyle.STYLE_NO, theStyle);
                    theoptionDefinition = theStyle;
                }
                else if (node.Name == "FORM")
                {
                    string form_NO = getAttributeValue(node, "FORM_NO");
                    // PROFILE_KEY is a child element, read as an empty string when it is missing.
                    string profile_Key = getStringValue(node, "PROFILE_KEY");
                    IDMForm newForm = new IDMForm() { FORM_NO = form_NO, PROFILE_KEY = profile_Key };
                    MapForms.Add(newForm.FORM_NO, newForm);
                    theoptionDefinition = newForm;

                }
                // MapOptionDefinitions keeps the first definition for an ID, whereas the typed
                // maps above throw on a repeat.
                if (theoptionDefinition != null)
                {
                    if (!MapOptionDefinitions.ContainsKey(theoptionDefinition.ID))
                        MapOptionDefinitions.Add(theoptionDefinition.ID, theoptionDefinition);
                }
            }
        }

        /// <summary>
        /// Attaches default option groups to styles from the group side. A group whose first
        /// OPTION_REF with FEATURE_NO 1 names a style key is added to that style. A style that
        /// already had groups from its own DEFAULT_OPTION_GROUP_REFs is left alone. A style that
        /// started without any collects every matching group, because after its first addition it
        /// is in the styles set.
        /// </summary>
        private void BuildStylesDefaultOptionGroups()
        {
            HashSet<IDMStyle> styles = new HashSet<IDMStyle>();
            foreach (var DefaultOptionGroup in MapDefaultOptionGroups)
            {
                // Only the first ref with FeatureID 1 in each group is considered.
                var optionRef = DefaultOptionGroup.Value.OptionRefs.Where(a => a.FeatureID == 1).FirstOrDefault();
                if(optionRef != null)
                {
                    if(MapStyles.ContainsKey(optionRef.OptionKey))
                    {
                        var theStyle = MapStyles[optionRef.OptionKey];
                        
                        // Example: groups 5 and 7 both point to style S1, and S1 read no refs.
                        // Group 5 passes because S1's list is empty, and it adds itself. Group 7
                        // passes because S1 is now in styles, so S1 ends with the list [5, 7].
                        if (styles.Contains(theStyle) || theStyle.DefaultOptionGroups == null || theStyle.DefaultOptionGroups.Count <= 0)
                        {
                            styles.Add(theStyle);
                            if (theStyle.DefaultOptionGroups == null)
                                theStyle.DefaultOptionGroups = new List<IDMDefaultOptionGroup>() { DefaultOptionGroup.Value };
                            else if (!theStyle.DefaultOptionGroups.Contains(DefaultOptionGroup.Value))
                                theStyle.DefaultOptionGroups.Add(DefaultOptionGroup.Value);
                        }                        
                    }
                }

            }
        }

        /// <summary>
        /// Rebuilds MapFeatures and MapCombinedFeatures from FEATURES in the single
        /// FEATURE_DEFINITION. Options are linked to detail infos, materials, styles and forms, so
        /// ReadGlobalDeffinitions and ReadOptionDefinitions must run first.
        /// </summary>
        public void ReadFeatures()
        {
            MapFeatures = new Dictionary<uint, IDMFeature>();
            MapCombinedFeatures = new Dictionary<string, IDMCombinedFeature>();
            var FeatureDefinitionNodes = XmlDocument.GetElementsByTagName("FEATURE_DEFINITION");
            if (FeatureDefinitionNodes == null)
                return;
            if (FeatureDefinitionNodes.Count != 1)
                return;

            var featuresNode = FeatureDefinitionNodes[0]["FEATURES"] ;
            if (featuresNode == null)
                return;
            foreach (XmlNode node in featuresNode.ChildNodes)
            {
                if (node.Name == "FEATURE")
                {
                    uint featureID = getUIntAttributeValue(node, "FEATURE_NO");
                    string headerPosVariationTypeValue = getStringValue(node, "HEADER_POS_VARIATION_TYPE");
                    string featureName =  getInnerText(node["FEATURE_TEXT"]);
                    var theOptions = node["OPTIONS"];                    
                    List<IDMOption> theOptionsList = new List<IDMOption>();
                    // A FEATURE without OPTIONS is skipped at this point and never reaches
                    // MapFeatures.
                    if (theOptions == null)
                        continue;

                    foreach (XmlNode optionNode in theOptions.ChildNodes)
                    {
                        if (optionNode.Name == "OPTION")
                        {
                            // The option keeps its own FEATURE_NO attribute as a string,
                            // separately from the parent feature's number.
                            string featureID_local = getAttributeValue(optionNode, "FEATURE_NO");
                            string option_key = getAttributeValue(optionNode, "OPTION_KEY");
                            string optionName = getInnerText(optionNode["OPTION_TEXT"]);

                            IDMOption newOption = new IDMOption() { FeatureID = featureID_local, OptionKey = option_key, Name = optionName };                            
                            // Only the first DETAIL_INFO_REF inside DETAIL_INFOS is linked. An
                            // unknown number leaves GlobalDetailInfo unset.
                            var detailInfoRef = optionNode["DETAIL_INFOS"]?["DETAIL_INFO_REF"];
                            if (detailInfoRef != null)
                            {
                                uint detail_Info_No = getUIntAttributeValue(detailInfoRef, "DETAIL_INFO_NO");
                                if (this.MapGlobalDetailInfos.ContainsKey(detail_Info_No))
                                {
                                    newOption.GlobalDetailInfo = this.MapGlobalDetailInfos[detail_Info_No];
                                }
                            }

                            
                            var materialRef = optionNode["MATERIAL_REF"];
                            var styleRef = optionNode["STYLE_REF"];
                            var formRef= optionNode["FORM_REF"];

                            // The three references are exclusive, in this order: when MATERIAL_REF
                            // is present, STYLE_REF and FORM_REF are not looked at. A reference to
                            // an unknown number leaves the link unset.
                            if (materialRef != null)
                            {
                                string material_NO = getAttributeValue(materialRef, "MATERIAL_NO");
                                if (this.MapMaterials.ContainsKey(material_NO))
                                    newOption.Material = this.MapMaterials[material_NO];

                            }
                            else if(styleRef!=null)
                            {
                                string style_NO = getAttributeValue(styleRef, "STYLE_NO");
                                if (this.MapStyles.ContainsKey(style_NO))
                                    newOption.Style = this.MapStyles[style_NO];

                            }
                            else if (formRef != null)
                            {
                                string form_NO = getAttributeValue(formRef, "FORM_NO");
                                if (this.MapForms.ContainsKey(form_NO))
                                    newOption.Form = this.MapForms[form_NO];
                            }


                            newOption.BrandID = DatabseInfo.ID;
                            theOptionsList.Add(newOption);                            
                        }                        
                    }
                    var newFeature = new IDMFeature() { FeatureID = featureID, HEADER_POS_VARIATION_TYPE = headerPosVariationTypeValue, Name = featureName, Options = theOptionsList };
                    // Add throws on a repeated FEATURE_NO.
                    MapFeatures.Add(newFeature.FeatureID, newFeature);
                }

                if (node.Name == "COMBINED_FEATURE")
                {
                    string featureID = getAttributeValue(node, "FEATURE_NO");
                    string optionKey = getAttributeValue(node, "OPTION_KEY");
                    // A combined feature maps each referenced FEATURE_NO to its option. Two
                    // OPTION_REFs with the same FEATURE_NO make the Add below throw.
                    var combinedFeature = new IDMCombinedFeature() { FEATURE_NO = featureID, OPTION_KEY = optionKey, OPTION_REF = new Dictionary<uint, IDMOptionRef>() };

                    foreach (XmlNode optionNode in node.ChildNodes)
                    {
                        if (optionNode.Name == "OPTION_REF")
                        {
                            uint featureID_local = getUIntAttributeValue(optionNode, "FEATURE_NO");
                            string option_key = getAttributeValue(optionNode, "OPTION_KEY");

                            IDMOptionRef newOption = new IDMOptionRef() { FeatureID = featureID_local, OptionKey = option_key };                            
                            combinedFeature.OPTION_REF.Add(newOption.FeatureID, newOption);                            
                        }
                    }
                    
                    // Keyed by the combined feature's GetKeyID result; a repeated key throws.
                    MapCombinedFeatures.Add(combinedFeature.GetKeyID(), combinedFeature);
                }

            }
        }

        /// <summary>
        /// Builds MapFeatureClasses from FEATURE_CLASSES and resolves each FEATURE_REF through
        /// MapFeatures, so ReadFeatures must run first. Refs to unknown features are dropped.
        /// </summary>
        public void ReadFeatureClasses()
        {
            MapFeatureClasses = new Dictionary<string, IDMFeatureClass>();
            var FeatureDefinitionNodes = XmlDocument.GetElementsByTagName("FEATURE_DEFINITION");
            if (FeatureDefinitionNodes == null)
                return;
            if (FeatureDefinitionNodes.Count != 1)
                return;

            var featureClassesNode = FeatureDefinitionNodes[0]["FEATURE_CLASSES"] ;
            if (featureClassesNode == null)
                return;
            foreach (XmlNode node in featureClassesNode.ChildNodes)
            {
                if (node.Name == "FEATURE_CLASS")
                {
                    string feature_class_NO = getAttributeValue(node, "FEATURE_CLASS_NO");
                    List<IDMFeature> featuresTmp = new List<IDMFeature>();
                    
                    foreach (XmlNode feature in node.ChildNodes)
                    {
                        if (feature.Name == "FEATURE_REF")
                        {
                            uint featreID = getUIntAttributeValue(feature, "FEATURE_NO");
                            if (MapFeatures.ContainsKey(featreID))
                            {
                                featuresTmp.Add(MapFeatures[featreID]);
                            }                            
                        }                            
                    }
                    var newFeatureClass = new IDMFeatureClass() { FeatureClassID = feature_class_NO, Features = featuresTmp };
                    // A repeated FEATURE_CLASS_NO makes Add throw.
                    MapFeatureClasses.Add(newFeatureClass.FeatureClassID, newFeatureClass);
                }
            }
        }

        /// <summary>
        /// Rebuilds MapRestrictions from RESTRICTIONS in the single FEATURE_DEFINITION. Each
        /// OPTION_COMBINATION becomes a map from a feature number to the option chosen for it.
        /// </summary>
        public void ReadRestrictions()
        {
            MapRestrictions = new Dictionary<uint, IDMRestriction>();
            var FeatureDefinitionNodes = XmlDocument.GetElementsByTagName("FEATURE_DEFINITION");
            if (FeatureDefinitionNodes == null)
                return;
            if (FeatureDefinitionNodes.Count != 1)
                return;

            var restrictionsNode = FeatureDefinitionNodes[0]["RESTRICTIONS"];
            if (restrictionsNode == null)
                return;
            foreach (XmlNode node in restrictionsNode.ChildNodes)
            {
                if (node.Name == "RESTRICTION")
                {
                    uint restriction_NO = getUIntAttributeValue(node, "RESTRICTION_NO");
                    uint feature_1_NO = getUIntAttributeValue(node, "FEATURE_1_NO");
                    uint feature_2_NO = getUIntAttributeValue(node, "FEATURE_2_NO");
                    uint feature_3_NO = getUIntAttributeValue(node, "FEATURE_3_NO");
                    // The feature numbers and VALIDATION_TYPE are attributes and read as 0 when
                    // missing, while TEST_ID is a child element read as a flag.
                    int validationType = getIntAttributeValue(node, "VALIDATION_TYPE");
                    bool testID = getBoolTagValue(node, "TEST_ID");
                    string name = getInnerText(node["RESTRICTION_NAME_TEXT"]);
                    
                    
                    var newRestriction = new IDMRestriction() {
                        RESTRICTION_NO = restriction_NO,Name= name, FEATURE_1_NO = feature_1_NO, FEATURE_2_NO = feature_2_NO,
                        FEATURE_3_NO = feature_3_NO, ValidationType = validationType, TestID = testID ,OptionCombinations= new List<IDMOptionCombination>() };


                    foreach(XmlNode combination in node.ChildNodes)
                    {
                        if(combination.Name == "OPTION_COMBINATION")
                        {
                            IDMOptionCombination newOptionCombination = new IDMOptionCombination();
                            foreach (XmlNode optionRef in combination.ChildNodes)
                            {
                                if (optionRef.Name == "OPTION_REF")
                                {
                                    uint feature = getUIntAttributeValue(optionRef, "FEATURE_NO");
                                    string optionKey = getAttributeValue(optionRef, "OPTION_KEY");
                                    var newIDMOptionRef = new IDMOptionRef() { FeatureID = feature, OptionKey = optionKey};
                                    // Two OPTION_REFs for the same feature within one combination
                                    // make Add throw.
                                    newOptionCombination.OptionRef.Add(newIDMOptionRef.FeatureID, newIDMOptionRef);
                                }
                            }
                            newRestriction.OptionCombinations.Add(newOptionCombination);
                        }
                    }

                    // A repeated RESTRICTION_NO also throws.
                    MapRestrictions.Add(newRestriction.RESTRICTION_NO, newRestriction);
                }
            }
        }

        /// <summary>
        /// Rebuilds MapPriceFeatureGroups from PRICE_FEATURE_GROUPS under the single
        /// PRICE_DEFINITION. Each FINISH holds price fields and the options that select it.
        /// </summary>
        public void ReadPriceFeatureGroups()
        {
            MapPriceFeatureGroups = new Dictionary<uint, IDMPriceFeatureGroup>();
            var PriceDefinitionNodes = XmlDocument.GetElementsByTagName("PRICE_DEFINITION");
            if (PriceDefinitionNodes == null)
                return;
            if (PriceDefinitionNodes.Count != 1)
                return;

            var priceFeatureGroupsNode = PriceDefinitionNodes[0]["PRICE_FEATURE_GROUPS"];
            if (priceFeatureGroupsNode == null)
                return;
            foreach (XmlNode priceFeatureGroupNodes in priceFeatureGroupsNode.ChildNodes)
            {
                if (priceFeatureGroupNodes.Name == "PRICE_FEATURE_GROUP")
                {
                    IDMPriceFeatureGroup priceFeatureGroup = new IDMPriceFeatureGroup();
                    priceFeatureGroup.PRICE_FEATURE_GROUP_NO = getUIntAttributeValue(priceFeatureGroupNodes, "PRICE_FEATURE_GROUP_NO");
                    priceFeatureGroup.PRICE_FEATURE_GROUP_TEXT = getInnerText(priceFeatureGroupNodes["PRICE_FEATURE_GROUP_TEXT"]);
                    // ADDITIONAL_PRICE is true only for exactly "1" or "true". Unlike
                    // getBoolTagValue, attribute text is not lower-cased, so "True" reads as
                    // false.
                    priceFeatureGroup.ADDITIONAL_PRICE = getBoolAttributeValue(priceFeatureGroupNodes, "ADDITIONAL_PRICE");
                    priceFeatureGroup.PRICE_CALC_METHOD = getUIntAttributeValue(priceFeatureGroupNodes, "PRICE_CALC_METHOD");
                    priceFeatureGroup.FEATURE_NO_1 = getUIntAttributeValue(priceFeatureGroupNodes, "FEATURE_NO_1");
                    priceFeatureGroup.FEATURE_NO_2 = getUIntAttributeValue(priceFeatureGroupNodes, "FEATURE_NO_2");
                    priceFeatureGroup.Finish = new List<IDMFinish>();
                    foreach(XmlNode finish in priceFeatureGroupNodes.ChildNodes)
                    {
                       if(finish.Name == "FINISH")
                        {
                            IDMFinish newFinish = new IDMFinish();
                            // FINISH values are child elements, read as 0 or as an empty string
                            // when missing.
                            newFinish.PRICE_FIELD = getUIntValue(finish, "PRICE_FIELD");
                            newFinish.BLOCK_PRICE_FIELD = getUIntValue(finish, "BLOCK_PRICE_FIELD");
                            newFinish.SUPPLIER_PRICE_GROUP = getStringValue(finish, "SUPPLIER_PRICE_GROUP");

                            Dictionary<uint, IDMOptionRef> optionRefTmp = new Dictionary<uint, IDMOptionRef>();
                            foreach (var optionRef in finish.ChildNodes)
                            {
                                if ((optionRef as XmlNode).Name == "OPTION_REF")
                                {
                                    IDMOptionRef theOptionRef = new IDMOptionRef();
                                    theOptionRef.FeatureID = getUIntAttributeValue(optionRef as XmlNode, "FEATURE_NO");
                                    theOptionRef.OptionKey = getAttributeValue( optionRef as XmlNode, "OPTION_KEY");
                                    // A finish holds one option per feature; a repeated FEATURE_NO
                                    // throws.
                                    optionRefTmp.Add(theOptionRef.FeatureID, theOptionRef);
                                }
                            }
                            newFinish.OPTION_REF = optionRefTmp;

                            priceFeatureGroup.Finish.Add(newFinish);
                        }
                    }

                    MapPriceFeatureGroups.Add(priceFeatureGroup.PRICE_FEATURE_GROUP_NO, priceFeatureGroup);
                }
            }
        }

        /// <summary>
        /// Rebuilds MapPriceTypes from PRICE_TYPES. The WIDTH_X, WIDTH_Y, WIDTH_Z and
        /// BASIC_PRICE_DEPENDENT flags are child elements holding "1" or "true" in any letter case.
        /// </summary>
        public void ReadPriceTypes()
        {
            MapPriceTypes = new Dictionary<uint, IDMPriceType>();
            var PriceDefinitionNodes = XmlDocument.GetElementsByTagName("PRICE_DEFINITION");
            if (PriceDefinitionNodes == null)
                return;
            if (PriceDefinitionNodes.Count != 1)
                return;

            var priceTypesNode = PriceDefinitionNodes[0]["PRICE_TYPES"];
            if (priceTypesNode == null)
                return;
            foreach (XmlNode priceTypeNodes in priceTypesNode.ChildNodes)
            {
                if (priceTypeNodes.Name == "PRICE_TYPE")
                {
                    IDMPriceType priceType = new IDMPriceType();
                    priceType.PRICE_TYPE_NO = getUIntAttributeValue(priceTypeNodes, "PRICE_TYPE_NO");
                    priceType.PRICE_TYPE_NAME = getInnerText(priceTypeNodes["PRICE_TYPE_NAME"]);
                    priceType.WIDTH_X = getBoolTagValue(priceTypeNodes, "WIDTH_X");
                    priceType.WIDTH_Y = getBoolTagValue(priceTypeNodes, "WIDTH_Y");
                    priceType.WIDTH_Z = getBoolTagValue(priceTypeNodes, "WIDTH_Z");
                    priceType.BASIC_UNIT = getUIntValue(priceTypeNodes, "BASIC_UNIT");
                    priceType.ROUNDING_UNIT = getUIntValue(priceTypeNodes, "ROUNDING_UNIT");
                    priceType.BASIC_PRICE_DEPENDENT = getBoolTagValue(priceTypeNodes, "BASIC_PRICE_DEPENDENT");
                    priceType.PRICE_TYPE_FORMULA = getStringValue(priceTypeNodes, "PRICE_TYPE_FORMULA");
                    MapPriceTypes.Add(priceType.PRICE_TYPE_NO, priceType);
                }

            }
        }

        /// <summary>
        /// Rebuilds MapMerchandiseGroups from the MERCHANDISE_GROUP elements that sit directly
        /// under PRICE_DEFINITION, each with its CALC_GROUP children.
        /// </summary>
        public void ReadMapMerchandiseGroups()
        {
            MapMerchandiseGroups = new Dictionary<string, IDMMerchandiseGroup>();
            var PriceDefinitionNodes = XmlDocument.GetElementsByTagName("PRICE_DEFINITION");
            if (PriceDefinitionNodes == null)
                return;
            if (PriceDefinitionNodes.Count != 1)
                return;

            var merchandiseGroupsNode = PriceDefinitionNodes[0];
            if (merchandiseGroupsNode == null)
                return;
            foreach (XmlNode merchandiseGroupNode in merchandiseGroupsNode.ChildNodes)
            {
                if (merchandiseGroupNode.Name == "MERCHANDISE_GROUP")
                {
                    IDMMerchandiseGroup merchandiseGroup = new IDMMerchandiseGroup();
                    merchandiseGroup.MERCHANDISE_GROUP_NO = getAttributeValue(merchandiseGroupNode, "MERCHANDISE_GROUP_NO");
                    merchandiseGroup.MERCHANDISE_GROUP_TEXT = getInnerText(merchandiseGroupNode["MERCHANDISE_GROUP_TEXT"]);                    
                    merchandiseGroup.CalcGroups = new List<IDMCalcGroup>();

                    foreach (XmlNode calcGroup in merchandiseGroupNode.ChildNodes)
                    {
                        if (calcGroup.Name == "CALC_GROUP")
                        {
                            IDMCalcGroup newCalcGroup = new IDMCalcGroup();
                            newCalcGroup.CALC_GROUP_NO = getUIntAttributeValue(calcGroup, "CALC_GROUP_NO");
                            newCalcGroup.CALC_GROUP_TEXT = getInnerText(calcGroup["CALC_GROUP_TEXT"]);
                            // CALCULATION_FACTOR is parsed as an unsigned integer, so text with a
                            // fraction reads as 0.
                            newCalcGroup.CALCULATION_FACTOR = getUIntValue(calcGroup, "CALCULATION_FACTOR");
                            merchandiseGroup.CalcGroups.Add(newCalcGroup);
                        }


                    }
                    MapMerchandiseGroups.Add(merchandiseGroup.MERCHANDISE_GROUP_NO, merchandiseGroup);
                }
            }
        }

        /// <summary>
        /// Rebuilds MapGlobalDetailInfos from the DETAIL_INFO children of the first
        /// GLOBAL_DEFINITION.
        /// </summary>
        public void ReadGlobalDeffinitions()
        {
            var globalDefinitionNodes = XmlDocument.GetElementsByTagName("GLOBAL_DEFINITION");            
            // The map is created before the early return, so ReadFeatures can query it even when
            // there is no GLOBAL_DEFINITION.
            MapGlobalDetailInfos = new Dictionary<uint, IDMGlobalDetailInfo>();
            var globalDefinitionNode = globalDefinitionNodes[0];
            if (globalDefinitionNode == null)
                return;
            foreach (XmlNode node in globalDefinitionNode.ChildNodes)
            {
                if (node.Name == "DETAIL_INFO")
                {
                    uint detailInfoID = getUIntAttributeValue(node, "DETAIL_INFO_NO");
                    string internalName = getInnerText(node["INTERNAL_NAME"]);
                    string classification = getStringValue(node, "CLASSIFICATION");
                    string infoType = getStringValue(node, "INFO_TYPE");
                    
                    var newGlobalDetailInfo= new IDMGlobalDetailInfo() { DetailInfoID = detailInfoID, InternalName = internalName,
                        Classification = classification, InfoType = infoType };
                    // A repeated DETAIL_INFO_NO throws.
                    MapGlobalDetailInfos.Add(newGlobalDetailInfo.DetailInfoID, newGlobalDetailInfo);
                }
            }
        }

        /// <summary>
        /// Rebuilds MapHandleOrientations from BASIC_HANDLE_POSITIONS inside
        /// FRONTS_HANDLE_POSITIONS of the first GLOBAL_DEFINITION. Each orientation maps a
        /// FRONT_TYPE_CODE to its orientation and position.
        /// </summary>
        public void ReadHandleOrientations()
        {
            var globalDefinitionNodes = XmlDocument.GetElementsByTagName("GLOBAL_DEFINITION");
            if (globalDefinitionNodes == null)
                return;
            MapHandleOrientations = new Dictionary<uint, IDMHandleOrientation>();
            // The null-conditional indexer covers a document without GLOBAL_DEFINITION; the map
            // then stays empty.
            var frontsHandlePositionsNode = globalDefinitionNodes[0]?["FRONTS_HANDLE_POSITIONS"];            
            if (frontsHandlePositionsNode == null)
                return;
            XmlElement basicHandlePositionsNode = frontsHandlePositionsNode["BASIC_HANDLE_POSITIONS"];
            if (basicHandlePositionsNode != null)
            {
                foreach (XmlNode handleOrientationNode in basicHandlePositionsNode.ChildNodes)
                {
                    if (handleOrientationNode.Name == "HANDLE_ORIENTATION")
                    {
                        IDMHandleOrientation theHandleOrientation = new IDMHandleOrientation() { HANDLE_ORIENTATION_NO = getUIntAttributeValue(handleOrientationNode, "HANDLE_ORIENTATION_NO") };
                        foreach (XmlNode frontType in handleOrientationNode.ChildNodes)
                        {
                            if (frontType.Name == "FRONT_TYPE")
                            {
                                IDMFrontType newFrontType = new IDMFrontType()
                                {
                                    FRONT_TYPE_CODE = getAttributeValue(frontType, "FRONT_TYPE_CODE"),
                                    ORIENTATION = getStringValue(frontType, "ORIENTATION"),
                                    POSITION = getStringValue(frontType, "POSITION")
                                };

                                // A repeated FRONT_TYPE_CODE within one orientation throws.
                                theHandleOrientation.FRONT_TYPES.Add(newFrontType.FRONT_TYPE_CODE, newFrontType);
                            }
                        }
                        MapHandleOrientations.Add(theHandleOrientation.HANDLE_ORIENTATION_NO, theHandleOrientation);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds MapFrontAppearences from the first FRONT_APPEARANCES element. Without such an
        /// element, the method returns before creating the map, so the map keeps its previous
        /// value, which is null on a first read.
        /// </summary>
        public void ReadFrontAppearences()
        {
            var frontAppearencesNodes = XmlDocument.GetElementsByTagName("FRONT_APPEARANCES");
            if (frontAppearencesNodes == null)
                return;
            if (frontAppearencesNodes.Count == 0)
                return;
            MapFrontAppearences = new Dictionary<uint, IDMFrontAppearence>();
            
            foreach(XmlNode FrontAppearanceNode in frontAppearencesNodes[0].ChildNodes)
            {
                if(FrontAppearanceNode.Name == "FRONT_APPEARANCE")
                {
                    IDMFrontAppearence newFrontAppearence = new IDMFrontAppearence() {FRONT_APPEARANCE_NO = getUIntAttributeValue(FrontAppearanceNode, "FRONT_APPEARANCE_NO") };
                    foreach(XmlNode  frontType in FrontAppearanceNode.ChildNodes)
                    {
                        if(frontType.Name == "FRONT_TYPE")
                        {
                            uint frontTypeNo = 0;
                            IDMFrontShape frontShape = null;
                            foreach (XmlNode childNode in frontType.ChildNodes)
                            {
                                if(childNode.Name == "FRONT_TYPE_NO")
                                {
                                    // The number is taken from frontType's first FRONT_TYPE_NO
                                    // child; a non-numeric value gives 0.
                                    frontTypeNo = getUIntValue(frontType, "FRONT_TYPE_NO");
                                }
                                else if( childNode.Name == "FRONT_SHAPE")
                                {
                                    frontShape = new IDMFrontShape();
                                    foreach(XmlNode frontShapeNode in childNode.ChildNodes)
                                    {
                                        if(frontShapeNode.Name == "GLASS")
                                        {
                                            frontShape.GLASS = getUIntValue(frontShapeNode, "GLASS");
                                        }
                                        else if(frontShapeNode.Name == "BASIC_FRONT_SHAPE")
                                        {
                                            foreach (XmlNode basicFrontShape in frontShapeNode.ChildNodes)
                                            {
                                                if(basicFrontShape.Name == "BASIC_FRONT_SHAPE_ID")
                                                {
                                                    frontShape.BASIC_FRONT_SHAPE_ID= basicFrontShape.InnerText;
                                                }
                                                else if(basicFrontShape.Name == "PARAMETERS")
                                                {
                                                    // Each PARAMETERS element carries one name/value
                                                    // pair as attributes; a repeated name throws.
                                                    string parameterName= getAttributeValue(basicFrontShape, "PARAMETER");
                                                    string value = getAttributeValue(basicFrontShape, "VALUE");

                                                    frontShape.Parameters.Add(parameterName, value);
                                                }
                                            }

                                        }
                                    }

                                }
                            }                                    

                            // FRONT_TYPE entries without a FRONT_SHAPE are not stored. Entries are
                            // keyed by FRONT_TYPE_NO, so two types with the same number throw.
                            if(frontShape != null )
                                newFrontAppearence.FRONT_TYPES.Add(frontTypeNo, frontShape);
                        }
                    }                    
                    MapFrontAppearences.Add(newFrontAppearence.FRONT_APPEARANCE_NO, newFrontAppearence);
                }
            }
        }

        /// <summary>
        /// Builds one IDMObject for each ITEM in every product group of every SERIE under the first
        /// SERIES, then sorts the list and stores it in IDMObjects. Product groups are looked up in
        /// MapProductGroups, so ReadSeriesAndProductGroups must have run on the same document.
        /// </summary>
        public void ReadItemObjects()
        {            
            var serieNodes = XmlDocument.GetElementsByTagName("SERIES");
            
            List<IDMObject> iDMObjectList = new List<IDMObject>();
            IDMObjectsWithoutProfile = new List<IDMObject>();
            Dictionary<uint, int> countCarcaseBasicShapes = new Dictionary<uint, int>();

            foreach (XmlNode node in serieNodes[0].ChildNodes)
            {
                if (node.Name == "SERIE")
                {
                    uint serieNO = getUIntAttributeValue(node, "SERIE_NO");
                    var featureClassesArr = node["PRODUCT_GROUPS"]; 
                    if (featureClassesArr != null)
                    {
                        // As in ReadSeriesAndProductGroups, every child of PRODUCT_GROUPS counts
                        // as a group.
                        foreach (XmlNode productGroupNode in featureClassesArr)
                        {
                            string productGroupsTextTmp = getInnerText(productGroupNode["PRODUCT_GROUP_TEXT"]);
                            string feature_Class_No = string.Empty;
                            XmlElement entryClassNode = productGroupNode["FEATURE_CLASS_REF"];
                            if (entryClassNode != null)                            
                                feature_Class_No = getAttributeValue(entryClassNode, "FEATURE_CLASS_NO");
                            


                            #region  // bug fix
                            // The key has the form serie number, underscore, group text,
                            // underscore, feature class number: serie 12 with text "Base" and
                            // class 3 gives "12_Base_3". The indexer throws KeyNotFoundException
                            // when no group has that key.
                            string _bugFixId = serieNO + "_" + productGroupsTextTmp + "_" + feature_Class_No;

                            var productGroup = MapProductGroups[_bugFixId];
                            #endregion



                            // Each product group needs an ITEMS child; a group without one makes
                            // the loop below throw.
                            var itemsNode = productGroupNode["ITEMS"];
                            foreach (XmlNode itemNode in itemsNode.ChildNodes)
                            {
                                if (itemNode.Name == "ITEM")
                                {
                                    #region Read order_Number
                                    string order_Number = getAttributeValue(itemNode, "TYPE_NO");
                                    string order_Number_FullText = getInnerText(itemNode["ITEM_TEXT"]?["FULL_TEXT"]);
                                    string order_Number_ShortText = getInnerText(itemNode["ITEM_TEXT"]?["SHORT_TEXT"]);
                                    #endregion

                                    #region read BasicProfile
                                    // Null when the ITEM has no BASIC_PROFILE/CARCASE_BASIC_SHAPE;
                                    // such items are also listed in IDMObjectsWithoutProfile
                                    // below.
                                    IDMBasicProfile theBasicProfile = readBasicProfile(itemNode);
                                    #endregion
                                                                        
                                    IDMFrontDivisions frontDivisions = readFrontDivision(itemNode);



                                    // The object ID is built from the serie number and TYPE_NO;
                                    // GetIDMObject and the XML lookups match on this ID.
                                    IDMObject newObject = new IDMObject(IDMObject.BuildID(serieNO, order_Number)) { OrderNumber = order_Number, ProductGroup = productGroup, BasicProfile = theBasicProfile, FrontDivisions = frontDivisions };

                                    // HINGE and the other optional scalar elements are set only
                                    // when present, so absent ones keep the IDMObject defaults.
                                    // Each value is the element's whole InnerText.
                                    var hingeNode = itemNode["HINGE"];
                                    if (hingeNode != null) // it can be this xml node not exists
                                        newObject.Hinge = getStringValue(hingeNode);

                                    var item_IdentificationNode = itemNode["ITEM_IDENTIFICATION"];
                                    if (item_IdentificationNode != null) // it can be this xml node not exists
                                        newObject.ITEM_IDENTIFICATION = getStringValue(item_IdentificationNode);

                                    var constructionIDNode = itemNode["CONSTRUCTION_ID"];
                                    if (constructionIDNode != null) // it can be this xml node not exists
                                        newObject.CONSTRUCTION_ID = getStringValue(constructionIDNode);


                                    // VOLUME and WEIGHT are set only when their elements exist; a
                                    // non-numeric value reads as 0.
                                    if(itemNode["VOLUME"] !=null)
                                        newObject.VOLUME = getUIntValue(itemNode, "VOLUME");

                                    if (itemNode["WEIGHT"] != null)
                                        newObject.WEIGHT = getUIntValue(itemNode, "WEIGHT");

                                    newObject.TypeKey = read_TypeKey(itemNode);
                                    newObject.ItemText = read_ItemText(itemNode);
                                    var modelingGraphicIDNode = itemNode["MODELING_GRAPHIC_ID"];
                                    if (modelingGraphicIDNode != null) // it can be this xml node not exists
                                    {
                                        newObject.MODELING_GRAPHIC_ID = getStringValue(modelingGraphicIDNode);
                                    }

                                    var range_DependentNode = itemNode["RANGE_DEPENDENT"];
                                    if (range_DependentNode != null) // it can be this xml node not exists
                                    {
                                        newObject.RANGE_DEPENDENT = getBoolTagValue(range_DependentNode);
                                    }

                                    var catalog_PageNode = itemNode["CATALOG_PAGE"];
                                    if (catalog_PageNode != null) // it can be this xml node not exists
                                    {
                                        newObject.CATALOG_PAGE = getStringValue(catalog_PageNode);
                                    }

                                    var eDP_NumberNode = itemNode["EDP_NUMBER"];
                                    if (eDP_NumberNode != null) // it can be this xml node not exists
                                        newObject.EDP_NUMBER = getStringValue(eDP_NumberNode);

                                    var eAN_NumberNode = itemNode["EAN_NUMBER"];
                                    if (eAN_NumberNode != null) // it can be this xml node not exists
                                        newObject.EAN_NUMBER = getStringValue(eAN_NumberNode);

                                    var eco_MobilierNode = itemNode["ECO_MOBILIER"];
                                    if (eco_MobilierNode != null) // it can be this xml node not exists
                                        newObject.ECO_MOBILIER = getStringValue(eco_MobilierNode);

                                    // VALID_UNTIL and VALID_FROM are parsed in the current culture
                                    // and fall back to DateTime.MinValue.
                                    var valid_UntilNode = itemNode["VALID_UNTIL"];
                                    if (valid_UntilNode != null) // it can be this xml node not exists
                                        newObject.VALID_UNTIL = getDateValue(valid_UntilNode);

                                    var valid_FromNode = itemNode["VALID_FROM"];
                                    if (valid_FromNode != null) // it can be this xml node not exists
                                        newObject.VALID_FROM = getDateValue(valid_FromNode);

                                    // Item-level RESTRICTION_REF entries keep their RESTRICTION_NO
                                    // and SEQUENCE numbers and are not resolved against
                                    // MapRestrictions here.
                                    var theRestrictions = itemNode["RESTRICTIONS"];
                                    if (theRestrictions != null)
                                    {
                                        foreach (var restrictionRef in theRestrictions.ChildNodes)
                                        {
                                            if ((restrictionRef as XmlNode).Name == "RESTRICTION_REF")
                                            {
                                                IDMRestrictionRef theRestrictionRef = new IDMRestrictionRef();
                                                theRestrictionRef.RESTRICTION_NO = getUIntAttributeValue(restrictionRef as XmlNode, "RESTRICTION_NO");
                                                theRestrictionRef.SEQUENCE = getUIntAttributeValue(restrictionRef as XmlNode, "SEQUENCE");
                                                newObject.Restrictions.Add(theRestrictionRef);                                                
                                            }
                                        }
                                    }

                                    // Price data: a base price ref, then reference numbers read
                                    // from the attributes of *_REF children (0 when missing), then
                                    // the additional price groups and the optional items.
                                    newObject.PriceFeatureGroupBasePriceRef = read_PriceFeatureGroupBasePriceRef(itemNode);

                                    newObject.CALC_GROUP_NO = getUIntValue(itemNode, "CALC_GROUP_REF", "CALC_GROUP_NO");
                                    newObject.EXCHANGE_ID_NO = getUIntValue(itemNode, "EXCHANGE_ID_REF", "EXCHANGE_ID_NO");
                                    newObject.PRICE_TYPE_NO = getUIntValue(itemNode, "PRICE_TYPE_REF", "PRICE_TYPE_NO");                                    
                                    newObject.VAT_NO = getUIntValue(itemNode, "VAT_ID_REF", "VAT_NO");

                                    List<IDMAdditionalPriceGroup> AdditionalPriceGroups = readAdditionalPriceGroups(itemNode);
                                    newObject.AdditionalPriceGroups.AddRange(AdditionalPriceGroups);

                                    List<IDMOptionalitem> optionalItems = readOptionalItems(itemNode);
                                    newObject.OptionalItems.AddRange(optionalItems);

                                    if (newObject.BasicProfile == null)
                                        IDMObjectsWithoutProfile.Add(newObject);


                                    iDMObjectList.Add(newObject);
                                    // Objects that have a profile get extra processing. For
                                    // databases selected by the manufacturer check on
                                    // DatabaseInfo, the profile is adjusted and the front
                                    // divisions are rebuilt from the order number, replacing those
                                    // read from the XML.
                                    if (newObject.BasicProfile != null)
                                    {
                                        if(newObject.DatabaseInfo.Is_BURGER_ManufacturerDB())
                                        {
                                            CommonClasses.IdmProfileFixer.FixObject(newObject);
                                            newObject.FrontDivisions = CommonClasses.FrontDivisionsBuilder.BuildFrontDivisionsByOrderNumber(newObject);
                                        }
                                            


                                        // Runs after any profile adjustment, so it works on the
                                        // adjusted parameters.
                                        newObject.AddVirtualParameters();
                                        if (!countCarcaseBasicShapes.ContainsKey(newObject.BasicProfile.CarcaseBasicShapeID))
                                            countCarcaseBasicShapes.Add(newObject.BasicProfile.CarcaseBasicShapeID, 1);
                                        else
                                            countCarcaseBasicShapes[newObject.BasicProfile.CarcaseBasicShapeID]++;
                                    }
                                }
                            }

                        }
                    }
                }
            }
            // The comparer sorts by type key, and Reverse then flips that order, so IDMObjects
            // ends up in descending comparer order.
            iDMObjectList.Sort(new IDMObjectsSorting.IDMObjectComparerByTypeKey());
            iDMObjectList.Reverse();
            IDMObjects = iDMObjectList;
        }

        /// <summary>
        /// Collects the OPTIONAL_ITEM_GROUP entries from every OPTIONAL_ITEMS under
        /// ADDITIONAL_ITEMS. The result is empty, never null, when there are none.
        /// </summary>
        private List<IDMOptionalitem> readOptionalItems(XmlNode itemNode)
        {
            List<IDMOptionalitem> iDMOptionalItems = new List<IDMOptionalitem>();
            var additionalItems = itemNode["ADDITIONAL_ITEMS"];
            if(additionalItems != null)
            {
                foreach(var item in additionalItems.ChildNodes)
                {
                    if((item as XmlNode).Name == "OPTIONAL_ITEMS")
                    {
                        foreach(var optionalItem in (item as XmlNode).ChildNodes)
                        {
                            if ((optionalItem as XmlNode).Name == "OPTIONAL_ITEM_GROUP")
                            {
                                // MULTIPLE_CHOICE follows getBoolAttributeValue, so only "1" or
                                // "true" count as true.
                                var newOptionalItem = new IDMOptionalitem() { SET_NO = getUIntAttributeValue(optionalItem as XmlNode, "SET_NO"), MULTIPLE_CHOICE = getBoolAttributeValue(optionalItem as XmlNode, "MULTIPLE_CHOICE")};
                                XmlElement groupTitleRef = (optionalItem as XmlNode)["GROUP_TITLE_REF"];
                                if (groupTitleRef != null)
                                {
                                    // GROUP_TITLE_NO stays null when GROUP_TITLE_REF is absent, so
                                    // a missing title can be told apart from title 0.
                                    newOptionalItem.GROUP_TITLE_NO = (uint?)getUIntAttributeValue(groupTitleRef, "GROUP_TITLE_NO");
                                }

                                newOptionalItem.ITEM_REFS = new List<IDMItemRef>();
                                foreach(var itemRef in (optionalItem as XmlNode).ChildNodes)
                                {
                                    if((itemRef as XmlNode).Name == "ITEM_REF")
                                    {
                                        var newItemRef = new IDMItemRef() { SERIE_NO = getUIntAttributeValue(itemRef as XmlNode, "SERIE_NO"), TYPE_NO = getAttributeValue(itemRef as XmlNode, "TYPE_NO"),
                                                                            OPTIONAL_QUANTITY = getUIntAttributeValue(itemRef as XmlNode, "OPTIONAL_QUANTITY"), SEQUENCE = getUIntAttributeValue(itemRef as XmlNode, "SEQUENCE") };

                                        newOptionalItem.ITEM_REFS.Add(newItemRef);
                                    }
                                }
                                iDMOptionalItems.Add(newOptionalItem);
                            }                            
                        }
                    }
                }
            }
            return iDMOptionalItems;
            
        }

        /// <summary>
        /// Returns null when the ITEM has no FRONT_DIVISIONS, and an empty structure when the
        /// element exists but has no FRONT_GROUP children.
        /// </summary>
        private IDMFrontDivisions readFrontDivision(XmlNode itemNode)
        {
            IDMFrontDivisions frontDivisions = null;
            var frontDivisionsNode = itemNode["FRONT_DIVISIONS"];
            if (frontDivisionsNode != null)
            {
                frontDivisions = new IDMFrontDivisions();
                foreach (XmlNode node in frontDivisionsNode.ChildNodes)
                {
                    if (node.Name == "FRONT_GROUP")
                    {
                        IDMFrontGroup frontGroup = new IDMFrontGroup() { FRONT_GROUP_NO = getUIntAttributeValue(node, "FRONT_GROUP_NO") };
                        foreach (XmlNode divisionNode in node.ChildNodes)
                        {
                            if (divisionNode.Name == "FRONT_DIVISION")
                            {                                
                                string front_Division_Def = getStringValue(divisionNode, "FRONT_DIVISION_DEF");                           
                                IDMFrontDivision theDivision = new IDMFrontDivision() { FRONT_DIVISION_DEF = front_Division_Def };

                                foreach (var cellNode in divisionNode.ChildNodes)
                                {
                                    if((cellNode as XmlNode).Name == "FRONT_CELL")
                                    {
                                        // Cell values are child elements read as integers; missing
                                        // or non-numeric ones become 0.
                                        IDMFrontCell newFrontCell = new IDMFrontCell()
                                        {
                                            FRONT_CELL_NO = getUIntValue(cellNode as XmlNode, "FRONT_CELL_NO"),FRONT_TYPE = getIntValue(cellNode as XmlNode, "FRONT_TYPE"),
                                            HANDLE_POSITION_1 = getIntValue(cellNode as XmlNode, "HANDLE_POSITION_1"), HANDLE_ORIENTATION_1 = getIntValue(cellNode as XmlNode, "HANDLE_ORIENTATION_1"),
                                            PARAMETER_1 = getIntValue(cellNode as XmlNode, "PARAMETER_1")
                                        };
                                        theDivision.FRONT_CELL.Add(newFrontCell);
                                    }

                                }
                                frontGroup.FRONT_DIVISION.Add(theDivision);
                            }                                
                        }
                        frontDivisions.FRONT_GROUP.Add(frontGroup);
                    }
                }
            }

            return frontDivisions;
        }

        /// <summary>
        /// Returns null when the ITEM lacks BASIC_PROFILE or CARCASE_BASIC_SHAPE. Otherwise each
        /// BASIC_SHAPE_PARAMETER becomes a named parameter with its nominal value and an optional
        /// range.
        /// </summary>
        private IDMBasicProfile readBasicProfile(XmlNode itemNode)
        {
            IDMBasicProfile theBasicProfile = null;
            var basicProfileNode = itemNode["BASIC_PROFILE"]?["CARCASE_BASIC_SHAPE"];

            if (basicProfileNode != null)
            {
                uint carcaseBasicShapeNO = getUIntAttributeValue(basicProfileNode, "CARCASE_BASIC_SHAPE_NO");
                theBasicProfile = new IDMBasicProfile(carcaseBasicShapeNO);

                var shapeParameters = basicProfileNode["BASIC_SHAPE_PARAMETERS"];
                if (shapeParameters != null)
                {
                    foreach (XmlNode basicShapeParameter in shapeParameters.ChildNodes)
                    {
                        if (basicShapeParameter.Name == "BASIC_SHAPE_PARAMETER")
                        {
                            string basicShapeName = getAttributeValue(basicShapeParameter, "BASIC_SHAPE_NAME");

                            // Values go through ParseDouble, so "1,5" and "1.5" both read as 1.5.
                            double shapeParameterValue = getDoubleValue(basicShapeParameter, "BASIC_SHAPE_NOMINAL_VALUE");
                            // if virtual parameters are not already added (and we are editting the XML)
                            if (!basicShapeName.EndsWith("_v"))
                            {
                                IDMProfileShapeParameter theShapeParameter = new IDMProfileShapeParameter(basicShapeName, shapeParameterValue);

                                if (basicShapeParameter.Attributes?["BASIC_SHAPE_FROM"] != null)  // sometimes this value is null
                                {
                                    // When BASIC_SHAPE_FROM exists, BASIC_SHAPE_TO and
                                    // BASIC_SHAPE_STEP_SIZE are read as well; missing ones become
                                    // 0, not null.
                                    theShapeParameter.From = getDoubleValue(basicShapeParameter, "BASIC_SHAPE_FROM");
                                    theShapeParameter.To = getDoubleValue(basicShapeParameter, "BASIC_SHAPE_TO");
                                    theShapeParameter.StepSize = getDoubleValue(basicShapeParameter, "BASIC_SHAPE_STEP_SIZE");
                                }
                                else if(carcaseBasicShapeNO == 24 && basicShapeName == "a")
                                {
                                    // For shape 24, a parameter named "a" without a range of its
                                    // own gets From 90 and To 170, with no step size.
                                    theShapeParameter.From = 90;
                                    theShapeParameter.To = 170;
                                    theShapeParameter.StepSize = null;
                                }
                                // The first parameter with a given name wins; later duplicates are
                                // ignored.
                                if (!theBasicProfile.ShapeParameters.ContainsKey(basicShapeName))
                                    theBasicProfile.ShapeParameters.Add(basicShapeName, theShapeParameter);
                            }
                        }
                    }
                }

            }

            return theBasicProfile;
        }

        /// <summary>
        /// Returns null when the ITEM has no TYPE_KEY. Otherwise the TK values are child elements
        /// read as 0 when missing, and each TK_EQUIPMENT keeps its two attributes and an optional
        /// installation recess.
        /// </summary>
        private IDMTypeKey read_TypeKey(XmlNode node)
        {
            IDMTypeKey result = null;
            var typeKeyNode = node["TYPE_KEY"];
            if (typeKeyNode != null)
            {
                uint tk_Type = getUIntValue(typeKeyNode, "TK_TYPE");
                uint tk_Class = getUIntValue(typeKeyNode, "TK_CLASS");
                result = new IDMTypeKey();
                result.TK_TYPE = tk_Type;
                result.TK_CLASS = tk_Class;

                result.TK_FRONT_APPEARANCE = getUIntValue(typeKeyNode, "TK_FRONT_APPEARANCE");
                result.TK_MATERIAL = getUIntValue(typeKeyNode, "TK_MATERIAL");
                result.TK_SHAPE = getUIntValue(typeKeyNode, "TK_SHAPE");

                result.TK_EQUIPMENTS = new List<IDMTkEquipment>();
                foreach (var child in typeKeyNode.ChildNodes)
                {
                    if ((child as XmlNode).Name == "TK_EQUIPMENT")
                    {
                        IDMTkEquipment tkEquipment = new IDMTkEquipment();
                        tkEquipment.TK_EQUIPMENT_NO = getUIntAttributeValue(child as XmlNode, "TK_EQUIPMENT_NO");
                        tkEquipment.SEQUENCE_NO = getUIntAttributeValue(child as XmlNode, "SEQUENCE_NO");
                        result.TK_EQUIPMENTS.Add(tkEquipment);
                        XmlElement tkInstallationRecess = (child as XmlNode)["TK_INSTALLATION_RECESS"];
                        if(tkInstallationRecess != null)
                        {
                            IDMTKInstallationRecess theInstallationRecess = new IDMTKInstallationRecess();
                            theInstallationRecess.TK_INSTALLATION_INFORMATION = getUIntValue(tkInstallationRecess, "TK_INSTALLATION_INFORMATION");
                            theInstallationRecess.TK_RECESS_HEIGHT = getUIntValue(tkInstallationRecess, "TK_RECESS_HEIGHT");
                            tkEquipment.TK_INSTALLATION_RECESS = theInstallationRecess;
                        }
                    }

                }
            }
            return result;
        }


        /// <summary>
        /// Writes newTypeKey into the ITEM's existing TYPE_KEY and creates any missing TK children.
        /// Nothing is written when the ITEM has no TYPE_KEY; when it has one, newTypeKey must not
        /// be null.
        /// </summary>
        private void write_TypeKey(XmlNode itemNode,  IDMTypeKey newTypeKey)
        {
            var typeKeyNode = itemNode["TYPE_KEY"];
            if (typeKeyNode != null)
            {
                var tkTypeNode = typeKeyNode["TK_TYPE"];
                if(tkTypeNode == null)
                {
                    tkTypeNode = theXmlDocument.CreateElement("TK_TYPE");
                    typeKeyNode.AppendChild(tkTypeNode);
                }
                setValue(tkTypeNode, newTypeKey.TK_TYPE);

                var tkClassNode = typeKeyNode["TK_CLASS"];
                if (tkClassNode == null)
                {
                    tkClassNode = theXmlDocument.CreateElement("TK_CLASS");
                    typeKeyNode.AppendChild(tkClassNode);
                }
                setValue(tkClassNode, newTypeKey.TK_CLASS);

                var tkFrontAppearanceNode= typeKeyNode["TK_FRONT_APPEARANCE"];
                if (tkFrontAppearanceNode == null)
                {
                    tkFrontAppearanceNode = theXmlDocument.CreateElement("TK_FRONT_APPEARANCE");
                    typeKeyNode.AppendChild(tkFrontAppearanceNode);
                }
                setValue(tkFrontAppearanceNode, newTypeKey.TK_FRONT_APPEARANCE);

                var tkMaterialNode = typeKeyNode["TK_MATERIAL"];
                if (tkMaterialNode == null)
                {
                    tkMaterialNode = theXmlDocument.CreateElement("TK_MATERIAL");
                    typeKeyNode.AppendChild(tkMaterialNode);
                }
                setValue(tkMaterialNode, newTypeKey.TK_MATERIAL);

                var tkShapeNode = typeKeyNode["TK_SHAPE"];
                if (tkShapeNode == null)
                {
                    tkShapeNode = theXmlDocument.CreateElement("TK_SHAPE");
                    typeKeyNode.AppendChild(tkShapeNode);
                }
                setValue(tkShapeNode, newTypeKey.TK_SHAPE);

                List<XmlNode> tkEquipmentsNode = new List<XmlNode>();
                // The TK_EQUIPMENT nodes are gathered before any is removed, because ChildNodes is
                // a live list and removing nodes while enumerating it would shift the nodes still
                // to be visited.
                foreach (var child in typeKeyNode.ChildNodes)
                {
                    if ((child as XmlNode).Name == "TK_EQUIPMENT")
                    {
                        tkEquipmentsNode.Add(child as XmlNode);
                    }
                }
                foreach(var tkEquipment in tkEquipmentsNode)
                {
                    typeKeyNode.RemoveChild(tkEquipment);
                }

                

                // New equipment elements go at the end of TYPE_KEY, after the TK value elements,
                // in list order.
                foreach(var tkEquipment in newTypeKey.TK_EQUIPMENTS)
                {
                    XmlElement theEquipment = theXmlDocument.CreateElement("TK_EQUIPMENT");
                    typeKeyNode.AppendChild(theEquipment);

                    XmlAttribute sequenceAttribute = theXmlDocument.CreateAttribute("SEQUENCE_NO");
                    sequenceAttribute.InnerText = tkEquipment.SEQUENCE_NO.ToString();
                    theEquipment.Attributes.Append(sequenceAttribute);

                    XmlAttribute tkequipmentAttribute = theXmlDocument.CreateAttribute("TK_EQUIPMENT_NO");
                    tkequipmentAttribute.InnerText = tkEquipment.TK_EQUIPMENT_NO.ToString();
                    theEquipment.Attributes.Append(tkequipmentAttribute);

                    if (tkEquipment.TK_INSTALLATION_RECESS != null)
                    {
                        XmlElement tkInstallationRecessNode = theXmlDocument.CreateElement("TK_INSTALLATION_RECESS");
                        theEquipment.AppendChild(tkInstallationRecessNode);

                        XmlElement tK_INSTALLATION_INFORMATIONNode = theXmlDocument.CreateElement("TK_INSTALLATION_INFORMATION");
                        tK_INSTALLATION_INFORMATIONNode.InnerText = tkEquipment.TK_INSTALLATION_RECESS.TK_INSTALLATION_INFORMATION.ToString();
                        tkInstallationRecessNode.AppendChild(tK_INSTALLATION_INFORMATIONNode);

                        XmlElement tK_RECESS_HEIGHTNode = theXmlDocument.CreateElement("TK_RECESS_HEIGHT");
                        tK_RECESS_HEIGHTNode.InnerText = tkEquipment.TK_INSTALLATION_RECESS.TK_RECESS_HEIGHT.ToString();
                        tkInstallationRecessNode.AppendChild(tK_RECESS_HEIGHTNode);
                    }
                }
            }
        }

        /// <summary>
        /// Rewrites the profile of an ITEM that already has BASIC_PROFILE; without one the method
        /// returns without writing or saving. It ends with SaveDB, so every call writes the file.
        /// </summary>
        private void write_BasicProfile(XmlNode itemNode, IDMBasicProfile theBasicProfile)
        {
            XmlElement basicProfileNode = itemNode["BASIC_PROFILE"];
            if (basicProfileNode == null)
                return;

            XmlElement carcaseBasicShapeNode = basicProfileNode["CARCASE_BASIC_SHAPE"];
            if (carcaseBasicShapeNode == null)
            {
                carcaseBasicShapeNode = theXmlDocument.CreateElement("CARCASE_BASIC_SHAPE");
                basicProfileNode.AppendChild(carcaseBasicShapeNode);

                XmlAttribute carcaseBasicShape_NO = theXmlDocument.CreateAttribute("CARCASE_BASIC_SHAPE_NO");
                carcaseBasicShape_NO.InnerText = theBasicProfile.CarcaseBasicShapeID.ToString();
                carcaseBasicShapeNode.Attributes.Append(carcaseBasicShape_NO);

            }
            else
            {
                // For an existing CARCASE_BASIC_SHAPE, the string setter updates the attribute
                // only if it is already there; a missing attribute is not added.
                setAttributeValue(carcaseBasicShapeNode, "CARCASE_BASIC_SHAPE_NO", theBasicProfile.CarcaseBasicShapeID.ToString());
            }

            var shapeParameters = carcaseBasicShapeNode["BASIC_SHAPE_PARAMETERS"];

            // The whole parameter list is removed and rebuilt from the model, so parameters
            // dropped from the model disappear from the XML. The rebuilt element becomes the last
            // child of CARCASE_BASIC_SHAPE.
            if (shapeParameters != null)
            {
                carcaseBasicShapeNode.RemoveChild(shapeParameters);
                shapeParameters = null;
            }

            if (shapeParameters == null)
            {
                shapeParameters = theXmlDocument.CreateElement("BASIC_SHAPE_PARAMETERS");
                carcaseBasicShapeNode.AppendChild(shapeParameters);
            }


            foreach (var shapeParameter in theBasicProfile.ShapeParameters)
            {
                
                // Names ending in "_v" are not written, matching readBasicProfile, which skips
                // them when reading.
                if (!shapeParameter.Value.Name.EndsWith("_v"))
                {
                    XmlElement basicShapeParameter = theXmlDocument.CreateElement("BASIC_SHAPE_PARAMETER");
                    shapeParameters.AppendChild(basicShapeParameter);

                    XmlAttribute basicShapeName = theXmlDocument.CreateAttribute("BASIC_SHAPE_NAME");
                    basicShapeName.InnerText = shapeParameter.Value.Name;
                    basicShapeParameter.Attributes.Append(basicShapeName);

                    XmlAttribute basicShapeValue = theXmlDocument.CreateAttribute("BASIC_SHAPE_NOMINAL_VALUE");
                    // Values use double.ToString with the current culture, so in a culture with a
                    // decimal comma 1.5 is written as "1,5". ParseDouble turns the comma back into
                    // a dot when reading.
                    basicShapeValue.InnerText = shapeParameter.Value.Value.ToString();
                    basicShapeParameter.Attributes.Append(basicShapeValue);

                    // Range attributes are written only when set, so a parameter without From
                    // reads back without a range.
                    if (shapeParameter.Value.From != null)
                    {
                        XmlAttribute basicShapeFrom = theXmlDocument.CreateAttribute("BASIC_SHAPE_FROM");
                        basicShapeFrom.InnerText = shapeParameter.Value.From.ToString();
                        basicShapeParameter.Attributes.Append(basicShapeFrom);
                    }

                    if (shapeParameter.Value.To != null)
                    {
                        XmlAttribute basicShapeTo = theXmlDocument.CreateAttribute("BASIC_SHAPE_TO");
                        basicShapeTo.InnerText = shapeParameter.Value.To.ToString();
                        basicShapeParameter.Attributes.Append(basicShapeTo);
                    }


                    if (shapeParameter.Value.StepSize != null)
                    {
                        XmlAttribute basicShapeStepSize = theXmlDocument.CreateAttribute("BASIC_SHAPE_STEP_SIZE");
                        basicShapeStepSize.InnerText = shapeParameter.Value.StepSize.ToString();
                        basicShapeParameter.Attributes.Append(basicShapeStepSize);
                    }
                }
            }
            

            // The MODIFY_DATE attribute goes on BASIC_PROFILE, not on the ITEM.
            Set_MODIFY_DATE(basicProfileNode);

            SaveDB();
        }


        /// <summary>
        /// Returns null when there is no ITEM_TEXT. FULL_TEXT and PLANNING_ADVICE take the first
        /// language's text, and SHORT_TEXT collects every TEXT_LINE of its first LANGUAGE.
        /// </summary>
        private IDMItemText read_ItemText(XmlNode itemNode)
        {
            IDMItemText result = null;
            var itemTextNode = itemNode["ITEM_TEXT"];

            if (itemTextNode != null)
            {
                result = new IDMItemText();
                result.FULL_TEXT = getInnerText(itemTextNode["FULL_TEXT"]);
                result.PLANNING_ADVICE= getInnerText(itemTextNode["PLANNING_ADVICE"]);
                var shortText = itemTextNode["SHORT_TEXT"]?["LANGUAGE"];
                if (shortText != null)
                {
                    foreach (var child in shortText)
                    {
                        if ((child as XmlNode)?.Name == "TEXT_LINE")
                        {
                            string tmp = getStringValue(child as XmlNode, "TEXT");
                            result.SHORT_TEXT.Add(tmp);
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Updates the texts inside an existing ITEM_TEXT and creates missing FULL_TEXT,
        /// PLANNING_ADVICE and SHORT_TEXT elements. Nothing is written when there is no ITEM_TEXT.
        /// </summary>
        private void write_ItemText(XmlNode itemNode, IDMItemText newItemText)
        {
            XmlElement itemTextNode = itemNode["ITEM_TEXT"];
            if (itemTextNode == null)
                return;

            //FULL_TEXT
            XmlElement FULL_TEXTNode = itemTextNode["FULL_TEXT"];
            if (FULL_TEXTNode == null)
            {
                FULL_TEXTNode = this.theXmlDocument.CreateElement("FULL_TEXT");
                itemTextNode.AppendChild(FULL_TEXTNode);
                // New text elements use LANGUAGE/TEXT without TEXT_LINE, a layout that both
                // getInnerText and setInnerText accept.
                var FULL_TEXTNode_LANGUAGE_Node = Create_TEXT_LANGUAGE_Node(newItemText.FULL_TEXT, false);
                FULL_TEXTNode.AppendChild(FULL_TEXTNode_LANGUAGE_Node);
            }
            setInnerText(FULL_TEXTNode, newItemText.FULL_TEXT);

            //PLANNING_TEXT
            var PLANNING_ADVICENode = itemTextNode["PLANNING_ADVICE"];
            // PLANNING_ADVICE is created only for a non-empty text; when the node stays null,
            // setInnerText below does nothing.
            if (PLANNING_ADVICENode == null && newItemText.PLANNING_ADVICE != null && newItemText.PLANNING_ADVICE.Length > 0)
            {
                PLANNING_ADVICENode = this.theXmlDocument.CreateElement("PLANNING_ADVICE");
                itemTextNode.AppendChild(PLANNING_ADVICENode);
                var FULL_TEXTNode_LANGUAGE_Node = Create_TEXT_LANGUAGE_Node(newItemText.PLANNING_ADVICE, false);
                PLANNING_ADVICENode.AppendChild(FULL_TEXTNode_LANGUAGE_Node);
            }           
            setInnerText(PLANNING_ADVICENode, newItemText.PLANNING_ADVICE);

            XmlElement SHORT_TEXTNode = itemTextNode["SHORT_TEXT"];
            if (SHORT_TEXTNode == null)
            {
                SHORT_TEXTNode = this.theXmlDocument.CreateElement("SHORT_TEXT");
                itemTextNode.AppendChild(SHORT_TEXTNode);
                // Only the first short text line is stored, and further lines in the model are not
                // written. An empty list writes null text.
                var FULL_TEXTNode_LANGUAGE_Node = Create_TEXT_LANGUAGE_Node(newItemText.SHORT_TEXT.FirstOrDefault(), false);
                SHORT_TEXTNode.AppendChild(FULL_TEXTNode_LANGUAGE_Node);
            }
            var SHORT_TEXTNode_L = itemTextNode["SHORT_TEXT"];
            // setInnerText writes to the TEXT of the first TEXT_LINE when there is one, otherwise
            // to LANGUAGE/TEXT, so other existing lines keep their old text.
            setInnerText(SHORT_TEXTNode_L, newItemText.SHORT_TEXT.FirstOrDefault());
        }
        #region Price Methods

        /// <summary>
        /// Returns null when there is no PRICE_FEATURE_GROUP_BASE_PRICE_REF. ITEM_PRICE entries are
        /// keyed by PRICE_FIELD, and the first entry for a field wins.
        /// </summary>
        private IDMPriceFeatureGroupBasePriceRef read_PriceFeatureGroupBasePriceRef(XmlNode itemNode)
        {
            IDMPriceFeatureGroupBasePriceRef result = null;
            var priceFeatureGroupBasePriceRef = itemNode["PRICE_FEATURE_GROUP_BASE_PRICE_REF"];
            if (priceFeatureGroupBasePriceRef != null)
            {

                result = new IDMPriceFeatureGroupBasePriceRef() { PRICE_FEATURE_GROUP_NO = getUIntAttributeValue(priceFeatureGroupBasePriceRef, "PRICE_FEATURE_GROUP_NO") };

                foreach (var child in priceFeatureGroupBasePriceRef.ChildNodes)
                {
                    if ((child as XmlNode).Name == "ITEM_PRICE")
                    {
                        IDMPriceItem newPriceItem = new IDMPriceItem();
                        newPriceItem.PRICE_FIELD = getUIntValue(child as XmlNode, "PRICE_FIELD");
                        // PRICE is parsed as an int, so a value with a decimal point reads as 0.
                        newPriceItem.PRICE = getIntValue(child as XmlNode, "PRICE");
                        if (!result.PriceItems.ContainsKey(newPriceItem.PRICE_FIELD))
                            result.PriceItems.Add(newPriceItem.PRICE_FIELD, newPriceItem);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Reads every ADDITIONAL_PRICE_GROUP child of the ITEM. Unlike the base price ref, a
        /// repeated PRICE_FIELD inside one group throws.
        /// </summary>
        private List<IDMAdditionalPriceGroup> readAdditionalPriceGroups(XmlNode itemNode)
        {
            List<IDMAdditionalPriceGroup> result = new List<IDMAdditionalPriceGroup>();
            foreach(XmlNode additionalPrice in itemNode.ChildNodes)
            {
                if(additionalPrice.Name == "ADDITIONAL_PRICE_GROUP")
                {
                    IDMAdditionalPriceGroup newAdditionalPriceGroup = new IDMAdditionalPriceGroup();                    
                    XmlElement priceFeatureGroupRef = additionalPrice["PRICE_FEATURE_GROUP_REF"];
                    // PRICE_FEATURE_GROUP_REF is optional; without it, the group's ref stays at
                    // its default.
                    if(priceFeatureGroupRef != null)
                    {
                        IDMPriceFeatureGroupRef priceFeatureGroup = new IDMPriceFeatureGroupRef() { PRICE_FEATURE_GROUP_NO = getUIntAttributeValue(priceFeatureGroupRef, "PRICE_FEATURE_GROUP_NO") };
                        foreach (var child in priceFeatureGroupRef.ChildNodes)
                        {
                            if ((child as XmlNode).Name == "ITEM_PRICE")
                            {
                                IDMPriceItem newPriceItem = new IDMPriceItem();
                                newPriceItem.PRICE_FIELD = getUIntValue(child as XmlNode, "PRICE_FIELD");
                                newPriceItem.PRICE = getIntValue(child as XmlNode, "PRICE");
                                priceFeatureGroup.PriceItems.Add(newPriceItem.PRICE_FIELD, newPriceItem);
                            }
                        }
                        newAdditionalPriceGroup.PRICE_FEATURE_GROUP_REF = priceFeatureGroup;
                    }

                    newAdditionalPriceGroup.CALC_GROUP_NO_REF = getUIntValue(additionalPrice, "CALC_GROUP_REF", "CALC_GROUP_NO");
                    newAdditionalPriceGroup.EXCHANGE_ID_NO_REF = getUIntValue(additionalPrice, "EXCHANGE_ID_REF", "EXCHANGE_ID_NO");
                    newAdditionalPriceGroup.PRICE_TYPE_NO_REF = getUIntValue(additionalPrice, "PRICE_TYPE_REF", "PRICE_TYPE_NO");                        
                    result.Add(newAdditionalPriceGroup);
                }
            }                       
            
            return result;
        }

        #endregion

        /// <summary>
        /// Runs the remaining readers once per manager. Order matters: detail infos and option
        /// definitions must exist before features, features before feature classes, and styles
        /// before BuildStylesDefaultOptionGroups. ReadDatabaseInfo must have run earlier, because
        /// several readers need DatabseInfo and MapDefaultOptionGroups.
        /// </summary>
        public void ReadVariationsDataIfNecessary()
        {
            if (!HasReadVariationsData)
            {
                ReadGlobalRestrictionRefs();

                ReadGlobalDeffinitions();
                ReadHandleOrientations();
                ReadFrontAppearences();

                ReadOptionDefinitions();
                ReadFeatures();
                ReadFeatureClasses();
                ReadRestrictions();

                ReadPriceData();
                BuildStylesDefaultOptionGroups();
                // The flag is set only after every reader has returned, so an exception in one
                // leaves it false and the next call starts over.
                HasReadVariationsData = true;
            }
        }
        /// <summary>
        /// Never reset, so this method does not read the variation data again after UnLoadDocument
        /// and a new LoadDocument.
        /// </summary>
        private bool HasReadVariationsData = false;

        /// <summary>
        /// The three price readers depend neither on each other nor on the feature data.
        /// </summary>
        private void ReadPriceData()
        {
            ReadPriceFeatureGroups();
            ReadPriceTypes();
            ReadMapMerchandiseGroups();
        }

        /// <summary>
        /// Parses an attribute as int. A missing attribute or text that cannot be parsed gives 0,
        /// because TryParse sets the result to 0 on failure.
        /// </summary>
        private int getIntAttributeValue(XmlNode node, string attributeName)
        {
            int result = 0;
            int.TryParse(node.Attributes?[attributeName]?.InnerText, out result);
            return result;
        }

        /// <summary>
        /// Parses the text of the first child element with the given name, whatever the parameter
        /// is called. Missing or non-numeric text gives 0, and negative numbers also fail to parse
        /// as uint.
        /// </summary>
        private uint getUIntValue(XmlNode node, string attributeName)
        {
            uint result = 0;
            uint.TryParse(node[attributeName]?.InnerText, out result);
            return result;
        }

        /// <summary>
        /// Parses the node's own text; a null node gives 0.
        /// </summary>
        private uint getUIntValue(XmlNode node)
        {
            uint result = 0;
            uint.TryParse(node?.InnerText, out result);
            return result;
        }

        /// <summary>
        /// Returns false and writes nothing for a null node, so callers can pass node[name] without
        /// first checking that the child exists.
        /// </summary>
        private bool setValue(XmlNode node, uint value)
        {
            if (node != null)
            {
                node.InnerText = value.ToString();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reads a child element's text as a float through ParseDouble; a missing child gives 0.
        /// </summary>
        private float convertToFloat(XmlNode node, string attributeName)
        {
            var convertToken = node[attributeName];
            if (convertToken == null)
                return 0;
            var tmp = convertToken.InnerText;
            var value = ParseDouble(tmp);
            return (float)value;
        }

        private float convertToFloat(XmlNode node)
        {
            if (node == null)
                return 0;
            var tmp = node?.InnerText;
            var value = ParseDouble(tmp);
            return (float)value;
        }

        /// <summary>
        /// float.ToString uses the current culture, so the decimal separator can be a comma;
        /// ParseDouble accepts either form when reading.
        /// </summary>
        private bool setValue(XmlNode node, float value)
        {
            if (node != null)
            {
                node.InnerText = value.ToString();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Attribute counterpart of getUIntValue: gives 0 when the attribute is missing, negative
        /// or not a whole number.
        /// </summary>
        private uint getUIntAttributeValue(XmlNode node, string attributeName)
        {
            uint result = 0;
            uint.TryParse(node.Attributes?[attributeName]?.InnerText, out result);
            return result;
        }

        /// <summary>
        /// Reads an attribute of a child element: a CALC_GROUP_REF child with CALC_GROUP_NO="4"
        /// gives 4. A missing child or attribute gives 0.
        /// </summary>
        private uint getUIntValue(XmlNode node, string attributeName, string subAttributeName)
        {
            uint result = 0;
            uint.TryParse(node[attributeName]?.Attributes?[subAttributeName]?.InnerText, out result);
            return result;
        }

        /// <summary>
        /// Returns null, not an empty string, for a missing attribute, so comparisons against it
        /// with == find no match.
        /// </summary>
        private string getAttributeValue(XmlNode node, string attributeName)
        {
            string result = node.Attributes?[attributeName]?.InnerText;
            return result;
        }

        private bool getBoolAttributeValue(XmlNode node, string attributeName)
        {
            string attributeObject = node.Attributes?[attributeName]?.InnerText;
            if (string.IsNullOrEmpty(attributeObject))
                return false;

            if (attributeObject == "1" || attributeObject == "true")
                return true;
            return false;
        }

        /// <summary>
        /// Without tagName, the node's own text is used; otherwise, its first child of that name.
        /// The text is lower-cased, so "1", "true" and "True" are true, and anything else,
        /// including a missing value, is false.
        /// </summary>
        private bool getBoolTagValue(XmlNode node, string tagName = null)
        {
            string attributeObject;
            if (tagName == null)
                attributeObject = node?.InnerText?.ToLower();
            else
                attributeObject = node?[tagName]?.InnerText?.ToLower();
            if (string.IsNullOrEmpty(attributeObject))
                return false;

            if (attributeObject == "1" || attributeObject == "true")
                return true;
            return false;
        }

        /// <summary>
        /// Writes "1" or "0", which getBoolTagValue reads back as true and false.
        /// </summary>
        private bool setValue(XmlNode node, bool value)
        {
            if (node != null)
            {
                node.InnerText = value == true ? "1" : "0";
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reads an attribute through ParseDouble; a missing attribute gives 0.
        /// </summary>
        private double getDoubleValue(XmlNode node, string attributeName)
        {
            string tmp = node.Attributes?[attributeName]?.InnerText;
            return ParseDouble(tmp);
        }

        /// <summary>
        /// Reads a child element's number and replaces 0 with defaultValue; a missing or
        /// unparseable value also gets defaultValue.
        /// </summary>
        private double getViAssistManufacturerDBDoubleValue(XmlNode node, string attributeName, double defaultValue = 0)
        {
            string tmp = node[attributeName]?.InnerText;
            var value = ParseDouble(tmp);
            if (value == 0)
                value = defaultValue;
            return value;
        }


        private int getIntValue(XmlNode node, string attributeName)
        {
            int result = 0;
            int.TryParse(node[attributeName]?.InnerText, out result);
            return result;
        }

        /// <summary>
        /// Returns the node's own text or, when a name is given, its first such child's text. Null
        /// becomes an empty string, but a null node throws.
        /// </summary>
        private string getStringValue(XmlNode node, string subAttributeName = null)
        {
            string result = string.Empty;
            if (subAttributeName == null)
            {
                result = node.InnerText;
            }
            else
            {
                result = node[subAttributeName]?.InnerText;
            }
            if (result == null)
                result = string.Empty;
            return result;
        }

        private bool setValue(XmlNode node, string value)
        {
            if (node != null)
            {
                node.InnerText = value;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Changes only an attribute that already exists. It returns false when the attribute is
        /// missing so the caller can add it, as UpdateMaterial does for TEXTURE_TILE.
        /// </summary>
        private bool setAttributeValue(XmlNode node, string attributeName, string value)
        {
            if (node != null && node.Attributes != null)
            {
                if (node.Attributes[attributeName] != null)
                    node.Attributes[attributeName].Value = value;
                else
                    return false;// the node has no such attribute; we have to add it
                return true;
            }
            return false;
        }

        /// <summary>
        /// Unlike the string overload, this returns true even when the attribute is missing and
        /// nothing was written.
        /// </summary>
        private bool setAttributeValue(XmlNode node, string attributeName, uint value)
        {
            if (node != null && node.Attributes != null)
            {
                if (node.Attributes[attributeName] != null)
                    node.Attributes[attributeName].Value = value.ToString();
                return true;
            }
            return false;
        }

        private bool setAttributeValue(XmlNode node, string attributeName, int value)
        {
            if (node != null && node.Attributes != null)
            {
                if (node.Attributes[attributeName] != null)
                    node.Attributes[attributeName].Value = value.ToString();
                return true;
            }
            return false;
        }




        /// <summary>
        /// Stamps MODIFY_DATE with today's local date as year-month-day and adds the attribute when
        /// it is missing. The change reaches disk only with the next save.
        /// </summary>
        private bool Set_MODIFY_DATE(XmlNode node)
        {
            if (node == null)
                return false;
            string attributeName = "MODIFY_DATE";
            DateTime dt_date = DateTime.Now;
            
            // Month and day are written without leading zeros, so single-digit values take one
            // character and the text has no fixed width.
            string value = dt_date.Year + "-"+ dt_date.Month + "-"+ dt_date.Day;
            
            if (node != null && node.Attributes != null)
            {
                if (node.Attributes[attributeName] != null)
                    node.Attributes[attributeName].Value = value;
                else
                {
                    XmlAttribute modifiedDateAttribute = this.theXmlDocument.CreateAttribute("MODIFY_DATE");
                    modifiedDateAttribute.InnerText = value;
                    node.Attributes.Append(modifiedDateAttribute);
                }
                return true;
            }

            
            return false;
        }

        /// <summary>
        /// Uses the same unpadded year-month-day form as Set_MODIFY_DATE; the time of day is
        /// dropped.
        /// </summary>
        private bool setValue(XmlNode node, DateTime value)
        {
            if (node != null)
            {
                node.InnerText = value.Year + "-" + value.Month + "-"+ value.Day;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Parses with DateTime.TryParse in the current culture. Missing or unparseable text gives
        /// DateTime.MinValue, and a null node throws.
        /// </summary>
        private DateTime getDateValue(XmlNode node, string subAttributeName = null)
        {
            string tmp = string.Empty;
            if (subAttributeName == null)
            {
                tmp = node.InnerText;
            }
            else
            {
                tmp = node[subAttributeName]?.InnerText;
            }

            if (tmp == null)
                tmp = String.Empty;

            DateTime dateTime = DateTime.MinValue;
            DateTime.TryParse(tmp, out dateTime);
            return dateTime;
        }

        /// <summary>
        /// Child-element counterpart of getDateValue; a missing child gives DateTime.MinValue.
        /// </summary>
        private DateTime getChildDateValue(XmlNode node, string subAttributeName)
        {
            DateTime dateTime = DateTime.MinValue;
            DateTime.TryParse(node[subAttributeName]?.InnerText, out dateTime);
            return dateTime;
        }

        /// <summary>
        /// Reads multilingual text from the first LANGUAGE child, trying LANGUAGE/TEXT_LINE/TEXT
        /// before LANGUAGE/TEXT. Returns null when the node is null or neither path exists.
        /// </summary>
        private string getInnerText(XmlNode innerText)
        {
            string result = innerText?["LANGUAGE"]?["TEXT_LINE"]?["TEXT"]?.InnerText;
            if (result == null) result = innerText?["LANGUAGE"]?["TEXT"]?.InnerText;
            return result;
        }

        /// <summary>
        /// Writes to the same place getInnerText reads from. When neither path exists, nothing is
        /// created and the text is dropped.
        /// </summary>
        private void setInnerText(XmlNode innerText, string text)
        {            
            var result = innerText?["LANGUAGE"]?["TEXT_LINE"]?["TEXT"];
            if (result != null)
            {
                result.InnerText = text;
                return;
            }
                
            result = innerText?["LANGUAGE"]?["TEXT"];
            if (result != null)
                result.InnerText = text;
        }

        /// <summary>
        /// Follows the SPRACHE/TEXT_ZEILE/TEXT path instead of the LANGUAGE path; returns null when
        /// any step is missing.
        /// </summary>
        private string getAttributeOrTagValue(XmlNode innerText)
        {
            if (innerText == null)
                return null;
            return innerText?["SPRACHE"]?["TEXT_ZEILE"]?["TEXT"]?.InnerText;
        }
        #endregion
        #endregion
        #region Public Statics
        /// <summary>
        /// Parse a string in any culture to a double
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static double ParseDouble(string input)
        {
            // Null or empty input gives 0.
            if (String.IsNullOrEmpty(input))

                return 0;


            double result;

            // Commas are turned into dots before an invariant-culture parse, so "1,5" gives 1.5. A
            // value containing both, such as "1.234,5", becomes "1.234.5" and fails this parse.
            if (double.TryParse(input.Replace(',', '.'), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out result))
                return result;


            // Parse scientific notation

            if (System.Text.RegularExpressions.Regex.IsMatch(input, @"^\dE-[0-9]*\.[0-9]*$"))

            {

                // This fallback accepts one digit, "E-", digits, a dot and more digits, as in
                // "5E-3.0". The part from the last dot on is removed, leaving "5E-3", which parses
                // to 0.005.
                var indexOfDot = input.LastIndexOf('.');

                var numChars = input.Length - indexOfDot;

                if (double.TryParse(input.Remove(indexOfDot, numChars),

                        System.Globalization.NumberStyles.Any,

                        System.Globalization.CultureInfo.InvariantCulture,

                        out result))

                    return result;
            }

            // Any other input gives 0, the same result as an empty string.
            return 0;

        }

        #region Public Methods

        public List<IDMSeries> GetSeries()
        {
            return Series;
        }
        /// <summary>
        /// Needs MapProductGroups, which ReadSeriesAndProductGroups sets; before that it is null
        /// and this throws.
        /// </summary>
        public List<IDMProductGroup> GetProductGroups()
        {
            return MapProductGroups.Values.ToList();
        }

        /// <summary>
        /// Reads the items on first use. Later calls return the same list instance, so a caller
        /// that changes the list changes the manager's state.
        /// </summary>
        public List<IDMObject> GetAllIDMObjects()
        {            
            if (IDMObjects == null)
            {             
                ReadItemObjects();
            }
            return IDMObjects;
        }

        public List<IDMObject> GetIDMObjects(IDMSeries series)
        {
            List<IDMObject> result = new List<IDMObject>();

            if (IDMObjects == null)
            {              
                ReadItemObjects();
            }

            foreach (var item in IDMObjects)
            {
                if (item.ProductGroup.Series.SeriesID.ToString() == series.SeriesID.ToString())
                    result.Add(item);
            }
            return result;
        }
        public List<IDMObject> GetIDMObjectsByTypeKey(uint typeKeyId)
        {
            // The number is cast to IDMTypeKeys without a range check, so an unknown number simply
            // matches no items.
            return GetIDMObjectsByTypeKey((IDMTypeKeys)typeKeyId);
        }
        public List<IDMObject> GetIDMObjectsByTypeKey(IDMTypeKeys typeKey)
        {
            List<IDMObject> result = new List<IDMObject>();

            if (IDMObjects == null)
            {
                ReadItemObjects();
            }
            foreach (var item in IDMObjects)
            {
                if (item.BaseType == typeKey)
                    result.Add(item);
            }

            return result;
        }

        public IDMObject GetIDMObject(uint objectID)
        {
            return GetIDMObject(objectID.ToString());
        }

        /// <summary>
        /// Linear search through IDMObjects; returns null when no ID matches.
        /// </summary>
        public IDMObject GetIDMObject(string objectID)
        {
            if (IDMObjects == null)
            {
                ReadItemObjects();
            }


            foreach (var item in IDMObjects)
            {
                if (item.ID == objectID)
                    return item;
            }
            return null;
            
        }
        public int GetCountObjects()
        {
            if (IDMObjects == null)
            {
                ReadItemObjects();
            }
            return IDMObjects.Count;
        }
        public List<IDMObject> GetIDMObjects(IDMProductGroup productGroup)
        {
            List<IDMObject> result = new List<IDMObject>();
            if (IDMObjects == null)
            {
                ReadItemObjects();
            }
            foreach (var item in IDMObjects)
            {
                // Compares with ==; unless IDMProductGroup defines its own operator, this means
                // the same instance as the one stored on the item.
                if (item.ProductGroup == productGroup)
                    result.Add(item);
            }

            return result;
        }

        /// <summary>
        /// Triggers the lazy read of variation data first; a null or unknown ID gives null.
        /// </summary>
        public IDMFeatureClass GetIDMFeatureClass(string featureClassID)
        {
            ReadVariationsDataIfNecessary();

            if (featureClassID != null && MapFeatureClasses.ContainsKey(featureClassID))
                return MapFeatureClasses[featureClassID];

            return null;
        }

        /// <summary>
        /// Reads all variation data first if that has not happened yet. Null, non-numeric or
        /// unknown IDs give null.
        /// </summary>
        public IDMPriceFeatureGroup GetPriceFeatureGroup(string pricefeatureGroupID)
        {
            ReadVariationsDataIfNecessary();

            if (uint.TryParse(pricefeatureGroupID, out uint groupNo) && MapPriceFeatureGroups != null && MapPriceFeatureGroups.ContainsKey(groupNo))
                return MapPriceFeatureGroups[groupNo];

            return null;
        }
        #endregion
        #region other Methods        
        /// <summary>
        /// Matches against the SERIE_NO and TYPE_NO attributes on the ITEM, taking SERIE_NO from
        /// the enclosing SERIE when the ITEM has none. Items created by AddIDMObject carry both
        /// attributes.
        /// </summary>
        public XmlNode GetIDMObjectXmlNode(string objectID)
        {
            try
            {
                // find the object node
                var serieNodes = theXmlDocument.GetElementsByTagName("ITEMS");
                if (serieNodes == null)
                    return null;
                
                foreach (XmlNode node in serieNodes)
                {
                    foreach (XmlNode childNode in node.ChildNodes)
                    {
                        if (childNode != null)
                        {
                            // ITEMS, PRODUCT_GROUP, PRODUCT_GROUPS and SERIE are the steps up to
                            // the serie whose number is used when the ITEM itself has no SERIE_NO.
                            string serie_No = childNode.Attributes?["SERIE_NO"]?.InnerText ?? node.ParentNode?.ParentNode?.ParentNode?.Attributes?["SERIE_NO"]?.InnerText;
                            string order_Number = childNode.Attributes?["TYPE_NO"]?.InnerText;
                            string tmp = IDMObject.BuildID(serie_No, order_Number);
                            if (objectID == tmp)
                                return childNode;
                        }
                    }
                }

                return null;
            }
            catch
            {
                // Any exception during the search is treated as not found.
                return null;
            }
        }

        /// <summary>
        /// Only featureClassID is compared, and the first PRODUCT_GROUP in document order with that
        /// FEATURE_CLASS_NO is returned. Groups without FEATURE_CLASS_REF match an empty
        /// featureClassID.
        /// </summary>
        public XmlNode GetProductGroupXmlNode(string seriesID,string featureClassID)
        {
            try
            {
                // find the object node
                var productGroupsNodes = theXmlDocument.GetElementsByTagName("PRODUCT_GROUPS");
                if (productGroupsNodes == null)
                    return null;
                
                foreach (XmlNode productGroupsNode in productGroupsNodes)
                {
                    foreach (XmlNode node in productGroupsNode.ChildNodes)
                    {
                        if (node != null)
                        {
                            string feature_Class_NO = string.Empty;

                            XmlElement entryClassNode = node["FEATURE_CLASS_REF"];
                            if (entryClassNode != null)
                            {
                                feature_Class_NO = getAttributeValue(entryClassNode, "FEATURE_CLASS_NO");
                            }

                            if (feature_Class_NO == featureClassID)
                                return node;
                        }
                    }
                }

                return null;
            }
            catch
            {
                return null;
            }
        }

        #region Writing methods       
        /// <summary>
        /// Creates the named child of the ITEM if needed and sets its text. An unknown objectID
        /// does nothing, and the file is written only when save is true.
        /// </summary>
        public void InsertAdditionalInfoToItemNode(string objectID, string nodeName, string nodeValue, bool save = false)
        {
            var iDMObjectXMLNode = GetIDMObjectXmlNode(objectID);
            if (iDMObjectXMLNode == null)
                return;
            if (iDMObjectXMLNode[nodeName] == null)
            {
                XmlElement valueTag = theXmlDocument.CreateElement(nodeName);
                iDMObjectXMLNode.AppendChild(valueTag);

            }
            iDMObjectXMLNode[nodeName].InnerText = nodeValue;
            if (save)
                SaveDB();
        }

        /// <summary>
        /// Makes sure the chain FRONT_DIVISIONS, FRONT_GROUP, FRONT_DIVISION exists, with empty
        /// FRONT_DIVISION_DEF, INTERNAL_ORDER_NO and FRONT_CELL, creating only the missing links.
        /// Existing first nodes are reused, so repeated calls add nothing.
        /// </summary>
        public void InsertEmptyFrontDivision(string objectID, bool save = false)
        {
            var iDMObjectXMLNode = GetIDMObjectXmlNode(objectID);
            if (iDMObjectXMLNode == null)
                return;
            XmlElement FRONT_DIVISIONS = iDMObjectXMLNode["FRONT_DIVISIONS"];
            if (FRONT_DIVISIONS == null)
            {
                FRONT_DIVISIONS = theXmlDocument.CreateElement("FRONT_DIVISIONS");
                iDMObjectXMLNode.AppendChild(FRONT_DIVISIONS);
            }
            XmlElement FRONT_GROUP = FRONT_DIVISIONS["FRONT_GROUP"];
            if (FRONT_GROUP == null)
            {
                FRONT_GROUP = theXmlDocument.CreateElement("FRONT_GROUP");
                XmlAttribute FRONT_GROUP_NOAttr = theXmlDocument.CreateAttribute("FRONT_GROUP_NO");
                // A newly created group gets FRONT_GROUP_NO 0.
                FRONT_GROUP_NOAttr.Value = "0";
                FRONT_GROUP.Attributes.Append(FRONT_GROUP_NOAttr);
                FRONT_DIVISIONS.AppendChild(FRONT_GROUP);
            }

            XmlElement FRONT_DIVISION = FRONT_GROUP["FRONT_DIVISION"];
            if (FRONT_DIVISION == null)
            {
                FRONT_DIVISION = theXmlDocument.CreateElement("FRONT_DIVISION");
                FRONT_GROUP.AppendChild(FRONT_DIVISION);
            }

            XmlElement FRONT_DIVISION_DEF = FRONT_DIVISION["FRONT_DIVISION_DEF"];
            if (FRONT_DIVISION_DEF == null)
            {
                FRONT_DIVISION_DEF = theXmlDocument.CreateElement("FRONT_DIVISION_DEF");
                FRONT_DIVISION.AppendChild(FRONT_DIVISION_DEF);
            }

            XmlElement INTERNAL_ORDER_NO = FRONT_DIVISION["INTERNAL_ORDER_NO"];
            if (INTERNAL_ORDER_NO == null)
            {
                INTERNAL_ORDER_NO = theXmlDocument.CreateElement("INTERNAL_ORDER_NO");
                FRONT_DIVISION.AppendChild(INTERNAL_ORDER_NO);
            }

            XmlElement FRONT_CELL = FRONT_DIVISION["FRONT_CELL"];
            if (FRONT_CELL == null)
            {
                FRONT_CELL = theXmlDocument.CreateElement("FRONT_CELL");
                FRONT_DIVISION.AppendChild(FRONT_CELL);
            }

            if (save)
                SaveDB();
        }

        /// <summary>
        /// Replaces an item's front divisions in the XML with those of the model. When
        /// FrontDivisions is null, the element is left empty.
        /// </summary>
        public void UpdateObjectFrontDivision(IDMObject iDMObject, bool save = false)
        {
            var iDMObjectXMLNode = GetIDMObjectXmlNode(iDMObject.ID);
            if (iDMObjectXMLNode == null)
                return;
            XmlElement FRONT_DIVISIONS = iDMObjectXMLNode["FRONT_DIVISIONS"];
            if (FRONT_DIVISIONS == null)
            {
                FRONT_DIVISIONS = theXmlDocument.CreateElement("FRONT_DIVISIONS");
                iDMObjectXMLNode.AppendChild(FRONT_DIVISIONS);
            }
            else
            {
                // XmlElement.RemoveAll drops attributes as well as children, so the old
                // MODIFY_DATE also goes until Set_MODIFY_DATE below writes it again.
                FRONT_DIVISIONS.RemoveAll();
            }

            if (iDMObject.FrontDivisions != null)
            {
                foreach (var frontGroup in iDMObject.FrontDivisions.FRONT_GROUP)
                {
                    var frotnGroupNodeTmp = InsertFrontGroupNode(frontGroup);
                    FRONT_DIVISIONS.AppendChild(frotnGroupNodeTmp);
                }
            }

            Set_MODIFY_DATE(FRONT_DIVISIONS);
            if (save)
                SaveDB();
        }

        /// <summary>
        /// Builds a detached FRONT_GROUP element with its divisions and cells; the caller appends
        /// it to the document.
        /// </summary>
        private XmlNode InsertFrontGroupNode(IDMFrontGroup theFrontGroup)
        {
            XmlElement FRONT_GROUP = theXmlDocument.CreateElement("FRONT_GROUP");
            XmlAttribute FRONT_GROUP_NOAttr = theXmlDocument.CreateAttribute("FRONT_GROUP_NO");
            FRONT_GROUP_NOAttr.Value = theFrontGroup.FRONT_GROUP_NO.ToString();
            FRONT_GROUP.Attributes.Append(FRONT_GROUP_NOAttr);

            foreach (var frontDivision in theFrontGroup.FRONT_DIVISION)
            {
                XmlElement FRONT_DIVISION = theXmlDocument.CreateElement("FRONT_DIVISION");
                FRONT_GROUP.AppendChild(FRONT_DIVISION);

                // The division element is new and has no children, so both lookups return null and
                // FRONT_DIVISION_DEF and INTERNAL_ORDER_NO are always written.
                XmlElement FRONT_DIVISION_DEF = FRONT_DIVISION["FRONT_DIVISION_DEF"];
                if (FRONT_DIVISION_DEF == null)
                {
                    FRONT_DIVISION_DEF = theXmlDocument.CreateElement("FRONT_DIVISION_DEF");
                    FRONT_DIVISION_DEF.InnerText = frontDivision.FRONT_DIVISION_DEF;
                    FRONT_DIVISION.AppendChild(FRONT_DIVISION_DEF);
                }

                XmlElement INTERNAL_ORDER_NO = FRONT_DIVISION["INTERNAL_ORDER_NO"];
                if (INTERNAL_ORDER_NO == null)
                {
                    INTERNAL_ORDER_NO = theXmlDocument.CreateElement("INTERNAL_ORDER_NO");
                    INTERNAL_ORDER_NO.InnerText = frontDivision.INTERNAL_ORDER_NO;
                    FRONT_DIVISION.AppendChild(INTERNAL_ORDER_NO);
                }

                foreach (var frontCell in frontDivision.FRONT_CELL)
                {
                    // Each cell gets its five values as child elements, the same layout that
                    // readFrontDivision reads.
                    XmlElement theCell = theXmlDocument.CreateElement("FRONT_CELL");
                    FRONT_DIVISION.AppendChild(theCell);

                    XmlElement FRONT_CELL_NO = theXmlDocument.CreateElement("FRONT_CELL_NO");
                    FRONT_CELL_NO.InnerText = frontCell.FRONT_CELL_NO.ToString();
                    theCell.AppendChild(FRONT_CELL_NO);

                    XmlElement FRONT_TYPE = theXmlDocument.CreateElement("FRONT_TYPE");
                    FRONT_TYPE.InnerText = frontCell.FRONT_TYPE.ToString();
                    theCell.AppendChild(FRONT_TYPE);

                    XmlElement HANDLE_POSITION_1 = theXmlDocument.CreateElement("HANDLE_POSITION_1");
                    HANDLE_POSITION_1.InnerText = frontCell.HANDLE_POSITION_1.ToString();
                    theCell.AppendChild(HANDLE_POSITION_1);

                    XmlElement HANDLE_ORIENTATION_1 = theXmlDocument.CreateElement("HANDLE_ORIENTATION_1");
                    HANDLE_ORIENTATION_1.InnerText = frontCell.HANDLE_ORIENTATION_1.ToString();
                    theCell.AppendChild(HANDLE_ORIENTATION_1);

                    XmlElement PARAMETER_1 = theXmlDocument.CreateElement("PARAMETER_1");
                    PARAMETER_1.InnerText = frontCell.PARAMETER_1.ToString();
                    theCell.AppendChild(PARAMETER_1);

                }

            }


            return FRONT_GROUP;
        }

        /// <summary>
        /// Writes the numeric value of the object's FrontAppearanceType into
        /// TYPE_KEY/TK_FRONT_APPEARANCE, creating both elements when they are missing.
        /// </summary>
        public void UpdateFrontAppearance(IDMObject iDMObject, bool save = false)
        {
            var iDMObjectXMLNode = GetIDMObjectXmlNode(iDMObject.ID);
            if (iDMObjectXMLNode == null)
                return;
            XmlElement typeKey = iDMObjectXMLNode["TYPE_KEY"];
            if (typeKey == null)
            {
                typeKey = theXmlDocument.CreateElement("TYPE_KEY");
                iDMObjectXMLNode.AppendChild(typeKey);
            }
            XmlElement front_appearance = typeKey["TK_FRONT_APPEARANCE"];
            if (front_appearance == null)
            {
                front_appearance = theXmlDocument.CreateElement("TK_FRONT_APPEARANCE");
                typeKey.AppendChild(front_appearance);
            }
            front_appearance.InnerText = ((uint)iDMObject.FrontAppearanceType).ToString();
            if (save)
                SaveDB();
        }

        /// <summary>
        /// Removes the node and the in-memory object, then deletes the preview file unless it lies
        /// under the Priteza data path. A failure to delete the file is ignored.
        /// </summary>
        public void DeleteObjectItem(IDMObject iDMObject)
        {
            var iDMObjectXMLNode = GetIDMObjectXmlNode(iDMObject.ID);
            if (iDMObjectXMLNode == null)
                return;

            if (iDMObjectXMLNode.ParentNode != null)
            {
                iDMObjectXMLNode.ParentNode.RemoveChild(iDMObjectXMLNode);
                // List.Remove finds the object through its equality check, so the object passed in
                // is expected to be the one held in IDMObjects.
                IDMObjects.Remove(iDMObject);
                // delete the preview if not the same in database path
                try
                {
                    if(!iDMObject.ThumbnailFileName.Contains(Get.PritezaSettings.PritezaDataPath))
                        File.Delete(iDMObject.ThumbnailFileName);
                }
                catch { }
                SaveDB();
            }
            
        }

        /// <summary>
        /// Looks up every node before removing any, so each lookup runs on the unchanged document.
        /// Objects without a node are skipped, and the file is saved once at the end.
        /// </summary>
        public void DeleteObjectItems(List<IDMObject> iDMObjects)
        {
            List <XmlNode> nodesToDelete= new List<XmlNode>();
            foreach (var iDMObject in iDMObjects)
            {
                var iDMObjectXMLNode = GetIDMObjectXmlNode(iDMObject.ID);
                if(iDMObjectXMLNode != null)
                {
                    nodesToDelete.Add(iDMObjectXMLNode);
                    IDMObjects.Remove(iDMObject);

                    // delete the preview if not the same in database path
                    try
                    {
                        if (!iDMObject.ThumbnailFileName.Contains(Get.PritezaSettings.PritezaDataPath))
                            File.Delete(iDMObject.ThumbnailFileName);
                    }
                    catch { }
                }                
            }

            foreach(var iDMObjectXMLNode in nodesToDelete)
            {
                if(iDMObjectXMLNode.ParentNode!=null)
                    iDMObjectXMLNode.ParentNode.RemoveChild(iDMObjectXMLNode);
            }
            SaveDB();
        }

        /// <summary>
        /// Creates a new ITEM under the destination group's ITEMS, fills it from idmObject and
        /// saves; then gives the object an ID from the series and order number and adds it to
        /// IDMObjects. Returns null when the group node or its ITEMS element cannot be found.
        /// </summary>
        public IDMObject AddIDMObject(IDMObject idmObject, IDMProductGroup destinationProductGroup)
        {
            XmlNode productGroupNode = GetProductGroupXmlNode(destinationProductGroup);
            if (productGroupNode == null)
                return null;
            XmlElement itemsNode = productGroupNode["ITEMS"];
            if (itemsNode == null)
                return null;

            XmlElement itemNode = theXmlDocument.CreateElement("ITEM");
            itemsNode.AppendChild(itemNode);

            // SERIE_NO is written on the ITEM itself, so GetIDMObjectXmlNode(string) can match the
            // item without looking at its parent serie.
            XmlAttribute serie_No = theXmlDocument.CreateAttribute("SERIE_NO");
            serie_No.InnerText = destinationProductGroup.Series.SeriesID.ToString();
            itemNode.Attributes.Append(serie_No);

            XmlAttribute order_Number = theXmlDocument.CreateAttribute("TYPE_NO");
            order_Number.InnerText = idmObject.OrderNumber;
            itemNode.Attributes.Append(order_Number);

            XmlElement itemTextNode = theXmlDocument.CreateElement("ITEM_TEXT");
            itemNode.AppendChild(itemTextNode);
            // Each write_ helper fills the empty element that was just appended: write_ItemText
            // creates the missing text children, and write_TypeKey creates every TK child.
            write_ItemText(itemNode, idmObject.ItemText);

            XmlElement hingeNode = theXmlDocument.CreateElement("HINGE");
            itemNode.AppendChild(hingeNode);
            setValue(hingeNode, idmObject.Hinge);

            XmlElement item_IdentificationNode = theXmlDocument.CreateElement("ITEM_IDENTIFICATION");
            itemNode.AppendChild(item_IdentificationNode);
            setValue(item_IdentificationNode, idmObject.ITEM_IDENTIFICATION);

            XmlElement constructionIDNode = theXmlDocument.CreateElement("CONSTRUCTION_ID");
            itemNode.AppendChild(constructionIDNode);
            setValue(constructionIDNode, idmObject.CONSTRUCTION_ID);

            XmlElement voluemNode = theXmlDocument.CreateElement("VOLUME");
            itemNode.AppendChild(voluemNode);
            setValue(voluemNode, idmObject.VOLUME);

            XmlElement weightNode = theXmlDocument.CreateElement("WEIGHT");
            itemNode.AppendChild(weightNode);
            setValue(weightNode, idmObject.WEIGHT);

            XmlElement typeKeyNode = theXmlDocument.CreateElement("TYPE_KEY");
            itemNode.AppendChild(typeKeyNode);
            write_TypeKey(itemNode, idmObject.TypeKey);

            XmlElement basic_ProfileNode = theXmlDocument.CreateElement("BASIC_PROFILE");
            itemNode.AppendChild(basic_ProfileNode);
            // write_BasicProfile saves the file itself and needs a non-null BasicProfile.
            write_BasicProfile(itemNode, idmObject.BasicProfile);

            XmlElement modeling_Graphic_IDNode = theXmlDocument.CreateElement("MODELING_GRAPHIC_ID");
            itemNode.AppendChild(modeling_Graphic_IDNode);
            setValue(modeling_Graphic_IDNode, idmObject.MODELING_GRAPHIC_ID);

            var range_DependentNode = theXmlDocument.CreateElement("RANGE_DEPENDENT");
            itemNode.AppendChild(range_DependentNode);
            setValue(range_DependentNode, idmObject.RANGE_DEPENDENT);

            var catalog_PageNode = theXmlDocument.CreateElement("CATALOG_PAGE");
            itemNode.AppendChild(catalog_PageNode);
            setValue(catalog_PageNode, idmObject.CATALOG_PAGE?.ToString());

            var eDP_NumberNode = theXmlDocument.CreateElement("EDP_NUMBER");
            itemNode.AppendChild(eDP_NumberNode);
            setValue(eDP_NumberNode, idmObject.EDP_NUMBER);

            var eAN_NumberNode = theXmlDocument.CreateElement("EAN_NUMBER");
            itemNode.AppendChild(eAN_NumberNode);
            setValue(eAN_NumberNode, idmObject.EAN_NUMBER);

            var eco_MobilierNode = theXmlDocument.CreateElement("ECO_MOBILIER");
            itemNode.AppendChild(eco_MobilierNode);
            setValue(eco_MobilierNode, idmObject.ECO_MOBILIER);

            var valid_FromNode = theXmlDocument.CreateElement("VALID_FROM");
            itemNode.AppendChild(valid_FromNode);
            setValue(valid_FromNode, idmObject.VALID_FROM);

            var valid_UntilNode = theXmlDocument.CreateElement("VALID_UNTIL");
            itemNode.AppendChild(valid_UntilNode);
            setValue(valid_UntilNode, idmObject.VALID_UNTIL);

            SaveDB();

            // Series.ID is used when set; SeriesID's text is used only when ID is null.
            var serieID = destinationProductGroup.Series.ID ?? destinationProductGroup.Series.SeriesID.ToString();
            idmObject.ID = IDMObject.BuildID(serieID, idmObject.OrderNumber);
            IDMObjects.Add(idmObject);
            // The MODIFY_DATE set after SaveDB stays only in memory until the next save.
            Set_MODIFY_DATE(itemNode);
            return idmObject;
        }

        /// <summary>
        /// Copies an existing ITEM node into another product group, gives it idmObject.OrderNumber,
        /// re-reads all items, copies the preview image and returns the new object, looked up by
        /// its ID.
        /// </summary>
        public IDMObject AddIDMObject(IDMObject idmObject, XmlNode xmlObjectNode, IDMProductGroup destinationProductGroup)
        {
            var serieNodes = theXmlDocument.GetElementsByTagName("ITEMS");
            if (serieNodes == null)
                return null;
            // The fallback target is the first ITEMS element in the document, used when no product
            // group node is found.
            XmlNode serieNode = serieNodes[0];
            // The source object's feature class picks a first target group; a non-null destination
            // group replaces that choice.
            XmlNode productGroupNode = GetProductGroupXmlNode("", idmObject.ProductGroup.FeatureClassID);
            if (destinationProductGroup != null)
                productGroupNode = GetProductGroupXmlNode(destinationProductGroup);
            if (productGroupNode != null)
                serieNode = productGroupNode["ITEMS"];
            uint destinationSeriesID = 0;
            // ITEMS sits three levels below SERIE, so this walks ITEMS, PRODUCT_GROUP,
            // PRODUCT_GROUPS up to SERIE; without that ancestor the series number stays 0.
            var destinationSerie = serieNode.ParentNode?.ParentNode?.ParentNode;
            if (destinationSerie != null)
            {
                destinationSeriesID= getUIntAttributeValue(destinationSerie, "SERIE_NO");
            }

            // Cloning leaves the source node in place, and ImportNode adopts the copy into the
            // target document, which also works when the source comes from another document.
            XmlNode clonedObject = xmlObjectNode.Clone();
            // SERIE_NO is rewritten only when the source ITEM carries that attribute; otherwise
            // the new node takes its serie from its position in the tree.
            if (clonedObject.Attributes["SERIE_NO"] != null)
                clonedObject.Attributes["SERIE_NO"].Value = destinationSeriesID.ToString();
            XmlNode importedXmlObjectNode = serieNode.OwnerDocument.ImportNode(clonedObject, true);
            serieNode.AppendChild(importedXmlObjectNode);


            // set the ORDER NUMBER
            setAttributeValue(importedXmlObjectNode, "TYPE_NO", idmObject.OrderNumber);

            // IDMObjects is cleared and rebuilt from the XML, so object instances that callers
            // hold are no longer the ones in the list.
            IDMObjects.Clear();
            ReadItemObjects();

            // add the preview
            var dirPath = Path.Combine(Get.PritezaSettings.SaniDatabasePath, DatabaseID, "Previews\\");
            // The lookup ID is the destination series number, an underscore and the order number:
            // series 4 and order "A1" give "4_A1".
            var newItem = GetIDMObject(destinationSeriesID + "_" + idmObject.OrderNumber);
            // The preview is stored as the ID plus ".png" in the Previews folder under this
            // database's directory. Copy errors are reported but do not stop the add.
            string previewFilePath = dirPath + newItem.ID + ".png";

            try
            {
                if (!Directory.Exists(dirPath))
                    Directory.CreateDirectory(dirPath);
                File.Copy(idmObject.ThumbnailFileName, previewFilePath, true);
            }
            catch (Exception ex)
            {
                Priteza.Framework.Diagnostics.ErrorManager.Report("IDMManufacturerDBManager::InsertObject()", "Can not copy preview ", ex, "", true);
            }

            Set_MODIFY_DATE(importedXmlObjectNode);
            SaveDB();
            return GetIDMObject(newItem.ID);
        }


        /// <summary>
        /// Walks SERIE, PRODUCT_GROUPS and ITEMS under the first SERIES and compares the serie
        /// number, an underscore and TYPE_NO with the object's ID. Every product group must have an
        /// ITEMS child.
        /// </summary>
        public XmlNode GetIDMObjectXmlNode(IDMObject idmObject)
        {
            // find the object node
            var serieNodes = theXmlDocument.GetElementsByTagName("SERIES");
            foreach (XmlNode node in serieNodes[0].ChildNodes)
            {
                if (node.Name == "SERIE")
                {
                    uint serie_No = getUIntAttributeValue(node, "SERIE_NO");
                    var featureClassesArr = node["PRODUCT_GROUPS"] ;
                    if (featureClassesArr != null)
                    {
                        foreach (XmlNode productGroupsNode in featureClassesArr)
                        {
                            foreach (XmlNode childNode in productGroupsNode["ITEMS"].ChildNodes)
                            {
                                if (childNode.Name == "ITEM")
                                {
                                    string order_Number = getAttributeValue(childNode, "TYPE_NO");
                                    string tmp = serie_No + "_" + order_Number;
                                    if (idmObject.ID == tmp)
                                        return childNode;
                                }
                            }
                        }
                    }
                }
            }

            return null;
        }
        /// <summary>
        /// Will update the Item node, it will reset the ID. If this is not the desired method, create a new function
        /// </summary>
        /// <param name="iDMObject"></param>
        public void UpdateIDMObject(IDMObject iDMObject)
        {
            var iDMObjectXMLNode = GetIDMObjectXmlNode(iDMObject);
            if (iDMObjectXMLNode == null)
                return;

            // TYPE_NO is updated only when the ITEM already has it, as the string setter requires.
            setAttributeValue(iDMObjectXMLNode, "TYPE_NO", iDMObject.OrderNumber);

            // write_BasicProfile already saves once; the final SaveDB below writes the remaining
            // changes.
            write_BasicProfile(iDMObjectXMLNode, iDMObject.BasicProfile);
            write_TypeKey(iDMObjectXMLNode, iDMObject.TypeKey);
            write_ItemText(iDMObjectXMLNode, iDMObject.ItemText);
            // Scalar elements are updated only where the ITEM already has them; missing elements
            // are not created.
            setValue(iDMObjectXMLNode["HINGE"], iDMObject.Hinge);
            setValue(iDMObjectXMLNode["ITEM_IDENTIFICATION"], iDMObject.ITEM_IDENTIFICATION);
            setValue(iDMObjectXMLNode["CONSTRUCTION_ID"], iDMObject.CONSTRUCTION_ID);
            setValue(iDMObjectXMLNode["VOLUME"], iDMObject.VOLUME);
            setValue(iDMObjectXMLNode["WEIGHT"], iDMObject.WEIGHT);
            setValue(iDMObjectXMLNode["MODELING_GRAPHIC_ID"], iDMObject.MODELING_GRAPHIC_ID);
            setValue(iDMObjectXMLNode["RANGE_DEPENDENT"], iDMObject.RANGE_DEPENDENT);
            setValue(iDMObjectXMLNode["CATALOG_PAGE"], iDMObject.CATALOG_PAGE.ToString());
            setValue(iDMObjectXMLNode["EDP_NUMBER"], iDMObject.EDP_NUMBER);
            setValue(iDMObjectXMLNode["EAN_NUMBER"], iDMObject.EAN_NUMBER);
            setValue(iDMObjectXMLNode["ECO_MOBILIER"], iDMObject.ECO_MOBILIER);
            setValue(iDMObjectXMLNode["VALID_FROM"], iDMObject.VALID_FROM);
            setValue(iDMObjectXMLNode["VALID_UNTIL"], iDMObject.VALID_UNTIL);

            // The ID is rebuilt from the product group's series and the order number, which may
            // have changed.
            iDMObject.ID = IDMObject.BuildID(iDMObject.ProductGroup.Series.SeriesID?.ToString(), iDMObject.OrderNumber);
            Set_MODIFY_DATE(iDMObjectXMLNode);
            SaveDB();
        }

        /// <summary>
        /// Compares MATERIAL_NO with the material's ID. Returns null when there is not exactly one
        /// FEATURE_DEFINITION or when nothing matches.
        /// </summary>
        public XmlNode GetMaterialXmlNode(IDMMaterial dMMaterial)
        {
            var FeatureDefinitionNodes = XmlDocument.GetElementsByTagName("FEATURE_DEFINITION");
            if (FeatureDefinitionNodes == null)
                return null;
            if (FeatureDefinitionNodes.Count != 1)
                return null;

            var optionDefinitionNode = FeatureDefinitionNodes[0]["OPTION_DEFINITION"];
            if (optionDefinitionNode == null)
                return null;
            foreach (XmlNode node in optionDefinitionNode.ChildNodes)
            {
                if (node.Name == "MATERIAL")
                {
                    string materialNO = getAttributeValue(node, "MATERIAL_NO");
                    if (dMMaterial.ID == materialNO)
                        return node;
                }
            }

            return null;
        }

        public XmlNode GetStyleXmlNode(string dBStyleID)
        {
            var FeatureDefinitionNodes = XmlDocument.GetElementsByTagName("FEATURE_DEFINITION");
            if (FeatureDefinitionNodes == null)
                return null;
            if (FeatureDefinitionNodes.Count != 1)
                return null;

            var optionDefinitionNode = FeatureDefinitionNodes[0]["OPTION_DEFINITION"];
            if (optionDefinitionNode == null)
                return null;
            foreach (XmlNode node in optionDefinitionNode.ChildNodes)
            {
                if (node.Name == "STYLE")
                {
                    string styleNO = getAttributeValue(node, "STYLE_NO");
                    if (dBStyleID == styleNO)
                        return node;
                }
            }

            return null;
        }

        public XmlNode GetRestrictionXmlNode(uint restriction_NO)
        {
            var FeatureDefinitionNodes = XmlDocument.GetElementsByTagName("FEATURE_DEFINITION");
            if (FeatureDefinitionNodes == null)
                return null;
            if (FeatureDefinitionNodes.Count != 1)
                return null;

            var restrictionsNode = FeatureDefinitionNodes[0]["RESTRICTIONS"];
            if (restrictionsNode == null)
                return null;
            foreach (XmlNode node in restrictionsNode.ChildNodes)
            {
                if (node.Name == "RESTRICTION")
                {
                    uint restrictionNO = getUIntAttributeValue(node, "RESTRICTION_NO");
                    if (restriction_NO == restrictionNO)
                        return node;
                }
            }

            return null;
        }

        public XmlNode GetOptionXmlNode(IDMOption option)
        {
            return GetOptionXmlNode(option.FeatureID, option.OptionKey);
        }

        /// <summary>
        /// Features are matched by the text of FEATURE_NO, so "07" and "7" differ. The search
        /// continues past a matching feature whose OPTIONS lack the key.
        /// </summary>
        public XmlNode GetOptionXmlNode(string featureID, string optionKey)
        {
            var FeatureDefinitionNodes = XmlDocument.GetElementsByTagName("FEATURE_DEFINITION");
            if (FeatureDefinitionNodes == null)
                return null;
            if (FeatureDefinitionNodes.Count != 1)
                return null;

            var featuresNode = FeatureDefinitionNodes[0]["FEATURES"];
            if (featuresNode == null)
                return null;
            foreach (XmlNode featureNode in featuresNode.ChildNodes)
            {
                if (featureNode.Name == "FEATURE")
                {
                    string featureNO = getAttributeValue(featureNode, "FEATURE_NO");

                    if (featureID == featureNO)
                    {
                        var optionNodes = featureNode["OPTIONS"];
                        if (optionNodes != null)
                        {
                            foreach (XmlNode optionNode in optionNodes.ChildNodes)
                            {
                                if (getAttributeValue(optionNode, "OPTION_KEY") == optionKey)
                                {
                                    return optionNode;
                                }
                            }
                        }
                    }

                }
            }

            return null;
        }

        /// <summary>
        /// Searches the single FEATURES element anywhere in the document, comparing the text of the
        /// feature number with FEATURE_NO. A document with more than one FEATURES element gives
        /// null.
        /// </summary>
        public XmlNode GetFeatureXmlNode(IDMFeature feature)
        {
            var featuresNodes = XmlDocument.GetElementsByTagName("FEATURES");
            if (featuresNodes == null)
                return null;
            if (featuresNodes.Count != 1)
                return null;

            foreach (XmlNode featureNode in featuresNodes[0].ChildNodes)
            {
                if (featureNode.Name == "FEATURE")
                {
                    string featureNO = getAttributeValue(featureNode, "FEATURE_NO");
                    if (feature.FeatureID.ToString() == featureNO)
                        return featureNode;

                }
            }

            return null;
        }

        public XmlNode GetFeatureClassXmlNode(IDMFeatureClass featureClass)
        {
            var featureClassesNodes = XmlDocument.GetElementsByTagName("FEATURE_CLASSES");
            if (featureClassesNodes == null)
                return null;
            if (featureClassesNodes.Count != 1)
                return null;

            foreach (XmlNode node in featureClassesNodes[0].ChildNodes)
            {
                if (node.Name == "FEATURE_CLASS")
                {
                    string feature_Class_NO = getAttributeValue(node, "FEATURE_CLASS_NO");
                    if (featureClass.FeatureClassID.ToString() == feature_Class_NO)
                        return node;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the CATALOG element only when exactly one exists.
        /// </summary>
        public XmlNode GetCatalogXmlNode()
        {
            var catalogNodes = XmlDocument.GetElementsByTagName("CATALOG");
            if (catalogNodes == null)
                return null;
            if (catalogNodes.Count != 1)
                return null;

            return catalogNodes[0];
        }

        public XmlNode GetSeriesXmlNode(IDMSeries series)
        {
            var serieNodes = XmlDocument.GetElementsByTagName("SERIES");
            if (serieNodes == null)
                return null;
            if (serieNodes.Count != 1)
                return null;

            foreach (XmlNode node in serieNodes[0].ChildNodes)
            {
                if (node.Name == "SERIE")
                {
                    string series_No = getAttributeValue(node, "SERIE_NO");
                    if (series.SeriesID.ToString() == series_No)
                        return node;
                }
            }

            return null;
        }
        /// <summary>
        /// Ignores series and returns the first DEFAULT_OPTION_GROUPS element in the document, or
        /// null when there is none.
        /// </summary>
        public XmlNode GetDefaultOptionGgroups_XmlNode(IDMSeries series)
        {
            var defaultOptionGroups = XmlDocument.GetElementsByTagName("DEFAULT_OPTION_GROUPS");
           
            if (defaultOptionGroups == null || defaultOptionGroups.Count == 0)
                return null;
            
            return defaultOptionGroups[0];
        }

        /// <summary>
        /// Searches only the first DEFAULT_OPTION_GROUPS element, comparing each child's
        /// DEFAULT_OPTION_GROUP_NO attribute.
        /// </summary>
        public XmlNode GetDefaultOptionGgroupXmlNode(IDMDefaultOptionGroup defaultOptionGroup)
        {
            var defaultOptionGroups = XmlDocument.GetElementsByTagName("DEFAULT_OPTION_GROUPS");

            if (defaultOptionGroups == null || defaultOptionGroups.Count == 0)
                return null;
            foreach (XmlNode node in defaultOptionGroups[0])
            {
                uint defaultOptionGroupNO = getUIntAttributeValue(node, "DEFAULT_OPTION_GROUP_NO");
                if (defaultOptionGroup.OPTION_GROUP_NO == defaultOptionGroupNO)
                    return node;
            }

            return null;
        }

        /// <summary>
        /// Compares productGroup.NameExtended with the group text followed by the feature class in
        /// parentheses: text "Base" with class 3 gives "Base (3)". The first match in document
        /// order is returned.
        /// </summary>
        public XmlNode GetProductGroupXmlNode(IDMProductGroup productGroup)
        {
            var productGroupsNodes = XmlDocument.GetElementsByTagName("PRODUCT_GROUPS");            
            if (productGroupsNodes == null || productGroupsNodes.Count == 0)                            
                return null;            

            foreach (XmlNode productGroupsNode in productGroupsNodes)
            {
                foreach (XmlNode node in productGroupsNode.ChildNodes)
                {
                    if (node.Name == "PRODUCT_GROUP")
                    {
                        string feature_Class_NO = "";

                        string productGroupTextTmp = getInnerText(node["PRODUCT_GROUP_TEXT"]);
                        XmlElement entryClassNode = node["FEATURE_CLASS_REF"];
                        if (entryClassNode != null)
                        {
                            feature_Class_NO = getAttributeValue(entryClassNode, "FEATURE_CLASS_NO");
                        }
                        string productGroupText_FeatureClass = productGroupTextTmp + " (" + feature_Class_NO + ")";
                        if (productGroup.NameExtended == productGroupText_FeatureClass)
                            return node;
                    }
                }
            }
            return null;
            
        }

        /// <summary>
        /// Appends the group to the first DEFAULT_OPTION_GROUPS element, creating one under the
        /// first series' SERIE when none exists; then adds the group to MapDefaultOptionGroups and
        /// saves.
        /// </summary>
        public void AddDefaultOptionGroup(IDMDefaultOptionGroup defaultOptionGroup)
        {
            XmlNode defaultOptionGroups = GetDefaultOptionGgroups_XmlNode(null);


            if (defaultOptionGroups == null)
            {
                // Needs at least one series in both Series and the XML; otherwise sereiNode is
                // null and AppendChild throws.
                var theSeries = Series?.FirstOrDefault();
                var sereiNode = GetSeriesXmlNode(theSeries);
                defaultOptionGroups = theXmlDocument.CreateElement("DEFAULT_OPTION_GROUPS");
                sereiNode.AppendChild(defaultOptionGroups);
            }
            XmlNode temp = CreateDefaultOptionGroupNode(defaultOptionGroup);
            defaultOptionGroups.AppendChild(temp);
            // A number already in the map makes Add throw after the node has been appended;
            // GetNextDefaultOptionGroupID returns a free number.
            MapDefaultOptionGroups.Add(defaultOptionGroup.OPTION_GROUP_NO, defaultOptionGroup);
            SaveDB();
        }

        /// <summary>
        /// Builds a detached DEFAULT_OPTION_GROUP element in the layout that
        /// ReadSeriesAndProductGroups reads: a number attribute, an English name under
        /// LANGUAGE/TEXT, and one OPTION_REF per option.
        /// </summary>
        private XmlNode CreateDefaultOptionGroupNode(IDMDefaultOptionGroup defaultOptionGroup)
        {
            XmlElement DEFAULT_OPTION_GROUP = theXmlDocument.CreateElement("DEFAULT_OPTION_GROUP");
            XmlAttribute DEFAULT_GROUP_NOAttr = theXmlDocument.CreateAttribute("DEFAULT_OPTION_GROUP_NO");
            DEFAULT_GROUP_NOAttr.InnerText = defaultOptionGroup.OPTION_GROUP_NO.ToString();
            DEFAULT_OPTION_GROUP.Attributes.Append(DEFAULT_GROUP_NOAttr);
            XmlElement DEFAULT_OPTION_GROUP_NAME = theXmlDocument.CreateElement("DEFAULT_OPTION_GROUP_NAME");
            XmlNode languageNode = Create_TEXT_LANGUAGE_Node(defaultOptionGroup.Name, false, "EN");
            DEFAULT_OPTION_GROUP_NAME.AppendChild(languageNode);
            DEFAULT_OPTION_GROUP.AppendChild(DEFAULT_OPTION_GROUP_NAME);

            foreach (var theOption in defaultOptionGroup.OptionRefs)
            {
                XmlElement optionRef = theXmlDocument.CreateElement("OPTION_REF");
                DEFAULT_OPTION_GROUP.AppendChild(optionRef);

                XmlAttribute feature_NO = theXmlDocument.CreateAttribute("FEATURE_NO");
                feature_NO.InnerText = theOption.FeatureID.ToString();
                optionRef.Attributes.Append(feature_NO);

                XmlAttribute option_Key = theXmlDocument.CreateAttribute("OPTION_KEY");
                option_Key.InnerText = theOption.OptionKey.ToString();
                optionRef.Attributes.Append(option_Key);
            }

            return DEFAULT_OPTION_GROUP;
        }

        public void UpdateDefaultOptionGroup(IDMDefaultOptionGroup defaultOptionGroup)
        {
            XmlNode defaultOptionGroupNode = GetDefaultOptionGgroupXmlNode(defaultOptionGroup);
            // The parent is taken before the delete detaches the node. The group must exist in the
            // XML, because a null node makes this line throw.
            XmlNode parent = defaultOptionGroupNode.ParentNode;
            // The delete also removes the group from MapDefaultOptionGroups and saves. The map
            // entry is added back below.
            DeleteDefaultOptionGroup(defaultOptionGroup);
            MapDefaultOptionGroups[defaultOptionGroup.OPTION_GROUP_NO] = defaultOptionGroup;
            defaultOptionGroupNode = CreateDefaultOptionGroupNode(defaultOptionGroup);
            // The recreated node goes at the end of the parent, so the group moves after its
            // siblings.
            parent.AppendChild(defaultOptionGroupNode);            
            SaveDB();

        }

        /// <summary>
        /// Removes the node and the map entry, then saves. Returns false when the node is not found
        /// or is already detached.
        /// </summary>
        public bool DeleteDefaultOptionGroup(IDMDefaultOptionGroup defaultOptionGroup)
        {
            XmlNode defaultOptionGroupNode = GetDefaultOptionGgroupXmlNode(defaultOptionGroup);
            if (defaultOptionGroupNode == null)
                return false;
            if (defaultOptionGroupNode.ParentNode != null)
            {
                defaultOptionGroupNode.ParentNode.RemoveChild(defaultOptionGroupNode);
                MapDefaultOptionGroups.Remove(defaultOptionGroup.OPTION_GROUP_NO);
                SaveDB();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Appends a STYLE element to the first OPTION_DEFINITION, which must exist, adds the style
        /// to MapStyles and saves. Default option group refs are written separately by
        /// UpdateStyleDefaultOptionGroupReff.
        /// </summary>
        public bool AddStyle(IDMStyle style)
        {
            var optionDefinitionNodes = XmlDocument.GetElementsByTagName("OPTION_DEFINITION");            
            if (optionDefinitionNodes == null)
                return false;

            XmlNode optionDefinitionNode = optionDefinitionNodes[0];
            XmlElement styleNode = theXmlDocument.CreateElement("STYLE");
            optionDefinitionNode.AppendChild(styleNode);

            XmlAttribute styleAttribute = theXmlDocument.CreateAttribute("STYLE_NO");
            styleAttribute.InnerText = style.STYLE_NO;
            styleNode.Attributes.Append(styleAttribute);

            XmlElement frontDepthNode = theXmlDocument.CreateElement("FRONT_DEPTH");
            frontDepthNode.InnerText = style.FrontDepth.ToString();
            styleNode.AppendChild(frontDepthNode);

            XmlElement frontDistanceNode = theXmlDocument.CreateElement("FRONT_DISTANCE");
            frontDistanceNode.InnerText = style.FRONT_DISTANCE.ToString();
            styleNode.AppendChild(frontDistanceNode);

            XmlElement frontAppearanceRefNode = theXmlDocument.CreateElement("FRONT_APPEARANCE_REF");
            styleNode.AppendChild(frontAppearanceRefNode);

            XmlAttribute frontAppearanceNO = theXmlDocument.CreateAttribute("FRONT_APPEARANCE_NO");
            frontAppearanceNO.InnerText = style.FRONT_APPEARANCE_REF.ToString();
            frontAppearanceRefNode.Attributes.Append(frontAppearanceNO);

            XmlElement basicFrontShapeID = theXmlDocument.CreateElement("BASIC_FRONT_SHAPE_ID");
            basicFrontShapeID.InnerText = style.BASIC_FRONT_SHAPE_ID?.ToString();
            styleNode.AppendChild(basicFrontShapeID);

            // A STYLE_NO already in MapStyles makes Add throw after the node has been appended.
            MapStyles.Add(style.STYLE_NO, style);            

            Set_MODIFY_DATE(styleNode);
            SaveDB();

            return true;
        }

        /// <summary>
        /// Finds the node by its current styleID, so STYLE_NO can be changed; MapStyles is not
        /// re-keyed.
        /// </summary>
        public void UpdateStyle(string styleID, IDMStyle style, bool saveToFile = true)
        {
            var styleNode = GetStyleXmlNode(styleID);            
            if (styleNode == null)
                return;

            setAttributeValue(styleNode, "STYLE_NO", style.STYLE_NO);
            setValue(styleNode["FRONT_DEPTH"], style.FrontDepth);
            setValue(styleNode["FRONT_DISTANCE"], style.FRONT_DISTANCE);
            setAttributeValue(styleNode["FRONT_APPEARANCE_REF"], "FRONT_APPEARANCE_NO", style.FRONT_APPEARANCE_REF.ToString());
            XmlElement basicFrontShapeIDElement= styleNode["BASIC_FRONT_SHAPE_ID"];
            if(basicFrontShapeIDElement != null)
            {
                setValue(basicFrontShapeIDElement, style.BASIC_FRONT_SHAPE_ID);
            }
            else
            {
                basicFrontShapeIDElement = theXmlDocument.CreateElement("BASIC_FRONT_SHAPE_ID");
                // This path calls ToString on BASIC_FRONT_SHAPE_ID, so the value must not be null
                // here, unlike the setValue path above.
                basicFrontShapeIDElement.InnerText = style.BASIC_FRONT_SHAPE_ID.ToString();
                styleNode.AppendChild(basicFrontShapeIDElement);
            }
            Set_MODIFY_DATE(styleNode);

            if (saveToFile)
                SaveDB();
        }

        /// <summary>
        /// Replaces all DEFAULT_OPTION_GROUP_REF children of the style with one per entry of
        /// style.DefaultOptionGroups, which must not be null, then saves.
        /// </summary>
        public void UpdateStyleDefaultOptionGroupReff(IDMStyle style)
        {
            var styleNode = GetStyleXmlNode(style.STYLE_NO);
            if (styleNode == null)
                return;

            // Collected first for the same live-list reason as in write_TypeKey.
            List<XmlNode> defaultOptionGroupsRefToDelete = new List<XmlNode>();
            foreach(XmlNode node in styleNode.ChildNodes)
            {
                if (node.Name == "DEFAULT_OPTION_GROUP_REF")
                    defaultOptionGroupsRefToDelete.Add(node);
            }
            foreach(XmlNode node in defaultOptionGroupsRefToDelete)
            {
                styleNode.RemoveChild(node);
            }

            foreach(var defaultOptionGroup in style.DefaultOptionGroups)
            {
                XmlElement defaultOptionGroupRef = theXmlDocument.CreateElement("DEFAULT_OPTION_GROUP_REF");
                styleNode.AppendChild(defaultOptionGroupRef);
                XmlAttribute defaultOptionGroupRef_NO = theXmlDocument.CreateAttribute("DEFAULT_OPTION_GROUP_NO");
                defaultOptionGroupRef_NO.InnerText = defaultOptionGroup.OPTION_GROUP_NO.ToString();
                defaultOptionGroupRef.Attributes.Append(defaultOptionGroupRef_NO);
            }
            Set_MODIFY_DATE(styleNode);
            SaveDB();
        }

        /// <summary>
        /// Removes the node and the map entry. With saveToFile false, saving is left to the caller,
        /// so several deletions can share one write.
        /// </summary>
        public void DeleteStyle(IDMStyle style, bool saveToFile = true)
        {
            var styleNode = GetStyleXmlNode(style.STYLE_NO);
            if (styleNode == null)
                return;

            if (styleNode.ParentNode != null)
            {
                styleNode.ParentNode.RemoveChild(styleNode);
                if (MapStyles.ContainsKey(style.STYLE_NO))
                    MapStyles.Remove(style.STYLE_NO);
                if (saveToFile)
                    SaveDB();
            }
        }



        /// <summary>
        /// Needs MapStyles, which ReadOptionDefinitions fills.
        /// </summary>
        public IDMStyle GetStyle(string STYLE_NO)
        {
            if (MapStyles.ContainsKey(STYLE_NO))
                return MapStyles[STYLE_NO];
            return null;
        }



        /// <summary>
        /// Appends a RESTRICTION to the first RESTRICTIONS element in document order, with the
        /// numbers as attributes, the name under LANGUAGE/TEXT_LINE/TEXT and TEST_ID as "1" or "0".
        /// Option combinations are not written.
        /// </summary>
        public bool AddRestriction(IDMRestriction restriction)
        {
            var restrictionNodes = XmlDocument.GetElementsByTagName("RESTRICTIONS");
            if (restrictionNodes == null)
                return false;

            XmlNode restrictionsNode = restrictionNodes[0];
            XmlElement restrictionNode = theXmlDocument.CreateElement("RESTRICTION");
            restrictionsNode.AppendChild(restrictionNode);

            XmlAttribute restrictionNO = theXmlDocument.CreateAttribute("RESTRICTION_NO");
            restrictionNO.InnerText = restriction.RESTRICTION_NO.ToString();
            restrictionNode.Attributes.Append(restrictionNO);

            XmlAttribute feature_1_NO = theXmlDocument.CreateAttribute("FEATURE_1_NO");
            feature_1_NO.InnerText = restriction.FEATURE_1_NO.ToString();
            restrictionNode.Attributes.Append(feature_1_NO);

            XmlAttribute feature_2_NO = theXmlDocument.CreateAttribute("FEATURE_2_NO");
            feature_2_NO.InnerText = restriction.FEATURE_2_NO.ToString();
            restrictionNode.Attributes.Append(feature_2_NO);

            XmlAttribute feature_3_NO = theXmlDocument.CreateAttribute("FEATURE_3_NO");
            feature_3_NO.InnerText = restriction.FEATURE_3_NO.ToString();
            restrictionNode.Attributes.Append(feature_3_NO);

            XmlAttribute validationType = theXmlDocument.CreateAttribute("VALIDATION_TYPE");
            validationType.InnerText = restriction.ValidationType.ToString();
            restrictionNode.Attributes.Append(validationType);

            XmlElement restriction_NAME_TEXTNode = theXmlDocument.CreateElement("RESTRICTION_NAME_TEXT");
            restrictionNode.AppendChild(restriction_NAME_TEXTNode);
            XmlNode languageNode = Create_TEXT_LANGUAGE_Node(restriction.Name);
            restriction_NAME_TEXTNode.AppendChild(languageNode);

            XmlElement testIDNode = theXmlDocument.CreateElement("TEST_ID");
            restrictionNode.AppendChild(testIDNode);
            setValue(testIDNode, restriction.TestID);

            // A RESTRICTION_NO already in the map makes Add throw.
            MapRestrictions.Add(restriction.RESTRICTION_NO, restriction);

            Set_MODIFY_DATE(restrictionNode);
            SaveDB();
            return true;
        }

        /// <summary>
        /// Finds the node by restriction_No, so the number can change. The numeric overloads of
        /// setAttributeValue update only attributes that exist, and MapRestrictions is not
        /// re-keyed.
        /// </summary>
        public void UpdateRestriction(uint restriction_No, IDMRestriction restriction, bool saveToFile = true)
        {
            var restrictionNode = GetRestrictionXmlNode(restriction_No);
            if (restrictionNode == null)
                return;

            setAttributeValue(restrictionNode, "RESTRICTION_NO", restriction.RESTRICTION_NO);
            setAttributeValue(restrictionNode, "FEATURE_1_NO", restriction.FEATURE_1_NO);
            setAttributeValue(restrictionNode, "FEATURE_2_NO", restriction.FEATURE_2_NO);
            setAttributeValue(restrictionNode, "FEATURE_3_NO", restriction.FEATURE_3_NO);
            setAttributeValue(restrictionNode, "VALIDATION_TYPE", restriction.ValidationType);

            setInnerText(restrictionNode["RESTRICTION_NAME_TEXT"], restriction.Name);

            setValue(restrictionNode["TEST_ID"], restriction.TestID);
            Set_MODIFY_DATE(restrictionNode);
            if (saveToFile)
                SaveDB();
        }

        public void DeleteRestriction(IDMRestriction restriction, bool saveToFile = true)
        {
            var restrictionNode = GetRestrictionXmlNode(restriction.RESTRICTION_NO);
            if (restrictionNode == null)
                return;

            if (restrictionNode.ParentNode != null)
            {
                restrictionNode.ParentNode.RemoveChild(restrictionNode);
                if (MapRestrictions.ContainsKey(restriction.RESTRICTION_NO))
                    MapRestrictions.Remove(restriction.RESTRICTION_NO);
                if (saveToFile)
                    SaveDB();
            }
        }

        /// <summary>
        /// Removes the MATERIAL node and its MapMaterials entry. MapOptionDefinitions and any
        /// options that reference the material keep their links.
        /// </summary>
        public void DeleteMaterial(IDMMaterial dMMaterial, bool saveToFile = true)
        {
            var materialNode = GetMaterialXmlNode(dMMaterial);
            if (materialNode == null)
                return;

            if (materialNode.ParentNode != null)
            {
                materialNode.ParentNode.RemoveChild(materialNode);
                if (MapMaterials.ContainsKey(dMMaterial.MATERIAL_NO))
                    MapMaterials.Remove(dMMaterial.MATERIAL_NO);
                if (saveToFile)
                    SaveDB();
            }
        }

        /// <summary>
        /// Appends a MATERIAL element to the first OPTION_DEFINITION in the layout that
        /// ReadOptionDefinitions reads, adds the material to MapMaterials and saves.
        /// </summary>
        public bool AddMaterial(IDMMaterial material)
        {
            var optionDefinitionNodes = XmlDocument.GetElementsByTagName("OPTION_DEFINITION");            
            if (optionDefinitionNodes == null)
                return false;

            XmlNode optionDefinitionNode = optionDefinitionNodes[0];
            XmlElement materialNode = theXmlDocument.CreateElement("MATERIAL");
            optionDefinitionNode.AppendChild(materialNode);

            XmlAttribute material_NO = theXmlDocument.CreateAttribute("MATERIAL_NO");
            material_NO.InnerText = material.MATERIAL_NO;
            materialNode.Attributes.Append(material_NO);

            // The TEXTURE block, with orientation, tile and measurements, is written only when a
            // texture file name is set.
            if (!string.IsNullOrEmpty(material.TextureFileName))
            {
                XmlElement textureNode = theXmlDocument.CreateElement("TEXTURE");
                materialNode.AppendChild(textureNode);

                XmlElement fileNameNode = theXmlDocument.CreateElement("FILE_NAME_TEXTURE");
                fileNameNode.InnerText = material.TextureFileName;
                textureNode.AppendChild(fileNameNode);

                XmlElement textureOrientation = theXmlDocument.CreateElement("TEXTURE_DELIVERED_ORIENTATION");
                textureOrientation.InnerText = material.TEXTURE_DELIVERED_ORIENTATION;
                textureNode.AppendChild(textureOrientation);

                XmlElement textureRepeatNode = theXmlDocument.CreateElement("TEXTURE_REPEAT");
                textureNode.AppendChild(textureRepeatNode);

                XmlAttribute textureTile = theXmlDocument.CreateAttribute("TEXTURE_TILE");
                textureTile.InnerText = material.TEXTURE_TILE.ToString();
                textureRepeatNode.Attributes.Append(textureTile);

                XmlElement realMeasurmentXNode = theXmlDocument.CreateElement("REAL_MEASUREMENT_X");
                realMeasurmentXNode.InnerText = material.REAL_MEASUREMENT_X.ToString();
                textureRepeatNode.AppendChild(realMeasurmentXNode);


                XmlElement realMeasurmentYNode = theXmlDocument.CreateElement("REAL_MEASUREMENT_Y");
                realMeasurmentYNode.InnerText = material.REAL_MEASUREMENT_Y.ToString();
                textureRepeatNode.AppendChild(realMeasurmentYNode);
            }


            // Color.IsEmpty is true only for Color.Empty, so a black made with FromArgb(0, 0, 0)
            // is still written.
            if (!material.Color.IsEmpty)
            {
                XmlElement colorNode = theXmlDocument.CreateElement("COLOR");
                materialNode.AppendChild(colorNode);

                XmlElement red = theXmlDocument.CreateElement("RGB_RED");
                red.InnerText = material.Color.R.ToString();
                colorNode.AppendChild(red);

                XmlElement green = theXmlDocument.CreateElement("RGB_GREEN");
                green.InnerText = material.Color.G.ToString();
                colorNode.AppendChild(green);

                XmlElement blue = theXmlDocument.CreateElement("RGB_BLUE");
                blue.InnerText = material.Color.B.ToString();
                colorNode.AppendChild(blue);
            }
            // TRANSPARENCY is always written; reflectivity and glossiness only when they have a
            // value.
            XmlElement transparency = theXmlDocument.CreateElement("TRANSPARENCY");
            materialNode.AppendChild(transparency);
            setValue(transparency, material.TRANSPARENCY);

            if (material.Reflectivity.HasValue)
            {
                XmlElement Reflectivity = theXmlDocument.CreateElement("REFLECTIVITY");
                materialNode.AppendChild(Reflectivity);
                setValue(Reflectivity, material.Reflectivity.Value);
            }

            if (material.Glossiness.HasValue)
            {
                XmlElement Glossiness = theXmlDocument.CreateElement("GLOSSINESS");
                materialNode.AppendChild(Glossiness);
                setValue(Glossiness, material.Glossiness.Value);
            }

            if (!string.IsNullOrEmpty(material.MATERIAL_NAME))
            {
                XmlElement MATERIAL_NAMENode = theXmlDocument.CreateElement("MATERIAL_NAME");
                materialNode.AppendChild(MATERIAL_NAMENode);
                setValue(MATERIAL_NAMENode, material.MATERIAL_NAME);
            }
            MapMaterials.Add(material.MATERIAL_NO, material);
            Set_MODIFY_DATE(materialNode);
            SaveDB();
            return true;
        }

        /// <summary>
        /// Brings an existing MATERIAL node in line with the model, creating any missing parts; the
        /// node is found by the material's ID.
        /// </summary>
        public void UpdateMaterial(IDMMaterial material, bool saveToFile = true)
        {
            var materialNode = GetMaterialXmlNode(material);            
            if (materialNode == null)
                return;

            XmlElement texture = materialNode["TEXTURE"];
            if (texture != null)
            {
                XmlElement textureRepeatNode = texture["TEXTURE_REPEAT"];
                if (textureRepeatNode != null)
                {
                    setValue(textureRepeatNode["REAL_MEASUREMENT_X"], material.REAL_MEASUREMENT_X);
                    setValue(textureRepeatNode["REAL_MEASUREMENT_Y"], material.REAL_MEASUREMENT_Y);
                }
                else
                {
                    textureRepeatNode = theXmlDocument.CreateElement("TEXTURE_REPEAT");
                    texture.AppendChild(textureRepeatNode);

                    XmlElement realMeasurmentXNode = theXmlDocument.CreateElement("REAL_MEASUREMENT_X");
                    realMeasurmentXNode.InnerText = material.REAL_MEASUREMENT_X.ToString();
                    textureRepeatNode.AppendChild(realMeasurmentXNode);


                    XmlElement realMeasurmentYNode = theXmlDocument.CreateElement("REAL_MEASUREMENT_Y");
                    realMeasurmentYNode.InnerText = material.REAL_MEASUREMENT_Y.ToString();
                    textureRepeatNode.AppendChild(realMeasurmentYNode);
                }

                XmlElement fileNameTextureNode = texture["FILE_NAME_TEXTURE"];
                if (fileNameTextureNode != null)
                {
                    setValue(fileNameTextureNode, material.TextureFileName);
                }

                setValue(texture["TEXTURE_DELIVERED_ORIENTATION"], material.TEXTURE_DELIVERED_ORIENTATION);

                // The string setter returns false when TEXTURE_TILE is missing, and that triggers
                // adding the attribute.
                bool ret = setAttributeValue(textureRepeatNode, "TEXTURE_TILE", material.TEXTURE_TILE.ToString());
                if (ret == false)
                {
                    var attr = theXmlDocument.CreateAttribute("TEXTURE_TILE");
                    attr.InnerText = material.TEXTURE_TILE.ToString();
                    textureRepeatNode.Attributes.Append(attr);
                }
            }
            else
            {
                texture = theXmlDocument.CreateElement("TEXTURE");
                materialNode.AppendChild(texture);

                XmlElement fileNameNode = theXmlDocument.CreateElement("FILE_NAME_TEXTURE");
                fileNameNode.InnerText = material.TextureFileName;
                texture.AppendChild(fileNameNode);

                XmlElement textureOrientation = theXmlDocument.CreateElement("TEXTURE_DELIVERED_ORIENTATION");
                textureOrientation.InnerText = material.TEXTURE_DELIVERED_ORIENTATION;
                texture.AppendChild(textureOrientation);

                XmlElement textureRepeatNode = theXmlDocument.CreateElement("TEXTURE_REPEAT");
                texture.AppendChild(textureRepeatNode);

                XmlAttribute textureTile = theXmlDocument.CreateAttribute("TEXTURE_TILE");
                textureTile.InnerText = material.TEXTURE_TILE.ToString();
                textureRepeatNode.Attributes.Append(textureTile);

                XmlElement realMeasurmentXNode = theXmlDocument.CreateElement("REAL_MEASUREMENT_X");
                realMeasurmentXNode.InnerText = material.REAL_MEASUREMENT_X.ToString();
                textureRepeatNode.AppendChild(realMeasurmentXNode);

                XmlElement realMeasurmentYNode = theXmlDocument.CreateElement("REAL_MEASUREMENT_Y");
                realMeasurmentYNode.InnerText = material.REAL_MEASUREMENT_Y.ToString();
                textureRepeatNode.AppendChild(realMeasurmentYNode);
            }

            XmlElement colorNode = materialNode["COLOR"];
            // An empty Color removes an existing COLOR element; a set color updates or creates it.
            if (!material.Color.IsEmpty)
            {
                if (colorNode != null)
                {
                    // R, G and B are bytes and go through the uint overload of setValue.
                    setValue(colorNode["RGB_RED"], material.Color.R);
                    setValue(colorNode["RGB_GREEN"], material.Color.G);
                    setValue(colorNode["RGB_BLUE"], material.Color.B);
                }
                else
                {
                    colorNode = theXmlDocument.CreateElement("COLOR");
                    materialNode.AppendChild(colorNode);

                    XmlElement red = theXmlDocument.CreateElement("RGB_RED");
                    red.InnerText = material.Color.R.ToString();
                    colorNode.AppendChild(red);

                    XmlElement green = theXmlDocument.CreateElement("RGB_GREEN");
                    green.InnerText = material.Color.G.ToString();
                    colorNode.AppendChild(green);

                    XmlElement blue = theXmlDocument.CreateElement("RGB_BLUE");
                    blue.InnerText = material.Color.B.ToString();
                    colorNode.AppendChild(blue);
                }

            }
            else if (colorNode != null)
            {
                materialNode.RemoveChild(colorNode);
            }



            var transparency = materialNode["TRANSPARENCY"];
            if (transparency != null)
            {
                setValue(transparency, (float)material.TRANSPARENCY);
            }
            else
            {
                transparency = theXmlDocument.CreateElement("TRANSPARENCY");
                materialNode.AppendChild(transparency);
                setValue(transparency, material.TRANSPARENCY);
            }

            var reflectivity = materialNode["REFLECTIVITY"];
            if (reflectivity != null)
            {
                if (material.Reflectivity != null && material.Reflectivity.HasValue)
                {
                    setValue(reflectivity, material.Reflectivity.Value);
                }
                else
                {
                    // A cleared reflectivity leaves an empty element, which convertToFloat reads
                    // back as 0, not as no value; the same holds for glossiness below.
                    setValue(reflectivity, string.Empty);
                }
            }
            else
            {
                if (material.Reflectivity != null)
                {
                    reflectivity = theXmlDocument.CreateElement("REFLECTIVITY");
                    materialNode.AppendChild(reflectivity);
                    setValue(reflectivity, material.Reflectivity.Value);
                }
            }

            var glossiness = materialNode["GLOSSINESS"];
            if (glossiness != null)
            {
                if (material.Glossiness.HasValue)
                {
                    setValue(glossiness, material.Glossiness.Value);
                }
                else
                {
                    setValue(glossiness, string.Empty);
                }
            }
            else
            {
                if (material.Glossiness != null)
                {
                    glossiness = theXmlDocument.CreateElement("GLOSSINESS");
                    materialNode.AppendChild(glossiness);
                    setValue(glossiness, material.Glossiness.Value);
                }
            }

            var materialNameNode = materialNode["MATERIAL_NAME"];
            if (materialNameNode != null)
            {
                setValue(materialNameNode, material.MATERIAL_NAME);
            }
            else if (!string.IsNullOrEmpty(material.MATERIAL_NAME))
            {
                materialNameNode = theXmlDocument.CreateElement("MATERIAL_NAME");
                materialNode.AppendChild(materialNameNode);
                setValue(materialNameNode, material.MATERIAL_NAME);
            }
            // MAPPING_SCALE is written only together with CALC_MAPPING_ALGORITM and must then have
            // a value, since .Value on an empty nullable throws.
            if (material.CALC_MAPPING_ALGORITM.HasValue)
            {
                if (materialNode["CALC_MAPPING_ALGORITM"] == null)
                {
                    XmlElement CALC_MAPPING_ALGORITM = theXmlDocument.CreateElement("CALC_MAPPING_ALGORITM");
                    CALC_MAPPING_ALGORITM.InnerText = (material.CALC_MAPPING_ALGORITM.Value.ToString());
                    materialNode.AppendChild(CALC_MAPPING_ALGORITM);
                }
                else
                {
                    setValue(materialNode["CALC_MAPPING_ALGORITM"], material.CALC_MAPPING_ALGORITM.Value);
                }

                if (materialNode["MAPPING_SCALE"] == null)
                {
                    XmlElement MAPPING_SCALE = theXmlDocument.CreateElement("MAPPING_SCALE");
                    MAPPING_SCALE.InnerText = (material.MAPPING_SCALE.Value.ToString());
                    materialNode.AppendChild(MAPPING_SCALE);
                }
                else
                {
                    setValue(materialNode["MAPPING_SCALE"], material.MAPPING_SCALE.Value);
                }

            }
            Set_MODIFY_DATE(materialNode);
            if (saveToFile)
                SaveDB();
        }

        /// <summary>
        /// Writes catalog info back into the single CATALOG element. Most fields are updated only
        /// if their element already exists, while EDITABLE, MINOR_NO, REVISION_NO and
        /// CATALOG_IDENTIFICATION are created when missing.
        /// </summary>
        public void UpdateDatabaseInfo(IDMDatabaseInfo databaseInfo)
        {
            var catalogNode = GetCatalogXmlNode();

            setInnerText(catalogNode["CATALOG_NAME"], databaseInfo.Name);

            var editableNode = catalogNode["EDITABLE"];
            if (editableNode == null)
            {
                XmlElement editable = theXmlDocument.CreateElement("EDITABLE");
                // A new EDITABLE gets "True" or "False" from bool.ToString, while an existing one
                // gets "1" or "0". getBoolTagValue lower-cases the text, so both forms read back
                // the same.
                editable.InnerText = (!databaseInfo.Readonly).ToString();
                catalogNode.AppendChild(editable);
            }
            else
            {
                setValue(editableNode, !databaseInfo.Readonly);
            }


            setValue(catalogNode["CATALOG_YEAR"], databaseInfo.Catalog.Catalog_YEAR);
            setValue(catalogNode["MAJOR_NO"], databaseInfo.Catalog.Major_NO);
            var minorNO = catalogNode["MINOR_NO"];
            if (minorNO == null)
            {
                minorNO = theXmlDocument.CreateElement("MINOR_NO");
                catalogNode.AppendChild(minorNO);
            }
            setValue(catalogNode["MINOR_NO"], databaseInfo.Catalog.Minor_NO);
            var revisionNODNode = catalogNode["REVISION_NO"];
            if (revisionNODNode == null)
            {
                revisionNODNode = theXmlDocument.CreateElement("REVISION_NO");
                catalogNode.AppendChild(revisionNODNode);
            }
            setValue(catalogNode["REVISION_NO"], databaseInfo.Catalog.Revision_NO);
            setValue(catalogNode["FILLING_LEVEL"], databaseInfo.Catalog.Filling_Level);
            setValue(catalogNode["CATALOG_NUMBER"], databaseInfo.Catalog.Catalog_NUMBER);
            setValue(catalogNode["DATA_VERSION"], databaseInfo.Catalog.Data_Version);
            setValue(catalogNode["VALID_FROM_DATE"], databaseInfo.Catalog.Valid_From_Date);

            var catalogIdentification = catalogNode["CATALOG_IDENTIFICATION"];
            if (catalogIdentification == null)
            {
                catalogIdentification = theXmlDocument.CreateElement("CATALOG_IDENTIFICATION");
                catalogNode.AppendChild(catalogIdentification);
            }
            // Children of CATALOG_IDENTIFICATION are not created, so on a newly created
            // identification element these writes do nothing.
            setValue(catalogIdentification["MANUFACTURER_ID"], databaseInfo.Catalog.Manufacturer_ID);
            setValue(catalogIdentification["ISO_LANGUAGE_ID"], databaseInfo.Catalog.ISO_Language_ID);
            setValue(catalogIdentification["CURRENCY_KEY"], databaseInfo.Catalog.Currency_Key);
            setValue(catalogIdentification["COUNTRY_ID"], databaseInfo.Catalog.Country_ID);
            setValue(catalogIdentification["PRICE_ID"], databaseInfo.Catalog.Price_ID);

            SaveDB();
        }

        /// <summary>
        /// Removes an option node and drops the option from its feature's list. The feature number
        /// is parsed from the option's FeatureID string and must be a key of MapFeatures, or the
        /// indexer throws.
        /// </summary>
        public void DeleteOption(IDMOption idmOption)
        {
            XmlNode optionNode = GetOptionXmlNode(idmOption);
            if (optionNode == null)
                return;

            if (optionNode.ParentNode != null)
            {
                optionNode.ParentNode.RemoveChild(optionNode);
                uint featureID;
                uint.TryParse(idmOption.FeatureID, out featureID);
                MapFeatures[featureID].Options.Remove(idmOption);
                SaveDB();
            }
        }

        /// <summary>
        /// ToDictionary throws when two options of the feature share an OptionKey; a missing
        /// feature or key gives null.
        /// </summary>
        public IDMOption GetOptionByKey(uint featureID, string optionKey)
        {
            if (!MapFeatures.ContainsKey(featureID))
                return null;
            if (MapFeatures[featureID].Options?.ToDictionary(a => (a.OptionKey))?.ContainsKey(optionKey) == true)
            {
                return MapFeatures[featureID].Options.ToDictionary(a => (a.OptionKey))[optionKey];
            }

            return null;
        }

        /// <summary>
        /// Removes the FEATURE node and its map entry and drops the feature from every feature
        /// class's list. FEATURE_REF elements in the XML classes stay.
        /// </summary>
        public void DeleteFeature(IDMFeature feature)
        {
            XmlNode featureNode = GetFeatureXmlNode(feature);
            if (featureNode == null)
                return;

            if (featureNode.ParentNode != null)
            {
                featureNode.ParentNode.RemoveChild(featureNode);
                MapFeatures.Remove(feature.FeatureID);
                foreach (var featureClassTmp in MapFeatureClasses)
                {
                    if (featureClassTmp.Value.Features.Contains(feature))
                    {
                        featureClassTmp.Value.Features.Remove(feature);
                    }
                }
                SaveDB();
            }
        }

        /// <summary>
        /// Updates only elements already present in the FEATURE node; options are not touched.
        /// </summary>
        public bool UpdateFeature(IDMFeature feature)
        {
            var featureNode = GetFeatureXmlNode(feature);            
            if (featureNode == null)
                return false;

            setInnerText(featureNode["FEATURE_TEXT"], feature.Name);
            setValue(featureNode["HEADER_POS_VARIATION_TYPE"], feature.HEADER_POS_VARIATION_TYPE);
            setValue(featureNode["SEQUENCE_NO"], feature.SEQUENCE_NO);
            setValue(featureNode["INHERIT_VARIATION_TYPE_REF_FEATURE_NO"], feature.INHERIT_VARIATION_TYPE_REF_FEATURE_NO);
            setValue(featureNode["ECLASS_VALUE"], feature.ECLASS_VALUE);

            SaveDB();
            return true;
        }

        /// <summary>
        /// Appends a FEATURE with its number, English name, HEADER_POS_VARIATION_TYPE, SEQUENCE_NO
        /// and an empty OPTIONS element to the first FEATURES element. The empty OPTIONS keeps
        /// ReadFeatures from skipping the feature on a later read.
        /// </summary>
        public bool AddFeature(IDMFeature feature)
        {
            var featuresNodes = XmlDocument.GetElementsByTagName("FEATURES");
            if (featuresNodes == null)
                return false;

            XmlNode featuresNode = featuresNodes[0];
            XmlElement featureNode = theXmlDocument.CreateElement("FEATURE");
            featuresNode.AppendChild(featureNode);

            XmlAttribute feature_NO = theXmlDocument.CreateAttribute("FEATURE_NO");
            feature_NO.InnerText = feature.FeatureID.ToString();
            featureNode.Attributes.Append(feature_NO);

            XmlElement FEATURE_TEXTNode = theXmlDocument.CreateElement("FEATURE_TEXT");
            featureNode.AppendChild(FEATURE_TEXTNode);
            XmlNode languageNode = Create_TEXT_LANGUAGE_Node(feature.Name);
            FEATURE_TEXTNode.AppendChild(languageNode);

            XmlElement HEADER_POS_VARIATION_TYPENode = theXmlDocument.CreateElement("HEADER_POS_VARIATION_TYPE");
            HEADER_POS_VARIATION_TYPENode.InnerText = feature.HEADER_POS_VARIATION_TYPE.ToString();
            featureNode.AppendChild(HEADER_POS_VARIATION_TYPENode);

            XmlElement SEQUENCE_NONode = theXmlDocument.CreateElement("SEQUENCE_NO");
            SEQUENCE_NONode.InnerText = feature.SEQUENCE_NO.ToString();
            featureNode.AppendChild(SEQUENCE_NONode);

            XmlElement OPTIONSNode = theXmlDocument.CreateElement("OPTIONS");
            featureNode.AppendChild(OPTIONSNode);

            // A FeatureID already in MapFeatures makes Add throw after the node has been appended.
            MapFeatures.Add(feature.FeatureID, feature);
            SaveDB();
            return true;
        }

        /// <summary>
        /// Appends a FEATURE_CLASS with one FEATURE_REF per feature to the first FEATURE_CLASSES
        /// element and adds it to MapFeatureClasses.
        /// </summary>
        public bool AddFeatureClass(IDMFeatureClass featureClass)
        {
            var featureClassesNodes = XmlDocument.GetElementsByTagName("FEATURE_CLASSES");
            if (featureClassesNodes == null)
                return false;

            XmlNode featureClassesNode = featureClassesNodes[0];
            XmlElement featureClassNode = theXmlDocument.CreateElement("FEATURE_CLASS");
            featureClassesNode.AppendChild(featureClassNode);

            XmlAttribute feature_CLASS_NO = theXmlDocument.CreateAttribute("FEATURE_CLASS_NO");
            feature_CLASS_NO.InnerText = featureClass.FeatureClassID.ToString();
            featureClassNode.Attributes.Append(feature_CLASS_NO);

            if (featureClass.Features != null)
            {
                foreach (var feature in featureClass.Features)
                {                    
                    XmlElement featureRef = theXmlDocument.CreateElement("FEATURE_REF");
                    featureClassNode.AppendChild(featureRef);

                    XmlAttribute featureNO = theXmlDocument.CreateAttribute("FEATURE_NO");
                    featureNO.InnerText = feature.FeatureID.ToString();
                    featureRef.Attributes.Append(featureNO);
                }
            }
            MapFeatureClasses.Add(featureClass.FeatureClassID, featureClass);
            SaveDB();
            return true;
        }

        public bool DeleteFeatureClass(IDMFeatureClass featureClass)
        {
            XmlNode featureClassNode = GetFeatureClassXmlNode(featureClass);
            if (featureClassNode == null)
                return false;

            if (featureClassNode.ParentNode != null)
            {
                featureClassNode.ParentNode.RemoveChild(featureClassNode);                
                MapFeatureClasses.Remove(featureClass.FeatureClassID);
                SaveDB();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Adds FEATURE_REF elements for features that are not yet referenced. Refs for features no
        /// longer in the list are kept, and the node must exist.
        /// </summary>
        public bool UpdateFeatureClass(IDMFeatureClass featureClass)
        {
            var featureClassNode = GetFeatureClassXmlNode(featureClass);

            // Keyed by feature number so that features already referenced are skipped: with refs 1
            // and 2 in the XML and features 2 and 3 in the model, only a ref for 3 is added.
            Dictionary<uint, XmlNode> combinations = new Dictionary<uint, XmlNode>();
            foreach (XmlNode combination in featureClassNode.ChildNodes)
            {
                if (combination.Name == "FEATURE_REF")
                {
                    uint combinatioID = getUIntAttributeValue(combination, "FEATURE_NO");
                    if (!combinations.ContainsKey(combinatioID))
                        combinations.Add(combinatioID, combination);
                }
            }

            if (featureClass.Features != null)
            {
                foreach (var feature in featureClass.Features)                                      
                {
                    if (!combinations.ContainsKey(feature.FeatureID))
                    {
                        XmlElement featureRef = theXmlDocument.CreateElement("FEATURE_REF");
                        featureClassNode.AppendChild(featureRef);

                        XmlAttribute featureNO = theXmlDocument.CreateAttribute("FEATURE_NO");
                        featureNO.InnerText = feature.FeatureID.ToString();
                        featureRef.Attributes.Append(featureNO);
                    }
                }
            }
            SaveDB();
            return true;
        }

        /// <summary>
        /// Adds an OPTION with number, key and name to the feature's OPTIONS element and to its
        /// Options list. The feature must be in MapFeatures, and its node must have an OPTIONS
        /// element.
        /// </summary>
        public bool AddOption(IDMOption option)
        {
            uint featureID;
            uint.TryParse(option.FeatureID, out featureID);
            IDMFeature feature = null;
            if (MapFeatures.ContainsKey(featureID))
                feature = MapFeatures[featureID];
            XmlNode featureNode = GetFeatureXmlNode(feature);
            XmlElement OPTIONSNode = featureNode["OPTIONS"];
            XmlElement optionNode = theXmlDocument.CreateElement("OPTION");
            OPTIONSNode.AppendChild(optionNode);

            XmlAttribute feature_NO = theXmlDocument.CreateAttribute("FEATURE_NO");
            feature_NO.InnerText = option.FeatureID;
            optionNode.Attributes.Append(feature_NO);

            XmlAttribute option_KEY = theXmlDocument.CreateAttribute("OPTION_KEY");
            option_KEY.InnerText = option.OptionKey;
            optionNode.Attributes.Append(option_KEY);

            XmlElement OPTION_TEXTNode = theXmlDocument.CreateElement("OPTION_TEXT");
            optionNode.AppendChild(OPTION_TEXTNode);
            XmlNode languageNode = Create_TEXT_LANGUAGE_Node(option.Name);
            OPTION_TEXTNode.AppendChild(languageNode);

            if (feature.Options == null)
                feature.Options = new List<IDMOption>();

            feature.Options.Add(option);

            Set_MODIFY_DATE(optionNode);

            SaveDB();

            return true;
        }

        /// <summary>
        /// Finds the node by the old optionKey, so OPTION_KEY can be renamed. Material and style
        /// refs are updated, created or removed to match the model, while the number elements are
        /// updated only when present and set.
        /// </summary>
        public bool UpdateOption(string optionKey, IDMOption modifiedOption)
        {
            var optionNode = GetOptionXmlNode(modifiedOption.FeatureID, optionKey);
            setInnerText(optionNode["OPTION_TEXT"], modifiedOption.Name);
            setAttributeValue(optionNode, "OPTION_KEY", modifiedOption.OptionKey);

            var materialRef = optionNode["MATERIAL_REF"];
            if (materialRef != null)
            {
                if (modifiedOption.Material != null)
                {
                    setAttributeValue(materialRef, "MATERIAL_NO", modifiedOption.Material.MATERIAL_NO);
                }else
                {
                    optionNode.RemoveChild(materialRef);
                }
            }else if (modifiedOption.Material != null)
            {                 
                    XmlElement materialRefNode = theXmlDocument.CreateElement("MATERIAL_REF");
                    XmlAttribute materialCombinationNO = theXmlDocument.CreateAttribute("MATERIAL_NO");
                    materialCombinationNO.InnerText= modifiedOption.Material.MATERIAL_NO;
                    materialRefNode.Attributes.Append(materialCombinationNO);
                    optionNode.AppendChild(materialRefNode);
            }

            var styleRef = optionNode["STYLE_REF"];
            if (styleRef != null)
            {
                if (modifiedOption.Style != null)
                {
                    setAttributeValue(styleRef, "STYLE_NO", modifiedOption.Style.STYLE_NO);
                }
                else
                {
                    optionNode.RemoveChild(styleRef);
                }
            }
            else if (modifiedOption.Style != null)
            {
                XmlElement styleRefNode = theXmlDocument.CreateElement("STYLE_REF");
                XmlAttribute styleNoAttr = theXmlDocument.CreateAttribute("STYLE_NO");
                styleNoAttr.InnerText = modifiedOption.Style.STYLE_NO;
                styleRefNode.Attributes.Append(styleNoAttr);
                optionNode.AppendChild(styleRefNode);       
            }

            var handleOrientationNO = optionNode["HANDLE_ORIENTATION_NO"];
            if (handleOrientationNO != null)
            {
                if (modifiedOption.HANDLE_ORIENTATION_NO.HasValue)
                    setValue(handleOrientationNO, modifiedOption.HANDLE_ORIENTATION_NO.Value);
            }

            var handlePositionNO = optionNode["HANDLE_POSITION_NO"];
            if (handlePositionNO != null)
            {
                if (modifiedOption.HANDLE_POSITION_NO.HasValue)
                    setValue(handlePositionNO, modifiedOption.HANDLE_POSITION_NO.Value);
            }

            var optionMeasureNO = optionNode["OPTION_MEASURE_NO"];
            if (optionMeasureNO != null)
            {
                if (modifiedOption.OPTION_MEASURE_NO.HasValue)
                    setValue(optionMeasureNO, modifiedOption.OPTION_MEASURE_NO.Value);
            }

            var FRONT_APPEARANCE_NO = optionNode["FRONT_APPEARANCE_NO"];
            if (FRONT_APPEARANCE_NO != null)
            {
                if (modifiedOption.FRONT_APPEARANCE_NO.HasValue)
                    setValue(FRONT_APPEARANCE_NO, modifiedOption.FRONT_APPEARANCE_NO.Value);
            }
            Set_MODIFY_DATE(optionNode);
            SaveDB();

            return true;            
        }

        /// <summary>
        /// Removes the SERIE node and drops the series from Series. Product groups in
        /// MapProductGroups and objects in IDMObjects are left as they are.
        /// </summary>
        public bool DeleteSeries(IDMSeries series)
        {
            var serieNode = GetSeriesXmlNode(series);
            if (serieNode == null)
                return false;

            if (serieNode.ParentNode != null)
            {
                serieNode.ParentNode.RemoveChild(serieNode);
                Series.Remove(series);
                SaveDB();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Removes the group node and its map entry. Its items leave the XML with it but stay in
        /// IDMObjects until that list is rebuilt.
        /// </summary>
        public bool DeleteProductGroup(IDMProductGroup productGroup)
        {
            XmlNode productGroupNode = GetProductGroupXmlNode(productGroup);
            if (productGroupNode == null)
                return false;

            if (productGroupNode.ParentNode != null)
            {
                productGroupNode.ParentNode.RemoveChild(productGroupNode);
                MapProductGroups.Remove(productGroup.ID);
                SaveDB();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the largest SeriesID plus one, so an empty list gives 1; gaps are not reused.
        /// </summary>
        public uint GetNextSeriesID()
        {
            uint maxID = 0;
            foreach (IDMSeries series in Series)
            {
                var seriesIDTmp = (uint)(series.SeriesID);
                if (seriesIDTmp > maxID)
                    maxID = seriesIDTmp;
            }
            return ++maxID;
        }

        /// <summary>
        /// Largest numeric MATERIAL_NO plus one; values that are not numbers count as 0, so "3",
        /// "10" and "X" give 11. At uint.MaxValue the increment wraps to 0 in the default unchecked
        /// context.
        /// </summary>
        public uint GetNextMaterialID()
        {
            uint maxValue = 0;
            foreach (var materialTmp in MapMaterials)
            {
                uint number;
                uint.TryParse(materialTmp.Value.MATERIAL_NO, out number);
                if (number > maxValue)
                    maxValue = number;
            }
            return ++maxValue;
        }

        /// <summary>
        /// Largest group number plus one; an empty map gives 1.
        /// </summary>
        public uint GetNextDefaultOptionGroupID()
        {
            uint maxID = 0;
            foreach (var defaultOptionGroup in MapDefaultOptionGroups)
            {
                if (defaultOptionGroup.Value.OPTION_GROUP_NO > maxID)
                    maxID = defaultOptionGroup.Value.OPTION_GROUP_NO;
            }
            return ++maxID;
        }

        /// <summary>
        /// Works like GetNextMaterialID but also accepts a null map, returning 1 in that case.
        /// </summary>
        public uint GetNextFeatureClassID()
        {
            uint maxID = 0;
            if (MapFeatureClasses != null)
            {
                foreach (var featureClassTmp in MapFeatureClasses)
                {
                    uint number;
                    uint.TryParse(featureClassTmp.Value.FeatureClassID, out number);
                    if (number > maxID)
                        maxID = number;
                }
            }
            return ++maxID;
        }

        /// <summary>
        /// Appends a SERIE to the first SERIES element, with SERIE_NO taken from series.ID and an
        /// English name, adds the series to Series and saves. The new SERIE has no PRODUCT_GROUPS
        /// until AddProductGroup creates one.
        /// </summary>
        public bool AddSeries(IDMSeries series)
        {
            var serieNodes = theXmlDocument.GetElementsByTagName("SERIES");
            if (serieNodes == null)
                return false;

            XmlNode serieNode = serieNodes[0];
            XmlElement serieNewNode = theXmlDocument.CreateElement("SERIE");
            serieNode.AppendChild(serieNewNode);

            XmlAttribute serie_NO = theXmlDocument.CreateAttribute("SERIE_NO");
            serie_NO.InnerText = series.ID.ToString();
            serieNewNode.Attributes.Append(serie_NO);

            XmlElement serie_NAMENode = theXmlDocument.CreateElement("SERIES_NAME");
            serieNewNode.AppendChild(serie_NAMENode);
            XmlNode languageNode = Create_TEXT_LANGUAGE_Node(series.Name);
            serie_NAMENode.AppendChild(languageNode);

            Series.Add(series);
            SaveDB();
            return true;
        }

        /// <summary>
        /// Adds a PRODUCT_GROUP with a name, an empty ITEMS and a FEATURE_CLASS_REF under the
        /// series' PRODUCT_GROUPS, creating that container when missing. The empty ITEMS lets
        /// ReadItemObjects and AddIDMObject use the group.
        /// </summary>
        public bool AddProductGroup(IDMProductGroup productGroup)
        {
            XmlNode serieNode = GetSeriesXmlNode(productGroup.Series);
            XmlElement productGroupsNode = serieNode["PRODUCT_GROUPS"];
            if (productGroupsNode == null)
            {
                productGroupsNode = theXmlDocument.CreateElement("PRODUCT_GROUPS");
                serieNode.AppendChild(productGroupsNode);
            }

            XmlElement productGroupNode = theXmlDocument.CreateElement("PRODUCT_GROUP");
            productGroupsNode.AppendChild(productGroupNode);

            XmlElement productGroupTextNode = theXmlDocument.CreateElement("PRODUCT_GROUP_TEXT");
            productGroupNode.AppendChild(productGroupTextNode);
            XmlNode languageNode = Create_TEXT_LANGUAGE_Node(productGroup.Name);
            productGroupTextNode.AppendChild(languageNode);

            XmlElement itemsNode = theXmlDocument.CreateElement("ITEMS");
            productGroupNode.AppendChild(itemsNode);

            XmlElement featureClassNode = theXmlDocument.CreateElement("FEATURE_CLASS_REF");
            XmlAttribute featureClass_No = theXmlDocument.CreateAttribute("FEATURE_CLASS_NO");
            featureClass_No.InnerText = productGroup.FeatureClassID;
            featureClassNode.Attributes.Append(featureClass_No);
            productGroupNode.AppendChild(featureClassNode);

            // A group ID already in MapProductGroups makes Add throw.
            MapProductGroups.Add(productGroup.ID, productGroup);

            SaveDB();
            return true;
        }

        /// <summary>
        /// Finds the node from the original group, writes the new name and feature class, re-keys
        /// the map and rebuilds IDMObjects so that the items point at the modified group.
        /// </summary>
        public bool UpdateProductGroup(IDMProductGroup originProductGroup, IDMProductGroup modifiedProductGroup)
        {
            XmlNode productGroupNode = GetProductGroupXmlNode(originProductGroup);
            if (productGroupNode == null)
                return false;

            setInnerText(productGroupNode["PRODUCT_GROUP_TEXT"], modifiedProductGroup.Name);
            // FEATURE_CLASS_NO is changed only if the FEATURE_CLASS_REF element and its attribute
            // already exist.
            setAttributeValue(productGroupNode["FEATURE_CLASS_REF"], "FEATURE_CLASS_NO", modifiedProductGroup.FeatureClassID);

            MapProductGroups.Remove(originProductGroup.ID);
            MapProductGroups.Add(modifiedProductGroup.ID, modifiedProductGroup);
            IDMObjects.Clear();
            ReadItemObjects();
            SaveDB();
            return true;
        }

        #endregion

        #endregion

        #region Special Nodes Methods

        /// <summary>
        /// Builds a detached LANGUAGE element with ISO_LANGUAGE_ID that holds the text under
        /// TEXT_LINE/TEXT or, with addTextLineNode false, directly under TEXT. getInnerText reads
        /// either layout.
        /// </summary>
        public XmlNode Create_TEXT_LANGUAGE_Node(string text, bool addTextLineNode = true, string languageID = "EN")
        {
            XmlElement languageNode = theXmlDocument.CreateElement("LANGUAGE");
            var englishLanguageAttribute = theXmlDocument.CreateAttribute("ISO_LANGUAGE_ID");
            englishLanguageAttribute.InnerText = languageID;
            languageNode.Attributes.Append(englishLanguageAttribute);

            if (addTextLineNode)
            {
                XmlElement textLineNode = theXmlDocument.CreateElement("TEXT_LINE");
                languageNode.AppendChild(textLineNode);

                XmlElement textNode = theXmlDocument.CreateElement("TEXT");
                textLineNode.AppendChild(textNode);
                textNode.InnerText = text;
            }
            else
            {
                XmlElement textNode = theXmlDocument.CreateElement("TEXT");
                languageNode.AppendChild(textNode);
                textNode.InnerText = text;
            }

            return languageNode;
        }

        #endregion

        #endregion
    }
}
