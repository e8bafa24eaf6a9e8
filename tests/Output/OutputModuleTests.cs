using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.DraftElements.Lines;
using Priteza.Datamodel.Output;
using Priteza.Datamodel.Output.CustomPageElements;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Tiles.Tiling.TileOffcuts;
using Priteza.Datamodel.Tiling;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.UI;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Program.Tests.PritezaWrapper3D;
using Xunit;

namespace Program.Tests.Output
{
	/// <summary>
	/// The output module as the module manager creates it, on the small level whose left room has a
	/// floor laid with 30 x 30 cm tiles (25 a square metre) and a washbasin and a WC standing in it.
	/// </summary>
	[Collection(FrameworkCollection.Name)]
	public partial class OutputModuleTests : IDisposable
	{
		private readonly string folder = Path.Combine(Path.GetTempPath(), "OutputModuleTests_" + Guid.NewGuid().ToString("N"));
		private readonly WorkModes workMode = Get.UIManager.WorkMode;
		private readonly ViewModes viewMode = Get.UIManager.ViewMode;

		public OutputModuleTests()
		{
			Directory.CreateDirectory(folder);
			SmallLevel.Start(folder);
			Command.Processor.ClearStacks();
			string descriptor = "[" + typeof(global::Output.ModuleImpl).Assembly.Location + "][1.0][{c211814b-a4ee-4a5b-8319-9c331e3b42ff}]";
			Assert.IsType<global::Output.ModuleImpl>(Get.ModuleManager.GetModule(descriptor));
		}

		public void Dispose()
		{
			Get.CurrentCustomPage = null;
			Get.TileSelector.TileReuseData = null;
			Get.UIManager.WorkMode = workMode;
			Get.UIManager.ViewMode = viewMode;
			Command.Processor.ClearStacks();
			SmallLevel.Stop();
			Directory.Delete(folder, true);
		}

		/// <summary>The left room, its floor tiled, with the two objects placed; returns the laid tile pieces.</summary>
		private static List<TileRegion> TiledRoomWithTwoObjects()
		{
			Level level = SmallLevel.Build(out _, out _);
			Room room = level.Rooms[0];
			level.Rooms.Current = room;
			var brand = new Brand(3) { Name = "Ceramica", FolderName = "brand" };
			var tile = new Tile(7) { Width = 300, Height = 300, JointSize = 0, OrderNumber = "FL-30", Description = "Floor tile", Price = 25, ImageFileName = "tile.jpg",
				PriceUnit = new PriceUnit((uint)PriceUnits.SqMeter), Brand = brand, Series = new Series(2) { Name = "Stone", FolderName = "series", Brand = brand } };
			var floor = new TiledRegion(new SimpleSchema(tile), new JointSettings());
			((FilledRegion)room.Floor.Surface.MainRegion).FillRegion = floor;
			Place(room, "WB-600", "Washbasin", 199.5m, 600, 0);
			Place(room, "WC-400", "WC", 320m, 400, 1500);
			SmallLevel.Update();
			return floor.TileRegions.Cast<TileRegion>().ToList();
		}

		/// <summary>A catalogue object of the brand "Sanita", placed against the room's first wall face.</summary>
		private static void Place(Room room, string orderNumber, string name, decimal price, double width, double distance)
		{
			var roomObject = new RoomObject(new MaterialObejct3D(new global::Priteza.Datamodel.Materials.Material(Color.White),
				GeometryBuilder.BuildBox(new BoundingBox(0, 0, 0, width, 450, 800), true))) { Brand = "Sanita", OrderNumber = orderNumber, Name = name, Price = price };
			new global::ApertureCommands.AddRoomObjectCommand(roomObject, new SideFaceConnector(room.WallFaces[0]) { Location = new Point3D(distance, 0, 0) }).Invoke(false);
		}

		private static int TileCount => Get.Document.TilePartListData.TilePacketsData.Single(p => p.TileId == 7).TotalTileCount;

