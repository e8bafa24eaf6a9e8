/*
 * Registers the output module with the framework and, when the framework initializes it, publishes
 * the module's features as named operations and adds its string translator to the string
 * resources. Other parts reach the exports, price summary, page and dialog features only through
 * these operation signatures. Each operation's delegate receives the caller's parameter array. The
 * lambdas here adapt members that take no parameters, or that return nothing, to that shape. All
 * page operations share one pages control, which the first caller creates.
 */
using System;
using System.Globalization;
using Output.Gaeb;
using Output.Pages;
using Output.PartLists;
using Priteza.Framework;
using Priteza.Framework.Module;
using Priteza.Framework.Module.Operations;
using Priteza.Framework.Module.Resource;

[assembly: Priteza.Framework.Module.ModuleType(typeof(global::Output.ModuleImpl))]

namespace Output
{
	/// <summary>
	/// The output module: part lists and their exports (CSV, Excel, Access, GAEB), the price summary,
	/// the output pages (the current view on a page, page elements, elevation pages, PDF) and the
	/// dialogs of the output, under the signatures that the other parts call.
	/// </summary>
	public class ModuleImpl : AbstractModule
	{
		/// <summary>
		/// Null until PagesControl is first read. From then on, every page operation and property
		/// update works on this one control.
		/// </summary>
		private static OutputPagesControl ms_pagesControl;

		/// <summary>
		/// The GUID identifies the module to the framework. The assembly path is lower-cased with
		/// the invariant culture, so the same path gives the same string under any user culture.
		/// </summary>
		public ModuleImpl()
			: base(
				new Guid("{c211814b-a4ee-4a5b-8319-9c331e3b42ff}"),
				new Version(1, 0),
				typeof(ModuleImpl).Assembly.Location.ToLower(CultureInfo.InvariantCulture))
		{
			DisplayName = "Output";
		}

		/// <summary>The output pages control, made when first asked for.</summary>
		public static OutputPagesControl PagesControl => ms_pagesControl ?? (ms_pagesControl = new OutputPagesControl());

		/// <summary>
		/// A failure while registering operations is reported inside RegisterAvailableOperations
		/// and does not stop the string resources from being added afterwards.
		/// </summary>
		protected override void Initialize(IFramework framework)
		{
			RegisterAvailableOperations();
			RegisterResources();
		}

		private void RegisterResources()
		{
			// The translator handed over is the single OutputStrings instance, registered under id
			// 1 with this module as its owner.
			StringResources.Add(OutputStrings.Instance, this, 1, "Strings of the Output module", "Strings of the Output module");
		}

