/*
 * A plain data record for a fair: ID, name, date, logo and description, all of them settable.
 * Binary serialization writes and reads each field under a key equal to its field name. ToString
 * returns Name, which stays null until set.
 */
using System;
using System.Runtime.Serialization;
using Priteza.Datamodel.Util;

namespace Priteza.Datamodel.Tiles
{
	/// <summary>
	/// A fair is basically a name, a fair ID and a date.
	/// </summary>
	[Serializable]
	public class Fair : ISerializable
	{
        // %%%%%%%%%%%%%%%%%%%%%%% CONSTRUCTORS %%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%#
        #region CONSTRUCTORS
        public Fair()
		{
		}
        #endregion CONSTRUCTORS

        // %%%%%%%%%%%%%%%%%%%%%%%%% FIELD AND PROPERTIES %%%%%%%%%%%%%%%%%%%%%%#
        #region FIELD AND PROPERTIES
		private uint m_fairID;
		private string m_name;
		/// <summary>
		/// Stays at default(DateTime) for a fair built with the parameterless constructor.
		/// </summary>
		private DateTime m_date;
		private string m_logo;
		private string m_description;

		/// <summary>Fair ID.</summary>
		public uint FairID
		{
            get { return m_fairID; }
            set { m_fairID = value; }
		}

		/// <summary>Fair Name.</summary>
		public string Name
		{
            get { return m_name; }
            set { m_name = value; }
		}

		/// <summary>... The date for the fair.</summary>
		public DateTime Date
		{
            get { return m_date; }
            set { m_date = value; }
		}

		public string Logo
		{
            get { return m_logo; }
            set { m_logo = value; }
		}

		public string Description
		{
            get { return m_description; }
            set { m_description = value; }
		}
        #endregion FIELDS

        // %%%%%%%%%%%%%%%%%%%%%%%%%% METHODS %%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%#
		public override string ToString()
		{
			return Name;
		}

        // %%%%%%%%%%%%%%%%%%%%%%% ISerializable Members %%%%%%%%%%%%%%%%%%%%%%#
        #region ISerializable Members

        protected Fair(SerializationInfo info, StreamingContext context) {
              
            // Assign date.
            try {
                 // A missing or unreadable m_date entry is thrown again, so deserialization stops
                 // here before the other fields are read.
                 m_date = info.GetDateTime("m_date");
            } catch(Exception e) { 
                 throw e;
            }
              
              
            // Assign description.
            m_description = info.GetString("m_description");
              
            // Assign fairID.
            m_fairID = info.GetUInt32("m_fairID");
              
            // Assign logo.
            m_logo = info.GetString("m_logo");
              
            // Assign name.
            m_name = info.GetString("m_name");
              
        }

        /// <summary>
        /// The protected constructor requires every key written here. A new field needs both an
        /// AddValue call here and a matching getter call there.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context) 
        {
               
               // Serialize m_date.
               info.AddValue("m_date", m_date);
               
               // Serialize m_description.
               info.AddValue("m_description", m_description);
               
               // Serialize m_fairID.
               info.AddValue("m_fairID", m_fairID);
               
               // Serialize m_logo.
               info.AddValue("m_logo", m_logo);
               
               // Serialize m_name.
               info.AddValue("m_name", m_name);
               
           }
           #endregion

    }
} // namespace Priteza.Datamodel.Tiles
