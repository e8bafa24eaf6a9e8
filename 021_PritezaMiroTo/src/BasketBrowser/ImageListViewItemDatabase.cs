/*
 * Builds the caption and thumbnail shown for one database object in an image list. The constructor
 * stores the object and image size, and sets the caption from GetDescription only when asked to.
 * GetImage picks an image source by the object's database type, testing the types one after
 * another and returning from the first branch that produces a result. Tiles are drawn according to
 * user settings, set and template types mostly return a preview the object carries, and board
 * thumbnails are created on demand and cached on the object. Anything not handled falls through to
 * the base image loading, and LoadingImg is a static placeholder shared by all items.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using AS.Shared;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Database;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Framework;
using Priteza.Framework.Document;
using Priteza.Framework.Document.Thumbnails;
using static Priteza.Framework.Get;
using Priteza.Framework.Panorama;
using Priteza.Framework.Sanitary;
using Priteza.Framework.Skin;
using Priteza.Framework.Util;
using Priteza.MiroTo.OnlineServices.Updates.TileUpdate;
using Priteza.MiroTo.ProjectBrowser;
using DatabaseType = Priteza.Datamodel.Priteza.Datamodel.Database.DatabaseTypes;
using ImageListViewItem = Priteza.Framework.Skin.Controls.ImageListViewItem;
using System.Web.UI;

namespace Priteza.MiroTo.BasketBrowser
{
    public class ImageListViewItemDatabase : ImageListViewItem
    {
        public ImageListViewItemDatabase(IDatabaseObject databaseObject, bool showDescription, Size imgSize)
        {
            // When showDescription is false the caption is set to null; RefreshDescription can
            // still fill it later.
            if (showDescription)
            {
                Text = GetDescription(databaseObject);
            }
            else
            {
                Text = null;
            }
            SetImageFileName(databaseObject.ThumbnailFileName);
            // Tag and DatabaseObject hold the same object. GetImage and RefreshDescription read it
            // through DatabaseObject.
            Tag = databaseObject;
            DatabaseObject = databaseObject;
            ImageSize = imgSize;
        }

        private Size ImageSize { get; }
        private IDatabaseObject DatabaseObject { get; set; }

        public override Image GetImage()
        {
            // For a TileDatabaseObject the tile comes from the object. For any other object with
            // the tile type it stays null and is passed on as is.
            if (DatabaseObject.DatabaseType == DatabaseTypes.DatabaseTypeTile)
            {
                Tile tile = null;
                if (DatabaseObject is TileDatabaseObject tileDatabaseObject)
                {
                    tile = tileDatabaseObject.Tile;
                }

                Image tileImage;
                var showProps = PritezaSettings.CurrentUserSettings.ShowProportionalTileThumbs;
                var showTileSymbols = PritezaSettings.CurrentUserSettings.ShowTileInfoSymbols;
                // This repeats the outer type check, so only the two user settings decide. With
                // proportional thumbnails or info symbols on, the image is built at ImageSize;
                // otherwise a fixed 256x256 image is requested whatever ImageSize is.
                if (DatabaseObject.DatabaseType == DatabaseTypes.DatabaseTypeTile && (showProps || showTileSymbols))
                {
                    tileImage = TileImageManager.GetTileImage(tile, ImageSize,
                        showInfo: showTileSymbols,
                        proportional: showProps,
                        proportionTo: PritezaSettings.CurrentUserSettings.TileWidthForProportional);
                }
                else
                {
                    tileImage = TileImageManager.GetTileImage(tile, new Size(256, 256), true);
                }

                // When tile maps are not fetched on demand and this tile's map files still need an
                // update, the thumbnail is returned at half opacity (0.5).
                if (!TileMapsListViewDownloader.DownloadTileMapsOnDemand && TileMapsChecker.Instance.NeedUpdateMapFiles(tile))
                {
                    tileImage = ImageUtil.ChangeImageOpacity(tileImage, 0.5);
                }

                return tileImage;
            }

            // These four types use their thumbnail name as a skin image id and fit it into
            // ImageSize on the list background colour with high-quality bilinear scaling.
            if (DatabaseObject.DatabaseType == DatabaseTypes.DatabaseTypeLayout || DatabaseObject.DatabaseType == DatabaseTypes.DatabaseTypeMediaObject ||
                DatabaseObject.DatabaseType == DatabaseTypes.DatabaseTypeHuman || DatabaseObject.DatabaseType == DatabaseTypes.DatabaseTypeDimension)
            {
                return ImageUtil.FitImageToScale(Get.SkinManager.GetImageById(DatabaseObject.ThumbnailFileName), ImageSize, ColorSchema.ListViewBackColor, InterpolationMode.HighQualityBilinear, true);
            }

            // Media images are read from disk. Any failure while reading or scaling returns the
            // NothingFound skin image instead of throwing.
            if (DatabaseObject.DatabaseType == DatabaseTypes.DatabaseTypeMediaImage)
            {
                try
                {
                    var img = ImageUtil.ReadImageFromFile(DatabaseObject.ThumbnailFileName, true);
                    return ImageUtil.FitImageToScale(img, ImageSize, ColorSchema.ListViewBackColor, InterpolationMode.HighQualityBilinear, true);
                }
                catch (Exception)
                {
                    return Get.SkinManager.GetImageById("NothingFound.png");
                }
            }

            // When the template has no preview yet, the generator is called with the template's
            // properties, and then the Preview property is read again and returned.
            if (DatabaseObject.DatabaseType == DatabaseTypes.DatabaseTypeLightTemplate)
            {
                var templateDatabaseObject = DatabaseObject as LightTemplateDatabaseObject;
                if (templateDatabaseObject.Preview == null)
                {
                    Framework.DB.Managers.LightsTemplatesDatabaseManager.GenerateImage(templateDatabaseObject.Properties);
                }
                return templateDatabaseObject?.Preview;
            }

            // For the set types and drain groups below, the object's own image or preview is
            // returned. If the object is not of the expected class, the result is null and later
            // checks are not reached.
            if (DatabaseObject.DatabaseType == DatabaseTypes.DatabaseTypeSanitarySet)
            {
                var sanitarySetDatabaseObject = DatabaseObject as SanitarySetDatabaseObject;
                return sanitarySetDatabaseObject?.SanitarySet.Image;
            }

            if (DatabaseObject.DatabaseType == DatabaseTypes.DatabaseTypeArmatureSet)
            {
                var armatureSetDatabaseObject = DatabaseObject as ArmatureSetDatabaseObject;
                return armatureSetDatabaseObject?.ArmatureSet.Image;
            }

            if (DatabaseObject.DatabaseType == DatabaseTypes.DatabaseTypeAccessorySet)
            {
                var accessorySetDatabaseObject = DatabaseObject as AccessorySetDatabaseObject;
                return accessorySetDatabaseObject?.AccessorySet.Image;
            }

            if (DatabaseObject.DatabaseType == DatabaseTypes.DatabaseDrainGroup)
            {
                var drainGroupDatabaseObject = DatabaseObject as ShowerDrainGroupDatabaseObject;
                return drainGroupDatabaseObject?.Preview;
            }

            // Exchange and refurbish templates share one preview branch.
            if (DatabaseObject.DatabaseType == DatabaseTypes.DatabaseTypeExchange || DatabaseObject.DatabaseType == DatabaseTypes.DatabaseTypeRefurbish)
            {
                var templateDatabaseObject = DatabaseObject as TemplatesDatabaseObject;
                return templateDatabaseObject?.Preview;
            }

            // Glitter grouts get their thumbnail from the grout manager by grout id; other grouts
            // draw their own. A grout-typed object that is not a GroutDatabaseObject falls through
            // to the checks below.
            if (DatabaseObject.DatabaseType == DatabaseTypes.DatabaseTypeGrout)
            {
                var groutDatabaseObject = DatabaseObject as GroutDatabaseObject;
                if (groutDatabaseObject != null)
                {
                    if (groutDatabaseObject.Grout.HasGlitter)
                    {
                        return Framework.DB.Managers.GroutDatabaseManager.GetThumbnailForGlitterringGrout(groutDatabaseObject.Grout.GroutID);
                    }
                    return groutDatabaseObject.GetImage();
                }
            }

            // optimization CLIENT specific
            if (DatabaseObject.DatabaseType == DatabaseTypes.DatabaseTypeTileOptimization)
            {
                var tileOptimizationDatabaseObject = DatabaseObject as TileOptimizationDatabaseObject;
                if (tileOptimizationDatabaseObject != null)
                {
                    return tileOptimizationDatabaseObject.Preview;
                }
            }

            // optimization SANITARY
            if (DatabaseObject.DatabaseType == DatabaseTypes.DatabaseSanitaryLayout)
            {
                var sanitaryLayoutDatabaseObject = DatabaseObject as SanitaryLayoutDatabaseObject;
                if (sanitaryLayoutDatabaseObject != null)
                {
                    if (sanitaryLayoutDatabaseObject.Preview != null)
                    {
                        return sanitaryLayoutDatabaseObject.Preview;
                    }
                    if (LoadingImg == null)
                    {
                        var w = DpiCompensateHelper.CompensateDpi(200);
                        var h = DpiCompensateHelper.CompensateDpi(150);
                        var f = (float)DpiCompensateHelper.CompensateDpi(1d);
                        LoadingImg = ImageUtil.GetTextPicture(new Size(w, h), Color.Transparent, ColorSchema.FontColor, FrameworkStrings.LOADING_STRING, f);
                    }
                    return LoadingImg;
                }
            }

            // Only files recognised as panoramas are rendered; others fall through to
            // base.GetImage. The preview uses the full width and 75% of the height, so 200x160
            // gives 200x120. The panorama file is disposed after rendering, and any failure
            // returns NothingFound.
            if (DatabaseObject.DatabaseType == DatabaseTypes.DatabaseTypePanorama)
            {
                if (MediaDataProcessor.IsPanorama(ImageFileName))
                    try
                    {
                        using (var panorama = PanoramaFile.FromFile(ImageFileName))
                        {
                            return PanoramaImageGenerator.CreatePanoramaPreviewImage(panorama, new Size(ImageSize.Width, (int)(ImageSize.Height * 0.75)), true);
                        }
                    }
                    catch (Exception)
                    {
                        return Get.SkinManager.GetImageById("NothingFound.png");
                    }
            }

            if (DatabaseObject.DatabaseType == DatabaseTypes.DatabaseTypeTileSet)
            {
                if (DatabaseObject is TileSetDatabaseObject tileSetDatabaseObject)
                {
                    return Framework.DB.Managers.TileSetsDatabaseManager.GetImage(tileSetDatabaseObject.TileSet);
                }
            }

            // The board thumbnail is created through a named operation and cached on the object. A
            // result that is not an Image becomes null, so the next call runs the operation again.
            if (DatabaseObject.DatabaseType == DatabaseTypes.DatabaseWallBoardLayout)
            {
                if (DatabaseObject is WallTileBoardDatabaseObject wallTileBoardDatabaseObject)
                {
                    if (wallTileBoardDatabaseObject.Thumbnail == null)
                        wallTileBoardDatabaseObject.Thumbnail = OperationManager.Execute("Image TilingFunctionality::CreateThumbnailFromWallTileBoard()",
                                                                                         wallTileBoardDatabaseObject.TileBoard) as Image;
                    return wallTileBoardDatabaseObject.Thumbnail;
                }
            }

            if (DatabaseObject.DatabaseType == DatabaseTypes.DatabaseFloorBoardLayout)
            {
                if (DatabaseObject is FloorTileBoardDatabaseObject floorTileBoardDatabaseObject)
                {
                    if (floorTileBoardDatabaseObject.Thumbnail == null)
                        floorTileBoardDatabaseObject.Thumbnail = OperationManager.Execute("Image TilingFunctionality::CreateThumbnailFromFloorTileBoard()",
                                                                                          floorTileBoardDatabaseObject.TileBoard) as Image;
                    return floorTileBoardDatabaseObject.Thumbnail;
                }
            }

            // The viewpoint thumbnail is rendered through the main form's Invoke, and vImage is
            // read after that call returns. The size is 100x100 adjusted to the view's
            // proportions. Offscreen render mode is exited in finally, even when rendering throws.
            if (DatabaseObject.DatabaseType == DatabaseTypes.DatabaseTypeViewpoint)
            {
                if (DatabaseObject is ViewpointDatabaseObject viewpointDatabaseObject)
                {
                    Image vImage = null;

                    EditionManager.CurrentEdtion.MainForm.Invoke(new Action(delegate
                    {
                        try
                        {
                            var size = ProjectThumbnailMaker.GetViewProportionalSize(new Size(100, 100));
                            ProjectThumbnailMaker.EnterOffscreenRenderMode(size.Width, size.Height);

                            vImage = ProjectThumbnailMaker.GetThumbnail3DViewSize(size, viewpointDatabaseObject.Viewpoint, true);
                        }
                        finally
                        {
                            ProjectThumbnailMaker.ExitOffscreenRenderMode();
                        }
                    }));

                    return vImage;
                }
            }

            // Reached by types with no branch above, and by grout, tile optimization, sanitary
            // layout, tile set, board and viewpoint objects whose class does not match the
            // expected one.
            return base.GetImage();
        }

        /// <summary>
        /// Shared by every item. The sanitary layout branch creates it on first need, and the
        /// public setter lets other code replace it.
        /// </summary>
        public static Image LoadingImg { get; set; }

        /// <summary>
        /// Recomputes the caption even if the constructor was told not to show a description.
        /// </summary>
        public void RefreshDescription()
        {
            Text = GetDescription(DatabaseObject);
        }

        /// <summary>
        /// Sanitary and sanitary favourite objects get a description built from the sanitary object
        /// or favourite. Everything else, including those two types held by another class, uses the
        /// object's own Description.
        /// </summary>
        private static string GetDescription(IDatabaseObject item)
        {
            if (item.DatabaseType == DatabaseTypes.DatabaseTypeSanitary || item.DatabaseType == DatabaseTypes.DatabaseSanitaryFavoriteType)
            {
                if (item is SanitaryDatabaseObject sanitaryDatabaseObject)
                {
                    return SanitaryDescriptionHelper.CreateDescription(sanitaryDatabaseObject.SanitaryObject);
                }

                if (item is Framework.DB.Managers.Favorites.FavoriteSanitaryDatabaseObject favoriteSanitaryDatabaseObject)
                {
                    return SanitaryDescriptionHelper.CreateDescription(favoriteSanitaryDatabaseObject.FavoriteSanitary);
                }
            }
            return item.Description;
        }
    }
}
