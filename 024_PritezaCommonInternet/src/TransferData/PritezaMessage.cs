/*
 * Defines a message record passed between client and server, plus the enumeration of its kinds.
 * PritezaMessage holds header, body, read and deletion flags, date, language and translation
 * settings, priority and an optional list of update items. It controls its own serialization
 * through ISerializable. GetObjectData writes each field under a key equal to the field name, and
 * the protected constructor reads the same keys back, so the two lists must change together. Two
 * keys may be missing from older data and fall back to defaults instead of failing.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Priteza.CommonInternet.TransferData
{
	[Serializable()]
	public class PritezaMessage:ISerializable
	{
		#region Members

		/// <summary>
		/// These initial values apply only to objects made by the public constructors, because the
		/// serialization constructor overwrites every field with the stored value.
		/// </summary>
		private uint m_messageID;
		private string m_header;
		private string m_body;
		private MessageBodyType m_bodyType=MessageBodyType.Html;
		private PritezaMessageType m_type=PritezaMessageType.PublicAnnouncement;
		private bool m_isRead=false;
		private bool m_isDeleted=false;
		private bool m_visible=true;
		private bool m_receiveStatusOfIsRead=false;
		private DateTime m_date;
		private bool m_requireTranslation=false;
		private string m_lenguageID;
        private bool m_highPriority = false;
		private int m_countDaysWaitForTranslation=0;
		/// <summary>
		/// Stays null until it is assigned, since no constructor creates a list, so readers of
		/// UpdateItems must handle null.
		/// </summary>
		private List<UpdateItem> m_updateItems=null;
		/// <summary>
		/// New objects report version 2, while the serialization constructor sets 1 when the stored
		/// data has no version entry.
		/// </summary>
		private int m_serializationVersion=2;
		#endregion

		#region .ctor

		public PritezaMessage()
		{
			
		}

		/// <summary>
		/// Sets only the ID, header and body; for example, the body type stays Html and the type
		/// stays PublicAnnouncement.
		/// </summary>
		public PritezaMessage(uint messageID,string header,string body)
		{
			m_messageID=messageID;
			m_header=header;
			m_body=body;
			
		}
		#endregion

		#region Properties
		public uint MessageID
		{
			get { return m_messageID; }
			set { m_messageID = value; }
		}

		public string Header
		{
			get { return m_header; }
			set { m_header = value; }
		}

		public string Body
		{
			get { return m_body; }
			set { m_body = value; }
		}

		public MessageBodyType BodyType
		{
			get { return m_bodyType; }
			set { m_bodyType = value; }
		}

		public PritezaMessageType Type
		{
			get { return m_type; }
			set { m_type = value; }
		}

		public bool IsRead
		{
			get { return m_isRead; }
			set { m_isRead = value; }
		}

		public bool IsDeleted
		{
			get { return m_isDeleted; }
			set { m_isDeleted = value; }
		}
		
		public bool ReceiveStatusOfIsRead
		{
			get { return m_receiveStatusOfIsRead; }
			set { m_receiveStatusOfIsRead = value; }
		}

		public DateTime Date
		{
			get { return m_date; }
			set { m_date = value; }
		}

		public bool RequireTranslation
		{
			get { return m_requireTranslation; }
			set { m_requireTranslation = value; }
		}

		public string LenguageID
		{
			get { return m_lenguageID; }
			set { m_lenguageID = value; }
		}

        public bool HighPriority
        {
            get { return m_highPriority; }
            set { m_highPriority = value; }
        }

		public bool Visible
		{
			get { return m_visible; }
			set { m_visible = value; }
		}

		public int CountDaysWaitForTranslation
		{
			get { return m_countDaysWaitForTranslation; }
			set { m_countDaysWaitForTranslation = value; }
		}

		/// <summary>
		/// Returns the stored list itself, so changes a caller makes to it are seen by this message
		/// and by its next serialization.
		/// </summary>
		public List<UpdateItem> UpdateItems
		{
			get { return m_updateItems; }
			set { m_updateItems = value; }
			
		}

		public int SerializationVersion
		{
			get { return m_serializationVersion; }
            set { m_serializationVersion= value; }
			
		}

		#endregion
	
		#region For serilazation support
		/// <summary>
		/// Reads values by key rather than by position, so the write order in GetObjectData does
		/// not matter. Each Get call outside a try throws SerializationException when its key is
		/// missing.
		/// </summary>
		protected PritezaMessage(SerializationInfo info,StreamingContext context)
		{
			
			m_messageID=info.GetUInt32("m_messageID");
			m_header=info.GetString("m_header");
			m_body=info.GetString("m_body");
			m_isRead=info.GetBoolean("m_isRead");
			m_receiveStatusOfIsRead=info.GetBoolean("m_receiveStatusOfIsRead");
			// Date, type and body type come back through GetValue and a cast, which matches the
			// boxed values written by AddValue.
			m_date=(DateTime)info.GetValue("m_date",typeof(DateTime));
			m_type=(PritezaMessageType)info.GetValue("m_type",typeof(PritezaMessageType));
			m_bodyType=(MessageBodyType)info.GetValue("m_bodyType",typeof(MessageBodyType));
			m_lenguageID=info.GetString("m_lenguageID");
			m_requireTranslation=info.GetBoolean("m_requireTranslation");
            m_highPriority = info.GetBoolean("m_highPriority");
			m_countDaysWaitForTranslation=info.GetInt32("m_countDaysWaitForTranslation");;
			m_updateItems=(List<UpdateItem> )info.GetValue("m_updateItems",typeof(List<UpdateItem>));
			m_visible=info.GetBoolean("m_visible");
			// Data written without this key is treated as version 1 instead of failing.
			try
			{
				m_serializationVersion=info.GetInt32("m_serializationVersion");;
			}
			catch(SerializationException )
			{
				m_serializationVersion=1;
			}

			// A missing deletion flag reads as not deleted.
			try
			{
				m_isDeleted=info.GetBoolean("m_isDeleted");
			}
			catch(SerializationException)
			{
				m_isDeleted=false;
			}
        }

		/// <summary>
		/// Writes the current version value, so an object read from data without a version key is
		/// written back as version 1. The method is virtual so a derived class can add its own
		/// entries.
		/// </summary>
		public virtual void GetObjectData(SerializationInfo info,StreamingContext context)
		{
			info.AddValue("m_messageID",m_messageID);
			info.AddValue("m_header",m_header);
			info.AddValue("m_body",m_body);
			info.AddValue("m_bodyType",m_bodyType);
			info.AddValue("m_type",m_type);
			info.AddValue("m_isRead",m_isRead);
			info.AddValue("m_isDeleted",m_isDeleted);
			info.AddValue("m_receiveStatusOfIsRead",m_receiveStatusOfIsRead);
			info.AddValue("m_date",m_date);
			info.AddValue("m_lenguageID",m_lenguageID);
			info.AddValue("m_requireTranslation",m_requireTranslation);
            info.AddValue("m_highPriority", m_highPriority);
			info.AddValue("m_countDaysWaitForTranslation",m_countDaysWaitForTranslation);
			info.AddValue("m_updateItems",m_updateItems);
			info.AddValue("m_visible",m_visible);
			info.AddValue("m_serializationVersion",m_serializationVersion);
			
		}
		#endregion

	}

	/// <summary>
	/// Enumerator that identify the type of the messages.
	/// </summary>
	public enum PritezaMessageType
	{
		/// <summary>
		/// Sent to all Priteza customers.
		/// </summary>
		PublicAnnouncement=1,
		
		/// <summary>
		/// Send when a new Photo Tuning version is available.
		/// </summary>
		NewProgramUpdate=2,
		
		/// <summary>
		/// Sent when a new Sanitary version is available.
		/// </summary>
		NewSanitaryUpdate=3,
		
		/// <summary>
		/// Sent when a new sanitary/tile/material version is available.
		/// </summary>
		NewTileSaniUpdate=4,
		
		/// <summary>
		/// Has no description of its own; like the other members, it is stored with a message
		/// through m_type.
		/// </summary>
		PrivateMessage=5,
		
		/// <summary>
		/// Client part is deprecated.
		/// </summary>
		ServiceMessage=6,

		/// <summary>
		/// Sent when a new registration information for concrete dongle is available.
		/// </summary>
		SysRegistrationInfo=0x7,

		/// <summary>
		/// Sent when a support is stop for concrete user. 
		/// </summary>
		SysSupportStopped=0x0008,

		/// <summary>
		/// Sent when a new material informaion new materials or maps or textures are available.
		/// </summary>
		NewMaterialUpdate=20,

		/// <summary>
		/// Sent about a PriteZa project; the message center does not list these.
		/// </summary>
		PritezaProject=9,

	}
}
