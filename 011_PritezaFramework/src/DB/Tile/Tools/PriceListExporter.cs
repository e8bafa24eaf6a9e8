/*
 * Exports tiles to a tab-separated price list and imports such a file back, updating price, price
 * unit, order number and barcode on tiles already in the tile database. Import first reads the
 * whole file through LoadDataFromCsvFile into a dictionary keyed by tile ID. It then looks up each
 * tile through Get.TileDBManager, applies the entry and writes any barcode that differs from the
 * stored barcode table. Finally it saves every touched tile in one UpdateTiles call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Priteza.Datamodel.Tiles;
using Priteza.Framework.Diagnostics;

namespace Priteza.Framework.DB.Tile.Tools
{
	using Tile = Priteza.Datamodel.Tiles.Tile;

	public class PriceListExporter
	{
		/// <summary>
		/// One parsed row of the import file. PriceUnit is null when the unit name matched none of
		/// the known price units.
		/// </summary>
		private class PriceEntry
		{
			private PriceUnit priceUnit;

			private float price;

			private string barcode;

			private string orderNumber;

			public PriceUnit PriceUnit => priceUnit;

			public float Price => price;

			public string Barcode => barcode;

			public string OrderNumber => orderNumber;

			public PriceEntry(PriceUnit priceUnit, float price, string barcode, string orderNumber)
			{
				this.priceUnit = priceUnit;
				this.price = price;
				this.barcode = barcode;
				this.orderNumber = orderNumber;
			}
		}

		private const char FieldSeparator = '\t';

		public static void Export(TileCollection tiles, string pathToFile, bool isReadonly = true)
		{
			if (tiles == null)
			{
				throw new ArgumentNullException("tiles == null");
			}
			// An empty path is rejected the same way as null.
			if (pathToFile == null || pathToFile == string.Empty)
			{
				throw new ArgumentNullException("pathToFile == null");
			}
			WriteCsvFile(tiles, pathToFile, isReadonly);
		}

		public static TileCollection Import(string pathToFile)
		{
			if (pathToFile == null || pathToFile == string.Empty)
			{
				throw new ArgumentNullException("pathToFile == null");
			}
			Dictionary<uint, PriceEntry> priceEntries = LoadDataFromCsvFile(pathToFile);
			TileCollection tileCollection = new TileCollection();
			// Keeps the same tile object from being added to tileCollection more than once.
			Dictionary<Tile, Tile> addedTiles = new Dictionary<Tile, Tile>();
			int entryCount = 0;
			// The barcode table is read once, before the loop, and is not refreshed as barcodes
			// are written.
			Hashtable tileBarcodes = Get.TileDBManager.GetTileBarcodes();
			foreach (KeyValuePair<uint, PriceEntry> item in priceEntries)
			{
				entryCount++;
				uint key = item.Key;
				Tile tileByID = Get.TileDBManager.GetTileByID(key);
				// Rows whose ID is not in the tile database are skipped without any report.
				if (tileByID == null)
				{
					continue;
				}
				PriceEntry entry = item.Value;
				if (entry == null)
				{
					continue;
				}
				tileByID.Price = entry.Price;
				tileByID.PriceUnit = entry.PriceUnit;
				// The order number is only overwritten on tiles whose brand is not read-only, and
				// an empty cell never clears the existing value.
				if (tileByID.Brand != null && !tileByID.Brand.ReadOnly && !string.IsNullOrEmpty(entry.OrderNumber))
				{
					tileByID.OrderNumber = entry.OrderNumber;
				}
				if (!addedTiles.ContainsKey(tileByID))
				{
					addedTiles.Add(tileByID, tileByID);
					tileCollection.Add(tileByID);
				}
				// An empty barcode cell leaves the stored barcode alone. The tile is still saved
				// for its price change.
				if (string.IsNullOrEmpty(entry.Barcode))
				{
					continue;
				}
				string currentBarcode = "";
				if (tileBarcodes.ContainsKey(tileByID.TileID))
				{
					currentBarcode = tileBarcodes[tileByID.TileID].ToString();
				}
				// The barcode is written only when it differs from the stored one; for example,
				// stored 4001234 and file 4001234 cause no update.
				if (currentBarcode != entry.Barcode)
				{
					Get.TileDBManager.UpdateTileBarcode(tileByID.TileID, entry.Barcode, 0);
					tileByID.EANCode = entry.Barcode;
				}
			}
			// Price, unit and order number changes are persisted here in one batch, while barcodes
			// were already written one by one above.
			Get.TileDBManager.UpdateTiles(tileCollection, updateAdvancedMaterial: false);
			return tileCollection;
		}

		private static void WriteCsvFile(TileCollection tiles, string pathToFile, bool isReadonly)
		{
			// The three custom columns appear only in the header, so each data row ends before
			// them. When isReadonly is false, the two original-tile columns are added to both the
			// header and the rows.
			CsvWriter csvWriter = new CsvWriter(pathToFile);
			csvWriter.Write("IDCode");
			csvWriter.Write(FrameworkStrings.ORDER_NUMBER);
			csvWriter.Write(FrameworkStrings.PRICE_UNIT);
			csvWriter.Write(FrameworkStrings.PRICE);
			csvWriter.Write(FrameworkStrings.BARCODE);
			csvWriter.Write(FrameworkStrings.BRAND);
			csvWriter.Write(FrameworkStrings.SERIES);
			if (!isReadonly)
			{
				csvWriter.Write("Original TileID");
				csvWriter.Write("Original TileBrandName");
			}
			csvWriter.Write(FrameworkStrings.CUSTOM_MANUFACTURER);
			csvWriter.Write(FrameworkStrings.CUSTOM_SERIES);
			csvWriter.Write(FrameworkStrings.CUSTOM_ORDERNUMBER);
			csvWriter.WriteLine();
			foreach (Tile item in tiles)
			{
				string priceUnitName = "";
				if (item.PriceUnit != null)
				{
					priceUnitName = item.PriceUnit.Name;
				}
				csvWriter.Write(item.TileID.ToString());
				csvWriter.WriteNumeric(item.OrderNumber);
				csvWriter.Write(priceUnitName);
				// The price is written with the current culture's formatting, e.g. 12,5 under a
				// comma culture. The loader accepts either separator.
				csvWriter.Write(item.Price.ToString());
				csvWriter.Write(item.EANCode);
				csvWriter.Write(item.Brand?.ShortName);
				csvWriter.Write(item.Series?.Name);
				if (!isReadonly)
				{
					csvWriter.Write(item.OriginalTileID);
					csvWriter.Write(item.OriginalTileBrandName);
				}
				csvWriter.WriteLine();
			}
			csvWriter.Close();
		}

		/// <summary>
		/// Uses fixed column positions: 0 is the tile ID, 1 the order number, 2 the price unit
		/// name, 3 the price and an optional 4 the barcode. The first line is treated as a header
		/// and skipped.
		/// </summary>
		private static Dictionary<uint, PriceEntry> LoadDataFromCsvFile(string pathToFile)
		{
			FileStream fileStream = null;
			StreamReader streamReader = null;
			Dictionary<uint, PriceEntry> priceEntries = new Dictionary<uint, PriceEntry>();
			try
			{
				streamReader = new StreamReader(pathToFile);
				streamReader.ReadLine();
				string line = streamReader.ReadLine();
				while (line != null)
				{
					string[] fields = line.Split('\t');
					// Any row that fails to parse (a non-numeric ID, fewer than four fields or a
					// bad price) is dropped by the empty catch, and reading continues.
					try
					{
						uint key = uint.Parse(fields[0]);
						string orderNumber = fields[1];
						// The export writes the order number as the formula ="..." (WriteNumeric); its text is the number.
						if (orderNumber.StartsWith("=\"") && orderNumber.EndsWith("\"") && orderNumber.Length > 2)
						{
							// For example, ="123" has length 6, so Substring(2, 3) yields 123.
							orderNumber = orderNumber.Substring(2, orderNumber.Length - 3);
						}
						string priceUnitName = fields[2];
						string priceText = fields[3];
						string barcode = "";
						if (fields.Length >= 5)
						{
							barcode = fields[4];
						}
						// An empty price cell becomes 0.
						if (priceText == "")
						{
							priceText = "0";
						}
						string normalizedPrice = priceText;
						// When both separators appear, the later one is taken as the decimal point
						// and the other is removed. So 1.234,56 becomes 1234,56 and then 1234.56,
						// and 1,234.56 becomes 1234.56.
						if (priceText.IndexOf('.') > 0 && priceText.IndexOf(',') > 0)
						{
							normalizedPrice = priceText.LastIndexOf('.') > priceText.LastIndexOf(',') ? priceText.Replace(",", "") : priceText.Replace(".", "");
						}
						// A single separator is always treated as decimal, so 1,234 parses as
						// 1.234, not 1234.
						normalizedPrice = normalizedPrice.Replace(",", ".");
						float price = float.Parse(normalizedPrice, NumberFormatInfo.InvariantInfo);
						PriceUnit priceUnit = null;
						foreach (PriceUnit unit in Get.TileDBManager.PriceUnits)
						{
							if (unit.Name == priceUnitName)
							{
								priceUnit = unit;
								break;
							}
						}
						PriceEntry value = new PriceEntry(priceUnit, price, barcode, orderNumber);
						// The first row for a tile ID wins, and later rows with the same ID are
						// ignored.
						if (!priceEntries.ContainsKey(key))
						{
							priceEntries.Add(key, value);
						}
					}
					catch
					{
					}
					line = streamReader.ReadLine();
				}
			}
			catch (Exception e)
			{
				// A failure outside the row loop, such as opening the file, is reported, and the
				// entries read so far (possibly none) are returned instead of throwing.
				ErrorManager.Report("PriceListExporter::LoadDataFromCsvFile", e.Message, sendOnline: true);
			}
			if (streamReader != null)
			{
				streamReader.Close();
			}
			fileStream?.Close();
			return priceEntries;
		}
	}
}
