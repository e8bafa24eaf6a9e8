/*
 * Builds small preview images for tiling schemas, tile collages, sanitary objects, tiling
 * compositions, and lists of image paths or images. The schema and collage variants pass their
 * arguments to OperationManager.Execute under a fixed signature string and cast the result. The
 * other variants draw into a new Bitmap themselves. They derive a square cell size and column
 * count from the target width, margin and item count, place items row by row, and resize each into
 * its cell with ImageUtil. An item that fails to load or resize is skipped. The composition
 * variant picks icons or a destination picture from the tiling types of four sanitary areas, then
 * reuses the image-list grid. A failure while drawing returns null instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Tiles.Tiling;
using Priteza.Datamodel.Tiling;
using static Priteza.Framework.Get;
using Priteza.Framework.Skin;

namespace Priteza.Framework.Util
{
    /// <summary>
    /// Handles small thumbnails creation
    /// </summary>
    public static class ThumbnailGenerator
    {
        /// <summary>
        /// Signature text passed as the key to OperationManager.Execute; the arguments follow in
        /// the listed order.
        /// </summary>
        private const string CreateTilingSchemaThumbnailText = @"Image TilingFunctionality::CreateTilingSchemeThumbnail(TilingSchema,Size,double)";

        private const string CreateLandingCollageThumbnailText = @"Image TilingFunctionality::CreateLandingCollageThumbnail(Size, List<Tile>, int, int)";

        /// <summary>
        /// Generates a thumbnail for supplied <see cref="TilingSchema"/>.<para>
        /// Thumbnail shows the tiling profile graphics with both organic layers and supporting lines.</para>
        /// </summary>
        /// <param name="size">Width and height of resulting thumbnail.</param>
        /// <param name="scale">Predefined scaling factor.</param>
        /// <param name="schema">Tiling schema instance.</param>
        /// <param name="js">JointSettings, may be null.</param>
        /// <returns>A thumbnail image gfor supplied <see cref="TilingSchema"/>.</returns>
        public static Image GenerateThumbnail(Size size, double scale, TilingSchema schema, JointSettings js = null)
        {
            // The as cast yields null when the operation returns anything other than an Image.
            return OperationManager.Execute(CreateTilingSchemaThumbnailText, schema, size, scale, js) as Image;
        }

        /// <summary>
        /// Creates a schema thumbnail representation for a tiling schema with tiles, done by layering
        /// all tiles at preset left-top coordinate.
        /// </summary>
        /// <param name="size">Total size of created image.</param>
        /// <param name="tiles">List of tiles to screen, sorted descending by area.</param>
        /// <param name="columns">Amount of tiles per row. (Independent from Y axis.)</param>
        /// <param name="margin">Margin of each thumbnail against its bounding box.</param>
        /// <param name="fillBack">Fill background of thumbnail with the default skin-composed color.</param>
        /// <returns>A thumbnail image.</returns>
        public static Image GenerateThumbnail(Size size, List<Tile> tiles, int columns, int margin, bool fillBack = false)
        {
            return OperationManager.Execute(CreateLandingCollageThumbnailText, size, tiles, columns, margin, fillBack) as Image;
        }

        /// <summary>
        /// Creates an image thumbnail for a given list of sanitary objects.
        /// </summary>
        /// <param name="size"></param>
        /// <param name="saniObjects"></param>
        /// <param name="columns"></param>
        /// <param name="margin"></param>
        /// <param name="fillBack"></param>
        /// <returns></returns>
        public static Image GenerateThumbnail(Size size, List<ISanitary> saniObjects, int columns, int margin = 10, bool fillBack = false)
        {
            // Starting cell size is the width minus the margins around and between columns,
            // divided by columns. For example, width 200, margin 10 and 3 columns give (200 - 40)
            // / 3 = 53.
            int imageSize = (int)((double)(size.Width - (columns + 1) * margin) / (double)columns);
            int order = 0;
            // An empty list returns null before any bitmap is created.
            if (saniObjects.Count == 0)
                return null;
            // One or two objects use two columns, so width 200 with margin 10 gives cells of (200
            // - 30) / 2 = 85.
            if (saniObjects.Count < 3)
            {
                columns = 2;
                imageSize = (int)((double)(size.Width - (columns + 1) * margin) / (double)columns);
            }
            else if (saniObjects.Count == 3)
            {
                columns = 3;
                imageSize = (int)((double)(size.Width - (columns + 1) * margin) / (double)columns);
            }
            else if (saniObjects.Count == 4)
            {
                // Four objects go two per row with cells sized from the height. For 200x200,
                // margin 10 and a 53-pixel start: rows = 200 / 63 = 3, cell = 200 / 3 - 10 = 56,
                // and order = (200 - 132 - 10) / 2 = 29 shifts both columns toward the center. Max
                // keeps rows at least 1, so the next division is never by zero.
                int rows = Math.Max(1, (int)((double)size.Height / (double)(imageSize + margin)));

                imageSize = size.Height / rows - margin;
                columns = 2;
                order = (size.Width - ((imageSize + margin) * columns) - margin) / 2;
            }
            else if (saniObjects.Count < 7)
            {
                // Five or six objects use three height-sized columns the same way. Seven or more
                // keep the caller's column count and the width-based cell.
                int rows = Math.Max(1, (int)((double)size.Height / (double)(imageSize + margin)));
                imageSize = size.Height / rows - margin;
                columns = 3;
                order = (size.Width - ((imageSize + margin) * columns) - margin) / 2;
            }

            try
            {
                Bitmap bitmap = new Bitmap(size.Width, size.Height);
                // Only rows that fit fully in the height are drawn, so items past rowCount *
                // columns are left out. For example, height 200 with cell 85 gives 200 / 95 = 2
                // rows.
                int rowCount = (int)((double)size.Height / (double)(imageSize + margin));

                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    if (fillBack)
                        g.Clear(ColorSchema.ListViewBackColor);

                    for (int r = 0; r < rowCount; r++)
                    {
                        for (int c = 0; c < columns; c++)
                        {
                            // Items fill row by row at index c + r * columns. Once the list runs
                            // out, this row and every later row break at once.
                            if (saniObjects.Count <= c + r * columns)
                                break;

                            ISanitary saniObject = saniObjects[c + r * columns];

                            // order is the horizontal centering offset computed for four to six
                            // objects, and zero otherwise.
                            int locationX = c * (imageSize + margin) + margin + order;
                            int locationY = r * (imageSize + margin) + margin;

                            // master/only sanitary object, center thumbnail horizontally
                            if (saniObjects.Count == 1)
                                locationX = (size.Width - imageSize) / 2;

                            // one row, center thumbnail vertically
                            if (rowCount == 1)
                                locationY = (size.Height - imageSize) / 2;

                            Image thumbnail = null;
                            try
                            {
                                // The full-size decoded image is disposed as soon as it is
                                // resized. A decode or resize error leaves this cell empty.
                                using (Image img = ImageUtil.DecodeVsJpeg(saniObject.ThumbnailFileName, true))
                                    thumbnail = ImageUtil.ResizeImage(img, new Size(imageSize, imageSize), true);
                            }
                            catch (Exception)
                            {
                                // just pass and do not return thumbnail
                            }
                            if (thumbnail != null)
                                g.DrawImage(thumbnail, new Point(locationX, locationY));
                        }
                    }
                }

                return bitmap;
            }
            catch (Exception)
            {
                // Failure creating the bitmap or graphics yields null rather than a partial image.
                return null;
            }
        }

        /// <summary>
        /// Create thumbnail image for a given <see cref="TilingComposition"/>
        /// </summary>
        /// <param name="size"></param>
        /// <param name="composition"></param>
        /// <returns></returns>
        public static Image GenerateThumbnail(Size size, TilingComposition composition)
        {
            // These flags record whether any area uses Whole or Wall tiling. They matter only when
            // no area contributes a sanitary icon.
            bool allTiles = false;
            bool allJoints = false;

            List<Image> images = new List<Image>();

            // Each of the four areas adds a 64-pixel icon when tiled as Sanitary, otherwise it may
            // set a flag. The bathtub, wash basin and WC checks below repeat this pattern.
            var tilingProps = composition.GetAreaProperties(Datamodel.Regions.RegionAllocationTypes.SHOWER_TRAY);
            if (tilingProps.TilingType == TilingTypes.Sanitary)
            {
                images.Add(Get.SkinManager
                    .GetIconById(@"\Sanitary\Types\showerTray.ico", 64)
                    .ToBitmap());
            }
            else if (tilingProps.TilingType == TilingTypes.Whole)
            {
                allTiles = true;
            }
            else if (tilingProps.TilingType == TilingTypes.Wall)
            {
                allJoints = true;
            }
            tilingProps = composition.GetAreaProperties(Datamodel.Regions.RegionAllocationTypes.Bathtub);
            if (tilingProps.TilingType == TilingTypes.Sanitary)
            {
                images.Add(Get.SkinManager
                    .GetIconById(@"\Sanitary\Types\bathtub.ico", 64)
                    .ToBitmap());
            }
            else if (tilingProps.TilingType == TilingTypes.Whole)
            {
                allTiles = true;
            }
            else if (tilingProps.TilingType == TilingTypes.Wall)
            {
                allJoints = true;
            }
            tilingProps = composition.GetAreaProperties(Datamodel.Regions.RegionAllocationTypes.WASH_BASIN);
            if (tilingProps.TilingType == TilingTypes.Sanitary)
            {
                images.Add(Get.SkinManager
                    .GetIconById(@"\Sanitary\Types\washbasin.ico", 64)
                    .ToBitmap());
            }
            else if (tilingProps.TilingType == TilingTypes.Whole)
            {
                allTiles = true;
            }
            else if (tilingProps.TilingType == TilingTypes.Wall)
            {
                allJoints = true;
            }
            tilingProps = composition.GetAreaProperties(Datamodel.Regions.RegionAllocationTypes.WC);
            if (tilingProps.TilingType == TilingTypes.Sanitary)
            {
                images.Add(Get.SkinManager
                    .GetIconById(@"\Sanitary\Types\wc.ico", 64)
                    .ToBitmap());
            }
            else if (tilingProps.TilingType == TilingTypes.Whole)
            {
                allTiles = true;
            }
            else if (tilingProps.TilingType == TilingTypes.Wall)
            {
                allJoints = true;
            }

            // Destination pictures are used only when no icon was collected. Whole and Wall
            // together select the combined picture; otherwise the single matching one is used.
            if (images.Count == 0)
            {
                if (allTiles && allJoints)
                {
                    return GenerateWallFloorThumbnail(size, Get.SkinManager.GetImageById(@"TileDBBrowser\" + "Destinations" + @"\" + "WallFloor.png"));
                }
                else if (allTiles)
                {
                    return GenerateWallFloorThumbnail(size, Get.SkinManager.GetImageById(@"TileDBBrowser\" + "Destinations" + @"\" + "floor.png"));
                }
                else if (allJoints)
                {
                    return GenerateWallFloorThumbnail(size, Get.SkinManager.GetImageById(@"TileDBBrowser\" + "Destinations" + @"\" + "wall.png"));
                }
            }
            // Reached when no area had any of the three tiling types checked; a fixed fallback
            // image is returned without resizing.
            if (images.Count == 0)
            {
                                  return Get.SkinManager.GetImageById(@"\LanlaNo\Variations.png");
            }

            // The icons go through the image-list overload with two columns and a margin of 10
            // scaled for the display DPI.
            return GenerateThumbnail(size, images, 2, DpiCompensateHelper.CompensateDpi(10));
        }

        private static Image GenerateWallFloorThumbnail(Size size, Image img)
        {
            try
            {
                // The result is a small centered picture inside a larger centered square frame.
                Bitmap bitmap = new Bitmap(size.Width, size.Height);

                // artwork image will have 70% of width
                int artwork = (int)(size.Width * 0.7);
                // should be quarter then image sieze
                int image = (int)(size.Width * 0.25);

                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    // The frame is 70% of the width and centered on both axes; on a 200x200 target
                    // it is a 140-pixel square at (30, 30).
                    int locationX = (size.Width - artwork) / 2;
                    int locationY = (size.Height - artwork) / 2;

                    // The frame pen is the skin font color at alpha 80 of 255, with a width of 2
                    // scaled for DPI.
                    Pen brush = new Pen(Color.FromArgb(80, ColorSchema.FontColor), DpiCompensateHelper.CompensateDpi(2));
                    g.DrawRectangle(brush, new Rectangle(locationX, locationY, artwork, artwork));

                    // The picture is a quarter of the width, so on a 200x200 target a 50-pixel
                    // image is drawn at (75, 75).
                    locationX = (size.Width - image) / 2;
                    locationY = (size.Height - image) / 2;

                    Image thumbnail = null;
                    try
                    {
                        thumbnail = ImageUtil.ResizeImage(img, new Size(image, image), true);
                    }
                    catch (Exception)
                    {
                        // just pass and do not return thumbnail
                    }
                    g.DrawImage(thumbnail, new Point(locationX, locationY));
                }

                return bitmap;
            }
            catch (Exception)
            {
                // Any drawing failure returns null.
                return null;
            }
        }
        /// <summary>
        /// Creates an image thumbnail for a given list of images.
        /// </summary>
        /// <param name="size"></param>
        /// <param name="thumbnailPath"></param>
        /// <param name="columns"></param>
        /// <param name="margin"></param>
        /// <returns></returns>
        public static Image GenerateThumbnail(Size size, List<string> thumbnailPath, int columns, int margin = 10)
        {
            // Same grid as the sanitary overload, but columns are forced only for up to three
            // paths, and there is no centering offset or background fill.
            if (thumbnailPath.Count == 0)
                return null;
            if (thumbnailPath.Count < 3)
            {
                columns = 2;
            }
            if (thumbnailPath.Count == 3)
            {
                columns = 3;
            }

            try
            {
                Bitmap bitmap = new Bitmap(size.Width, size.Height);
                // For example, width 300, margin 10 and 3 columns give (300 - 40) / 3 = 86; with
                // height 100 that leaves 100 / 96 = 1 row.
                int imageSize = (int)((double)(size.Width - (columns + 1) * margin) / (double)columns);
                int rowCount = (int)((double)size.Height / (double)(imageSize + margin));

                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    for (int r = 0; r < rowCount; r++)
                    {
                        for (int c = 0; c < columns; c++)
                        {
                            if (thumbnailPath.Count <= c + r * columns)
                                break;

                            var path = thumbnailPath[c + r * columns];

                            int locationX = c * (imageSize + margin) + margin;
                            int locationY = r * (imageSize + margin) + margin;

                            // master/only sanitary object, center thumbnail horizontally
                            if (thumbnailPath.Count == 1)
                                locationX = (size.Width - imageSize) / 2;

                            // one row, center thumbnail vertically
                            if (rowCount == 1)
                                locationY = (size.Height - imageSize) / 2;

                            Image thumbnail = null;
                            try
                            {
                                // Each path is decoded and resized on its own, so a missing or
                                // unreadable file leaves just its cell blank.
                                using (Image img = ImageUtil.DecodeVsJpeg(path, true))
                                    thumbnail = ImageUtil.ResizeImage(img, new Size(imageSize, imageSize), true);
                            }
                            catch (Exception)
                            {
                                // just pass and do not return thumbnail
                            }
                            if (thumbnail != null)
                                g.DrawImage(thumbnail, new Point(locationX, locationY));
                        }
                    }
                }

                return bitmap;
            }
            catch (Exception)
            {
                // Failure creating the bitmap or graphics returns null.
                return null;
            }
        }

        /// <summary>
        /// Creates an image thumbnail for a given list of images.
        /// </summary>
        /// <param name="size"></param>
        /// <param name="images"></param>
        /// <param name="columns"></param>
        /// <param name="margin"></param>
        /// <returns></returns>
        public static Image GenerateThumbnail(Size size, List<Image> images, int columns, int margin = 10)
        {
            if (images.Count == 0)
                return null;

            if (images.Count < 3)
            {
                // less then 3 images, one row is better
                columns = 2;
            }
            if (images.Count == 3)
            {
                columns = 3;
            }

            try
            {
                Bitmap bitmap = new Bitmap(size.Width, size.Height);
                // Cell size and row count use the same formulas as the path overload.
                int imageSize = (int)((double)(size.Width - (columns + 1) * margin) / (double)columns);
                int rowCount = (int)((double)size.Height / (double)(imageSize + margin));
                int order = 0;
                // With one or two images, a vertical offset centers the single row. On 200x200
                // with margin 10: cell 85, rowCount 2, order (200 - 95 - 10) / 2 = 47, so y = 57,
                // the same as (200 - 85) / 2.
                if (images.Count <= 2)
                    order = (size.Height - (imageSize + margin) - margin) / 2;

                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    for (int r = 0; r < rowCount; r++)
                    {
                        for (int c = 0; c < columns; c++)
                        {
                            // Row-major fill; rows past the end of the list break at once.
                            if (images.Count <= c + r * columns)
                                break;

                            Image image = images[c + r * columns];

                            int locationX = c * (imageSize + margin) + margin;
                            int locationY = r * (imageSize + margin) + margin + order;

                            // master/only sanitary object, center thumbnail horizontally
                            if (images.Count == 1)
                                locationX = (size.Width - imageSize) / 2;

                            // one row, center thumbnail vertically
                            if (rowCount == 1)
                                locationY = (size.Height - imageSize) / 2;

                            Image thumbnail = null;
                            try
                            {
                                // Source images are resized directly and not disposed here; the
                                // caller keeps ownership of them.
                                thumbnail = ImageUtil.ResizeImage(image, new Size(imageSize, imageSize), true);
                            }
                            catch (Exception)
                            {
                                // just pass and do not return thumbnail
                            }
                            if (thumbnail != null)
                                g.DrawImage(thumbnail, new Point(locationX, locationY));
                        }
                    }
                }

                return bitmap;
            }
            catch (Exception)
            {
                // Failure creating the bitmap or graphics returns null.
                return null;
            }
        }

    }
}
