using System;
using System.Drawing;
using System.Collections.Specialized;
using System.Runtime.Serialization;

namespace Priteza.Datamodel.Common
{
	/// <summary>
	/// Represents a personal information.
	/// </summary>
	[Serializable]
	public class PersonalInfo:ISerializable
	{
		private String				m_firstname;
		private String				m_lastname;
		private GenderType			m_gender;
		private DateTime			m_birthDate;
		/// <summary>
		/// Starts with an empty address so the property is never null for a new instance.
		/// </summary>
		private PostalAddress		m_postalAddress = new PostalAddress();
		private String				m_eMail;
		private String				m_webPage;
		private String				m_phoneNumber;
		private String				m_phoneNumber2;
		private String				m_faxNumber;
		private String				m_company;
		private String				m_comment;
		/// <summary>
		/// Photo file names replace the single embedded photo of the older format.
		/// </summary>
		private StringCollection	m_photoFileNames = new StringCollection();
    private Image m_photo;
    /// <summary>
    /// The member names are part of the serialized form, so renaming them breaks stored data.
    /// </summary>
    public enum GenderType { male, femail, unspecified }

		// Constructor
		public PersonalInfo()
		{
		}

		/// <summary>
		/// Gets/sets the first name of the person.
		/// </summary>
		public String FirstName
		{
			get
			{
				return m_firstname;
			}
			set
			{
				m_firstname = value;
			}
		}

		/// <summary>
		/// Gets/sets the last name of the person.
		/// </summary>
		public String LastName
		{
			get
			{
				return m_lastname;
			}
			set
			{
				m_lastname = value;
			}
		}

		/// <summary>
		/// Gets/sets the gender of the person.
		/// </summary>
		public GenderType Gender
		{
			get
			{
				return m_gender;
			}
			set
			{
				m_gender = value;
			}
		}

		/// <summary>
		/// Gets/sets the birthdate of the person.
		/// </summary>
		public DateTime BirthDate
		{
			get
			{
				return m_birthDate;
			}
			set
			{
				m_birthDate = value;
			}
		}

		/// <summary>
		/// Gets/sets the postal address.
		/// </summary>
		public PostalAddress PostalAddress
		{
			get
			{
				return m_postalAddress;
			}
			set
			{
				m_postalAddress = value;
			}
		}

		/// <summary>
		/// Gets/sets the e-mail address.
		/// </summary>
		public String EMail
		{
			get
			{
				return m_eMail;
			}
			set
			{
				m_eMail = value;
			}
		}

		/// <summary>
		/// Gets/sets the url of the personal web page.
		/// </summary>
		public String WebPage
		{
			get
			{
				return m_webPage;
			}
			set
			{
				m_webPage = value;
			}
		}

		/// <summary>
		/// Gets/sets the home phone number.
		/// </summary>
		public String PhoneNumber
		{
			get
			{
				return m_phoneNumber;
			}
			set
			{
				m_phoneNumber = value;
			}
		}

		/// <summary>
		/// Gets/sets the officie's phone number.
		/// </summary>
		public String PhoneNumber2
		{
			get
			{
				return m_phoneNumber2;
			}
			set
			{
				m_phoneNumber2 = value;
			}
		}

		/// <summary>
		/// Gets/sets the fax number.
		/// </summary>
		public String FaxNumber
		{
			get
			{
				return m_faxNumber;
			}
			set
			{
				m_faxNumber = value;
			}
		}

		/// <summary>
		/// Gets/sets the company's name.
		/// </summary>
		public String Company
		{
			get
			{
				return m_company;
			}
			set
			{
				m_company = value;
			}
		}

		/// <summary>
		/// Gets/sets a comment as free text.
		/// </summary>
		public String Comment
		{
			get
			{
				return m_comment;
			}
			set
			{
				m_comment = value;
			}
		}

		/// <summary>
		/// Gets the file names of the photos.
		/// </summary>
		public StringCollection PhotoFileNames
		{
			get
			{
				return m_photoFileNames;
			}
		}

		// deserialize
		protected PersonalInfo(SerializationInfo info,StreamingContext context)
		{
			try
			{
				m_birthDate = info.GetDateTime("m_birthDate");
			}
			catch(Exception e)
			{
				throw e;
			}
			m_comment = info.GetString("m_comment");
			// Company is optional in stored data; when it is missing it becomes an empty string.
			try
			{
				m_company = info.GetString("m_company");
			}
			catch(Exception)
			{
				m_company = "";
			}
			m_eMail = info.GetString("m_eMail");
			m_faxNumber = info.GetString("m_faxNumber");
			m_firstname = info.GetString("m_firstname");
			m_gender = (GenderType)info.GetValue("m_gender",typeof(GenderType));
			m_lastname = info.GetString("m_lastname");
			m_phoneNumber = info.GetString("m_phoneNumber");
			m_phoneNumber2 = info.GetString("m_phoneNumber2");

			//deserialize the photos
			bool bPhotos = false;
			// SerializationInfo has no lookup that returns false, so the entries are scanned to
			// find the optional photo entries.
			foreach(SerializationEntry entry in info)
			{
				if(entry.Name == "m_photos")
				{
					m_photoFileNames = (StringCollection)info.GetValue("m_photos",typeof(StringCollection));
					bPhotos = true;
				}
			}
			// The embedded image is read only from data that has no file name list; GetObjectData
			// never writes it.
			if(!bPhotos)
			{	//no filenames, load the photo
				foreach(SerializationEntry entry in info)
				{
					if(entry.Name == "m_photo")
					{
						m_photo = (Image)info.GetValue("m_photo",typeof(Image));
					}
				}
			}

			// An address stored as null stays null after loading.
			m_postalAddress = (PostalAddress)info.GetValue("m_postalAddress",typeof(PostalAddress));
			m_webPage = info.GetString("m_webPage");
		}

		public Image Photo
		{
			get
			{
				return m_photo;
			}
		}

		// serialization
		public virtual void GetObjectData(SerializationInfo info,StreamingContext context)
		{
			// The entry names must match those read by the deserializing constructor.
			info.AddValue("m_birthDate",m_birthDate);
			info.AddValue("m_comment",m_comment);
			info.AddValue("m_company",m_company);
			info.AddValue("m_eMail",m_eMail);
			info.AddValue("m_faxNumber",m_faxNumber);
			info.AddValue("m_firstname",m_firstname);
			info.AddValue("m_gender",m_gender);
			info.AddValue("m_lastname",m_lastname);
			info.AddValue("m_phoneNumber",m_phoneNumber);
			info.AddValue("m_phoneNumber2",m_phoneNumber2);
			info.AddValue("m_photos",m_photoFileNames);
			info.AddValue("m_postalAddress",m_postalAddress);
			info.AddValue("m_webPage",m_webPage);
		}
	}
}
