using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Output.Gaeb;
using Output.PartLists;
using Priteza.Datamodel.Database;
using Label = Priteza.Datamodel.DraftElements.Labels.Label;
using View = Priteza.Framework.UI.View;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Tiles.Tiling.TileOffcuts;
using Priteza.Framework;
using Priteza.Framework.DB.Managers;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.DraftElements;
using Priteza.Framework.UI;
using Priteza.Framework.Util.DXF;

namespace Output
{
	/// <summary>
	/// "void Output::ShowPicturePrintForm(List&lt;Image&gt;, bool)": the pictures printed one a page,
	/// each fitted to the page's margins; for the project's own photos the project's name heads each
	/// page. The form shows the print preview; Print asks for the printer.
	/// </summary>
	public class PicturePrintForm : Form
	{
		private readonly List<Image> m_images;
		private readonly string m_title;
		private int m_page;

		public PicturePrintForm(List<Image> images, bool projectPhotos)
		{
			m_images = images ?? new List<Image>();
			m_title = projectPhotos && Get.Document != null ? Path.GetFileNameWithoutExtension(Get.Document.FileName) : null;
			Text = ModuleImpl.OutputStrings.PRINT_PICTURES;
			Size = new Size(800, 600);
			Document = new PrintDocument();
			Document.BeginPrint += (s, e) => m_page = 0;
			Document.PrintPage += PrintPage;
			var print = new Button { Text = ModuleImpl.OutputStrings.PRINT, Dock = DockStyle.Bottom };
			print.Click += (s, e) =>
			{
				using (var dialog = new PrintDialog { Document = Document })
					if (dialog.ShowDialog(this) == DialogResult.OK)
						Document.Print();
			};
			Controls.Add(new PrintPreviewControl { Document = Document, Dock = DockStyle.Fill });
			Controls.Add(print);
		}

		public PrintDocument Document { get; }

		private void PrintPage(object sender, PrintPageEventArgs e)
		{
			Rectangle bounds = e.MarginBounds;
			if (m_title != null)
			{
				using (var font = new Font(FontFamily.GenericSansSerif, 12))
					e.Graphics.DrawString(m_title, font, Brushes.Black, bounds.Location);
				bounds = Rectangle.FromLTRB(bounds.Left, bounds.Top + 30, bounds.Right, bounds.Bottom);
			}
			if (m_page < m_images.Count)
			{
				Image image = m_images[m_page];
				float scale = Math.Min((float)bounds.Width / image.Width, (float)bounds.Height / image.Height);
				e.Graphics.DrawImage(image, bounds.X + (bounds.Width - image.Width * scale) / 2, bounds.Y + (bounds.Height - image.Height * scale) / 2, image.Width * scale, image.Height * scale);
			}
			e.HasMorePages = ++m_page < m_images.Count;
		}

		public static object Open(params object[] parameters)
		{
			var images = parameters?.FirstOrDefault() as List<Image>;
			bool projectPhotos = parameters != null && parameters.Length > 1 && parameters[1] is bool b && b;
			new PicturePrintForm(images, projectPhotos).Show();
			return null;
		}
	}

	/// <summary>
	/// "void Output::ShowSelectOutputSymbolDialog()": the symbols of the user's symbol library in a
	/// list; the one chosen is placed as a drop of it from the library places it.
	/// </summary>
	public class SelectOutputSymbolForm : Form
	{
		private readonly ListBox m_symbols = new ListBox { Dock = DockStyle.Fill };

