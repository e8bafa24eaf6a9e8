/*
 * Builds the preview pictures shown for kitchen variation entries in an image list: options,
 * styles, default option groups, variation property layers and restrictions. Each constructor
 * stores one of these sources, and GetImage picks the first stored source and turns it into an
 * image. The static helpers do the drawing and file lookups: per-feature thumbnails from the data
 * folders, material swatches, cropped textures, field sketches and images decoded from Base64.
 * Cropped textures are kept in a static cache keyed by file path, and a shared placeholder image
 * is loaded once. Missing files lead to the placeholder or to a 1x1 bitmap.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Variation;
using Priteza.Datamodel.Document;
using Priteza.Framework.Sanitary.IDM.Variation;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Util;

namespace Priteza.Framework.Sanitary.IDM.Helpers
{
    /// <summary>
    /// List item whose image is produced on demand. Only the fields set by the chosen constructor
    /// are non-null, and GetImage relies on that to pick its branch.
    /// </summary>
    public class ImageListViewItemIDMVariation : ImageListViewItem
    {
        /// <summary>
        /// Cropped textures keyed by the full texture file path, shared by all instances.
        /// GetCroppedImage adds entries and returns the cached bitmap itself, not a copy. No code
        /// in this class removes an entry.
        /// </summary>
        private static Dictionary<string, Bitmap> CacheCroppedImages = new Dictionary<string, Bitmap>();

        /// <summary>
        /// Requested thumbnail size, passed to the thumbnail and preview generators.
        /// </summary>
        private Size size;
        private IDMDatabaseInfo database;
        private IDMOption item;
        private IDMDefaultOptionGroup groupItem;
        private IDMOptionCombination optionCombination;
        private IDMRestriction restriction;

        /// <summary>
        /// Compared with the current skin's URL to choose the "Dark" preview folder instead of
        /// "default".
        /// </summary>
        public static readonly string DARK_THEME_KEY = "Dark";

        /// <summary>
        /// Backing store for LanlaNoImage, loaded from the skin manager on first use.
        /// </summary>
        private static Image NoImage;
        private IDMBrandVariationPropertiesLayers variationProperty;
        public ImageListViewItemIDMVariation(IDMDatabaseInfo database, IDMOption option, Size size)
        {
            // The list text is the option key followed by the option name, separated by a space.
            this.Text = option.OptionKey + " " + option.Name;
            this.size = size;
            this.database = database;
            this.item = option;
            // Handle options get a file image under the database's Handles folder. base.GetImage
            // can then return it before GetImage falls back to CreateThumbnail.
            if (option.FeatureID == ((uint)IDMVariationTypes.Type_handle).ToString())
            {
                string imgPath = Path.Combine(Priteza.Framework.Get.PritezaSettings.SaniDatabasePath, database.ID, "Handles", option.OptionKey + ".png");
                this.SetImageFileName(imgPath);
            }
        }

        public ImageListViewItemIDMVariation(IDMDatabaseInfo database, IDMStyle style, Size size)
        {
            this.Text = style.STYLE_NO+" ";
            this.size = size;
            this.database = database;
            // Wraps the style in a synthetic option with the program-style feature ID. This lets
            // CreateThumbnail take its style branch, which looks up previews by OptionKey, Name
            // and Style.ID.
            var option = new IDMOption();
            option.FeatureID = ((uint)IDMVariationTypes.Programm_Style).ToString();
            option.OptionKey = style.STYLE_NO;
            option.Name = style.STYLE_NO;
            option.Style = style;
            this.item = option;
        }

        /// <summary>
        /// Group items take priority in GetImage over every other source.
        /// </summary>
        public ImageListViewItemIDMVariation(IDMDatabaseInfo database, IDMDefaultOptionGroup groupItem, Size size)
        {
            this.groupItem = groupItem;
            this.Text = groupItem.Name;
            this.size = size;
            this.database = database;
        }

        public ImageListViewItemIDMVariation(string name, IDMBrandVariationPropertiesLayers variationProperty, Size size)
        {
            this.Text = name;
            this.variationProperty = variationProperty;
            this.size = size;
            // The database comes from the layer stored under the properties-kind key. If that
            // layer is missing, the database stays null.
            this.database = variationProperty[IDMTypeKeys.PropertiesKind]?.Database;
        }

        public ImageListViewItemIDMVariation(IDMDatabaseInfo database, IDMRestriction restriction, Size size)
        {
            this.Text = restriction.Name;
            this.size = size;
            this.database = database;
            this.restriction = restriction;
        }

        /// <summary>
        /// With an option combination, GetImage shows the thumbnail of the chosen option for the
        /// restriction's feature instead of the generic feature preview.
        /// </summary>
        public ImageListViewItemIDMVariation(IDMDatabaseInfo database, IDMRestriction restriction, IDMOptionCombination optionCombination, Size size)
        {
            this.Text = restriction.Name;
            this.size = size;
            this.database = database;
            this.restriction = restriction;
            this.optionCombination = optionCombination;
        }

        /// <summary>
        /// Uses an image from the base class first, if it has one. Otherwise it tries group item,
        /// option, variation property, restriction alone, and restriction with combination, in that
        /// order, and stops at the first source that is set. It returns null when none is set and
        /// the base has no image.
        /// </summary>
        public override Image GetImage()
        {
            var image = base.GetImage();
            if (image == null)
            {
                if (groupItem != null)
                {
                    // Tries the preview generator's stored image first. Only when that returns
                    // null does it cache a new 512x512 preview.
                    image = IDMVariationPreviewGenerator.GetImage(database, groupItem);
                    if (image == null)
                    {
                        image = IDMVariationPreviewGenerator.CacheImage(database, groupItem, new Size(512, 512));
                    }
                }
                else if (item != null)
                {
                    image = CreateThumbnail(item, 1, size, database);
                }
                else if (this.variationProperty != null)
                {
                    var ims = IDMVariationPreviewGenerator.Generate(this.database, this.variationProperty[IDMTypeKeys.PropertiesKind], size, 1);
                    image = ims;
                }
                else if (this.restriction != null && optionCombination == null)
                {
                    // Picks the last non-zero feature number among three. For example,
                    // FEATURE_1_NO=10, FEATURE_2_NO=20 and FEATURE_3_NO=0 give 20. If both later
                    // numbers are 0, FEATURE_1_NO is used.
                    uint featureID = restriction.FEATURE_1_NO;
                    if (restriction.FEATURE_2_NO != 0) { featureID = restriction.FEATURE_2_NO; }
                    if (restriction.FEATURE_3_NO != 0) { featureID = restriction.FEATURE_3_NO; }
                    // No option is passed, so the result is the generic preview for the feature
                    // type.
                    image = GetFeaturePreviewImage(featureID, null, database);
                }
                else if (this.restriction != null && optionCombination != null)
                {
                    // Same feature choice as the branch above: FEATURE_3_NO if non-zero, otherwise
                    // FEATURE_2_NO if non-zero, otherwise FEATURE_1_NO.
                    uint featureID = restriction.FEATURE_1_NO;
                    if (restriction.FEATURE_2_NO != 0) { featureID = restriction.FEATURE_2_NO; }
                    if (restriction.FEATURE_3_NO != 0) { featureID = restriction.FEATURE_3_NO; }
                    // Looks up the option that the combination assigns to the chosen feature, then
                    // builds a minimal option from its key for CreateThumbnail.
                    var optionR = optionCombination.OptionRef[featureID];

                    IDMOption option = new IDMOption() { FeatureID = featureID.ToString(), OptionKey = optionR.OptionKey, BrandID = this.database?.ID };
                    image = CreateThumbnail(option, 1, size, database);
                }
            }
            return image;
        }

        /// <summary>
        /// Draws a two-panel door sketch filled with the texture, or with the color's RGB made
        /// opaque when no texture is given. The width is 65% of the height. For height 200 the
        /// width is 130, the top panel is 40 high at y=1, and the bottom panel starts at y=44 and
        /// is 155 high. The brush is disposed here, so a texture brush passed in can't be reused
        /// after the call.
        /// </summary>
        public static Image CreateFieldThumbnail(Size size, TextureBrush textureBrush, Color color)
        {
            var height = size.Height;
            var width = (int)(height * 0.65);
            Bitmap bitmap = new Bitmap(width, height);
            Graphics graphics = Graphics.FromImage(bitmap);
            Brush brush;
            if (textureBrush != null)
            {
                brush = textureBrush;
            }
            else
            {
                brush = new SolidBrush(Color.FromArgb(color.R, color.G, color.B));
            }
            var pen = new Pen(Color.Black, 2);

            graphics.FillRectangle(brush, 0, 0, width, height);
            // The top panel takes a fifth of the height, and a 4-pixel gap separates it from the
            // bottom panel.
            var doorTopHeight = height / 5;
            var doorBottomHeight = height - doorTopHeight - 4;

            graphics.DrawRectangle(pen, 1, 1, width - 2, doorTopHeight);
            graphics.DrawRectangle(pen, 1, doorTopHeight + 4, width - 2, doorBottomHeight - 1);
            pen.Dispose();
            brush.Dispose();
            graphics.Dispose();
            return bitmap;
        }

        /// <summary>
        /// Chooses a thumbnail from the option's content and feature ID. Material options of an
        /// F-type feature are drawn as swatches, "SelectImage" detail info is decoded from Base64,
        /// and program styles load a preview file or generated preview. Most other features map to
        /// a fixed picture in the theme's preview folder. Features that are not listed fall through
        /// to per-option handle images or the placeholder.
        /// </summary>
        public static Image CreateThumbnail(IDMOption option, int scaleFactor, Size size, IDMDatabaseInfo database)
        {
            var thumbnailPath = Path.Combine(Priteza.Framework.Get.PritezaSettings.PritezaDataPath, "Kitchen", "Preview", "default", "Styles");
            // Dark skins read the same file names from the "Dark" folder, so both folders need
            // matching file sets.
            if (Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.CurrentSkin.URL == DARK_THEME_KEY)
            {
                thumbnailPath = Path.Combine(Priteza.Framework.Get.PritezaSettings.PritezaDataPath, "Kitchen", "Preview", "Dark", "Styles");
            }
            var thumbnail = string.Empty;

            var filterInfo = IDMVariationDictionary.GetVariationInfoType(option.FeatureID);
            // Swatch drawing needs both a material and a feature whose variation info marks it as
            // option type F. Otherwise the option goes on to the checks below.
            if (option.Material != null && filterInfo != null && filterInfo.OptionType == IDMVarOptionTypes.F)
            {
                return GetMaterialImage(option.Material, scaleFactor, size, database.ID);
            }
            else if (option.GlobalDetailInfo != null)
            {
                // Detail info with another classification, or with an empty internal name, leaves
                // the thumbnail path empty. The option then ends with a 1x1 bitmap further down.
                if (option.GlobalDetailInfo.Classification == "SelectImage" && !string.IsNullOrEmpty(option.GlobalDetailInfo.InternalName))
                {
                    // For this classification, InternalName holds the Base64 image data. A
                    // decoding failure returns null.
                    return LoadImageFromBase64(option.GlobalDetailInfo.InternalName.Trim());
                }
            }
            else
            {
                if (option.FeatureID == ((uint)IDMVariationTypes.Programm_Style).ToString())
                {
                    // Uses a preview file when one of the candidate paths exists. Otherwise it
                    // asks the variation manager for a Base64 preview.
                    var styleThumbnailFilePath = GetStyleThumbnailFilePath(database.ID, option);
                    Image img = null;
                    if (System.IO.File.Exists(styleThumbnailFilePath))
                    {
                        img = ImageUtil.ReadImageFromFile(styleThumbnailFilePath, true);
                    }
                    else
                    {
                        var thumb = IDMVariationManager.GetStylePreview(database, option);
                        {
                            img = LoadImageFromBase64(thumb.Trim());
                        }
                    }
                    return img;
                }
                else if (option.FeatureID == ((uint)IDMVariationTypes.Plinth_height).ToString())
                {
                    thumbnail = Path.Combine(thumbnailPath, "plinth.png");
                }
                else if (option.FeatureID == ((uint)IDMVariationTypes.PlinthType).ToString())
                {
                    thumbnail = Path.Combine(thumbnailPath, "plinth.png");
                }
                else if (option.FeatureID == ((uint)IDMVariationTypes.ExternalBodyMaterial).ToString()
                    || option.FeatureID == ((uint)IDMVariationTypes.ExternalBodyMaterialC).ToString())
                {
                    thumbnail = Path.Combine(thumbnailPath, "carcase.png");
                }
                else if (option.FeatureID == ((uint)IDMVariationTypes.EBEdgeBand).ToString())
                {
                    thumbnail = Path.Combine(thumbnailPath, "CarcaseEdge.png");
                }
                else if (option.FeatureID == ((uint)IDMVariationTypes.DecorativeLightColour).ToString())
                {
                    thumbnail = Path.Combine(thumbnailPath, "Roller_Shutter.png");
                }
                else if (option.FeatureID == ((uint)IDMVariationTypes.GlobalFrontPanelMaterial).ToString())
                {
                    thumbnail = Path.Combine(thumbnailPath, "FrontPanel.png");
                }
                else if (option.FeatureID == ((uint)IDMVariationTypes.GlobalWorktopMaterial).ToString())
                {
                    thumbnail = Path.Combine(thumbnailPath, "worktop.png");
                }
                else if (option.FeatureID == ((uint)IDMVariationTypes.WorktopEdgeMaterial).ToString())
                {
                    thumbnail = Path.Combine(thumbnailPath, "worktopEdge.png");
                }
                else if (option.FeatureID == ((uint)IDMVariationTypes.GlobalWorktopMaterialFormat).ToString())
                {
                    thumbnail = Path.Combine(thumbnailPath, "worktop.png");
                }
                else if (option.FeatureID == ((uint)IDMVariationTypes.WorktopUpstand).ToString()
                    || option.FeatureID == ((uint)IDMVariationTypes.BacksplashMaterial).ToString())
                {
                    thumbnail = Path.Combine(thumbnailPath, "WorktopUpstand512.png");
                }
                else if (option.FeatureID == ((uint)IDMVariationTypes.FillerType).ToString())
                {
                    thumbnail = Path.Combine(thumbnailPath, "Filler512.png");
                }
                else if (option.FeatureID == ((uint)IDMVariationTypes.UncheckedForAboveMedium).ToString()
                )
                {
                    thumbnail = Path.Combine(thumbnailPath, "CeilingFiller.png");
                }
                
                else if (option.FeatureID == ((uint)IDMVariationTypes.IlluminatedFrontPelmet).ToString()
                    || option.FeatureID == ((uint)IDMVariationTypes.LightPelmet).ToString()
                )
                {
                    thumbnail = Path.Combine(thumbnailPath, "LightPelmet.png");
                }
                
                else if (option.FeatureID == ((uint)IDMVariationTypes.CoverShelfLightingInclusion).ToString()
                    || option.FeatureID == ((uint)IDMVariationTypes.CoverShelf).ToString()
                    )
                {
                    thumbnail = Path.Combine(thumbnailPath, "CoverShelf.png");
                }

                else if (option.FeatureID == ((uint)IDMVariationTypes.SuspendedShelf).ToString()
                    || option.FeatureID == ((uint)IDMVariationTypes.Shelf).ToString()
                )
                {
                    thumbnail = Path.Combine(thumbnailPath, "Shelf512.png");
                }

                else if (option.FeatureID == ((uint)IDMVariationTypes.CuicPlinthOnSamCab).ToString()
                    || option.FeatureID == ((uint)IDMVariationTypes.CoronaProfile).ToString()
                )
                {
                    thumbnail = Path.Combine(thumbnailPath, "CorniceProfile.png");
                }
                
                else if (option.FeatureID == ((uint)IDMVariationTypes.KitchenNicheTop).ToString()
                )
                {
                    thumbnail = Path.Combine(thumbnailPath, "kitchen_niches.png");
                }
                else if (option.FeatureID == ((uint)IDMVariationTypes.OpenShelfType).ToString()
                )
                {
                    thumbnail = Path.Combine(thumbnailPath, "OpenShelf.png");
                }
                else if (option.FeatureID == ((uint)IDMVariationTypes.EndPanelToCarcase).ToString()
                )
                {
                    thumbnail = Path.Combine(thumbnailPath, "endPanel.png");
                }
                else if (option.FeatureID == ((uint)IDMVariationTypes.Cupboards).ToString()
                    || option.FeatureID == ((uint)IDMVariationTypes.UprightandPilastersMaterial).ToString()
                )
                {
                    thumbnail = Path.Combine(thumbnailPath, "UprightAndPilasters.png");
                }
                else if (option.FeatureID == ((uint)IDMVariationTypes.InnerCarcaseGlass).ToString()
                )
                {
                    thumbnail = Path.Combine(thumbnailPath, "glasInnerCarcase.png");
                }
                else if (option.FeatureID == ((uint)IDMVariationTypes.GBGlassDoorType).ToString())
                {
                    // Framed glass door types first look for a per-option preview under the
                    // database's Previews folder. If it is missing, they use the generic grey
                    // glass door picture.
                    thumbnail = Path.Combine(Priteza.Framework.Get.PritezaSettings.SaniDatabasePath, database.ID, "Previews", "FramedGlassDoors", option.OptionKey + ".png");
                    if (System.IO.File.Exists(thumbnail))
                    {
                        return new Bitmap(thumbnail);
                    }
                    else
                    {
                        thumbnail = Path.Combine(thumbnailPath, "Glass doors_grey.png");
                    }
                }
                else if (option.FeatureID == ((uint)IDMVariationTypes.DrawerType).ToString())
                {
                    thumbnail = Path.Combine(thumbnailPath, "drawer_grey.png");
                }
                else if (option.FeatureID == ((uint)IDMVariationTypes.GBFrame).ToString()
                )
                {
                    thumbnail = Path.Combine(thumbnailPath, "Glass doors_grey.png");
                }
                else
                {
                    // Features without a fixed picture reach this branch. Only handle types and
                    // handle positions get a per-option file path.
                    var path = "";
                    if(option.FeatureID == ((uint)IDMVariationTypes.CWHandleType).ToString())
                    {
                        path = Path.Combine(Priteza.Framework.Get.PritezaSettings.SaniDatabasePath, database.ID, "Objects", "Handles", option.OptionKey + ".png");
                    }
                    else if (option.FeatureID == ((uint)IDMVariationTypes.Type_handle).ToString())
                    {
                        path = Path.Combine(Priteza.Framework.Get.PritezaSettings.SaniDatabasePath, database.ID, "Objects", "Handles", option.OptionKey + ".png");
                    }
                    else if (option.FeatureID == ((uint)IDMVariationTypes.Handle_positions).ToString())
                    {
                        path = Path.Combine(thumbnailPath, "handlePosition", option.OptionKey + ".png");
                    }
                    var hfi = IDMVariationDictionary.GetVariationInfoType(option.FeatureID);
                    // Material-type features that got no handle path use the generic materials
                    // picture.
                    if (hfi != null && hfi.OptionType == IDMVarOptionTypes.F && path == "")
                    {
                        path = Path.Combine(thumbnailPath, "materials.png");
                    }
                    Image image = null;
                    // Any missing or empty path returns a fresh copy of the placeholder image, so
                    // the caller may dispose it.
                    if (!string.IsNullOrEmpty(path) && System.IO.File.Exists(path))
                    {
                        image = new Bitmap(path);
                    }
                    else
                    {
                        image = LanlaNoImage;
                    }
                    return image;
                }
            }

            // Reached by the fixed-picture branches and by detail info that is not usable. An
            // empty or missing path gives a 1x1 bitmap, not null.
            if (System.IO.File.Exists(thumbnail))
            {
                return new Bitmap(thumbnail);
            }

            return new Bitmap(1, 1);
        }

        /// <summary>
        /// Tries three preview names in the database's Previews\Programs folder, in order: the
        /// option key, the style ID and the option name. The first existing file wins. If none
        /// exists it still returns the option-key path, so callers must check that the file exists,
        /// as CreateThumbnail does.
        /// </summary>
        public static string GetStyleThumbnailFilePath(string brandID, IDMOption option)
        {
            var p = System.IO.Path.Combine(Priteza.Framework.Get.PritezaSettings.SaniDatabasePath, brandID, "Previews", "Programs", option.OptionKey + ".png");

            // With no style, Style?.ID is null and the file name becomes just ".png".
            var p1 = System.IO.Path.Combine(Priteza.Framework.Get.PritezaSettings.SaniDatabasePath, brandID, "Previews", "Programs") + "\\" + option.Style?.ID + ".png";
            var p2 = System.IO.Path.Combine(Priteza.Framework.Get.PritezaSettings.SaniDatabasePath, brandID, "Previews", "Programs", option.Name + ".png");
            var result = p;
            if (System.IO.File.Exists(p))
            {
                result = p;
            }
            else if (System.IO.File.Exists(p1))
            {
                result = p1;
            }
            else if (System.IO.File.Exists(p2))
            {
                result = p2;
            }
            return result;
        }

        /// <summary>
        /// Returns the path named by the style ID without checking that the file exists. A null
        /// style gives a path ending in "\.png".
        /// </summary>
        public static string GetStyleThumbnailFilePath(string brandID, IDMStyle style)
        {
            
            var p1 = System.IO.Path.Combine(Priteza.Framework.Get.PritezaSettings.SaniDatabasePath, brandID, "Previews", "Programs") + "\\" + style?.ID + ".png";
            return p1;
        }


        /// <summary>
        /// A FeatureID that is not a valid unsigned number leaves featureID at 0, and the lookup
        /// then uses 0.
        /// </summary>
        public static Image GetFeaturePreviewImage(IDMOption option, IDMDatabaseInfo database)
        {
            uint featureID = 0;
            uint.TryParse(option.FeatureID, out featureID);
            return GetFeaturePreviewImage(featureID, option, database);
        }

        /// <summary>
        /// Maps a feature type to one generic category picture in the theme's preview folder,
        /// covering more types than CreateThumbnail. The option and database parameters are not
        /// read. Types that are not listed return a copy of the placeholder, and listed types whose
        /// file is missing return a 1x1 bitmap.
        /// </summary>
        public static Image GetFeaturePreviewImage(uint featureID, IDMOption option, IDMDatabaseInfo database)
        {
            // Any uint casts to the enum, so unknown numbers simply match no branch below.
            var vType = (IDMVariationTypes)featureID;
            var thumbnailPath = Path.Combine(Priteza.Framework.Get.PritezaSettings.PritezaDataPath, "Kitchen", "Preview", "default", "Styles");
            if (Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.CurrentSkin.URL == DARK_THEME_KEY)
            {
                thumbnailPath = Path.Combine(Priteza.Framework.Get.PritezaSettings.PritezaDataPath, "Kitchen", "Preview", "Dark", "Styles");
            }
            string thumbnail= null;

            if (vType == IDMVariationTypes.Programm_Style)
            {
                thumbnail = Path.Combine(thumbnailPath, "ProgramStyle.png");
            }
            else if (
                   vType == IDMVariationTypes.GlobalFrontPanelMaterial
                || vType == IDMVariationTypes.FrontPanelMaterial
                || vType == IDMVariationTypes.FrontEdgePanelColour
                || vType == IDMVariationTypes.FrontPanelShape)
            {
                thumbnail = Path.Combine(thumbnailPath, "FrontPanel.png");
            }
            else if (
                   vType == IDMVariationTypes.SecondFrontPanelMaterial
                || vType == IDMVariationTypes.ThirdFrontPanelMaterial
                || vType == IDMVariationTypes.SecondFrontEdgePanelColour
                || vType == IDMVariationTypes.ThirdFrontEdgePanelColour
                || vType == IDMVariationTypes.SecondFrontPanelShape
                || vType == IDMVariationTypes.ThirdFrontPanelShape
                || vType == IDMVariationTypes.FrontPanelStructure
                || vType == IDMVariationTypes.SecondFrontPanelStructure
                || vType == IDMVariationTypes.ThirdFrontPanelStructure
                || vType == IDMVariationTypes.SecondGlobalFrontPanelMaterial
                || vType == IDMVariationTypes.ThirdGlobalFrontPanelMaterial
                || vType == IDMVariationTypes.FrontPanelGrain)
            {
                thumbnail = Path.Combine(thumbnailPath, "FrontPanel.png");
            }
            else if (vType == IDMVariationTypes.FrontPanelColourType)
            {
                thumbnail = Path.Combine(thumbnailPath, "FrontEdgePanel.png");
            }
            else if (vType == IDMVariationTypes.FillerType)
            {
                thumbnail = Path.Combine(thumbnailPath, "Filler512.png");
            }
            else if (vType == IDMVariationTypes.Type_handle
                || vType == IDMVariationTypes.CWHandleType
                || vType == IDMVariationTypes.Handle_positions
                || vType == IDMVariationTypes.HandleTypeOverUC
                || vType == IDMVariationTypes.HandleFinish)
            {
                thumbnail = Path.Combine(thumbnailPath, "HandleType512.png");
            }
            else if (vType == IDMVariationTypes.CeilingFillerType
                || vType == IDMVariationTypes.UncheckedForAboveMedium)
            {
                thumbnail = Path.Combine(thumbnailPath, "CeilingFiller.png");
            }

            else if (
                vType == IDMVariationTypes.IlluminatedFrontPelmet
             || vType == IDMVariationTypes.LightPelmet
             || vType == IDMVariationTypes.Lighting
             )
            {
                thumbnail = Path.Combine(thumbnailPath, "LightPelmet.png");
            }

            else if (
                vType == IDMVariationTypes.CoverShelfLightingInclusion
             || vType == IDMVariationTypes.CoverShelf
             || vType == IDMVariationTypes.CoverShelfLightingCLStrip
             || vType == IDMVariationTypes.CoverShelfLightingSide
             || vType == IDMVariationTypes.CoverShelfLightingStrip
             )
            {
                thumbnail = Path.Combine(thumbnailPath, "CoverShelf.png");
            }

            else if (
                vType == IDMVariationTypes.SuspendedShelf
             || vType == IDMVariationTypes.Shelf
             || vType == IDMVariationTypes.ExcessShelf
             || vType == IDMVariationTypes.SuspendedShelfType
             )
            {
                thumbnail = Path.Combine(thumbnailPath, "Shelf512.png");
            }

            else if (
                vType == IDMVariationTypes.CuicPlinthOnSamCab
             || vType == IDMVariationTypes.CoronaProfile
             || vType == IDMVariationTypes.CuicProfSameCab
             )
            {
                thumbnail = Path.Combine(thumbnailPath, "CorniceProfile.png");
            }

            else if (
                vType == IDMVariationTypes.Niche
                || vType == IDMVariationTypes.NicheEdgeBand
            )
            {
                thumbnail = Path.Combine(thumbnailPath, "Niches.png");
            }
            else if (
                vType == IDMVariationTypes.Plinth_height
                || vType == IDMVariationTypes.PlinthType
                || vType == IDMVariationTypes.PlinthPosition
            )
            {
                thumbnail = Path.Combine(thumbnailPath, "plinth.png");
            }
            else if (
                vType == IDMVariationTypes.ExternalBodyMaterial
                         || vType == IDMVariationTypes.ExternalBodyMaterialC
                         || vType == IDMVariationTypes.InternalBodyMaterial
                         || vType == IDMVariationTypes.EBWorkingBodyMaterial
            )
            {
                thumbnail = Path.Combine(thumbnailPath, "carcase.png");
            }
            else if (
                vType == IDMVariationTypes.EBEdgeBand
                || vType == IDMVariationTypes.EBEdgeBandColour
            )
                 {
                thumbnail = Path.Combine(thumbnailPath, "CarcaseEdge.png");
            }
            else if (
                vType == IDMVariationTypes.DecorativeLightColour
                || vType == IDMVariationTypes.RollerColor
            )
            {
                thumbnail = Path.Combine(thumbnailPath, "Roller_Shutter.png");
            }
            else if (
                vType == IDMVariationTypes.GlobalWorktopMaterial
                || vType == IDMVariationTypes.WorktopMaterial
                || vType == IDMVariationTypes.GlobalWorktopMaterialFormat

            )
            {
                thumbnail = Path.Combine(thumbnailPath, "worktop.png");
            }
            else if (
                vType == IDMVariationTypes.WorktopEdgeMaterial
                || vType == IDMVariationTypes.WorktopDecorativeMaterialDeselect
                
            )
            {
                thumbnail = Path.Combine(thumbnailPath, "worktopEdge.png");
            }
            else if (
                vType == IDMVariationTypes.WorktopUpstand
                || vType == IDMVariationTypes.WorktopUpstandMaterial
                || vType == IDMVariationTypes.BacksplashMaterial
            )
            {
                thumbnail = Path.Combine(thumbnailPath, "WorktopUpstand512.png");
            }
            else if (
                vType == IDMVariationTypes.KitchenNicheTop
                || vType == IDMVariationTypes.KitchenNicheEnd
            )
            {
                thumbnail = Path.Combine(thumbnailPath, "kitchen_niches.png");
            }
            else if (
                vType == IDMVariationTypes.OpenShelfType
                || vType == IDMVariationTypes.OpenShelfSlide
            )
            {
                thumbnail = Path.Combine(thumbnailPath, "OpenShelf.png");
            }
            else if (
                vType == IDMVariationTypes.EndPanelToCarcase
                || vType == IDMVariationTypes.EndPanelProfiles
            )
            {
                thumbnail = Path.Combine(thumbnailPath, "endPanel.png");
            }
            else if (
                vType == IDMVariationTypes.Cupboards
                || vType == IDMVariationTypes.CupboardMaterial
            )
            {
                thumbnail = Path.Combine(thumbnailPath, "UprightAndPilasters.png");
            }
            else if (
                vType == IDMVariationTypes.UprightandPilastersMaterial
                || vType == IDMVariationTypes.UprightAndPilasters
            )
            {
                thumbnail = Path.Combine(thumbnailPath, "UprightAndPilasters.png");
            }
            else if (
                vType == IDMVariationTypes.InnerCarcaseGlass
                || vType == IDMVariationTypes.EBBackMaterial

            )
            {
                thumbnail = Path.Combine(thumbnailPath, "glasInnerCarcase.png");
            }
            
            else if (
                vType == IDMVariationTypes.GBGlassDoorType
                || vType == IDMVariationTypes.FramedGlassDoorType)
            {
                thumbnail = Path.Combine(thumbnailPath, "Glass doors_grey.png");
            }
            else if (vType == IDMVariationTypes.DrawerType
                || vType == IDMVariationTypes.DrawerFrontType)
            {
                thumbnail = Path.Combine(thumbnailPath, "drawer_grey.png");
            }
            else if (
                vType == IDMVariationTypes.GBFrame
                || vType == IDMVariationTypes.GBFrameColour
            )
            {
                thumbnail = Path.Combine(thumbnailPath, "Glass doors_grey.png");
            }
            else
            {
                // The path is empty here, so the placeholder branch is the one taken.
                var path = "";
                Image image = null;
                if(!string.IsNullOrEmpty(path) && System.IO.File.Exists(path))
                {
                    image = new Bitmap(path);
                }
                else
                {
                    image = LanlaNoImage;
                }
                return image;
            }

            if (System.IO.File.Exists(thumbnail))
            {
                return new Bitmap(thumbnail);
            }
            return new Bitmap(1, 1);
        }

        /// <summary>
        /// Draws a material swatch on a bitmap of the full requested size. It uses the texture file
        /// if the material names one, otherwise the material's color with alpha dropped, otherwise
        /// gray, plus a 2-pixel black border. The fill and border cover only size divided by
        /// scaleFactor. For example, 100x100 with scaleFactor 2 paints a 50x50 area in the top-left
        /// corner and leaves the rest transparent.
        /// </summary>
        public static Image GetMaterialImage(IDMMaterial idmMaterial, int scaleFactor, Size size, string databaseID)
        {
            Bitmap materialImage = new Bitmap(size.Width, size.Height);
            Graphics graphics = Graphics.FromImage(materialImage);
            Brush brush;
            Pen pen;

            if (!string.IsNullOrEmpty(idmMaterial.TextureFileName))
            {
                Image image;
                // Textures are read from the images folder of this database under the Drametro
                // database path, not the sanitary database path.
                var texturefilePath = Path.Combine(Priteza.Framework.Get.PritezaSettings.DrametroDatabasePath, databaseID, "images", idmMaterial.TextureFileName);
                if (File.Exists(texturefilePath))
                {
                    image = GetCroppedImage(idmMaterial, texturefilePath);
                }
                else
                {
                    // A missing texture file is shown as the skin's "not available" image.
                    image = Priteza.Framework.Get.SkinManager.GetImageById("\\NA_big.jpg");
                }
                // The texture is fitted to the painted area, so one tile of the texture brush
                // covers the whole swatch.
                image = ImageUtil.FitImageToScale(image, new Size(size.Width / scaleFactor, size.Height / scaleFactor));
                brush = new TextureBrush(image);
                image.Dispose();
            }
            else if (!idmMaterial.Color.IsEmpty)
            {
                // Only the R, G and B channels are copied, so the swatch is always opaque.
                brush = new SolidBrush(Color.FromArgb(idmMaterial.Color.R, idmMaterial.Color.G, idmMaterial.Color.B));
            }
            else
            {
                brush = new SolidBrush(Color.Gray);
            }
            pen = new Pen(Color.Black, 2);
            graphics.FillRectangle(brush, 0, 0, size.Width / scaleFactor, size.Height / scaleFactor);
            graphics.DrawRectangle(pen, 0, 0, size.Width / scaleFactor, size.Height / scaleFactor);
            pen.Dispose();
            brush.Dispose();
            graphics.Dispose();

            return materialImage;
        }

        /// <summary>
        /// Loads a texture and returns a square crop from its top-left corner, or a resize to
        /// 1000x1000 for niche textures. The result is cached by file path, and later calls return
        /// the same bitmap object without reading the file.
        /// </summary>
        public static Image GetCroppedImage(IDMMaterial idmMaterial, string filePath)
        {
            if (CacheCroppedImages.ContainsKey(filePath))
            {
                return CacheCroppedImages[filePath];
            }
            Bitmap sourceBmp = new Bitmap(filePath);
            // The side of the square is the longer image side, divided by 3.5 above 3424, by 3
            // above 2224, or by 2 above 1024, then capped by the shorter side. For example,
            // 4000x3000 gives 4000/3.5 = 1142, and 1500x800 gives 750. 2000x600 gives 1000, which
            // is capped to 600.
            int width = Math.Max(sourceBmp.Width, sourceBmp.Height);
            int height = Math.Min(sourceBmp.Width, sourceBmp.Height);
            int squaresize = width;
            if (width > 3424)
            {
                squaresize = (int)(squaresize / 3.5);
            }
            else if (width > 2224)
            {
                squaresize = squaresize / 3;
            }
            else if (width > 1024)
            {
                squaresize = squaresize / 2;
            }
            if (squaresize > height)
            {
                squaresize = height;
            }

            int placeX = squaresize;
            int placeY = squaresize;


            Bitmap newBitmap = new Bitmap(placeX, placeY);
            // Niche textures are identified by the file name without its extension. For them the
            // whole source is resized instead of cropped, and the square bitmap created above is
            // replaced.
            if (IDMMaterial.IsNicheTexture(Path.GetFileNameWithoutExtension(filePath)))
            {
                newBitmap = ImageUtil.ResizeImage(sourceBmp, new Size(1000, 1000), true);
            }
            else
            {
                // Copying the source resolution keeps the DrawImage call from rescaling the crop
                // because of a DPI mismatch.
                newBitmap.SetResolution(sourceBmp.HorizontalResolution, sourceBmp.VerticalResolution);
                using (var graphics = Graphics.FromImage(newBitmap))
                {
                    graphics.CompositingQuality = CompositingQuality.HighQuality;
                    graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                    graphics.DrawImage(sourceBmp, 0, 0, new Rectangle(0, 0, placeY, placeY), GraphicsUnit.Point);
                }
            }
            // Add throws on a duplicate key. The ContainsKey check at the top avoids that on this
            // path.
            CacheCroppedImages.Add(filePath, newBitmap);
            return newBitmap;
        }

        /// <summary>
        /// Deep-copies an object by a BinaryFormatter round trip through memory, using the Clone
        /// streaming context and the document serialization binder. The type and everything it
        /// references must be serializable.
        /// </summary>
        public static T SerializationClone<T>(T o)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                BinaryFormatter formatter = new BinaryFormatter
                {
                    Context = new System.Runtime.Serialization.StreamingContext(System.Runtime.Serialization.StreamingContextStates.Clone, new SerializationContext(null)),
                    Binder = new DocumentSerializationBinder()
                };
                formatter.Serialize(stream, o);
                // The stream must be rewound after writing, or Deserialize would start reading at
                // the end of the data.
                stream.Seek(0L, SeekOrigin.Begin);
                return (T)formatter.Deserialize(stream);
            }
        }

        /// <summary>
        /// Lazily loads the shared placeholder from the skin manager once. It hands out clones so
        /// that callers can dispose their copy without breaking the cached original.
        /// </summary>
        private static Image LanlaNoImage
        {
            get
            {
                if (NoImage == null)
                {
                    NoImage = Priteza.Framework.Get.SkinManager.GetImageById(@"\LanlaNo\Variations.png");
                }
                return NoImage.Clone() as Image;
            }
        }

        /// <summary>
        /// Decodes Base64 image data into a bitmap. Any failure, such as bad Base64 or data that is
        /// not an image, returns null.
        /// </summary>
        public static Image LoadImageFromBase64(string base64)
        {
            try
            {
                using (var ms =
                new MemoryStream(Convert.FromBase64String(base64)))
                {
                    using (var bitmap = (Bitmap)Image.FromStream(ms))
                    {
                        // Copies the decoded image into a new Bitmap so that it no longer depends
                        // on the memory stream, which GDI+ needs kept open for images created from
                        // a stream.
                        return new Bitmap(bitmap);
                    }
                }
            }
            catch
            {

            }

            return null;
        }
    }
}
