/*
 * Plain record of a usage area: a numeric id, a name, a short name and a description. It
 * serializes these four values under fixed keys that the protected constructor reads back. It
 * deep-clones through a copy constructor that copies them and hands the clone map to
 * DeepCloneable. UsageAreaCollection treats the id as the identity of an area.
 */
using System;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Details;
using System.Runtime.Serialization;

namespace Priteza.Datamodel.Tiles
{
	#region UsageArea

	/// <summary>
	/// UsageArea.
	/// </summary>
	[Serializable]
	public class UsageArea : DeepCloneable, ISerializable
	{

		/// <summary>
		/// Identity key: UsageAreaCollection compares and looks up areas by this value alone.
		/// </summary>
		private uint m_usageAreaID;

		private string m_name;

		private string m_shortName;

		private string m_description;



		#region Constructors

		public UsageArea()
		{
			// Empty.
		}

		public UsageArea(uint id)
		{
			m_usageAreaID = id;
		}

		#endregion Constructors 



		#region Properties

		public uint UsageAreaID
		{
			get { return m_usageAreaID; }
			set
			{
				m_usageAreaID = value;

			}
		}

		public string Name
		{
			get { return m_name; }
			set
			{
				m_name = value;

			}
		}

		public string ShortName
		{
			get { return m_shortName; }
			set
			{
				m_shortName = value;

			}
		}

		public string Description
		{
			get { return m_description;}
			set
			{
				m_description = value;
			}
		}


		#endregion Properties

        /// <summary>
        /// Returns Name unchanged, which is null until a name is set.
        /// </summary>
        public override string ToString()
        {                                           
			return Name;
        }

        #region Serialization support (deserialization)

        /// <summary>
        /// Keys must match those written in GetObjectData; GetValue throws when a key is missing.
        /// </summary>
        protected UsageArea(SerializationInfo info, StreamingContext context)
        {
            m_description = (System.String)info.GetValue("m_description", typeof(System.String));
            m_name = (System.String)info.GetValue("m_name", typeof(System.String));
            m_shortName = (System.String)info.GetValue("m_shortName", typeof(System.String));
            m_usageAreaID = (System.UInt32)info.GetValue("m_usageAreaID", typeof(System.UInt32));
        }

        #endregion Serialization support (deserialization)

        #region Serialization support (serialization)

        ///<summary>
        ///Performs a serialization of the global::Priteza.Datamodel.Tiles.UsageArea' object.
        ///</summary>
        ///<param name="info">The SerializationInfo instance holding the serialization data.</param>
        ///<param name="context">The streaming context. Unused -- relevant only to the binary serialization encoder.</param>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("m_description", m_description);
            info.AddValue("m_name", m_name);
            info.AddValue("m_shortName", m_shortName);
            info.AddValue("m_usageAreaID", m_usageAreaID);
        }

        #endregion Serialization support (serialization)

        #region Polimorphic clone

        /// <summary>
        /// Called during deep cloning with the map of already cloned objects, which the copy
        /// constructor passes on to the base.
        /// </summary>
        protected override DeepCloneable DeepCloneHelper(System.Collections.Generic.IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new UsageArea(this, mapDict);
        }

        /// <summary>
        /// All four fields are numbers or immutable strings, so nothing more needs mapping.
        /// </summary>
        protected UsageArea(UsageArea s, System.Collections.Generic.IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(s, mapDict)

        {
            m_description = s.m_description;
            m_name = s.m_name;
            m_shortName = s.m_shortName;
            m_usageAreaID = s.m_usageAreaID;
        }

        #endregion Polimorphic clone
    }
	#endregion UsageArea
}
