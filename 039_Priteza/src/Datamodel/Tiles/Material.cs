/*
 * Describes a material by ID, name, description, image file name and word ID, serialized under
 * keys that match field names and deep-cloned by copying all five fields. MaterialID has no
 * setter, so only the constructor, deserialization or cloning set it.
 */
#region Using directives
using System;
using System.Runtime.Serialization;
using Priteza.Datamodel.Details.Common;
using System.Collections.Generic;
using Priteza.Datamodel.Util;
#endregion // using directives

namespace Priteza.Datamodel.Tiles
{
    /// <summary>
    /// Summary description for Material.
    /// </summary>
    [Serializable]
    public class Material : DeepCloneable, ISerializable
    {
        #region Designtime fields

        uint m_materialID;
        string m_name;
        string m_description;
        string m_imageFileName;
        uint m_wordID;

        #endregion // Designtime fields


        /// Empty constructor
        public Material()
        {
        }

        public Material(uint id)
        {
            m_materialID = id;
        }

        /// Designtime accessors implementation
        public uint MaterialID
        {
            get
            {
                return m_materialID;
            }
        }

        public string Name
        {
            get
            {
                return m_name;
            }
            set
            {
                m_name = value;
            }
        }

        public string Description
        {
            get
            {
                return m_description;
            }
            set
            {
                m_description = value;
            }
        }

        public string ImageFileName
        {
            get
            {
                return m_imageFileName;
            }
            set
            {
                m_imageFileName = value;
            }
        }

        public uint WordID
        {
            get
            {
                return m_wordID;
            }
            set
            {
                m_wordID = value;
            }
        }

        /// <summary>
        /// Returns Name, which is null until assigned because the fields have no initial value.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }

        #region ISerializable Members
        /// <summary>
        /// Only m_wordID is read through SerializationInfoEx, with 0 given as its default. The
        /// other four keys are read directly, and SerializationInfo throws if any of them is
        /// missing.
        /// </summary>
        protected Material(SerializationInfo info, StreamingContext context)
        {
            m_description = info.GetString("m_description");
            m_imageFileName = info.GetString("m_imageFileName");
            m_materialID = info.GetUInt32("m_materialID");
            m_name = info.GetString("m_name");
            SerializationInfoEx infoEx = new SerializationInfoEx(info);
            m_wordID = infoEx.GetValue<uint>("m_wordID", 0);
        }

        /// <summary>
        /// Writes all five fields, including m_wordID, under the keys the constructor above reads.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("m_description", m_description);
            info.AddValue("m_imageFileName", m_imageFileName);
            info.AddValue("m_materialID", m_materialID);
            info.AddValue("m_name", m_name);
            info.AddValue("m_wordID", m_wordID);
        }

        #endregion

        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new Material(this, mapDict);
        }

        /// <summary>
        /// Copy constructor used by DeepCloneHelper; every field is a string or a uint, so copying
        /// the values gives an independent object.
        /// </summary>
        protected Material(
            Material s,
            IDictionary<DeepCloneable, DeepCloneable> mapDict
            ) : base(s, mapDict)
        {
            m_description = s.m_description;
            m_imageFileName = s.m_imageFileName;
            m_materialID = s.m_materialID;
            m_name = s.m_name;
            m_wordID = s.m_wordID;
        }
    }
}
