/*
 * Builds preview images for rooms, layouts and object sets, plus a small coloured bubble icon. A
 * SanitaryLayoutGraphic2D draws room and layout previews, and ImageUtil then fits them to the
 * requested size. Object-set thumbnails go through GetObjectSetThumbnail, which returns the set's
 * cached Image when present. Otherwise it asks BuildObjectSetThumbnail for a two-by-two grid of up
 * to four member thumbnails and stores the result back on the set. Null, empty or unusable sets
 * get the skin's NothingFound image instead.
 */
using System;
using System.Drawing;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Layouts;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Sanitary.Sets;
using Priteza.Framework.Util;
using Priteza.Framework.Document.Thumbnails;

namespace Priteza.Framework.Document
{
    public static class SaniFastThumbManager
    {
        /// <summary>
        /// A fresh renderer is made on each call. The float size is truncated to whole pixels for
        /// fitting, so 120.9 by 80.5 becomes 120 by 80.
        /// </summary>
        public static Image GenerateLayoutThumbnail(Room room, LayoutParameters layout, SizeF size)
        {
            var layoutGe = new SanitaryLayoutGraphic2D();
            var graphic = layoutGe.CreateLayoutPreview(room, layout, size);
            return ImageUtil.FitImageToScale(graphic, new Size((int)size.Width, (int)size.Height), Color.Empty, true);
        }

        /// <summary>
        /// Same path as the layout preview, but without layout parameters.
        /// </summary>
        public static Image GenerateRoomThumbnail(Room room, SizeF size)
        {
            var layoutGe = new SanitaryLayoutGraphic2D();
            var graphic = layoutGe.CreateRoomPreview(room, size);
            return ImageUtil.FitImageToScale(graphic, new Size((int)size.Width, (int)size.Height), Color.Empty, true);
        }

        //Generate thumbnail bubble color
        public static Image GetThumbnailBubbleColor(Color color, Color backColor, Size size)
        {
            // Composes three layers in order on a new bitmap: the whole area in backColor, an
            // ellipse in color, and the skin's bubble image drawn last over the same box, so it
            // sits on top of the ellipse.
            var mtImageWithAlpha = Get.SkinManager.GetImageById(@"Common\bubbleTr.png");

            var returnImage = new Bitmap(size.Width, size.Height);
            // The inset is 18% of the width, truncated, and it is used on both axes. For 50 by 40
            // it is 9, giving an ellipse box at (9,9) sized 32 by 22.
            var offsetAlpha = (int)(size.Width * 0.18f);

            using (var g = Graphics.FromImage(returnImage))
            {
                using (var bb = new SolidBrush(backColor))
                {
                    using (var ab = new SolidBrush(color))
                    {
                        g.FillRectangle(bb, 0, 0, size.Width, size.Height);
                        g.FillEllipse(ab, offsetAlpha, offsetAlpha, size.Width - 2 * offsetAlpha, size.Height - 2 * offsetAlpha);
                        g.DrawImage(mtImageWithAlpha, offsetAlpha, offsetAlpha, size.Width - 2 * offsetAlpha, size.Height - 2 * offsetAlpha);
                    }
                }
            }
            return returnImage;
        }

        public static Image GetObjectSetThumbnail(ObjectSet objectSet, Size size)
        {
            // The fallback is built on every call, before any test, even when the cached image is
            // returned.
            var nothingFoundImage = ImageUtil.FitImageToScale(Get.SkinManager.GetImageById(@"NothingFound.png"), size);

            if (objectSet == null)
                return nothingFoundImage;

            if (objectSet.GetObjectsNumber() == 0)
                return nothingFoundImage;

            // A cached image is returned as is, whatever size was asked for this time.
            if (objectSet.Image != null)
                return objectSet.Image;

            var objectSetImage = BuildObjectSetThumbnail(objectSet, size);
            // A null build result is not cached, so the next call tries to build again.
            if (objectSetImage == null)
                return nothingFoundImage;

            objectSet.Image = objectSetImage;
            return objectSetImage;
        }

