/*
 * Describes a named information entry with an ID, a description and a link, with custom
 * serialization and deep cloning. Outside code can change the ID only through SetInfoID. The
 * serialization constructor and GetObjectData use the same four keys, and the clone constructor
 * copies the same four fields after passing the clone map to the DeepCloneable base.
 */
#region Using directives

using System;
using System.Runtime.Serialization;
using Priteza.Datamodel.Details.Common;
using System.Collections;
using System.Collections.Generic;

#endregion // using directives

namespace Priteza.Datamodel.Tiles
{
    /// <summary>
    /// Information description for the serie.
    /// </summary>
    [Serializable]
    public class Info : DeepCloneable, ISerializable
    {
        #region Designtime fields

        uint m_infoID;
        /// <summary>
        /// The text fields start as empty strings, so ToString returns an empty string rather than
        /// null until Name is assigned.
        /// </summary>
        string m_name = "";
        string m_description = "";
        string m_link = "";

        #endregion

        /// Empty constructor
        public Info()
        {
        }

        public Info (uint id)
        {
            m_infoID = id;
        }

        public uint InfoID
        {
            get
            {
                return m_infoID;
            }
        }

        public void SetInfoID (uint newId)
        {
            m_infoID = newId;
        }

        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public string Description
        {
            get { return m_description; }
            set { m_description = value; }
        }

        public override string ToString()
        {
            return Name;
        }

        public string Link
        {
            get
            {
                return m_link;
            }
            set
            {
                m_link = value;
            }
        }

        #region ISerializable Members
        /// <summary>
        /// Reads the keys GetObjectData writes; a missing key makes SerializationInfo throw.
        /// </summary>
        protected Info (SerializationInfo info, StreamingContext context)
        {
            m_description = info.GetString ("m_description");
			m_link = info.GetString ("m_link");
			m_name = info.GetString ("m_name");
			m_infoID = info.GetUInt32 ("m_infoID");
        }

        public virtual void GetObjectData (SerializationInfo info, StreamingContext context)
        {
            info.AddValue ("m_description", m_description);
			info.AddValue ("m_link", m_link);
			info.AddValue ("m_name", m_name);
			info.AddValue ("m_infoID", m_infoID);
        }

        #endregion

		/// <summary>
		/// Returns a new Info made by the copy constructor below, passing along the map of
		/// originals to copies.
		/// </summary>
		protected override DeepCloneable DeepCloneHelper (IDictionary<DeepCloneable, DeepCloneable> mapDict)
		{
			return new Info (this, mapDict);
		}

		protected Info (Info s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
			:
			base (s, mapDict)
		{
			m_description = s.m_description;
			m_link = s.m_link;
			m_name = s.m_name;
			m_infoID = s.m_infoID;
		}
    }

}
