using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Linq;
using ApertureCommands;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.DraftElements.Labels;
using Priteza.Datamodel.Output;
using Priteza.Datamodel.Output.CustomPageElements;
using Priteza.Framework;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Document.Thumbnails;
using Priteza.Framework.DraftElements;
using Priteza.Framework.Settings;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Graphics;
using Priteza.Framework.UI.Messages;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Document = Priteza.Datamodel.Document.Document;

namespace Output.Pages
{
	/// <summary>
	/// The output pages of the open project: the document's plan page settings, each a page (a plan
	/// of one view, an elevation, or a custom page laid out with page elements). Pages are drawn as
	/// they print, through the views' own print drawing, in millimetres of paper; the default paper
	/// is A4 landscape.
	/// </summary>
	public static class OutputPages
	{
		/// <summary>The page the output shows.</summary>
		public static AssociatedMode CurrentMode { get; private set; }

		/// <summary>A4 landscape (sizes in hundredths of an inch), 10 mm margins.</summary>
		public static PaperPrintSettings CreateDefaultPaper()
		{
			return new PaperPrintSettings(new PaperSize("A4", 827, 1169), true, new Margins(39, 39, 39, 39));
		}

		public static PaperPrintSettings GetPaper(PlanPageNodeSettings settings)
		{
			return settings?.PaperPrintSettings ?? CreateDefaultPaper();
		}

		/// <summary>The paper's size in millimetres, turned for landscape.</summary>
		public static SizeF GetPaperSizeMm(PaperPrintSettings paper)
		{
			float width = paper.PaperSize.Width * 0.254f, height = paper.PaperSize.Height * 0.254f;
			return paper.Landscape ? new SizeF(Math.Max(width, height), Math.Min(width, height)) : new SizeF(Math.Min(width, height), Math.Max(width, height));
		}

		/// <summary>The printable part of the paper in millimetres (the paper less its margins).</summary>
		public static RectangleF GetPrintableMm(PaperPrintSettings paper)
		{
			SizeF size = GetPaperSizeMm(paper);
			Margins m = paper.Margins ?? new Margins(0, 0, 0, 0);
			return RectangleF.FromLTRB(m.Left * 0.254f, m.Top * 0.254f, size.Width - m.Right * 0.254f, size.Height - m.Bottom * 0.254f);
		}

		/// <summary>
		/// The view that draws a mode's plan, as the program's views draw it, or null for a mode that
		/// no plan view shows.
		/// </summary>
		public static PritezaView CreateView(AssociatedMode mode)
		{
			switch (mode?.Object)
			{
				case Level _:
					return new BaseLevelView();
				case Room _:
					return new BaseRoomView();
				case ConstructionFace _:
					return new BaseFaceView();
				case OutputElevationData _:
					return new SideElevationView();
				default:
					return null;
			}
		}

		/// <summary>The extent of a mode's plan in model millimetres, or null.</summary>
		public static Rectangle2D GetPlanBounds(PritezaView view)
		{
			if (view == null)
				return null;
			view.UpdateMercenaryArea();
			Rectangle2D bounds = view.MercenaryArea;
			return bounds == null || bounds.Width <= 0 || bounds.Height <= 0 ? null : bounds.Clone();
		}

		/// <summary>
		/// The scale (paper millimetres per model millimetre) at which a plan fits the printable
		/// area: the largest of the user's standard scales 1:N that fits, else the fitting scale.
		/// </summary>
		public static double EstimateScale(Rectangle2D bounds, SizeF printableMm)
		{
			if (bounds == null)
				return double.NaN;
			var standard = (Get.PritezaSettings.CurrentUserSettings.StandardOutputScales ?? string.Empty).Split(';')
				.Select(s => double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out double n) ? n : 0).Where(n => n > 0).OrderBy(n => n);
			foreach (double n in standard)
				if (bounds.Width / n <= printableMm.Width && bounds.Height / n <= printableMm.Height)
					return 1.0 / n;
			return Math.Min(printableMm.Width / bounds.Width, printableMm.Height / bounds.Height);
		}

		/// <summary>
		/// "double Output::GetDefaultScale()": the scale that the current view's plan takes on the
		/// default paper; NaN when there is no plan to scale.
		/// </summary>
		public static double GetDefaultScale()
		{
			// Measured on the data, not through a view: a level view asks for this scale while it
			// measures itself.
			AssociatedMode mode = DraftElementManager.GetAssociatedMode();
			Rectangle2D bounds = null;
			if (mode?.Object is Room room)
				bounds = room.GetShape().GetBounds();
			else if (mode?.Object is Level level && level.Walls.Count > 0)
			{
				var walls = new GeneralPath();
				foreach (Wall wall in level.Walls)
					walls.Append(wall.GetShapeOnGround(), false);
				bounds = walls.GetBounds();
			}
			return EstimateScale(bounds, GetPrintableMm(CreateDefaultPaper()).Size);
		}

