using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Priteza.Framework;
using Priteza.Framework.DB.Tile.Tools;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.UI;
using Document = Priteza.Datamodel.Document.Document;

namespace Output.PartLists
{
	/// <summary>
	/// One row of the exported part lists: tiles, sanitary objects and materials in one table.
	/// </summary>
	public class PartListRow
	{
		public string Group;
		public string OrderNumber;
		public string Brand;
		public string Description;
		public string Size;
		public double Quantity;
		public string PriceUnit;
		public double UnitPrice;
		public double TotalPrice;
		public string EAN;

		public static readonly string[] Columns = { "Group", "OrderNumber", "Brand", "Description", "Size", "Quantity", "PriceUnit", "UnitPrice", "TotalPrice", "EAN" };

		public string[] Values => new[] { Group, OrderNumber, Brand, Description, Size, ProjectPartLists.Format(Quantity), PriceUnit, ProjectPartLists.Format(UnitPrice), ProjectPartLists.Format(TotalPrice), EAN };
	}

	/// <summary>
	/// Writes the project's part lists to a delimited text file (the CSV export, and the Excel export
	/// where Excel is absent) or to an Access database.
	/// </summary>
	public static class PartListExporter
	{
		public static List<PartListRow> GetRows(Document document)
		{
			var rows = new List<PartListRow>();
			foreach (var t in ProjectPartLists.GetTileRows(document))
				rows.Add(new PartListRow { Group = ModuleImpl.OutputStrings.TILES, OrderNumber = t.OrderNumber, Brand = t.BrandName, Description = t.Description, Size = t.Size, Quantity = Parse(t.Quantity), PriceUnit = t.PriceUnit, UnitPrice = Parse(t.UnitPrice), TotalPrice = Parse(t.SumPrice), EAN = t.EANCode });
			foreach (var s in ProjectPartLists.GetSanitaryRows(document))
				rows.Add(new PartListRow { Group = ModuleImpl.OutputStrings.SANITARY, OrderNumber = s.OrderNumber, Brand = s.BrandName, Description = s.Description, Size = s.Size, Quantity = s.Quantity, PriceUnit = s.PriceUnit, UnitPrice = s.UnitPrice, TotalPrice = s.SumPrice, EAN = s.EANCode });
			foreach (var m in ProjectPartLists.GetMaterialRows(document))
				rows.Add(new PartListRow { Group = ModuleImpl.OutputStrings.MATERIALS, OrderNumber = m.OrderNumber, Brand = m.BrandName, Description = m.Description, Size = string.Empty, Quantity = m.Quantity, PriceUnit = m.PriceUnit, UnitPrice = Parse(m.UnitPrice), TotalPrice = Parse(m.SumPrice), EAN = string.Empty });
			return rows;
		}

		private static double Parse(string value)
		{
			return double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out double result) ? result : 0;
		}

		/// <summary>
		/// The rows of the open project, or null after telling the user why there are none (no
		/// project, or a project without tiles, sanitary objects and materials).
		/// </summary>
		public static List<PartListRow> GetRowsOrTell()
		{
			Document document = Get.Document;
			if (document == null)
			{
				PritezaMessageBox.Show(ModuleImpl.OutputStrings.NO_PROJECT, PritezaMessageBoxTypes.Info);
				return null;
			}
			List<PartListRow> rows = GetRows(document);
			if (rows.Count == 0)
			{
				PritezaMessageBox.Show(ModuleImpl.OutputStrings.PART_LIST_EMPTY, PritezaMessageBoxTypes.Info);
				return null;
			}
			return rows;
		}

		/// <summary>A file name from the save dialog, the project's name proposed; null when cancelled.</summary>
		public static string AskFileName(string filter, string extension, string suggestedName)
		{
			using (var dialog = new SaveFileDialog { Filter = filter, DefaultExt = extension, AddExtension = true })
			{
				dialog.FileName = Path.GetFileNameWithoutExtension(suggestedName ?? Get.Document?.FileName ?? "PartList");
				return dialog.ShowDialog() == DialogResult.OK ? dialog.FileName : null;
			}
		}

		public static void WriteCsv(string fileName, List<PartListRow> rows)
		{
			var writer = new CsvWriter(fileName);
			try
			{
				foreach (string column in PartListRow.Columns)
					writer.Write(column);
				writer.WriteLine();
				foreach (PartListRow row in rows)
				{
					foreach (string value in row.Values)
						writer.Write((value ?? string.Empty).Replace('\t', ' ').Replace('\n', ' ').Replace('\r', ' '));
					writer.WriteLine();
				}
			}
			finally
			{
				writer.Close();
			}
		}

