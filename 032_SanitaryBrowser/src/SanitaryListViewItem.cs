/*
 * Represents one product tile in an image list view. When the ShowSaniInfoSymbols module setting
 * is on, it returns a copy of the base image with a row of feature icons drawn along the bottom
 * edge. In integration tool mode or developer mode, it also draws letter flags and a mounting
 * height label along the top edge. Callers set the boolean flags and counts before the image is
 * requested. Icon images are loaded on first use; the connector icons are held in static fields
 * shared by all items, and the modify icon is held per item.
 */
using static Priteza.Framework.Get;
using System;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Util;
using Priteza.Framework.Document;
using Priteza.ElneNo;

namespace SanitaryBrowser
{
    public class SanitaryListViewItem : ImageListViewItem
    {
        public bool HasPinConnection { get; set; }

        public bool HasWaterHotInConnection { get; set; }

        public bool HasWaterColdInConnection { get; set; }

        public bool HasWaterOutConnection { get; set; }
        public bool HasSocketConnection { get; set; }
        public bool IsNormalsRebuildObject { get; set; }
        public bool IsFlipNormalsAndFaces { get; set; }
        public bool AllowDoubleSideObject { get; set; }
        public bool HasSnappingPoint { get; set; }
        public int CountVariations { get; set; }
        public int CountSizeVariations { get; set; }

        /// <summary>
        /// imageSize is the nominal tile size. AddInfoSymbols compares it with the real image width
        /// to scale icons and text.
        /// </summary>
        public SanitaryListViewItem(string text, string imageFileName , Size imageSize)
        {
            Text = text;
            m_imageFileName = imageFileName;
            this.imageSize = imageSize;
        }

        /// <summary>
        /// imageSize is not copied here, so an item built this way keeps the default Size.
        /// </summary>
        public SanitaryListViewItem(ImageListViewItem imageItemListBoxItem)
        {
            Text = imageItemListBoxItem.Text;
            m_imageFileName = imageItemListBoxItem.ImageFileName;
            m_name = imageItemListBoxItem.Name;
            m_tag2 = imageItemListBoxItem.Tag2;
        }

        /// <summary>
        /// Loaded from the skin manager on the first AddInfoSymbols call of any item and then
        /// shared by all items.
        /// </summary>
        private static Image pinIcon = null;
        private static Image socketIcon = null;
        private static Image waterColdInIcon = null;
        private static Image waterHotInIcon = null;
        private static Image waterOutIcon = null;
        private static Image snappingPointIcon = null;
        private Size imageSize ;

        public bool IntegrationToolMode { get; internal set; }

        /// <summary>
        /// Returns null when the base item has no image. Otherwise a decorated copy is returned
        /// only while ShowSaniInfoSymbols is set.
        /// </summary>
        public override Image GetImage()
        {
            Image img = base.GetImage();
            if (img == null)
                return null;
         
            if (ModuleProperties.Instance.ShowSaniInfoSymbols)
            {
                return AddInfoSymbols(img);
            }
           
            return img;
        }

        private Image modifyIcon = null;
        /// <summary>
        /// If SkinManager is null, the null-conditional chain yields null without calling ToBitmap.
        /// The field then stays null and the load is tried again on the next read.
        /// </summary>
        private Image ModifyIcon
        {
            get
            {
                if (modifyIcon == null)
                {
                    modifyIcon = Priteza.Framework.Get.SkinManager?.GetIconById("Modifiers\\Modify.ico", 16).ToBitmap();
                }
                return modifyIcon;
            }
        }

       

