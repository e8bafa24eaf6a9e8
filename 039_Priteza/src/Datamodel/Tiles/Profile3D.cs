/*
 * Holds a 3D profile record: an ID, a name, a description, an image file name and a Data string
 * that starts with a preset value. The serialization constructor and GetObjectData share five key
 * names. DeepCloneHelper creates the clone through a protected copy constructor, which passes
 * mapDict to the DeepCloneable base.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;
using Priteza.Datamodel.Details.Common;

namespace Priteza.Datamodel.Tiles
{
	#region Profile3D
	///<summary>
	/// Profile3D.
	///</summary>
	[System.Serializable]
	public class Profile3D :DeepCloneable, ISerializable
	{

		/// <summary>
		/// This is the only public constructor, so every new profile starts with an ID; the other
		/// fields stay null, except Data.
		/// </summary>
		public Profile3D(uint id)
		{
			m_profile3DID =id;
		}

		uint m_profile3DID;
		///<summary>
		/// Get/Set Profile3DID.
		///</summary>
		///
		public uint Profile3DID
		{
			get{ return m_profile3DID;}
			set{m_profile3DID = value;}
	
		}
		/// <summary>
		/// Each new instance starts with this value. The serialization constructor and the copy
		/// constructor overwrite it with the stored or source value, even when that value is null.
		/// </summary>
		string m_data = "128 91,407 91,382 109,356 98,321 114,283 99,257 133,226 103,199 121,177 104,149 117;0,1,2,3,4,5,6,7,8,9,10,-1";
		///<summary>
		/// Get/Set Data.
		///</summary>
		///
		public string Data
		{
			get{ return m_data;}
			set{m_data = value;}
	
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

        public string ImageFileName
        {
            get { return m_imageFileName; }
            set { m_imageFileName = value; }
        }


		public override string ToString()
		{
			return this.Name;
		}

		#region ISerializable Members

		/// <summary>
		/// Each key read here must match a name written in GetObjectData, or the SerializationInfo
		/// getter throws.
		/// </summary>
		protected Profile3D(SerializationInfo info, StreamingContext context) 
		{

			m_data = info.GetString("m_data");
			m_description = info.GetString("m_description");
            m_imageFileName = info.GetString("m_imageFileName");
			m_name = info.GetString("m_name");
			m_profile3DID = info.GetUInt32("m_profile3DID");

		}

		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("m_data",m_data);
			info.AddValue("m_description",m_description);
            info.AddValue("m_imageFileName", m_imageFileName);
			info.AddValue("m_name",m_name);
			info.AddValue("m_profile3DID",m_profile3DID);
		}
		#endregion
		protected override DeepCloneable DeepCloneHelper(System.Collections.Generic.IDictionary<DeepCloneable, DeepCloneable> mapDict)
		{
			return new Profile3D(this, mapDict);
		}
		
		/// <summary>
		/// All copied fields are value types or immutable strings, so the clone shares no mutable
		/// state with s.
		/// </summary>
		protected Profile3D(Profile3D s, System.Collections.Generic.IDictionary<DeepCloneable, DeepCloneable> mapDict) :
			base(s, mapDict)
		{
			m_data = s.m_data;
			m_description = s.m_description;
            m_imageFileName = s.m_imageFileName;
			m_name = s.m_name;
			m_profile3DID = s.m_profile3DID;

		}
	}
	#endregion
}