		/// <summary>A plan element of the mode in the middle of the page's printable area.</summary>
		public static PlanPageElement CreatePlanElement(CustomOutputPage page, AssociatedMode mode, PlanPageNodeSettings pageSettings)
		{
			RectangleF printable = GetPrintableMm(GetPaper(pageSettings));
			Rectangle2D bounds;
			using (PritezaView view = CreateView(mode))
				bounds = GetPlanBounds(view) ?? new Rectangle2D(0, 0, printable.Width, printable.Height);
			double scale = double.IsNaN(page.DefaultElementsScale) ? EstimateScale(bounds, printable.Size) : page.DefaultElementsScale;
			DrawingLayers layers = ViewDrawingConfiguration.GetActiveDrawingLayers((WorkModeCategory)mode.WorkModeCategory, (ViewModes)mode.ViewMode)?.Clone();
			var center = new Point2D(printable.X + printable.Width / 2, printable.Y + printable.Height / 2);
			return new PlanPageElement(mode, layers, center, new Rectangle2D(0, 0, bounds.Width, bounds.Height), scale);
		}

		/// <summary>
		/// "void Output::ShowCurrentViewInOutput()": a new custom page holding the plan of the view
		/// the user works in, shown as the current output page. Without a project or a view the user
		/// is told.
		/// </summary>
		public static object ShowCurrentViewInOutput(params object[] parameters)
		{
			AssociatedMode mode = DraftElementManager.GetAssociatedMode();
			if (Get.Document == null || mode == null)
			{
				PritezaMessageBox.Show(ModuleImpl.OutputStrings.NO_VIEW, PritezaMessageBoxTypes.Info);
				return null;
			}
			if (mode.Object is CustomOutputPage)
			{
				ShowPage(mode);
				return null;
			}
			string name = DraftElementManager.GetAssociatedModeShell(mode).GetViewName();
			var settings = new PlanPageNodeSettings(string.IsNullOrEmpty(name) ? ModuleImpl.OutputStrings.PAGE : name, true, false, 0) { PaperPrintSettings = CreateDefaultPaper() };
			AssociatedMode pageMode = OutputPageCommands.CreatePageMode(settings);
			var page = (CustomOutputPage)pageMode.Object;
			OutputPageCommands.InsertPageElement(page, CreatePlanElement(page, mode, settings));
			ShowPage(pageMode);
			return null;
		}

		/// <summary>Makes the page the output's current page and switches the user interface to the output plan.</summary>
		public static void ShowPage(AssociatedMode pageMode)
		{
			CurrentMode = pageMode;
			Get.CurrentCustomPage = pageMode?.Object as CustomOutputPage;
			ModuleImpl.PagesControl.ShowPage(pageMode);
			Get.UIManager.SendMessage(new ChangeUIModeMessage(null, WorkModes.OutputPlan));
		}

		internal static PlanPageNodeSettings GetSettings(AssociatedMode mode)
		{
			Document document = Get.Document;
			return mode != null && document != null && document.PlanPageNodeSettings.TryGetValue(mode, out PlanPageNodeSettings settings) ? settings : null;
		}

		/// <summary>"void Output::AddPlanPageElementToPage(AssociatedMode)": the mode's plan onto the current custom page.</summary>
		public static object AddPlanPageElementToPage(params object[] parameters)
		{
			CustomOutputPage page = Get.CurrentCustomPage;
			if (page == null || !(parameters?.FirstOrDefault() is AssociatedMode mode))
				return null;
			OutputPageCommands.InsertPageElement(page, CreatePlanElement(page, mode, GetSettings(CurrentMode)));
			ModuleImpl.PagesControl.RefreshPage();
			return null;
		}

		/// <summary>
		/// "void Output::AddPictureElementToPage(string)": the picture (a path, relative to the
		/// project folder or rooted) onto the current custom page at its size at 96 dpi, shrunk to
		/// fit the printable area.
		/// </summary>
		public static object AddPictureElementToPage(params object[] parameters)
		{
			CustomOutputPage page = Get.CurrentCustomPage;
			string path = parameters?.FirstOrDefault() as string;
			if (page == null || string.IsNullOrEmpty(path))
				return null;
			Bitmap bitmap = LoadBitmap(ResolvePath(path));
			RectangleF printable = GetPrintableMm(GetPaper(GetSettings(CurrentMode)));
			double width = bitmap.Width * 25.4 / 96, height = bitmap.Height * 25.4 / 96;
			double scale = Math.Min(1.0, Math.Min(printable.Width / width, printable.Height / height));
			var center = new Point2D(printable.X + printable.Width / 2, printable.Y + printable.Height / 2);
			OutputPageCommands.InsertPageElement(page, new PicturePageElement(bitmap, path, center, new Rectangle2D(0, 0, width, height), scale));
			ModuleImpl.PagesControl.RefreshPage();
			return null;
		}

