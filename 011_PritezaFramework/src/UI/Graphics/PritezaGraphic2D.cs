/*
 * Draws 2D plan content onto a GDI+ surface: tiled regions with textures or flat fills, tile
 * outlines, decoration tiles, reused-offcut markings, area labels and starting points. Most sizes
 * and colors come from properties that switch between screen values and print or output values
 * scaled by Dpi. Colors come either from ColorSchema or from stored fields, depending on
 * UseColorSchema. DrawTiledRegion is the main entry and calls the other draw helpers in a fixed
 * layer order. The tile-reuse helpers share one numbering of donor entries, so each donor and its
 * acceptors get the same color and label in every region.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections.Generic;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.DraftElements.Lines;
using Priteza.Datamodel.Output;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiles.Tiling.TileOffcuts;
using Priteza.Datamodel.Tiling;
using Priteza.Datamodel.Tiling.Decoration;
using Priteza.Framework.DraftElements;
using Priteza.Framework.Skin;
using Priteza.Framework.Util;
using Matrix = System.Drawing.Drawing2D.Matrix;

namespace Priteza.Framework.UI.Graphics
{
	public partial class PritezaGraphic2D : Graphic2D
	{
		public const double SELECTED_DIMENSION_HIGHLIGHT = 2d;

		/// <summary>
		/// Lazily built palette for reuse groups, filled on the first read of ReuseColors and then
		/// shared by all instances.
		/// </summary>
		private static List<KnownColor> reuseColors;

		protected List<(string, RoomObjectCollection)> roomObjectCollections;

		/// <summary>
		/// These fields are filled from ColorSchema when the instance is created. Their getters
		/// return them only while UseColorSchema is false.
		/// </summary>
		private Color regionBrushColor = ColorSchema.RegionGraphic.RegionBrushColor;
		private Color selectedRegionBrushColor = ColorSchema.RegionGraphic.SelectedRegionBrushColor;
		private Color selectedRegionPenColor = ColorSchema.RegionGraphic.SelectedRegionPenColor;
		private Color regionPenColor = ColorSchema.RegionGraphic.RegionPenColor;
		private Color tilePenColor = ColorSchema.RegionGraphic.TilePenColor;
		private Color startingPointPenColor = ColorSchema.RegionGraphic.StartingPointPenColor;
		protected bool highlightMode = true;
		private Color highlightPenColor = ColorSchema.LevelGraphic.HighlightPenColor;
		private Color highlightRoomElementPenColor = ColorSchema.LevelGraphic.HighlightRoomElementPenColor;
		private Color highlightFillColor = ColorSchema.LevelGraphic.HighlightFillColor;
		private Color apertureColor = ColorSchema.LevelGraphic.ApertureColor;
		private Color wallBorderColor = ColorSchema.LevelGraphic.WallBorderColor;
		private Color openingApertureColor = ColorSchema.LevelGraphic.OpeningApertureColor;
		private Color wallColor = ColorSchema.LevelGraphic.WallColor;
		private static readonly Color outputRegionBrushColor = ColorSchema.RegionGraphic.OutputRegionColor;
		private static readonly Font defaultLabelFont = new Font("Arial", 8f);
		private static readonly Color startingPointPenColorTechi = Color.Black;
		private static readonly Color regionTechPenColor = Color.Black;
		private static readonly Color regionTechBrushColor = Color.FromArgb(100, Color.LightGray);
		private static readonly Font tileNumberFont = new Font("Arial", 8f);

		/// <summary>
		/// On screen a fixed 1-pixel pen is used. In print preview or output the width follows Dpi,
		/// e.g. 600 dpi gives 1.5 * 600 * 0.01 = 9 device units.
		/// </summary>
		public float ConstructionPenThickness
		{
			get
			{
				if (!PrintPreviewMode && !PritezaView.OutputMode)
				{
					return 1f;
				}

				return 1.5f * Dpi * 0.01f;
			}
		}

		/// <summary>
		/// Output width is 1% of Dpi, e.g. 6 at 600 dpi. The screen uses a fixed half-pixel line.
		/// </summary>
		public float StartingPointPenThickness
		{
			get
			{
				if (!PrintPreviewMode && !PritezaView.OutputMode)
				{
					return 0.5f;
				}

				return 0.01f * Dpi;
			}
		}

		public float SelectedStartingPointPenThickness
		{
			get
			{
				if (!PrintPreviewMode && !PritezaView.OutputMode)
				{
					return 3f;
				}

				return 0.01f * Dpi;
			}
		}

		/// <summary>
		/// Divides by Scale so the marker keeps a constant on-screen size, e.g. Scale 2 gives 3.5
		/// model units. Only the interactive path adds DPI compensation.
		/// </summary>
		public float SelectedStartingPointRadius
		{
			get
			{
				double result = 7 / Scale;
				if (!PrintPreviewMode && !PritezaView.OutputMode)
				{
					return (float)DpiCompensateHelper.CompensateDpi(result);
				}

				return (float)result;
			}
		}

		public Color StartingPointBrushColor
		{
			get
			{
				// Interactive mode uses white at alpha 50 so content under the marker stays
				// visible. Output uses opaque white.
				if (!OutputMode)
				{
					return Color.FromArgb(50, Color.White);
				}

				return Color.White;
			}
		}

		/// <summary>
		/// Always Dpi-relative, with no screen special case, e.g. 6 at 600 dpi.
		/// </summary>
		public float RoomObjectPenThickness => Dpi * 0.01f;

		/// <summary>
		/// Same pattern for every color property below: when UseColorSchema is true the getter
		/// reads ColorSchema directly, and a value assigned through the setter only shows once
		/// UseColorSchema is false.
		/// </summary>
		public Color RegionBrushColor
		{
			get
			{
				if (!UseColorSchema)
				{
					return regionBrushColor;
				}

				return ColorSchema.RegionGraphic.RegionBrushColor;
			}
			set { regionBrushColor = value; }
		}

		protected static Color OutputRegionBrushColor => outputRegionBrushColor;

		public Color SelectedRegionBrushColor
		{
			get
			{
				if (!UseColorSchema)
				{
					return selectedRegionBrushColor;
				}

				return ColorSchema.RegionGraphic.SelectedRegionBrushColor;
			}
			set { selectedRegionBrushColor = value; }
		}

		public Color SelectedRegionPenColor
		{
			get
			{
				if (!UseColorSchema)
				{
					return selectedRegionPenColor;
				}

				return ColorSchema.RegionGraphic.SelectedRegionPenColor;
			}
			set { selectedRegionPenColor = value; }
		}

		public Color RegionPenColor
		{
			get
			{
				if (!UseColorSchema)
				{
					return regionPenColor;
				}

				return ColorSchema.RegionGraphic.RegionPenColor;
			}
			set { regionPenColor = value; }
		}

		public Color TilePenColor
		{
			get
			{
				if (!UseColorSchema)
				{
					return tilePenColor;
				}

				return ColorSchema.RegionGraphic.TilePenColor;
			}
			set { tilePenColor = value; }
		}

		public Color StartingPointPenColor
		{
			get
			{
				if (!UseColorSchema)
				{
					return startingPointPenColor;
				}

				return ColorSchema.RegionGraphic.StartingPointPenColor;
			}
			set { startingPointPenColor = value; }
		}

		protected static List<Tuple<uint, SizeF, int>> TileIndices { get; set; }

		private static Font DefaultLabelFont => defaultLabelFont;

		public bool DrawSaniIndecies { get; set; }
		public bool NavigationMode { get; set; }

		public bool OutputMode => PritezaView.OutputMode;

		protected bool EdgesMode => PritezaView.EdgesMode;

		protected bool InteractiveMode => !OutputMode;

		/// <summary>
		/// Clipping to the visible rectangle is only enabled for interactive drawing, so print and
		/// output render everything.
		/// </summary>
		protected override bool EnableClipRectangle => !PrintPreviewMode && !OutputMode;

		public bool HighlightMode
		{
			get { return highlightMode; }
			set { highlightMode = value; }
		}

		public Color HighlightPenColor
		{
			get
			{
				if (!UseColorSchema)
				{
					return highlightPenColor;
				}

				return ColorSchema.LevelGraphic.HighlightPenColor;
			}
			set { highlightPenColor = value; }
		}

		public Color HighlightRoomElementPenColor
		{
			get
			{
				if (!UseColorSchema)
				{
					return highlightRoomElementPenColor;
				}

				return ColorSchema.LevelGraphic.HighlightRoomElementPenColor;
			}
			set { highlightRoomElementPenColor = value; }
		}

		public Color HighlightFillColor
		{
			get
			{
				if (!UseColorSchema)
				{
					return highlightFillColor;
				}

				return ColorSchema.LevelGraphic.HighlightFillColor;
			}
			set { highlightFillColor = value; }
		}

		public Color ApertureColor
		{
			get
			{
				if (!UseColorSchema)
				{
					return apertureColor;
				}

				return ColorSchema.LevelGraphic.ApertureColor;
			}
			set { apertureColor = value; }
		}

		public Color WallBorderColor
		{
			get
			{
				if (!UseColorSchema)
				{
					return wallBorderColor;
				}

				return ColorSchema.LevelGraphic.WallBorderColor;
			}
			set { wallBorderColor = value; }
		}

		public Color OpeningApertureColor
		{
			get
			{
				if (!UseColorSchema)
				{
					return openingApertureColor;
				}

				return ColorSchema.LevelGraphic.OpeningApertureColor;
			}
			set { openingApertureColor = value; }
		}

		public Color WallColor
		{
			get
			{
				if (!UseColorSchema)
				{
					return wallColor;
				}

				return ColorSchema.LevelGraphic.WallColor;
			}
			set { wallColor = value; }
		}

		/// <summary>
		/// Screen markers are 5 pixels. For output the size scales with Dpi, e.g. 600 / 40.4 ≈
		/// 14.85.
		/// </summary>
		protected double MarkerSize
		{
			get
			{
				if (!PrintPreviewMode && !PritezaView.OutputMode)
				{
					return 5;
				}

				return Dpi / 40.4;
			}
		}

		/// <summary>
		/// At 600 dpi the output width is 0.7 * 600 * 0.01 = 4.2.
		/// </summary>
		protected float ThinPenThickness
		{
			get
			{
				if (!PrintPreviewMode && !PritezaView.OutputMode)
				{
					return 1f;
				}

				return 0.7f * Dpi * 0.01f;
			}
		}

		public bool DoNotDrawUserInfoForTile { get; set; }

		public bool DoNotDrawDraftElements { get; set; }

		/// <summary>
		/// GDI+ measures dash pattern entries in multiples of the pen width, so the dashes scale
		/// with the pen. Solid or any other style leaves the pen's existing pattern unchanged.
		/// </summary>
		protected void ApplyOutputLineStyle(OutputLineStyle lineStyle, Pen pen)
		{
			if (lineStyle == OutputLineStyle.Dash)
			{
				pen.DashPattern = new[] { 6f, 3f };
				return;
			}

			if (lineStyle == OutputLineStyle.Dot)
			{
				pen.DashPattern = new[] { 1f, 3f };
				return;
			}

			if (lineStyle == OutputLineStyle.DashDot)
			{
				pen.DashPattern = new[] { 6f, 2f, 1f, 2f };
			}
		}

		/// <summary>
		/// Builds the matrix that maps texture image pixels onto one tile in device space. The
		/// steps are prepended, so a pixel is first scaled (with flips) to tile size, then moved to
		/// the tile's corner, then rotated about the tile center, and finally passed through the
		/// view matrix. Example: a 300 mm tile with a 600 px image scales by 0.5 per pixel. Only
		/// the first DecorationTile matching this tile region is used. FlipMode 1 mirrors X, 2
		/// mirrors Y and 3 mirrors both; any other mode means no flip.
		/// </summary>
		public static Matrix CreateTextureMatrix(Matrix viewMatrix, AffineTransform regInViewMatrix, TiledRegion tiledRegion, TileRegion tileRegion, bool isInverted, int imageWidth, int imageHeight)
		{
			Matrix result = new Matrix();
			double tileWidth = tileRegion.Tile.OriginalWidth;
			double tileHeight = tileRegion.Tile.OriginalHeight;
			Point2D point2D = regInViewMatrix.Transform(tileRegion.TileCenter);
			double angleInGrid = tileRegion.Angle - tileRegion.TiledRegion.TileGridAngle;
			var flipX = 1;
			var flipY = 1;
			foreach (DecorationTile item in tiledRegion.DecorationMap)
			{
				if (item.TileRegion == tileRegion)
				{
					if (item.FlipMode == 1)
					{
						flipX = -1;
						break;
					}

					if (item.FlipMode == 2)
					{
						flipY = -1;
						break;
					}

					if (item.FlipMode == 3)
					{
						flipX = -1;
						flipY = -1;
						break;
					}

					break;
				}
			}

			// When a simple schema cuts its main tile larger than the tile's original size, the
			// texture is stretched to the larger dimension. For example, a 300x300 tile with
			// CuttedWidth 450 draws 450 wide and 300 high.
			SimpleSchema simpleSchema = tiledRegion.TilingSchema as SimpleSchema;
			if (simpleSchema != null && simpleSchema.CutTile && tileRegion.Tile == simpleSchema.MainTile && (simpleSchema.CuttedWidth > tileWidth || simpleSchema.CuttedHeight > tileHeight))
			{
				double stretchedWidth = ((simpleSchema.CuttedWidth > tileWidth) ? simpleSchema.CuttedWidth : tileWidth);
				double stretchedHeight = ((simpleSchema.CuttedHeight > tileHeight) ? simpleSchema.CuttedHeight : tileHeight);
				tileWidth = stretchedWidth;
				tileHeight = stretchedHeight;
			}

			result.Multiply(viewMatrix);
			// Angles are combined in radians and converted to degrees for RotateAt. The extra 180
			// degrees turns the image half a revolution.
			double rotationDegrees = (regInViewMatrix.Angle - angleInGrid + tileRegion.TiledRegion.TilingSchema.TileAngle + tileRegion.TiledRegion.TileGridAngle) * 180 / System.Math.PI + 180;
			result.RotateAt((float)rotationDegrees, new PointF((float)point2D.X, (float)point2D.Y));
			// The tile center minus half the (possibly stretched) size gives the corner where
			// image pixel (0,0) lands.
			PointF pointF = new PointF((float)(point2D.X - tileWidth / 2.0), (float)(point2D.Y - tileHeight / 2.0));
			result.Translate(pointF.X, pointF.Y);
			result.Scale((float)tileWidth / (float)imageWidth * flipX, (float)tileHeight / (float)imageHeight * flipY);
			if (isInverted)
			{
				result.Scale(-1f, 1f);
			}

			return result;
		}

		public static Color StartingPointPenColorTechi => startingPointPenColorTechi;

		public static Color RegionTechPenColor => regionTechPenColor;

		public static Color RegionTechBrushColor => regionTechBrushColor;

		public static Font TileNumberFont => tileNumberFont;

		/// <summary>
		/// Returns bounds in device coordinates, because the area is passed through the current
		/// view Matrix before it is measured.
		/// </summary>
		public RectangleF GetAreaBounds(Area area)
		{
			AffineTransform tx = new AffineTransform(Matrix);
			Area area2 = area.CreateTransformedArea(tx);
			return (RectangleF)area2.GetBounds();
		}

		/// <summary>
		/// Draws the area's size as a label on a background box, at a spot found inside the area,
		/// or draws nothing if no spot fits.
		/// </summary>
		protected void DrawAreaSizeLabel(Area area)
		{
			if (area == null)
			{
				return;
			}

			// Dividing by 1,000,000 yields square metres. Labels under 0.01 m² are skipped, and so
			// are null areas.
			double areaSquareMetres = area.CalculateArea() / 1000000.0;
			if (areaSquareMetres < 0.01)
			{
				return;
			}

			// The metric text uses format "F", e.g. 2.5 becomes "2.50". The imperial text is
			// converted and rounded to two decimals.
			string areaText = ((Get.CurrentMeasurementSystem != Unit.MeasurementSystem.Imperial) ? (areaSquareMetres.ToString("F") + " " + FrameworkStrings.SHORT_SQUARE_METRE) : (System.Math.Round(Unit.ConvertSquareMeterToSquareFoot(areaSquareMetres), 2) + " " + FrameworkStrings.SHORT_SQUARE_FOOT));
			// On screen the size follows the zoom (Scale / UnitScale) but is capped at 8 points.
			// Print preview keeps the DPI-compensated size.
			double fontSize = DpiCompensateHelper.CompensateDpi(7) / InnerScale;
			if (!PrintPreviewMode)
			{
				fontSize *= Scale / UnitScale;
				fontSize = System.Math.Min(fontSize, 8.0);
			}

			using Font font = new Font(Get.SkinManager.Skin.DefaultFontFamily, (float)fontSize);
			using StringFormat stringFormat = new StringFormat();
			stringFormat.Alignment = StringAlignment.Center;
			stringFormat.LineAlignment = StringAlignment.Center;
			SizeF sizeF = Graphics.MeasureString(areaText, font, new PointF(0f, 0f), stringFormat);
			// The text is measured in device pixels. Mapping its two corners back through
			// TransformCursorPosition gives the label size in model units, which FindLabelCenter
			// needs.
			Point2D textOriginInModel = new Point2D(TransformCursorPosition(0f, 0f));
			Point2D textCornerInModel = new Point2D(TransformCursorPosition(sizeF.Width, sizeF.Height));
			Point2D labelCenter = FindLabelCenter(area, new SizeF((float)System.Math.Abs(textCornerInModel.X - textOriginInModel.X), (float)System.Math.Abs(textCornerInModel.Y - textOriginInModel.Y)), new List<Rectangle2D> { area.GetBounds() });
			if (labelCenter.IsNaN())
			{
				return;
			}

			// The center found in model space is moved back to device space so the label box can
			// be drawn in pixels.
			labelCenter = Transform(labelCenter);
			RectangleF rectangleF = new RectangleF((float)labelCenter.X - sizeF.Width / 2f, (float)labelCenter.Y - sizeF.Height / 2f, sizeF.Width, sizeF.Height);
			Brush backBrush = (OutputMode ? ((Brush)Brushes.White) : ((Brush)new SolidBrush(ColorSchema.BackgroundColor)));
			Brush fontBrush = (OutputMode ? ((Brush)Brushes.Black) : ((Brush)new SolidBrush(ColorSchema.FontColor)));
			Graphics.FillRectangle(backBrush, rectangleF.X, rectangleF.Y, rectangleF.Width, rectangleF.Height);
			Graphics.DrawString(areaText, font, fontBrush, new PointF(rectangleF.X, rectangleF.Y));
		}

		/// <summary>
		/// In output mode the volume info can also be forced on by one particular ViewMode of the
		/// associated draft mode, even when the layer is off.
		/// </summary>
		protected bool IsVolumeInfoVisible()
		{
			bool isVisible = ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.VolumeInfo);
			if (!isVisible && OutputMode)
			{
				AssociatedMode associatedMode = DraftElementManager.GetAssociatedMode();
				if (associatedMode != null && associatedMode.ViewMode == 16384)
				{
					return true;
				}
			}

			return isVisible;
		}

		protected void FillTechnicalRegion(Pen pen, TechnicalRegionTypes regionType, Shape shape)
		{
			Color technicalRegionColor = ColorSchema.GetTechnicalRegionColor(regionType);
			using Brush brush = new SolidBrush(Color.FromArgb(OutputMode ? 30 : 50, technicalRegionColor));
			DrawShape(shape, pen, brush);
		}

		/// <summary>
		/// Breadth-first search for a spot where the whole label fits inside the area. Each
		/// candidate at least as large as the label is tested at its center, and otherwise split
		/// into four quarters for the next level. The recursion ends once the quarters are smaller
		/// than the label. Example: a 100x40 label in 800x400 bounds tries 800x400, then 400x200,
		/// 200x100 and 100x50 cells. The 50x25 cells are too small, so NaN is returned.
		/// </summary>
		private Point2D FindLabelCenter(Area area, System.Drawing.SizeF size, List<Rectangle2D> candidates)
		{
			List<Rectangle2D> quarters = new List<Rectangle2D>();
			foreach (Rectangle2D item in candidates)
			{
				if (!(item.Width < (double)size.Width) && !(item.Height < (double)size.Height))
				{
					Point2D center = item.Center;
					// The center must lie in the area and so must the full label rectangle
					// centered there, not just the point.
					if (area.Contains(center) && area.Contains(center.X - (double)(size.Width / 2f), center.Y - (double)(size.Height / 2f), size.Width, size.Height))
					{
						return center;
					}

					quarters.Add(new Rectangle2D(item.X, item.Y, item.Width / 2.0, item.Height / 2.0));
					quarters.Add(new Rectangle2D(item.X, item.CenterY, item.Width / 2.0, item.Height / 2.0));
					quarters.Add(new Rectangle2D(item.CenterX, item.Y, item.Width / 2.0, item.Height / 2.0));
					quarters.Add(new Rectangle2D(item.CenterX, item.CenterY, item.Width / 2.0, item.Height / 2.0));
				}
			}

			if (quarters.Count > 0)
			{
				return FindLabelCenter(area, size, quarters);
			}

			return Point2D.NaN;
		}

		/// <summary>
		/// Fills each tile region with its texture or diffuse brush, optionally outlined, then
		/// draws the decoration tiles over all tiles. When both plane and surface are given, tiles
		/// are projected onto the surface instead of being transformed by the matrix.
		/// </summary>
		protected void DrawTileRegions(TiledRegion tiledRegion, AffineTransform transform, bool isInverted, bool useTilePens, bool drawOutline = true, Plane plane = null, Surface surface = null)
		{
			for (int i = 0; i < tiledRegion.TileRegions.Count; i++)
			{
				TileRegion tileRegion = tiledRegion.TileRegions[i];
				Area area = null;
				if (plane != null && surface != null)
				{
					area = plane.Project2(tileRegion.Area, surface);
				}
				else
				{
					area = tileRegion.Area.CreateTransformedArea(transform);
				}

				TileDrawingInfo tileBrush = TileBrushesManager.GetTileBrush(tileRegion);
				// Tiles with no drawing info from TileBrushesManager are skipped entirely,
				// including their outline.
				if (tileBrush == null)
				{
					continue;
				}

				if (tileBrush.TextureBrush != null)
				{
					AffineTransform textureTransform = transform;
					// For projected surfaces the texture is rotated a further π, which is added on
					// top of a copy so the caller's transform is not modified.
					if (surface != null)
					{
						textureTransform = new AffineTransform(transform);
						textureTransform.Concatenate(AffineTransform.GetRotateInstance(System.Math.PI));
					}

					using Matrix matrix = CreateTextureMatrix(Matrix, textureTransform, tiledRegion, tileRegion, isInverted, tileBrush.ImageWidth, tileBrush.ImageHeight);
					// The brush's Transform property receives its own copy of the matrix, so
					// disposing this one afterwards does not affect the brush.
					tileBrush.TextureBrush.Transform = matrix;
				}

				// A texture brush is preferred; the diffuse brush is used when there is none.
				Brush brush = (Brush)tileBrush.TextureBrush ?? tileBrush.DiffuseBrush;
				bool showTileColors = OutputMode && ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.TilesColors);
				using Pen pen = (drawOutline ? ((!useTilePens && !showTileColors) ? new Pen(TilePenColor) : (Pen)GetTileCutPen(tileRegion).Clone()) : null);
				DrawShape(area, pen, brush);
			}

			DrawDecorationTiles(tiledRegion, transform);
		}

		/// <summary>
		/// Draws a tiled region in layer order: textures, plain area fill, tile outlines, selection
		/// outline, decorations, reused-tile marks, index labels in output, then the starting
		/// point. The Textures and Tiles layers together decide whether the flat region fill is
		/// needed.
		/// </summary>
		public void DrawTiledRegion(TiledRegion tiledRegion, Area transformedArea, AffineTransform rivMatrix, bool isInverted, System.Collections.IEnumerable regionsInView, bool isSelected, bool drawStartingPoint = true)
		{
			bool texturesEnabled = ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.Textures);
			bool tilesEnabled = ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.Tiles);
			// Textures are drawn whenever their layer is on, except in output when the Tiles layer
			// is also on.
			if (texturesEnabled && (!tilesEnabled || !OutputMode))
			{
				DrawTiledRegionWithTextures(tiledRegion, transformedArea, rivMatrix, isInverted);
			}

			if (!DoNotDrawUserInfoForTile)
			{
				// The flat fill is drawn only without textures, and only when tiles are hidden or
				// the region is unselected in interactive mode.
				if ((!tilesEnabled || (!isSelected && !OutputMode)) && !texturesEnabled)
				{
					DrawRegionArea(transformedArea, isSelected, drawShape: true, drawFill: true);
				}

				if (DrawTilesOutline)
				{
					DrawFlooringTileRegionsWithColors(tiledRegion, rivMatrix, tilesEnabled);
				}

				// The selection outline is drawn again after the tile outlines so it stays on top
				// of them.
				if (isSelected && !OutputMode)
				{
					DrawRegionArea(transformedArea, isSelected, drawShape: true, drawFill: false);
				}

				DrawDecorationTiles(tiledRegion, rivMatrix);
				if (ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.ReusedTiles))
				{
					// Reuse data is computed on demand through the operation manager before the
					// reuse marks are drawn.
					if (Get.TileSelector.TileReuseData == null)
					{
						Get.OperationManager.Execute("List<TilePacketInfo> Output::TilePacketInfos()", null);
					}

					DrawReusedTiles(tiledRegion, rivMatrix);
				}

				if (OutputMode)
				{
					if (ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.RoomText))
					{
						DrawHorizontalTextureTileRegionIndices(tiledRegion, rivMatrix);
					}
					else if (ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.WorktopText))
					{
						DrawPatternTileRegionIndices(tiledRegion, rivMatrix);
					}
				}

				// The starting point is drawn only interactively, and not for the current region
				// or for a tiled region whose parent free border region is current.
				if (drawStartingPoint && !OutputMode && !(tiledRegion.ParentRegion is FreeBorderRegion freeBorderRegion && Get.CurRegion == freeBorderRegion) && ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.WorktopText) && Get.CurRegion != tiledRegion)
				{
					DrawStartingPoint(tiledRegion.StartingPoint, rivMatrix, GetTiledRegionStartingPointRadius(), false);
				}
			}
		}

		/// <summary>
		/// Takes every KnownColor value, drops the first 27 enum entries and Black, and caches the
		/// rest in enum order. If the enum values cannot be read as KnownColor[], the result is
		/// null.
		/// </summary>
		protected static List<KnownColor> ReuseColors
		{
			get
			{
				if (reuseColors == null)
				{
					if (!(Enum.GetValues(typeof(KnownColor)) is KnownColor[] knownColors))
					{
						return reuseColors;
					}

					reuseColors = knownColors.ToList();
					reuseColors.RemoveRange(0, 27);
					reuseColors.Remove(KnownColor.Black);
				}

				return reuseColors;
			}
		}

		/// <summary>
		/// Indexes past the end of the palette, or a null palette, fall back to white.
		/// </summary>
		private static Color GetReuseColor(int index)
		{
			if (ReuseColors == null || index >= ReuseColors.Count)
			{
				return Color.White;
			}

			return Color.FromKnownColor(ReuseColors[index]);
		}

		/// <summary>
		/// Collects this region's donor tile regions and acceptor regions, each tagged with the
		/// number of its reuse entry. The number grows for every counted entry in all regions, so
		/// one group has the same number wherever it appears. Within each list the scan stops at
		/// the first entry with no used offcuts. Returns null when there is no reuse data.
		/// </summary>
		private List<Tuple<TileRegion, int>> GetReusedTileRegions(TiledRegion tiledRegion)
		{
			if (Get.TileSelector.TileReuseData == null)
			{
				return null;
			}

			List<Tuple<TileRegion, int>> reusedRegions = new List<Tuple<TileRegion, int>>();
			int reuseIndex = 0;
			foreach (KeyValuePair<uint, List<TileReuseData>> item in Get.TileSelector.TileReuseData)
			{
				for (int i = 0; i < item.Value.Count; i++)
				{
					TileReuseData tileReuseData = item.Value[i];
					if (!HasUsedOffcuts(tileReuseData))
					{
						break;
					}

					if (tiledRegion == tileReuseData.TileRegion.TiledRegion)
					{
						reusedRegions.Add(new Tuple<TileRegion, int>(tileReuseData.TileRegion, reuseIndex));
					}

					foreach (TileOffcut offcut in tileReuseData.Offcuts)
					{
						if (offcut.AcceptorRegion != null && tiledRegion == offcut.AcceptorRegion.TiledRegion)
						{
							reusedRegions.Add(new Tuple<TileRegion, int>(offcut.AcceptorRegion, reuseIndex));
						}
					}

					reuseIndex++;
				}
			}

			return reusedRegions;
		}

		/// <summary>
		/// An offcut counts as used once it has an acceptor region.
		/// </summary>
		private static bool HasUsedOffcuts(TileReuseData reuseData)
		{
			return reuseData.Offcuts.Any((TileOffcut offcut) => offcut.AcceptorRegion != null);
		}

		public void DrawReusedTiles(TiledRegion tiledRegion, AffineTransform rivMatrix)
		{
			if (Get.TileSelector.TileReuseData == null)
			{
				return;
			}

			List<Tuple<TileRegion, int>> reusedRegions = GetReusedTileRegions(tiledRegion);
			List<TileReuseData> donors = new List<TileReuseData>();
			foreach (KeyValuePair<uint, List<TileReuseData>> item in Get.TileSelector.TileReuseData)
			{
				foreach (TileReuseData reuseData in item.Value)
				{
					// Built with the same filter and order as the index in GetReusedTileRegions,
					// so donors[index] is the donor entry for that index and the bold font marks
					// the donor tile, italic its acceptors.
					if (reuseData.Offcuts.Count != 0 && HasUsedOffcuts(reuseData))
					{
						donors.Add(reuseData);
					}
				}
			}

			if (reusedRegions != null)
			{
				// Both fonts are created once for all labels and disposed after the loop.
				Font fonthBold = getHorizontalLabelFont(6.5, FontStyle.Bold);
				Font fonthItalic = getHorizontalLabelFont(6.5, FontStyle.Italic);
				foreach (Tuple<TileRegion, int> reusedRegion in reusedRegions)
				{
					// The tuple's number indexes the donors list built above, which selects the
					// bold or italic font.
					Font font = ((reusedRegion.Item1 == donors[reusedRegion.Item2].TileRegion) ? fonthBold : fonthItalic);
					DrawReusedTileRegion(font, reusedRegion.Item1, reusedRegion.Item2, rivMatrix);
				}

				fonthBold.Dispose();
				fonthItalic.Dispose();
			}
		}

		/// <summary>
		/// Fills the tile region with its group color and writes the group number at a corner label
		/// position. The text is centered in a 200x200 device box around that point, so it needs no
		/// measuring.
		/// </summary>
		public void DrawReusedTileRegion(Font font, TileRegion tileRegion, int index, AffineTransform rivMatrix)
		{
			Color color = GetReuseColor(index);
			// Converts the label offset to model units. On screen it is scaled by 3 / Scale, so
			// the inset stays about the same on screen at any zoom; in print preview it uses a
			// DPI-compensated factor of 2.
			double labelOffset = font.Size / InnerScale;
			if (!PrintPreviewMode)
			{
				labelOffset *= 3.0 / Scale;
			}
			else
			{
				labelOffset *= DpiCompensateHelper.CompensateDpi(2);
			}

			// The position is in the tile's own model space. It goes through the region-in-view
			// transform and then the view Matrix to reach device pixels.
			Point2D point = GetReuseLabelPosition(tileRegion, labelOffset);
			point = rivMatrix.Transform(point);
			point = new AffineTransform(Matrix).Transform(point);
			using SolidBrush brush = new SolidBrush(color);
			Area area = tileRegion.Area.CreateTransformedArea(rivMatrix);
			DrawShape(area, brush);
			float halfBoxSize = 100f;
			StringFormat stringFormat = new StringFormat();
			stringFormat.Alignment = StringAlignment.Center;
			stringFormat.LineAlignment = StringAlignment.Center;
			using StringFormat format = stringFormat;
			Graphics.DrawString(index.ToString(), font, Brushes.Black, new RectangleF((float)point.X - halfBoxSize, (float)point.Y - halfBoxSize, 2f * halfBoxSize, 2f * halfBoxSize), format);
		}

		/// <summary>
		/// Picks a tile corner that lies inside both the tiled region and the tile's own area, then
		/// moves it inward by offset along both tile axes. Corners are inset 1 unit so that edge
		/// points still pass the Contains tests. The order of the checks decides the preferred
		/// corner. If no corner qualifies, the vector is zero, the signs give a zero inward step,
		/// and the label sits at the tile center.
		/// </summary>
		private Point2D GetReuseLabelPosition(TileRegion tileRegion, double offset)
		{
			Area area = tileRegion.TiledRegion.Area;
			Vector2D axisX = Vector2D.OrtX.Rotate(tileRegion.Angle);
			Vector2D axisY = Vector2D.OrtY.Rotate(tileRegion.Angle);
			Vector2D halfWidth = (double)(tileRegion.Tile.Width / 2f - 1f) * axisX;
			Vector2D halfHeight = (double)(tileRegion.Tile.Height / 2f - 1f) * axisY;
			// The half-extent signs depend on the surface: horizontal surfaces flip the Y axis,
			// and non-horizontal surfaces that are not reversed flip the X axis.
			if (tileRegion.Surface.Type == SurfaceType.Horizontal)
			{
				halfHeight *= -1.0;
			}
			else if (!tileRegion.Surface.Reversed)
			{
				halfWidth *= -1.0;
			}

			Point2D point2D = tileRegion.TileCenter - halfWidth + halfHeight;
			Point2D point2D2 = tileRegion.TileCenter + halfWidth + halfHeight;
			Point2D point2D3 = tileRegion.TileCenter + halfWidth - halfHeight;
			Point2D point2D4 = tileRegion.TileCenter - halfWidth - halfHeight;
			// The signs of this half-size vector select the corner. If the second corner passes,
			// it keeps both signs positive.
			Vector2D other = new Vector2D(tileRegion.Tile.Width / 2f, tileRegion.Tile.Height / 2f);
			if (area.Contains(point2D) && tileRegion.Area.Contains(point2D))
			{
				other.X *= -1.0;
			}
			else if (!area.Contains(point2D2) || !tileRegion.Area.Contains(point2D2))
			{
				if (area.Contains(point2D3) && tileRegion.Area.Contains(point2D3))
				{
					other.Y *= -1.0;
				}
				else if (area.Contains(point2D4) && tileRegion.Area.Contains(point2D4))
				{
					other *= -1.0;
				}
				else
				{
					other = Vector2D.Zero;
				}
			}

			if (tileRegion.Surface.Type == SurfaceType.Horizontal)
			{
				other.Y *= -1.0;
			}

			// Steps opposite to the chosen corner's signs. Example, with the tile's half-size
			// vector (150, 100), its inward step (-1, -1) and offset 10: the tile's local corner
			// vector becomes (140, 90), which is then rotated by the tile angle.
			Vector2D inwardStep = new Vector2D(-1 * System.Math.Sign(other.X), -1 * System.Math.Sign(other.Y));
			Vector2D vector = other.Rotate(tileRegion.Angle);
			inwardStep = inwardStep.Rotate(tileRegion.Angle);
			vector += inwardStep * offset;
			return tileRegion.TileCenter + vector;
		}

		public double GetTiledRegionStartingPointRadius()
		{
			// At Scale 0.2 or below the radius is halved, which keeps small zoom levels from
			// showing oversized markers. A NaN Scale also takes the halved branch.
			if (!(Scale > 0.2))
			{
				return SelectedStartingPointRadius / 2f;
			}

			return SelectedStartingPointRadius;
		}

		/// <summary>
		/// With the Lines layer on, only the outline is drawn and drawFill is ignored. Otherwise
		/// the fill uses the selected color interactively, the output color in output, and the
		/// normal region color in all other cases.
		/// </summary>
		protected void DrawRegionArea(Area area, bool isSelected, bool drawShape, bool drawFill)
		{
			using Pen pen = new Pen((isSelected && !OutputMode) ? SelectedRegionPenColor : RegionPenColor, (isSelected && !OutputMode) ? 2 : 1);
			if (ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.Lines))
			{
				DrawShape(area, drawShape ? pen : null, null);
				return;
			}

			using Brush brush = new SolidBrush((isSelected && !OutputMode) ? SelectedRegionBrushColor : (OutputMode ? OutputRegionBrushColor : RegionBrushColor));
			DrawShape(area, drawShape ? pen : null, drawFill ? brush : null);
		}
	}
}
