/*
 * One entry of the required-database list, read and written as four XML child elements in a fixed
 * order.
 */
using Priteza.CommonInternet.TransferData;
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Version = Priteza.CommonInternet.TransferData.Version;

namespace Priteza.MiroTo.Tools
{
	public class RequiredDatabaseItem : IXmlSerializable
	{
		public string DatabaseName { get; set; }

		public string BrandID { get; set; }

		public Version Version { get; set; }

		public VersionType DatabaseType { get; set; }

		public XmlSchema GetSchema()
		{
			return null;
		}

		public void ReadXml(XmlReader reader)
		{
			// Elements must come in order: DatabaseName, BrandID, Version, DatabaseType. An empty
			// element leaves every property at its default.
			reader.MoveToContent();
			bool isEmptyElement = reader.IsEmptyElement;
			reader.ReadStartElement();
			if (!isEmptyElement)
			{
				DatabaseName = reader.ReadElementString("DatabaseName");
				BrandID = reader.ReadElementString("BrandID");
				Version = new Version(reader.ReadElementString("Version"));
				// The type name is matched ignoring case; a name outside VersionType throws.
				DatabaseType = (VersionType)Enum.Parse(typeof(VersionType), reader.ReadElementString("DatabaseType"), ignoreCase: true);
				reader.ReadEndElement();
			}
		}

		public void WriteXml(XmlWriter writer)
		{
			writer.WriteElementString("DatabaseName", DatabaseName);
			writer.WriteElementString("BrandID", BrandID);
			writer.WriteElementString("Version", Version == null ? null : Version.ToString());
			writer.WriteElementString("DatabaseType", DatabaseType.ToString());
		}
	}
}
