using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Framework.DB.Tile.Tools;

namespace SanitaryBrowser
{
	/// <summary>
	/// Price list of catalogue objects as delimited text: one row per order number of an object
	/// (BrandID, ObjectID, Order Number, Price, EAN), written for editing and read back into the catalogues.
	/// </summary>
	public class DrametroPriceCsv
	{
		public delegate void PercentDoneHandler(int value);
		public static event PercentDoneHandler PercentDone;

		/// <summary>Set to stop a running export or import; cleared when the next one starts.</summary>
		public static bool CancelJob { get; set; }

		public class DrametroPriceRow
		{
			public string BrandID;
			public string ObjectID;
			public string OrderNumber;
			public double Price;
			public string Ean;
		}

		public static void ExportPrices(string path, List<ISanitary> objects, string delimiter)
		{
			CancelJob = false;
			CsvWriter writer = new CsvWriter(path) { ValueSeparator = delimiter };
			writer.WriteLine("BrandID" + delimiter + "ObjectID" + delimiter + "Order Number" + delimiter + "Price" + delimiter + "EAN");
			for (int i = 0; i < objects.Count && !CancelJob; i++)
			{
				ISanitary obj = objects[i];
				foreach (string orderNumber in obj.GetAllOrderNumbers())
				{
					writer.Write(obj.BrandID);
					writer.Write(obj.ObjectID);
					writer.Write(orderNumber);
					writer.Write(SanitaryDataAccess.Instance.GetPrice(obj, orderNumber).ToString(CultureInfo.InvariantCulture));
					writer.WriteLine(SanitaryDataAccess.Instance.GetEan(obj, orderNumber));
				}
				PercentDone?.Invoke((i + 1) * 100 / objects.Count);
			}
			writer.Close();
		}

		/// <summary>
		/// Reads a file written by ExportPrices (tab or semicolon separated, header first) and writes its prices
		/// and EANs into the catalogues. Rows with an unreadable price are skipped.
		/// </summary>
		public static void ImportPrices(string path)
		{
			CancelJob = false;
			string[] lines = File.ReadAllLines(path, Encoding.Unicode);
			List<DrametroPriceRow> rows = new List<DrametroPriceRow>();
			for (int i = 1; i < lines.Length && !CancelJob; i++)
			{
				string[] cells = lines[i].Split(lines[i].Contains("\t") ? '\t' : ';');
				double price;
				if (cells.Length >= 4 && double.TryParse(cells[3], NumberStyles.Float, CultureInfo.InvariantCulture, out price))
				{
					rows.Add(new DrametroPriceRow { BrandID = cells[0], ObjectID = cells[1], OrderNumber = cells[2], Price = price, Ean = cells.Length > 4 ? cells[4] : "" });
				}
				PercentDone?.Invoke(i * 100 / lines.Length);
			}
			SanitaryDataAccess.Instance.ImportDrametroPrices(rows);
		}
	}
}
