/*
 * Offers roofs and roof dormers under one default brand: a fixed roof bevel and two mural roof
 * corners, plus one entry per RoofDormerTypes value. Each dormer is named through RoofDormerShell
 * and pictured by an image named after its enum value. Brand lookup ignores the id, series are
 * empty and filter queries return null.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Framework.ObjectShells;

namespace Priteza.Framework.DB.Managers
{
    public class RoofDatabaseManager : BaseDBManager
    {
        private string defaultBrandId = "roofs";
        private string defaultBrandName = "Default Roofs";

        public RoofDatabaseManager()
        {
            // The display name joins two localized strings with a slash, and ChangeLanguage
            // rebuilds it the same way when the language changes.
            DatabaseInfo = new DatabaseInfo(DatabaseTypes.Roof, FrameworkStrings.ROOFS + " / " + FrameworkStrings.ROOF_DORMERS, false, false);
        }

        protected override void ChangeLanguage()
        {
            DatabaseInfo.SetName(FrameworkStrings.ROOFS + " / " + FrameworkStrings.ROOF_DORMERS);
        }

        public override List<IDatabaseBrand> GetBrands()
        {
            List<IDatabaseBrand> brands = new List<IDatabaseBrand>();
            brands.Add(new RoofDatabaseBrand(defaultBrandId, defaultBrandName));   
            return brands;
        }

        /// <summary>
        /// The id is ignored; every call returns the same default brand.
        /// </summary>
        public override IDatabaseBrand GetBrand(string brandId)
        {
            return new RoofDatabaseBrand(defaultBrandId, defaultBrandName); ;
        }

        public override List<IDatabaseSeries> GetSeries(IDatabaseBrand dbBrand)
        {
            return new List<IDatabaseSeries>();
        }

        public override IDatabaseSeries GetSeries(IDatabaseBrand dbBrand, string seriesID)
        {
            return null;
        }

        public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseBrand databaseBrand)
        {
            List<IDatabaseObject> objects = new List<IDatabaseObject>();
            objects.Add(new RoofDatabaseObject(FrameworkStrings.ROOF_BEVEL, FrameworkStrings.ROOF_BEVEL, @"Roofs\Roof.png"));
            // The delimiter is placed second, right after the bevel, and the loop below skips it
            // so it is not added twice. Its image name is the enum name, giving
            // RoofDormers\RoofDelimiter.png.
            objects.Add(new RoofDormerDatabaseObject(RoofDormerTypes.RoofDelimiter, RoofDormerShell.TranslateRoofDormerName(RoofDormerTypes.RoofDelimiter), "RoofDormers\\" + RoofDormerTypes.RoofDelimiter + ".png"));
            objects.Add(new RoofDatabaseObject(FrameworkStrings.ROOF_CORNER_MURAL, FrameworkStrings.ROOF_CORNER_MURAL, @"Roofs\RoofCorner.png"));
            objects.Add(new RoofDatabaseObject(FrameworkStrings.ROOF_CORNER_MURAL_TRIANGULAR, FrameworkStrings.ROOF_CORNER_MURAL_TRIANGULAR, @"Roofs\RoofCornerTriangular.png"));
            // Enum.GetValues returns the values ordered by their underlying value. A new
            // RoofDormerTypes member therefore adds a dormer entry here and expects a matching
            // RoofDormers\<name>.png image.
            foreach (RoofDormerTypes type in Enum.GetValues(typeof(RoofDormerTypes)))
            {
                if (type == RoofDormerTypes.RoofDelimiter) continue;
                objects.Add(new RoofDormerDatabaseObject(type, RoofDormerShell.TranslateRoofDormerName(type), "RoofDormers\\" + type + ".png"));
            }
            
            return objects;
        }

        public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseSeries databaseSeries)
        {
            return new List<IDatabaseObject>();
        }

        public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseFilters databaseFilters)
        {
            return null;
        }
    }
}
