using System;

namespace Priteza.Datamodel.Common
{
	/// <summary>
	/// Represents a user.
	/// </summary>
	public class User
	{
		private String				m_userID;
		private PersonalInfo m_personalInfo;
		private String				m_login;
		/// <summary>
		/// Stored in memory as the plain string that was assigned.
		/// </summary>
		private String				m_password;

		// Constructor
		public User(String UserID)
		{
			m_userID = UserID;
		}

		/// <summary>
		/// Gets the user ID. (Read-Only)
		/// </summary>
		public String UserID
		{
			get
			{
				return m_userID;
			}
		}

		/// <summary>
		/// Gets/sets the personal info.
		/// </summary>
		public PersonalInfo PersonalInfo
		{
			get
			{
				return m_personalInfo;
			}
			set
			{
				m_personalInfo = value;
			}
		}

		/// <summary>
		/// Gets/sets the login string.
		/// </summary>
		public String Login
		{
			get
			{
				return m_login;
			}
			set
			{
				m_login = value;
			}
		}

		/// <summary>
		/// Gets/sets the password.
		/// </summary>
		public String Password
		{
			get
			{
				return m_password;
			}
			set
			{
				m_password = value;
			}
		}
	}
}
