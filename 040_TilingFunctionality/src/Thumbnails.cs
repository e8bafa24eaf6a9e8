using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Tiling;
using Priteza.Datamodel.Tiling.Boards;
using Priteza.Framework;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Skin;
using Priteza.Framework.Util;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;

namespace TilingFunctionality
{
    /// <summary>
    /// The pictures of tiles, boards and laying patterns that the browsers show: a schema laid on a square
    /// and drawn tile by tile, collages of tile pictures (through ThumbnailGenerator's own collage).
    /// </summary>
    public static class Thumbnails
    {
        /// <summary>
        /// The schema laid on a square region and drawn: each tile's picture, the joints between them.
        /// The scale is in pixels per millimetre; 0 fits about four tiles across.
        /// </summary>
        public static Image CreateSchemaThumbnail(TilingSchema schema, Size size, double scale, JointSettings joints)
        {
            Tile main = schema?.MainTile;
            if (main == null || size.Width <= 0 || size.Height <= 0)
                return null;
            if (scale <= 0)
                scale = size.Width / (4.0 * Math.Max(1, Math.Max(main.Width, main.Height)));
            var region = new TiledRegion(schema.Clone(), joints ?? new JointSettings())
            {
                FullArea = new Area(new Rectangle2D(0, 0, size.Width / scale, size.Height / scale))
            };
            return DrawTiles(region, new Rectangle2D(0, 0, size.Width / scale, size.Height / scale), scale, Color.Gray);
        }

        /// <summary>
        /// The tiles of the tiled region within the bounds (millimetres) drawn at the scale (pixels per
        /// millimetre): each tile's picture laid on the whole tile and cut to its part (a tile without a
        /// picture in its material's colour), the joints in the joint colour.
        /// </summary>
        public static Bitmap DrawTiles(TiledRegion region, Rectangle2D bounds, double scale, Color jointColour)
        {
            var size = new Size(Math.Max(1, (int)Math.Ceiling(bounds.Width * scale)), Math.Max(1, (int)Math.Ceiling(bounds.Height * scale)));
            Func<Point2D, PointF> pixel = p => new PointF((float)((p.X - bounds.MinX) * scale), (float)(size.Height - (p.Y - bounds.MinY) * scale));
            var bitmap = new Bitmap(size.Width, size.Height);
            var pictures = new Dictionary<Tile, Image>();
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(jointColour);
                try
                {
                    foreach (TileRegion tile in region.TileRegions)
                    {
                        PointF[] outline = (tile.Area ?? tile.GetFullArea()).CreateLinesFromShape(null, 0.5).Cast<Line2D>()
                            .Select(l => pixel(l.GetP1())).ToArray();
                        if (outline.Length < 3)
                            continue;
                        Image picture = null;
                        if (tile.Tile != null && !pictures.TryGetValue(tile.Tile, out picture))
                            pictures[tile.Tile] = picture = LoadPicture(tile.Tile);
                        if (picture != null)
                        {
                            // The picture's top left, top right and bottom left corners on the whole tile, turned as GetFullArea turns it.
                            Point2D c = tile.TileCenter;
                            double w = tile.Tile.Width / 2, h = tile.Tile.Height / 2;
                            var turn = new AffineTransform();
                            turn.Translate(c.X, c.Y);
                            turn.Rotate(region.TilingSchema.TileAngle + tile.Angle);
                            turn.Translate(-c.X, -c.Y);
                            PointF[] corners = { pixel(turn.Transform(new Point2D(c.X - w, c.Y + h))), pixel(turn.Transform(new Point2D(c.X + w, c.Y + h))), pixel(turn.Transform(new Point2D(c.X - w, c.Y - h))) };
                            using (var part = new GraphicsPath())
                            {
                                part.AddPolygon(outline);
                                g.SetClip(part);
                                g.DrawImage(picture, corners);
                                g.ResetClip();
                            }
                        }
                        else
                            using (var brush = new SolidBrush(tile.Tile?.AdvancedMaterial?.Diffuse ?? Color.WhiteSmoke))
                                g.FillPolygon(brush, outline);
                        // The joint is drawn at least a pixel wide.
                        using (var pen = new Pen(jointColour))
                            g.DrawPolygon(pen, outline);
                    }
                }
                catch (Exception e)
                {
                    ErrorManager.Report("TilingFunctionality::DrawTiles", e);
                }
                finally
                {
                    foreach (Image picture in pictures.Values)
                        picture?.Dispose();
                }
            }
            return bitmap;
        }

        /// <summary>A board's picture: the pictures of the tiles it uses.</summary>
        public static Image CreateBoardThumbnail(TilingBoard board)
        {
            if (board == null)
                return null;
            return CreateCollage(new Size(200, 200), board.GetUsedTiles().Cast<Tile>(), 2, 5, false);
        }

        /// <summary>The brands' pictures: the picture of each brand's first tile.</summary>
        public static Image CreateBrandCollage(Size size, IEnumerable<Brand> brands, int columns, int margin)
        {
            var tiles = new List<Tile>();
            foreach (Brand brand in brands ?? Enumerable.Empty<Brand>())
            {
                Tile first = Get.TileDBManager.GetTiles(brand)?.Cast<Tile>().FirstOrDefault();
                if (first != null)
                    tiles.Add(first);
            }
            return CreateCollage(size, tiles, columns, margin, false);
        }

        /// <summary>The tiles' pictures in rows of the given number of columns.</summary>
        public static Image CreateCollage(Size size, IEnumerable<Tile> tiles, int columns, int margin, bool fillBack)
        {
            List<Image> pictures = (tiles ?? Enumerable.Empty<Tile>()).Select(LoadPicture).Where(p => p != null).ToList();
            try
            {
                Image collage = pictures.Count == 0 ? null : ThumbnailGenerator.GenerateThumbnail(size, pictures, Math.Max(1, columns), margin);
                if (collage == null || !fillBack)
                    return collage;
                var back = new Bitmap(size.Width, size.Height);
                using (Graphics g = Graphics.FromImage(back))
                {
                    g.Clear(ColorSchema.ListViewBackColor);
                    g.DrawImage(collage, 0, 0, size.Width, size.Height);
                }
                collage.Dispose();
                return back;
            }
            finally
            {
                foreach (Image picture in pictures)
                    picture.Dispose();
            }
        }

        /// <summary>The tile's picture as the program reads it (TileImageManager); null for the skin's "nothing found" picture.</summary>
        public static Image LoadPicture(Tile tile)
        {
            try
            {
                Image image = Priteza.Framework.Document.TileImageManager.GetTileImage(tile);
                return image == null || Equals(image.Tag, "NothingFound.png") ? null : image;
            }
            catch (Exception e)
            {
                ErrorManager.Report("TilingFunctionality::LoadPicture", e);
                return null;
            }
        }
    }
}