        private static Image BuildObjectSetThumbnail(ObjectSet objectSet, Size size)
        {
            var nothingFoundImage = ImageUtil.FitImageToScale(Get.SkinManager.GetImageById(@"NothingFound.png"), size);

            if (objectSet == null)
                return nothingFoundImage;

            if (objectSet.GetObjectsNumber() == 0)
                return nothingFoundImage;

            // Members are picked in a fixed preference order for each set type, and only when
            // present and initialized. A set of any other type adds none and ends in the null
            // return below.
            var objectsToUse = new SanitaryCollection();

            if (objectSet is SanitarySet)
            {
                var set = (SanitarySet)objectSet;

                //Sanitary
                var toilet = set.GetObjectOfType(SanitarySubCategoryTypes.Toilet);
                var kitchen = set.GetObjectOfType(SanitarySubCategoryTypes.Kitchen);
                var lavatory = set.GetObjectOfType(SanitarySubCategoryTypes.Lavatory);
                var shower = set.GetObjectOfType(SanitarySubCategoryTypes.Shower);
                var washingMachine = set.GetObjectOfType(SanitarySubCategoryTypes.WashingMachine);
                var bidet = set.GetObjectOfType(SanitarySubCategoryTypes.Bidet);
                var bathtub = set.GetObjectOfType(SanitarySubCategoryTypes.BathTub);

                if (lavatory != null && lavatory.IsInitialized()) objectsToUse.Add(lavatory);
                if (toilet != null && toilet.IsInitialized()) objectsToUse.Add(toilet);
                if (shower != null && shower.IsInitialized()) objectsToUse.Add(shower);
                if (washingMachine != null && washingMachine.IsInitialized()) objectsToUse.Add(washingMachine);
                if (bidet != null && bidet.IsInitialized()) objectsToUse.Add(bidet);
                if (kitchen != null && kitchen.IsInitialized()) objectsToUse.Add(kitchen);
                if (bathtub != null && bathtub.IsInitialized()) objectsToUse.Add(bathtub);
            }
            else if (objectSet is ArmatureSet)
            {
                var set = (ArmatureSet)objectSet;

                var faucet = set.GetObjectOfType(SanitarySubCategoryTypes.Faucet);
                var towelWarmer = set.GetObjectOfType(SanitarySubCategoryTypes.TowelWarmer);
                var handShower = set.GetObjectOfType(SanitarySubCategoryTypes.HandShower);
                var accessoryShower = set.GetObjectOfType(SanitarySubCategoryTypes.AccessoryShower);

                if (faucet != null && faucet.IsInitialized()) objectsToUse.Add(faucet);
                if (towelWarmer != null && towelWarmer.IsInitialized()) objectsToUse.Add(towelWarmer);
                if (handShower != null && handShower.IsInitialized()) objectsToUse.Add(handShower);
                if (accessoryShower != null && accessoryShower.IsInitialized()) objectsToUse.Add(accessoryShower);
            }

            var objectSetImage = new Bitmap(size.Width, size.Height);

            using (var g = Graphics.FromImage(objectSetImage))
            {
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.Bilinear;

                // Null is returned here, so the caller shows the fallback without caching it, even
                // though a bitmap was already allocated for the grid.
                if (objectsToUse.Count == 0)
                    return null;

                // The index wraps to 0 after each pick, so fewer than four members repeat to fill
                // the four slots. With members A and B the slots get A, B, A, B; with A, B and C
                // they get A, B, C, A.
                int i = 0;

                var imageFileName1 = objectsToUse[i].ThumbnailFileName;
                if (++i >= objectsToUse.Count)
                    i = 0;

                var imageFileName2 = objectsToUse[i].ThumbnailFileName;
                if (++i >= objectsToUse.Count)
                    i = 0;

                var imageFileName3 = objectsToUse[i].ThumbnailFileName;
                if (++i >= objectsToUse.Count)
                    i = 0;

                var imageFileName4 = objectsToUse[i].ThumbnailFileName;

                // Each decoded thumbnail is disposed once the grid is drawn; only the composed
                // bitmap is returned.
                using (var image1 = ImageUtil.DecodeVsJpeg(imageFileName1, true))
                {
                    using (var image2 = ImageUtil.DecodeVsJpeg(imageFileName2, true))
                    {
                        using (var image3 = ImageUtil.DecodeVsJpeg(imageFileName3, true))
                        {
                            using (var image4 = ImageUtil.DecodeVsJpeg(imageFileName4, true))
                            {
                                // Quadrants are filled left to right, then top to bottom, each
                                // half the size by integer division. For 100 by 80, every tile is
                                // 50 by 40.
                                g.DrawImage(image1, 0, 0, size.Width / 2, size.Height / 2);
                                g.DrawImage(image2, size.Width / 2, 0, size.Width / 2, size.Height / 2);
                                g.DrawImage(image3, 0, size.Height / 2, size.Width / 2, size.Height / 2);
                                g.DrawImage(image4, size.Width / 2, size.Height / 2, size.Width / 2, size.Height / 2);
                            }
                        }
                    }
                }
            }
            return objectSetImage;
        }

    }
}
