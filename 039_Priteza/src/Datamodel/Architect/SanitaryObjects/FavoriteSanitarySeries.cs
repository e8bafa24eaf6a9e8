/*
 * Stores a series for favorites as its brand record, series ID and series name. These are set once
 * at construction and serialized under field-name keys.
 */
using System;
using System.Text;
using System.Runtime.Serialization;

namespace Priteza.Datamodel.Architect.SanitaryObjects {
    [Serializable()]
    public class FavoriteSanitarySeries : ISerializable {
        private FavoriteSanitaryBrand m_brand;
        private String m_seriesID;
        private String m_seriesName;

        public FavoriteSanitarySeries(FavoriteSanitaryBrand brand, string seriesID, string seriesdName) {
            m_brand = brand;
            m_seriesID = seriesID;
            m_seriesName = seriesdName;
        }

        public FavoriteSanitaryBrand Brand {
            get {
                return m_brand;
            }
        }

        public string SeriesID {
            get {
                return m_seriesID;
            }
        }

        public string SeriesName {
            get {
                return m_seriesName;
            }
        }
   
        /// <summary>
        /// The nested brand is restored through its own serialization constructor, then the ID and
        /// name are read. No fallback values are given here.
        /// </summary>
        protected FavoriteSanitarySeries(SerializationInfo info, StreamingContext context) {
            m_brand = (FavoriteSanitaryBrand)info.GetValue("m_brand", typeof(FavoriteSanitaryBrand));
            m_seriesID = info.GetString("m_seriesID");
            m_seriesName = info.GetString("m_seriesName");
        }
        public void GetObjectData(SerializationInfo info, StreamingContext context) {
            info.AddValue("m_brand", m_brand);     
            info.AddValue("m_seriesID", m_seriesID);
            info.AddValue("m_seriesName", m_seriesName);
        }

        /// <summary>
        /// Brands are compared with FavoriteSanitaryBrand.Equals, so separate brand instances with
        /// equal type, ID and name still match. The ID and name are then compared with string ==.
        /// </summary>
        public override bool Equals(object obj) {
            var series = obj as FavoriteSanitarySeries;

            return series != null && this.Brand.Equals(series.Brand)
                && this.SeriesID == series.SeriesID && this.SeriesName == series.SeriesName;
        }
    }
}
