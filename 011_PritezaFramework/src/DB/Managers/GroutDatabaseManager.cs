/*
 * Adapts grout data from Get.GroutDBManager to the generic database-manager contract by wrapping
 * its brands, products and grouts in GroutDatabaseBrand, GroutDatabaseSeries and
 * GroutDatabaseObject. Series lookups take a brand that one of these methods produced, and grout
 * queries take such a brand or series. A static helper loads a grout preview image from disk and
 * falls back to a skin placeholder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Settings;

namespace Priteza.Framework.DB.Managers
{
    public class GroutDatabaseManager : BaseDBManager
    {
        public GroutDatabaseManager()
        {
            DatabaseInfo = new DatabaseInfo(DatabaseTypes.Grout, FrameworkStrings.GROUTS);
        }

        protected override void ChangeLanguage()
        {
            // The base constructor subscribes this to the UI manager's language event, so the
            // displayed name follows the current language string.
            DatabaseInfo.SetName(FrameworkStrings.GROUTS);
        }

        public override List<IDatabaseBrand> GetBrands()
        {
            var brs = Get.GroutDBManager.GetBrands();
            var bar = new List<IDatabaseBrand>();

            foreach (var gb in brs)
                bar.Add(new GroutDatabaseBrand(gb));

            return bar;
        }

        public override IDatabaseBrand GetBrand(string brandID)
        {
            uint groutBrandId;
            // The parse result is ignored, so an id such as "abc" or "-1" leaves groutBrandId at 0
            // and a lookup for id 0 runs.
            uint.TryParse(brandID, out groutBrandId);

            try
            {
                var gb = Get.GroutDBManager.GetBrandByID(groutBrandId);
                return gb == null ? null : new GroutDatabaseBrand(gb);
            }
            catch (Exception ex)
            {
                // Lookup failures are reported and swallowed, so the caller gets null just as for
                // an unknown brand.
                ErrorManager.Report("GroutDatabaseManager::GetBrand", ex);
            }

            return null;
        }

        public override List<IDatabaseSeries> GetSeries(IDatabaseBrand dbBrand)
        {
            var groutDatabaseBrand = dbBrand as GroutDatabaseBrand;
            // A brand from another database type yields null here, whereas GetDatabaseObjects
            // throws for the same input.
            if (groutDatabaseBrand == null) return null;

            var prs = Get.GroutDBManager.GetProducts(groutDatabaseBrand.Brand);
            var products = new List<IDatabaseSeries>();

            foreach (var gp in prs)
                products.Add(new GroutDatabaseSeries(gp));

            return products;
        }


        public override IDatabaseSeries GetSeries(IDatabaseBrand dbBrand, string seriesID)
        {
            var groutDatabaseBrand = dbBrand as GroutDatabaseBrand;
            if (groutDatabaseBrand == null) return null;

            uint groutSeriesId;
            // As in GetBrand, an unparsable series id becomes 0.
            uint.TryParse(seriesID, out groutSeriesId);

            var gp = Get.GroutDBManager.GetProductByID(groutDatabaseBrand.Brand, groutSeriesId);
            return gp == null ? null : new GroutDatabaseSeries(gp);
        }

        public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseBrand databaseBrand)
        {
            if (databaseBrand == null)
                throw new ArgumentException("databaseBrand == null");

            var brand = databaseBrand as GroutDatabaseBrand;
            if (brand == null)
                throw new ArgumentException();
            var res = Get.GroutDBManager.GetGrouts(brand.Brand).Select(a => new GroutDatabaseObject(a));

            // The Cast is needed because the query yields GroutDatabaseObject items, and a List of
            // those cannot be used as a List of IDatabaseObject.
            return res.Cast<IDatabaseObject>().ToList();
        }

        public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseSeries databaseSeries)
        {
            if (databaseSeries == null)
                throw new ArgumentException("databaseSeries == null");

            var series = databaseSeries as GroutDatabaseSeries;
            if (series == null)
                throw new ArgumentException();
            var res = Get.GroutDBManager.GetGrouts(series.Product).Select(a => new GroutDatabaseObject(a));

            return res.Cast<IDatabaseObject>().ToList();
        }

        public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseFilters databaseFilters)
        {
            // Filtered queries are not handled, so callers receive null instead of a list.
            return null;
        }

        public static System.Drawing.Image GetThumbnailForGlitterringGrout(uint groutID)
        {
            System.Drawing.Image img;
            try
            {
                // The file is named after the grout id, so grout 42 is read from "42.jpg" in the
                // joints preview directory.
                var filePath = Path.Combine(AllUsersDataPaths.JointsPreviewDirectoryPath, groutID + ".jpg");
                img = System.Drawing.Image.FromFile(filePath);
            }
            catch (Exception ex)
            {
                var msg = "Error loading thumbnail of grout. GroutID:" + groutID;
                ErrorManager.Report("GroutDatabaseManager::LoadTextureImage", msg, ex, "", true);

                // Callers still get an image when loading fails, namely the "NA_big.jpg"
                // placeholder from the skin manager.
                img = Get.SkinManager.GetImageById("NA_big.jpg");
            }

            return img;
        }
    }
}
