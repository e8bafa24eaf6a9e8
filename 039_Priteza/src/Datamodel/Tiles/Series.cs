/*
 * Describes a tile series: ID, name, folder name, brand, info, series group, description, actual
 * flag, and new and delete dates. The ID has no property setter and changes only through a
 * constructor or SetSeriesID. The == and != operators compare SeriesID and FolderName, while
 * Equals and GetHashCode keep object's reference semantics. Custom serialization writes every
 * field under its field name and reads each back.
 */
using System;
using System.Runtime.Serialization;
using Priteza.Datamodel.Util;

namespace Priteza.Datamodel.Tiles
{
    #region Series

    /// <summary>
    /// Series.
    /// </summary>
    [System.Serializable]
    public class Series : ISerializable
    {
        private uint m_seriesID;
        /// <summary>
        /// Get/Set SeriesID.
        /// </summary>
        ///
        public uint SeriesID
        {
            get { return m_seriesID; }
        }

        /// <summary>
        /// SeriesCollection files a series under the SeriesID it had when added, so changing the ID
        /// of a series already in a collection leaves it under the old key.
        /// </summary>
        public void SetSeriesID(uint newId)
        {
            m_seriesID = newId;
        }
        private string m_name = "";
        /// <summary>
        /// Get/Set Name.
        /// </summary>
        ///
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }
        private Brand m_brand;
        /// <summary>
        /// Get/Set Brand.
        /// </summary>
        ///
        public Brand Brand
        {
            get { return m_brand; }
            set { m_brand = value; }
        }
        private Info m_info;
        /// <summary>
        /// Get/Set Info.
        /// </summary>
        ///
        public Info Info
        {
            get { return m_info; }
            set { m_info = value; }
        }
        private string m_description = "";
        /// <summary>
        /// Get/Set Description.
        /// </summary>
        ///
        public string Description
        {
            get { return m_description; }
            set { m_description = value; }
        }
        private DateTime m_newDate;
        /// <summary>
        /// Get/Set NewDate.
        /// </summary>
        ///
        public DateTime NewDate
        {
            get { return m_newDate; }
            set { m_newDate = value; }
        }
        private DateTime m_deleteDate;
        /// <summary>
        /// Get/Set DeleteDate.
        /// </summary>
        ///
        public DateTime DeleteDate
        {
            get { return m_deleteDate; }
            set { m_deleteDate = value; }
        }
        private bool m_isActual;
        /// <summary>
        /// Get/Set Actual.
        /// </summary>
        ///
        public bool Actual
        {
            get { return m_isActual; }
            set { m_isActual = value; }
        }
		
		
		private SeriesGroup m_seriesGroup;
		/// <summary>
		/// Get/Set SeriesGroup.
		/// </summary>
		///
		public SeriesGroup SeriesGroup
		{
			get{ return m_seriesGroup;}
			set{m_seriesGroup = value;}

		}

		public Series()
        {

        }

        public Series(uint id)
        {
            m_seriesID = id;
        }

        public override string ToString()
        {
            return Name;
        }
        /// <summary>
        /// Starts empty rather than null, so SeriesCollection.GetByFolderName can call ToUpper on
        /// it unless null is assigned.
        /// </summary>
        private string m_folderName = "";
        /// <summary>
        /// Get/Set FolderName.
        /// </summary>
        ///
        public string FolderName
        {
            get { return m_folderName; }
            set { m_folderName = value; }
        }
        private Boolean m_isNew = false;
        /// <summary>
        /// Get/Set IsNew.
        /// </summary>
        ///
        public Boolean IsNew
        {
            get
            {
                // The result is derived from NewDate and the current local time, not from m_isNew.
                // A NewDate 400 days back gives span.Days 400 and false, and one 10 days back
                // gives true. A future date gives negative days and true. An unset NewDate
                // (DateTime.MinValue) gives false.
                TimeSpan span = DateTime.Now.Subtract(NewDate);
                return span.Days < 365;
            }
            // The stored value is carried only through serialization; the getter above does not
            // read it.
            set { m_isNew = value; }
        }

        public static bool operator ==(Series series1, Series series2)
        {
            // If either side is null, object.Equals decides: two nulls are equal, and one null is
            // not. The casts to object keep this test from recursing into the operator.
            if ((object)series1 == null || (object)series2 == null)
                return object.Equals(series1, series2);

            // Two separate instances that both have ID 5 and FolderName "A" compare equal here,
            // while Equals below calls them different. The folder-name comparison is
            // case-sensitive.
            return series1.SeriesID == series2.SeriesID
                && series1.FolderName == series2.FolderName;
        }

        public static bool operator !=(Series series1, Series series2)
        {
            if ((object)series1 == null || (object)series2 == null)
                return !object.Equals(series1, series2);

            return series1.SeriesID != series2.SeriesID
                || series1.FolderName != series2.FolderName;
        }

        /// <summary>
        /// Keeps reference equality, so Equals and GetHashCode agree with each other but not with
        /// ==.
        /// </summary>
        public override bool Equals(object obj)
        {
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        #region ISerializable Members

        protected Series(SerializationInfo info, StreamingContext context)
        {
            m_brand = (Brand)info.GetValue("m_brand", typeof(Brand));

            try
            {
                m_deleteDate = info.GetDateTime("m_deleteDate");
                m_newDate = info.GetDateTime("m_newDate");
            }
            catch (Exception ex)
            {
                throw ex;
            }

            m_description = info.GetString("m_description");
            m_folderName = info.GetString("m_folderName");
            m_isActual = info.GetBoolean("m_isActual");
            m_isNew = info.GetBoolean("m_isNew");
            m_name = info.GetString("m_name");
            m_seriesID = info.GetUInt32("m_seriesID");

            // Info and SeriesGroup are read through the SerializationInfoEx wrapper with
            // default(T) as a second argument, unlike the fields above, which use
            // SerializationInfo's own getters.
            var serInfo = new SerializationInfoEx(info);
            m_info = serInfo.GetValue<Info>("m_info", default(Info));
            m_seriesGroup = serInfo.GetValue<SeriesGroup>("m_seriesGroup", default(SeriesGroup));
        }

        /// <summary>
        /// Each key written here must match a name read in the protected constructor, or reading
        /// the stored data back fails for that field.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("m_brand", m_brand);
            info.AddValue("m_deleteDate", m_deleteDate);
            info.AddValue("m_description", m_description);
            info.AddValue("m_folderName", m_folderName);
            info.AddValue("m_isActual", m_isActual);
            info.AddValue("m_isNew", m_isNew);
            info.AddValue("m_name", m_name);
            info.AddValue("m_newDate", m_newDate);
            info.AddValue("m_seriesID", m_seriesID);
            info.AddValue("m_info", m_info);
            info.AddValue("m_seriesGroup", m_seriesGroup);
        }

        #endregion

    }
    #endregion
}