        private Image AddInfoSymbols(Image bmp)
        {
            // Ratio of real to nominal width. A 200-pixel image for a 100-pixel tile gives 2.0,
            // which doubles the DPI-compensated 16-pixel icon size.
            double zoomfactor = (double) bmp.Width / (double) imageSize.Width;
            int symbolSize = (int) ((DpiCompensateHelper.CompensateDpi(16)) * zoomfactor) ;

            int extraHeigt = 0;
            if (imageSize.Height > imageSize.Width)
            {
                // For a tile taller than wide, the difference is added below the picture, scaled
                // by the zoom. A 100×130 tile at zoom 2 adds 60 pixels, so the icons sit under the
                // image instead of over it.
                extraHeigt = (int)((imageSize.Height - imageSize.Width) * zoomfactor);
            }

            Image newBmp = new Bitmap(bmp.Width, bmp.Height + extraHeigt);
            using (Graphics graphics = Graphics.FromImage(newBmp))
            {
                graphics.DrawImage(bmp, 0, 0);
                if (pinIcon == null)
                {
                    pinIcon = Priteza.Framework.Get.SkinManager.GetImageById("SanitaryIntegrationTool\\Connector pin icon.png");
                }
                if (socketIcon == null)
                {
                    socketIcon = Priteza.Framework.Get.SkinManager.GetImageById("SanitaryIntegrationTool\\Connector socket icon.png");
                }
                if (waterColdInIcon == null)
                {
                    waterColdInIcon = Priteza.Framework.Get.SkinManager.GetImageById("SanitaryIntegrationTool\\Water cold in.png");
                }
                if (waterHotInIcon == null)
                {
                    waterHotInIcon = Priteza.Framework.Get.SkinManager.GetImageById("SanitaryIntegrationTool\\Water hot in.png");
                }
                if (waterOutIcon == null)
                {
                    waterOutIcon = Priteza.Framework.Get.SkinManager.GetImageById("SanitaryIntegrationTool\\Water out.png");
                }
                if (snappingPointIcon == null)
                {
                    snappingPointIcon = Priteza.Framework.Get.SkinManager.GetImageById("SanitaryIntegrationTool\\SnappingPoint.png");
                }
                // Icons go left to right along the bottom in a fixed order. Only set flags take a
                // slot, so later icons shift left when earlier flags are off.
                int symbolX = 0;
                if (HasPinConnection)
                {
                    graphics.DrawImage(pinIcon, symbolX, newBmp.Height - symbolSize, symbolSize, symbolSize);
                    symbolX += symbolSize;
                }
                if (HasSocketConnection)
                {
                    graphics.DrawImage(socketIcon, symbolX, newBmp.Height - symbolSize, symbolSize, symbolSize);
                    symbolX += symbolSize;
                }
                if (HasWaterColdInConnection)
                {
                    graphics.DrawImage(waterColdInIcon, symbolX, newBmp.Height - symbolSize, symbolSize, symbolSize);
                    symbolX += symbolSize;
                }
                if (HasWaterHotInConnection)
                {
                    graphics.DrawImage(waterHotInIcon, symbolX, newBmp.Height - symbolSize, symbolSize, symbolSize);
                    symbolX += symbolSize;
                }
                if (HasWaterOutConnection)
                {
                    graphics.DrawImage(waterOutIcon, symbolX, newBmp.Height - symbolSize, symbolSize, symbolSize);
                    symbolX += symbolSize;
                }
                if (HasSnappingPoint)
                {
                    graphics.DrawImage(snappingPointIcon, symbolX, newBmp.Height - symbolSize, symbolSize, symbolSize);
                    symbolX += symbolSize;
                }
                if (CountSizeVariations > 0)
                {
                    graphics.DrawImage(ModifyIcon, symbolX, newBmp.Height - symbolSize, symbolSize, symbolSize);
                    symbolX += symbolSize;
                }
                if (CountVariations > 0)
                {
                    graphics.DrawImage(ImageListViewItemTileResources.MT_Image, symbolX, newBmp.Height - symbolSize, symbolSize, symbolSize);
                    symbolX += symbolSize;
                    SolidBrush solidBrush = new SolidBrush(ColorSchema.FontColor);
                    // The count is drawn as text right after the variations icon. The font size is
                    // 9 × zoom truncated to an integer, so zoom 1.5 gives 13.
                    graphics.DrawString(CountVariations.ToString(), new Font("Arial", (float)(int)(9.0* zoomfactor)), solidBrush, (float)symbolX, (float)(newBmp.Height - symbolSize));
                }
                if (IntegrationToolMode || PritezaSettings.CurrentUserSettings.DevelopersMode )
                {
                    // The top row starts again from the left edge.
                    symbolX = 0;
                    if (IsNormalsRebuildObject)
                    {
                        graphics.DrawString("R", new Font("Arial", (float)(int)(9.0 * zoomfactor)), new SolidBrush(Color.Black), (float)symbolX, 0f);
                        symbolX += symbolSize;
                    }
                    if (IsFlipNormalsAndFaces)
                    {
                        graphics.DrawString("F", new Font("Arial", (float)(int)(9.0 * zoomfactor)), new SolidBrush(Color.Black), (float)symbolX, 0f);
                        symbolX += symbolSize;
                    }
                    if (AllowDoubleSideObject)
                    {
                        graphics.DrawString("D", new Font("Arial", (float)(int)(9.0 * zoomfactor)), new SolidBrush(Color.Black), (float)(symbolX * 2), 0f);
                        symbolX += symbolSize;
                    }
                    ISanitary sanitary = base.Tag as ISanitary;
                    // The height label is skipped for VIWIN objects and when Tag does not hold an
                    // ISanitary.
                    if (sanitary != null && sanitary.DatabaseType != SanitaryDatabaseTypes.VIWIN)
                    {
                        int mountingHeight = (int)sanitary.GetDefaultMountingHeight(sanitary.Height);
                        // T is the mounting height plus the object height, and B is the mounting
                        // height, each divided by 10 and rounded to one decimal. Mounting 850 with
                        // Height 200 gives "T:105 B:85".
                        string heightLabel = "T:" + Math.Round((double)(mountingHeight + sanitary.Height) / 10.0, 1);
                        heightLabel = heightLabel + " B:" + Math.Round((double)mountingHeight / 10.0, 1);
                        if (!string.IsNullOrEmpty(heightLabel))
                        {
                            graphics.DrawString(heightLabel, new Font("Arial", (float)(int)(9.0*zoomfactor)), new SolidBrush(Color.Black), (float)symbolX, 0f);
                        }
                    }
                }
            }
            // A new bitmap is created on every call and handed to the caller.
            return newBmp;
        }
    }
}
