/*
 * Renders a preview image for a tile set and caches it on disk. TileSetThumbnail loads the set's
 * tiles for one destination into several collections. It picks up to six images from them: main,
 * wall, floor, edge and two corners. GetImage stacks these images diagonally with translucent
 * shadows on a canvas sized from the main image, then scales the result to fit the requested size.
 * TileSetThumbnailManager wraps this with a file cache keyed by tile set ID, destination and size,
 * adds an optional destination badge, and falls back to a "NothingFound" skin image.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;

namespace Priteza.Framework.DB.Tile.Tools
{
    /// <summary>
    /// Builds one composite thumbnail; the tile collections are filled once in the constructor and
    /// read by GetImage.
    /// </summary>
    public class TileSetThumbnail
    {
        Datamodel.Tiles.TileSet tileSet;

        /// <summary>
        /// Destination is set before FillTileCollections runs, because every GetTiles query filters
        /// by it.
        /// </summary>
        public TileSetThumbnail(Priteza.Datamodel.Tiles.TileSet tset, Priteza.Datamodel.Tiles.Destinations dest)
        {
            tileSet = tset;
            Destination = dest;

            FillTileCollections();
        }

        private Priteza.Datamodel.Tiles.TileSet TSet
        {
            get { return tileSet; }
        }

        Datamodel.Tiles.Destinations destination;
        public Datamodel.Tiles.Destinations Destination
        {
            get { return destination; }
            set { destination = value; }
        }

        /// <summary>
        /// The canvas is built from the main image: inc is a third of its width, and each extra
        /// wall or floor layer shifts later layers by inc on both axes. For a 300x300 main image
        /// with wall, floor and a 50-high corner1, nbImages is 3 and inc is 100. The canvas is then
        /// 506x556, with floor at (6,6), wall at (106,106), main at (206,206) and corner1 at
        /// (106,506).
        /// </summary>
        public Image GetImage(Size size)
        {
            Image wallImage = Get_wallImage();
            Image floorImage = Get_floorImage();
            Image edgeImage = Get_edgeImage();
            Image corner1Image = Get_corner1Image();
            Image corner2Image = Get_corner2Image();
            Image mainImage = Get_mainImage();

            // When the set has no stair tiles, the layers shift by one: the wall tile becomes the
            // main image, the second wall tile becomes the wall layer, and the third becomes the
            // floor layer only if there are more than two wall tiles.
            if (stairs != null && stairs.Count == 0)
            {
                mainImage = wallImage;
                if (floorImage != null)
                {
                    wallImage = floorImage;
                }
                if (walls.Count > 2)
                {
                    floorImage = edgeImage;
                }
                else
                {
                    floorImage = null;
                }
            }

            // A null main image means no thumbnail; the manager then substitutes the
            // "NothingFound" image.
            if (mainImage == null) { return null; }

            int spacing = 6;
            int nbImages = 1;

            if(wallImage != null) { nbImages++; }
            if(floorImage != null) { nbImages++; }


            int width = 0;
            int height = 0;
            int inc = mainImage.Width / 3;

            width = (nbImages - 1) * inc + mainImage.Width;


            //get image height
            if (corner1Image != null)
            {
                // Corner1 sits below the main image, so its height adds to the canvas height.
                height = (nbImages - 1) * inc + mainImage.Height + corner1Image.Height;
            }
            else
            {
                height = (nbImages - 1) * inc + mainImage.Height;
            }


            // The extra spacing makes room for the shadows drawn up and left of each image.
            width += spacing;
            height += spacing;

            //all image start X and Y positions
            int img2Startx = spacing;
            int img2Starty = spacing;
            int img3Startx = spacing;
            int img3Starty = spacing;
            int img5Startx = spacing;
            int img5Starty = spacing;
            int img6Startx = spacing;
            int img6Starty = spacing;
            int img7Startx = spacing;
            int img7Starty = spacing;


            // Corner offsets: with two layers, corner1 moves 2/3·inc and corner2 1/3·inc right;
            // with three layers, they move inc and inc/2.
            if (nbImages == 2)
            {
                img6Startx += 2 * inc / 3;
                img7Startx += inc / 3;
            }
            else if (nbImages == 3)
            {
                img6Startx += inc;
                img7Startx += inc / 2;
            }

            // Each present background layer pushes the main image and both corners down by inc;
            // only the floor layer also moves the wall layer.
            if (wallImage != null)
            {
                img5Startx += inc;
                img5Starty += inc;
                img6Starty += inc;
                img7Starty += inc;
            }

            if (floorImage != null)
            {
                img2Startx += inc;
                img2Starty += inc;
                img5Startx += inc;
                img5Starty += inc;
                img6Starty += inc;
                img7Starty += inc;
            }


            if (corner1Image != null)
            {
                img6Starty += mainImage.Height;
            }

            // Corner2 is bottom-aligned with the main image's bottom edge, offset by its own
            // height.
            if (corner2Image != null)
            {
                img7Starty += mainImage.Height - corner2Image.Height;
            }


            // The canvas is filled with BackColor first, which is Transparent unless the caller
            // changes it.
            Image im = new Bitmap(width, height);
            Graphics g = Graphics.FromImage(im);
            SolidBrush sb = new SolidBrush(BackColor);
            g.FillRectangle(sb, new Rectangle(0, 0, width, height));
            sb.Dispose();
            // Two white fills, at alpha 50 and 100, offset by the full and the half spacing, form
            // a soft shadow. They are drawn only behind images without transparency, where the
            // shadow would otherwise show through.
            SolidBrush tranSb = new SolidBrush(Color.FromArgb(50, 255, 255, 255));
            SolidBrush tranSb2 = new SolidBrush(Color.FromArgb(100, 255, 255, 255));

            // Images are painted back to front (floor, corner2, wall, main, corner1), so later
            // ones overlap earlier ones.
            if (floorImage != null)
            {
                Rectangle floorRect = new Rectangle(img3Startx, img3Starty, floorImage.Width, floorImage.Height);
                if (!HasTransparency(floorImage))
                {
                    g.FillRectangle(tranSb, floorRect.X - spacing, floorRect.Y - spacing, floorRect.Width,
                                    floorRect.Height);
                    g.FillRectangle(tranSb2, floorRect.X - spacing / 2, floorRect.Y - spacing / 2, floorRect.Width,
                                    floorRect.Height);
                }
                g.DrawImage(floorImage, floorRect);
            }

            if (corner2Image != null)
            {
                Rectangle crnrrect2 = new Rectangle(img7Startx, img7Starty, corner2Image.Width, corner2Image.Height);

                if (!HasTransparency(corner2Image))
                {
                    g.FillRectangle(tranSb, crnrrect2.X - spacing, crnrrect2.Y - spacing, crnrrect2.Width,
                                    crnrrect2.Height);
                    g.FillRectangle(tranSb2, crnrrect2.X - spacing / 2, crnrrect2.Y - spacing / 2, crnrrect2.Width,
                                    crnrrect2.Height);
                }
                g.DrawImage(corner2Image, crnrrect2);
            }

            if (wallImage != null)
            {

                Rectangle wallrect = new Rectangle(img2Startx, img2Starty, wallImage.Width, wallImage.Height);
                if (!HasTransparency(wallImage))
                {
                    g.FillRectangle(tranSb, wallrect.X - spacing, wallrect.Y - spacing, wallrect.Width,
                                    wallrect.Height);
                    g.FillRectangle(tranSb2, wallrect.X - spacing / 2, wallrect.Y - spacing / 2, wallrect.Width,
                                    wallrect.Height);
                }

                g.DrawImage(wallImage, wallrect);

            }

            Rectangle mainRect = new Rectangle(img5Startx, img5Starty, mainImage.Width, mainImage.Height);
            if (!HasTransparency(mainImage))
            {
                g.FillRectangle(tranSb, mainRect.X - spacing, mainRect.Y - spacing, mainRect.Width,
                                mainRect.Height);
                g.FillRectangle(tranSb2, mainRect.X - spacing / 2, mainRect.Y - spacing / 2, mainRect.Width,
                                mainRect.Height);
            }
            g.DrawImage(mainImage, mainRect);


            if (corner1Image != null)
            {
                Rectangle crnrrect = new Rectangle(img6Startx, img6Starty, corner1Image.Width, corner1Image.Height);

                if (!HasTransparency(corner1Image))
                {
                    g.FillRectangle(tranSb, crnrrect.X - spacing, crnrrect.Y - spacing, crnrrect.Width,
                                    crnrrect.Height);
                    g.FillRectangle(tranSb2, crnrrect.X - spacing / 2, crnrrect.Y - spacing / 2, crnrrect.Width,
                                    crnrrect.Height);
                }
                g.DrawImage(corner1Image, crnrrect);
            }
            tranSb.Dispose();
            tranSb2.Dispose();
            g.Dispose();




            // The composite is letterboxed into size while keeping its aspect ratio. For 506x556
            // into 100x100, the predicted sizes are height 109 and width 91. Height is capped at
            // 100, so the image is drawn as 91x100 at (4,0).
            int outWidth = size.Width;
            int outHeight = size.Height;
            Bitmap outImg = new Bitmap(outWidth, outHeight);
            Graphics outGraph = Graphics.FromImage(outImg);

            int predictedNewHeight = (outWidth * im.Height) / im.Width;
            int predictedNewWidth = (outHeight * im.Width) / im.Height;

            //if predicted width is > than maximum outWidth then use height.
            //otherwise use width
            Rectangle rectan = new Rectangle(((predictedNewWidth > outWidth) ? 0 : ((outWidth - predictedNewWidth) / 2)),
                                             ((predictedNewHeight > outHeight) ? 0 : ((outHeight - predictedNewHeight) / 2)),
                                             ((predictedNewWidth > outWidth) ? outWidth : predictedNewWidth),
                                             ((predictedNewHeight > outHeight) ? outHeight : predictedNewHeight));
            outGraph.DrawImage(im, rectan);
            // The intermediate canvas is disposed; the caller owns the returned outImg.
            im.Dispose();
            outGraph.Dispose();
            return outImg;
        }

        /// <summary>
        /// walls and floors are both filled from the UNI query; edges holds EDG tiles followed by
        /// ECK tiles.
        /// </summary>
        Priteza.Datamodel.Tiles.TileCollection walls, edges, stairs, floors;

        public Color BackColor { get; set; } = Color.Transparent;

        /// <summary>
        /// Returns false if any query throws, leaving the later collections null; the Get_ methods
        /// guard against null collections.
        /// </summary>
        bool FillTileCollections()
        {
            try
            {
                // An empty tile list is first populated through TilesetManager so that GetTiles
                // has data.
                if (TSet.Tiles == null || TSet.Tiles.Count == 0)
                {
                    Priteza.Framework.Document.Selectors.TilesetManager.Instance.UpdateTileCollection(tileSet);
                }
                walls = TSet.GetTiles(Datamodel.Tiles.TileTypes.UNI, Destination).Tiles;
                edges = TSet.GetTiles(Datamodel.Tiles.TileTypes.EDG, Destination).Tiles;
                stairs = TSet.GetTiles(Datamodel.Tiles.TileTypes.SOK, Destination).Tiles;
                floors = TSet.GetTiles(Datamodel.Tiles.TileTypes.UNI, Destination).Tiles;
                //use also the wall corner for the corner tiles..
                edges.AddRange(TSet.GetTiles(Datamodel.Tiles.TileTypes.ECK, Destination).Tiles);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Uses the first wall tile's image, or the first stair tile's image if there are no wall
        /// tiles; returns null on failure.
        /// </summary>
        Image Get_wallImage()
        {
            if (walls == null || walls.Count == 0)
            {
                try
                {
                    if (stairs.Count > 0)
                    {
                        return Priteza.Framework.Document.TileImageManager.GetTileImage(stairs[0], true);
                    }
                }
                catch (Exception)
                { return null; }
                return null;
            }

            try
            {
                return Priteza.Framework.Document.TileImageManager.GetTileImage(walls[0], true);
            }
            catch (Exception)
            {
                return null;
            }

        }

        /// <summary>
        /// The second wall tile's image; it falls back to the wall image if that image is null or
        /// throws, and is null with fewer than two wall tiles.
        /// </summary>
        Image Get_floorImage()
        {
            if ((walls == null) || (walls.Count < 2)) { return null; }

            if (walls.Count > 1)
            {
                try
                {
                    Image img = Priteza.Framework.Document.TileImageManager.GetTileImage(walls[1], true);
                    if (img != null)
                    {
                        return img;
                    }
                }
                catch (Exception) { }
            }
            return Get_wallImage();
        }

        /// <summary>
        /// The third wall tile's image when there are more than two wall tiles, otherwise or on
        /// failure the wall image.
        /// </summary>
        Image Get_edgeImage()
        {
            if (walls == null) { return null; }

            if (walls.Count > 2)
            {

                try
                {
                    Image img = Priteza.Framework.Document.TileImageManager.GetTileImage(walls[2], true);
                    if (img != null)
                    {
                        return img;
                    }

                }
                catch (Exception)
                {
                    return Get_wallImage();
                }
            }

            return Get_wallImage();
        }
        /// <summary>
        /// The first edge tile's image, which is EDG before ECK because of the collection's order;
        /// null when there are no edges.
        /// </summary>
        Image Get_corner1Image()
        {
            if (edges == null) { return null; }
            if (edges.Count > 0)
            {
                Image img;
                try
                {
                    img = Priteza.Framework.Document.TileImageManager.GetTileImage(edges[0], true);

                }
                catch (Exception)
                {
                    img = null;
                }
                return img;
            }
            return null;
        }

        /// <summary>
        /// The second edge tile's image, or null when there are fewer than two edges or loading
        /// fails.
        /// </summary>
        Image Get_corner2Image()
        {
            if (edges == null) { return null; }
            if (edges.Count > 1)
            {
                Image img;
                try
                {
                    img = Priteza.Framework.Document.TileImageManager.GetTileImage(edges[1], true);

                }
                catch (Exception)
                {
                    img = null;
                }
                return img;
            }
            return null;
        }

        /// <summary>
        /// The first stair tile's image; with no stairs or on failure it falls back to the wall
        /// image.
        /// </summary>
        Image Get_mainImage()
        {
            if (stairs == null) { return null; }
            if (stairs.Count > 0)
            {
                try
                {
                    if (stairs.Count > 0)
                    {
                        return Priteza.Framework.Document.TileImageManager.GetTileImage(stairs[0], true);
                    }
                    else if (floors.Count > 0)
                    {
                        return Priteza.Framework.Document.TileImageManager.GetTileImage(floors[0], true);
                    }
                }
                catch (Exception)
                {
                    return Get_wallImage();
                }
            }
            return Get_wallImage();
        }


        /// <summary>
        /// Returns false for images without an alpha flag, and for indexed images whose palette
        /// entries are all opaque. Otherwise it samples the alpha of only three pixels: top-left,
        /// top-right and bottom-right. Any of them below 255 gives true.
        /// </summary>
        public static bool HasTransparency(Image image)
        {
            //Alpha channel not supported
            if ((image.Flags & (int)ImageFlags.HasAlpha) == 0)
                return false;


            //Make sure there is real Transparency
            if ((image.PixelFormat & PixelFormat.Indexed) != 0)
            {
                // If they are actually Indexed, check for any transparent entries.
                if (image.Palette.Entries.All(a => a.A == 255))
                {
                    return false;
                }
            }

            //compare the pixels - slow
            using (Bitmap aux = new Bitmap(image))
            {
                // Locking as Format32bppArgb gives 4 bytes per pixel in B,G,R,A order, so every
                // fourth byte is alpha.
                BitmapData data = aux.LockBits(new Rectangle(0, 0, aux.Width, aux.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                int bytes = aux.Height * data.Stride;
                byte[] pts = new byte[bytes];
                System.Runtime.InteropServices.Marshal.Copy(data.Scan0, pts, 0, bytes);
                aux.UnlockBits(data);
                // Indexes 3, width·4−1 and width·height·4−1 are the alpha bytes of those three
                // pixels, assuming the stride equals width·4.
                if (pts[3] != 255) return true;
                if (pts[(aux.Width * 4) - 1] != 255) return true;
                if (pts[(aux.Width * aux.Height * 4) - 1] != 255) return true;
            }
            return false;

        }
    }

    /// <summary>
    /// Static cache and badge logic around TileSetThumbnail; badge images are loaded once from the
    /// skin and reloaded when null.
    /// </summary>
    public class TileSetThumbnailManager
    {
        static Image rkImage = Get.SkinManager.GetImageById("TileDBBrowser\\Destinations\\wall.png");
        static Image wrkImage = Get.SkinManager.GetImageById("TileDBBrowser\\Destinations\\wallfloor.png");
        static Image frkImage = Get.SkinManager.GetImageById("TileDBBrowser\\Destinations\\floor.png");
        static Image srkImage = Get.SkinManager.GetImageById("TileDBBrowser\\Destinations\\stairs.png");


        /// <summary>
        /// Cached files go to
        /// ThumbsDirectoryPath\TileSets\&lt;id&gt;_&lt;hash&gt;_&lt;W&gt;x&lt;H&gt;.jpg, e.g.
        /// "42_wf_100x80.jpg" for WallFloor at 100x80.
        /// </summary>
        const string imageIds = "\\TileSets\\";

        /// <summary>
        /// Destinations outside the listed cases yield "", so the file name keeps two underscores
        /// with nothing between them.
        /// </summary>
        static string GetHashString(Priteza.Datamodel.Tiles.Destinations dest)
        {
            string hash = "";
            switch (dest)
            {
                case Datamodel.Tiles.Destinations.Wall:
                    hash = "w";
                    break;
                case Datamodel.Tiles.Destinations.Floor:
                    hash = "f";
                    break;
                case Datamodel.Tiles.Destinations.WallFloor:
                    hash = "wf";
                    break;
                case Datamodel.Tiles.Destinations.Stairs:
                    hash = "s";
                    break;
                case Datamodel.Tiles.Destinations.Edge:
                    hash = "e";
                    break;
                case Datamodel.Tiles.Destinations.Ceiling:
                    hash = "c";
                    break;
                default:
                    break;
            }
            return hash;
        }

        /// <summary>
        /// Defaults to WallFloor with no cache and no badge.
        /// </summary>
        public static Image GetThumbnail(Priteza.Datamodel.Tiles.TileSet tileSet, Size size)
        {
            return GetThumbnail(tileSet, Datamodel.Tiles.Destinations.WallFloor, size, false);
        }

        public static Image GetThumbnail(Priteza.Datamodel.Tiles.TileSet tileSet, Size size, bool useCache)
        {
            return GetThumbnail(tileSet, Datamodel.Tiles.Destinations.WallFloor, size, useCache);
        }

        /// <summary>
        /// Passes useCache as false, so this overload always renders a fresh thumbnail.
        /// </summary>
        public static Image GetThumbnail(Priteza.Datamodel.Tiles.TileSet tileSet,
                                         Priteza.Datamodel.Tiles.Destinations dest,
                                         Size size, bool drawEditionalImage = false)
        {
            return GetThumbnail(tileSet, dest, size, false, drawEditionalImage);
        }

        public static Image GetThumbnail(Priteza.Datamodel.Tiles.TileSet tileSet,
                                         Priteza.Datamodel.Tiles.Destinations dest,
                                         Size size, bool useCache, bool drawEditionalImage = false)
        {
            Image ret = null;

            // Only original tile sets with caching requested use the disk cache; everything else
            // is rendered each time.
            if (!tileSet.IsOriginal || (!useCache))
            {

                ret = GetTileSetThumb(tileSet, dest, size);
            }
            else
            {
                string hash = GetHashString(dest);

                string pathToImage = Priteza.Framework.Settings.AllUsersDataPaths.ThumbsDirectoryPath + imageIds + tileSet.TileSetID + "_" + hash + "_" +
                              size.Width + "x" + size.Height + ".jpg";

                // An unreadable cached file leaves ret null, which ends in the "NothingFound"
                // image rather than a re-render.
                if (System.IO.File.Exists(pathToImage))
                {
                    try
                    {
                        ret = Image.FromFile(pathToImage);
                    }
                    catch (Exception)
                    {
                    }
                }
                else
                {
                    // A fresh render is saved before the badge is drawn, so the cached file never
                    // contains the badge.
                    ret = GetTileSetThumb(tileSet, dest, size);
                    if (ret != null)
                    {
                        try
                        {
                            ret.Save(pathToImage);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }

            }

            // The badge is painted onto the returned image itself, which includes an image just
            // loaded from cache.
            if (ret != null & drawEditionalImage)
            {
                DrawDestinationImage(ret, dest, size);
            }

            if (ret == null)
            {
                ret = Get.SkinManager.GetImageById("NothingFound.png");

            }
            return ret;
        }

        /// <summary>
        /// Draws a 20x20 destination icon at the top-right corner of the image. Edge, Ceiling and
        /// any other destination get no icon.
        /// </summary>
        private static void DrawDestinationImage(Image image, Priteza.Datamodel.Tiles.Destinations dest, Size size)
        {
            using (Graphics g = Graphics.FromImage(image))
            {
                if(rkImage == null)
                    rkImage = Get.SkinManager.GetImageById("TileDBBrowser\\Destinations\\wall.png");
                if (wrkImage == null)
                    wrkImage = Get.SkinManager.GetImageById("TileDBBrowser\\Destinations\\wallfloor.png");
                if (frkImage == null)
                    frkImage = Get.SkinManager.GetImageById("TileDBBrowser\\Destinations\\floor.png");
                if (srkImage == null)
                    srkImage = Get.SkinManager.GetImageById("TileDBBrowser\\Destinations\\stairs.png");
                Image img = null;
                switch (dest)
                {
                    case Datamodel.Tiles.Destinations.Wall:
                        img = rkImage;
                        break;
                    case Datamodel.Tiles.Destinations.Floor:
                        img = frkImage;
                        break;
                    case Datamodel.Tiles.Destinations.WallFloor:
                        img = wrkImage;
                        break;
                    case Datamodel.Tiles.Destinations.Stairs:
                        img = srkImage;
                        break;

                }
                // The x position size.Width−21 assumes the image is as wide as size, which holds
                // for images produced by GetImage.
                if(img != null)
                    g.DrawImage(img, size.Width-21, 0, 20, 20);
            }
        }

        /// <summary>
        /// Out-of-memory, format and argument errors during loading or drawing all return null.
        /// Other exceptions propagate to the caller.
        /// </summary>
        private static Image GetTileSetThumb(Priteza.Datamodel.Tiles.TileSet tset,
                                             Priteza.Datamodel.Tiles.Destinations destination,
                                             Size sz)
        {
            Image img = null;
            try
            {
                TileSetThumbnail th = new TileSetThumbnail(tset, destination);
                img = th.GetImage(sz);
            }
            catch (OutOfMemoryException)
            {
                img = null;
            }
            catch (FormatException)
            {
                img = null;
            }
            catch (ArgumentException)
            {
                img = null;
            }

            return img;
        }

        //saves the current thumbnail
        public static Image SaveThumbnail(Priteza.Datamodel.Tiles.TileSet tileSet, Size size)
        {
            return SaveThumbnail(tileSet, Datamodel.Tiles.Destinations.WallFloor, size);
        }

        //saves a thumbnail of a tile set and returns it
        public static Image SaveThumbnail(Priteza.Datamodel.Tiles.TileSet tileSet, Datamodel.Tiles.Destinations dest, Size size)
        {
            // Uses the same path scheme as GetThumbnail, so a saved file is picked up later by
            // cached lookups.
            string hash = GetHashString(dest);

            string pathToImage = Priteza.Framework.Settings.AllUsersDataPaths.ThumbsDirectoryPath + imageIds + tileSet.TileSetID + "_" + hash + "_" +
                              size.Width + "x" + size.Height + ".jpg";

            // Always renders and overwrites the cached file; any exception, including a failed
            // save, returns null.
            try
            {
                TileSetThumbnail th = new TileSetThumbnail(tileSet, dest);
                Image img = th.GetImage(size);
                if (img != null)
                    img.Save(pathToImage);

                return img;
            }
            catch
            {
                return null;
            }
        }

    }
}
