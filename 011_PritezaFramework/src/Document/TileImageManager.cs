/*
 * Loads, scales and composes tile pictures for list views, and finds the image files behind a
 * tile's textures. Image loading asks the materials manager for the tile's default material and
 * reads its preview or diffuse texture, decoding the stream through ImageUtil. When that yields
 * nothing, skin placeholders are used, and the sized and composite overloads then draw status
 * icons on top. File lookup prefers FileTextureSource paths from the advanced material and
 * otherwise falls back to a legacy search over settings folders and the project folder, expanding
 * "_V1" names into numbered variations. Static caches hold two placeholder images and per-ID
 * transparency results, and several lookups change the tile itself (AdvancedMaterial,
 * AbsoluteImageFileName).
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Priteza.Framework.Util;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Tiles;
using Priteza.Framework.Skin;
using Priteza.Datamodel.Tiles.Tiling.Materials;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Materials.Textures;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Priteza.Datamodel.Tiles.Tiling.Materials;
using Priteza.Framework.Diagnostics;
using Priteza.Datamodel.ExternalManagment;
using Material = Priteza.Datamodel.Materials.Material;

namespace Priteza.Framework.Document
{
    /// <summary>
    /// <c>TileImageManager</c> class contains methods that get tile images
    /// and draw them
    /// </summary>
    public class TileImageManager
    {
        /// <summary>
        /// Transparency results keyed by tile ID, filled only by IsTransparentTile. Nothing in this
        /// class removes entries, so the first answer for an ID is kept even if that tile's
        /// material later changes. Dictionary.Add throws on an existing key, so every add there
        /// must follow the ContainsKey check.
        /// </summary>
        private static Dictionary<uint, bool> _transparentTilesDictionary = new Dictionary<uint, bool>();

        #region Variables
        /// <summary>
        /// Lazily filled by NAImage. If the skin manager returns null, it stays null and the lookup
        /// is retried on the next access.
        /// </summary>
        private static Image _notAvailableImage = null;
        /// <summary>
        /// Lazily filled by No_Image, with the same retry-on-null behaviour as the NAImage cache.
        /// </summary>
        private static Image m_NoImage = null;
        #endregion

        /// <summary>
        /// Get <c>Image</c> "Image Not Available" for Corrupted tile (404 error)
        /// </summary>
        public static Image NAImage
        {
            get
            {
                // The same cached instance is returned to every caller and drawn repeatedly, so
                // callers must not dispose it.
                if (_notAvailableImage == null)
                {
                    // Image not found!
                    _notAvailableImage = Get.SkinManager.GetImageById(@"\ImageListView\corrupted.png");
                }
                return _notAvailableImage;
            }
        }

        /// <summary>
        /// Cached placeholder that the sized GetTileImage overload fits to size when previews are
        /// allowed but no full image could be read.
        /// </summary>
        public static Image No_Image
        {
            get
            {
                if (m_NoImage == null)
                {
                    m_NoImage = Get.SkinManager.GetImageById(@"TileDBBrowser\No_Image.png");
                }
                return m_NoImage;
            }
        }

        /// <summary>
        /// Get tile image with source image size.
        /// </summary>
        /// <param name="tile">Tile to Format image for</param>
        /// <returns>Formated tile image</returns>
        public static Image GetTileImage(Tile tile, bool allowPreview = false)
        {
            // Tries three sources in order: the preview texture (only when allowPreview is set),
            // then the full diffuse texture, then the skin image "NothingFound.png". The result is
            // null only when all three are missing.
            Image xResult;
            if (allowPreview)
            {
                xResult = GetTilePreview(tile);
                if (xResult != null)
                {
                    return xResult;
                }
            }

            xResult = GetTileImageWithMipmaps(tile);
            if (xResult != null)
            {
                return xResult;
            }

            Image noImage = Get.SkinManager.GetImageById("NothingFound.png");
            if (noImage != null)
            {
                // The placeholder id is stored in Tag, so the returned object shows it is the
                // not-found picture rather than tile content.
                noImage.Tag = "NothingFound.png";
            }

            return noImage;
        }

        /// <summary>
        /// Gets tile image from database with mipmaps
        /// Default Material should load normally, and other materials might load mipmaps  
        /// </summary>
        /// <returns>tile image or null</returns>
        private static Image GetTileImageWithMipmaps(Tile tile)
        {
            // A tile without an advanced material counts as default. This flag is what stops the
            // retry below from repeating.
            bool isDefault = (tile.AdvancedMaterial == null);

            // The diffuse map comes from the default material that the manager builds for the
            // tile, even when the tile has an advanced material.
            ITextureSource diffuseMap = Get.MaterialsManager.CreateDefaultMaterialForTile(tile).DiffuseMap;
            if (diffuseMap != null)
            {
                using (Stream stream = diffuseMap.GetStream())
                {
                    // A missing stream on a tile with an advanced material clears
                    // tile.AdvancedMaterial for good and retries once as a default tile. The
                    // change is visible to every later caller, e.g. HasBumpMap then takes its
                    // file-search branch. On the retry isDefault is true, so recursion stops after
                    // one level.
                    if ((stream == null) && !isDefault)
                    {
                        // Clear advanced material and load as default
                        tile.AdvancedMaterial = null;
                        return GetTileImageWithMipmaps(tile);
                    }
                    else if (stream != null)
                    {
                        // A null result from DecodeStream is treated as "no decoding needed", and
                        // the raw stream is read instead. Only a stream that DecodeStream created
                        // is disposed in the finally block; the raw stream belongs to the using
                        // block.
                        Stream imageStream = ImageUtil.DecodeStream(stream);
                        bool dispose = (imageStream != null);
                        if (imageStream == null)
                        {
                            imageStream = stream;
                        }

                        try
                        {
                            return ImageUtil.ReadImageFromStream(imageStream, true);
                        }
                        finally
                        {
                            if (dispose)
                                imageStream.Dispose();
                        }
                    }
                }
            }
            // Reached when the default material has no diffuse map, or a default tile's stream is
            // null.
            return null;
        }

        private static Image GetTilePreview(Tile tile)
        {
            // Falls back to the advanced material's preview only after RefreshTilePreview has run,
            // so that property is read after the manager has had a chance to update it.
            ITextureSource previewTexture = Get.MaterialsManager.CreateDefaultMaterialForTile(tile).PreviewImage;
            if (previewTexture == null && tile.AdvancedMaterial != null)
            {
                // Refresh tile preview and take preview from tile
                Get.MaterialsManager.RefreshTilePreview(tile);
                previewTexture = tile.AdvancedMaterial.PreviewImage;
            }

            if (previewTexture != null)
            {
                using (Stream stream = previewTexture.GetStream())
                {
                    if (stream != null)
                    {
                        // Same decode-or-raw pattern as GetTileImageWithMipmaps: only a decoded
                        // stream is disposed here.
                        Stream imageStream = ImageUtil.DecodeStream(stream);
                        bool dispose = (imageStream != null);
                        if (imageStream == null)
                        {
                            imageStream = stream;
                        }

                        try
                        {
                            return ImageUtil.ReadImageFromStream(imageStream, true);
                        }
                        finally
                        {
                            if (dispose)
                                imageStream.Dispose();
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Gets preview image of tile
        /// and fits it to the specified size
        /// </summary>
        public static Image GetTilePreviewImage(Tile tile, Size size)
        {
            // Returns null when GetTilePreview finds no preview, which lets the sized GetTileImage
            // overload fall through to the full texture.
            Image image = GetTilePreview(tile);
            if (image != null)
            {
                return ImageUtil.FitImageToScale(image, size);
            }
            return null;
        }

        /// <summary>
        /// Get tile image for image list view item
        /// </summary>
        /// <param name="tile">tile to format image for</param>
        public static Image GetTileImage(Tile tile, Size size, bool allowPreview = false)
        {
            // With allowPreview, a preview fitted to size is returned as soon as one exists;
            // otherwise the full diffuse image is read.
            if (allowPreview)
            {
                Image retVal = GetTilePreviewImage(tile, size);
                if (retVal != null)
                {
                    return retVal;
                }
            }
            
            // The full-size image is disposed when this block ends, after FitImageToScale has
            // produced the returned value.
            using (Image image = GetTileImageWithMipmaps(tile))
            {
                if (image != null)
                {
                    return Priteza.Framework.Util.ImageUtil.FitImageToScale(image, size);
                }
                else if (allowPreview)
                {
                    return Priteza.Framework.Util.ImageUtil.FitImageToScale(No_Image, size);
                }
                else
                {
                    return Priteza.Framework.Util.ImageUtil.FitImageToScale(Get.SkinManager.GetImageById("NothingFound.png"), size);
                }
            }
        }

        /// <summary>
        /// Short notation of GetTileImage, with rendering all textures
        /// </summary>
        /// <param name="showInfo">Not available for texture images</param>
        /// <param name="proportional">Not available for texture images</param>
        public static Image GetTileImage(Tile tile, Size imgSize, bool showInfo, bool proportional, int proportionTo)
        {
            // The caller owns the returned bitmap. With neither proportional nor showInfo set, it
            // holds only the background fill.
            Bitmap retVal = new Bitmap(imgSize.Width, imgSize.Height);
            Size proportionalSize = imgSize;

            // With info icons, a strip of CompensateDpi(20) is taken off the picture width, but
            // only when more than that strip would remain. If that returns 20, width 100 gives 80,
            // and width 30 stays 30 because 10 > 20 fails.
            if (showInfo)
            {
                int iconDistance = DpiCompensateHelper.CompensateDpi(20);
                if (imgSize.Width - iconDistance > iconDistance)
                    proportionalSize.Width -= iconDistance;
            }

            using (Graphics grUnformTile = Graphics.FromImage(retVal))
            {
                // The background is filled first so that every later draw lands on the list-view
                // colour.
                grUnformTile.Clear(Priteza.Framework.Skin.ColorSchema.ListViewBackColor);
                if (proportional)
                {
                    DrawProportionalTileImage(grUnformTile, tile, proportionalSize.Width, imgSize.Width, proportionTo);
                }
                if (showInfo)
                {
                    if (!proportional)
                    {
                        // Non-proportional mode draws a square picture, proportionalSize.Width on
                        // each side, at the top and centred across imgSize.Width. Example: width
                        // 100 with an 80 picture puts it at x = 10.
                        Image image = GetTileImage(tile, new Size(proportionalSize.Width, proportionalSize.Width), true);
                        if (image == null)
                        {
                            grUnformTile.DrawImage(NAImage, (imgSize.Width - proportionalSize.Width) / 2, 0, proportionalSize.Width, proportionalSize.Width);
                        }
                        else
                        {
                            grUnformTile.DrawImage(image, (imgSize.Width - proportionalSize.Width) / 2, 0);
                        }
                    }
                    // Icons are placed against the full imgSize, not the reduced picture width, so
                    // they can overlap the picture area.
                    DrawTileInfoImage(grUnformTile, tile, imgSize);
                }
                return retVal;
            }
        }

        /// <summary>
        /// Draw actual size of tile preview with margins (tile are put to the top-left of image, like in real mode)
        /// </summary>
        public static void DrawProportionalTileImage(Graphics gr, Tile tile, Size imgSize, int proportionTo)
        {
            // The same width is passed for imgWidth and itemWidth, so the picture area is treated
            // as a square of imgSize.Width, imgSize.Height is ignored, and the large-tile branch
            // always takes its noMargin layout.
            DrawProportionalTileImage(gr, tile, imgSize.Width, imgSize.Width, proportionTo);
        }

        /// <summary>
        /// Draw actual size of tile preview with margins (tile are put to the top-left of image, like in real mode)
        /// </summary>
        public static void DrawProportionalTileImage(Graphics gr, Tile tile, int imgWidth, int itemWidth, int proportionTo)
        {
            // Small-tile branch, used when both tile dimensions are within proportionTo. The
            // picture is scaled from the larger side and centred horizontally in itemWidth and
            // vertically in imgWidth. Example: itemWidth 100, imgWidth 80, tileSize 40 gives x =
            // 30, y = 20.
            if (tile.Width <= proportionTo && tile.Height <= proportionTo)
            {
                int tileSize = Convert.ToInt32(Math.Max(tile.Width, tile.Height) / proportionTo * imgWidth);
                Image tileImg = GetTileImage(tile, new Size(tileSize, tileSize), true);
                if (tileImg == null)
                {
                    gr.DrawImage(NAImage, (itemWidth - tileSize) / 2, (imgWidth - tileSize) / 2, tileSize, tileSize);
                }
                else
                {
                    gr.DrawImage(tileImg, (itemWidth - tileSize) / 2, (imgWidth - tileSize) / 2);
                }
            }
            else
            {
                // Large-tile branch. A skin backdrop is chosen by which side exceeds proportionTo:
                // only the width gives HorizBigTile, only the height gives VertBigTile, and both
                // give BigTile.
                Image bigTileImage;
                if (tile.Height <= proportionTo)
                {
                    bigTileImage = Get.SkinManager.GetImageById(@"TileDBBrowser\Tile\HorizBigTile.png");
                }
                else if (tile.Width <= proportionTo)
                {
                    bigTileImage = Get.SkinManager.GetImageById(@"TileDBBrowser\Tile\VertBigTile.png");
                }
                else
                {
                    bigTileImage = Get.SkinManager.GetImageById(@"TileDBBrowser\Tile\BigTile.png");
                }
                // A blank 10×10 bitmap stands in for a missing skin image, so the stretch-draw
                // below still has something to draw.
                if (bigTileImage == null)
                    bigTileImage = new Bitmap(10, 10);

                // Both widths are ints, so this holds only when they are equal. The picture is
                // then imgWidth less a tenth, inset by a twentieth on the left and top: imgWidth
                // 100 gives a 90 picture at (5, 5). Otherwise it is full imgWidth, centred at the
                // top: itemWidth 120 with imgWidth 100 gives x = 10, y = 0.
                bool noMargin = Math.Abs(imgWidth - itemWidth) < 1;

                int finalTileWidth = noMargin ? imgWidth - imgWidth / 10 : imgWidth;

                Image bigTilePrew = GetTileImage(tile, new Size(finalTileWidth, finalTileWidth), true);
                int tpLeft = noMargin ? imgWidth / 20 : (itemWidth - finalTileWidth) / 2;
                int tpTop = noMargin ? imgWidth / 20 : 0;
                // The backdrop is stretched over the whole itemWidth × imgWidth area before the
                // picture is drawn, so the picture sits on top of it.
                gr.DrawImage(bigTileImage, 0, 0, itemWidth, imgWidth);
                if (bigTilePrew == null)
                {
                    gr.DrawImage(NAImage, tpLeft, tpTop, finalTileWidth, finalTileWidth);
                }
                else
                {
                    gr.DrawImage(bigTilePrew, tpLeft, tpTop);
                }
            }
        }

        /// <summary>
        /// draws PEI, Patter, Destination and Maps status icons
        /// </summary>
        public static void DrawTileInfoImage(Graphics gr, Tile tile, Size imgSize)
        {
            // Icons go in a bottom row infoSize high. The destination and PEI icons grow from the
            // left edge; the map (HQ), multi-texture and pattern icons grow from the right, each
            // one shifting left by infoBmpSize + gap for every icon already drawn.
            int infoSize = DpiCompensateHelper.CompensateDpi(16);
            int infoBmpSize = DpiCompensateHelper.CompensateDpi(16);
            int profileSize = DpiCompensateHelper.CompensateDpi(24);

            // The gap is a fixed 2 pixels and is not DPI-compensated, unlike the icon sizes.
            int gap = 2;
            int topPos = imgSize.Height - infoSize;
            // Caps the number of counted icons at the whole number of icons that fit across the
            // width. Example: if infoBmpSize is 16, a width of 100 allows 6.
            int maxInfoIcons = imgSize.Width / infoBmpSize;
            int currInfoIcons = 0;
            bool diskDrawn = false;
            // The destination icon does not check the cap. Floor tiles with Antislip from 8 to 13
            // use "floorR<n>.png" instead, e.g. Antislip 10 gives floorR10.png. If that skin image
            // is missing, nothing is drawn, even though the plain icon was found.
            if (tile.Destination != null)
            {
                Image icon = Get.SkinManager.GetImageById(@"TileDBBrowser\Destinations\" + tile.GetDestination().ToString() + ".png");
                if (tile.GetDestination() == Destinations.Floor && tile.Antislip > 7 && tile.Antislip < 14)
                    icon = Get.SkinManager.GetImageById(@"TileDBBrowser\Destinations\floorR" + tile.Antislip + ".png");
                if (icon != null)
                {
                    gr.DrawImage(icon, 0, topPos, infoBmpSize, infoBmpSize);
                    // Set only when the icon was actually drawn, so the PEI icon shifts right only
                    // past a visible destination icon.
                    diskDrawn = true;
                    currInfoIcons++;
                }
            }

            // Ambient occlusion is not included. For tiles without an advanced material, each
            // Has*Map call goes through GetTileFileName and File.Exists checks, so this line can
            // touch the disk several times.
            bool mapDrawn = HasBumpMap(tile) || HasReflectionMap(tile) || HasDisplacementMap(tile) || HasNormalMap(tile) || HasGlossinessMap(tile);
            if (mapDrawn && currInfoIcons < maxInfoIcons)
            {
                gr.DrawImage(ImageListViewItemTileResources.HQ_Image, imgSize.Width - infoBmpSize - gap, topPos, infoBmpSize, infoBmpSize);
                currInfoIcons++;
            }

            bool mtDrawn = IsMultipleTileImages(tile);
            if (mtDrawn && currInfoIcons < maxInfoIcons)
            {
                // Placed one slot further left when the map icon is also present.
                gr.DrawImage(ImageListViewItemTileResources.MT_Image, imgSize.Width - (mapDrawn ? infoBmpSize + gap : 0) - infoBmpSize - gap, topPos, infoBmpSize, infoBmpSize);
                currInfoIcons++;
            }

            // The pattern check runs only while there is room. The slot is counted whenever there
            // was room, even if no pattern icon is drawn, which leaves less room for the PEI icon.
            bool patternDrawn = false;
            if (currInfoIcons < maxInfoIcons)
            {
                patternDrawn = HasPattern(tile);
                Image patternImage = null;
                if (patternDrawn)
                    patternImage = ImageListViewItemTileResources.TilePatternImage;
                if (patternImage != null)
                {
                    gr.DrawImage(patternImage, imgSize.Width - (mapDrawn ? infoBmpSize + gap : 0) - (mtDrawn ? infoBmpSize + gap : 0) - infoBmpSize - gap, topPos, infoBmpSize, infoBmpSize);
                }
                currInfoIcons++;
            }

            if (tile.PEI > 0 && currInfoIcons < maxInfoIcons)
            {
                // The star image is chosen by the PEI value, e.g. PEI 3 loads "Pei3.png"; a
                // missing skin image draws nothing but still uses a slot.
                Image peiStars = Get.SkinManager.GetImageById(@"TileDBBrowser\Tile\Pei" + tile.PEI + ".png");
                if (peiStars != null)
                {
                    gr.DrawImage(peiStars, diskDrawn ? infoBmpSize + gap : 0, topPos, infoBmpSize, infoBmpSize);
                }
                currInfoIcons++;
            }

            if (tile.Profile3D != null)
            {
                // The indexed profile shape is rendered in panel colours at profileSize.
                Image profileImage = IndexedShape.GetImageFromIndexedShape(
                    tile.Profile3D.Data, 
                    ColorSchema.PanelBackgroundColor, 
                    ColorSchema.FontColor, 
                    1, 
                    0, 
                    profileSize);

                if (profileImage != null)
                {
                    // The rendered profile is saved as JPEG into memory and read back. It is then
                    // copied into a new Bitmap before the JPEG image and the stream are released,
                    // so the result no longer depends on the stream.
                    using (MemoryStream strem = new MemoryStream())
                    {
                        profileImage.Save(strem, ImageFormat.Jpeg);
                        using (Image jpegImage = System.Drawing.Image.FromStream(strem))
                        {
                            profileImage = new Bitmap(jpegImage);
                        }
                        strem.Close();
                    }
                }
                
                // ResizeImage leaves tall images unchanged and shrinks the others by their aspect
                // ratio.
                profileImage = TileImageManager.ResizeImage(profileImage);
                if (profileImage != null)
                {
                    // The profile is right-aligned and sits 4 pixels above the icon row when any
                    // right-side icon was drawn. Example: a 100×100 area with infoSize 16,
                    // profileSize 24 and a map icon gives y = 100 − 16 − 24 − 4 = 56.
                    gr.DrawImage(profileImage, imgSize.Width - profileImage.Width, imgSize.Height - (mapDrawn || mtDrawn || patternDrawn ? infoSize : 0) - profileSize - 4);
                }
            }
        }

        /// <summary>
        /// Resize source image, with saving proportion to longer side
        /// </summary>
        public static System.Drawing.Bitmap ResizeImage(System.Drawing.Image image)
        {
            // A null input gives null, which DrawTileInfoImage relies on when no profile image was
            // produced.
            if (image == null)
            {
                return null;
            }
            if (image.Height > image.Width)
            {
                // A taller-than-wide image is returned as the same object, cast to Bitmap. The
                // cast throws if the image is another Image type.
                return (System.Drawing.Bitmap)image;
            }
            else
            {
                // Both sides are divided by width/height, so the new width equals the old height.
                // Example: 48×24 gives a ratio of 2 and a 24×12 result; a 24×24 square gives a new
                // 24×24 bitmap.
                float proportValue = (float)image.Width / (float)(image.Height);
                System.Drawing.Bitmap retImg = new System.Drawing.Bitmap(image, new System.Drawing.Size((int)(image.Width / proportValue), (int)(image.Height / proportValue)));
                return retImg;
            }
        }

        #region Tile Regions

        /// <summary>
        /// Gets image for tile region
        /// </summary>
        /// <param name="tileRegion">Tile region to get image for</param>
        /// <returns>image for tile region or null</returns>
        public static Image GetTileRegionImage(TileRegion tileRegion)
        {
            // The region and its Tile are checked, but the file name comes from the region's
            // Material, not from its Tile.
            if (tileRegion == null)
                throw new ArgumentNullException("tileRegion");
            if (tileRegion.Tile == null)
                throw new ArgumentException("tileRegion.Tile", "TileRegion without Tile assigned");

            return GetImageFromResource(GetTileRegionFileName(tileRegion));
        }

        /// <summary>
        /// Gets tile file name for specified TileRegion
        /// </summary>
        public static string GetTileRegionFileName(TileRegion tileRegion)
        {
            if (tileRegion == null)
                throw new ArgumentNullException("tileRegion");

            // Only a FileTextureSource diffuse map yields a path; any other source type yields
            // null.
            if (tileRegion.Material.DiffuseMap is FileTextureSource)
                return ((FileTextureSource)tileRegion.Material.DiffuseMap).FullPath;

            return null;
        }

        #endregion

        /// <summary>
        /// Reads the named file through ImageUtil.DecodeVsJpeg. Every exception is caught and
        /// turned into null, so callers cannot tell a missing file from one that failed to decode.
        /// </summary>
        private static Image GetImageFromResource(string fileName)
        {
            Image image;

            try
            {
                image = ImageUtil.DecodeVsJpeg(fileName, true);
            }
            catch(Exception)
            {
                return null;
            }
            return image;
        }

        public static bool IsTransparentTile(uint tileID, Material tileMaterial)
        {
            // Later calls for a cached ID return the stored answer and ignore the tileMaterial
            // argument.
            if (_transparentTilesDictionary.ContainsKey(tileID))
                return _transparentTilesDictionary[tileID];

            if (tileMaterial.DiffuseMap == null)
            {
                _transparentTilesDictionary.Add(tileID, false);
                return false;
            }

            // Only a preferred export name ending in "png" (trimmed, any case) reaches the
            // manager's transparency check; every other format is recorded as opaque.
            if (!tileMaterial.DiffuseMap.GetPreferredExportFilename().Trim().EndsWith("png", StringComparison.OrdinalIgnoreCase))
            {
                _transparentTilesDictionary.Add(tileID, false);
                return false;
            }

            // The profiler is started and ended around the manager call only, so the timing covers
            // just the transparency analysis.
            Priteza.Framework.Diagnostics.TimeProfiler.Start("IsTransparentTile::DetermineTextureSourceContainsTransparency");
            bool retVal = ((IMaterialsManager)Get.MaterialsManager).DetermineTextureSourceContainsTransparency(tileMaterial.DiffuseMap);
            Priteza.Framework.Diagnostics.TimeProfiler.End();

            _transparentTilesDictionary.Add(tileID, retVal);
            return retVal;
        }

        /// <summary>
        /// Gets tile asset file name (*.png or other image format)
        /// </summary>
        public static string GetTileFileName(Tile tile)
        {
            ITextureSource diffuseMap = Get.MaterialsManager.CreateDefaultMaterialForTile(tile).DiffuseMap;
            if (diffuseMap != null)
            {
                // Only a FileTextureSource gives a path; any other source type gives null and
                // falls through to the legacy search.
                string assetFileName = GetFileNameFromITextureSource(diffuseMap);
                // The path must also exist on disk; a path to a missing file also falls through to
                // the legacy search.
                if (File.Exists(assetFileName))
                {
                    return assetFileName;
                }
            }

            // The legacy search returns at least one entry, which may be the cached
            // AbsoluteImageFileName, the first of a "_V1" variation list, or the not-found skin
            // image. Only the first entry is used here.
            List<string> imageFileNames = GetTileImagesFileNamesLegacy(tile, true);
            if (imageFileNames == null || imageFileNames.Count == 0)
            {
                return String.Empty;
            }
            else
            {
                return imageFileNames[0];
            }
        }

        /// <summary>
        /// Gets relative tile image filename
        /// </summary>
        public static string GetRelativeTileFileName(Tile tile)
        {
            // Delegates entirely to TileMapUtil.GetRelativeTileFileName.
            return Priteza.Datamodel.Priteza.Datamodel.Tiles.Tiling.Materials.TileMapUtil.GetRelativeTileFileName(tile);
        }

        /// <summary>
        /// creates list of all tile_image absolute asset filenames, including material maps
        /// 1) First try to load from material textures
        /// 2) Then try to load from tile image file (multi variants)
        /// </summary>
        public static List<string> GetTileImagesFileNames(Tile tile, bool searchProjectDataFolder = true)
        {
            // Tiles with an advanced material list only existing FileTextureSource map files.
            // Multi-image tiles then add either "_V" variations of the diffuse file or every
            // variation material's maps. Entries are not de-duplicated, so the diffuse "_V1" file
            // can appear twice.
            List<string> fileNames = new List<string>();
            if (tile.AdvancedMaterial != null)
            {
                fileNames.AddRange(collectFileNames(tile.AdvancedMaterial));
                if (TileImageManager.IsMultipleTileImages(tile))
                {
                    if (tile.VariationMaterials == null)
                    {
                        string fileName = GetFileNameFromITextureSource(tile.AdvancedMaterial.DiffuseMap);
                        fileNames.AddRange(TileImageManager.GetTileImagesNames(fileName, tile));
                    }
                    else
                    {
                        foreach (Material variation in tile.VariationMaterials)
                        {
                            fileNames.AddRange(collectFileNames(variation));
                        }
                    }
                }
                return fileNames;
            }
            else
            {
                // Tiles without an advanced material go through the legacy search, which may write
                // tile.AbsoluteImageFileName.
                return GetTileImagesFileNamesLegacy(tile, searchProjectDataFolder);
            }
        }

        /// <summary>
        /// Collects all files for material
        /// </summary>
        private static List<string> collectFileNames(Material mat)
        {
            // Maps are collected in a fixed order: diffuse, bump, reflection, glossiness,
            // displacement, normal, ambient occlusion. Each is kept only if it has a file path and
            // that file exists.
            List<string> fileNames = new List<string>();
            string fileName;
            fileName = GetFileNameFromITextureSource(mat.DiffuseMap);
            if (fileName != null && File.Exists(fileName))
                fileNames.Add(fileName);
            fileName = GetFileNameFromITextureSource(mat.BumpMap);
            if (fileName != null && File.Exists(fileName))
                fileNames.Add(fileName);
            fileName = GetFileNameFromITextureSource(mat.ReflectionMap);
            if (fileName != null && File.Exists(fileName))
                fileNames.Add(fileName);
            fileName = GetFileNameFromITextureSource(mat.GlossinessMap);
            if (fileName != null && File.Exists(fileName))
                fileNames.Add(fileName);
            fileName = GetFileNameFromITextureSource(mat.DisplacementMap);
            if (fileName != null && File.Exists(fileName))
                fileNames.Add(fileName);
            fileName = GetFileNameFromITextureSource(mat.NormalMap);
            if (fileName != null && File.Exists(fileName))
                fileNames.Add(fileName);
            fileName = GetFileNameFromITextureSource(mat.AmbientOcclusionMap);
            if (fileName != null && File.Exists(fileName))
                fileNames.Add(fileName);
            return fileNames;
        }

        /// <summary>
        /// Gets file name from iTextureSource
        /// </summary>
        private static string GetFileNameFromITextureSource(ITextureSource src)
        {
            // Returns null both for a null source and for a source that is not a
            // FileTextureSource.
            if (src == null)
            {
                return null;
            }
            FileTextureSource srcFile = src as FileTextureSource;
            if (srcFile != null)
            {
                return srcFile.FullPath;
            }
            return null;
        }

        private static List<string> GetTileImagesFileNamesLegacy(Tile tile, bool searchProjectDataFolder = true)
        {
            if (tile == null)
                throw new ArgumentNullException("tile");

            // Brand and series folder names are needed to build the candidate paths below, so a
            // missing Series fails here.
            if (tile.Series == null)
                throw new ArgumentNullException("tileRegion.Tile.Series", "Tile should have Series assigned");

            List<string> tileFilesNames = new List<string>();

            // A cached name is returned as the only entry without searching. This includes the
            // not-found placeholder written at the end of this method, so a tile that once failed
            // keeps returning the placeholder.
            if (tile.AbsoluteImageFileName != null)
            {
                tileFilesNames.Add(tile.AbsoluteImageFileName);
                return tileFilesNames;
            }

            List<string> filesToFind = new List<string>();
            try
            {
                // Settings paths are joined by plain concatenation, so they must end with a
                // separator. Example: brand folder B, series S and image x give TileImagesPath +
                // "B\S\x" + ".png", then + ".jpg". The parquet candidates try .jpg before .png.
                string tileFileName = Get.PritezaSettings.TileImagesPath + tile.Series.Brand.FolderName + "\\" + tile.Series.FolderName + "\\" + tile.ImageFileName;
                // try png and jpg tile images
                filesToFind.Add(System.IO.Path.GetFullPath(tileFileName + ".png"));
                filesToFind.Add(System.IO.Path.GetFullPath(tileFileName + ".jpg"));

                string parquetFileName = Get.PritezaSettings.ParquetImagesPath + tile.Series.Brand.FolderName + "\\" + tile.Series.FolderName + "\\" + tile.ImageFileName;
                filesToFind.Add(System.IO.Path.GetFullPath(parquetFileName + ".jpg"));
                filesToFind.Add(System.IO.Path.GetFullPath(parquetFileName + ".png"));

                // for priteza tiles from default priteza tile folder
                filesToFind.Add(System.IO.Path.GetFullPath(Get.PritezaSettings.TileImagesPath + @"\" + tile.ImageFileName));

                filesToFind.Add(System.IO.Path.GetFullPath(tile.ImageFileName + @"\"));

                // Searching tile image in current project directory
                if (searchProjectDataFolder && Get.Document != null)
                {
                    if (Get.DocumentManager.CurrentProjectFolder != null)
                    {
                        string projectTileFileName = Path.Combine(Get.DocumentManager.CurrentProjectFolder, @"Data\TileImages\") + tile.Series.Brand.FolderName + "\\" + tile.Series.FolderName + "\\" + tile.ImageFileName;
                        filesToFind.Add(System.IO.Path.GetFullPath(projectTileFileName + ".png"));
                        filesToFind.Add(System.IO.Path.GetFullPath(projectTileFileName + ".jpg"));
                    }
                }

                // Every candidate is checked, not just the first match, so several files can be
                // returned. Each non-variation match overwrites AbsoluteImageFileName, so the last
                // one found becomes the cache, while GetTileFileName uses the first list entry.
                foreach (String s in filesToFind)
                {
                    if (File.Exists(s))
                    {
                        // The last three characters are dropped before matching, which assumes a
                        // three-letter extension. "a_V1.png" matches; "a_V1.jpeg" does not.
                        // Variation matches do not set AbsoluteImageFileName, so those tiles are
                        // searched again on every call.
                        if (s.Substring(0, s.Length - 3).EndsWith("_V1."))
                        {
                            tileFilesNames.AddRange(GetTileImagesNames(s, tile));
                        }
                        else
                        {
                            tile.AbsoluteImageFileName = s;
                            tileFilesNames.Add(s);
                        }
                    }
                }
                if (tileFilesNames.Count > 0)
                {
                    return tileFilesNames;
                }
            }
            catch (System.NotSupportedException ex)
            {
                // Only NotSupportedException, which Path.GetFullPath throws for some malformed
                // paths, is reported and handled. Other exceptions propagate to the caller.
                ErrorManager.Report("TileImageManager::GetTileImagesFileNames", "", ex, "", true);
            }

            // The placeholder path is cached on the tile, so later calls return it without
            // searching.
            string notFoundFile = Get.PritezaSettings.SkinPath + @"\Images\NothingFound.png";
            tile.AbsoluteImageFileName = notFoundFile;
            tileFilesNames.Add(notFoundFile);

            return tileFilesNames;
        }

        /// <summary>
        /// returns a list of asset filenames
        /// </summary>
        public static List<string> GetTileImagesNames(string fullTileImageFile, int numberOfVariations)
        {
            // Builds names without checking that the files exist, replacing every "_V1" with
            // "_V<i>" for i from 2 to numberOfVariations. Example: "a_V1.png" with 3 gives a_V1,
            // a_V2, a_V3. A count of 1 or less returns only the input.
            List<string> tileFilesNames = new List<string>();

            // special treat for multi texture tiles
            //check tiles name and how many variations it has
            tileFilesNames.Add(fullTileImageFile);
            for (int i = 2; i < numberOfVariations+1; i++)
            {
                string ind = i.ToString();
                string newFilename = fullTileImageFile.Replace("_V1", "_V" + ind);
                tileFilesNames.Add(newFilename);
            }
            return tileFilesNames;
        }

        /// <summary>
        /// returns a list of asset filenames
        /// </summary>
        public static List<string> GetTileImagesNames(string fullTileImageFile, Tile tile)
        {
            List<string> tileFilesNames = new List<string>();

            // The input alone is returned when it is not a "_V1.<ext>" name with a three-letter
            // extension, or when it does not exist on disk.
            if (!fullTileImageFile.Substring(0, fullTileImageFile.Length - 3).EndsWith("_V1.") || System.IO.File.Exists(fullTileImageFile) == false)
            {
                tileFilesNames.Add(fullTileImageFile);
                return tileFilesNames;
            }

            tileFilesNames.Add(fullTileImageFile);
            // With no "_V2." sibling on disk, the list stays at the single "_V1." file.
            if (!System.IO.File.Exists(fullTileImageFile.Replace("_V1.", "_V2.")))
            {
                return tileFilesNames;
            }

            // special treat for multi texture tiles
            // check tiles name and how many variations it has
            int numberOfVariations = 500;
            // Without a positive NumberOfVariations, 500 serves as the upper bound; the loop stops
            // at the first missing number in either case. Example: V1 to V3 on disk with no count
            // gives 3 names; with a count of 2 it gives 2 names.
            if (tile != null && tile.NumberOfVariations > 0)
            {
                numberOfVariations = tile.NumberOfVariations;
            }

            for (int i = 2; i <= numberOfVariations; i++)
            {
                string ind = i.ToString();
                string newFilename = fullTileImageFile.Replace("_V1.", "_V" + ind + ".");
                
                if (!System.IO.File.Exists(newFilename))
                {
                    break;
                }
                tileFilesNames.Add(newFilename);
            }
            return tileFilesNames;
        }

        #region File Name Methods

        /// <summary>
        /// Determines is specified Tile has multiple image variations
        /// </summary>
        /// <param name="tile">Tile to verify for variations</param>
        /// <returns>True if variations are available.</returns>
        public static bool IsMultipleTileImages(Tile tile)
        {
            // Returns true if the tile has a variation count, any variation materials, or a file
            // name containing "_V1" or "_v1" after its first character. Any name containing that
            // text counts, e.g. "x_V12.png", and other casings such as "_v1" in mixed forms are
            // not checked beyond those two.
            string tileFileName = String.Empty;
            if (tile.NumberOfVariations > 0)
                return true;

            if (tile.VariationMaterials != null)
                if (tile.VariationMaterials.Count > 0)
                    return true;
            
            
            if (tile.AdvancedMaterial != null && tile.AdvancedMaterial.DiffuseMap != null)
            {
                FileTextureSource source = tile.AdvancedMaterial.DiffuseMap as FileTextureSource;
                if (source != null)
                {
                    // Only the file name part is tested, so "_V1" in a folder name does not count.
                    // An advanced material with a non-file diffuse source leaves the name empty
                    // and gives false.
                    tileFileName = Path.GetFileName(source.FullPath);
                }
            }
            else
            {
                tileFileName = tile.ImageFileName;
            }

            if (tileFileName.IndexOf("_V1") > 0 || tileFileName.IndexOf("_v1") > 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Determines is specified Tile has bump map
        /// </summary>
        /// <param name="tile">Tile to verify for maps</param>
        /// <returns>True if map is available</returns>
        public static bool HasBumpMap(Tile tile)
        {
            // With an advanced material, this only checks that the map is set and does not look
            // for the file. Without one, a matching "_map_bump" file must exist next to the tile
            // image.
            if (tile.AdvancedMaterial != null)
            {
                return tile.AdvancedMaterial.BumpMap != null;
            }
            else
            {
                return GetBumpMapPath(tile) != null;
            }
        }

        /// <summary>
        /// Determines is specified Tile has reflection map
        /// </summary>
        /// <param name="tile">Tile to verify for maps</param>
        /// <returns>True if map is available</returns>
        public static bool HasReflectionMap(Tile tile)
        {
            // Same rule as HasBumpMap, using the reflection map and the "_map_refl" file.
            if (tile.AdvancedMaterial != null)
            {
                return tile.AdvancedMaterial.ReflectionMap != null;
            }
            else
            {
                return GetReflectionMapPath(tile) != null;
            }
        }

        /// <summary>
        /// Determines is specified Tile has glossiness map
        /// </summary>
        /// <param name="tile">Tile to verify for maps</param>
        /// <returns>True if map is available</returns>

        public static bool HasGlossinessMap(Tile tile)
        {
            // Same rule as HasBumpMap, using the glossiness map and the "_map_glossy" file.
            if (tile.AdvancedMaterial != null)
            {
                return tile.AdvancedMaterial.GlossinessMap != null;
            }
            else
            {
                return GetGlossinessMapPath(tile) != null;
            }
        }

        /// <summary>
        /// Determines is specified Tile has displacement map
        /// </summary>
        /// <param name="tile">Tile to verify for maps</param>
        /// <returns>True if map is available</returns>
        public static bool HasDisplacementMap(Tile tile)
        {
            // Same rule as HasBumpMap, using the displacement map and the "_map_displ" file.
            if (tile.AdvancedMaterial != null)
            {
                return tile.AdvancedMaterial.DisplacementMap != null;
            }
            else
            {
                return GetDisplacementMapPath(tile) != null;
            }
        }

        /// <summary>
        /// Determines is specified Tile has normal map
        /// </summary>
        /// <param name="tile">Tile to verify for maps</param>
        /// <returns>True if map is available</returns>
        public static bool HasNormalMap(Tile tile)
        {
            // Same rule as HasBumpMap, using the normal map and the "_map_normal" file.
            if (tile.AdvancedMaterial != null)
            {
                return tile.AdvancedMaterial.NormalMap != null;
            }
            else
            {
                return GetNormalMapPath(tile) != null;
            }
        }

        /// <summary>
        /// Determines is specified Tile has ambient occlusion map
        /// </summary>
        /// <param name="tile">Tile to verify for maps</param>
        /// <returns>True if map is available</returns>
        public static bool HasAmbientOcclusionMap(Tile tile)
        {
            // Same rule as HasBumpMap, using the ambient occlusion map and the "_map_ao" file.
            if (tile.AdvancedMaterial != null)
            {
                return tile.AdvancedMaterial.AmbientOcclusionMap != null;
            }
            else
            {
                return GetAmbientOcclusionMapPath(tile) != null;
            }
        }

        /// <summary>
        /// Determines is specified Tile has preview
        /// </summary>
        /// <param name="tile">Tile to determine has preview</param>
        /// <returns>True if preview is available</returns>
        public static bool HasPreview(Tile tile)
        {
            // Depends entirely on GetPreviewPath finding an existing "_preview" file on disk.
            return GetPreviewPath(tile) != null;
        }
        
        /// <summary>
        /// Determines is specified Tile has pattern
        /// </summary>
        /// <param name="tile">Tile to determine has pattern</param>
        /// <returns>True if pattern is available</returns>
        public static bool HasPattern(Tile tile)
        {
            // Looks in PatternsPath\brand\series for the order number, with double quotes removed,
            // plus ".pat" or ".tpat". Example: order number 12"34 checks 1234.pat, then 1234.tpat.
            // The tile must have a Series.
            string patternsPath = Get.PritezaSettings.PatternsPath;
            string seriesPath = Path.Combine(patternsPath, tile.Series.Brand.FolderName, tile.Series.FolderName);

            return File.Exists(Path.Combine(seriesPath, tile.OrderNumber.Replace("\"", "") + ".pat"))
                || File.Exists(Path.Combine(seriesPath, tile.OrderNumber.Replace("\"", "") + ".tpat"));

        }

        /// <summary>
        /// Gets absolute filename of bump map for specified tile
        /// </summary>
        /// <param name="tile">Tile to get map for</param>
        /// <returns>Absolute filename of bump map if exists. Otherwise null</returns>
        public static string GetBumpMapPath(Tile tile)
        {
            // The path starts empty. A non-file bump source leaves it empty, and
            // FormAdditionalMapPath returns empty on a miss; File.Exists("") is false, so both
            // cases end as null and the method never returns an empty string.
            string path = String.Empty;
            if (tile.AdvancedMaterial != null)
            {
                FileTextureSource textureSource = tile.AdvancedMaterial.BumpMap as FileTextureSource;
                if (textureSource != null)
                {
                    path = textureSource.FullPath;
                }
            }
            else
            {
                string filePath = GetTileFileName(tile);
                if (filePath == null)
                    return null;
                // Example: a tile image at C:\T\x.png is matched by C:\T\x_map_bump.jpg, or else
                // by C:\T\x_map_bump.png.
                path = FormAdditionalMapPath(filePath, "bump");
            }

            if (!File.Exists(path))
                return null;

            return path;
        }

        /// <summary>
        /// Gets absolute filename of reflection map for specified tile
        /// </summary>
        /// <param name="tile">Tile to get map for</param>
        /// <returns>Absolute filename of reflection map if exists. Otherwise null</returns>
        public static string GetReflectionMapPath(Tile tile)
        {
            string path = String.Empty;
            if (tile.AdvancedMaterial != null)
            {
                FileTextureSource textureSource = tile.AdvancedMaterial.ReflectionMap as FileTextureSource;
                if (textureSource != null)
                {
                    path = textureSource.FullPath;
                }
            }
            else
            {
                string filePath = GetTileFileName(tile);
                if (filePath == null)
                    return null;
                // Same lookup as the bump map with suffix "refl", e.g. x_map_refl.jpg, then .png;
                // a miss ends as null.
                path = FormAdditionalMapPath(filePath, "refl");
            }

            if (!File.Exists(path))
                return null;

            return path;
        }

        /// <summary>
        /// Gets absolute filename of glossiness map for specified tile
        /// </summary>
        /// <param name="tile">Tile to get map for</param>
        /// <returns>Absolute filename of glossiness map if exists. Otherwise null</returns>
        public static string GetGlossinessMapPath(Tile tile)
        {
            string path = String.Empty;

            if (tile.AdvancedMaterial != null)
            {
                FileTextureSource textureSource = tile.AdvancedMaterial.GlossinessMap as FileTextureSource;
                if (textureSource != null)
                {
                    path = textureSource.FullPath;
                }
            }
            else
            {
                string filePath = GetTileFileName(tile);
                if (filePath == null)
                    return null;
                // Suffix "glossy": x_map_glossy.jpg is tried, then .png.
                path = FormAdditionalMapPath(filePath, "glossy");
            }

            if (!File.Exists(path))
                return null;

            return path;
        }

        /// <summary>
        /// Gets absolute filename of displacement map for specified tile
        /// </summary>
        /// <param name="tile">Tile to get map for</param>
        /// <returns>Absolute filename of displacement map if exists. Otherwise null</returns>
        public static string GetDisplacementMapPath(Tile tile)
        {
            string path = String.Empty;
            if (tile.AdvancedMaterial != null)
            {
                FileTextureSource textureSource = tile.AdvancedMaterial.DisplacementMap as FileTextureSource;
                if (textureSource != null)
                {
                    path = textureSource.FullPath;
                }
            }
            else
            {
                string filePath = GetTileFileName(tile);
                if (filePath == null)
                    return null;
                // Suffix "displ": x_map_displ.jpg is tried, then .png.
                path = FormAdditionalMapPath(filePath, "displ");
            }

            if (!File.Exists(path))
                return null;

            return path;
        }

        /// <summary>
        /// Gets absolute filename of normal map for specified tile
        /// </summary>
        /// <param name="tile">Tile to get map for</param>
        /// <returns>Absolute filename of normal map if exists. Otherwise null</returns>
        public static string GetNormalMapPath(Tile tile)
        {
            string path = String.Empty;
            if (tile.AdvancedMaterial != null)
            {
                FileTextureSource textureSource = tile.AdvancedMaterial.NormalMap as FileTextureSource;
                if (textureSource != null)
                {
                    path = textureSource.FullPath;
                }
            }
            else
            {
                string filePath = GetTileFileName(tile);
                if (filePath == null)
                    return null;
                // Suffix "normal": x_map_normal.jpg is tried, then .png.
                path = FormAdditionalMapPath(filePath, "normal");
            }

            if (!File.Exists(path))
                return null;

            return path;
        }

        /// <summary>
        /// Gets absolute filename of ambient occlusion map for specified tile
        /// </summary>
        /// <param name="tile">Tile to get map for</param>
        /// <returns>Absolute filename of ambient occlusion map if exists. Otherwise null</returns>
        public static string GetAmbientOcclusionMapPath(Tile tile)
        {
            string path = String.Empty;
            if (tile.AdvancedMaterial != null)
            {
                FileTextureSource textureSource = tile.AdvancedMaterial.AmbientOcclusionMap as FileTextureSource;
                if (textureSource != null)
                {
                    path = textureSource.FullPath;
                }
            }
            else
            {
                string filePath = GetTileFileName(tile);
                if (filePath == null)
                    return null;
                // Suffix "ao": x_map_ao.jpg is tried, then .png.
                path = FormAdditionalMapPath(filePath, "ao");
            }

            if (!File.Exists(path))
                return null;

            return path;
        }

        /// <summary>
        /// Gets absolute filename of preview for specified tile
        /// </summary>
        /// <param name="tile">Tile to get preview for</param>
        /// <returns>Absolute filename of preview if exists. Otherwise null</returns>
        public static string GetPreviewPath(Tile tile)
        {
            string path = String.Empty;
            if (tile.AdvancedMaterial != null)
            {
                FileTextureSource textureSource = tile.AdvancedMaterial.DiffuseMap as FileTextureSource;
                if (textureSource != null)
                {
                    path = textureSource.FullPath;
                }
            }
            else
            {
                path = GetTileFileName(tile);
                if (path == null)
                    return null;
            }

            // An advanced material whose diffuse map is not a file source leaves the path empty,
            // which ends here as null.
            if (String.IsNullOrEmpty(path))
            {
                return null;
            }
            // The preview name has no extension, so only a file with exactly that name matches.
            // Example: C:\T\x.png gives C:\T\x_preview.
            path = Path.GetDirectoryName(path) + "\\" + Path.GetFileNameWithoutExtension(path) + "_preview";

            if (!File.Exists(path))
                return null;

            return path;
        }

        /// <summary>
        /// Forms additional map (reflection, bump, etc) path using tile filename
        /// </summary>
        /// <param name="tileFilename">Tile filename</param>
        /// <param name="mapSuffix">Map type: refl, normal, bump, glossy</param>
        /// <returns>Existing map path, otherwise empty string</returns>
        public static string FormAdditionalMapPath(string tileFilename, string mapSuffix)
        {
            // The .jpg candidate is checked before .png, and the first one that exists wins.
            List<string> filesToFind = new List<string>();
            filesToFind.Add(Path.Combine(Path.GetDirectoryName(tileFilename), Path.GetFileNameWithoutExtension(tileFilename) + "_map_" + mapSuffix + ".jpg"));
            filesToFind.Add(Path.Combine(Path.GetDirectoryName(tileFilename), Path.GetFileNameWithoutExtension(tileFilename) + "_map_" + mapSuffix + ".png"));

            foreach (string s in filesToFind)
            {
                if (File.Exists(s))
                {
                    return s;
                }
            }
            return String.Empty;
        }

        #endregion

        #region TileFiles


        /// <summary>
        /// Gets a Tile image asset statusable [Exists or Not] 
        /// Checks if there is image, like there will be texture set for materail
        /// Doesn't load image itself
        /// </summary>
        /// <param name="relativeName">Relative tile image name without extension</param>
        /// <param name="found">Is found out parameter</param>
        public static string GetAbsoluteTileImageFileName(string relativeName, out bool found)
        {
            // An empty or null name returns an empty string with found = false.
            if (string.IsNullOrEmpty(relativeName))
            {
                found = false;
                return string.Empty;
            }

            string fullPath;

            // Names without a .png or .jpg extension (any case) are first tried with ".png" and
            // then ".jpg", and only then as given. Each attempt searches every root, so a .png in
            // a late root beats a .jpg in the first root. Example: "B\S\x" tries B\S\x.png
            // everywhere, then B\S\x.jpg, then B\S\x.
            if (!((Path.HasExtension(relativeName) && (Path.GetExtension(relativeName).Equals(".png", StringComparison.InvariantCultureIgnoreCase) || Path.GetExtension(relativeName).Equals(".jpg", StringComparison.InvariantCultureIgnoreCase)))))
            {
                found = FindTileImageFile(relativeName + ".png", out fullPath);
                if (found)
                {
                    return fullPath;
                }
                found = FindTileImageFile(relativeName + ".jpg", out fullPath);
                if (found)
                {
                    return fullPath;
                }
            }

            found = FindTileImageFile(relativeName, out fullPath);
            if (found)
            {
                return fullPath;
            }

            // On a miss, an empty string is returned, not the last path that was tried.
            return string.Empty;
        }

        /// <summary>
        /// Checks all available paths, using provided fileName as relative possible.
        /// Returns true if found or false, else
        /// fullPath paremeter always used to return absolute path, where the file found / or would be found.
        /// </summary>
        private static bool FindTileImageFile(string fileName, out string fullPath)
        {
            // Roots are tried in a fixed order: the name as given (relative to the current
            // directory), TileImagesPath, the project's Data\TileImages when a project folder is
            // set, ParquetImagesPath, PritezaDataPath\Defaults\Tiles, then PritezaDataPath. On
            // failure, fullPath holds the last path probed.
            fullPath = null;
            if (string.IsNullOrEmpty(fileName))
            {
                return false;
            }

            // Combining with an empty root leaves the name unchanged, so this first check tests
            // the name as given.
            if (checkTileImageFile(string.Empty, fileName, out fullPath))
            {
                return true;
            }

            if (checkTileImageFile(Get.PritezaSettings.TileImagesPath, fileName, out fullPath))
            {
                return true;
            }

            if (!string.IsNullOrEmpty(Get.DocumentManager.CurrentProjectFolder))
            {
                if (checkTileImageFile(Path.Combine(Get.DocumentManager.CurrentProjectFolder, "Data\\TileImages"), fileName, out fullPath))
                {
                    return true;
                }
            }

            if (checkTileImageFile(Get.PritezaSettings.ParquetImagesPath, fileName, out fullPath))
            {
                return true;
            }

            if (checkTileImageFile(Path.Combine(Get.PritezaSettings.PritezaDataPath, "Defaults\\Tiles"), fileName, out fullPath))
            {
                return true;
            }

            if (checkTileImageFile(Get.PritezaSettings.PritezaDataPath, fileName, out fullPath))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// If fileName is rooted, Path.Combine ignores part, so an absolute name is tested the same
        /// way for every root. Exceptions from GetFullPath for malformed paths are not caught here.
        /// </summary>
        private static bool checkTileImageFile(string part, string fileName, out string fullPath)
        {
            fullPath = Path.Combine(part, fileName);
            fullPath = Path.GetFullPath(fullPath);
            return File.Exists(fullPath);
        }

        #endregion
    }

}
