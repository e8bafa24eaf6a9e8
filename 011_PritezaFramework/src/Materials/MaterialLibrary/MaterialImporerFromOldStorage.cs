/*
 * Moves materials from older storage into MS Access material library databases. The sources are a
 * file-based material library and a textures database. Each path inserts a MaterialSeries before
 * the objects assigned to it. Materials are swapped for clones whose texture maps point at copies
 * under the brand's Textures folder, and each clone is set on the object before
 * InsertMaterialObject stores it. Previews go to <library>/<brand>/Preview/<ObjectID>.png, either
 * copied from an existing thumbnail or rendered. Import turns a textures-database object into a
 * MaterialObject. The ImportCustom methods write into an adapter the caller supplies, while the
 * other two methods create or reuse a brand folder and database themselves.
 */
using static Priteza.Datamodel.Document.Updator;
using Priteza.Datamodel.Details;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Materials.Textures;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Datamodel.Priteza.Datamodel.Materials;
using Priteza.Datamodel.Priteza.Datamodel.Materials.MaterilaLibrary;
using Priteza.Framework.DB.Managers;
using Priteza.Framework.DB.MaterialLibrary;
using Priteza.Framework.Document;
using Priteza.Framework.Util;
using Priteza.Framework.XmlSerializers;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace Priteza.Framework.Materials.MaterialLibrary
{
    public class MaterialImporerFromOldStorage
    {
        /// <summary>
        /// Puts every custom material from the file library into one series, named by
        /// FrameworkStrings.DEFAULT with the folder name PritezaDefault. When the list is null or
        /// empty it returns before creating that series.
        /// </summary>
        public static void ImportCustomMaterials(MaterialLibraryMSAccessAdapter msAccessAdapter)
        {
            List<MaterialObject> materialObjects = MaterialLibraryFileAdapter.GetCustomMaterialObjects();
            if (materialObjects == null || materialObjects.Count == 0)
                return;

            var series = new MaterialSeries(0, FrameworkStrings.DEFAULT, FrameworkStrings.DEFAULT);
            series.FolderName = "PritezaDefault";

            // The series is stored before the loop so the objects assigned to it below refer to a
            // series already in the database.
            msAccessAdapter.InsertSeries(series);

            foreach (MaterialObject materialObject in materialObjects)
            {
                materialObject.Series = series;
                // The clone has its texture maps rewritten to brand-relative paths before the
                // insert, so the stored record refers to the copied files and not the old
                // locations.
                materialObject.Material = MaterialLibraryTextureHelper.CopyTexturesToDatabaseFolder(msAccessAdapter.DBInfo.BrandID, materialObject.Material);
                msAccessAdapter.InsertMaterialObject(materialObject);

                // The preview folder is rebuilt and checked on every pass, but CreateDirectory
                // only runs on the first one.
                string previewFolder = Path.Combine(Get.PritezaSettings.MaterialLibraryPath, msAccessAdapter.DBInfo.BrandID, "Preview");
                if (!Directory.Exists(previewFolder))
                {
                    Directory.CreateDirectory(previewFolder);
                }
                // ObjectID is read after InsertMaterialObject, so the file name uses whatever ID
                // the object holds once the insert has run.
                var newThumbnailFileName = previewFolder + "\\" + materialObject.ObjectID + ".png";
                if (File.Exists(materialObject.ThumbnailFileName))
                {
                    // File.Copy without an overwrite flag throws IOException if a preview with
                    // this name already exists, and nothing here catches it.
                    File.Copy(materialObject.ThumbnailFileName, newThumbnailFileName);
                    materialObject.ThumbnailFileName = newThumbnailFileName;
                }
            }
        }

        /// <summary>
        /// Imports only the brands whose ID is Eigen, Eigen1 or Eigen2. Each brand's root objects
        /// go into one shared Textures series, and each of the brand's own series becomes a new
        /// MaterialSeries with its objects.
        /// </summary>
        public static void ImportCustomTextures(MaterialLibraryMSAccessAdapter msAccessAdapter)
        {
            var texturesDatabaseManager = new TexturesDatabaseManager();
            var result = new List<IDatabaseBrand>();
            // Both sides are upper-cased, so IDs such as "eigen1" or "EIGEN2" also match.
            foreach (var brand in texturesDatabaseManager.GetBrands())
                if (brand.ID.ToUpperInvariant() == "Eigen".ToUpperInvariant() || 
                    brand.ID.ToUpperInvariant() == "Eigen1".ToUpperInvariant() ||
                    brand.ID.ToUpperInvariant() == "Eigen2".ToUpperInvariant())
                    result.Add(brand);

            var texturesSeries = new MaterialSeries(0, FrameworkStrings.TEXTURES, FrameworkStrings.TEXTURES);
            texturesSeries.FolderName = "Textures";
            // The Textures series is inserted even when no brand matched, in which case it stays
            // empty.
            msAccessAdapter.InsertSeries(texturesSeries);

            foreach (var brand in result)
            {
                var objects = texturesDatabaseManager.GetDatabaseRootObjects(brand);
                foreach (IDatabaseObject obj in objects)
                {
                    // Import returns null when the thumbnail cannot be decoded, and such objects
                    // are skipped.
                    MaterialObject materialObject = Import(obj);
                    if (materialObject != null)
                    {
                        materialObject.Series = texturesSeries;
                        materialObject.Material = MaterialLibraryTextureHelper.CopyTexturesToDatabaseFolder(msAccessAdapter.DBInfo.BrandID, materialObject.Material);
                        msAccessAdapter.InsertMaterialObject(materialObject);
                        // These objects get a preview rendered from their material instead of a
                        // copied thumbnail.
                        CreatePreview(msAccessAdapter, materialObject);
                    }
                }

                var series = texturesDatabaseManager.GetSeries(brand);
                foreach (TextureDatabaseSeries databaseSeries in series)
                {
                    var materialSeries = new MaterialSeries(0, databaseSeries.Name, databaseSeries.Name);
                    // Only the last path segment without an extension is kept. For example, a
                    // series folder C:\Tex\Marble.old gives the folder name Marble.
                    materialSeries.FolderName = Path.GetFileNameWithoutExtension(databaseSeries.PathToFolder);
                    msAccessAdapter.InsertSeries(materialSeries);

                    // The cast makes the call resolve to the series-based GetDatabaseObjects, not
                    // the brand-based one used in ImportFromTextures.
                    foreach (IDatabaseObject obj in texturesDatabaseManager.GetDatabaseObjects((IDatabaseSeries)databaseSeries))
                    {
                        MaterialObject materialObject = Import(obj);
                        if (materialObject != null)
                        {
                            materialObject.Series = materialSeries;
                            materialObject.Material = MaterialLibraryTextureHelper.CopyTexturesToDatabaseFolder(msAccessAdapter.DBInfo.BrandID, materialObject.Material);
                            msAccessAdapter.InsertMaterialObject(materialObject);
                            CreatePreview(msAccessAdapter, materialObject);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Builds a database for the file library's brand. The folder, its textures subfolder and a
        /// copy of the template MaterialLibrary.mdb are created only when the brand folder is
        /// missing. An existing folder is reused with whatever .mdb it already contains. Every
        /// series and its objects are then copied across.
        /// </summary>
        public static void ImportFromMaterialTemplates()
        {
            var materialLibraryFileAdapter = new MaterialLibraryFileAdapter();

            string newBrandFolderPath = Priteza.Framework.Get.PritezaSettings.MaterialLibraryPath + "\\" + materialLibraryFileAdapter.DBInfo.BrandID;
            string defaultTemplateBrandFolderPath = Priteza.Framework.Get.PritezaSettings.PritezaDataPath + "\\Material\\MaterialLibrary.mdb";

            string newBrandTexturesFolderPath = newBrandFolderPath + "\\textures";
            string newBrandDBPath = newBrandFolderPath + "\\" + materialLibraryFileAdapter.DBInfo.BrandID + ".mdb";

            if (!Directory.Exists(newBrandFolderPath))
            {
                Directory.CreateDirectory(newBrandFolderPath);
                Directory.CreateDirectory(newBrandTexturesFolderPath);
                File.Copy(defaultTemplateBrandFolderPath, newBrandDBPath);
            }

            var msAccessAdapter = new MaterialLibraryMSAccessAdapter();
            msAccessAdapter.CreateConnection(newBrandDBPath, "Language");
            msAccessAdapter.OpenConnection();
            msAccessAdapter.LoadStaticTables();
            // DBInfo is changed in memory and written back by UpdateDBInfo. This replaces the
            // template's ID, name and timestamps with the file library brand's ID and name and the
            // current time.
            msAccessAdapter.DBInfo.SetID(materialLibraryFileAdapter.DBInfo.BrandID);
            msAccessAdapter.DBInfo.Name = materialLibraryFileAdapter.DBInfo.Name;
            msAccessAdapter.DBInfo.Created = DateTime.Now;
            msAccessAdapter.DBInfo.Updated = DateTime.Now;
            msAccessAdapter.UpdateDBInfo(msAccessAdapter.DBInfo);

            foreach (MaterialSeries series in materialLibraryFileAdapter.GetSeries())
            {
                // The new series takes its name, description and folder from the source series but
                // is created with ID 0, like the other new series here.
                var newSeries = new MaterialSeries(0, series.Name, series.Description);
                newSeries.FolderName = series.FolderName;
                msAccessAdapter.InsertSeries(newSeries);

                foreach (MaterialObject materialObject in materialLibraryFileAdapter.GetMaterialObjects(series))
                {
                    materialObject.Series = newSeries;
                    // Material and previews are handled as in ImportCustomMaterials, with paths
                    // relative to this brand's ID.
                    materialObject.Material = MaterialLibraryTextureHelper.CopyTexturesToDatabaseFolder(msAccessAdapter.DBInfo.BrandID, materialObject.Material);
                    msAccessAdapter.InsertMaterialObject(materialObject);

                    string previewFolder = Path.Combine(Get.PritezaSettings.MaterialLibraryPath, msAccessAdapter.DBInfo.BrandID, "Preview");
                    if (!Directory.Exists(previewFolder))
                    {
                        Directory.CreateDirectory(previewFolder);
                    }
                    var newThumbnailFileName = previewFolder + "\\" + materialObject.ObjectID + ".png";
                    if (File.Exists(materialObject.ThumbnailFileName))
                    {
                        File.Copy(materialObject.ThumbnailFileName, newThumbnailFileName);
                        materialObject.ThumbnailFileName = newThumbnailFileName;
                    }
                }
            }

        }

        /// <summary>
        /// Creates or reuses one database per brand in the textures database. The folder and .mdb
        /// are named by the brand's Name, while DBInfo gets the brand's ID. Objects are inserted
        /// with the empty placeholder series that Import assigns, and no previews are made.
        /// </summary>
        public static void ImportFromTextures()
        {
            var texturesDatabaseManager = new TexturesDatabaseManager();
            var brands = texturesDatabaseManager.GetBrands();

            string libraryPath = Priteza.Framework.Get.PritezaSettings.MaterialLibraryPath;
            foreach (IDatabaseBrand brand in brands)
            {
                string newBrandFolderPath = libraryPath + "\\" + brand.Name;
                // The template path does not depend on the brand but is rebuilt on each pass.
                string defaultTemplateBrandFolderPath = Priteza.Framework.Get.PritezaSettings.PritezaDataPath + "\\Material\\MaterialLibrary.mdb";

                string newBrandTexturesFolderPath = newBrandFolderPath + "\\textures";
                string newBrandDBPath = newBrandFolderPath + "\\" + brand.Name + ".mdb";

                if (!Directory.Exists(newBrandFolderPath))
                {
                    Directory.CreateDirectory(newBrandFolderPath);
                    Directory.CreateDirectory(newBrandTexturesFolderPath);
                    File.Copy(defaultTemplateBrandFolderPath, newBrandDBPath);
                }

                TextureDatabaseBrand textureDatabaseBrand = brand as TextureDatabaseBrand;
                var adapter = new MaterialLibraryMSAccessAdapter();
                adapter.CreateConnection(newBrandDBPath, "Language");
                adapter.OpenConnection();
                adapter.LoadStaticTables();
                adapter.DBInfo.SetID(textureDatabaseBrand.ID);
                adapter.DBInfo.Name = textureDatabaseBrand.Name;
                adapter.DBInfo.Created = DateTime.Now;
                adapter.DBInfo.Updated = DateTime.Now;
                // The background colour is stored as an ARGB integer. Color.White gives
                // 0xFFFFFFFF, which is -1 as an int.
                adapter.DBInfo.BackgroundColor = Color.White.ToArgb();
                adapter.UpdateDBInfo(adapter.DBInfo);

                foreach (IDatabaseObject obj in texturesDatabaseManager.GetDatabaseObjects(brand))
                {
                    var materialObject = Import(obj);
                    if (materialObject != null)
                    {
                        materialObject.Material = MaterialLibraryTextureHelper.CopyTexturesToDatabaseFolder(adapter.DBInfo.BrandID, materialObject.Material);
                        adapter.InsertMaterialObject(materialObject);
                    }
                }

                // Each brand's connection is closed before moving to the next brand, which opens a
                // new adapter.
                adapter.CloseConnection();
            }

        }

        /// <summary>
        /// Renders a 256x256 PNG preview from the material's texture image. Any exception is
        /// swallowed, so a failed preview leaves no file and the import goes on.
        /// </summary>
        private static void CreatePreview(MaterialLibraryMSAccessAdapter msAccessAdapter, MaterialObject materialObject)
        {
            try
            {
                string previewFolder = Path.Combine(Get.PritezaSettings.MaterialLibraryPath, msAccessAdapter.DBInfo.BrandID, "Preview");
                if (!Directory.Exists(previewFolder))
                {
                    Directory.CreateDirectory(previewFolder);
                }
                var previewFilename = previewFolder + "\\" + materialObject.ObjectID + ".png";
                Image image = TextureImageManager.GetTextureImage(materialObject.Material);
                var returnedImage = ImageUtil.ScaleImage(image, new Size(256, 256), false);
                returnedImage.Save(previewFilename, System.Drawing.Imaging.ImageFormat.Png);
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Converts a textures-database object into an unsaved MaterialObject with ID 0. It returns
        /// null when the thumbnail does not decode, and callers skip those objects. Details
        /// embedded in the image fill description, size and price, with defaults when none are
        /// found.
        /// </summary>
        private static MaterialObject Import(Datamodel.Priteza.Datamodel.Database.IDatabaseObject obj)
        {
            Image image = ImageUtil.DecodeVsJpeg(obj.ThumbnailFileName, true);
            if (image == null)
                return null;

            MaterialDetails materialDetails = MaterialDetailsSeriallizer.ReadMaterialDetails(image);
            if (materialDetails == null)
                materialDetails = new MaterialDetails();

            // The object name always replaces any order number read from the image.
            materialDetails.OrderNumber = obj.Name;

            Material material = Get.MaterialsManager.GetAssociativeMaterial(MaterialAssociation.Default);
            // Reflection is a percentage scaled to a fraction. For example, 35 becomes 0.35.
            material.Reflectivity = materialDetails.Reflection / 100f;
            material.Transparency = 0;
            material.SetParameter("Ambient", 0.4f);
            // The thumbnail file itself is used as the diffuse texture.
            // CopyTexturesToDatabaseFolder later copies it into the brand folder.
            material.DiffuseMap = new UserImageTextureSource(obj.ThumbnailFileName);

            MaterialObject materialObject = new MaterialObject(0)
            {
                Description = materialDetails.Description,
                Name = obj.Name,
                OrderNumber = materialDetails.OrderNumber,
                TextureWidth = materialDetails.Size.Width,
                TextureHeight = materialDetails.Size.Height,
                Material = material,
                Price = materialDetails.Price.Value,
                Series = new MaterialSeries(0, string.Empty, string.Empty),
                PreviewGeometryType = MaterialObject.PreviewGeometryTypes.Plane
            };

            // The material type is derived from the material's Description, not from the imported
            // details.
            MaterialType materialType = MaterialTypeManager.Instance.ConvertFrom(material.Description);
            materialObject.MaterialTypeID = materialType.TypeID;

            return materialObject;
        }
    }

    /// <summary>
    /// Copies a material's texture files into a brand's Textures folder and returns materials that
    /// point at those copies.
    /// </summary>
    public static class MaterialLibraryTextureHelper
    {
        /// <summary>
        /// Returns a clone whose seven map properties are replaced by library sources when their
        /// copy succeeds. The caller's material is not reassigned. HasTexture is read on the
        /// original. When it is false, the clone is returned with its maps unchanged, and a map
        /// whose copy returns an empty string keeps its old source.
        /// </summary>
        public static Material CopyTexturesToDatabaseFolder(string brandID, Material material)
        {
            var newMaterial = (Material)material.Clone();
            if (material.HasTexture)
            {
                if (newMaterial.DiffuseMap != null)
                {
                    var newFilename = CopyTextureToDatabaseFolder(brandID, newMaterial.DiffuseMap);
                    if (!string.IsNullOrEmpty(newFilename))
                        newMaterial.DiffuseMap = new Priteza.Datamodel.Materials.Textures.MaterialLibraryTextureSource(newFilename);
                }
                if (newMaterial.BumpMap != null)
                {
                    var newFilename = CopyTextureToDatabaseFolder(brandID, newMaterial.BumpMap);
                    if (!string.IsNullOrEmpty(newFilename))
                        newMaterial.BumpMap = new Priteza.Datamodel.Materials.Textures.MaterialLibraryTextureSource(newFilename);
                }
                if (newMaterial.ReflectionMap != null)
                {
                    var newFilename = CopyTextureToDatabaseFolder(brandID, newMaterial.ReflectionMap);
                    if (!string.IsNullOrEmpty(newFilename))
                        newMaterial.ReflectionMap = new Priteza.Datamodel.Materials.Textures.MaterialLibraryTextureSource(newFilename);
                }
                if (newMaterial.GlossinessMap != null)
                {
                    var newFilename = CopyTextureToDatabaseFolder(brandID, newMaterial.GlossinessMap);
                    if (!string.IsNullOrEmpty(newFilename))
                        newMaterial.GlossinessMap = new Priteza.Datamodel.Materials.Textures.MaterialLibraryTextureSource(newFilename);
                }
                if (newMaterial.DisplacementMap != null)
                {
                    var newFilename = CopyTextureToDatabaseFolder(brandID, newMaterial.DisplacementMap);
                    if (!string.IsNullOrEmpty(newFilename))
                        newMaterial.DisplacementMap = new Priteza.Datamodel.Materials.Textures.MaterialLibraryTextureSource(newFilename);
                }
                if (newMaterial.NormalMap != null)
                {
                    var newFilename = CopyTextureToDatabaseFolder(brandID, newMaterial.NormalMap);
                    if (!string.IsNullOrEmpty(newFilename))
                        newMaterial.NormalMap = new Priteza.Datamodel.Materials.Textures.MaterialLibraryTextureSource(newFilename);
                }
                if (newMaterial.AmbientOcclusionMap != null)
                {
                    var newFilename = CopyTextureToDatabaseFolder(brandID, newMaterial.AmbientOcclusionMap);
                    if (!string.IsNullOrEmpty(newFilename))
                        newMaterial.AmbientOcclusionMap = new Priteza.Datamodel.Materials.Textures.MaterialLibraryTextureSource(newFilename);
                }
            }
            return newMaterial;
        }

        /// <summary>
        /// Writes a texture's stream to &lt;library&gt;/&lt;brand&gt;/Textures and returns the path
        /// relative to the library, or an empty string when there is no stream or the write fails.
        /// Take wood.jpg already on disk at 1000 bytes: a 1000-byte stream reuses
        /// brand\Textures\wood.jpg without writing, while a 1200-byte stream is written under the
        /// next name from FileNameGenerator.
        /// </summary>
        private static string CopyTextureToDatabaseFolder(string brandID, Datamodel.Materials.Textures.ITextureSource textureSource)
        {
            // Only the file name of the preferred export name is kept, so any directory part it
            // carries is dropped.
            string filename = Path.GetFileName(textureSource.GetPreferredExportFilename());
            string newFilename = Path.Combine(Priteza.Framework.Get.PritezaSettings.MaterialLibraryPath, brandID, "Textures", filename);
            var stream = textureSource.GetStream();
            if (stream == null)
                return string.Empty;

            if (File.Exists(newFilename))
            {
                var fileInfo = new FileInfo(newFilename);
                // Equal byte length is the only test made, and the contents are not compared.
                if (stream.Length == fileInfo.Length) // seems to be same texture, don't need save it more than once
                {
                    return Path.Combine(brandID, "Textures", Path.GetFileName(newFilename));
                }
                else
                {
                    newFilename = FileNameGenerator.GenerateNextFileName(newFilename);
                }
            }

            try
            {
                var folder = Path.GetDirectoryName(newFilename);
                if (!Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                }

                // FileMode.Create replaces any file already at newFilename.
                using (FileStream fileStream = new FileStream(newFilename, FileMode.Create))
                {
                    stream.CopyTo(fileStream);
                }
            }
            catch (Exception)
            {
                // The empty result makes the caller keep the map's original texture source.
                return string.Empty;
            }

            return Path.Combine(brandID, "Textures", Path.GetFileName(newFilename));
        }
    }
}
