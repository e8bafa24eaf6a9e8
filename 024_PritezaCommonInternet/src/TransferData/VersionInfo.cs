/*
 * Describes one versioned component by its name, translated name, ID, Version and component type,
 * and is marked serializable with plain get/set properties.
 */
using System;

namespace Priteza.CommonInternet.TransferData
{
	[Serializable()]
	public class VersionInfo
	{
		/// <summary>
		/// Sets every field except TranslatedName, which stays null until it is assigned.
		/// </summary>
		public VersionInfo( string name, Version version, VersionType type ,string id)
		{
			
			m_name=name;
			m_version=version;
			m_type=type;
			m_id=id;
		}
		/// <summary>
		/// Leaves every string and the Version null.
		/// </summary>
		public VersionInfo(  )
		{
			
		}
		private string m_name;
		private string m_translatedName;
		private string m_id;
		private Version m_version;
		private VersionType m_type;

		public string Name
		{
			get { return m_name; }
			set { m_name = value; }
		}

		public string TranslatedName
		{
			get { return m_translatedName; }
			set { m_translatedName = value; }
		}

		public string ID
		{
			get { return m_id; }
			set { m_id = value; }
		}

		public Version Version
		{
			get { return m_version; }
			set { m_version = value; }
		}

		public VersionType Type
		{
			get { return m_type; }
			set { m_type = value; }
		}
	}
}
