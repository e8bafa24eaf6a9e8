/*
 * Stores a brand for favorites as three values fixed at construction: the database type, the brand
 * ID and the brand name. Custom serialization writes and reads them under their field-name keys.
 * Equals treats two brands as equal when all three values match.
 */
using System;
using System.Text;
using System.Runtime.Serialization;

namespace Priteza.Datamodel.Architect.SanitaryObjects {
    [Serializable()]
    public class FavoriteSanitaryBrand : ISerializable {
        private SanitaryDatabaseTypes m_databaseType;
        private String m_brandID;
        private String m_brandName;

        public FavoriteSanitaryBrand(SanitaryDatabaseTypes type, string brandID, string brandName) {
            m_databaseType = type;
            m_brandID = brandID;
            m_brandName = brandName;
        }

        public SanitaryDatabaseTypes DatabaseType {
            get {
                return m_databaseType;
            }
        }

        public string BrandID {
            get {
                return m_brandID;
            }
        }

        public string BrandName {
            get {
                return m_brandName;
            }
        }
   
        /// <summary>
        /// Reads the same three keys that GetObjectData writes. No fallback values are given, so a
        /// stream missing any key makes SerializationInfo throw.
        /// </summary>
        protected FavoriteSanitaryBrand(SerializationInfo info, StreamingContext context) {
            m_databaseType = (SanitaryDatabaseTypes)info.GetValue("m_databaseType", typeof(SanitaryDatabaseTypes));
            m_brandID = info.GetString("m_brandID");
            m_brandName = info.GetString("m_brandName");
        }
        public void GetObjectData(SerializationInfo info, StreamingContext context) {
            info.AddValue("m_databaseType", m_databaseType);     
            info.AddValue("m_brandID", m_brandID);
            info.AddValue("m_brandName", m_brandName);
        }

        /// <summary>
        /// The strings are compared with ==, so two null IDs or names match. A null argument or one
        /// of another type gives false.
        /// </summary>
        public override bool Equals(object obj) {
            var brand = obj as FavoriteSanitaryBrand;

            return brand != null && this.DatabaseType == brand.DatabaseType
                && this.BrandID == brand.BrandID && this.BrandName == brand.BrandName;
        }
    }
}
