using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Drametro;
using Priteza.Datamodel.Drametro.Geo;
using Priteza.Datamodel.Drametro.Var;
using Priteza.Framework;
using Priteza.Framework.Edition;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Xunit;

namespace Program.Tests.SanitaryBrowser
{
	/// <summary>
	/// The sanitary browser module's price lists and pictures, reached by the signatures that the designer's menus and
	/// the explorers call, on a catalogue that the test writes where the catalogue manager scans.
	/// </summary>
	[Collection(FrameworkCollection.Name)]
	public class ElneNoPricesAndPicturesTests : IDisposable
	{
		private readonly string root = Path.Combine(Path.GetTempPath(), "ElneNoPrices_" + Guid.NewGuid().ToString("N"));

		public ElneNoPricesAndPicturesTests()
		{
			Directory.CreateDirectory(Path.Combine(root, "TST"));
			// Two articles (a washbasin, a WC), each with its geometry object.
			string articles = "", geometries = "";
			foreach (var (id, geo) in new[] { ("WB600", 1), ("WC400", 2) })
			{
				articles += "<Objekt ObjektTyp=\"MF\" Objekt_ID=\"" + id + "\"><Bezeichnung><Text Sprache=\"de\">Article " + id + "</Text></Bezeichnung><Objekt_REFS/>"
					+ "<MassX>600</MassX><MassY>450</MassY><MassZ>800</MassZ></Objekt>";
				geometries += "<Objekt Objekt_ID=\"" + geo + "\"><Artikelnummer>" + id + "</Artikelnummer></Objekt>";
			}
			File.WriteAllText(Path.Combine(root, "TST", "TST_Var.xml"), "<VAR><Hersteller><Hersteller_ID>TST</Hersteller_ID><Name>Brand TST</Name></Hersteller><Objekte>" + articles + "</Objekte></VAR>");
			File.WriteAllText(Path.Combine(root, "TST", "TST_Geo.xml"), "<GEO><Objekte>" + geometries + "</Objekte></GEO>");
			DrametroDBManager.Initialise(root);
			global::Priteza.Framework.DB.Sani.SaniDBManager.InitialiseEmpty("English");
			global::Priteza.Framework.DB.IDM.IDMDbManager.Initialise(root, "English");
			string descriptor = "[" + typeof(global::Priteza.ElneNo.ModuleImpl).Assembly.Location + "][1.0][{9f58a2d8-3164-4514-9f26-7d011a8d3d6c}]";
			Assert.IsType<global::Priteza.ElneNo.ModuleImpl>(Get.ModuleManager.GetModule(descriptor));
		}

		public void Dispose()
		{
			Directory.Delete(root, true);
		}

		private static void Click(Control control) =>
			typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { EventArgs.Empty });

		private static T Field<T>(object form, string name) =>
			(T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);

