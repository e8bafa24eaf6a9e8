/*
 * Builds a square-ish preview image for a set of chosen options by stacking up to three material
 * swatches looked up in the manufacturer database, and caches that preview as a file. Both
 * Generate overloads draw three layers, for feature IDs 202, 601 and 101 in that order, each at
 * 60% of the target size and shifted diagonally by a sixth of the height, so later layers overlap
 * earlier ones. A layer with no resolvable swatch is filled with a plain gray or off-white
 * rectangle instead. GenerateImage maps a feature ID and option key to a material image,
 * CacheImage renders and writes to the path from GetFilePath, and GetImage reads that same path
 * back.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Variation;
using Priteza.Framework.DB.IDM;
using Priteza.Framework.Util;

namespace Priteza.Framework.Sanitary.IDM.Helpers
{
    public class IDMVariationPreviewGenerator
    {
        public static Image Generate(IDMDatabaseInfo database, IDMDefaultOptionGroup defaultOptionGroup, Size size, int scaleFactor = 1)
        {
            // Keyed by FeatureID so each layer can look up its option key; two refs with the same
            // FeatureID make ToDictionary throw ArgumentException.
            var optionDic = defaultOptionGroup.OptionRefs.ToDictionary(x => x.FeatureID);
            IDMManufacturerDBManager manager = IDMDbManager.Instance.GetManufacturerDBManager(database);

            Bitmap bitmap = new Bitmap(size.Width, size.Height);
            Graphics g = Graphics.FromImage(bitmap);

            // Layer positions and sizes, traced for 120x120: offset is 20 and imageSize is 72x72,
            // so the layers sit at (0,0), (20,20) and (40,40), and the last ends at 112, inside
            // the bitmap. The offset comes from the height alone and is used for both x and y.
            int offset = size.Height / 6;

            Size imageSize = new Size((int)(size.Width * 0.6), (int)(size.Height * 0.6));

            Image icon = null;
            uint basinFacet = 202u;
            Brush brush;

            if (optionDic.ContainsKey(basinFacet))
            {
                icon = GenerateImage(basinFacet, optionDic[basinFacet].OptionKey, imageSize, database);
            }

            if (icon != null)
            {
                // Only the drawn size is divided by scaleFactor, not the offsets: with scaleFactor
                // 2 a 72x72 layer is drawn as 36x36 at the same positions, and a scaleFactor of 0
                // throws DivideByZeroException.
                g.DrawImage(icon, 0, 0, imageSize.Width / scaleFactor, imageSize.Height / scaleFactor);
            }
            else
            {
                brush = new SolidBrush(Color.LightGray);
                g.FillRectangle(brush, 0, 0, imageSize.Width / scaleFactor, imageSize.Height / scaleFactor);
                brush.Dispose();
            }

            // Reset so that a feature missing from optionDic falls through to the placeholder
            // rather than redrawing the previous layer's image.
            icon = null;
            uint frameFacet = 601u;

            if (optionDic.ContainsKey(frameFacet))
            {
                icon = GenerateImage(frameFacet, optionDic[frameFacet].OptionKey, imageSize, database);
            }

            if (icon != null)
            {
                g.DrawImage(icon, offset, offset, imageSize.Width / scaleFactor, imageSize.Height / scaleFactor);
            }
            else
            {
                brush = new SolidBrush(Color.LightGray);
                g.FillRectangle(brush, offset, offset, imageSize.Width / scaleFactor, imageSize.Height / scaleFactor);
                brush.Dispose();
            }

            icon = null;
            // Drawn last, so this layer lies on top of the two before it.
            uint facetFacet = 101u;

            if (optionDic.ContainsKey(facetFacet))
            {
                icon = GenerateImage(facetFacet, optionDic[facetFacet].OptionKey, imageSize, database);
            }

            if (icon != null)
            {
                g.DrawImage(icon, offset * 2, offset * 2, imageSize.Width / scaleFactor, imageSize.Height / scaleFactor);
            }
            else
            {
                brush = new SolidBrush(Color.WhiteSmoke);
                g.FillRectangle(brush, offset * 2, offset * 2, imageSize.Width / scaleFactor, imageSize.Height / scaleFactor);
                brush.Dispose();
            }

            // Only the Graphics is released here; the returned bitmap belongs to the caller.
            g.Dispose();

            return bitmap;
        }

        /// <summary>
        /// Always renders afresh before saving, and returns the rendered image even when creating
        /// the directory or saving fails, because those exceptions are swallowed.
        /// </summary>
        public static Image CacheImage(IDMDatabaseInfo database, IDMDefaultOptionGroup defaultOptionGroup, Size size)
        {
            Image image = Generate(database, defaultOptionGroup, size);

            string filepath = GetFilePath(database, defaultOptionGroup);
            try
            {
                string filepathDirectory = System.IO.Path.GetDirectoryName(filepath);
                // The PreviewS/FavoriteStyles folder under the database ID may not exist yet, and
                // Save fails without it.
                if (!Directory.Exists(filepathDirectory))
                {
                    Directory.CreateDirectory(filepathDirectory);
                }
                if (image != null)
                {
                    image.Save(filepath);
                }
            }
            catch
            {
                // ignored
            }

            return image;
        }

        private static string GetFilePath(IDMDatabaseInfo databaseInfo, IDMDefaultOptionGroup optionGroup)
        {
            // Gives <SaniDatabasePath>\<database
            // ID>\Previews\FavoriteStyles\<OPTION_GROUP_NO>.png, so CacheImage and GetImage agree
            // on one file per option group.
            return "" + System.IO.Path.Combine(Get.PritezaSettings.SaniDatabasePath, databaseInfo.ID, "Previews", "FavoriteStyles", optionGroup.OPTION_GROUP_NO + ".png");
        }

        /// <summary>
        /// Reads a preview that CacheImage stored earlier, returning null if the file is absent,
        /// cannot be read or any exception is thrown, so callers must handle null and regenerate.
        /// </summary>
        public static Image GetImage(IDMDatabaseInfo database, IDMDefaultOptionGroup defaultOptionGroup)
        {
            string filepath = GetFilePath(database, defaultOptionGroup);
            try
            {
                if (!File.Exists(filepath))
                {
                    return null;
                }

                if (!ImageUtil.TryReadImageFromFile(filepath, out var image, replaceColor: true))
                {
                    return null;
                }

                return image;
            }
            catch
            {
                // ignored
            }

            return null;
        }

        /// <summary>
        /// Same layout and placeholders as the option-group overload, but option keys come from the
        /// layer's Variations map keyed by feature ID, and a null database or layer returns null
        /// instead of throwing.
        /// </summary>
        public static Image Generate(IDMDatabaseInfo database, IDMVariationPropertiesLayer iDMVariationPropertiesLayer, Size size, int scaleFactor = 1)
        {
            if (database == null || iDMVariationPropertiesLayer == null)
            {
                return null;
            }

            Bitmap bitmap = new Bitmap(size.Width, size.Height);
            Graphics g = Graphics.FromImage(bitmap);

            int offset = size.Height / 6;

            Size imageSize = new Size((int)(size.Width * 0.6), (int)(size.Height * 0.6));

            Image icon = null;
            uint basinFacet = 202u;
            Brush brush;

            if (iDMVariationPropertiesLayer.Variations.ContainsKey(basinFacet))
            {
                icon = GenerateImage(basinFacet, iDMVariationPropertiesLayer.Variations[basinFacet], imageSize, database);
            }

            if (icon != null)
            {
                g.DrawImage(icon, 0, 0, imageSize.Width / scaleFactor, imageSize.Height / scaleFactor);
            }
            else
            {
                brush = new SolidBrush(Color.LightGray);
                g.FillRectangle(brush, 0, 0, imageSize.Width / scaleFactor, imageSize.Height / scaleFactor);
                brush.Dispose();
            }

            icon = null;
            uint frameFacet = 601u;

            if (iDMVariationPropertiesLayer.Variations.ContainsKey(frameFacet))
            {
                icon = GenerateImage(frameFacet, iDMVariationPropertiesLayer.Variations[frameFacet], imageSize, database);
            }

            if (icon != null)
            {
                g.DrawImage(icon, offset, offset, imageSize.Width / scaleFactor, imageSize.Height / scaleFactor);
            }
            else
            {
                brush = new SolidBrush(Color.LightGray);
                g.FillRectangle(brush, offset, offset, imageSize.Width / scaleFactor, imageSize.Height / scaleFactor);
                brush.Dispose();
            }

            icon = null;
            uint facetFacet = 101u;

            if (iDMVariationPropertiesLayer.Variations.ContainsKey(facetFacet))
            {
                icon = GenerateImage(facetFacet, iDMVariationPropertiesLayer.Variations[facetFacet], imageSize, database);
            }

            if (icon != null)
            {
                g.DrawImage(icon, offset * 2, offset * 2, imageSize.Width / scaleFactor, imageSize.Height / scaleFactor);
            }
            else
            {
                brush = new SolidBrush(Color.WhiteSmoke);
                g.FillRectangle(brush, offset * 2, offset * 2, imageSize.Width / scaleFactor, imageSize.Height / scaleFactor);
                brush.Dispose();
            }

            g.Dispose();

            return bitmap;
        }

        /// <summary>
        /// Returns null if there is no manager, the manager has no features, the option key is not
        /// among the feature's options, or the option has no material; the three layer steps rely
        /// on null to pick the placeholder.
        /// </summary>
        private static Image GenerateImage(uint featureID, string optionKey, Size size, IDMDatabaseInfo database)
        {
            IDMManufacturerDBManager manager = IDMDbManager.Instance.GetManufacturerDBManager(database);

            if (manager == null || manager.MapFeatures.Count == 0)
            {
                return null;
            }

            // The null-conditional operators turn a null entry or null Options into a null
            // dictionary, caught by the next check; duplicate option keys make ToDictionary throw.
            var features = manager.MapFeatures[featureID]?.Options?.ToDictionary(x => x.OptionKey);

            if (features == null || !features.ContainsKey(optionKey)) return null;

            var option = features?[optionKey];
            // The swatch is requested at the layer size, but the caller sets the final drawn size.
            if (option?.Material != null) return ImageListViewItemIDMVariation.GetMaterialImage(option.Material, 1, size, database.ID);

            return null;
        }
    }
}
