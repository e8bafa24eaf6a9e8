/*
 * Writes two brand catalogues, "TST" and "HID", into a temporary folder, lists "HID" in the
 * Drametro configuration setting, and adds favourite sets for "TST", "HID" and "GONE". "GONE" has
 * no catalogue folder. The constructor changes shared framework state (a setting and the
 * favourites), and Dispose puts both back. The tests then read the filtered and unfiltered
 * catalogue lists, import a tab-separated price file and build the brand tree from that state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Drametro;
using Priteza.Datamodel.Sanitary.Sets;
using Priteza.Framework;
using SanitaryBrowser;
using Xunit;

namespace Program.Tests.SanitaryBrowser
{
	/// <summary>
	/// The browser's catalogue list (SanitaryDataAccess, filtered by SanitaryFilter), its brand tree and its price
	/// list import, on XML catalogues the test writes where the catalogue manager scans: a hidden brand and a favourite
	/// brand without a catalogue are left out.
	/// </summary>
	[Collection(FrameworkCollection.Name)]
	public class SanitaryCatalogueTests : IDisposable
	{
		private readonly string root = Path.Combine(Path.GetTempPath(), "SaniBrands_" + Guid.NewGuid().ToString("N"));
		private readonly List<SanitarySet> sets = new List<SanitarySet>();
		/// <summary>
		/// Holds the configuration value from before the test, so that Dispose can restore it.
		/// </summary>
		private readonly string hidden;

		public SanitaryCatalogueTests()
		{
			foreach (string brand in new[] { "TST", "HID" })
			{
				Directory.CreateDirectory(Path.Combine(root, brand));
				File.WriteAllText(Path.Combine(root, brand, brand + "_Var.xml"),
					"<VAR><Hersteller><Hersteller_ID>" + brand + "</Hersteller_ID><Name>Brand " + brand + "</Name></Hersteller></VAR>");
				File.WriteAllText(Path.Combine(root, brand, brand + "_Geo.xml"), "<GEO/>");
			}
			DrametroDBManager.Initialise(root);
			global::Priteza.Framework.DB.Sani.SaniDBManager.InitialiseEmpty("English");
			global::Priteza.Framework.DB.IDM.IDMDbManager.Initialise(root, "English");
			hidden = Get.PritezaSettings.DrametroDBConfiguration;
			Get.PritezaSettings.DrametroDBConfiguration = "HID;";
			// "GONE" gets a favourite set but no folder, so it is a favourite brand without a
			// catalogue.
			foreach (string brand in new[] { "TST", "HID", "GONE" })
			{
				var set = new SanitarySet("Set " + brand, brand, "Series", new Version(1, 0)) { FileName = "Set" + brand };
				Get.SaniSelector.FavoriteSets.AddToFavorites(set);
				sets.Add(set);
			}
		}

		public void Dispose()
		{
			// Every added set is removed, so the favourites do not carry over into other tests of
			// the collection.
			sets.ForEach(s => Get.SaniSelector.FavoriteSets.RemoveFromFavorites(s));
			Get.PritezaSettings.DrametroDBConfiguration = hidden;
			Directory.Delete(root, true);
		}

		[Fact]
		public void TheCatalogueListLeavesOutHiddenBrands()
		{
			// true asks for the filtered list and false for the unfiltered one, so "HID" is
			// filtered out rather than unloaded.
			List<ISanitaryDatabase> databases = SanitaryDataAccess.Instance.GetDatabases(true);
			Assert.Contains(databases, d => d.BrandID == "TST" && d.DatabaseType == SanitaryDatabaseTypes.Drametro);
			Assert.DoesNotContain(databases, d => d.BrandID == "HID");
			Assert.Contains(SanitaryDataAccess.Instance.GetDatabases(false), d => d.BrandID == "HID");
		}

		[Fact]
		public void ImportedPricesReachTheirCatalogueByOrderNumberOrObjectId()
		{
			string file = Path.Combine(root, "prices.csv");
			// Tab-separated with a header row, written as UTF-16. Row 7 carries an order number,
			// row 8 has none, row 9 has a price of "n/a", and "NODB" has no catalogue.
			File.WriteAllLines(file, new[]
			{
				"BrandID\tObjectID\tOrder Number\tPrice\tEAN",
				"TST\t7\tWB-600\t12.5\t4001",
				"TST\t8\t\t99\t",
				"TST\t9\tWB-700\tn/a\t",
				"NODB\t1\tX-1\t5\t",
			}, System.Text.Encoding.Unicode);

			DrametroPriceCsv.ImportPrices(file);

			var catalogue = (DrametroDBXml)DrametroDBManager.Instance["TST"];
			Assert.Equal(12.5, catalogue.GetPriceByOrdernumber("WB-600"));
			// Row 8 has no order number, so its price of 99 is found under its object ID "8"
			// instead.
			Assert.Equal(99.0, catalogue.GetPriceByOrdernumber("8"));
			// The "n/a" price leaves no cache entry for "WB-700"; the "NODB" row does not make the
			// import fail.
			Assert.False(catalogue.PricesCache.ContainsKey("WB-700"));
		}

		[Fact]
		public void TheBrandTreeShowsTheFavouriteBrandsThatHaveACatalogue()
		{
			Type type = typeof(SanitaryDataAccess).Assembly.GetType("SanitaryBrowser.SanitaryBrandTreeView", true);
			// The tree view type is not public, so it is created through reflection with nonPublic
			// set to true.
			using (TreeView tree = (TreeView)Activator.CreateInstance(type, true))
			{
				// ShowObjectSetPanel is set before RebuildTree, so the rebuild sees it.
				type.GetProperty("ShowObjectSetPanel").SetValue(tree, true);
				type.GetMethod("RebuildTree").Invoke(tree, null);

				TreeNode all = tree.Nodes.Cast<TreeNode>().Single();
				Assert.Equal(FrameworkStrings.ALL_BRANDS, all.Text);
				// Of the three favourite brands, "HID" is hidden and "GONE" has no catalogue,
				// which leaves only "Brand TST" under the single root.
				Assert.Equal(new[] { "Brand TST" }, all.Nodes.Cast<TreeNode>().Select(n => n.Text));
				Assert.Equal("TST", ((FavoriteSanitaryBrand)all.Nodes[0].Tag).BrandID);
			}
		}
	}
}
