/*
 * A frame label that holds an integer id, a display name and a value delegate. Only the id is
 * serialized, so a label rebuilt from a stream has a null name and a null delegate.
 */
using System;
using System.Diagnostics.Contracts;
using System.Runtime.Serialization;

namespace Priteza.Datamodel.Document
{
    [Serializable]
    public class PageBottomFrameLabel : IValuable, ISerializable
    {
        public PageBottomFrameLabel(int id, string name, GetValueDelegate getValue)
        {
            m_id = id;
            m_name = name;
            m_getValue = getValue;
        }

        /// <summary>
        /// A label known by its id only, as after loading; it has no name and no value yet.
        /// </summary>
        public PageBottomFrameLabel(int id) : this(id, null, null)
        {
        }

        private readonly int m_id;

        public int Id { get { return m_id; } }

        [NonSerialized]
        private readonly string m_name;
        public string Name { get { return m_name; } }

        public override string ToString()
        {
            // Returns null for a label built from an id only.
            return Name;
        }

        /// <summary>
        /// This is false for a null or empty name, which is always the case after deserialization.
        /// </summary>
        public bool IsValid { get { return Name != null && Name.Length > 0; } }

        #region IValuable

        [NonSerialized]
        private readonly GetValueDelegate m_getValue;
        public GetValueDelegate GetValue { get { return m_getValue; } }

        #endregion

        #region ISerializable
        /// <summary>
        /// Only m_id is read here; m_name and m_getValue stay null.
        /// </summary>
        protected PageBottomFrameLabel(SerializationInfo info, StreamingContext context)
        {
            m_id = info.GetInt32("m_id");
        }

        /// <summary>
        /// Writes only the id, under the key "m_id" that the constructor above reads back.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("m_id", m_id);
        }

        #endregion
    }
}