		/// <summary>A copy of the picture, so that the file is not kept open.</summary>
		private static Bitmap LoadBitmap(string path)
		{
			using (Image image = Image.FromFile(path))
				return new Bitmap(image);
		}

		private static string ResolvePath(string path)
		{
			return Path.IsPathRooted(path) || Get.Document?.FolderPath == null ? path : Path.Combine(Get.Document.FolderPath, path);
		}

		/// <summary>
		/// "UserControl Output::ShowElevationPage(AssociatedMode)": the elevation page of the mode's
		/// elevation data, made when the project has none yet, shown as the current page.
		/// </summary>
		public static object ShowElevationPage(params object[] parameters)
		{
			if (Get.Document == null || !(parameters?.FirstOrDefault() is AssociatedMode mode) || !(mode.Object is OutputElevationData data))
				return ModuleImpl.PagesControl;
			AssociatedMode pageMode = Get.Document.PlanPageNodeSettings.Keys.FirstOrDefault(k => k.Object == data)
				?? OutputPageCommands.CreateElevationMode(data, new PlanPageNodeSettings(data.Name, true, false, 0) { PaperPrintSettings = CreateDefaultPaper() });
			ShowPage(pageMode);
			return ModuleImpl.PagesControl;
		}

		/// <summary>"void Output::RecreateElevationPage()": the shown page drawn again from its data.</summary>
		public static object RecreateElevationPage(params object[] parameters)
		{
			ModuleImpl.PagesControl.RefreshPage();
			return null;
		}