		[Fact]
		public void TheModuleRegistersTheSignaturesThatOtherPartsCall()
		{
			foreach (string signature in new[]
			{
				"bool Output::ExcelInstalled", "double Output::GetDefaultScale()", "Image Output::GetFloorLevelPageImage()",
				"List<SaniInfo> Output::GetProjectSaniInfos()", "List<TileInfo> Output::GetProjectTileInfos()", "List<TilePacketInfo> Output::TilePacketInfos()",
				"PritezaView Output::GetInnerOutputView()", "UserControl Output::GetOutputPageControl()", "UserControl Output::ShowElevationPage(AssociatedMode)",
				"void Output::AddPictureElementToPage(string)", "void Output::AddPlanPageElementToPage(AssociatedMode)", "void Output::EditOutputLabelText(Point2D)",
				"void Output::ExcelExporter", "void Output::ExportPartLists", "void Output::ExportPartListsToMdb", "void Output::GAEBExport(void)",
				"void Output::GAEBExportToArchive()", "void Output::GAEBExportToStream(void)", "void Output::HydrolexExportDialog.Show()",
				"void Output::RecreateElevationPage()", "void Output::SaveTileReuseDxfData()", "void Output::SaveToPdf(string, string)",
				"void Output::ShowCurrentViewInOutput()", "void Output::ShowPicturePrintForm(List<Image>, bool)", "void Output::ShowPriceSummary(Point startingLocation)",
				"void Output::ShowSelectOutputSymbolDialog()", "void UpdateDimensionProperties(Dimension)", "void UpdateOutputLineProperties(Dimension)",
				"void UpdateOutputLineProperties(OutputLine)",
			})
				Assert.True(Get.OperationManager.Exist(signature), signature);
			// Excel is an outside program, not on this machine.
			Assert.False((bool)Get.OperationManager.Execute("bool Output::ExcelInstalled"));
		}

		/// <summary>
		/// The part lists in CSV: the floor's tiles as square metres of whole tiles (a cut piece that
		/// fits the offcut of another takes no tile of its own) at their price, each object a row.
		/// </summary>
		[Fact]
		public void PartLists_ExportedToCsv_HoldTheLaidTilesAndThePlacedObjects()
		{
			List<TileRegion> pieces = TiledRoomWithTwoObjects();
			string file = Path.Combine(folder, "parts.csv");

			Get.OperationManager.Execute("void Output::ExportPartLists", file);

			// Each value is followed by the separator, the last too.
			string[][] rows = File.ReadAllLines(file).Select(l => l.Substring(0, l.Length - 1).Split('\t')).ToArray();
			Assert.Equal(new[] { "Group", "OrderNumber", "Brand", "Description", "Size", "Quantity", "PriceUnit", "UnitPrice", "TotalPrice", "EAN" }, rows[0]);
			double floorArea = pieces.Sum(p => p.Area.CalculateArea());
			int reused = Get.TileSelector.TileReuseData[7].Sum(d => d.Offcuts.Count(o => o.AcceptorRegion != null));
			// Every laid piece of some area counts, less those cut from the offcut of another.
			Assert.Equal(pieces.Count(p => p.Area.CalculateArea() >= 1) - reused, TileCount);
			Assert.True(reused > 0 && TileCount >= Math.Ceiling(floorArea / 90000), TileCount + " tiles for " + floorArea);
			string squareMetres = (TileCount * 0.09).ToString("0.##", CultureInfo.InvariantCulture);
			Assert.Equal(new[] { "Tiles", "FL-30", "Ceramica", "Floor tile", "300x300", squareMetres, "SqMeter", "25", (TileCount * 0.09 * 25).ToString("0.##", CultureInfo.InvariantCulture), "" }, rows[1]);
			Assert.Equal(new[] { "Sanitary", "WB-600", "Sanita", "Washbasin", "600x450x800", "1", "Piece", "199.5", "199.5", "" }, rows[2]);
			Assert.Equal(new[] { "Sanitary", "WC-400", "Sanita", "WC", "400x450x800", "1", "Piece", "320", "320", "" }, rows[3]);
			Assert.Equal(4, rows.Length);
		}

