/*
 * Exposes the material library as a brand, series and object hierarchy for the framework's
 * database layer, and sends every lookup to the MaterialLibraryDBManager singleton. A brand wraps
 * either a material group or a single manufacturer database. Each method first checks which of the
 * two a MaterialDatabaseBrand holds, then takes the group path or the manufacturer path. Series
 * and objects are wrapped in new MaterialDatabaseSeries and MaterialDatabaseObject instances on
 * every call.
 */
using System.Collections.Generic;
using System.Linq;


using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Datamodel.Priteza.Datamodel.Materials.MaterilaLibrary;
using Priteza.Framework.DB.MaterialLibrary;


namespace Priteza.Framework.DB.Managers
{
    public class MaterialsDatabaseManager : BaseDBManager
    {
        public MaterialsDatabaseManager()
        {
            // The display name comes from FrameworkStrings and is set again by ChangeLanguage.
            DatabaseInfo = new DatabaseInfo(DatabaseTypes.Materials, FrameworkStrings.MATERIALS);
        }

        protected override void ChangeLanguage()
        {
            DatabaseInfo.SetName(FrameworkStrings.MATERIALS);
        }

        public override List<IDatabaseBrand> GetBrands()
        {
            List<IDatabaseBrand> brands = new List<IDatabaseBrand>();
            // The custom database is optional; when the lookup gives null, the list holds only the
            // material groups.
            MaterialLibraryManufacturerDBManager customMaterialsDBMan = MaterialLibraryDBManager.Instance.GetManufacturerDBManager(MaterialBrand.CUSTOM_DATABASE_ID);

            if (customMaterialsDBMan != null)
            {
                // Renames the custom manager's DBInfo in place before wrapping it, so the brand
                // shows the current CUSTOM_MATERIALS text; the rename repeats on every call.
                customMaterialsDBMan.DBInfo.Name = FrameworkStrings.CUSTOM_MATERIALS;
                brands.Add(new MaterialDatabaseBrand(customMaterialsDBMan.DBInfo));
            }

            // Groups come after the custom entry, in the order GetMaterialGroups yields them.
            foreach (MaterialLibraryGroup materialGroup in MaterialLibraryDBManager.Instance.GetMaterialGroups())
            {
                brands.Add(new MaterialDatabaseBrand(materialGroup));
            }

            return brands;
        }

        public override IDatabaseBrand GetBrand(string barndID)
        {
            uint categoryID = 0;
            // Numeric IDs are treated as material category IDs: "12" returns the group whose
            // MaterialCategory.CategoryID is 12, or null if none matches, with no fallback to a
            // manufacturer lookup; a non-numeric ID such as "abc" goes to the manufacturer lookup
            // below.
            if (uint.TryParse(barndID, out categoryID))
            {
                return (from materialGroup in MaterialLibraryDBManager.Instance.GetMaterialGroups() where materialGroup.MaterialCategory.CategoryID == categoryID select new MaterialDatabaseBrand(materialGroup)).FirstOrDefault();
            }

            MaterialLibraryManufacturerDBManager brandDBMan = MaterialLibraryDBManager.Instance.GetManufacturerDBManager(barndID);
            if (brandDBMan != null)
            {
                // Applies the same rename as GetBrands, so the custom database gets the same name
                // through either method.
                if (brandDBMan.DBInfo.BrandID == MaterialBrand.CUSTOM_DATABASE_ID)
                {
                    brandDBMan.DBInfo.Name = FrameworkStrings.CUSTOM_MATERIALS;
                }

                return new MaterialDatabaseBrand(brandDBMan.DBInfo);
            }

            return null;
        }

