/*
 * Persists price data under the user data path's Prices folder. The full list of route configs
 * goes to one XML file, and each config's price items go to their own CSV file. Loading configs
 * yields null when the XML file is missing or cannot be read, while loading a brand's items yields
 * an empty list when its CSV is missing. All members are static, so the saving flag is shared by
 * every caller in the process.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Priteza.Datamodel.Details;
using Priteza.Framework.Diagnostics;
using static Priteza.Framework.Get;

namespace Priteza.Framework.DB.Price
{
    internal class DatabasePriceItemInfoHolder
    {
		#region Properties

		/// <summary>
		/// True only while SaveDatabasePriceConfigs is writing, so a save that arrives meanwhile
		/// returns without writing anything. The finally block resets it even when writing fails.
		/// </summary>
		private static bool IsSavingDatabaseConfigs { get; set; }

		#endregion

		#region SaveInformations

		private static string GetPriceItemInfosFileLocation()
		{
			return System.IO.Path.Combine(PritezaSettings.UserDataPath, "Prices", "DatabasePriceConfigs.xml");
		}

		/// <summary>
		/// Returns null rather than an empty list when nothing could be loaded, so callers must
		/// check for null.
		/// </summary>
		public static List<DatabasePriceRouteConfig> LoadDatabasePriceRouteConfigs()
		{
			DatabasePriceRouteConfig[] configs = LoadDatabasePriceRouteConfigsFromFile();
			if (configs == null)
				return null;

			return configs.ToList<DatabasePriceRouteConfig>();
		}

		/// <summary>
		/// Read or deserialize errors are reported through ErrorManager and turned into null, so a
		/// broken file looks the same to callers as a missing one.
		/// </summary>
		private static DatabasePriceRouteConfig[] LoadDatabasePriceRouteConfigsFromFile()
		{
			string priceItemInfosFilePath = GetPriceItemInfosFileLocation();
			if (!System.IO.File.Exists(priceItemInfosFilePath))
			{
				return null;
			}
			try
			{
				XmlSerializer back = new XmlSerializer(typeof(DatabasePriceRouteConfig[]));
				// Unrecognized elements and attributes are only written to the console, so extra
				// content in the file does not fail the load.
				back.UnknownNode += new XmlNodeEventHandler(back_UnknownNode);
				back.UnknownAttribute += new XmlAttributeEventHandler(back_UnknownAttribute);
				using (System.IO.Stream stream = new System.IO.FileStream(priceItemInfosFilePath, System.IO.FileMode.Open))
				{
					return (DatabasePriceRouteConfig[])back.Deserialize(stream);
				}
			}
			catch (Exception ex)
			{
				ErrorManager.Report("DatabasePriceItemInfoHolder()", ex);
			}
			return null;
		}

		private static void back_UnknownNode(object sender, XmlNodeEventArgs e)
		{
			Console.WriteLine("Unknown Node:" + e.Name + "\t" + e.Text);
		}

		private static void back_UnknownAttribute(object sender, XmlAttributeEventArgs e)
		{
			System.Xml.XmlAttribute attr = e.Attr;
			Console.WriteLine("Unknown attribute " + attr.Name + "='" + attr.Value + "'");
		}

		public static void SaveDatabasePriceConfigs(DatabasePriceRouteConfig[] statuses)
		{
			if (IsSavingDatabaseConfigs)
				return;

			string userLibraryMaterialStateFilePath = GetPriceItemInfosFileLocation();
			try
			{
				IsSavingDatabaseConfigs = true;
				if (System.IO.File.Exists(userLibraryMaterialStateFilePath))
				{
					// The read-only flag is cleared first because File.Delete throws on a
					// read-only file; the XML is then written again from scratch.
					System.IO.File.SetAttributes(userLibraryMaterialStateFilePath, System.IO.File.GetAttributes(userLibraryMaterialStateFilePath) & ~System.IO.FileAttributes.ReadOnly);
					System.IO.File.Delete(userLibraryMaterialStateFilePath);
				}
				string dir = System.IO.Path.GetDirectoryName(userLibraryMaterialStateFilePath);
				if (!System.IO.Directory.Exists(dir))
					System.IO.Directory.CreateDirectory(dir);

				XmlSerializer writer = new XmlSerializer(typeof(DatabasePriceRouteConfig[]));

				using (System.IO.TextWriter file = new System.IO.StreamWriter(userLibraryMaterialStateFilePath))
				{
					writer.Serialize(file, statuses);
				}
			}
			catch (Exception ex)
			{
				// Failures are reported with online sending enabled, and the old file may already
				// be deleted at that point.
				ErrorManager.Report("DatabasePriceItemInfoHolder::Save()", "", ex, "", sendOnline: true);
			}
			finally
			{
				IsSavingDatabaseConfigs = false;
			}
		}

		private static string GetPriceItemInfosFileLocation(DatabasePriceRouteConfig config)
		{
			string ident = "Tile";
			if (config.DatabaseTypeID == PriceItemInfo.SANI_DATABASE_TYPE_ID)
				ident = "Sanitary";

			// Sanitary configs map to Prices\Sanitary\<BrandID>.csv, and any other database type
			// maps to Prices\Tile. For example, a tile config with BrandID 12 uses
			// Prices\Tile\12.csv.
			return System.IO.Path.Combine(PritezaSettings.UserDataPath, "Prices", ident) + "\\" + config.BrandID + ".csv";
		}

		public static void SavePriceItemInfos(DatabasePriceRouteConfig config, List<PriceItemInfo> priceItemInfos)
		{
			// An existing file at this path is handed straight to the CSV exporter, which writes
			// that brand's items.
			string fileName = GetPriceItemInfosFileLocation(config);
			string dir = System.IO.Path.GetDirectoryName(fileName);
			if (!System.IO.Directory.Exists(dir))
				System.IO.Directory.CreateDirectory(dir);
			CsvPriceItemInfoParser.ExportToCVS(fileName, priceItemInfos);
		}

		public static List<PriceItemInfo> LoadPriceItemInfos(DatabasePriceRouteConfig config)
		{
			List<PriceItemInfo> infos = new List<PriceItemInfo>();
			string fileName = GetPriceItemInfosFileLocation(config);
			if (!System.IO.File.Exists(fileName))
			{
				// A missing CSV yields an empty list, not null, so the caller still registers an
				// empty price list for the brand.
				return infos;
			}
			infos = CsvPriceItemInfoParser.ParseFile(fileName);
			return infos;
		}

		#endregion
	}
}