		[Fact]
		public void PriceSummary_ShowsTheTilesObjectsAndTaxOfTheProject()
		{
			TiledRoomWithTwoObjects();
			Get.Document.TilePartListData.VAT = 19;

			Get.OperationManager.Execute("void Output::ShowPriceSummary(Point startingLocation)", new Point(40, 40), FormBorderStyle.Sizable);

			var form = Application.OpenForms.OfType<global::Output.PartLists.PriceSummaryForm>().Single();
			try
			{
				var summary = form.Summary;
				Assert.Equal(TileCount * 0.09 * 25, summary.Tiles, 6);
				Assert.Equal(519.5, summary.Sanitary, 6);
				Assert.Equal(summary.Tiles + 519.5, summary.Net, 6);
				Assert.Equal(summary.Net * 1.19, summary.Gross, 6);
				Assert.Equal(new Point(40, 40), form.Location);
			}
			finally
			{
				form.Close();
			}
		}

		/// <summary>
		/// The GAEB bill of quantities: one lot a group, an item a row with its quantity, unit price and
		/// total, written to the upload's stream and, for the project archive, into the project folder.
		/// </summary>
		[Fact]
		public void Gaeb_BillOfQuantities_WrittenToTheStreamAndTheProjectFolder()
		{
			TiledRoomWithTwoObjects();
			var writer = new StringWriter();

			Get.OperationManager.Execute("void Output::GAEBExportToStream(void)", writer);
			Get.OperationManager.Execute("void Output::GAEBExportToArchive()", folder);

			XNamespace ns = "http://www.gaeb.de/GAEB_DA_XML/DA84/3.2";
			XDocument gaeb = XDocument.Parse(writer.ToString());
			Assert.Equal("84", gaeb.Root.Element(ns + "Award").Element(ns + "DP").Value);
			var lots = gaeb.Descendants(ns + "BoQCtgy").ToList();
			Assert.Equal(new[] { "Tiles", "Sanitary" }, lots.Select(l => l.Element(ns + "LblTx").Value));
			var washbasin = lots[1].Descendants(ns + "Item").First();
			Assert.Equal(new[] { "1.000", "Piece", "199.50", "199.50" }, new[] { "Qty", "QU", "UP", "IT" }.Select(n => washbasin.Element(ns + n).Value));
			Assert.Equal("WB-600", washbasin.Descendants(ns + "TextOutlTxt").Single().Value);
			var tiles = lots[0].Descendants(ns + "Item").Single();
			Assert.Equal((TileCount * 0.09).ToString("0.000", CultureInfo.InvariantCulture), tiles.Element(ns + "Qty").Value);
			Assert.Equal((TileCount * 0.09 * 25 + 519.5).ToString("0.00", CultureInfo.InvariantCulture), gaeb.Descendants(ns + "BoQInfo").Single().Element(ns + "Totals").Element(ns + "Total").Value);
			// The two exports are the same but for the time each was written at.
			Func<string, string> untimed = text => System.Text.RegularExpressions.Regex.Replace(text, "<Time>[^<]*</Time>", "");
			Assert.Equal(untimed(writer.ToString().Replace("utf-16", "utf-8")), untimed(File.ReadAllText(Path.Combine(folder, "Untitled.X84"))));
		}

