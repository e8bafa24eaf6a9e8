/*
 * Writes a Drametro catalogue of two picture-less articles into a temporary folder, points the
 * catalogue managers at it, picks the "TST" database and runs the exporter, then reads the
 * generated index page. The exporter is reached through reflection, and the test passes only if
 * both article IDs appear in the index.
 */
using System;
using System.IO;
using System.Linq;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Drametro;
using SanitaryBrowser;
using Xunit;

namespace Program.Tests.SanitaryBrowser
{
	/// <summary>
	/// The HTML catalogue export (SanitaryCatalogExporter, internal to the module) of a catalogue the test writes where
	/// the catalogue manager scans: articles without a picture still get their cells, and the export goes to the end.
	/// </summary>
	[Collection(FrameworkCollection.Name)]
	public class SanitaryCatalogExportTests : IDisposable
	{
		/// <summary>
		/// Unique per test instance, so runs never share files; Dispose removes the whole tree
		/// recursively.
		/// </summary>
		private readonly string root = Path.Combine(Path.GetTempPath(), "SaniCatalog_" + Guid.NewGuid().ToString("N"));

		public void Dispose()
		{
			Directory.Delete(root, true);
		}

		[Fact]
		public void ArticlesWithoutPictureStillReachTheCatalogue()
		{
			Directory.CreateDirectory(Path.Combine(root, "TST"));
			string articles = "";
			// Each article's Objekt_REFS is empty, so no article refers to a picture.
			foreach (string id in new[] { "WB600", "WC400" })
				articles += "<Objekt ObjektTyp=\"MF\" Objekt_ID=\"" + id + "\"><Bezeichnung><Text Sprache=\"de\">Article " + id + "</Text></Bezeichnung><Objekt_REFS/></Objekt>";
			File.WriteAllText(Path.Combine(root, "TST", "TST_Var.xml"), "<VAR><Hersteller><Hersteller_ID>TST</Hersteller_ID><Name>Brand TST</Name></Hersteller><Objekte>" + articles + "</Objekte></VAR>");
			File.WriteAllText(Path.Combine(root, "TST", "TST_Geo.xml"), "<GEO/>");
			DrametroDBManager.Initialise(root);
			global::Priteza.Framework.DB.Sani.SaniDBManager.InitialiseEmpty("English");
			global::Priteza.Framework.DB.IDM.IDMDbManager.Initialise(root, "English");
			// GetDatabases(false) asks for the unfiltered list, and Single fails if "TST" is
			// absent or appears more than once.
			ISanitaryDatabase catalogue = SanitaryDataAccess.Instance.GetDatabases(false).Single(d => d.BrandID == "TST");

			// Passing true to GetType makes a missing or renamed type throw at once; the static
			// method is invoked with a null target.
			Type exporter = typeof(SanitaryDataAccess).Assembly.GetType("SanitaryBrowser.SanitaryCatalogExporter", true);
			exporter.GetMethod("ExportDatabase").Invoke(null, new object[] { catalogue, null, Path.Combine(root, "catalogue.html") });

			// Given "catalogue.html" as the target, the export is expected to write its index into
			// a "catalogue" folder beside it.
			string index = File.ReadAllText(Path.Combine(root, "catalogue", "index.html"));
			Assert.Contains("WB600", index);
			Assert.Contains("WC400", index);
		}
	}
}
