/*
 * Holds a style record (ID, name, description and image file name), marked [Serializable].
 * GetObjectData and a protected SerializationInfo constructor use the field names as keys.
 */
using System;
using System.Runtime.Serialization;

namespace Priteza.Datamodel.Tiles
{
	#region Style
	///<summary>
	/// Style.
	///</summary>
	[System.Serializable]
	public class Style
	{

		public Style()
		{

		}
		/// <summary>
		/// Sets only the ID; the string fields stay null until they are assigned.
		/// </summary>
		public Style(uint id)
		{
			m_styleID = id;
		}

		uint m_styleID;
		///<summary>
		/// Get/Set StyleID.
		///</summary>
		///
		public uint StyleID
		{
			get{ return m_styleID;}
			set{m_styleID = value;}
	
		}
		string m_name;
		///<summary>
		/// Get/Set Name.
		///</summary>
		///
		public string Name
		{
			get{ return m_name;}
			set{m_name = value;}
	
		}
		string m_description;
		///<summary>
		/// Get/Set Description.
		///</summary>
		///
		public string Description
		{
			get{ return m_description;}
			set{m_description = value;}
	
		}
		string m_imageFileName;
		///<summary>
		/// Get/Set ImageFileName.
		///</summary>
		///
		public string ImageFileName
		{
			get{ return m_imageFileName;}
			set{m_imageFileName = value;}
	
		}

		
		public override string ToString()
		{
			// Returns null when Name has not been set.
			return this.Name;
		}
		#region ISerializable Members

		/// <summary>
		/// Each key read here must match a name written in GetObjectData, or the SerializationInfo
		/// getter throws.
		/// </summary>
		protected Style(SerializationInfo info, StreamingContext context) 
		{

			m_description = info.GetString("m_description");
			m_imageFileName = info.GetString("m_imageFileName");
			m_name = info.GetString("m_name");
			m_styleID = info.GetUInt32("m_styleID");

		}

		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("m_description",m_description);
			info.AddValue("m_imageFileName",m_imageFileName);
			info.AddValue("m_name",m_name);
			info.AddValue("m_styleID",m_styleID);
		
		}
		#endregion
	}
	#endregion
}
