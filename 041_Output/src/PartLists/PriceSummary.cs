using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Priteza.Datamodel.Details;
using Priteza.Framework;
using Document = Priteza.Datamodel.Document.Document;

namespace Output.PartLists
{
	/// <summary>
	/// The price figures of a project: the totals of its tiles, sanitary objects and materials, their
	/// net sum, the value added tax of the tile part list (none while it is not set) and the gross sum.
	/// </summary>
	public class PriceSummary
	{
		public double Tiles { get; private set; }
		public double Sanitary { get; private set; }
		public double Materials { get; private set; }
		public double Net => Tiles + Sanitary + Materials;
		public double VatPercent { get; private set; }
		public double Vat => Net * VatPercent / 100.0;
		public double Gross => Net + Vat;

		public static PriceSummary Calculate(Document document)
		{
			float vat = document.TilePartListData.VAT;
			return new PriceSummary
			{
				Tiles = ProjectPartLists.GetTileRows(document).Sum(r => double.Parse(r.SumPrice, System.Globalization.CultureInfo.InvariantCulture)),
				Sanitary = ProjectPartLists.GetSanitaryRows(document).Sum(r => (double)r.SumPrice),
				Materials = document.MaterialPackets.Sum(p => p.Price),
				VatPercent = float.IsNaN(vat) ? 0 : vat
			};
		}

		/// <summary>
		/// "void Output::ShowPriceSummary(Point startingLocation)": the summary of the open project in
		/// a small window at the given screen point, with the border style given after it.
		/// </summary>
		public static object Show(params object[] parameters)
		{
			if (Get.Document == null)
				return null;
			var form = new PriceSummaryForm(Calculate(Get.Document));
			if (parameters != null && parameters.Length > 0 && parameters[0] is Point location)
			{
				form.StartPosition = FormStartPosition.Manual;
				form.Location = location;
			}
			if (parameters != null && parameters.Length > 1 && parameters[1] is FormBorderStyle style)
				form.FormBorderStyle = style;
			form.Show();
			return null;
		}
	}

	/// <summary>The price summary window: one line a figure, the amount right-aligned.</summary>
	public class PriceSummaryForm : Form
	{
		public PriceSummaryForm(PriceSummary summary)
		{
			Summary = summary;
			Text = ModuleImpl.OutputStrings.PRICE_SUMMARY;
			ShowInTaskbar = false;
			Deactivate += (s, e) => { if (FormBorderStyle == FormBorderStyle.None) Close(); };
			var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoSize = true, Padding = new Padding(8) };
			string currency = Currency.Default.Symbol;
			AddLine(table, ModuleImpl.OutputStrings.TILES, summary.Tiles, currency);
			AddLine(table, ModuleImpl.OutputStrings.SANITARY, summary.Sanitary, currency);
			AddLine(table, ModuleImpl.OutputStrings.MATERIALS, summary.Materials, currency);
			AddLine(table, ModuleImpl.OutputStrings.NET_TOTAL, summary.Net, currency);
			AddLine(table, string.Format(ModuleImpl.OutputStrings.VAT, summary.VatPercent), summary.Vat, currency);
			AddLine(table, ModuleImpl.OutputStrings.GROSS_TOTAL, summary.Gross, currency);
			Controls.Add(table);
			AutoSize = true;
			AutoSizeMode = AutoSizeMode.GrowAndShrink;
		}

		public PriceSummary Summary { get; }

		private static void AddLine(TableLayoutPanel table, string name, double value, string currency)
		{
			table.Controls.Add(new Label { Text = name, AutoSize = true });
			table.Controls.Add(new Label { Text = value.ToString("N2") + " " + currency, AutoSize = true, TextAlign = ContentAlignment.MiddleRight, Anchor = AnchorStyles.Right });
		}
	}
}
