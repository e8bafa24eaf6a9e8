/*
 * Keeps the material library's objects, series and preview images in step between the brand
 * databases and the files on disk. Each database step first gets the brand's manager from
 * MaterialLibraryDBManager.Instance. Methods that insert or fully update an object copy its
 * textures into the brand's folder beforehand; LightUpdateMaterialObject skips this. Previews are
 * rendered by MaterialObjectViewer, then merged over a shadow image or given an alpha mask by the
 * private merge helpers, and saved under the brand's Preview folder as <ObjectID>.png. Deletion
 * runs from a series to its objects and on to their thumbnail and texture files, while the
 * remaining methods build new objects or databases from dropped files, bare materials or a
 * template file.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Materials.Textures;
using Priteza.Datamodel.Priteza.Datamodel.Materials.MaterilaLibrary;
using Priteza.Framework;
using Priteza.Framework.DB;
using Priteza.Framework.DB.MaterialLibrary;
using static Priteza.Framework.Get;
using Priteza.Framework.Materials;
using Priteza.Framework.Materials.MaterialLibrary;
using Priteza.Framework.Util;
using Priteza.Framework.UI;

namespace Priteza.MiroTo.MaterialBrowser
{
    /// <summary>
    /// Holds no state; every member is static and works only through its arguments and the shared
    /// library managers.
    /// </summary>
    internal class CustomMaterialOperation
    {
        /// <summary>
        /// Returns the brand's series whose folder is "PritezaDefault", creating and inserting it
        /// on first use, so repeated calls yield one default series rather than duplicates.
        /// </summary>
        public static MaterialSeries GetDefaultSeries(MaterialBrand database)
        {
            // A null brand is rejected up front, because the manager lookup and the new series
            // both need it.
            if (database == null) { throw new ArgumentException("database == null"); }

            MaterialLibraryManufacturerDBManager dbManager =
                MaterialLibraryDBManager.Instance.GetManufacturerDBManager(database);

            // Matching looks only at the folder name, so the display name of the default series
            // plays no part in finding it.
            foreach (MaterialSeries series in dbManager.GetSeries())
            {
                if (series.FolderName == "PritezaDefault") { return series; }
            }

            // A new series starts with ID 0 and the shared default display name; the same object
            // passed to InsertSeries is the one returned.
            MaterialSeries result = new MaterialSeries(
                0,
                FrameworkStrings.DEFAULT,
                "");
            result.Brand = database;
            result.FolderName = "PritezaDefault";

            dbManager.InsertSeries(result);
            return result;
        }

        public static void DeleteSeries(MaterialSeries series, MaterialLibraryManufacturerDBManager dbManager)
        {
            // The objects, with their thumbnail and texture files, are removed before the series
            // row, so no object row is left referring to a deleted series.
            List<MaterialObject> materialObjects = dbManager.GetMaterialObjects(series);

            DeleteMaterialObjects(materialObjects);

            dbManager.DeleteSeries(series.SeriesID);
        }

        public static void DeleteMaterialObjects(List<MaterialObject> materialObjects)
        {
            foreach (MaterialObject materialObject in materialObjects)
            {
                DeleteMaterialObject(materialObject);
            }
        }

        /// <summary>
        /// Removes one object's row, its thumbnail file and every texture file that no remaining
        /// row still uses, all in the object's own brand database.
        /// </summary>
        public static void DeleteMaterialObject(MaterialObject materialObject)
        {
            MaterialLibraryManufacturerDBManager dbManager =
                            MaterialLibraryDBManager.Instance.GetManufacturerDBManager(
                            materialObject.Brand);

            // Texture names are read while the row still exists, and the reference check below
            // runs after the row is gone, so this object's own use no longer counts.
            List<string> texturesList = dbManager.GetTextureFileNamesOfObject(materialObject.ObjectID);

            dbManager.DeleteMaterialObject(materialObject.ObjectID);

            // A thumbnail that is already missing is skipped rather than treated as an error.
            if (File.Exists(materialObject.ThumbnailFileName))
            {
                File.Delete(materialObject.ThumbnailFileName);
            }

            foreach (string textureName in texturesList)
            {
                // Objects without a texture in some slot can report empty names, which are
                // skipped.
                if (!string.IsNullOrEmpty(textureName))
                {
                    bool hasReferencesToTexture = dbManager.HasReferencesToTexture(textureName);

                    // A texture still used by another object stays on disk; only unreferenced
                    // files are removed.
                    if (!hasReferencesToTexture)
                    {
                        // For brand "ABC" and texture "wood.jpg" this gives
                        // <LibraryDirectory>\ABC\Textures\wood.jpg.
                        string texturePath = Path.Combine(
                            MaterialLibraryDBManager.Instance.LibraryDirectory, 
                            materialObject.Brand.BrandID, "Textures", textureName);
                        if (File.Exists(texturePath))
                        {
                            File.Delete(texturePath);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies textures into the brand folder, updates the row, then refreshes the preview. With
        /// a viewer, RenderMaterialPreview both renders and saves it; without one, the object is
        /// rendered off-screen and saved here.
        /// </summary>
        public static Image UpdateMaterialObject(MaterialObject materialObject, MaterialObjectViewer objectViewer = null)
        {
            MaterialLibraryManufacturerDBManager dbManager =
                MaterialLibraryDBManager.Instance.GetManufacturerDBManager(materialObject.Brand);

            materialObject.Material = MaterialLibraryTextureHelper.CopyTexturesToDatabaseFolder(
                dbManager.DBInfo.BrandID,
                materialObject.Material);

            dbManager.UpdateMaterialObject(materialObject);

            if (objectViewer != null) 
            {
                return RenderMaterialPreview(objectViewer, materialObject, false);
            }
            else
            {
                // This branch always saves as PNG, even for a Background preview, which
                // RenderMaterialPreview would save as JPEG.
                Image image = GetMaterialObjectPreview(materialObject);
                string path = GetPreviewImagePath(dbManager.DBInfo.BrandID, materialObject.ObjectID);
                image.Save(path, ImageFormat.Png);
                return image;
            }
        }

        /// <summary>
        /// Writes the row only: no texture copy and no new preview. It suits changes to fields that
        /// leave the material's images untouched.
        /// </summary>
        public static void LightUpdateMaterialObject(MaterialObject materialObject)
        {
            MaterialLibraryManufacturerDBManager dbManager =
                MaterialLibraryDBManager.Instance.GetManufacturerDBManager(materialObject.Brand);

            dbManager.UpdateMaterialObject(materialObject);
        }

        /// <summary>
        /// Replaces materialObject with a copied material object.
        /// </summary>
        /// <param name="materialObject"></param>
        public static void ReplaceMaterialObjectByCopied(MaterialObject materialObject)
        {
            // Same texture copy and row update as UpdateMaterialObject, but the stored preview is
            // left as it was.
            MaterialLibraryManufacturerDBManager dbManager =
                MaterialLibraryDBManager.Instance.GetManufacturerDBManager(materialObject.Brand);

            materialObject.Material = MaterialLibraryTextureHelper.CopyTexturesToDatabaseFolder(
                dbManager.DBInfo.BrandID,
                materialObject.Material);

            dbManager.UpdateMaterialObject(materialObject);
        }

        /// <summary>
        /// Builds &lt;MaterialLibraryPath&gt;\&lt;dbID&gt;\Preview\&lt;objectID&gt;.png and creates
        /// the Preview folder if needed; for "ABC" and 42 the result ends in \ABC\Preview\42.png.
        /// </summary>
        private static string GetPreviewImagePath(string dbID, uint objectID)
        {
            string databasePath = PritezaSettings.MaterialLibraryPath + "\\" + dbID + "\\Preview";
            if (!Directory.Exists(databasePath))
            {
                Directory.CreateDirectory(databasePath);
            }

            databasePath = databasePath + "\\" + objectID + ".png";
            return databasePath;
        }

        private static Image GetMaterialObjectPreview(MaterialObject materialObject)
        {
            // Renders without photo tuning and without saving, so the caller decides where the
            // image goes.
            Image result = RenderMaterialPreview(null, materialObject, false, false);
            return result;
        }

        /// <summary>
        /// Renders the preview image of the material object and saves it to local disk
        /// </summary>
        /// <param name="objectViewer"></param>
        /// <param name="materialObject"></param>
        public static Image RenderMaterialPreview(MaterialObjectViewer objectViewer,
            MaterialObject materialObject, bool photoTuning = false, bool savePreview = true)
        {
            Image image = null;

            // PNG is the default and switches to JPEG only for a Background preview rendered
            // without photo tuning.
            ImageFormat format = ImageFormat.Png;
            // The shadow skin image sits underneath non-background renders; its size can enlarge
            // the merged result.
            Bitmap shadowImage = (Bitmap)SkinManager.GetImageById("MaterialEditor\\ShadowForPreview.png");

            Bitmap bitmap = new Bitmap(400, 400, PixelFormat.Format32bppArgb);
            
            Graphics windowGraphics = Graphics.FromImage(bitmap);
            windowGraphics.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceOver;

            // Render the material object
            if (photoTuning && objectViewer != null)
            {
                // Photo tuning needs a viewer instance; a null viewer falls back to the static
                // render below even when photoTuning is true.
                image = objectViewer.GeneratePTMaterialAvatar(
                    materialObject, materialObject.PreviewGeometryType);
                bitmap = image as Bitmap;
            }
            else
            {
                image = MaterialObjectViewer.GenerateMaterialAvatar(materialObject,
                    materialObject.PreviewGeometryType);
                // Background previews are full images, so they are kept as rendered without a
                // shadow.
                if (materialObject.PreviewGeometryType == MaterialObject.PreviewGeometryTypes.Background)
                {
                    bitmap = image as Bitmap;
                    format = ImageFormat.Jpeg;
                }
                else
                {
                    // An offset of 12 means the render's rows from 12 downward are drawn at the
                    // top, lifting the object 12 pixels above the shadow.
                    bitmap = MergeImages(image, shadowImage, 12);
                }
            }

            // Save the result image in the local DB
            if (savePreview)
            {
                // With no brand there is no preview folder, so the image is returned but not
                // saved.
                if (materialObject.Brand != null)
                {
                    string path = GetPreviewImagePath(materialObject.Brand.BrandID, materialObject.ObjectID);
                    bitmap.Save(path, format);
                }
            }

            return bitmap;
        }

        /// <summary>
        /// V-Ray render of the object, cut out with PreviewMask.png and placed over the shadow
        /// image, then saved as PNG when the object has a brand.
        /// </summary>
        public static Image RenderVRayMaterialPriteZaBoxPreview(MaterialObjectViewer objectViewer,
            MaterialObject materialObject)
        {
            Image image = null;

            Bitmap shadowImage = (Bitmap)SkinManager.GetImageById("MaterialEditor\\ShadowForPreview.png");
            Bitmap bitmap = new Bitmap(400, 400, PixelFormat.Format32bppArgb);

            Graphics windowGraphics = Graphics.FromImage(bitmap);
            windowGraphics.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceOver;

            // Render the material object
            image = objectViewer.GenerateVRayMaterialAvatar(
                materialObject, materialObject.PreviewGeometryType);

            // If the render returns null, the blank transparent 400 x 400 bitmap is what gets
            // saved and returned.
            if (image != null)
            {
                image = MergeImagesByMask((Bitmap)image, "PreviewMask.png");
                // Unlike RenderMaterialPreview, the shadow merge here uses no vertical offset.
                bitmap = MergeImages(image, shadowImage);
            }

            // Save the result image in the local DB
            if (materialObject.Brand != null)
            {
                string path = GetPreviewImagePath(materialObject.Brand.BrandID, materialObject.ObjectID);
                bitmap.Save(path, ImageFormat.Png);
            }


            return bitmap;
        }

        public static void RenderVraySceneFile(string sceneFilepath)
        {
            // Passes the scene path to the operation registered under this signature string; the
            // call is resolved by that string, so it must match the registration exactly.
            OperationManager.Execute(
                        "object VraySceneRenderer::RenderVraySceneFile(string)",
                        sceneFilepath);
        }

        /// <summary>
        /// Renders the preview image of the material object and saves it to local disk
        /// </summary>
        /// <param name="objectViewer"></param>
        /// <param name="materialObject"></param>
        public static Image RenderVRayMaterialBoxPreview(MaterialObjectViewer objectViewer,
            MaterialObject materialObject)
        {
            Image image = null;

            Bitmap bitmap = new Bitmap(400, 400, PixelFormat.Format32bppArgb);

            Graphics windowGraphics = Graphics.FromImage(bitmap);
            windowGraphics.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceOver;

            // Render the material object
            image = objectViewer.GenerateVRayBoxMaterialAvatar(
                materialObject, materialObject.PreviewGeometryType);

            if (image != null)
            {
                bitmap = MergeImagesByMask((Bitmap)image, "PreviewMaskBox.png");
            }

            // Save the result image in the local DB
            if (materialObject.Brand != null)
            {
                string path = GetPreviewImagePath(materialObject.Brand.BrandID, materialObject.ObjectID);
                bitmap.Save(path, ImageFormat.Png);
            }


            return bitmap;
        }

        /// <summary>
        /// Copies the image's colour bytes and takes each pixel's alpha from the mask skin image.
        /// The mask is locked with the image's rectangle, so it must be at least as large as the
        /// image.
        /// </summary>
        private static unsafe Bitmap MergeImagesByMask(Image image, string maskImageName)
        {
            Bitmap maskImage = (Bitmap)SkinManager.GetImageById("MaterialEditor\\" + maskImageName);

            Bitmap bmpAlpha = (Bitmap)image;
            Bitmap bitmap = new Bitmap(bmpAlpha.Width, bmpAlpha.Height, PixelFormat.Format32bppArgb);

            Rectangle rect = new Rectangle(0, 0, bmpAlpha.Width, bmpAlpha.Height);
            BitmapData maskImageData = maskImage.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            BitmapData bitmapData1 = bmpAlpha.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            BitmapData bitmapData2 = bitmap.LockBits(rect, ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);

            for (int y = 0; y < bmpAlpha.Height; ++y)
            {
                byte* maskImageBits = (byte*)maskImageData.Scan0 + y * maskImageData.Stride;
                byte* imageBits = (byte*)bitmapData1.Scan0 + y * bitmapData1.Stride;
                byte* scan0 = (byte*)bitmapData2.Scan0 + y * bitmapData2.Stride;
                for (int x = 0; x < bmpAlpha.Width; ++x)
                {
                    // In a locked 32bppArgb buffer each pixel is stored as blue, green, red, alpha
                    // bytes, so offsets 0 to 2 copy the colour unchanged.
                    scan0[4 * x] = imageBits[4 * x];
                    scan0[1 + 4 * x] = imageBits[1 + 4 * x];
                    scan0[2 + 4 * x] = imageBits[2 + 4 * x];
                    // The alpha comes from the mask's first byte, its blue channel, so a greyscale
                    // mask maps white to opaque and black to transparent.
                    scan0[3 + 4 * x] = maskImageBits[4 * x];
                }
            }
            // All three bitmaps must be unlocked before they are used again by GDI+.
            maskImage.UnlockBits(maskImageData);
            bmpAlpha.UnlockBits(bitmapData1);
            bitmap.UnlockBits(bitmapData2);
            return bitmap;
        }

        /// <summary>
        /// Draws secondImage, then firstImage over it, on a transparent canvas as large as both,
        /// with yOffset choosing the first source row taken from firstImage.
        /// </summary>
        private static Bitmap MergeImages(Image firstImage, Image secondImage, int yOffset = 0)
        {
            if (firstImage == null)
            {
                throw new System.ArgumentNullException("firstImage");
            }

            if (secondImage == null)
            {
                throw new System.ArgumentNullException("secondImage");
            }

            // For a 400 x 400 render and a 420 x 380 shadow the canvas becomes 420 x 400.
            int outputImageWidth = firstImage.Width > secondImage.Width ? 
                firstImage.Width : secondImage.Width;

            int outputImageHeight = firstImage.Height > secondImage.Height ? 
                firstImage.Height : secondImage.Height;

            Image outputBitmap = new Bitmap(
                outputImageWidth, outputImageHeight, PixelFormat.Format32bppArgb);

            using (Graphics graphics = Graphics.FromImage(outputBitmap))
            {
                // Drawn first, so it ends up underneath the first image.
                graphics.DrawImage(
                    secondImage, 
                    new Rectangle(new Point(0, 0), secondImage.Size), 
                    new Rectangle(new Point(), secondImage.Size), 
                    GraphicsUnit.Pixel);

                graphics.DrawImage(
                    firstImage, 
                    new Rectangle(new Point(0, 0), firstImage.Size), 
                    new Rectangle(new Point(0, yOffset), firstImage.Size),
                    GraphicsUnit.Pixel);
            }

            return (Bitmap)outputBitmap;
        }

        /// <summary>
        /// Adds the material objects to the given database in the given series and also renders and
        /// stores their preview images.
        /// </summary>
        /// <param name="materialObjects"></param>
        /// <param name="series"></param>
        /// <param name="dbManager"></param>
        public static void AddMaterialObjects(List<MaterialObject> materialObjects, MaterialSeries series,
            MaterialLibraryManufacturerDBManager dbManager)
        {
            // The series is stamped onto every object, so it must be present before any insert.
            if (series == null) { throw new System.ArgumentNullException("series"); }

            foreach (MaterialObject materialObject in materialObjects)
            {
                materialObject.Material = MaterialLibraryTextureHelper.CopyTexturesToDatabaseFolder(
                    dbManager.DBInfo.BrandID,
                    materialObject.Material);

                materialObject.Series = series;

                // When the global ID is already in this database it is cleared, so the insert gets
                // a fresh identity and does not collide with the existing object.
                if (dbManager.GetMaterialObjectByGlobalUniqueID(materialObject.GlobalUniqueID) != null)
                {
                    materialObject.SetGlobalUniqueID(string.Empty);
                }

                dbManager.InsertMaterialObject(materialObject);

                // The preview path is built after the insert and uses the ObjectID the object has
                // at that point.
                string path = GetPreviewImagePath(dbManager.DBInfo.BrandID,
                    materialObject.ObjectID);

                // An existing thumbnail is copied instead of rendering again; File.Copy without
                // overwrite throws if a preview already exists at that path.
                if (File.Exists(materialObject.ThumbnailFileName))
                {
                    File.Copy(materialObject.ThumbnailFileName, path);
                }
                else
                {
                    Image image = GetMaterialObjectPreview(materialObject);
                    image.Save(path, ImageFormat.Png);
                }
            }
        }

        /// <summary>
        /// Stores a bare material in the custom database's default series with a Glass preview,
        /// then renders and saves its preview. The only return statement returns true.
        /// </summary>
        public static bool AddMaterial(Material material)
        {
            MaterialLibraryManufacturerDBManager dbManager =
                MaterialLibraryDBManager.Instance.GetManufacturerDBManager(
                MaterialBrand.CUSTOM_DATABASE_ID);

            // GetDefaultSeries creates the default series the first time, so this never runs out
            // of a series to use.
            MaterialSeries defaultSeries = GetDefaultSeries(dbManager.DBInfo);

            string name = material.Name;
            // An unnamed material takes its description as both name and order number.
            if (string.IsNullOrEmpty(name))
            {
                name = material.Description;
            }

            MaterialObject materialObject = new MaterialObject(0);
            materialObject.Name = name;
            materialObject.OrderNumber = name;
            materialObject.Series = defaultSeries;
            materialObject.Brand = defaultSeries.Brand;
            materialObject.Material = material;
            materialObject.PreviewGeometryType =
                MaterialObject.PreviewGeometryTypes.Glass;

            materialObject.TextureWidth = (double)material.TextureSize.Width;
            materialObject.TextureHeight = (double)material.TextureSize.Height;

            // If either size is zero, both come from the diffuse map's pixels, so 0 x 300 with a
            // 1024 x 512 map becomes 1024 x 512; with no diffuse map it becomes 500 x 500.
            if (materialObject.TextureWidth == 0 || materialObject.TextureHeight == 0)
            {
                if (materialObject.Material.DiffuseMap != null)
                {
                    Image image = ImageUtil.ReadImageFromTextureSource(materialObject.Material.DiffuseMap);
                    materialObject.TextureWidth = (double)image.Width;
                    materialObject.TextureHeight = (double)image.Height;
                }
                else
                {
                    materialObject.TextureWidth = 500;
                    materialObject.TextureHeight = 500;
                }
            }

            materialObject.Material = MaterialLibraryTextureHelper.CopyTexturesToDatabaseFolder(
                                dbManager.DBInfo.BrandID,
                                materialObject.Material);

            dbManager.InsertMaterialObject(materialObject);

            // Default arguments save the preview, under the brand given by the default series.
            RenderMaterialPreview(null, materialObject);
            return true;
        }

        /// <summary>
        /// Creates a material object in the series from a texture and its optional bump and
        /// reflection maps, named after the texture file and sized to its pixels (500 x 500
        /// without one), then stores it with its preview. With oneFile the new object opens in
        /// the properties dialog first, and Cancel creates nothing.
        /// </summary>
        public static bool CreateNewMaterialObject(bool oneFile, MaterialSeries series, string textureFileName, string bumpFileName = "", string reflFileName = "")
        {
            // Without a texture file the localized new-material name is used; otherwise the file
            // name without extension, so "C:\tiles\oak.jpg" gives "oak".
            string name = string.IsNullOrEmpty(textureFileName) ? ControlsStrings.NEW_MATERIAL : Path.GetFileNameWithoutExtension(textureFileName);
            Material material = new Material();
            material.Name = name;
            if (File.Exists(textureFileName)) { material.DiffuseMap = new UserImageTextureSource(textureFileName); }
            if (File.Exists(bumpFileName)) { material.BumpMap = new UserImageTextureSource(bumpFileName); }
            if (File.Exists(reflFileName)) { material.ReflectionMap = new UserImageTextureSource(reflFileName); }

            MaterialObject materialObject = new MaterialObject(0);
            materialObject.Name = name;
            materialObject.OrderNumber = name;
            materialObject.Series = series;
            materialObject.Brand = series.Brand;
            materialObject.Material = material;
            materialObject.PreviewGeometryType = MaterialObject.PreviewGeometryTypes.Sphere;
            // The diffuse image is read only for its pixel size, which becomes the texture size.
            Image image = material.DiffuseMap == null ? null : ImageUtil.ReadImageFromTextureSource(material.DiffuseMap);
            materialObject.TextureWidth = image == null ? 500 : image.Width;
            materialObject.TextureHeight = image == null ? 500 : image.Height;

            if (oneFile)
            {
                using (MaterialPropertiesForm form = new MaterialPropertiesForm())
                {
                    form.SetMaterialObject(materialObject, false);
                    // The dialog can edit the object before it is stored; closing it any way but
                    // OK discards it.
                    if (form.ShowDialog() != DialogResult.OK) { return false; }
                }
            }
            AddMaterialObjects(new List<MaterialObject> { materialObject }, series,
                MaterialLibraryDBManager.Instance.GetManufacturerDBManager(series.Brand));
            return true;
        }

        /// <summary>
        /// Asks for a name and creates a material database of that name from the library's
        /// template (Data\Material\MaterialLibrary.mdb), as the custom database is made. False
        /// when the user cancels, the database exists already or the template is missing.
        /// </summary>
        public static bool CreateNewDatabase(IWin32Window owner)
        {
            using (SelectionBasket.RenameBasketForm form = new SelectionBasket.RenameBasketForm())
            {
                if (form.ShowDialog(owner) != DialogResult.OK) { return false; }
                // The entered name becomes the brand ID trimmed and upper-cased, so " My Tiles "
                // gives "MY TILES", while the display name below keeps its case.
                string brandID = form.BasketName.Trim().ToUpperInvariant();
                string templatePath = Path.Combine(PritezaSettings.PritezaDataPath, "Material", "MaterialLibrary.mdb");
                // Stops before touching disk if a database with that ID is already loaded or the
                // template file is missing.
                if (MaterialLibraryDBManager.Instance.ContainsDB(brandID) || !File.Exists(templatePath)) { return false; }

                string folder = Path.Combine(PritezaSettings.MaterialLibraryPath, brandID);
                Directory.CreateDirectory(folder);
                // The copy is named after the brand ID inside its own folder, as in
                // <MaterialLibraryPath>\MY TILES\MY TILES.mdb.
                File.Copy(templatePath, Path.Combine(folder, brandID + ".mdb"));
                MaterialLibraryDBManager.Instance.LoadDatabase(brandID);
                MaterialLibraryManufacturerDBManager dbManager = MaterialLibraryDBManager.Instance.GetManufacturerDBManager(brandID);
                // The template's database info is overwritten with the new ID, name and timestamps
                // and written back, so the copy no longer carries the template's identity.
                dbManager.DBInfo.SetID(brandID);
                dbManager.DBInfo.Name = form.BasketName.Trim();
                dbManager.DBInfo.Created = DateTime.Now;
                dbManager.DBInfo.Updated = DateTime.Now;
                dbManager.UpdateDBInfo(dbManager.DBInfo);
                return true;
            }
        }

        /// <summary>
        /// Returns the usable texture paths from a drop, which for a dropped ".png" is the temp
        /// ".jpg" copy rather than the file that was dropped.
        /// </summary>
        public static List<string> GetTextureFiles(DragEventArgs e)
        {
            List<string> result = new List<string>();
            List<string> files = DragDropHandler.GetTextureFiles(e.Data);
            foreach (string file in files)
            {
                // A dropped ".png" file is copied to a ".jpg" path in the temp folder before the
                // compatibility check, so the dropped file itself stays as it is.
                string newPath = file;
                if (Path.GetExtension(file) == ".png")
                {
                    newPath = Path.Combine(Path.GetTempPath(), Path.GetFileNameWithoutExtension(file) + ".jpg");
                    // The copy overwrites any earlier temp file of the same name, so dropping two
                    // PNGs with the same name keeps only the last one's content.
                    File.Copy(file, newPath, true);
                }

                // The check looks at the new path, so a copied PNG is judged by its ".jpg" name.
                if (DragDropHandler.IsCompatibleTextureFile(newPath))
                {
                    result.Add(newPath);
                }
            }
            return result;
        }
    }
}
