/*
 * Builds 3D objects and preview images for sanitary catalog entries, and draws material thumbnails
 * and swatches for list views. PreviewBuilder wraps each kind of entry (assembly, assembly
 * reference, geometry reference, bare geometry, geo object) in a BuildData around a context
 * DrametroObject, and uses a placeholder object when none is given. Geometry previews are rendered
 * through the picture generator into a PNG under the database folder, and LoadGeometryPreview
 * reads that same path back. Assembly previews are only read here. MaterialListItem takes its
 * image from the base item or, failing that, renders a framed square filled with the material's
 * texture or diffuse color.
 */
using System.Drawing.Drawing2D;
using System.Drawing;
using System.IO;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Drametro.Geo;
using Priteza.Datamodel.Drametro;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Util;
using Priteza.Geom3D.Objects3d;
using static Priteza.Framework.Get;

using System;

namespace SanitaryBrowser
{
    /// <summary>
    /// Stateless helpers. Every Build method returns whatever the entry's own Build call produces,
    /// and every Load method returns null when no preview can be read.
    /// </summary>
    class PreviewBuilder
    {
        public static DrametroObject CreateDummyObject(IDrametroDB database)
        {
            // Builds a new placeholder object tied to the given database, with a GeoObject
            // attached, on each call. Nothing is cached, so callers get a fresh instance every
            // time.
            return new Priteza.Datamodel.Drametro.DrametroObject(new Priteza.Datamodel.Drametro.Var.SceneObject(Priteza.Datamodel.Drametro.Var.VarObjectType.AS, new Priteza.Datamodel.Drametro.Var.VarDatabaseObjektTableForignKey("MB", "1"), "dummy", Priteza.Datamodel.Priteza.Datamodel.drametro.Var.NummernSchema.Empty(), database,
                0, 0, 0)
            {
                GeoObject = new GeoObject(0, 5000, new XYZ(0, 0, 0), new XYZ(1, 1, 1),
                    0, 0, 0, null)
            });
        }

        /// <summary>
        /// Gets the object3D.
        /// </summary>
        /// <param name="baugruppe">The baugruppe.</param>
        /// <returns></returns>
        public static Object3D BuildAssembly(Baugruppe baugruppe, DrametroObject drametroObject, IDrametroDB drametro_db)
        {
            // A null drametroObject is replaced by a placeholder article so the build always has a
            // context object.
            drametroObject = drametroObject ?? CreateDummyObject(drametro_db);

            // The assembly is built in its own Auspraegung_Key variant.
            return baugruppe.BuildThisBaugruppe(
                new BuildData(drametroObject),
                baugruppe.Auspraegung_Key);
        }

        /// <summary>
        /// Gets the object3 d.
        /// </summary>
        /// <param name="hatBaugruppe">The hat baugruppe.</param>
        /// <returns></returns>
        public static Object3D BuildAssemblyGroup(HatBaugruppe hatBaugruppe, DrametroObject drametroObject, IDrametroDB drametro_db)
        {
            // Same null fallback as BuildAssembly.
            drametroObject = drametroObject ?? CreateDummyObject(drametro_db);

            // The variant key comes from the referenced Baugruppe, not from the HatBaugruppe
            // wrapper.
            return hatBaugruppe.Build(
                new BuildData(drametroObject),
                hatBaugruppe.Baugruppe.Auspraegung_Key);
        }

        /// <summary>
        /// Gets the object3D.
        /// </summary>
        /// <param name="hatgeo">The hatgeo.</param>
        /// <returns></returns>
        public static Object3D BuildGeometryGroup(HatGeometrie hatgeo, DrametroObject drametroObject, IDrametroDB drametro_db)
        {
            // Same null fallback, so a geometry reference can be previewed outside any article.
            drametroObject = drametroObject ?? CreateDummyObject(drametro_db);

            return hatgeo.Build(
                new BuildData(drametroObject));
        }

