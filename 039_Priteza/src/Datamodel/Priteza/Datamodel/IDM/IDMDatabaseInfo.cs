/*
 * Describes one catalog database (ID, names, home page, country) and wraps an IDMCatalog. The
 * update time, version and manufacturer check are derived from that catalog. Only the six stored
 * properties pass through serialization. Updated and Version are recomputed from Catalog on every
 * read.
 */
using System;
using System.Runtime.Serialization;
using Priteza.Datamodel.Util;

namespace Priteza.Datamodel.Priteza.Datamodel.IDM
{
    [Serializable]
    public class IDMDatabaseInfo : ISerializable
    {

        public const String VISOT_DEFAULT_DB_ID = "VISOT-DEFAULT-ID";
        public const String BURGER_MANUFACTURER_ID = "127";
        /// <summary>
        /// Not written by GetObjectData. The initializer also runs for the serialization
        /// constructor, so a loaded instance always starts read-only.
        /// </summary>
        public Boolean Readonly { get; set; } = true;
        public IDMDatabaseInfo()
        {
        }

        public String ID { get; set; }
        public String Name { get; set; }
        public String NativeBrandName { get; set; }
        public String HomePage { get; internal set; }
        public String Country { get; internal set; }
        /// <summary>
        /// Without a Catalog the getter gives DateTime.MinValue. The setter writes straight into
        /// Catalog.Data_Version, so a Catalog must be assigned first.
        /// </summary>
        public DateTime Updated
        {
            get { return Catalog != null ? Catalog.Data_Version : DateTime.MinValue; }
            set { Catalog.Data_Version = value; }
        }
        /// <summary>
        /// Built anew on each read. For example, Catalog_YEAR "24", Major_NO 3, Minor_NO 1 and
        /// Revision_NO 0 give 24.3.1.0. With no Catalog the result is new Version(), which is 0.0.
        /// </summary>
        public Version Version {
            get
            {
                var version = new Version();
                if (Catalog != null)
                {
                    Int32.TryParse(Catalog.Catalog_YEAR, out int year);
                    version = new Version(year, (Int32)Catalog.Major_NO, (Int32)Catalog.Minor_NO, (Int32)Catalog.Revision_NO);
                }
                return version;
            }
        }

        public IDMCatalog Catalog { get; set; }

        protected IDMDatabaseInfo(SerializationInfo info, StreamingContext context)
        {
            var info2 = new SerializationInfoEx(info);
            ID = info2.GetValue("ID", ID);
            Name = info2.GetValue("Name", Name);
            NativeBrandName = info2.GetValue("NativeBrandName", NativeBrandName);
            HomePage = info2.GetValue("HomePage", HomePage);
            Country = info2.GetValue("Country", Country);
            Catalog = info2.GetValue("Catalog", Catalog);
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("ID", ID);
            info.AddValue("Name", Name);
            info.AddValue("NativeBrandName", NativeBrandName);
            info.AddValue("HomePage", HomePage);
            info.AddValue("Country", Country);
            info.AddValue("Catalog", Catalog);
        }

        /// <summary>
        /// Check if the database is the one provided by the manufacturer with the known manufacturer ID
        /// </summary>
        /// <returns></returns>
        public Boolean Is_BURGER_ManufacturerDB()
        {
            // Returns false when Catalog is null. Otherwise Manufacturer_ID is formatted as
            // decimal text and compared for exact string equality with the constant.
            return Catalog != null ? Catalog.Manufacturer_ID.ToString() == BURGER_MANUFACTURER_ID : false;
        }
    }
}
