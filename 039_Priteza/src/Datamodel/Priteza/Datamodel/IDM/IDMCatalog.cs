/*
 * Carries the header data of one catalog together with two dictionaries of catalog names and info
 * tables: identifiers, version numbers, language, currency, dates and pricing fields. All of it is
 * written out through ISerializable. GetObjectData adds every field under a key equal to its
 * property name, and the protected constructor reads the same keys back. Only Revision_NO is read
 * through SerializationInfoEx. IDMDatabaseInfo derives its Updated and Version values and its
 * manufacturer check from these fields.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Datamodel.Util;

namespace Priteza.Datamodel.Priteza.Datamodel.IDM
{
    [Serializable]
    public class IDMCatalog : ISerializable
    {
        /// <summary>
        /// Live reference exposed by CatalogNames. It is reassigned only in the serialization
        /// constructor.
        /// </summary>
        private readonly Dictionary<String, String> m_catalogNames = new Dictionary<string, string>();

        /// <summary>
        /// Two-level table in which the outer key selects an inner string-to-string dictionary. It
        /// is exposed as is through Catalog_INFO, so callers must create the inner dictionaries
        /// themselves.
        /// </summary>
        private readonly Dictionary<String, Dictionary<String, String>> m_catalog_INFO =
            new Dictionary<string, Dictionary<string, string>>();

        public Dictionary<String, String> CatalogNames
        {
            get { return m_catalogNames; }
        }

        public Dictionary<String, Dictionary<String, String>> Catalog_INFO
        {
            get { return m_catalog_INFO; }
        }

        public IDMCatalog()
        {
        }

        public DateTime File_Release_Date { get; set; }

        /// <summary>
        /// IDMDatabaseInfo compares the decimal text of this value with its manufacturer-ID string
        /// constant.
        /// </summary>
        public UInt32 Manufacturer_ID { get; set; }

        public String Catalog_ID { get; set; }

        /// <summary>
        /// Major_NO, Minor_NO and Revision_NO become the second to fourth parts of
        /// IDMDatabaseInfo.Version, each cast to Int32.
        /// </summary>
        public UInt32 Major_NO { get; set; }

        public UInt32 Minor_NO { get; set; }

        public UInt32 Revision_NO { get; set; }

        public String ISO_Language_ID { get; set; }

        public String Currency_Key { get; set; }

        public String Country_ID { get; set; }

        public UInt32 Catalog_Kind { get; set; }

        public String ASSOC_CTM_NO { get; set; }

        public UInt32 Product_Brand_Name { get; set; }

        public UInt32 Price_ID { get; set; }

        public String VAT { get; set; }

        public String Catalog_Name { get; set; }

        /// <summary>
        /// Returned by IDMDatabaseInfo.Updated and overwritten by its setter.
        /// </summary>
        public DateTime Data_Version { get; set; }

        public DateTime Valid_From_Date { get; set; }

        public String File_ID { get; set; }

        public String Catalog_Mark { get; set; }

        public String Filling_Level { get; set; }

        public String Pricing_Terms { get; set; }

        public String Catalog_NUMBER { get; set; }

        /// <summary>
        /// Parsed as an integer to form the first part of IDMDatabaseInfo.Version. Text that does
        /// not parse gives 0.
        /// </summary>
        public String Catalog_YEAR { get; set; }

        /// <summary>
        /// Reads each key with the typed SerializationInfo getters, which throw
        /// SerializationException when the stream lacks the key, so every field except Revision_NO
        /// must be present. Key order does not matter because values are looked up by name.
        /// </summary>
        protected IDMCatalog(SerializationInfo info, StreamingContext context)
        {
            var info2 = new SerializationInfoEx(info);
            File_Release_Date = info.GetDateTime("File_Release_Date");
            Manufacturer_ID = info.GetUInt32("Manufacturer_ID");
            Catalog_ID = info.GetString("Catalog_ID");
            Major_NO = info.GetUInt32("Major_NO");
            Minor_NO = info.GetUInt32("Minor_NO");
            ISO_Language_ID = info.GetString("ISO_Language_ID");
            Currency_Key = info.GetString("Currency_Key");
            Country_ID = info.GetString("Country_ID");
            Catalog_Kind = info.GetUInt32("Catalog_Kind");
            ASSOC_CTM_NO = info.GetString("ASSOC_CTM_NO");
            Product_Brand_Name = info.GetUInt32("Product_Brand_Name");
            Price_ID = info.GetUInt32("Price_ID");
            VAT = info.GetString("VAT");
            Catalog_Name = info.GetString("Catalog_Name");
            Data_Version = info.GetDateTime("Data_Version");
            Valid_From_Date = info.GetDateTime("Valid_From_Date");
            File_ID = info.GetString("File_ID");
            Catalog_Mark = info.GetString("Catalog_Mark");
            Filling_Level = info.GetString("Filling_Level");
            Pricing_Terms = info.GetString("Pricing_Terms");
            Catalog_NUMBER = info.GetString("Catalog_NUMBER");
            Catalog_YEAR = info.GetString("Catalog_YEAR");
            // GetValue returns object, so both dictionaries are cast back to their declared types.
            // A stored value of any other type fails the cast.
            m_catalogNames = (Dictionary<string, string>)info.GetValue("CatalogNames", typeof(Dictionary<String, String>));
            m_catalog_INFO = (Dictionary<string, Dictionary<string, string>>)info.GetValue("Catalog_INFO", typeof(Dictionary<String, Dictionary<String, String>>));
            // Revision_NO alone goes through SerializationInfoEx, with 0 as the second argument,
            // instead of the throwing getters used above.
            Revision_NO = info2.GetValue<UInt32>("Revision_NO", 0);
        }

        /// <summary>
        /// Every key written here must match the one read in the protected constructor. Renaming a
        /// key breaks loading of data stored under the old name.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("File_Release_Date", File_Release_Date);
            info.AddValue("Manufacturer_ID", Manufacturer_ID);
            info.AddValue("Catalog_ID", Catalog_ID);
            info.AddValue("Major_NO", Major_NO);
            info.AddValue("Minor_NO", Minor_NO);
            info.AddValue("ISO_Language_ID", ISO_Language_ID);
            info.AddValue("Currency_Key", Currency_Key);
            info.AddValue("Country_ID", Country_ID);
            info.AddValue("Catalog_Kind", Catalog_Kind);
            info.AddValue("ASSOC_CTM_NO", ASSOC_CTM_NO);
            info.AddValue("Product_Brand_Name", Product_Brand_Name);
            info.AddValue("Price_ID", Price_ID);
            info.AddValue("VAT", VAT);
            info.AddValue("Catalog_Name", Catalog_Name);
            info.AddValue("Data_Version", Data_Version);
            info.AddValue("Valid_From_Date", Valid_From_Date);
            info.AddValue("File_ID", File_ID);
            info.AddValue("Catalog_Mark", Catalog_Mark);
            info.AddValue("Filling_Level", Filling_Level);
            info.AddValue("Pricing_Terms", Pricing_Terms);
            info.AddValue("Catalog_NUMBER", Catalog_NUMBER);
            info.AddValue("Catalog_YEAR", Catalog_YEAR);
            info.AddValue("CatalogNames", m_catalogNames);
            info.AddValue("Catalog_INFO", m_catalog_INFO);
            info.AddValue("Revision_NO", Revision_NO);
        }
    }
}
