/*
 * Holds a standard record (an ID, a name and a type string) and serializes it through
 * GetObjectData and a protected SerializationInfo constructor that share three key names. Unlike
 * PriceGroup, PriceUnit and Profile3D, it has no deep-clone support and no constructor that takes
 * an ID.
 */
using System;
using System.Runtime.Serialization;

namespace Priteza.Datamodel.Tiles
{
	#region Standard
	///<summary>
	/// Standard.
	///</summary>
	[System.Serializable]
	public class Standard :  ISerializable
	{
		private uint m_standardID;
		///<summary>
		/// Get/Set StandardID.
		///</summary>
		///
		public uint StandardID
		{
			get{ return m_standardID;}
			set{m_standardID = value;}
	
		}
		private string m_name;
		///<summary>
		/// Get/Set Name.
		///</summary>
		///
		public string Name
		{
			get{ return m_name;}
			set{m_name = value;}
	
		}
		private string m_standardType;
		///<summary>
		/// Get/Set StandardType.
		///</summary>
		///
		public string StandardType
		{
			get{ return m_standardType;}
			set{m_standardType = value;}
	
		}

		public Standard()
		{

		}



		public override string ToString()
		{
			return this.Name;
		}
		#region ISerializable Members

		/// <summary>
		/// Each key read here must match a name written in GetObjectData, since a missing key makes
		/// the SerializationInfo getter throw.
		/// </summary>
		protected Standard(SerializationInfo info, StreamingContext context) 
		{

			m_name = info.GetString("m_name");
			m_standardID = info.GetUInt32("m_standardID");
			m_standardType = info.GetString("m_standardType");

		}

		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("m_name",m_name);
			info.AddValue("m_standardID",m_standardID);
			info.AddValue("m_standardType",m_standardType);

		}
		#endregion
	
	}
	#endregion
}