		public SelectOutputSymbolForm()
		{
			Text = ModuleImpl.OutputStrings.SELECT_SYMBOL;
			Size = new Size(320, 420);
			var manager = new OutputSymbolsDatabaseManager();
			foreach (IDatabaseBrand brand in manager.GetBrands())
				foreach (IDatabaseObject symbol in manager.GetDatabaseObjects(brand).OfType<OutputSymbolsDatabaseObject>())
					m_symbols.Items.Add(symbol);
			m_symbols.DisplayMember = nameof(OutputSymbolsDatabaseObject.Name);
			var ok = new Button { Text = ModuleImpl.OutputStrings.OK, Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
			m_symbols.DoubleClick += (s, e) => { DialogResult = DialogResult.OK; };
			Controls.Add(m_symbols);
			Controls.Add(ok);
			AcceptButton = ok;
		}

		public OutputSymbolsDatabaseObject SelectedSymbol => m_symbols.SelectedItem as OutputSymbolsDatabaseObject;

		public static object Open(params object[] parameters)
		{
			using (var form = new SelectOutputSymbolForm())
				if (form.ShowDialog() == DialogResult.OK && form.SelectedSymbol != null)
					DragDropHandler.PlaceOutputSymbol(form.SelectedSymbol);
			return null;
		}
	}

	/// <summary>
	/// "void Output::HydrolexExportDialog.Show()": the export for the Hydrolex trade program. Its own
	/// import format is not in the commit; the dialog writes the project's bill of quantities in
	/// GAEB DA XML, the published exchange format that such trade programs read.
	/// </summary>
	public static class HydrolexExportDialog
	{
		public static object Show(params object[] parameters)
		{
			return GaebExporter.Export(parameters);
		}
	}

	/// <summary>
	/// "void Output::SaveTileReuseDxfData()": the cut tiles of the project for a cutting machine, one
	/// DXF file a tile that pieces are cut from (the piece and the offcuts cut from it for others),
	/// drawn by the tile reuse view through the framework's DXF exporter.
	/// </summary>
	public static class TileCutsExporter
	{
		private class TileCutsView : BaseTileReuseInfoView
		{
			private readonly Tile m_tile;

			public TileCutsView(Tile tile)
			{
				m_tile = tile;
			}

			public override Tile Tile => m_tile;
		}

		public static object Save(params object[] parameters)
		{
			if (Get.Document == null)
				return null;
			ProjectPartLists.CalculateTilePackets(Get.Document);
			var cuts = Get.TileSelector.TileReuseData.SelectMany(t => t.Value).ToList();
			if (cuts.Count == 0)
			{
				PritezaMessageBox.Show(ModuleImpl.OutputStrings.NO_TILE_CUTS, PritezaMessageBoxTypes.Info);
				return null;
			}
			string fileName = parameters?.FirstOrDefault() as string ?? PartListExporter.AskFileName("DXF (*.dxf)|*.dxf", "dxf", null);
			if (fileName == null)
				return null;
			try
			{
				string folder = Path.GetDirectoryName(fileName), name = Path.GetFileNameWithoutExtension(fileName);
				int index = 0;
				foreach (TileReuseData cut in cuts)
					using (var view = new TileCutsView(cut.TileRegion.Tile))
						DXFExporter2D.Instance.ExportTileCuts(Path.Combine(folder, name + "_" + (++index) + ".dxf"), view, cut);
			}
			catch (Exception ex)
			{
				ErrorManager.Report("Output::SaveTileReuseDxfData", ex);
				PritezaMessageBox.Show(ModuleImpl.OutputStrings.EXPORT_FAILED + " " + ex.Message, PritezaMessageBoxTypes.Error);
			}
			return null;
		}
	}

	/// <summary>
	/// "void Output::EditOutputLabelText(Point2D)": the text of the label under edit (the current
	/// draft element, or the label element of the current custom page) edited in place, in the
	/// work view, or the output's inner view.
	/// </summary>
	public static class OutputLabelEditor
	{
		public static object Edit(params object[] parameters)
		{
			Label label = Get.CurDraftElement as Label ?? (Get.CurrentCustomPage?.CurrentElement as Priteza.Datamodel.Output.CustomPageElements.DraftPageElement)?.DraftElement as Label;
			View view = Get.UIManager.StandardToolBar.WorkView ?? (View)ModuleImpl.PagesControl.InnerView;
			if (label == null || view == null)
				return null;
			LabelEditor.Instance.Edit(view, label);
			return null;
		}
	}
}