		/// <summary>Excel is an outside program: installed where its automation server is registered.</summary>
		public static bool IsExcelInstalled()
		{
			// Any exception from the lookup counts as "not installed", so callers always get a
			// bool and never an exception.
			try
			{
				// A non-null type only shows that the ProgID is registered. No instance of the
				// program is started here.
				return Type.GetTypeFromProgID("Excel.Application") != null;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Every registration sits in one try block. If one throws, the registrations after it are
		/// skipped and only that first failure is reported.
		/// </summary>
		private void RegisterAvailableOperations()
		{
			try
			{
				// The lambda ignores its parameter array and adapts the parameterless
				// IsExcelInstalled to the operation delegate, returning the bool boxed.
				Get.OperationManager.Register(new Operation("bool Output::ExcelInstalled", p => IsExcelInstalled(), "whether Excel is installed"));
				Get.OperationManager.Register(new Operation("void Output::ExportPartLists", PartListExporter.ExportPartLists, "exports the part lists to a CSV file"));
				Get.OperationManager.Register(new Operation("void Output::ExcelExporter", PartListExporter.ExportToExcel, "exports the part lists for Excel"));
				Get.OperationManager.Register(new Operation("void Output::ExportPartListsToMdb", PartListExporter.ExportToMdb, "exports the part lists to an Access database"));
				Get.OperationManager.Register(new Operation("void Output::GAEBExport(void)", GaebExporter.Export, "exports the part lists to a GAEB file"));
				Get.OperationManager.Register(new Operation("void Output::GAEBExportToArchive()", GaebExporter.ExportToArchive, "writes the GAEB file into the project folder"));
				Get.OperationManager.Register(new Operation("void Output::GAEBExportToStream(void)", GaebExporter.ExportToStream, "writes the GAEB file to a stream"));
				Get.OperationManager.Register(new Operation("void Output::HydrolexExportDialog.Show()", HydrolexExportDialog.Show, "exports the part lists for Hydrolex"));
				// Without an open document the operation returns an empty list instead of null, so
				// callers can iterate the result directly. The sanitary operation below follows
				// the same rule.
				Get.OperationManager.Register(new Operation("List<TileInfo> Output::GetProjectTileInfos()", p => Get.Document == null ? new System.Collections.Generic.List<Priteza.Framework.Panorama.TileInfo>() : ProjectPartLists.GetTileInfos(Get.Document), "tiles of the project"));
				Get.OperationManager.Register(new Operation("List<SaniInfo> Output::GetProjectSaniInfos()", p => Get.Document == null ? new System.Collections.Generic.List<Priteza.Framework.Panorama.SaniInfo>() : ProjectPartLists.GetSaniInfos(Get.Document), "sanitary objects of the project"));
				Get.OperationManager.Register(new Operation("List<TilePacketInfo> Output::TilePacketInfos()", p => ProjectPartLists.CalculateTilePackets(Get.Document), "tile packets of the project"));
				Get.OperationManager.Register(new Operation("void Output::ShowPriceSummary(Point startingLocation)", PriceSummary.Show, "shows the price summary"));
				Get.OperationManager.Register(new Operation("void Output::SaveTileReuseDxfData()", TileCutsExporter.Save, "exports the tile cuts to DXF"));
				Get.OperationManager.Register(new Operation("void Output::ShowPicturePrintForm(List<Image>, bool)", PicturePrintForm.Open, "prints pictures"));
				Get.OperationManager.Register(new Operation("void Output::ShowSelectOutputSymbolDialog()", SelectOutputSymbolForm.Open, "chooses an output symbol to place"));
				Get.OperationManager.Register(new Operation("void Output::EditOutputLabelText(Point2D)", OutputLabelEditor.Edit, "edits the text of the current label"));
				Get.OperationManager.Register(new Operation("double Output::GetDefaultScale()", p => OutputPages.GetDefaultScale(), "default scale of the current view's plan"));
				Get.OperationManager.Register(new Operation("Image Output::GetFloorLevelPageImage()", OutputPages.GetFloorLevelPageImage, "picture of the floor level page"));
				// Reading PagesControl here creates the shared control if no earlier page
				// operation has done so. The same holds for the next registration.
				Get.OperationManager.Register(new Operation("PritezaView Output::GetInnerOutputView()", p => PagesControl.InnerView, "view of the shown output page"));
				Get.OperationManager.Register(new Operation("UserControl Output::GetOutputPageControl()", p => PagesControl, "the output pages control"));
				Get.OperationManager.Register(new Operation("UserControl Output::ShowElevationPage(AssociatedMode)", OutputPages.ShowElevationPage, "shows an elevation page"));
				Get.OperationManager.Register(new Operation("void Output::RecreateElevationPage()", OutputPages.RecreateElevationPage, "draws the shown page again"));
				Get.OperationManager.Register(new Operation("void Output::AddPictureElementToPage(string)", OutputPages.AddPictureElementToPage, "adds a picture to the current page"));
				Get.OperationManager.Register(new Operation("void Output::AddPlanPageElementToPage(AssociatedMode)", OutputPages.AddPlanPageElementToPage, "adds a plan to the current page"));
				Get.OperationManager.Register(new Operation("void Output::ShowCurrentViewInOutput()", OutputPages.ShowCurrentViewInOutput, "puts the current view on an output page"));
				Get.OperationManager.Register(new Operation("void Output::SaveToPdf(string, string)", OutputPages.SaveToPdf, "saves the output pages to PDF"));
				// p?[0] passes null when the caller gives no parameter array at all; an empty
				// array would throw an index error instead. The lambda returns null because the
				// operation is void.
				Get.OperationManager.Register(new Operation("void UpdateDimensionProperties(Dimension)", p => { PagesControl.ShowProperties(p?[0]); return null; }, "shows a dimension's properties"));
				// Both line signatures forward to the same ShowProperties call as the dimension
				// one. The first parameter is passed on unchanged, whatever its type.
				Get.OperationManager.Register(new Operation("void UpdateOutputLineProperties(Dimension)", p => { PagesControl.ShowProperties(p?[0]); return null; }, "shows a selected line's properties"));
				Get.OperationManager.Register(new Operation("void UpdateOutputLineProperties(OutputLine)", p => { PagesControl.ShowProperties(p?[0]); return null; }, "shows an output line's properties"));
			}
			catch (Exception e)
			{
				// The exception is reported under the method's name and not rethrown, so the
				// module's initialization goes on with only the operations registered before the
				// failure.
				Priteza.Framework.Diagnostics.ErrorManager.Report("Output::RegisterAvailableOperations", e);
			}
		}

		/// <summary>The default English texts of the module, which the translator registered above can replace.</summary>
		public class OutputStrings : StringTranslator
		{
			/// <summary>
			/// The single instance, created when the class is first used. RegisterResources hands
			/// this instance to the string resources.
			/// </summary>
			static readonly OutputStrings instance = new OutputStrings();
			internal static StringTranslator Instance { get { return instance; } }

			/// <summary>
			/// These fields are public and not readonly, so they can be overwritten at run time.
			/// Code that reads them gets whatever text is current at that moment.
			/// </summary>
			public static string TILES = "Tiles";
			public static string SANITARY = "Sanitary";
			public static string MATERIALS = "Materials";
			public static string NET_TOTAL = "Net total";
			/// <summary>
			/// {0} is a composite-format placeholder for the VAT rate. Formatting the text with 19
			/// gives "VAT 19%".
			/// </summary>
			public static string VAT = "VAT {0}%";
			public static string GROSS_TOTAL = "Gross total";
			public static string PRICE_SUMMARY = "Price summary";
			public static string NO_PROJECT = "There is no open project.";
			public static string PART_LIST_EMPTY = "The project has no tiles, sanitary objects or materials to list.";
			public static string EXPORT_FAILED = "The export failed.";
			public static string MDB_ENGINE_MISSING = "The Access database could not be written (the Microsoft Jet database engine is needed).";
			public static string NO_VIEW = "There is no view to put on an output page.";
			public static string PAGE = "Page";
			public static string PRINT_PICTURES = "Print pictures";
			public static string PRINT = "Print...";
			public static string SELECT_SYMBOL = "Select symbol";
			public static string OK = "OK";
			public static string NO_TILE_CUTS = "The project has no cut tiles.";
		}
	}
}