		/// <summary>
		/// The floor plan the user works in put on a new output page, which the page control shows,
		/// then the project's pages saved to PDF: one page holding the plan's picture.
		/// </summary>
		[Fact]
		public void CurrentView_PutOnAnOutputPage_AndThePageSavedToPdf()
		{
			TiledRoomWithTwoObjects();
			Get.UIManager.WorkMode = WorkModes.Walls;
			Get.UIManager.ViewMode = ViewModes.Floor;
			string pdf = Path.Combine(folder, "plan.pdf");

			Get.OperationManager.Execute("void Output::ShowCurrentViewInOutput()");
			Get.OperationManager.Execute("void Output::SaveToPdf(string, string)", pdf, Path.Combine(folder, "Alles.xml"), null);

			var page = Assert.IsType<CustomOutputPage>(Assert.Single(Get.Document.PlanPageNodeSettings.Keys).Object);
			Assert.Same(page, Get.CurrentCustomPage);
			var plan = Assert.IsType<PlanPageElement>(Assert.Single(page.Elements));
			Assert.Same(Get.CurLevel, plan.AssociatedMode.Object);
			var control = (global::Output.Pages.OutputPagesControl)Get.OperationManager.Execute("UserControl Output::GetOutputPageControl()");
			Assert.NotNull(control.Preview);

			byte[] bytes = File.ReadAllBytes(pdf);
			string text = Encoding.GetEncoding(28591).GetString(bytes);
			Assert.StartsWith("%PDF-", text);
			Assert.Contains("%%EOF", text);
			Assert.Single(System.Text.RegularExpressions.Regex.Matches(text, @"/Type\s*/Page\b"));
			// The page's picture, kept as the JPEG it was written as (from its start marker to its end marker).
			int start = text.IndexOf("\u00FF\u00D8\u00FF", StringComparison.Ordinal);
			int end = text.LastIndexOf("\u00FF\u00D9", StringComparison.Ordinal) + 2;
			using (var picture = new Bitmap(new MemoryStream(bytes, start, end - start)))
			{
				// The walls drawn in black somewhere inside the plan element's place on the A4 page.
				Rectangle2D place = new Rectangle2D(plan.Location.X, plan.Location.Y, plan.Width, plan.Height);
				double pixelsPerMm = picture.Width / 297.0;
				int dark = 0;
				for (int x = (int)(place.X * pixelsPerMm); x < place.MaxX * pixelsPerMm; x += 2)
					for (int y = (int)(place.Y * pixelsPerMm); y < place.MaxY * pixelsPerMm; y += 2)
						if (picture.GetPixel(x, y).GetBrightness() < 0.3)
							dark++;
				Assert.True(dark > 500, dark + " dark pixels");
			}
		}

		/// <summary>
		/// The drawing and editing tools hand the dimension or line they work on to the output's
		/// properties panel; a tool that ends hands over none.
		/// </summary>
		[Fact]
		public void DrawingTools_HandTheirElementToTheOutputsPropertiesPanel()
		{
			var control = (global::Output.Pages.OutputPagesControl)Get.OperationManager.Execute("UserControl Output::GetOutputPageControl()");
			var line = new OutputLine(new AssociatedMode(), new Point2D(0, 0), new Point2D(100, 0));

			Get.OperationManager.Execute("void UpdateOutputLineProperties(OutputLine)", line);
			Assert.Same(line, control.ShownProperties);

			Get.OperationManager.Execute("void UpdateOutputLineProperties(OutputLine)", new object[] { null });
			Assert.Null(control.ShownProperties);
		}

		/// <summary>
		/// A project without tiles, objects or materials has no bill of quantities: the GAEB export to
		/// the upload's stream refuses with the reason, which the upload catches and reports.
		/// </summary>
		[Fact]
		public void EmptyProject_GaebExportRefused_WithTheReasonTheUploadReports()
		{
			Get.DocumentManager.NewMainDocument();

			var refused = Assert.Throws<InvalidOperationException>(() => Get.OperationManager.Execute("void Output::GAEBExportToStream(void)", new StringWriter()));

			Assert.Equal(global::Output.ModuleImpl.OutputStrings.PART_LIST_EMPTY, refused.Message);
		}
	}
}
