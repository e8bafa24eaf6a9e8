using System;
using System.IO;
using System.Xml;
using SanitaryBrowser;
using Xunit;

namespace Program.Tests.SanitaryBrowser
{
	/// <summary>
	/// The XML validator's repairs of a DRAMETRO file by its schema (DrametroXmlValidatorForm): the cleaner strips
	/// only what the schema does not allow, the orderer puts children in the schema's order. The schema uses named
	/// types, a model group, an attribute reference and a derived type declared before its base.
	/// </summary>
	public class SanitaryXmlCleaningTests : IDisposable
	{
		private const string Schema =
			"<xs:schema xmlns:xs=\"http://www.w3.org/2001/XMLSchema\">" +
			"<xs:attribute name=\"lang\" type=\"xs:string\"/>" +
			"<xs:group name=\"PriceGroup\"><xs:sequence><xs:element name=\"Price\" type=\"xs:string\" minOccurs=\"0\"/></xs:sequence></xs:group>" +
			"<xs:element name=\"VAR\" type=\"VarType\"/>" +
			"<xs:complexType name=\"VarType\"><xs:sequence><xs:element name=\"Article\" type=\"ArticleType\" maxOccurs=\"unbounded\"/></xs:sequence></xs:complexType>" +
			"<xs:complexType name=\"ArticleType\"><xs:complexContent><xs:extension base=\"BaseArticle\"><xs:sequence>" +
			"<xs:group ref=\"PriceGroup\"/></xs:sequence><xs:attribute ref=\"lang\"/></xs:extension></xs:complexContent></xs:complexType>" +
			"<xs:complexType name=\"BaseArticle\"><xs:sequence><xs:element name=\"Id\" type=\"xs:string\"/><xs:element name=\"Name\" type=\"xs:string\" minOccurs=\"0\"/></xs:sequence></xs:complexType>" +
			"</xs:schema>";

		private readonly string schemaFile = Path.Combine(Path.GetTempPath(), "SanitaryXmlCleaning_" + Guid.NewGuid().ToString("N") + ".xsd");

		public SanitaryXmlCleaningTests()
		{
			File.WriteAllText(schemaFile, Schema);
		}

		public void Dispose()
		{
			File.Delete(schemaFile);
		}

		[Fact]
		public void TheCleanerKeepsWhatTheSchemaAllows()
		{
			var document = new XmlDocument();
			document.LoadXml("<VAR><Article lang=\"de\" color=\"red\"><Id>WB600</Id><Name>Basin</Name><Price>120</Price><Unknown/></Article></VAR>");

			new SchemaXmlCleaner(schemaFile, validateFirst: false, removeUnknownElements: true, removeUnknownAttributes: true, removeEmptyElements: true).CleanDocument(document);

			Assert.Equal("<VAR><Article lang=\"de\"><Id>WB600</Id><Name>Basin</Name><Price>120</Price></Article></VAR>", document.OuterXml);
		}

		[Fact]
		public void TheOrdererPutsInheritedChildrenFirst()
		{
			var document = new XmlDocument();
			document.LoadXml("<VAR><Article><Price>120</Price><Name>Basin</Name><Id>WB600</Id></Article></VAR>");

			new XmlChildOrderer(schemaFile).SortDocument(document);

			Assert.Equal("<VAR><Article><Id>WB600</Id><Name>Basin</Name><Price>120</Price></Article></VAR>", document.OuterXml);
		}
	}
}
