/*
 * Exposes lights to the shared database browsing interface by wrapping data held by
 * SanitaryDatabaseManager.Instance. Brands, series and objects are looked up there and wrapped in
 * Lights-specific brand, series and object types. The query methods cast the incoming interface
 * back to those types and return null when given another kind. Object lists are sorted by name.
 * The filters overload narrows by object type and subcategory, then by width, thickness and height
 * ranges, and last by case-insensitive search text.
 */
using System.Collections.Generic;
using System.Linq;
using Priteza.Framework.Diagnostics;
using Priteza.Datamodel.Database;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Framework.Sanitary;
using Priteza.Framework.Settings;
using Priteza.Datamodel.Priteza.Datamodel.Database;

namespace Priteza.Framework.DB.Managers
{
    public class LightsDatabaseManager : BaseDBManager
    {
        /// <summary>
        /// Brand id that GetBrands looks for among the unique sanitary databases; being a public
        /// mutable static, changing it changes which database GetBrands offers.
        /// </summary>
        public static string PRITEZA_LIGHTS_DATABASE_ID = "PriteZa_Lights";

        public LightsDatabaseManager()
        {
            DatabaseInfo = new DatabaseInfo(DatabaseTypes.Lights, FrameworkStrings.LIGHTS);
        }

        protected override void ChangeLanguage()
        {
            DatabaseInfo.SetName(FrameworkStrings.LIGHTS);
        }

        public override List<IDatabaseBrand> GetBrands()
        {
            // At most one brand is offered: the database whose BrandID equals
            // PRITEZA_LIGHTS_DATABASE_ID. When none matches, the result is null rather than an
            // empty list.
            ISanitaryDatabase pritezaSanitaryDatabase = SanitaryDatabaseManager.Instance.GetAllUniqueDatabases(true).Find(x => x.BrandID == LightsDatabaseManager.PRITEZA_LIGHTS_DATABASE_ID);

            if (pritezaSanitaryDatabase == null)
            {
                return null;
            }

            return new List<IDatabaseBrand>() { new LightsDatabaseBrand(pritezaSanitaryDatabase) };
        }

        /// <summary>
        /// Unlike GetBrands, any brandID known to SanitaryDatabaseManager is accepted here, not
        /// only the lights id.
        /// </summary>
        public override IDatabaseBrand GetBrand(string brandID)
        {
            ISanitaryDatabase database = SanitaryDatabaseManager.Instance.GetDatabase(brandID);

            if (database == null)
            {
                return null;
            }
            return new LightsDatabaseBrand(database);
        }

        public override List<IDatabaseSeries> GetSeries(IDatabaseBrand dbBrand)
        {
            var database = dbBrand as LightsDatabaseBrand;
            if (database == null)
            {
                return null;
            }

            // Each series of the brand's database becomes a LightsDatabaseSeries; the Cast turns
            // the sequence into IDatabaseSeries so it fits the return type.
            return database.Database.GetSeries(true).Select(x => new LightsDatabaseSeries(x)).Cast<IDatabaseSeries>().ToList();
        }

        public override IDatabaseSeries GetSeries(IDatabaseBrand dbBrand, string seriesID)
        {
            var database = dbBrand as LightsDatabaseBrand;
            // Takes the first series whose SeriesID equals seriesID exactly; null when there is
            // none.
            var series = database.Database.GetSeries(true).Find(x => x.SeriesID == seriesID);
            if (series == null)
            {
                return null;
            }

            return new LightsDatabaseSeries(series);
        }

        public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseBrand databaseBrand)
        {
            var brand = databaseBrand as LightsDatabaseBrand;
            if (brand == null)
            {
                return null;
            }
            // Every object of the brand's whole database is returned, sorted by Name.
            return SanitaryDatabaseManager.Instance.GetSanitaryObjects(brand.Database)
                .OrderBy(x => x.Name)
                .Select(x => new LightsDatabaseObject(x))
                .Cast<IDatabaseObject>() // Cast for interfaces (covariance) / Casting σε Interface 
                .ToList();
        }

