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
			Dictionary<uint, PriceEntry> dictionary = LoadDataFromCsvFile(pathToFile);
			TileCollection tileCollection = new TileCollection();
			Dictionary<Tile, Tile> dictionary2 = new Dictionary<Tile, Tile>();
			int num = 0;
			Hashtable tileBarcodes = Get.TileDBManager.GetTileBarcodes();
			foreach (KeyValuePair<uint, PriceEntry> item3 in dictionary)
			{
				num++;
				uint key = item3.Key;
				Tile tileByID = Get.TileDBManager.GetTileByID(key);
				if (tileByID == null)
				{
					continue;
				}
				PriceEntry entry = item3.Value;
				if (entry == null)
				{
					continue;
				}
				tileByID.Price = entry.Price;
				tileByID.PriceUnit = entry.PriceUnit;
				if (tileByID.Brand != null && !tileByID.Brand.ReadOnly && !string.IsNullOrEmpty(entry.OrderNumber))
				{
					tileByID.OrderNumber = entry.OrderNumber;
				}
				if (!dictionary2.ContainsKey(tileByID))
				{
					dictionary2.Add(tileByID, tileByID);
					tileCollection.Add(tileByID);
				}
				if (string.IsNullOrEmpty(entry.Barcode))
				{
					continue;
				}
				string text = "";
				if (tileBarcodes.ContainsKey(tileByID.TileID))
				{
					text = tileBarcodes[tileByID.TileID].ToString();
				}
				if (text != entry.Barcode)
				{
					Get.TileDBManager.UpdateTileBarcode(tileByID.TileID, entry.Barcode, 0);
					tileByID.EANCode = entry.Barcode;
				}
			}
			Get.TileDBManager.UpdateTiles(tileCollection, updateAdvancedMaterial: false);
			return tileCollection;
		}

		private static void WriteCsvFile(TileCollection tiles, string pathToFile, bool isReadonly)
		{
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
				string text = "";
				if (item.PriceUnit != null)
				{
					text = item.PriceUnit.Name;
				}
				csvWriter.Write(item.TileID.ToString());
				csvWriter.WriteNumeric(item.OrderNumber);
				csvWriter.Write(text);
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

		private static Dictionary<uint, PriceEntry> LoadDataFromCsvFile(string pathToFile)
		{
			FileStream fileStream = null;
			StreamReader streamReader = null;
			Dictionary<uint, PriceEntry> dictionary = new Dictionary<uint, PriceEntry>();
			try
			{
				streamReader = new StreamReader(pathToFile);
				streamReader.ReadLine();
				string text = streamReader.ReadLine();
				while (text != null)
				{
					string[] array = null;
					array = text.Split('\t');
					try
					{
						uint key = uint.Parse(array[0]);
						string text2 = array[1];
						// The export writes the order number as the formula ="..." (WriteNumeric); its text is the number.
						if (text2.StartsWith("=\"") && text2.EndsWith("\"") && text2.Length > 2)
						{
							text2 = text2.Substring(2, text2.Length - 3);
						}
						string text3 = array[2];
						string text4 = array[3];
						string text5 = "";
						if (array.Length >= 5)
						{
							text5 = array[4];
						}
						if (text4 == "")
						{
							text4 = "0";
						}
						string text6 = text4;
						if (text4.IndexOf('.') > 0 && text4.IndexOf(',') > 0)
						{
							text6 = text4.LastIndexOf('.') > text4.LastIndexOf(',') ? text4.Replace(",", "") : text4.Replace(".", "");
						}
						text6 = text6.Replace(",", ".");
						float price = float.Parse(text6, NumberFormatInfo.InvariantInfo);
						PriceUnit priceUnit = null;
						foreach (PriceUnit priceUnit2 in Get.TileDBManager.PriceUnits)
						{
							if (priceUnit2.Name == text3)
							{
								priceUnit = priceUnit2;
								break;
							}
						}
						PriceEntry value = new PriceEntry(priceUnit, price, text5, text2);
						if (!dictionary.ContainsKey(key))
						{
							dictionary.Add(key, value);
						}
					}
					catch
					{
					}
					text = streamReader.ReadLine();
				}
			}
			catch (Exception e)
			{
				ErrorManager.Report("PriceListExporter::LoadDataFromCsvFile", e.Message, sendOnline: true);
			}
			if (streamReader != null)
			{
				streamReader.Close();
			}
			fileStream?.Close();
			return dictionary;
		}
	}
}
