/*
 * Serves a fixed, built-in murals catalog through the same brand, series and object interface as
 * the other database managers, without reading any stored data. There is one brand, no series, and
 * a hard-coded list of eight mural objects, all built anew on every call.
 */
using System.Collections.Generic;


using Priteza.Datamodel.Priteza.Datamodel.Database;

namespace Priteza.Framework.DB.Managers
{
    public class MuralDatabaseManager : BaseDBManager
    {
        /// <summary>
        /// These two values together form the only brand that GetBrands and GetBrand return.
        /// </summary>
        private string m_catalogName = "murals";
        private string m_brandName = "Default Murals";

        public MuralDatabaseManager()
        {
            DatabaseInfo = new DatabaseInfo(DatabaseTypes.Murals, FrameworkStrings.MURALS, false, false);
        }

        protected override void ChangeLanguage()
        {
            DatabaseInfo.SetName(FrameworkStrings.MURALS);
        }

        public override List<IDatabaseBrand> GetBrands()
        {
            return new List<IDatabaseBrand>() { new MuralDatabaseBrand(m_catalogName, m_brandName) };
        }

        public override IDatabaseBrand GetBrand(string brandId)
        {
            // brandId is ignored, so any ID, including null or an unknown one, gives the default
            // brand.
            return new MuralDatabaseBrand(m_catalogName, m_brandName);
        }

        public override List<IDatabaseSeries> GetSeries(IDatabaseBrand dbBrand)
        {
            // Murals have no series, so the series lookups give an empty list or null.
            return new List<IDatabaseSeries>();
        }

        public override IDatabaseSeries GetSeries(IDatabaseBrand dbBrand, string seriesID)
        {
            return null;
        }

        public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseBrand databaseBrand)
        {
            // Each entry passes the same localized string as its first two arguments, plus an
            // image path under Murals and a flag that is true for all but the two free variants.
            return new List<IDatabaseObject>()
            {
                new MuralDatabaseObject(FrameworkStrings.DIVIDER_MURAL, FrameworkStrings.DIVIDER_MURAL, "Murals\\MuralDivider.png", true),
                new MuralDatabaseObject(FrameworkStrings.FREE_DIVIDER, FrameworkStrings.FREE_DIVIDER, "Murals\\MuralFreeDivider.png", false),
                new MuralDatabaseObject(FrameworkStrings.BLOCK_MURAL, FrameworkStrings.BLOCK_MURAL, "Murals\\MuralBlock.png", true),
                new MuralDatabaseObject(FrameworkStrings.FREE_MURAL, FrameworkStrings.FREE_MURAL, "Murals\\MuralFree.png", false),
                new MuralDatabaseObject(FrameworkStrings.COLUMN_MURAL, FrameworkStrings.COLUMN_MURAL, "Murals\\MuralColumn.png", true),
                new MuralDatabaseObject(FrameworkStrings.CORNER_MURAL, FrameworkStrings.CORNER_MURAL, "Murals\\MuralCorner.png", true),
                new MuralDatabaseObject(FrameworkStrings.PIPE_SHAFT, FrameworkStrings.PIPE_SHAFT, "Murals\\PipeShaft.png", true),
                new MuralDatabaseObject(FrameworkStrings.COUNTERTOP, FrameworkStrings.COUNTERTOP, "Murals\\CounterTop.png", true),
            };
        }

        public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseSeries databaseSeries)
        {
            // Objects aren't grouped into series, so any series gives an empty list.
            return new List<IDatabaseObject>();
        }

        public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseFilters databaseFilters)
        {
            // Returns null for any filters, unlike the empty lists from the other overloads.
            return null;
        }
    }
}
