/*
 * Builds the item lists for the side browser's brand and series pickers from
 * CommonDatabaseManager, sorting them with DBCommonPropertiesComparer and putting a catch-all
 * entry first. For the IDM database type the series list is grouped instead: cabinet types, then
 * equipment types, each in the order IDMSeriesSorter returns, then every remaining series sorted.
 * An empty-named DatabaseInfo entry goes in front of each non-empty group. The private helpers
 * find a series by IDM type key and collect the series not yet placed.
 */
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Framework;
using Priteza.Framework.DB;

namespace Priteza.MiroTo.BasketBrowser
{
    public class SideBrowserSeriesHelper
    {
        public static List<IDBCommonProperties> GetSeries(IDatabaseBrand brand, DatabaseTypes type)
        {
            var series = CommonDatabaseManager.Instance.GetDatabaseSeries(brand);

            var items = new List<IDBCommonProperties>();

            if (type == DatabaseTypes.IDM)
            {
                // The IDM path fetches the series again itself and labels its catch-all entry with
                // the given type rather than with the brand's type.
                items = GetIDMSeries(brand, type);
            }
            else
            {
                items.Add(new AllDBSeries(brand.DatabaseType, FrameworkStrings.ALL_SERIES));
                List<IDBCommonProperties> dbSeries = series.Cast<IDBCommonProperties>().ToList();
                // Only the real series are sorted, so the catch-all entry added above stays first.
                dbSeries.Sort(new DBCommonPropertiesComparer());
                items.AddRange(dbSeries);
            }

            return items;
        }

        public static List<IDBCommonProperties> GetBrands(DatabaseTypes type)
        {
            List<IDatabaseBrand> availableDatabases = CommonDatabaseManager.Instance.GetDatabaseBrands(type);
            List<IDBCommonProperties> items = availableDatabases.Cast<IDBCommonProperties>().ToList();
            items.Sort(new DBCommonPropertiesComparer());
            return items;
        }

        public static List<IDBCommonProperties> GetIDMSeries(IDatabaseBrand brand, DatabaseTypes type)
        {
            var series = CommonDatabaseManager.Instance.GetDatabaseSeries(brand);
            var items = new List<IDBCommonProperties>();
            items.Add(new AllDBSeries(type, FrameworkStrings.ALL_OBJECT_TYPES));

            List<IDMTypeKeys> addedTypes = IDMSeriesSorter.Instance.GetCabinetTypes();
            // An empty-named DatabaseInfo goes before the first match of each group, so a group
            // with no matches adds neither a header nor items. Example: cabinet match A, equipment
            // match B and other series C and D give [all, sep, A, sep, B, sep, C, D], with C and D
            // sorted.
            bool addGroup = true;

            foreach (var keyType in addedTypes)
            {
                var se = GetSerie(series, keyType);
                if (se != null)
                {
                    if (addGroup)
                    {
                        items.Add(new DatabaseInfo(DatabaseTypes.IDM, string.Empty));
                        addGroup = false;
                    }

                    items.Add(se);
                }
            }

            addGroup = true;
            addedTypes = IDMSeriesSorter.Instance.GetEquipmentTypes();

            foreach (var keyType in addedTypes)
            {
                var se = GetSerie(series, keyType);
                if (se != null)
                {
                    if (addGroup)
                    {
                        items.Add(new DatabaseInfo(DatabaseTypes.IDM, string.Empty));
                        addGroup = false;
                    }

                    items.Add(se);
                }
            }

            // The leftovers are the series not already placed by the two groups, in their fetched
            // order. They are found with List.Contains and so with the items' Equals.
            var list = GetSeries(series, items);

            list.Sort(new DBCommonPropertiesComparer());
            if (list.Count > 0)
            {
                items.Add(new DatabaseInfo(DatabaseTypes.IDM, string.Empty));
            }

            items.AddRange(list);

            return items;
        }

        /// <summary>
        /// Returns the series in series that are missing from list, keeping their order.
        /// </summary>
        private static List<IDBCommonProperties> GetSeries(List<IDatabaseSeries> series, List<IDBCommonProperties> list)
        {
            List<IDBCommonProperties> results = new List<IDBCommonProperties>();

            foreach (var s in series)
            {
                if (!list.Contains(s))
                    results.Add(s);
            }

            return results;
        }

        private static IDBCommonProperties GetSerie(List<IDatabaseSeries> series, IDMTypeKeys keyType)
        {
            foreach (var s in series)
            {
                if (s is KitchenDatabaseSeries serie)
                {
                    // The first KitchenDatabaseSeries whose inner series is an
                    // IDMSanitaryTypeKeySeries with a TypeKey equal to the key's numeric value
                    // wins. Other series kinds are skipped, and null means no match, which the
                    // caller treats as leave out.
                    if (serie.Series is IDMSanitaryTypeKeySeries idTypeKey && idTypeKey.TypeKey == (uint)keyType)
                        return s;
                }
            }

            return null;
        }
    }
}
