/*
 * Draws tile offcut reuse information in a scrollable pixel-mode view, laying out one or more tile
 * items in a grid and letting three zoom buttons change the drawn tile size. MercenaryArea works
 * out the grid's columns and rows from the tile size, the margins and either PrintArea or the
 * client rectangle, and RefreshZoom feeds that area to the scrollers. Drawing starts in
 * DrawBackLayer or DrawContent, which both call the overridable DrawTileOffcutsInfo, while
 * DrawObject sends TileReuseData and index objects to DrawTileReuseData or the overridable DXF
 * hooks. The zoom handlers share m_tileSize, which TileSizeGuaranteed fills from
 * GetDefaultTileSize on first use.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Tiles.Tiling.TileOffcuts;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI.Graphics;
using Priteza.Framework.UI.Tools;
using Priteza.Framework.Util;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace Priteza.Framework.UI
{
    /// <summary>
    /// Virtual; its own DrawTileOffcutsInfo and DXF hooks are empty, and GetTilesCount lays out a
    /// single tile.
    /// </summary>
    public class BaseTileReuseInfoView : ViewEx
    {
        private AdvancedButton m_buttonZoomIn;

        private AdvancedButton m_buttonZoomOut;

        private AdvancedButton m_buttonReset;

        /// <summary>
        /// Shared by every instance and loaded on first read of BackgroundTexture.
        /// </summary>
        private static Image m_backgroundTexture;

        private Pen m_dashPen;

        /// <summary>
        /// Drawn tile size in pixels before DPI compensation; zero means not set yet, and
        /// TileSizeGuaranteed replaces it with the default on first read.
        /// </summary>
        private int m_tileSize;

        /// <summary>
        /// Written through the PrintColumnsCount and CurrentPrintRowsCount setters, which
        /// MercenaryArea calls on each evaluation.
        /// </summary>
        private int printColumnsCount;

        private int printRowsCount;

        /// <summary>
        /// When set to Color.Empty, GetWasteBrush paints waste with the tiled background texture
        /// instead of a solid colour.
        /// </summary>
        public Color WasteBrushColor { get; set; } = Color.White;

        protected override bool PixelMode => true;

        public override bool EnableDrawGrid => false;

        public override bool EnableScale => false;

        public virtual Tile Tile { get; }

        protected Brush BrushToTileBrushColor => Brushes.BurlyWood;

        /// <summary>
        /// Also the threshold in DrawHeightText and DrawWidthText: a rounded cut length below 10 is
        /// drawn with the red failure brush. Unlike the TopBottomMargin property, this value is
        /// never DPI-compensated.
        /// </summary>
        protected int topBottomMargin = 10;

        public Color WasteBrushColorGrey => Color.FromArgb(206, 207, 206);

        protected static Image BackgroundTexture
        {
            get
            {
                if (m_backgroundTexture == null)
                {
                    m_backgroundTexture = Get.SkinManager.GetImageById("BackgroundTexture.png");
                }
                return m_backgroundTexture;
            }
        }

        protected Brush BrushToCutSize => Brushes.DimGray;

        protected Brush BrushToQuantitiyTextFailure => Brushes.Red;

        /// <summary>
        /// Built once per view on first use: a white pen with 5-unit dashes and 5-unit gaps.
        /// DrawTileReuseArea draws it over a solid black outline, so the border alternates black
        /// and white.
        /// </summary>
        private Pen PenOffcutRegion
        {
            get
            {
                if (m_dashPen == null)
                {
                    m_dashPen = new Pen(Color.White);
                    m_dashPen.DashPattern = new float[2]
                    {
                5f,
                5f
                    };
                }
                return m_dashPen;
            }
        }

        protected Pen PenToTileBrushColor => Pens.Black;

        /// <summary>
        /// Each of these layout metrics returns its pixel value unchanged when base.status is true
        /// and passes it through DpiCompensateHelper.CompensateDpi otherwise.
        /// </summary>
        protected int LeftRightMargin
        {
            get
            {
                int margin = 10;
                if (!base.status)
                {
                    return DpiCompensateHelper.CompensateDpi(margin);
                }
                return margin;
            }
        }

        protected int TopBottomMargin
        {
            get
            {
                int margin = 10;
                if (!base.status)
                {
                    return DpiCompensateHelper.CompensateDpi(margin);
                }
                return margin;
            }
        }

        protected int InnerOffsetRounded
        {
            get
            {
                int offset = 30;
                if (!base.status)
                {
                    return DpiCompensateHelper.CompensateDpi(offset);
                }
                return offset;
            }
        }

        protected int InnerOffsetRoundedBottom
        {
            get
            {
                int offset = 12;
                if (!base.status)
                {
                    return DpiCompensateHelper.CompensateDpi(offset);
                }
                return offset;
            }
        }

        protected int TilesVerticalMargin
        {
            get
            {
                int margin = 20;
                if (!base.status)
                {
                    return DpiCompensateHelper.CompensateDpi(margin);
                }
                return margin;
            }
        }

        protected int QuantityTextHeight
        {
            get
            {
                int height = 15;
                if (!base.status)
                {
                    return DpiCompensateHelper.CompensateDpi(height);
                }
                return height;
            }
        }

        protected int TilesMargin
        {
            get
            {
                int margin = 20;
                if (!base.status)
                {
                    return DpiCompensateHelper.CompensateDpi(margin);
                }
                return margin;
            }
        }

        /// <summary>
        /// Tiles whose shorter side exceeds 1000 get 300, all others and a null Tile get 150; for
        /// example a 1200 by 800 tile gets 150, because its shorter side is 800.
        /// </summary>
        protected virtual int GetDefaultTileSize()
        {
            if (Tile == null || !(Math.Min(Tile.Width, Tile.Height) > 1000.0))
            {
                return 150;
            }
            return 300;
        }

        /// <summary>
        /// Ten percent of the default, truncated to int: 15 for a 150 default, 30 for 300.
        /// </summary>
        protected virtual int TileSizeStep => (int)((double)GetDefaultTileSize() * 0.1);

        protected int TileSizeGuaranteed()
        {
            if (m_tileSize == 0)
            {
                m_tileSize = GetDefaultTileSize();
            }
            return m_tileSize;
        }

        protected virtual int TileSize
        {
            get
            {
                int size = TileSizeGuaranteed();
                if (!base.status)
                {
                    return DpiCompensateHelper.CompensateDpi(size);
                }
                return size;
            }
        }

        protected FontFamily FontArialBlack => FontFamily.GenericSansSerif;

        protected bool RotateTile { get; set; }

        /// <summary>
        /// With RotateTile set, width and height swap, so layout and drawing treat the tile as
        /// turned by a quarter turn.
        /// </summary>
        protected float TileWidth
        {
            get
            {
                if (!RotateTile)
                {
                    return Tile.Width;
                }
                return Tile.Height;
            }
        }

        protected float TileHeight
        {
            get
            {
                if (!RotateTile)
                {
                    return Tile.Height;
                }
                return Tile.Width;
            }
        }

        public int RowIndex { get; set; }

        public BaseTileReuseInfoView()
        {
            InitializeComponent();
            m_graphic2D = new PritezaGraphic2D();
            IsInvertedCoordSystem = false;
            ToolManager = new DefaultToolManager(this, null, null);
        }

        private void InitializeComponent()
        {
            m_buttonZoomIn = new AdvancedButton();
            m_buttonZoomOut = new AdvancedButton();
            m_buttonReset = new AdvancedButton();
            SuspendLayout();
            m_buttonZoomIn.AdvancedMode = false;
            m_buttonZoomIn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            m_buttonZoomIn.AutoCheck = false;
            m_buttonZoomIn.BackColor = Color.Transparent;
            m_buttonZoomIn.BackColorGradient = Color.White;
            m_buttonZoomIn.BorderStyleLeft = BorderStyles.Border;
            m_buttonZoomIn.BorderStyleRight = BorderStyles.Border;
            m_buttonZoomIn.BottomColorGradient = Color.Empty;
            m_buttonZoomIn.Checked = false;
            m_buttonZoomIn.DarkShadeColor = Color.FromArgb(168, 155, 140);
            m_buttonZoomIn.Description = "Zoom In";
            m_buttonZoomIn.DisabledIcon = null;
            m_buttonZoomIn.ForeColorGradient = Color.FromArgb(233, 229, 224);
            m_buttonZoomIn.Icon = null;
            m_buttonZoomIn.IconMouseDown = null;
            m_buttonZoomIn.IconMouseOver = null;
            m_buttonZoomIn.IgnoreSkin = false;
            m_buttonZoomIn.Location = new Point(300, 10);
            m_buttonZoomIn.Name = "m_buttonZoomIn";
            m_buttonZoomIn.Orientation = System.Windows.Forms.Orientation.Horizontal;
            m_buttonZoomIn.ShowDialogIndicator = false;
            m_buttonZoomIn.ShowSettingsIndicator = false;
            m_buttonZoomIn.Size = new Size(28, 28);
            m_buttonZoomIn.Style = ButtonStyles.Standard;
            m_buttonZoomIn.TabIndex = 1;
            m_buttonZoomIn.TextAntiAlias = false;
            m_buttonZoomIn.TextOffset = 0;
            m_buttonZoomIn.UseVisualStyleBackColor = false;
            m_buttonZoomIn.Click += m_buttonZoomIn_Click;
            m_buttonZoomOut.AdvancedMode = false;
            m_buttonZoomOut.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            m_buttonZoomOut.AutoCheck = false;
            m_buttonZoomOut.BackColor = Color.Transparent;
            m_buttonZoomOut.BackColorGradient = Color.White;
            m_buttonZoomOut.BorderStyleLeft = BorderStyles.Border;
            m_buttonZoomOut.BorderStyleRight = BorderStyles.Border;
            m_buttonZoomOut.BottomColorGradient = Color.Empty;
            m_buttonZoomOut.Checked = false;
            m_buttonZoomOut.DarkShadeColor = Color.FromArgb(168, 155, 140);
            m_buttonZoomOut.Description = "Zoom Out";
            m_buttonZoomOut.DisabledIcon = null;
            m_buttonZoomOut.ForeColorGradient = Color.FromArgb(233, 229, 224);
            m_buttonZoomOut.Icon = null;
            m_buttonZoomOut.IconMouseDown = null;
            m_buttonZoomOut.IconMouseOver = null;
            m_buttonZoomOut.IgnoreSkin = false;
            m_buttonZoomOut.Location = new Point(300, 38);
            m_buttonZoomOut.Name = "m_buttonZoomOut";
            m_buttonZoomOut.Orientation = System.Windows.Forms.Orientation.Horizontal;
            m_buttonZoomOut.ShowDialogIndicator = false;
            m_buttonZoomOut.ShowSettingsIndicator = false;
            m_buttonZoomOut.Size = new Size(28, 28);
            m_buttonZoomOut.Style = ButtonStyles.Standard;
            m_buttonZoomOut.TabIndex = 2;
            m_buttonZoomOut.TextAntiAlias = false;
            m_buttonZoomOut.TextOffset = 0;
            m_buttonZoomOut.UseVisualStyleBackColor = false;
            m_buttonZoomOut.Click += m_buttonZoomOut_Click;
            m_buttonReset.AdvancedMode = false;
            m_buttonReset.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            m_buttonReset.AutoCheck = false;
            m_buttonReset.BackColor = Color.Transparent;
            m_buttonReset.BackColorGradient = Color.White;
            m_buttonReset.BorderStyleLeft = BorderStyles.Border;
            m_buttonReset.BorderStyleRight = BorderStyles.Border;
            m_buttonReset.BottomColorGradient = Color.Empty;
            m_buttonReset.Checked = false;
            m_buttonReset.DarkShadeColor = Color.FromArgb(168, 155, 140);
            m_buttonReset.Description = "Reset";
            m_buttonReset.DisabledIcon = null;
            m_buttonReset.ForeColorGradient = Color.FromArgb(233, 229, 224);
            m_buttonReset.Icon = null;
            m_buttonReset.IconMouseDown = null;
            m_buttonReset.IconMouseOver = null;
            m_buttonReset.IgnoreSkin = false;
            m_buttonReset.Location = new Point(300, 70);
            m_buttonReset.Name = "m_buttonReset";
            m_buttonReset.Orientation = System.Windows.Forms.Orientation.Horizontal;
            m_buttonReset.ShowDialogIndicator = false;
            m_buttonReset.ShowSettingsIndicator = false;
            m_buttonReset.Size = new Size(28, 28);
            m_buttonReset.Style = ButtonStyles.Standard;
            m_buttonReset.TabIndex = 3;
            m_buttonReset.TextAntiAlias = false;
            m_buttonReset.TextOffset = 0;
            m_buttonReset.UseVisualStyleBackColor = false;
            m_buttonReset.Click += m_buttonReset_Click;
            Controls.Add(m_buttonZoomIn);
            Controls.Add(m_buttonZoomOut);
            Controls.Add(m_buttonReset);
            Size = new Size(336, 600);
            ResumeLayout(false);
        }

        /// <summary>
        /// Icons are not loaded in the constructor, so the buttons stay without icons until this
        /// runs.
        /// </summary>
        public void SetIcons()
        {
            m_buttonZoomIn.Icon = Get.SkinManager.GetIconById("Common\\small_zoom_in.ico", 16);
            m_buttonZoomOut.Icon = Get.SkinManager.GetIconById("Common\\small_zoom_out.ico", 16);
            m_buttonReset.Icon = Get.SkinManager.GetIconById("Common\\small_zoom_reset.ico", 16);
        }

        protected int GetWidth(double factor)
        {
            return (int)((double)TileWidth * factor);
        }

        protected int GetHeight(double factor)
        {
            return (int)((double)TileHeight * factor);
        }

        /// <summary>
        /// An item is the scaled tile plus an InnerOffsetRounded band on each side, the band
        /// DrawHeightText writes its labels into.
        /// </summary>
        protected int GetTileItemWidth(double factor)
        {
            return 2 * InnerOffsetRounded + GetWidth(factor);
        }

        /// <summary>
        /// The setter always writes printColumnsCount, while the getter reads m_printColumnsCount
        /// whenever base.status is true.
        /// </summary>
        protected int PrintColumnsCount
        {
            get
            {
                if (base.status)
                {
                    return m_printColumnsCount;
                }
                return printColumnsCount;
            }
            set
            {
                printColumnsCount = value;
            }
        }

        protected int m_printColumnsCount { get; set; }

        /// <summary>
        /// Same split as PrintColumnsCount: the setter writes printRowsCount, and the getter
        /// returns PrintRowsCount when base.status is true.
        /// </summary>
        protected int CurrentPrintRowsCount
        {
            get
            {
                if (base.status)
                {
                    return PrintRowsCount;
                }
                return printRowsCount;
            }
            set
            {
                printRowsCount = value;
            }
        }

        protected int PrintRowsCount { get; set; }

        /// <summary>
        /// Adds an InnerOffsetRoundedBottom band above and below the scaled tile, then the vertical
        /// margin and a row for the quantity text.
        /// </summary>
        protected int GetTileItemHeight(double factor)
        {
            return 2 * InnerOffsetRoundedBottom + GetHeight(factor) + TilesVerticalMargin + QuantityTextHeight;
        }

        public Rectangle PrintArea { get; set; }

        protected virtual int GetTilesCount()
        {
            return 1;
        }

        /// <summary>
        /// Fits the tile's longer side to TileSize: with TileSize 150 and a 600 by 300 tile the
        /// factors are 0.25 and 0.5, so 0.25 is used and the tile draws as 150 by 75. It reads the
        /// unrotated Tile size truncated to int, so RotateTile leaves the factor unchanged.
        /// </summary>
        protected double GetTilesFactor()
        {
            Size size = new Size((int)Tile.Width, (int)Tile.Height);
            double widthFactor = (double)TileSize / (double)size.Width;
            double heightFactor = (double)TileSize / (double)size.Height;
            return Math.Min(widthFactor, heightFactor);
        }

        public double GetItemWidth()
        {
            return GetTileItemWidth(GetTilesFactor());
        }

        /// <summary>
        /// A new brush is made on each call; the caller disposes it, as DrawTileReuseArea does with
        /// using.
        /// </summary>
        protected Brush GetWasteBrush()
        {
            if (WasteBrushColor.IsEmpty)
            {
                return new TextureBrush(BackgroundTexture, WrapMode.Tile);
            }
            return new SolidBrush(WasteBrushColor);
        }

        /// <summary>
        /// Returns the scrollable content size and, as a side effect, updates the column and row
        /// counts.
        /// </summary>
        public override Rectangle2D MercenaryArea
        {
            get
            {
                Rectangle clientRectangle = (base.status ? PrintArea : ClientRectangle);
                if (Tile == null)
                {
                    return new Rectangle2D(100.0, 100.0);
                }
                int tilesCount = GetTilesCount();
                int tileItemWidth = GetTileItemWidth(GetTilesFactor());
                // Columns are how many item widths plus margins fit: a width of 700 with 210-pixel
                // items and a 20-pixel margin gives 3, and anything narrower than one item still
                // gets one column.
                PrintColumnsCount = clientRectangle.Width / (tileItemWidth + TilesMargin);
                if (PrintColumnsCount == 0)
                {
                    PrintColumnsCount = 1;
                }
                // Ceiling division: 7 tiles in 3 columns gives 2, then 3 rows; a zero tile count
                // still reserves one row.
                CurrentPrintRowsCount = tilesCount / PrintColumnsCount;
                if (tilesCount % PrintColumnsCount > 0 || CurrentPrintRowsCount == 0)
                {
                    CurrentPrintRowsCount++;
                }
                int tileItemHeight = GetTileItemHeight(GetTilesFactor());
                // When base.status is true, the row count becomes how many rows fit in the height,
                // whatever the tile count.
                if (base.status)
                {
                    CurrentPrintRowsCount = clientRectangle.Height / (tileItemHeight + TilesMargin);
                }
                // Content is at least TileSize in each direction and is widened to the client
                // rectangle when smaller.
                double width = Math.Max(TileSize, LeftRightMargin + PrintColumnsCount * (tileItemWidth + TilesMargin));
                double height = Math.Max(TileSize, TopBottomMargin + CurrentPrintRowsCount * (tileItemHeight + TilesMargin));
                if (width < (double)clientRectangle.Width)
                {
                    width = clientRectangle.Width;
                }
                if (height < (double)clientRectangle.Height)
                {
                    height = clientRectangle.Height;
                }
                // Odd sizes move up to the next even value, so 701 becomes 702; even sizes stay as
                // they are.
                width += width % 2.0;
                height += height % 2.0;
                return new Rectangle2D(0.0, 0.0, width, height);
            }
        }

        /// <summary>
        /// RowIndex is reset on each redraw, and localCursorPosition is placed at the content
        /// origin before the subclass drawing runs.
        /// </summary>
        protected override void DrawBackLayer()
        {
            RowIndex = 0;
            m_graphic2D.Graphics.Clear(ColorSchema.BackgroundColor);
            base.DrawBackLayer();
            if (Tile == null)
            {
                return;
            }
            localCursorPosition = new Point2D(MercenaryArea.X, MercenaryArea.Y);
            DrawTileOffcutsInfo();
        }

        public override void DrawContent()
        {
            // DrawTileOffcutsInfo runs here as well as in DrawBackLayer, so the hook runs on both
            // passes.
            base.DrawContent();
            DrawTileOffcutsInfo();
        }

        protected virtual void DrawTileOffcutsInfo()
        {
        }

        /// <summary>
        /// Maps texture pixels onto the region: it starts from the current graphics matrix,
        /// translates to the region's corner, then scales so the whole image spans the region. A
        /// 256 by 256 texture on a 150 by 75 region scales by about 0.586 and 0.293.
        /// </summary>
        private Matrix CreateTextureTransformMatrix(Rectangle2D viewRegionArea, int textureWidth, int textureHeight)
        {
            Matrix matrix = m_graphic2D.GetMatrix();
            PointF dstpoint = new PointF((float)viewRegionArea.X, (float)viewRegionArea.Y);
            matrix.Translate(dstpoint.X, dstpoint.Y);
            matrix.Scale((float)(viewRegionArea.Width / (double)textureWidth), (float)(viewRegionArea.Height / (double)textureHeight));
            return matrix;
        }

        /// <summary>
        /// With a texture brush, the region gets the texture, then everything outside area is
        /// filled with the waste brush and outlined twice, solid black then white dashes. Without
        /// one, the region is filled with the waste brush and area is drawn over it in BurlyWood
        /// with a black outline.
        /// </summary>
        protected void DrawTileReuseArea(TextureBrush backTextureBrush, Area area, Rectangle2D viewRegionArea)
        {
            using (Brush brush = GetWasteBrush())
            {
                DrawBrushTexture(backTextureBrush, viewRegionArea, brush);
                if (backTextureBrush != null)
                {
                    Area area2 = new Area(viewRegionArea);
                    area2.Subtract(area);
                    m_graphic2D.DrawShapeSmooth(area2, Pens.Black, brush);
                    m_graphic2D.DrawShapeSmooth(area2, PenOffcutRegion, brush);
                }
                else
                {
                    m_graphic2D.DrawShape(area, PenToTileBrushColor, BrushToTileBrushColor);
                }
            }
        }

        protected void DrawBrushTexture(TextureBrush backTextureBrush, Rectangle2D viewRegionArea, Brush backBrush)
        {
            if (backTextureBrush != null)
            {
                // The transform is rebuilt on each call, so the same brush stretches to whichever
                // region it is given.
                using (Matrix matrix = CreateTextureTransformMatrix(viewRegionArea, backTextureBrush.Image.Width, backTextureBrush.Image.Height))
                {
                    backTextureBrush.Transform = matrix;
                    m_graphic2D.DrawShape(viewRegionArea, null, backTextureBrush);
                }
            }
            else if (backBrush != null)
            {
                m_graphic2D.FillRectangle2D(backBrush, viewRegionArea.X, viewRegionArea.Y, viewRegionArea.Width, viewRegionArea.Height);
            }
        }

        /// <summary>
        /// Labels a vertical cut's length in tile units. A segment with x near zero gets
        /// right-aligned text in the left InnerOffsetRounded band; any other gets left-aligned text
        /// one pixel into the band at the right edge.
        /// </summary>
        protected void DrawHeightText(Font font, Rectangle2D rectangularShape, double factor, Segment2D line)
        {
            double tolerance = 0.001;
            // The endpoints are ordered, so the segment may run in either direction.
            double minY = ((!(line.P1.Y <= line.P2.Y)) ? line.P2.Y : line.P1.Y);
            double maxY = ((!(line.P1.Y <= line.P2.Y)) ? line.P1.Y : line.P2.Y);
            StringFormat stringFormat = new StringFormat();
            stringFormat.LineAlignment = StringAlignment.Center;
            using (stringFormat)
            {
                double textX = ((line.P1.X < tolerance) ? rectangularShape.MinX : (rectangularShape.MaxX - (double)InnerOffsetRounded));
                double textY = rectangularShape.Y + (double)InnerOffsetRoundedBottom + minY * factor;
                stringFormat.Alignment = StringAlignment.Far;
                if (line.P1.X > tolerance)
                {
                    stringFormat.Alignment = StringAlignment.Near;
                    textX += 1.0;
                }
                double cutLength = maxY - minY;
                double textHeight = cutLength * factor;
                // Cuts drawn shorter than 26 pixels are too short for centred text, so the box
                // grows by InnerOffsetRoundedBottom. A cut starting at the top anchors its text to
                // the top; others shift up and anchor to the bottom.
                if (textHeight < 26.0)
                {
                    textHeight += (double)InnerOffsetRoundedBottom;
                    if (minY < tolerance)
                    {
                        stringFormat.LineAlignment = StringAlignment.Near;
                    }
                    else
                    {
                        textY -= (double)InnerOffsetRoundedBottom;
                        stringFormat.LineAlignment = StringAlignment.Far;
                    }
                }
                // Rounded to one decimal and formatted with the invariant culture, so 12.345 shows
                // as 12.3.
                double roundedLength = Math.Round(cutLength, 1);
                string label = roundedLength.ToString(CultureInfo.InvariantCulture);
                m_graphic2D.DrawString(label, font, (roundedLength < (double)topBottomMargin) ? BrushToQuantitiyTextFailure : BrushToCutSize, new Rectangle2D(textX, textY, InnerOffsetRounded, textHeight), stringFormat);
            }
        }

        /// <summary>
        /// Works like DrawHeightText for horizontal cuts: segments with y near zero are labelled in
        /// the band above the tile, others below it, above the quantity text row.
        /// </summary>
        protected void DrawWidthText(Font font, Rectangle2D rectangularShape, double factor, Segment2D line)
        {
            double tolerance = 0.001;
            double minX = ((!(line.P1.X <= line.P2.X)) ? line.P2.X : line.P1.X);
            double maxX = ((!(line.P1.X <= line.P2.X)) ? line.P1.X : line.P2.X);
            StringFormat stringFormat = new StringFormat();
            stringFormat.Alignment = StringAlignment.Center;
            using (stringFormat)
            {
                double cutLength = maxX - minX;
                double textWidth = cutLength * factor;
                double textX = rectangularShape.X + (double)InnerOffsetRounded + minX * factor;
                // Under 25 pixels the box widens by InnerOffsetRounded. A cut starting at the left
                // edge extends left into the margin and is right-aligned; others extend right and
                // are left-aligned.
                if (textWidth < 25.0)
                {
                    textWidth += (double)InnerOffsetRounded;
                    if (minX < tolerance)
                    {
                        textX -= (double)InnerOffsetRounded;
                        stringFormat.Alignment = StringAlignment.Far;
                    }
                    else
                    {
                        stringFormat.Alignment = StringAlignment.Near;
                    }
                }
                double textY = ((!(line.P1.Y < tolerance)) ? (rectangularShape.MaxY - (double)InnerOffsetRoundedBottom - (double)QuantityTextHeight - (double)TilesVerticalMargin) : rectangularShape.MinY);
                stringFormat.LineAlignment = ((line.P1.Y < tolerance) ? StringAlignment.Far : StringAlignment.Near);
                double roundedLength = Math.Round(cutLength, 1);
                string label = roundedLength.ToString(CultureInfo.InvariantCulture);
                m_graphic2D.DrawString(label, font, (roundedLength < (double)topBottomMargin) ? BrushToQuantitiyTextFailure : BrushToCutSize, new Rectangle2D(textX, textY, textWidth, InnerOffsetRoundedBottom), stringFormat);
            }
        }

        private void RefreshZoom()
        {
            area = MercenaryArea;
            CorrectScrollers(null);
            if (VerticalScroll.Visible)
            {
                UpdateButtonsLayout();
            }
            Invalidate();
        }

        private void m_buttonZoomIn_Click(object sender, EventArgs e)
        {
            int defaultTileSize = GetDefaultTileSize();
            // The zoom-in cap depends on the top-level width. At 1000 the half limit is 400, and
            // 150 - 400 = -250 is not above -50, so the cap is 400; at 500 the limit is 150, the
            // difference is 0, so the cap is 500 - 150 = 350.
            int halfWindowLimit = TopLevelControl.Width / 2 - 100;
            int maxTileSize = ((defaultTileSize - halfWindowLimit > -50) ? (TopLevelControl.Width - 150) : halfWindowLimit);
            // Grows by one step, for example 150 to 165, but never past the cap.
            m_tileSize = Math.Min(TileSizeGuaranteed() + TileSizeStep, maxTileSize);
            RefreshZoom();
        }

        private void m_buttonZoomOut_Click(object sender, EventArgs e)
        {
            // Shrinks by one step but never below 150, even when the default is 300.
            m_tileSize = Math.Max(TileSizeGuaranteed() - TileSizeStep, 150);
            RefreshZoom();
        }

        private void m_buttonReset_Click(object sender, EventArgs e)
        {
            m_tileSize = GetDefaultTileSize();
            RefreshZoom();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            UpdateButtonsLayout();
        }

        protected override void OnScroll(ScrollEventArgs se)
        {
            UpdateButtonsLayout();
            base.OnScroll(se);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            UpdateButtonsLayout();
        }

        /// <summary>
        /// Stacks the three buttons from y = 0, 20 pixels in from the right edge. A width of 336
        /// with 28-pixel buttons gives x = 288 and y = 0, 28 and 56, replacing the positions set in
        /// InitializeComponent.
        /// </summary>
        private void UpdateButtonsLayout()
        {
            SuspendLayout();
            int buttonsLeft = Width - m_buttonZoomIn.Width - 20;
            int buttonHeight = m_buttonZoomIn.Height;
            m_buttonZoomIn.Location = new Point(buttonsLeft, 0);
            m_buttonZoomOut.Location = new Point(buttonsLeft, m_buttonZoomIn.Location.Y + buttonHeight);
            m_buttonReset.Location = new Point(buttonsLeft, m_buttonZoomIn.Location.Y + 2 * buttonHeight);
            ResumeLayout();
            Invalidate();
        }

        /// <summary>
        /// Draws one tile at scale 1 in tile units. The tile rectangle is filled with the waste
        /// brush, the kept region joined with accepted offcuts is drawn over it in BurlyWood, and
        /// the rectangle is then outlined in black.
        /// </summary>
        protected void DrawTileReuseData(TileReuseData data)
        {
            Rectangle2D rectangle2D = new Rectangle2D(TileWidth, TileHeight);
            List<Rectangle2D> list = new List<Rectangle2D>();
            Area offcutArea = GetOffcutArea(data, 0, 0, 1.0, list);
            // Turns the area by -90 degrees about the rectangle's corner, so (x, y) becomes (y,
            // -x). It then shifts down by TileHeight, which is the original width, so the shape
            // lands inside the swapped rectangle.
            if (RotateTile)
            {
                offcutArea.Transform(AffineTransform.GetRotateInstance(-Math.PI / 2.0, rectangle2D.X, rectangle2D.Y));
                offcutArea.Transform(AffineTransform.GetTranslateInstance(0.0, TileHeight));
            }
            DrawTileReuseArea(null, offcutArea, rectangle2D);
            m_graphic2D.DrawRectangle2D(Pens.Black, rectangle2D);
        }

        /// <summary>
        /// Joins the tile region with the shape of each offcut that has an AcceptorRegion. Scaling
        /// is applied before translation, so x and y are in output units.
        /// </summary>
        protected virtual Area GetOffcutArea(TileReuseData data, int x, int y, double scale, List<Rectangle2D> offcutBounds)
        {
            Area area = new Area(data.TileRegion.Area);
            area.GetBounds();
            foreach (TileOffcut offcut in data.Offcuts)
            {
                if (offcut.AcceptorRegion != null)
                {
                    Area area2 = new Area(offcut.Shape);
                    area.Add(area2);
                }
            }
            area = area.CreateTransformedArea(AffineTransform.GetScaleInstance(scale, scale));
            area = area.CreateTransformedArea(AffineTransform.GetTranslateInstance(x, y));
            return area;
        }

        protected virtual void DrawTileDxfOffcut(int index)
        {
        }

        /// <summary>
        /// Dispatches by runtime type. TileReuseData draws the tile; an int or a Tuple&lt;int,
        /// int&gt; goes to the index-based DXF hooks; a Tuple&lt;TileReuseData, int&gt; goes to the
        /// data overload. Any other object is ignored.
        /// </summary>
        protected override void DrawObject(object obj)
        {
            if (obj is TileReuseData tileReuseData)
            {
                DrawTileReuseData(tileReuseData);
                return;
            }
            if (obj is int value)
            {
                DrawTileDxfOffcut(value);
                return;
            }
            if (obj is Tuple<int, int> indexPair)
            {
                DrawTileDxfOffcutPart(indexPair.Item1, indexPair.Item2);
                return;
            }
            if (!(obj is Tuple<TileReuseData, int> dataAndIndex))
            {
                return;
            }
            DrawTileDxfOffcutPart(dataAndIndex.Item1, dataAndIndex.Item2);
        }

        protected virtual void DrawTileDxfOffcutPart(int dataIndex, int index)
        {
        }

        protected virtual void DrawTileDxfOffcutPart(TileReuseData data, int index)
        {
        }
    }
}
