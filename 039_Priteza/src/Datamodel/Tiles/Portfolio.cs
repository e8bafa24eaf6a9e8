/*
 * Holds a series ID, a tile set ID and a list of file names, and serializes all three under fixed
 * keys. TileSetID is private and nothing in the class assigns it, so outside the default of 0 its
 * value comes only from deserialization.
 */
#region Using directives

using System;
using System.Runtime.Serialization;
using Priteza.Datamodel.Details.Common;
using System.Collections.Specialized;
#endregion // using directives

namespace Priteza.Datamodel.Tiles
{
    /// <summary>
    /// Summary description for Portfolio.
    /// </summary>
    [Serializable]
    public class Portfolio : ISerializable
    {
        uint m_tileSetID = 0;
        uint m_seriesID = 0;
        /// <summary>
        /// Neither an initializer nor the constructor creates this list, so FileNames is null until
        /// assigned. A null list is written as null and read back as null.
        /// </summary>
        StringCollection m_filenames;

        public Portfolio()
        {
        }

        #region Accessors implementation
        private uint TileSetID
        {
            get
            {
                return m_tileSetID;
            }
            set
            {
                m_tileSetID = value;
            }
        }

        public uint SeriesID
        {
            get
            {
                return m_seriesID;
            }
            set
            {
                m_seriesID = value;
            }
        }

        public StringCollection FileNames
        {
            get
            {
                return m_filenames;
            }
            set
            {
                m_filenames = value;
            }
        }
        #endregion // Accessors implementation

        #region ISerializable Members
        protected Portfolio(SerializationInfo info, StreamingContext context)
        {
            // GetValue returns object, so the stored list is cast back to StringCollection.
            m_filenames = (StringCollection)info.GetValue("m_filenames", typeof(StringCollection));
            m_seriesID = info.GetUInt32("m_seriesID");
            m_tileSetID = info.GetUInt32("m_tileSetID");
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("m_filenames", m_filenames);
            info.AddValue("m_seriesID", m_seriesID);
            info.AddValue("m_tileSetID", m_tileSetID);
        }

        #endregion
    }
}
