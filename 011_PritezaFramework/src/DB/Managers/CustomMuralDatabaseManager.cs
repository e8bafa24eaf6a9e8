/*
 * Presents a folder tree on disk as a mural library: first-level subfolders of the configured
 * custom murals path are brands, their subfolders are series, and .vcm files are the objects.
 * Nothing is cached, so every call rescans the file system. Lookups by ID walk a fresh listing and
 * match case-insensitively. Filter queries always return null.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using System.IO;


namespace Priteza.Framework.DB.Managers
{
    public class CustomMuralDatabaseManager : BaseDBManager
    {

        public CustomMuralDatabaseManager()
        {
            DatabaseInfo = new DatabaseInfo(DatabaseTypes.CustomMurals, 
                FrameworkStrings.OBJECT_LIBRARY);
        }
        protected override void ChangeLanguage()
        {
            DatabaseInfo.SetName(FrameworkStrings.OBJECT_LIBRARY);
        }
        public override List<IDatabaseBrand> GetBrands()
        {
            var homoObjectDatabaseBrand = new List<IDatabaseBrand>();
            // A missing root folder yields an empty brand list rather than an exception.
            if (!Directory.Exists(Get.PritezaSettings.CustomMuralsPath))
            {
                return homoObjectDatabaseBrand;
            }
            var soForlders = new List<string>(Directory.GetDirectories(Get.PritezaSettings.CustomMuralsPath));
            // Sorted by full path with the default string comparer; since all brands share one
            // parent, this orders them by folder name.
            soForlders.Sort();
            foreach (var folder in soForlders)
            {
                var folderName = Path.GetFileName(folder);
                var brand = new CustomMuralDatabaseBrand(folder, folderName);
                homoObjectDatabaseBrand.Add(brand);
            }
            return homoObjectDatabaseBrand;
        }
        public override IDatabaseBrand GetBrand(string barndID)
        {
            foreach (var brand in GetBrands())
            {
                // The match ignores case, so "Tiles" and "TILES" find the same brand; the first
                // match in sorted order wins.
                if (brand.ID.ToUpperInvariant() == barndID.ToUpperInvariant())
                {
                    return brand;
                }
            }
            return null;
        }
        public override List<IDatabaseSeries> GetSeries(IDatabaseBrand dbBrand)
        {
            var seriesList = new List<IDatabaseSeries>();
            var folders = new List<string>(Directory.GetDirectories((dbBrand as CustomMuralDatabaseBrand).PathToFolder));
            folders.Sort();
            foreach (var folder in folders)
            {
                var folderName = Path.GetFileName(folder);
                // A folder named _textures, in any letter case, is never listed as a series.
                if (folderName.ToLower() == "_textures")
                {
                    continue;
                }
                var series = new CustomMuralDatabaseSeries(folder, folderName);
                seriesList.Add(series);
            }
            return seriesList;
        }
        public override IDatabaseSeries GetSeries(IDatabaseBrand dbBrand, string seriesID)
        {
            foreach (var series in GetSeries(dbBrand))
            {
                if (series.ID.ToUpperInvariant() == seriesID.ToUpperInvariant())
                {
                    return series;
                }
            }
            return null;
        }

        public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseBrand databaseBrand)
        {
            // Brand objects include the files of every direct subfolder, so one list covers all of
            // the brand's series and its _textures folder.
            return GetObjectsVFByPath((databaseBrand as CustomMuralDatabaseBrand).PathToFolder);
        }
        public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseSeries databaseSeries)
        {
            return GetObjectsVFByPath((databaseSeries as CustomMuralDatabaseSeries).PathToFolder);
        }
        public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseFilters databaseFilters)
        {
            return null;
        }
        /// <summary>
        /// Collects .vcm files from the folder itself and from its direct subfolders only; deeper
        /// levels are not scanned.
        /// </summary>
        private static List<IDatabaseObject> GetObjectsVFByPath(string path)
        {
            var databaseObjects = new List<IDatabaseObject>();
            var muralFiles = new List<string>(Directory.GetFiles(path, "*.vcm"));

            var folders = Directory.GetDirectories(path);
            foreach (var folder in folders)
            {
                var files = Directory.GetFiles(folder, "*.vcm");
                muralFiles.AddRange(files);
            }
            
            foreach (var muralFile in muralFiles)
            {
                var name = Path.GetFileNameWithoutExtension(muralFile);
                // The preview is expected beside the mural with a .jpg extension, for example
                // Tiles\blue.vcm becomes Tiles\blue.jpg. Replace acts on every occurrence in the
                // full path, and the preview file's existence is not checked here.
                var previewPath = muralFile.Replace(".vcm", ".jpg");
                var databaseObject = new CustomMuralDatabaseObject(muralFile, name, previewPath);
                databaseObjects.Add(databaseObject);
            }
            return databaseObjects;
        }
    }
}
