/*
 * A serializable, deep-cloneable record for a sanitary series group, holding its ID, name,
 * optional description and database info. GetObjectData writes the four fields under fixed keys,
 * and the serialization constructor reads them back. The deep-clone path copies the plain fields
 * and passes the database info through the shared clone dictionary.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Sani;

namespace Priteza.Datamodel
{
    namespace Priteza.Datamodel.Sani
    {
        [Serializable]
        public class SaniSeriesGroup : DeepCloneable, ISerializable
        {
            private uint m_seriesGroupID;
            private string m_name;
            private string m_description;
            /// <summary>
            /// Set only by the constructors, because DBInfo has no setter.
            /// </summary>
            private SaniDBInfo m_saniDbInfo;

            public SaniSeriesGroup(uint seriesGroupID, string name, SaniDBInfo saniDbInfo)
            {
                m_seriesGroupID = seriesGroupID;
                m_saniDbInfo = saniDbInfo;
                m_name = name;
            }

            public uint SeriesGroupID
            {
                get { return m_seriesGroupID; }
            }

            /// <summary>
            /// The ID property has no setter; this method is the only way to change the ID after
            /// construction.
            /// </summary>
            public void SetSeriesGroupID(uint id)
            {
                m_seriesGroupID = id;
            }

            public string Name
            {
                get { return m_name; }
                set { m_name = value; }
            }

            /// <summary>
            /// The public constructor does not set the description, so it stays null until
            /// assigned.
            /// </summary>
            public string Description
            {
                get { return m_description; }
                set { m_description = value; }
            }

            public SaniDBInfo DBInfo
            {
                get { return m_saniDbInfo; }
            }

            public override string ToString()
            {
                // Returns null when Name is null.
                return Name;
            }

            protected SaniSeriesGroup(SerializationInfo info, StreamingContext context)
            {
                // The ID is stored under the key "m_seriesID" rather than its field name.
                // GetObjectData must write the same key, or stored groups stop loading.
                m_seriesGroupID = info.GetUInt32("m_seriesID");
                m_name = info.GetString("m_name");
                m_description = info.GetString("m_description");
                m_saniDbInfo = (SaniDBInfo) info.GetValue("m_saniDbInfo", typeof (SaniDBInfo));
            }

            public void GetObjectData(SerializationInfo info, StreamingContext context)
            {
                info.AddValue("m_seriesID", m_seriesGroupID);
                info.AddValue("m_name", m_name);
                info.AddValue("m_description", m_description);
                info.AddValue("m_saniDbInfo", m_saniDbInfo);
            }

            protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
            {
                return new SaniSeriesGroup(this, mapDict);
            }

            /// <summary>
            /// The ID and strings are copied directly, and the database info is passed with mapDict
            /// to CopyIfNotNull.
            /// </summary>
            protected SaniSeriesGroup(SaniSeriesGroup s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            {
                this.m_seriesGroupID = s.m_seriesGroupID;
                this.m_name = s.m_name;
                this.m_description = s.m_description;
                m_saniDbInfo = CopyIfNotNull(s.m_saniDbInfo, mapDict);
            }
        }
    }
}