		private static System.Collections.Generic.IEnumerable<Control> Descendants(Control control) =>
			control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));

		/// <summary>
		/// Types the file name into the file dialog that the operation opens and presses its button; with a first step,
		/// that runs on the price export's brand dialog before.
		/// </summary>
		internal static void ThroughFileDialog(string file, Action operation, Action<Form> first = null)
		{
			using (Timer timer = new Timer { Interval = 200 })
			{
				timer.Tick += (s, e) =>
				{
					Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible);
					if (form == null)
						return;
					if (first != null && form.Name == "PriceBrandSelectForm")
					{
						var act = first;
						first = null;
						// Run after this tick: the click opens the save dialog, whose loop the timer must reach.
						form.BeginInvoke((Action)(() => act(form)));
						return;
					}
					Control[] all = Descendants(form).ToArray();
					ComboBox name = all.OfType<ComboBox>().FirstOrDefault(c => c.Visible && c.DropDownStyle == ComboBoxStyle.DropDown);
					if (name == null)
						return;
					timer.Stop();
					name.Text = file;
					all.OfType<Button>().First(b => b.Visible && (b.Text.Replace("&", "") == "Save" || b.Text.Replace("&", "") == "Open")).PerformClick();
				};
				timer.Start();
				operation();
			}
		}

		/// <summary>
		/// Output's price export (the brand chosen in its dialog, the file in the save dialog), the list edited, and its
		/// import: the catalogue takes the edited price and keeps the other.
		/// </summary>
		[Fact]
		public void PricesExported_EditedAndImportedAgain_TheCatalogueTakesTheEditedPrice()
		{
			var catalogue = (DrametroDBXml)DrametroDBManager.Instance["TST"];
			catalogue.SavePriceByOrderNumber("WB600", 120.5);
			catalogue.SavePriceByOrderNumber("WC400", 80.0);
			string file = Path.Combine(root, "TST_Prices.csv");

			ThroughFileDialog(file, () => Get.OperationManager.Execute("void ElneNo::ExportPrices(void)", (object)null), brands =>
			{
				ComboBox combo = Field<ComboBox>(brands, "m_comboBoxBrands");
				combo.SelectedItem = combo.Items.Cast<ISanitaryDatabase>().Single(d => d.BrandID == "TST");
				Click(Field<Control>(brands, "m_buttonExport"));
			});
			string[] lines = File.ReadAllLines(file, System.Text.Encoding.Unicode);
			// Each line ends with a separator; no EAN is given.
			Assert.Equal(new[] { "BrandID\tObjectID\tOrder Number\tPrice\tEAN", "TST\tWB600\tWB600\t120.5", "TST\tWC400\tWC400\t80" },
				lines.Select(l => l.TrimEnd('\t')).OrderBy(l => l.StartsWith("TST")).ThenBy(l => l));

			File.WriteAllLines(file, lines.Select(l => l.Replace("\t120.5\t", "\t99.5\t")), System.Text.Encoding.Unicode);
			ThroughFileDialog(file, () => Get.OperationManager.Execute("void ElneNo::ImportPrices(void)", (object)null));

			Assert.Equal(99.5, catalogue.GetPriceByOrdernumber("WB600"));
			Assert.Equal(80.0, catalogue.GetPriceByOrdernumber("WC400"));
		}

		/// <summary>
		/// As at the program's start: the edition has its main form (the generator renders on its thread).
		/// </summary>
		internal static void WithMainForm(Action test)
		{
			FieldInfo current = typeof(EditionManager).GetField("currentEdtion", BindingFlags.Instance | BindingFlags.NonPublic);
			object saved = current.GetValue(Get.EditionManager);
			if (saved == null)
			{
				var edition = new Edition();
				edition.SetForm(new Form());
				current.SetValue(Get.EditionManager, edition);
			}
			try
			{
				test();
			}
			finally
			{
				current.SetValue(Get.EditionManager, saved);
			}
		}

		/// <summary>A thumbnail of an object at the size that the explorer asks for, rendered by the browser's picture generator.</summary>
		[Fact]
		public void Thumbnail_OfAnObject_AtTheSizeAskedFor()
		{
			WithMainForm(() =>
			{
				var box = new MaterialObejct3D(new global::Priteza.Datamodel.Materials.Material(Color.White), GeometryBuilder.BuildBox(new BoundingBox(0, 0, 0, 600, 400, 800), true));

				var image = (Image)Get.OperationManager.Execute("Image ElneNo::GenerateThumbnail(Object3D)", box, new Size(32, 32));

				Assert.Equal(new Size(32, 32), image.Size);
			});
		}

		/// <summary>
		/// A catalogue object's thumbnail, as the basket browser asks for it after the object's properties changed (no
		/// size given): at the picture generator's size, although its dialog was never shown.
		/// </summary>
		[Fact]
		public void Thumbnail_OfACatalogueObject_AtTheGeneratorsSize()
		{
			WithMainForm(() =>
			{
				ISanitaryDatabase catalogue = global::SanitaryBrowser.SanitaryDataAccess.Instance.GetDatabases(false).Single(d => d.BrandID == "TST");
				ISanitary article = global::SanitaryBrowser.SanitaryDataAccess.Instance.GetSanitaryObjects(catalogue).First(o => o.ObjectID == "WB600");

				var image = (Image)Get.OperationManager.Execute("Image ElneNo::GenerateThumbnail(Object3D)", article);

				Assert.Equal(global::Priteza.ElneNo.ModuleProperties.Instance.CurrentPictureGenerationSize, image.Size);
			});
		}
	}
}
