/*
 * Snapshots a sanitary object for a favorites list: brand and series as nested favorite records,
 * plus IDs, sizes, texts, thumbnail and type data copied at construction. One constructor reads a
 * live ISanitary object and adds Drametro-specific series text and the original object ID. The
 * other builds a light record from IDs and a description only. The values cannot change afterwards
 * and are serialized under field-name keys.
 */
using System;
using System.Text;
using System.Runtime.Serialization;
using Priteza.Datamodel.Util;

namespace Priteza.Datamodel.Architect.SanitaryObjects {
    [Serializable()]
    public class FavoriteSanitaryObject : ISerializable {
        private SanitaryDatabaseTypes m_databaseType;
        private FavoriteSanitaryBrand m_brand;
        /// <summary>
        /// Null when the source object has no series, or when the short constructor gets an empty
        /// series ID.
        /// </summary>
        private FavoriteSanitarySeries m_series;
        private String m_objectID;
        private String m_version;
        private String m_orderNumber;
        private Double m_width;
        private Double m_height;
        private Double m_thickness;
        private String m_description;
        private String m_name;
        private String m_type;
        private String m_thumbnailFileName;
        private UInt32 m_objectTypeID;
        private String m_originalObjectID;

        /// <summary>
        /// Every value is read once here, so later changes to sanitaryObject are not reflected in
        /// the record.
        /// </summary>
        public FavoriteSanitaryObject(ISanitary sanitaryObject, string version) {
            m_databaseType = sanitaryObject.DatabaseType;
            // The brand record takes the object's own database type, so brand and object always
            // agree on it.
            m_brand = new FavoriteSanitaryBrand(m_databaseType, sanitaryObject.BrandID, sanitaryObject.BrandName);
            if (sanitaryObject.Series != null) {
                var seriesName = sanitaryObject.SeriesName;

                // For Drametro objects the series text is the series' extended description, which
                // falls back to the original object ID when the description is empty, in place of
                // SeriesName.
                if (sanitaryObject is DrametroObjectData) {
                    seriesName = sanitaryObject.Series != null ? sanitaryObject.Series.DescriptionExtended : string.Empty;
                }
                m_series = new FavoriteSanitarySeries(m_brand, sanitaryObject.Series.SeriesID, seriesName);                
            }
            m_version = version;
            // ObjectID is turned into text with ToString, so the stored ID is a string whatever
            // the source type.
            m_objectID = sanitaryObject.ObjectID.ToString();
            m_orderNumber = sanitaryObject.OrderNumber;
            m_width = sanitaryObject.Width;
            m_height = sanitaryObject.Height;
            m_thickness = sanitaryObject.Thickness;
            // Stays null when the object reports no object type.
            m_type = sanitaryObject.GetObjectType() != null ? sanitaryObject.GetObjectType().Description : null;
            m_description = sanitaryObject.Description;
            m_name = sanitaryObject.Name;
            m_thumbnailFileName = sanitaryObject.ThumbnailFileName;
            m_objectTypeID = sanitaryObject.GetObjectTypeID();
            // The original object ID is only filled for Drametro objects and stays null for others.
            var drametroData = sanitaryObject as DrametroObjectData;
            if (drametroData != null) {
                // The ID comes from the scene object behind the Drametro data.
                m_originalObjectID = drametroData.DrametroObject.SceneObject.GetOriginalObjectID();
            }
        }

        /// <summary>
        /// Only the type, brand, optional series, object ID and description are set. Version,
        /// sizes, names, thumbnail, type ID and original ID keep their defaults, which are null or
        /// 0.
        /// </summary>
        public FavoriteSanitaryObject(SanitaryDatabaseTypes type, string brandID, string brandName, string seriesID, string seriesName, string objectID, string description) {
            m_databaseType = type;
            m_brand = new FavoriteSanitaryBrand(m_databaseType, brandID, brandName);
            if (!string.IsNullOrEmpty(seriesID)) {
                m_series = new FavoriteSanitarySeries(m_brand, seriesID, seriesName);
            }
       
            m_objectID = objectID;
            m_description = description;
        }

