/*
 * Holds a tile group's ID, price group code, image file name, an Info object and one more code,
 * all freely settable, and serializes them as five named entries. The default constructor leaves
 * the strings and Info null and the ID at zero.
 */
using System;
using System.Runtime.Serialization;


namespace Priteza.Datamodel.Tiles
{
	/// <summary>
	/// Summary description for TileGroup.
	/// </summary>
	[Serializable]
	public class TileGroup : ISerializable
	{
		#region fields
		private uint m_tileGroupID;
		string m_priceGroupCode;
		string m_tileGroupBNR;
		string m_imageFileName;
		Info m_info;
		#endregion

		#region constructors
		public TileGroup()
		{
		}

		#endregion

		#region properties
		
		public uint TileGroupID
		{
			get{return m_tileGroupID;}
			set{m_tileGroupID=value;}
		}
		public string PriceGroupCode
		{
			get{return m_priceGroupCode;}
			set{m_priceGroupCode=value;}
		}
		public string TileGroupBNR
		{
			get{return m_tileGroupBNR;}
			set{m_tileGroupBNR=value;}
		}
		public string ImageFileName
		{
			get{return m_imageFileName;}
			set{m_imageFileName=value;}
		}
		public Info Info
		{
			get{return m_info;}
			set{m_info=value;}
		}
		
		#endregion

		#region serialization
		// Deserialization Constructor
		protected TileGroup( SerializationInfo info,StreamingContext context ) 
		{
			// All five keys must be present or deserialization throws. m_info is read back as an
			// Info object, so Info must itself be serializable.
			m_imageFileName = info.GetString("m_imageFileName");
			m_priceGroupCode = info.GetString("m_priceGroupCode");
			m_tileGroupBNR = info.GetString("m_tileGroupBNR");
			m_tileGroupID = info.GetUInt32("m_tileGroupID");
			m_info = (Info)info.GetValue("m_info",typeof(Info));
		}
		public virtual void GetObjectData(SerializationInfo info,StreamingContext context)
		{
			info.AddValue("m_imageFileName",m_imageFileName);
			info.AddValue("m_priceGroupCode",m_priceGroupCode);
			info.AddValue("m_tileGroupBNR",m_tileGroupBNR);
			info.AddValue("m_tileGroupID",m_tileGroupID);
			info.AddValue("m_info",m_info);
		}
		#endregion


	}
}