        /// <summary>
        /// Gets the object3 d.
        /// </summary>
        /// <param name="geometry">The geometry.</param>
        /// <returns></returns>
        public static Object3D BuildDummyGeometry(Geometrie geometry, IDrametroDB dataBase)
        {
            // Always uses the placeholder, because a bare Geometrie has no owning article to build
            // against.
            var drametroObject = CreateDummyObject(dataBase);

            // create some dummy materail, because we dont store materials directly on a geometry
            var def = new
                Materialdefinition(1, "PriteZaDummyMaterial", "PriteZaDummyMaterial", 0.5, 0.5, 0.5, 1.0, 1.0, 1.0, 0, 0, 0, 0, 1, 0, 0);

            // Wraps the definition in a Material so it can be handed to HatGeometrie.
            var dummyMaterial = new Material(1, 0, def, String.Empty, "temp", true, true);


            // Zero vectors and a unit third vector wrap the geometry with the dummy material.
            var hatgeo = new HatGeometrie(geometry.GeometryID, dummyMaterial, "", new XYZ(0, 0, 0), new XYZ(0, 0, 0), new XYZ(1, 1, 1));
            // The geometry object itself is attached in addition to its ID, so Build works on the
            // instance passed in.
            hatgeo.Geometrie = geometry;


            return hatgeo.Build(
                new BuildData(drametroObject));
        }


        /// <summary>
        /// Gets the object3 d.
        /// </summary>
        /// <param name="hatgeo">The hatgeo.</param>
        /// <param name="drametroObject">The drametro object.</param>
        /// <param name="drametro_db">The drametro db.</param>
        /// <returns></returns>
        public static Object3D BuildGeoObject(HatGeoObject hatgeo, DrametroObject drametroObject, IDrametroDB drametro_db)
        {
            // Same null fallback as the other Build methods.
            drametroObject = drametroObject ?? CreateDummyObject(drametro_db);

            return hatgeo.Build(
                new BuildData(drametroObject));
        }
        /// <summary>
        /// Gets the preview image.
        /// </summary>
        /// <param name="baugruppe">The baugruppe.</param>
        /// <returns></returns>
        public static Image LoadAssemblyPreview(Baugruppe baugruppe, IDrametroDB database)
        {
            // png previews
            Image previewImage = null;
            // Any failure (missing settings, bad path, undecodable file) is swallowed, and the
            // method returns null.
            try
            {
                // Joined with literal backslashes, for example
                // "<dbPath>\MB\Baugruppe_Previews\bau_42.png" for database ShortName "MB" and
                // BaugruppeID 42.
                string previewImagePath = PritezaSettings.DrametroDatabasePath + "\\" +
                    database.ShortName +
                    "\\Baugruppe_Previews\\bau_" +
                    baugruppe.BaugruppeID + ".png";
                // A missing file is not an error; the result just stays null.
                if (File.Exists(previewImagePath))
                {
                    previewImage =
                        ImageUtil.DecodeVsJpeg(previewImagePath, removeAlpha: true);
                }
            }
            catch (Exception) { }

            // Null means no preview exists or it could not be read; callers must handle it.
            return previewImage;
        }
        /// <summary>
        /// Gets the preview image.
        /// </summary>
        /// <param name="geometrie">The geometrie.</param>
        /// <returns></returns>
        public static Image LoadGeometryPreview(Geometrie geometrie, IDrametroDB database)
        {
            // png previews
            Image previewImage = null;
            try
            {
                // Same path that GenerateImage writes, so a generated preview is found here.
                string previewImagePath = GetGeometryPreviewPath(geometrie, database);
                if (File.Exists(previewImagePath))
                {
                    previewImage =
                        ImageUtil.DecodeVsJpeg(previewImagePath, removeAlpha: true);
                }
            }
            catch (Exception) { }

            return previewImage;
        }

        /// <summary>
        /// Builds the path with Path.Combine, for example
        /// "&lt;dbPath&gt;/MB/Geometrie_Previews/geo_7.png" with the platform separator, for
        /// ShortName "MB" and GeometryID 7.
        /// </summary>
        private static string GetGeometryPreviewPath(Geometrie geometrie, IDrametroDB database)
        {
            return Path.Combine(PritezaSettings.DrametroDatabasePath, database.ShortName, "Geometrie_Previews", "geo_" + geometrie.GeometryID + ".png");
        }

