/*
 * Tests the grout catalogue end to end against a new SQLite file. The constructor creates the
 * tables and one brand row with raw SQL. It then opens a GroutSQLiteDBAdapter on that file and
 * hands it to the shared Get.GroutDBManager, so the tests reach the rows only through the manager.
 * Dispose closes the manager's connection and clears the SQLite connection pools before it deletes
 * the file, so no pooled connection still holds the file at that point.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using Priteza.Datamodel.Materials;
using Priteza.Framework;
using Priteza.Framework.DB.Grout;
using Xunit;

namespace Program.Tests.PritezaFramework
{
	/// <summary>
	/// The grout catalogue on a SQLite file the test makes, reached as the framework reaches it:
	/// GroutSQLiteDBAdapter behind Get.GroutDBManager.
	/// </summary>
	[Collection(FrameworkCollection.Name)]
	public class GroutSQLiteAdapterTests : IDisposable
	{
		/// <summary>
		/// The name carries a fresh GUID in "N" form (32 hex digits, no dashes). xUnit builds a new
		/// instance for every test, so every test gets its own empty database.
		/// </summary>
		private readonly string m_file = Path.Combine(Path.GetTempPath(), "grouts-" + Guid.NewGuid().ToString("N") + ".db");

		public GroutSQLiteAdapterTests()
		{
			// This connection only builds the schema and the brand row. It is disposed before the
			// adapter opens its own connection to the same file.
			using (SQLiteConnection connection = new SQLiteConnection("URI=file:" + m_file, true))
			{
				connection.Open();
				SQLiteCommand command = connection.CreateCommand();
				// Order is bracketed because ORDER is an SQL keyword, and the brand row leaves it
				// NULL. ProductPacking has no key, so one grout can hold several packing rows.
				command.CommandText =
					"CREATE TABLE Brand (BrandID INTEGER PRIMARY KEY, Name TEXT, Url TEXT, Usable INTEGER, [Order] INTEGER);" +
					"CREATE TABLE ProductSeries (ProductSeriesID INTEGER PRIMARY KEY, BrandID INTEGER, Name TEXT, JointWidthMin DECIMAL, JointWidthMax DECIMAL, Indoor INTEGER, Outdoor INTEGER);" +
					"CREATE TABLE Color (ColorID INTEGER PRIMARY KEY, Name TEXT, RGB TEXT);" +
					"CREATE TABLE Product (ProductID INTEGER PRIMARY KEY, ProductSeriesID INTEGER, ColorID INTEGER);" +
					"CREATE TABLE ProductPacking (ProductID INTEGER, OrderNumber TEXT, Price DECIMAL, PriceUnit INTEGER, KgPerPacking DECIMAL);" +
					"CREATE TABLE TranslationColor (ColorID INTEGER, LanguageID TEXT, TranslationText TEXT);" +
					"INSERT INTO Brand VALUES (7, 'Mapei', 'http://mapei', 1, NULL);";
				command.ExecuteNonQuery();
			}
			GroutSQLiteDBAdapter adapter = new GroutSQLiteDBAdapter();
			adapter.CreateConnection(m_file);
			// From here until Dispose, every manager call goes through this adapter.
			Get.GroutDBManager.InitializeAdapter(adapter);
		}

		public void Dispose()
		{
			Get.GroutDBManager.CloseConnection();
			SQLiteConnection.ClearAllPools();
			File.Delete(m_file);
		}

		[Fact]
		public void InsertedProductColourAndGroutAreReadBackWithTheirFirstPacking()
		{
			GroutDBManager manager = Get.GroutDBManager;
			GroutBrand brand = manager.GetBrands().Single();
			Assert.Equal("Mapei", brand.Name);
			// The NULL in the Order column is read back as -1.
			Assert.Equal(-1, brand.Order);

			// The apostrophe in the name checks that text values reach SQL intact. InsertProduct
			// returns the new series id as a long, which InsertGrout and GetGroutID take.
			long seriesID = manager.InsertProduct(new GroutProduct(0) { Brand = brand, Name = "Ultracolor O'Plus", JointWidthMin = 2, JointWidthMax = 20, Indoor = true, Outdoor = false });
			int colorID = manager.InsertColor("Anthracite", "3A3B3C");
			// The colour lookup ignores the case of the hex RGB: the stored "3A3B3C" is found by
			// "3a3b3c". A name with an unknown RGB gives 0, not an exception.
			Assert.Equal(colorID, manager.GetColorID("Anthracite", "3a3b3c"));
			Assert.Equal(0, manager.GetColorID("Anthracite", "000000"));
			int groutID = manager.InsertGrout((uint)colorID, seriesID);
			Assert.Equal(groutID, manager.GetGroutID((uint)colorID, seriesID));
			// Two packings are stored for the grout, and the second leaves PriceUnit at its
			// default.
			manager.UpdateGroutPacking((uint)groutID, new List<GroutPacking> { new GroutPacking("A-5") { Price = 12.5f, PriceUnit = 1, KgPerPacking = 5 }, new GroutPacking("A-2") { Price = 6, KgPerPacking = 2 } });

			GroutProduct series = manager.GetProducts(brand).Single();
			Assert.Equal("Ultracolor O'Plus", series.Name);
			Assert.True(series.Indoor);
			Assert.False(series.Outdoor);
			Assert.Equal(20, series.JointWidthMax);

			Grout grout = manager.GetGroutByID((uint)groutID);
			Assert.Equal("Anthracite", grout.ColorName);
			Assert.Equal(Color.FromArgb(0x3A, 0x3B, 0x3C), grout.RGB);
			// GetGroutByID fills the order number and weight from the first packing stored, "A-5",
			// not from the later "A-2".
			Assert.Equal("A-5", grout.OrderNnumber);
			Assert.Equal(5f, grout.KgPerPacking);
			Assert.Equal("Ultracolor O'Plus", grout.GroutProduct.Name);
			// GetGroutsWithPackings yields one entry per packing, so the single grout with two
			// packings counts as 2.
			Assert.Equal(2, manager.GetGroutsWithPackings(series).Count);
			// An unknown id gives a grout whose GroutID is 0 rather than null.
			Assert.Equal(0u, manager.GetGroutByID(999).GroutID);
		}

		[Fact]
		public void ProductSavedUnderACommaDecimalCultureComesWithTheGroutFoundByColour()
		{
			GroutDBManager manager = Get.GroutDBManager;
			CultureInfo culture = CultureInfo.CurrentCulture;
			// A culture with a comma as decimal mark would print 1.5 as "1,5". The old culture is
			// put back in finally, so later tests in the collection run under it.
			CultureInfo.CurrentCulture = new CultureInfo("de-DE");
			try
			{
				long seriesID = manager.InsertProduct(new GroutProduct(0) { Brand = manager.GetBrands().Single(), Name = "Keracolor", JointWidthMin = 1.5, JointWidthMax = 6 });
				manager.InsertGrout((uint)manager.InsertColor("Jasmin", "F0E6C8"), seriesID);
			}
			finally
			{
				CultureInfo.CurrentCulture = culture;
			}

			// The grout is looked up by a Color built from the same hex digits as the inserted
			// "F0E6C8".
			GroutProduct product = manager.GetGroutByColor(Color.FromArgb(0xF0, 0xE6, 0xC8)).GroutProduct;
			Assert.Equal("Keracolor", product.Name);
			// Reading back 1.5, not 15 or 1, shows that the width was written independently of the
			// comma culture.
			Assert.Equal(1.5, product.JointWidthMin);
		}
	}
}