        public override List<IDatabaseSeries> GetSeries(IDatabaseBrand dbBrand)
        {
            MaterialDatabaseBrand materialBrand = dbBrand as MaterialDatabaseBrand;
            // Brands that are not MaterialDatabaseBrand give an empty list, not null.
            if (materialBrand == null)
            {
                return new List<IDatabaseSeries>();
            }

            if (materialBrand.MaterialGroup != null)
            {
                // For a group brand, each database listed in the group becomes one series.
                return materialBrand.MaterialGroup.Databases.Select(a => new MaterialDatabaseSeries(a)).Cast<IDatabaseSeries>().ToList();
            }
            else
            {
                return MaterialLibraryDBManager.Instance.GetManufacturerDBManager(materialBrand.MaterialBrand).GetSeries().Select(a => new MaterialDatabaseSeries(a)).Cast<IDatabaseSeries>().ToList();
            }
        }

        public override IDatabaseSeries GetSeries(IDatabaseBrand dbBrand, string seriesID)
        {
            MaterialDatabaseBrand materialBrand = dbBrand as MaterialDatabaseBrand;
            if (materialBrand == null)
            {
                return null;
            }

            if (materialBrand.MaterialGroup != null)
            {
                // Matches on the wrapper's ID and gives null when no database in the group
                // matches.
                return materialBrand.MaterialGroup.Databases.Select(a => new MaterialDatabaseSeries(a)).ToList().Cast<IDatabaseSeries>().FirstOrDefault(a => a.ID == seriesID);
            }
            else
            {
                // The manufacturer path reuses the one-argument overload and scans its series in
                // order.
                foreach (var series in GetSeries(materialBrand))
                {
                    if (series.ID == seriesID)
                    {
                        return series;
                    }
                }
            }

            return null;
        }

        public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseBrand databaseBrand)
        {
            MaterialDatabaseBrand materialBrand = databaseBrand as MaterialDatabaseBrand;
            if (materialBrand == null)
            {
                return new List<IDatabaseObject>();
            }

            if (materialBrand.MaterialGroup != null)
            {
                // Joins the objects attached to the group itself with the objects of every
                // database in the group, with the group's own objects first.
                List<IDatabaseObject> materialObjects = MaterialLibraryDBManager.Instance.GetMaterialObjects(materialBrand.MaterialGroup).Select(a => new MaterialDatabaseObject(a)).Cast<IDatabaseObject>().ToList();

                foreach (var series in materialBrand.MaterialGroup.Databases)
                {
                    var materials = MaterialLibraryDBManager.Instance.GetManufacturerDBManager(series).GetMaterialObjects();
                    materialObjects.AddRange(materials.Select(a => new MaterialDatabaseObject(a)).Cast<IDatabaseObject>());
                }

                return materialObjects;

            }
            else
            {
                // A manufacturer brand returns all of that manufacturer's objects, with no series
                // filtering.
                return MaterialLibraryDBManager.Instance.GetManufacturerDBManager(materialBrand.MaterialBrand).GetMaterialObjects().Select(a => new MaterialDatabaseObject(a)).Cast<IDatabaseObject>().ToList();
            }
        }

        public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseSeries databaseSeries)
        {
            MaterialDatabaseSeries materialSeries = databaseSeries as MaterialDatabaseSeries;
            if (materialSeries == null)
            {
                return new List<IDatabaseObject>();
            }

            // A series that carries a MaterialBrand stands for a whole manufacturer database, so
            // all of its objects are returned; otherwise only the objects of that one series are
            // fetched from its brand's manager.
            if (materialSeries.MaterialBrand != null)
            {
                List<MaterialObject> materions = MaterialLibraryDBManager.Instance.GetManufacturerDBManager(materialSeries.MaterialBrand).GetMaterialObjects();
                List<IDatabaseObject> toReturn = new List<IDatabaseObject>();
                toReturn.AddRange(materions.Select(a => new MaterialDatabaseObject(a)).Cast<IDatabaseObject>());
                return toReturn;
            }
            else
            {
                return MaterialLibraryDBManager.Instance.GetManufacturerDBManager(materialSeries.MaterialSeries.Brand).GetMaterialObjects(materialSeries.MaterialSeries).Select(a => new MaterialDatabaseObject(a)).Cast<IDatabaseObject>().ToList();
            }
        }

        public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseFilters databaseFilters)
        {
            // Returns null for any filters, not an empty list, so callers must check for null.
            return null;
        }
    }
}