        /// <summary>
        /// Renders the geometry on the placeholder article, at the picture generator's size, into the file that
        /// LoadGeometryPreview reads.
        /// </summary>
        public static void GenerateImage(Geometrie geometrie, IDrametroDB database)
        {
            // Renders at the size currently configured for picture generation. The using statement
            // disposes the rendered image after it is saved.
            using (Image image = ServiceHub.Instance.PictureGeneratorForm.RenderImage(BuildDummyGeometry(geometrie, database), Priteza.ElneNo.ModuleProperties.Instance.CurrentPictureGenerationSize))
            {
                // A null render writes nothing, so any earlier preview file is left as it was.
                if (image != null)
                    PictureGeneratorForm.SaveThumbnail(image, GetGeometryPreviewPath(geometrie, database));
            }
        }

    }
    /// <summary>
    /// Material
    /// </summary>
    /// <seealso cref="Priteza.Framework.Skin.Controls.ImageListViewItem"/>
    public class MaterialListItem : ImageListViewItem
    {
        /// <summary>
        /// The default theme
        /// </summary>
        public static readonly String DefaultTheme = "Dark";
        /// <summary>
        /// The size
        /// </summary>
        readonly Size size;
        /// <summary>
        /// The material
        /// </summary>
        readonly Material material;
        /// <summary>
        /// The cached variations image
        /// </summary>
        private static Image variationsImage;
        /// <summary>
        /// Initializes a new instance of the <see cref="MaterialListItem" /> class.
        /// </summary>
        /// <param name="drametro_db">The drametro db.</param>
        /// <param name="material">The material.</param>
        /// <param name="size">The size.</param>
        public MaterialListItem(DrametroDatabase drametro_db, Material material, Size size)
            : base()
        {
            // The list text is the ID and the description separated by one space, for example "12
            // Oak".
            base.Text = material.MaterialID + " " + material.Bezeichnung;
            this.size = size;
            this.material = material;
        }
        /// <summary>
        /// Gets the image.
        /// </summary>
        /// <returns></returns>
        public override Image GetImage()
        {
            // A base image wins; a thumbnail is only rendered when the base has none.
            Image value = base.GetImage();
            if (value == null && material != null)
            {
                // Factor 1 fills the whole item size. The result is not stored here, so it is
                // rendered again whenever the base still returns null.
                value = CreateMaterialThumbnail(material, size, 1);
            }
            return value;
        }

        /// <summary>
        /// Gets the preview image.
        /// </summary>
        /// <param name="material">The material.</param>
        /// <returns></returns>
        public static Image CreateMaterialThumbnail(Material material, Size size, int sizeFactor)
        {
            // The filled area is the size divided by sizeFactor, with integer division; for a
            // 64x64 size and factor 2 it is 32x32 in the top-left corner.
            int sizeX = size.Width / sizeFactor;
            int sizeY = size.Height / sizeFactor;

            // The bitmap is always the full size, whatever sizeFactor is; only the filled square
            // shrinks.
            using (var bmp = new Bitmap(size.Width, size.Height))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                using (Brush brush = CreateMaterialBrush(material, size, sizeFactor))
                {
                    using (var pen = new Pen(Color.Black, 2f))
                    {
                        // Fill and border both start at the origin and cover sizeX by sizeY.
                        g.FillRectangle(brush, 0, 0, sizeX, sizeY);
                        g.DrawRectangle(pen, 0, 0, sizeX, sizeY);
                        // Returns a clone because the using block disposes bmp when the method
                        // returns.
                        return (Bitmap)bmp.Clone();
                    }
                }
            }
        }