        public SanitaryDatabaseTypes DatabaseType {
            get {
                return m_databaseType;
            }
        }

        public FavoriteSanitaryBrand Brand {
            get {
                return m_brand;
            }
        }

        public FavoriteSanitarySeries Series {
            get {
                return m_series;
            }
        }

        public string ObjectID {
            get {
                return m_objectID;
            }
        }

        public string Version {
            get {
                return m_version;
            }
        }

        public string OrderNumber {
            get {
                return m_orderNumber;
            }
        }

        public double Width {
            get {
                return m_width;
            }
        }

        public double Height {
            get {
                return m_height;
            }
        }

        public double Thickness {
            get {
                return m_thickness;
            }
        }

        public string Description {
            get {
                return m_description;
            }
        }

        public string Name {
            get {
                return m_name;
            }
        }

        public string ObjectType {
            get {
                return m_type;
            }
        }

        public string ThumbnailFileName {
            get {
                return m_thumbnailFileName;
            }
        }

        public UInt32 ObjectTypeID {
            get {
                return m_objectTypeID;
            }
        }

        public string OriginalObjectID {
            get {
                return m_originalObjectID;
            }
        }

        /// <summary>
        /// The first five keys are read plainly, so a stream lacking any of them fails. The
        /// remaining values go through SerializationInfoEx, each with a passed-in fallback of an
        /// empty string or 0.
        /// </summary>
        protected FavoriteSanitaryObject(SerializationInfo info, StreamingContext context) {
            m_databaseType = (SanitaryDatabaseTypes)info.GetValue("m_databaseType", typeof(SanitaryDatabaseTypes));
            m_brand = (FavoriteSanitaryBrand)info.GetValue("m_brand", typeof(FavoriteSanitaryBrand));
            m_series = (FavoriteSanitarySeries)info.GetValue("m_series", typeof(FavoriteSanitarySeries));
            m_objectID = info.GetString("m_objectID");
            m_description = info.GetString("m_description");            
            var infoEx = new SerializationInfoEx(info);
            m_thumbnailFileName = infoEx.GetValue<String>("m_thumbnailFileName", String.Empty);
            m_version = infoEx.GetValue<String>("m_version", String.Empty);
            m_orderNumber = infoEx.GetValue<String>("m_orderNumber", String.Empty);
            m_width = infoEx.GetValue<Double>("m_width", 0);
            m_height = infoEx.GetValue<Double>("m_height", 0);
            m_thickness = infoEx.GetValue<Double>("m_thickness", 0);
            m_type = infoEx.GetValue<String>("m_type", String.Empty);
            m_name = infoEx.GetValue<String>("m_name", String.Empty);
            m_originalObjectID = infoEx.GetValue<String>("m_originalObjectID", String.Empty);
            m_objectTypeID = infoEx.GetValue<UInt32>("m_objectTypeID", 0);
        }
        /// <summary>
        /// Writes every field under the same keys the serialization constructor reads, including
        /// fields that are still null from the short constructor.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context) {
            info.AddValue("m_databaseType", m_databaseType);     
            info.AddValue("m_brand", m_brand);
            info.AddValue("m_series", m_series);
            info.AddValue("m_objectID", m_objectID);
            info.AddValue("m_description", m_description);
            info.AddValue("m_thumbnailFileName", m_thumbnailFileName);
            info.AddValue("m_version", m_version);
            info.AddValue("m_orderNumber", m_orderNumber);
            info.AddValue("m_width", m_width);
            info.AddValue("m_height", m_height);
            info.AddValue("m_thickness", m_thickness);
            info.AddValue("m_type", m_type);
            info.AddValue("m_name", m_name);
            info.AddValue("m_originalObjectID", m_originalObjectID);
            info.AddValue("m_objectTypeID", m_objectTypeID);
        }
    }
}
