/*
 * Holds an application area record, a numeric id with a name, short name and description, that
 * supports both ISerializable and DeepCloneable copying. GetObjectData writes the four fields
 * under their field names, and the protected serialization constructor reads the same keys back,
 * so the two must change together. DeepCloneHelper makes the copy through the protected copying
 * constructor, which hands the mapping dictionary to the base class.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Datamodel.Details.Common;

namespace Priteza.Datamodel.Tiles
{
    [Serializable]
    public class ApplicationArea : DeepCloneable, ISerializable
    {
        private uint m_applicationAreaID;
        private string m_description;
        private string m_name;
        private string m_shortName;

        public ApplicationArea()
        {
        }

        public ApplicationArea(uint id)
        {
            m_applicationAreaID = id;
        }

        public uint ApplicationAreaID
        {
            get { return m_applicationAreaID; }
            set { m_applicationAreaID = value; }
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

        public string ShortName
        {
            get
            {
                return m_shortName;
            }
            set
            {
                m_shortName = value;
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

        /// <summary>
        /// Returns Name as is, so an area whose name was never set shows as null.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Expects all four keys; a stream missing one makes the SerializationInfo getter throw.
        /// </summary>
        protected ApplicationArea(SerializationInfo info, StreamingContext context)
        {
            m_description = info.GetString("m_description");
            m_name = info.GetString("m_name");
            m_shortName = info.GetString("m_shortName");
            m_applicationAreaID = info.GetUInt32("m_applicationAreaID");
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("m_description", m_description);
            info.AddValue("m_name", m_name);
            info.AddValue("m_shortName", m_shortName);
            info.AddValue("m_applicationAreaID", m_applicationAreaID);
        }

        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new ApplicationArea(this, mapDict);
        }

        /// <summary>
        /// Copies the fields one to one after the base constructor has handled the dictionary;
        /// strings are immutable, so sharing them with the source is enough.
        /// </summary>
        protected ApplicationArea(ApplicationArea s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(s, mapDict)
        {
            m_description = s.m_description;
            m_name = s.m_name;
            m_shortName = s.m_shortName;
            m_applicationAreaID = s.m_applicationAreaID;
        }
    }
}
