using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Priteza.Datamodel.Drametro;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.drametro;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Sanitary;
using Priteza.Framework.UI;
using Priteza.Framework.Util;

namespace SanitaryBrowser
{
	/// <summary>
	/// Facade for the sanitary browser that forwards catalog, price and EAN calls to
	/// SanitaryDatabaseManager.Instance through one shared instance.
	/// </summary>
	public class SanitaryDataAccess
	{
		#region Singleton

		private static SanitaryDataAccess instance;

		private SanitaryDataAccess()
		{
		}

		public static SanitaryDataAccess Instance
		{
			get
			{
				// The instance is created on first access and reused for every later call.
				if (instance == null)
				{
					instance = new SanitaryDataAccess();
				}

				return instance;
			}
		}

		#endregion

		/// <summary>
		/// Gets all unique databases.
		/// SaniC is also included when addSANICatalog is specified.
		/// </summary>
		/// <param name="addSANICatalog">If true, SANI C catalog will also be included.</param>
		public List<ISanitaryDatabase> GetDatabases(bool addSANICatalog)
		{
			var list = SanitaryDatabaseManager.Instance.GetAllUniqueDatabases(true);
			if (addSANICatalog)
			{
				list = SanitaryFilter.FilterDatabases(list);
			}

			return list;
		}

		/// <summary>
		/// True only for Sani catalog file objects that are SaniObjectData and whose catalog
		/// version is at least 1.8. For example, 1.7 gives false, and 1.8 or 2.0 give true. Every
		/// other database type gives false.
		/// </summary>
		public bool IsVersionOneEightOrNewer(ISanitary obj)
		{
			if (obj.DatabaseType == SanitaryDatabaseTypes.SaniCatalogFileDatabase)
			{
				SaniObjectData sa = obj as SaniObjectData;
				if ((sa != null) && (sa.SaniObject.DBInfo.Version >= new Version(1, 8)))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Gets objects in the provided Sanical catalog.
		/// </summary>
		public List<ISanitary> GetSanitaryObjects(ISanitaryDatabase sanitaryDatabase)
		{
			return SanitaryDatabaseManager.Instance.GetSanitaryObjects(sanitaryDatabase);
		}

		/// <summary>
		/// Gets objects in the provided series.
		/// </summary>
		public List<ISanitary> GetSanitaryObjects(ISanitarySeries series)
		{
			return SanitaryDatabaseManager.Instance.GetSanitaryObjects(series);
		}

		/// <summary>
		/// Gets objects in the provided series group.
		/// </summary>
		public List<ISanitary> GetSanitaryObjects(ISanitarySeriesGroup seriesGroup)
		{
			return SanitaryDatabaseManager.Instance.GetSanitaryObjects(seriesGroup);
		}

		/// <summary>
		/// Gets objects in the provided product line.
		/// </summary>
		public List<ISanitary> GetSanitaryObjects(ISanitaryProductLine productLine)
		{
			return SanitaryDatabaseManager.Instance.GetSanitaryObjects(productLine);
		}

		/// <summary>
		/// Gets objects in the provided product type.
		/// </summary>
		public List<ISanitary> GetSanitaryObjects(ISanitaryProductType productType)
		{
			return SanitaryDatabaseManager.Instance.GetSanitaryObjects(productType);
		}

		/// <summary>
		/// Update the DRAMETRO catalog price for a specified DRAMETRO sanitary using the provided variation. (orderNumber)
		/// </summary>
		public void UpdatePrice(ISanitary san, string variation, double price)
		{
			SanitaryDatabaseManager.Instance.UpdatePrice(san, variation, price);
		}

		/// <summary>
		/// Update the DRAMETRO catalog EAN450 for a specified DRAMETRO sanitary using the provided variation. (orderNumber)
		/// </summary>
		public void UpdateEan(ISanitary san, string variation, string Ean450)
		{
			SanitaryDatabaseManager.Instance.UpdateEAN(san, variation, Ean450);
		}

		/// <summary>
		/// Update the DRAMETRO catalog price for a specified DRAMETRO sanitary using the provided objectID.
		/// </summary>
		public bool UpdatePrice(string brandID, string objectID, string orderNumber, double price)
		{
			// Passes an empty EAN, so this overload changes only the price.
			return SanitaryDatabaseManager.Instance.UpdatePrice(brandID, objectID, orderNumber, price, "");
		}

		/// <summary>
		/// Finds the object corresponding to the provided sani in the DRAMETRO database.
		/// </summary>
		public ISanitary FindDrametroObject(ISanitary local)
		{
			return SanitaryDatabaseManager.Instance.FindCorrespondingDrametroObjectInSANIDatabase(local);
		}

		/// <summary>
		/// Rows whose brand is an DRAMETRO database are grouped per brand and written in one batch
		/// call. Rows of any other brand are written one at a time as they are read.
		/// </summary>
		internal void ImportDrametroPrices(List<DrametroPriceCsv.DrametroPriceRow> dataList)
		{
			Dictionary<string, List<DrametroPriceData>> dbPricesMap = new Dictionary<string, List<DrametroPriceData>>();

			foreach (DrametroPriceCsv.DrametroPriceRow csvItem in dataList)
			{
				string dbID = csvItem.BrandID;

				if (DrametroDBManager.Instance.ContainsDB(dbID))
				{
					if (!dbPricesMap.ContainsKey(dbID))
					{
						dbPricesMap.Add(dbID, new List<DrametroPriceData>());
					}

					// Always use OrderNumber if set
					String key = csvItem.OrderNumber;
                    // If the row has no order number, it is keyed by its object ID instead.
                    if (String.IsNullOrEmpty(key))
                    {
                        key = csvItem.ObjectID;
                    }

					dbPricesMap[dbID].Add(new DrametroPriceData(key, csvItem.Price, csvItem.Ean, csvItem.ObjectID));
				}
				else
				{
					SanitaryDatabaseManager.Instance.UpdatePrice(dbID, csvItem.ObjectID, csvItem.OrderNumber, csvItem.Price, csvItem.Ean);
				}
			}

			// Batches are written only after all rows are read, so each DRAMETRO brand is updated once
			// even when its rows are spread through the file.
			foreach (KeyValuePair<string, List<DrametroPriceData>> pair in dbPricesMap)
			{
				SanitaryDatabaseManager.Instance.UpdatePrices(pair.Key, pair.Value);
			}
		}

		public List<string> GetObjectIds(ISanitaryDatabase db, string orderNumber)
		{
			return SanitaryDatabaseManager.Instance.FindObjectIDsInVariationOrderNumbes(db, orderNumber);
		}

		public double GetPrice(ISanitary san, string orderNumber)
		{
			return SanitaryDatabaseManager.Instance.GetPrice(san, orderNumber);
		}

		public string GetEan(ISanitary san, string orderNumber)
		{
			return SanitaryDatabaseManager.Instance.GetEAN(san, orderNumber);
		}
	}
}