		/// <summary>"void Output::ExportPartLists": the part lists to a CSV file (given, or asked for).</summary>
		public static object ExportPartLists(params object[] parameters)
		{
			List<PartListRow> rows = GetRowsOrTell();
			if (rows == null)
				return null;
			string fileName = parameters?.FirstOrDefault() as string ?? AskFileName("CSV (*.csv)|*.csv", "csv", null);
			if (fileName == null)
				return null;
			try
			{
				WriteCsv(fileName, rows);
			}
			catch (Exception ex)
			{
				ErrorManager.Report("Output::ExportPartLists", ex);
				PritezaMessageBox.Show(ModuleImpl.OutputStrings.EXPORT_FAILED + " " + ex.Message, PritezaMessageBoxTypes.Error);
			}
			return null;
		}

		/// <summary>
		/// "void Output::ExcelExporter" (the project's file name given): Excel reads the part lists
		/// as a tab-separated file, written as the CSV export writes it and, where Excel is
		/// installed, opened in it.
		/// </summary>
		public static object ExportToExcel(params object[] parameters)
		{
			List<PartListRow> rows = GetRowsOrTell();
			if (rows == null)
				return null;
			string projectName = parameters?.FirstOrDefault() as string;
			string fileName = AskFileName("CSV (*.csv)|*.csv", "csv", projectName);
			if (fileName == null)
				return null;
			try
			{
				WriteCsv(fileName, rows);
				if (ModuleImpl.IsExcelInstalled())
					Process.Start(fileName);
			}
			catch (Exception ex)
			{
				ErrorManager.Report("Output::ExcelExporter", ex);
				PritezaMessageBox.Show(ModuleImpl.OutputStrings.EXPORT_FAILED + " " + ex.Message, PritezaMessageBoxTypes.Error);
			}
			return null;
		}

		/// <summary>
		/// "void Output::ExportPartListsToMdb": a new Access database (through the Jet engine's
		/// ADOX catalogue) holding the table PartList. Where the engine is missing the user is told.
		/// </summary>
		public static object ExportToMdb(params object[] parameters)
		{
			List<PartListRow> rows = GetRowsOrTell();
			if (rows == null)
				return null;
			string fileName = parameters?.FirstOrDefault() as string ?? AskFileName("Access (*.mdb)|*.mdb", "mdb", null);
			if (fileName == null)
				return null;
			try
			{
				WriteMdb(fileName, rows);
			}
			catch (Exception ex)
			{
				ErrorManager.Report("Output::ExportPartListsToMdb", ex);
				PritezaMessageBox.Show(ModuleImpl.OutputStrings.MDB_ENGINE_MISSING + " " + ex.Message, PritezaMessageBoxTypes.Error);
			}
			return null;
		}

		private static void WriteMdb(string fileName, List<PartListRow> rows)
		{
			string connectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + fileName + ";Jet OLEDB:Engine Type=5";
			Type catalogType = Type.GetTypeFromProgID("ADOX.Catalog", true);
			object catalog = Activator.CreateInstance(catalogType);
			try
			{
				catalogType.InvokeMember("Create", System.Reflection.BindingFlags.InvokeMethod, null, catalog, new object[] { connectionString });
			}
			finally
			{
				System.Runtime.InteropServices.Marshal.ReleaseComObject(catalog);
			}
			using (var connection = new OleDbConnection(connectionString))
			{
				connection.Open();
				using (var create = new OleDbCommand("CREATE TABLE PartList ([Group] TEXT(50), OrderNumber TEXT(100), Brand TEXT(100), Description MEMO, [Size] TEXT(50), Quantity DOUBLE, PriceUnit TEXT(50), UnitPrice DOUBLE, TotalPrice DOUBLE, EAN TEXT(50))", connection))
					create.ExecuteNonQuery();
				foreach (PartListRow row in rows)
					using (var insert = new OleDbCommand("INSERT INTO PartList VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?)", connection))
					{
						insert.Parameters.AddWithValue("@Group", row.Group ?? string.Empty);
						insert.Parameters.AddWithValue("@OrderNumber", row.OrderNumber ?? string.Empty);
						insert.Parameters.AddWithValue("@Brand", row.Brand ?? string.Empty);
						insert.Parameters.AddWithValue("@Description", row.Description ?? string.Empty);
						insert.Parameters.AddWithValue("@Size", row.Size ?? string.Empty);
						insert.Parameters.AddWithValue("@Quantity", row.Quantity);
						insert.Parameters.AddWithValue("@PriceUnit", row.PriceUnit ?? string.Empty);
						insert.Parameters.AddWithValue("@UnitPrice", row.UnitPrice);
						insert.Parameters.AddWithValue("@TotalPrice", row.TotalPrice);
						insert.Parameters.AddWithValue("@EAN", row.EAN ?? string.Empty);
						insert.ExecuteNonQuery();
					}
			}
		}
	}
}
