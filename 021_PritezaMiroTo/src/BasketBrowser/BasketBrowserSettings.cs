using System.Drawing;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Framework;
using static Priteza.Framework.Get;
using Priteza.Framework.Util;

namespace Priteza.MiroTo.BasketBrowser
{
    /// <summary>
    /// Stores the basket browser current settings
    /// </summary>
    public class BasketBrowserSettings
    {
        /// <summary>
        /// Creates BasketBrouserSettings instance
        /// </summary>
        /// <param name="databaseInfo">The current database</param>
        public BasketBrowserSettings(DatabaseInfo databaseInfo)
        {
            DatabaseInfo = databaseInfo;
        }
        /// <summary>
        /// Gets the current database 
        /// </summary>
        public DatabaseInfo DatabaseInfo { get; private set; }

        /// <summary>
        /// Gets the current database type
        /// </summary>
        public DatabaseTypes DatabaseType
        {
            get
            {
                return DatabaseInfo.DatabaseType;
            }
        }

        /// <summary>
        /// Gets or sets the current database brand
        /// </summary>
        public IDatabaseBrand DatabaseBrand { get; set; }


        /// <summary>
        /// Gets or sets the current database series
        /// </summary>
        public IDatabaseSeries DatabaseSeries { get; set; }


        /// <summary>
        /// Gets or sets the basketBrowser list item size
        /// </summary>
        public Size ListItemSize { get; set; }

        /// <summary>
        /// Gets the default list item size of a database type, as the list uses for a type with
        /// no stored size and for the size reset
        /// </summary>
        public static Size GetListViewItemSize(DatabaseTypes databaseType)
        {
            return GetDefaultSizeByDatabaseType(databaseType);
        }



        /// <summary>
        /// Gets the settings data as string
        /// </summary>
        /// <returns>The settings string</returns>
        public string GetSettingsData()
        {
            var dbIds = ((int)DatabaseType).ToString();

            if (DatabaseBrand != null)
            {
                dbIds += "#" + DatabaseBrand.ID;
            }
            else
            {
                dbIds += "#0";
            }

            if (DatabaseSeries != null)
            {
                dbIds += "#" + DatabaseSeries.ID;
            }
            else
            {
                dbIds += "#0";
            }

            // The scale factor for 1 is used as the divisor, so the saved size does not depend on
            // the current DPI.
            var dpiDivFactor = DpiCompensateHelper.CompensateDpi(1d);
            if (ListItemSize != Size.Empty)
            {
                dbIds += "#" + (int)(ListItemSize.Width / dpiDivFactor) + "x" + (int)(ListItemSize.Height / dpiDivFactor);
            }
            else
            {
                var defSize = GetDefaultSizeByDatabaseType(DatabaseType);
                dbIds += "#" + (int)(defSize.Width / dpiDivFactor) + "x" + (int)(defSize.Height / dpiDivFactor);
            }
            return dbIds;
        }


        /// <summary>
        /// Tryes to parse a settings string
        /// </summary>
        /// <param name="dbIds">The input string</param>
        /// <param name="databaseType">The database type</param>
        /// <param name="brandID">The brand name</param>
        /// <param name="seriesID">The series id</param>
        /// <param name="listItemSize">Thelist item size</param>
        /// <returns>True if success, false oterhwise</returns>
        public static bool TryParseSettingsData(string dbIds, out DatabaseTypes databaseType, out string brandID, out string seriesID, out Size listItemSize)
        {
            databaseType = DatabaseTypes.Ceramic;
            brandID = string.Empty;
            seriesID = string.Empty;
            // Defaults returned with a false result: Ceramic, empty IDs and a DPI-scaled 100x100.
            listItemSize = DpiCompensateHelper.CompensateDpi(new Size(100, 100)); ;


            if (string.IsNullOrEmpty(dbIds))
            {
                return false;
            }

            var splittedIds = dbIds.Split(new char[] { '#' });

            // Fewer than three fields returns false, but the out values keep the defaults set
            // above.
            if (splittedIds.Length < 3)
            {
                return false;
            }

            var dbType = splittedIds[0];
            brandID = splittedIds[1];
            seriesID = splittedIds[2];

            var dt = 0;
            // A non-numeric type gives 0, which is cast to DatabaseTypes without checking that it
            // is defined.
            int.TryParse(dbType, out dt);
            databaseType = (DatabaseTypes)dt;

            // The size field is optional; when present it is scaled back up by the current DPI,
            // the reverse of GetSettingsData.
            if (splittedIds.Length >= 4)
            {
                var dnSplit = splittedIds[3].Split(new char[] { 'x' });
                var x = 100;
                var y = 100;

                // A failed TryParse sets the value to 0, not the 100 assigned above.
                int.TryParse(dnSplit[0], out x);
                int.TryParse(dnSplit[1], out y);
                listItemSize = DpiCompensateHelper.CompensateDpi(new Size(x, y));
            }

            return true;
        }

        /// <summary>
        /// Gets the default ListItemSize for the specified DatabaseType
        /// </summary>
        /// <param name="dbType">The databse type</param>
        /// <returns>The default listItemSize</returns>
        internal static Size GetDefaultSizeByDatabaseType(DatabaseTypes dbType)
        {
            switch (dbType)
            {
                // Hydronic databases use larger 186x186 tiles; every other type uses 100x100, both
                // scaled for DPI.
                case DatabaseTypes.HydronicRadiator:
                case DatabaseTypes.HydronicUnderfloorHeating:
                case DatabaseTypes.HydronicSteelPanelRadiator:
                    return DpiCompensateHelper.CompensateDpi(new Size(186, 186));
                default:
                    return DpiCompensateHelper.CompensateDpi(new Size(100, 100));
            }
        }
    }
}
