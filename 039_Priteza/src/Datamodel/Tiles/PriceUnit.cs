/*
 * Describes a price unit by a fixed ID, a name and a description. It uses the same serialization
 * and deep-clone paths as the other tile records: GetObjectData and the SerializationInfo
 * constructor share key names, and DeepCloneHelper goes through a protected copy constructor.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;
using Priteza.Datamodel.Details.Common;

namespace Priteza.Datamodel.Tiles
{
	#region PriceUnit
	///<summary>
	/// PriceUnit.
	///</summary>
	[System.Serializable]
	public class PriceUnit : DeepCloneable,ISerializable
	{
		public PriceUnit()
		{

		}
        public PriceUnit(uint id)
		{
			m_priceUnitID =id;
		}
        /// <summary>
        /// Readonly, so only the constructors assign it; the parameterless constructor leaves it at
        /// 0, and PriceUnitID offers no setter.
        /// </summary>
        private readonly uint m_priceUnitID;
		private string m_name;
		private string m_description;

		public uint PriceUnitID
		{
            get { return m_priceUnitID; }
	
		}
		public string Name
		{
			get{ return m_name;}
			set{m_name = value;}
	
		}
		public string Description
		{
			get{ return m_description;}
			set{m_description = value;}
	
		}



		public override string ToString()
		{
			// Returns null when no name has been set.
			return this.Name;
		}

		#region ISerializable Members

		protected PriceUnit(SerializationInfo info, StreamingContext context)
		{

			m_description = info.GetString("m_description");
			m_name = info.GetString("m_name");
			m_priceUnitID = info.GetUInt32("m_priceUnitID");

		}

		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("m_description",m_description);
			info.AddValue("m_name",m_name);
			info.AddValue("m_priceUnitID",m_priceUnitID);
		
		}

		#endregion

		protected override DeepCloneable DeepCloneHelper(System.Collections.Generic.IDictionary<DeepCloneable, DeepCloneable> mapDict)
		{
			return new PriceUnit(this, mapDict);
		}
	
		
		/// <summary>
		/// Copying the two strings and the ID is enough for an independent clone, since strings are
		/// immutable.
		/// </summary>
		protected PriceUnit(PriceUnit s, System.Collections.Generic.IDictionary<DeepCloneable, DeepCloneable> mapDict) :
			base(s, mapDict)
		{
			m_description = s.m_description;
			m_name = s.m_name;
			m_priceUnitID = s.m_priceUnitID;
	

		}
	}
	#endregion

}
