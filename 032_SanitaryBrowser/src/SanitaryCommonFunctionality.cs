/*
 * Groups static helpers used by the sanitary browser: a number format with comma decimals and dot
 * grouping, a check of the running product name, and a rebuild of each old catalogue's table
 * mapping order numbers to variation part IDs. The rebuild opens the brand's database manager,
 * upgrades its structure, clears the table and refills it from every sanitary object. It closes
 * the connection afterwards whenever a manager was obtained.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;

using Priteza.Datamodel.Sani;
using Priteza.Datamodel.Architect.SanitaryObjects;

using Priteza.Framework;
using Priteza.Framework.DB.Sani;
using Priteza.Framework.Diagnostics;
using static Priteza.Framework.Get;
using Priteza.Framework.Sanitary.ObjectBuilder;
using Priteza.Framework.Skin;

namespace SanitaryBrowser
{
	/// <summary>
	/// Conversion helper class.
	/// </summary>
    internal class SanitaryCommonFunctionality
    {
		#region static NumberFormatInfo CreateNumberFormat()

		/// <summary>
		/// Builds a fresh format on each call. With the default group size of 3, 1234.5 formatted
		/// as N2 gives 1.234,50, and C gives the same text because the currency symbol is empty.
		/// </summary>
		public static NumberFormatInfo CreateNumberFormat()
		{
			var pritezaNumberFormat = new NumberFormatInfo();
			pritezaNumberFormat.CurrencyDecimalDigits = 2;
			pritezaNumberFormat.CurrencyDecimalSeparator = ",";
			pritezaNumberFormat.CurrencyGroupSeparator = ".";
			pritezaNumberFormat.CurrencySymbol = "";
			pritezaNumberFormat.NumberDecimalSeparator = ",";
			pritezaNumberFormat.NumberGroupSeparator = ".";
			pritezaNumberFormat.CurrencySymbol = "";

			return pritezaNumberFormat;
		}

		#endregion static CreateNumberFormat()

		#region static bool IsClientApplication

		/// <summary>
		/// Determines whether the running application is neither the server
		/// nor the custom sanitary import tool.
		/// </summary>
		public static bool IsClientApplication
		{
			get
			{
				// Compares the exact product names, case-sensitively.
				var skipGlobal = Application.ProductName == "PriteZa Server" || Application.ProductName == "CustomSanitaryImportTool";

				return !skipGlobal;
			}
		}

		#endregion static bool IsClientApplication

        #region BuildOrderNumberIndexes2

        /// <summary>
        /// Build the order number to variation parts indexes for the sanitary objects in the database.
        /// </summary>
        /// <param name="database">Target database.</param>
        public static void BuildOrderNumberIndexes2(ISanitaryDatabase database)
        {
            if (database.DatabaseType == SanitaryDatabaseTypes.SanitaryRoot)
                return;

	        SaniManufacturerDBManager saniManufacturerDBManager = null;

			try
			{
				saniManufacturerDBManager = SaniDBManager.Instance.GetManufacturerDBManager(database.BrandID);
				if (saniManufacturerDBManager == null)
					return;

				// Databases from version 1.3 on are skipped.
				if (saniManufacturerDBManager.DBInfo.Version >= new Version(1, 3))
				{
					// Cleared so the finally block does not close a connection that was never
					// opened.
					saniManufacturerDBManager = null;
					return;
				}

				saniManufacturerDBManager.OpenConnection();
				saniManufacturerDBManager.ConvertDbStructureToLastVersion();
				List<ISanitary> collection = SanitaryDataAccess.Instance.GetSanitaryObjects(database);

				// All existing rows are deleted before the refill, so the table is rebuilt from
				// scratch rather than added to.
				saniManufacturerDBManager.DeleteOrderNumberVariationParts();

				foreach (ISanitary sanitary in collection)
				{
					var saniObject = (sanitary as SaniObjectData).SaniObject;
					var orderNumberToVariationPartID = SanitaryBuilder.Instance.GetAllOrderNumbersToVariationPartIDs(saniObject);
					// Objects without any mapping add no rows.
					if (orderNumberToVariationPartID == null) continue;
					foreach (var pair in orderNumberToVariationPartID)
					{
						// Skip empty variation part IDs.
						if (String.IsNullOrEmpty(pair.Value))
							continue;

						saniManufacturerDBManager.InsertOrderNumberVariationPartIDs(saniObject.ObjectID, pair.Key, pair.Value);
					}
				}
			}
			catch (Exception exception)
			{
				// Errors are reported, not rethrown, so the caller cannot tell whether the rebuild
				// finished.
				ErrorManager.Report("ElneNo::SanitaryCommonFunctionality::BuildOrderNumberIndexes()", exception);
			}
			finally
			{
				if (saniManufacturerDBManager != null)
					saniManufacturerDBManager.CloseConnection();
			}
		}

		#endregion static void BuildOrderNumberIndexes2(ISanitaryDatabase database)	
    }
}