		/// <summary>
		/// Draws a page as it prints: white paper at the resolution given, each element of a custom
		/// page in its place, the plan of any other page fitted to the printable area (or at its
		/// custom scale).
		/// </summary>
		public static Bitmap RenderPage(AssociatedMode mode, PlanPageNodeSettings settings, float dpi)
		{
			PaperPrintSettings paper = GetPaper(settings);
			SizeF size = GetPaperSizeMm(paper);
			var bitmap = new Bitmap(Math.Max(1, (int)(size.Width / 25.4 * dpi)), Math.Max(1, (int)(size.Height / 25.4 * dpi)));
			bitmap.SetResolution(dpi, dpi);
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				g.Clear(Color.White);
				Rectangle Pixels(RectangleF mm) => Rectangle.Round(new RectangleF(mm.X / 25.4f * dpi, mm.Y / 25.4f * dpi, mm.Width / 25.4f * dpi, mm.Height / 25.4f * dpi));
				if (mode.Object is CustomOutputPage page)
				{
					// An element's shape lies at its location (its top-left corner), turned about it by its angle.
					foreach (OutputablePageElement element in page.Elements.ToList())
						DrawElement(g, element, Pixels(new RectangleF((float)element.Location.X, (float)element.Location.Y, (float)element.Width, (float)element.Height)));
				}
				else
				{
					double scale = settings != null && settings.HasCustomPaperSettings && paper.HasCustomScale ? paper.Scale : double.NaN;
					DrawPlan(g, mode, null, Pixels(GetPrintableMm(paper)), scale);
				}
			}
			return bitmap;
		}

		private static void DrawElement(Graphics g, OutputablePageElement element, Rectangle rect)
		{
			if (element.Angle != 0 && !(element is PlanPageElement))
			{
				// The views' print drawing takes the graphics' transform for a printer's: plans are drawn unturned.
				g.TranslateTransform(rect.X, rect.Y);
				g.RotateTransform((float)element.Angle);
				g.TranslateTransform(-rect.X, -rect.Y);
			}
			switch (element)
			{
				case PicturePageElement picture:
					Image image = picture.Bitmap ?? (File.Exists(ResolvePath(picture.ImagePath)) ? (picture.Bitmap = LoadBitmap(ResolvePath(picture.ImagePath))) : null);
					if (image != null)
						g.DrawImage(image, rect);
					break;
				case PlanPageElement plan:
					// The element's rectangle is the plan's extent at the element's scale: the plan fitted to it.
					DrawPlan(g, plan.AssociatedMode, plan.ActiveDrawingLayers, rect, double.NaN);
					break;
				case DraftPageElement draft when draft.DraftElement is Label label:
					using (var font = new Font(label.FontData?.Name ?? FontFamily.GenericSansSerif.Name, Math.Max(1f, (float)(label.FontData?.Size ?? 10)), label.FontData?.Style ?? FontStyle.Regular))
						g.DrawString(label.Text ?? string.Empty, font, Brushes.Black, rect);
					break;
			}
			g.ResetTransform();
		}

		/// <summary>The mode's plan into the pixel rectangle through its view's print drawing.</summary>
		private static void DrawPlan(Graphics g, AssociatedMode mode, DrawingLayers layers, Rectangle rect, double scale)
		{
			using (PritezaView view = CreateView(mode))
			{
				if (view == null)
					return;
				AssociatedMode previous = DraftElementManager.GetAssociatedMode();
				GraphicsState state = g.Save();
				try
				{
					DraftElementManager.SetCurrentAssociatedMode(mode);
					view.EnableDrawGrid = false;
					if (layers != null)
						view.ActiveDrawingLayers = layers;
					view.Draw(g, rect, ref scale, true, rect);
				}
				finally
				{
					g.Restore(state);
					DraftElementManager.SetCurrentAssociatedMode(previous);
				}
			}
		}

		/// <summary>
		/// The pages to print: the checked pages of the project; when it has none, the plan of the
		/// current level (the floor level page).
		/// </summary>
		public static List<KeyValuePair<AssociatedMode, PlanPageNodeSettings>> GetPrintedPages(Document document)
		{
			var pages = document.PlanPageNodeSettings.Where(p => p.Value != null && p.Value.Checked).ToList();
			if (pages.Count == 0 && document.CurrentLevel != null)
				pages.Add(new KeyValuePair<AssociatedMode, PlanPageNodeSettings>(new AssociatedMode(document.CurrentLevel, (int)WorkModeCategory.Level, (int)ViewModes.Floor), null));
			return pages;
		}

		/// <summary>
		/// "void Output::SaveToPdf(string, string)": the project's pages into the PDF file, one
		/// progress step a page. The output configuration named second would choose the pages; the
		/// dialog that writes configurations is not in the commit, so every configuration prints
		/// what the built-in "Alles" does: all checked pages.
		/// </summary>
		public static object SaveToPdf(params object[] parameters)
		{
			string fileName = parameters?.FirstOrDefault() as string;
			var progress = parameters != null && parameters.Length > 2 ? parameters[2] as ProgressHandler : null;
			Document document = Get.Document;
			if (string.IsNullOrEmpty(fileName) || document == null)
				return null;
			try
			{
				var pages = GetPrintedPages(document);
				progress?.SetMaxValue(pages.Count);
				using (var pdf = new PdfSharp.Pdf.PdfDocument())
				{
					foreach (var page in pages)
					{
						SizeF size = GetPaperSizeMm(GetPaper(page.Value));
						PdfSharp.Pdf.PdfPage pdfPage = pdf.AddPage();
						pdfPage.Width = PdfSharp.Drawing.XUnit.FromMillimeter(size.Width);
						pdfPage.Height = PdfSharp.Drawing.XUnit.FromMillimeter(size.Height);
						using (Bitmap bitmap = RenderPage(page.Key, page.Value, 150))
						using (var jpeg = new MemoryStream())
						{
							bitmap.Save(jpeg, System.Drawing.Imaging.ImageFormat.Jpeg);
							jpeg.Position = 0;
							using (PdfSharp.Drawing.XImage image = PdfSharp.Drawing.XImage.FromStream(jpeg))
							using (PdfSharp.Drawing.XGraphics graphics = PdfSharp.Drawing.XGraphics.FromPdfPage(pdfPage))
								graphics.DrawImage(image, 0, 0, pdfPage.Width.Point, pdfPage.Height.Point);
						}
						progress?.PerformStep();
					}
					pdf.Save(fileName);
				}
			}
			catch (Exception ex)
			{
				ErrorManager.Report("Output::SaveToPdf", ex);
			}
			return null;
		}

		/// <summary>
		/// "Image Output::GetFloorLevelPageImage()": the plan of the current level, as the level
		/// graphic renders it; null without a room.
		/// </summary>
		public static object GetFloorLevelPageImage(params object[] parameters)
		{
			Room room = Get.CurRoom ?? Get.CurLevel?.Rooms.Cast<Room>().FirstOrDefault();
			if (room == null)
				return null;
			using (var graphic = new LevelGraphic2D())
				return graphic.RenderToBitmap(room, 0);
		}
	}
}