        public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseSeries databaseSeries)
        {
            var series = databaseSeries as LightsDatabaseSeries;
            if (series == null)
            {
                return null;
            }
            return SanitaryDatabaseManager.Instance.GetSanitaryObjects(series.Series)
                .OrderBy(x => x.Name)
                .Select(x => new LightsDatabaseObject(x))
                .Cast<IDatabaseObject>() // Cast for interfaces (covariance) / Casting σε Interface 
                .ToList();
        }

        public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseFilters databaseFilters)
        {
            var lightsFilters = databaseFilters as LightsDatabaseFilters;
            if (lightsFilters == null)
            {
                return null;
            }

            List<ISanitary> lights;
            // A set Series narrows the source to that series; otherwise the whole database of the
            // filter is used.
            if (lightsFilters.Series == null)
            {
                lights = SanitaryDatabaseManager.Instance.GetSanitaryObjects(lightsFilters.Database);
            }
            else
            {
                lights = SanitaryDatabaseManager.Instance.GetSanitaryObjects(lightsFilters.Series);
            }

            List<ISanitary> matches = new List<ISanitary>();

            // The loop runs only when at least one category filter is set, and a null filter lets
            // every item pass its check. For example, with only ObjectType set, each item of that
            // type is kept whatever its subcategory.
            if (lightsFilters.ObjectType != null || lightsFilters.SubCategory != null)
            {
                foreach (ISanitary sanitary in lights)
                {
                    if (lightsFilters.ObjectType == null || (lightsFilters.ObjectType != null && lightsFilters.ObjectType.ObjectTypeID == sanitary.GetObjectTypeID()))
                    {
                        if (lightsFilters.SubCategory == null || (lightsFilters.SubCategory != null && lightsFilters.SubCategory.Type == sanitary.GetObjectSubcategory()))
                        {
                            matches.Add(sanitary);
                        }
                    }
                }
                lights = matches;
            }

            // Size filters run one after another, each narrowing the result of the one before, and
            // only those ranges that are set take part.
            if (lightsFilters.WidthRange != null)
            {
                lights = SanitaryObjectSizeRange.FilterBySize(lights, lightsFilters.WidthRange, SanitarySizeTypes.Width);
            }
            if (lightsFilters.ThicknessRange != null)
            {
                lights = SanitaryObjectSizeRange.FilterBySize(lights, lightsFilters.ThicknessRange, SanitarySizeTypes.Thickness);
            }
            if (lightsFilters.HeightRange != null)
            {
                lights = SanitaryObjectSizeRange.FilterBySize(lights, lightsFilters.HeightRange, SanitarySizeTypes.Height);
            }

            if (string.IsNullOrEmpty(lightsFilters.SearchText))
            {
                // With no search text, DatabaseInfo is set again with the lights name, and the lights
                // are left unfiltered.
                DatabaseInfo = new DatabaseInfo(DatabaseTypes.Lights, FrameworkStrings.LIGHTS);
            }
            else
            {
                matches = new List<ISanitary>();
                foreach (ISanitary sanitary in lights)
                {
                    // Both sides are lowercased, so a search for "LED" matches a description
                    // containing "led"; only DescriptionExtended is searched, not Name.
                    if (sanitary.DescriptionExtended.ToLower().Contains(lightsFilters.SearchText.ToLower()))
                    {
                        matches.Add(sanitary);
                    }
                }
                lights = matches;
            }
            // Sorting by Name happens after all filters, whichever branches ran.
            return lights.OrderBy(x => x.Name).Select(x => new LightsDatabaseObject(x))
                    .Cast<IDatabaseObject>() // Cast for interfaces (covariance) / Casting σε Interface 
                    .ToList();
        }
    }
}