        /// <summary>
        /// Picks the brush: a texture when the material names one, otherwise its diffuse color, or
        /// white when the material is null.
        /// </summary>
        private static Brush CreateMaterialBrush(Material material, Size size, int sizeFactor)
        {
            // preview from texture
            if (material != null &&
                !String.IsNullOrEmpty(material.Texture))
            {
                // The texture path is taken relative to the database root folder.
                string previewImagePath = Path.Combine(
                    PritezaSettings.DrametroDatabasePath,
                    material.Texture);

                // A missing texture file falls back to a skin "not available" image instead of
                // failing.
                using (Image texture = File.Exists(previewImagePath)
                    ? ImageUtil.DecodeVsJpeg(previewImagePath, removeAlpha: true)
                    : SkinManager.GetImageById("\\NA_big.jpg"))
                {
                    // resize uv mapping
                    int sizeX = size.Width / sizeFactor;
                    int sizeY = size.Height / sizeFactor;
                    // The texture is scaled to the filled area so one tile of the brush covers the
                    // thumbnail.
                    using (Image ti = ImageUtil.FitImageToScale(
                        texture,
                        new Size(sizeX, sizeY)))
                    {
                        // The caller owns and disposes the returned brush.
                        return new TextureBrush(ti);
                    }
                }
            }
            // plain color
            else if (material != null)
            {
                // Diffuse components are truncated to int and must lie in 0–255, or FromArgb
                // throws. Alpha is always opaque.
                Color color = Color.FromArgb(
                 (int)material.Definition.Diffuse.R,
                 (int)material.Definition.Diffuse.G,
                 (int)material.Definition.Diffuse.B);

                return new SolidBrush(color);
            }


            // Reached only when material is null.
            return new SolidBrush(Color.White);
        }

        /// <summary>
        /// Gets the preview image.
        /// </summary>
        /// <param name="size">The size.</param>
        /// <param name="textureBrush"></param>
        /// <param name="color"></param>
        /// <returns></returns>
        public static Image CreateSwatchImage(Size size, TextureBrush textureBrush, Color color)
        {
            // The swatch is a portrait strip whose height is size.Height and whose width is 65% of
            // it. The width of the given size is ignored.
            int imgSizeY = size.Height;
            int imgSizeX = (int)(size.Height * 0.65);
            // For height 100 this gives a width of 65, a top box 20 high, a 4-pixel gap, and a
            // bottom box starting at y 24 with height 76.
            int topRectSizeY = imgSizeY / 5;
            int bottomRectTop = topRectSizeY + 4;
            int bottomRectSizeY = imgSizeY - topRectSizeY - 4;


            using (var bmp = new Bitmap(imgSizeX, size.Height))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                using (Brush brush = CreateSwatchBrush(textureBrush, color))
                {
                    using (var pen = new Pen(Color.Black, 2f))
                    {
                        // The whole strip is filled first, then two framed boxes are drawn over
                        // it.
                        g.FillRectangle(brush, 0, 0, imgSizeX, imgSizeY);
                        // The frame is inset by 1 pixel on each side so the 2-pixel pen stays
                        // inside the bitmap.
                        g.DrawRectangle(pen, 1, 1, imgSizeX - 2, topRectSizeY);
                        // Drawn one pixel shorter, so for height 100 the box ends at y 99.
                        g.DrawRectangle(pen, 1, bottomRectTop, imgSizeX - 2, bottomRectSizeY - 1);
                        // Returns a clone because the using block disposes bmp.
                        return (Bitmap)bmp.Clone();
                    }
                }
            }
        }
        /// <summary>
        /// Chooses in order: the texture brush, then the color, then light gray. The result is
        /// always a new brush that the caller owns.
        /// </summary>
        private static Brush CreateSwatchBrush(TextureBrush textureBrush, Color color)
        {
            if (textureBrush != null)
            {
                // Cloned so that disposing the swatch brush leaves the caller's brush usable.
                return (TextureBrush)textureBrush.Clone();
            }
            else if (color != Color.Empty)
            {
                // Only the RGB channels are copied, so any alpha in the given color is dropped and
                // the fill is opaque.
                return new SolidBrush(Color.FromArgb(Convert.ToInt32(color.R), Convert.ToInt32(color.G), Convert.ToInt32(color.B)));
            }

            // Used when there is no texture brush and the color is Color.Empty.
            return new SolidBrush(Color.LightGray);
        }
        /// <summary>
        /// Gets the variations image.
        /// </summary>
        /// <value>A copy of the variations image.</value>
        private static Image VariationsImage
        {
            get
            {
                // Loaded lazily from the skin on first access and then kept in the static field
                // for all items.
                if (variationsImage == null)
                {
                    variationsImage = SkinManager.GetImageById("\\LanlaNo\\Variations.png");
                }

                // Hands out a copy so callers can dispose it without destroying the cached image.
                return variationsImage.Clone() as Image;
            }
        }
    }
}
