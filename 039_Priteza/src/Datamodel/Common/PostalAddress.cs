using System;
using System.Runtime.Serialization;

namespace Priteza.Datamodel.Common
{
	/// <summary>
	/// Represents a postal address.
	/// </summary>
	[Serializable]
	public class PostalAddress:ISerializable
	{
		private String m_country;
		private String m_state;
		private String m_city;
		private String m_streetAddr;
		/// <summary>
		/// Starts empty rather than null, unlike the other fields.
		/// </summary>
		private String m_zipPostalCode = "";

		// Constructor
		public PostalAddress()
		{
		}

		/// <summary>
		/// Gets/sets the postal address's country.
		/// </summary>
		public String Country
		{
			get
			{
				return m_country;
			}
			set
			{
				m_country = value;
			}
		}

		/// <summary>
		/// Gets/sets the postal address's state.
		/// </summary>
		public String State
		{
			get
			{
				return m_state;
			}
			set
			{
				m_state = value;
			}
		}

		/// <summary>
		/// Gets/sets the postal address's city.
		/// </summary>
		public String City
		{
			get
			{
				return m_city;
			}
			set
			{
				m_city = value;
			}
		}

		/// <summary>
		/// Gets/sets the postal addresses street.
		/// </summary>
		public String StreetAddress
		{
			get
			{
				return m_streetAddr;
			}
			set
			{
				m_streetAddr = value;
			}
		}

		/// <summary>
		/// Gets/sets the postal address's ZIP-Code.
		/// </summary>
		public String ZipPostalCode
		{
			get
			{
				return m_zipPostalCode;
			}
			set
			{
				m_zipPostalCode = value;
			}
		}

		//deserialization
		protected PostalAddress(SerializationInfo info,StreamingContext context)
		{
			m_city = info.GetString("m_city");
			m_country = info.GetString("m_country");
			m_state = info.GetString("m_state");
			m_streetAddr = info.GetString("m_streetAddr");
			m_zipPostalCode = info.GetString("m_zipPostalCode");
		}

		//serialization
		public void GetObjectData(SerializationInfo info,StreamingContext context)
		{
			info.AddValue("m_city",m_city);
			info.AddValue("m_country",m_country);
			info.AddValue("m_state",m_state);
			info.AddValue("m_streetAddr",m_streetAddr);
			info.AddValue("m_zipPostalCode",m_zipPostalCode);
		}
	}
}
