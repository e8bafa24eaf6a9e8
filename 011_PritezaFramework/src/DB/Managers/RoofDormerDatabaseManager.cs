/*
 * Supplies the database layer with a fixed roof dormer catalog that is built in code: one built-in
 * brand, no series, and one object per dormer enum value. The brand methods build a new brand from
 * the two fields below, whatever id is asked for. Listing objects by brand walks the dormer enum
 * and pairs each value with a translated name and an image path. Queries by series or filter
 * return an empty list or null.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Framework.ObjectShells;

namespace Priteza.Framework.DB.Managers
{
    public class RoofDormerDatabaseManager : BaseDBManager
    {
        #region PrivateFields

        private string mDbDatabaseBrandId = "roof_dormers";
        private string mDatabaseBrandName = "Default Roof Dormers";

        #endregion
        #region Constructor

        public RoofDormerDatabaseManager()
        {
            // The display name set here is replaced by ChangeLanguage, so it follows the current
            // language.
            DatabaseInfo = new DatabaseInfo(DatabaseTypes.RoofDormer, FrameworkStrings.ROOF_DORMER, false, false);
        }
        protected override void ChangeLanguage()
        {
            DatabaseInfo.SetName(FrameworkStrings.ROOF_DORMER);
        }

        #endregion
        
        #region Methods

        #region Brands & Series
        
        public override List<IDatabaseBrand> GetBrands()
        {
            return new List<IDatabaseBrand>() { new RoofDormerDatabaseBrand(mDbDatabaseBrandId, mDatabaseBrandName) };
        }
        public override IDatabaseBrand GetBrand(string brandId)
        {
            // brandId is ignored, and each call returns a new instance equal to the single brand
            // in GetBrands.
            return new RoofDormerDatabaseBrand(mDbDatabaseBrandId, mDatabaseBrandName);
        }
        public override List<IDatabaseSeries> GetSeries(IDatabaseBrand dbBrand)
        {
            return new List<IDatabaseSeries>();
        }
        public override IDatabaseSeries GetSeries(IDatabaseBrand dbBrand, string seriesID)
        {
            return null;
        }

        #endregion
        #region Objects

        public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseBrand databaseBrand)
        {
            List<IDatabaseObject> returnList = new List<IDatabaseObject>();
            // databaseBrand is not used, and objects come out in the enum's declared order.
            foreach (RoofDormerTypes dormerType in Enum.GetValues(typeof(RoofDormerTypes)))
            {
                // The image path is the enum value's name plus ".png", under a RoofDormers folder.
                returnList.Add(new RoofDormerDatabaseObject(dormerType, RoofDormerShell.TranslateRoofDormerName(dormerType), "RoofDormers\\" + dormerType + ".png"));
            }
            return returnList;
        }
        public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseSeries databaseSeries)
        {
            return new List<IDatabaseObject>();
        }
        public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseFilters databaseFilters)
        {
            // This returns null rather than an empty list, so callers must check for null.
            return null;
        }

        #endregion
        #endregion
    }
}
