/*
 * Draws tiled regions, tile labels, starting points, decoration tiles and room objects with the
 * GDI+ Graphics of the shared graphic base. A tiled region is drawn in one of two ways: a
 * joint-colored fill of the whole region under each tile region's texture or diffuse brush, or
 * cut-part outlines whose colors come from the color schema. In both cases every tile area is
 * moved by the caller's region matrix before it is drawn. Tile labels come from a static
 * TileIndices list that gives one 1-based number to each distinct tile ID and grows as regions are
 * labeled. Several pens and brushes are fields whose colors are rewritten before use. Quality,
 * smoothing and text settings are changed around a draw and restored after it.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using Priteza.Datamodel;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Impacts;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Output;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiling;
using Priteza.Datamodel.Tiling.Decoration;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Equipment;
using Priteza.Framework.Document;
using Priteza.Framework.Materials;
using Priteza.Framework.Sanitary.IDM;
using Priteza.Framework.Skin;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Framework.UI.Tools;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Geom3D;
using Color = System.Drawing.Color;

#endregion

namespace Priteza.Framework.UI.Graphics
{
	/// <summary>
	/// This class provides methods for drawing 2D graphics on a given Device Context.
	/// </summary>
	public partial class PritezaGraphic2D : Graphic2D
	{
		#region Consts and variables

		public bool DrawTilesOutline { get; set; } = true;

		private Color TiledRegionPenColor = Color.Gray;
		private Color StartingPointBorderColor = ColorSchema.TiledRegionStartingPointBorderColor;

		#endregion

		#region Tiled regions properties

		private bool DrawCutParts = true;
		private Color TileCutPartLargeBorderColor = Color.White;
		private Color TileCutPartMediumBorderColor = Color.Gray;
		private Color TileCutPartSmallBorderColor = Color.White;
		private Color TileCutPartLargeFillColor = Color.White;
		private Color TileCutPartMediumFillColor = Color.Black;
		private Color TileCutPartSmallFillColor = Color.Gray;
		private Color HiddenBorderColor = Color.FromArgb(100, Color.Gray);
		/// <summary>
		/// Created on first use and reused for every tile. DrawFlooringTileRegionsWithColors and
		/// DoTileArea rewrite its color before drawing, so a tile whose cut-part lookup gives
		/// Color.Empty keeps the color left by the previous tile.
		/// </summary>
		private readonly Lazy<Pen> _tileRegionOutlinePen = new Lazy<Pen>(() => new Pen(Color.Transparent));
		/// <summary>
		/// Shared fill brush that follows the same rewrite-before-use pattern as the outline pen.
		/// </summary>
		private readonly Lazy<SolidBrush> _tileRegionFillBrush = new Lazy<SolidBrush>(() => new SolidBrush(Color.Transparent));
		/// <summary>
		/// Static, so every PritezaGraphic2D shares one pen instance. GetTileCutPen recolors it on
		/// each call and returns that same instance.
		/// </summary>
		private static readonly Lazy<Pen> tileCutPen = new Lazy<Pen>(() => new Pen(Color.DarkGreen));
		private readonly Lazy<Pen> decorationTilePen = new Lazy<Pen>(() => new Pen(Color.Blue));

		#endregion

		#region RoomObject properties

		private Color _roomObjectColor = Color.Black;

		public bool DrawSchematicRoomObjects { get; set; }

		/// <summary>
		/// When UseColorSchema is on, the getter ignores the stored value and returns the schema's
		/// level color. The setter always stores into the private field, and that value is used
		/// once the schema is switched off.
		/// </summary>
		public Color RoomObjectColor
		{
			get
			{
				if (!UseColorSchema)
					return _roomObjectColor;

				return ColorSchema.LevelGraphic.RoomObjectColor;
			}
			set
			{
				_roomObjectColor = value;
			}
		}

		#endregion

		public PritezaGraphic2D()
		{
			DoNotDrawDraftElements = false;
			DoNotDrawUserInfoForTile = false;
			NavigationMode = false;
			DrawSaniIndecies = false;
		}

		public Lazy<Pen> ProjectionLinePen = new Lazy<Pen>(() => new Pen(Color.FromArgb(255, 230, 113, 119), 0.3f));

		#region Drawing of 2D regions

		public void DrawTiledRegionWithTextures(TiledRegion tRegion, Area regionArea, AffineTransform rivMatrix, bool isInverted)
		{
			// Boja sume
			if (tRegion.JointSettings != null)	
			{
				// The joint fill is skipped only when a grout exists and its RGB is empty. With no
				// grout object at all, the joint material's diffuse color is still used.
				if (tRegion.JointSettings.Grout == null || !tRegion.JointSettings.Grout.RGB.IsEmpty)
				{
					using (var jointBrush = new SolidBrush(tRegion.JointSettings.Material.Diffuse))
					{
						DrawShape(regionArea,null, jointBrush);
					}
				}
			}

			// Boja reze
			for (var j = 0; j < tRegion.TileRegions.Count; j++)
			{
			    var tileRegion = tRegion.TileRegions[j];
			    // Moves each tile area into region space with rivMatrix before it is drawn over
			    // the joint fill.
			    var tileRegionArea = tileRegion.Area.CreateTransformedArea(rivMatrix);

                DrawTileRegionWithTexture(tRegion, tileRegion, tileRegionArea, rivMatrix, isInverted); 				
			}
		}

		protected void DrawTileRegionWithTexture(TiledRegion tiledRegion, TileRegion tileRegion, Area tileRegionArea, AffineTransform rivMatrix, bool isInverted)
		{
			// A null entry leaves this tile region undrawn, so the joint fill shows in its place.
			var info = TileBrushesManager.GetTileBrush(tileRegion);
			if (info == null) return;

			Brush brush;
			if (info.TextureBrush != null)
			{
				// The texture transform is overwritten on every call with a matrix built from the
				// canvas Matrix, the region matrix and the image's pixel size. Without this the
				// brush would keep whatever transform it last had.
				using (var matrix = CreateTextureMatrix(Matrix, rivMatrix, tiledRegion, tileRegion, isInverted, info.ImageWidth, info.ImageHeight))
					info.TextureBrush.Transform = matrix;
			}
			// Falls back to the plain diffuse brush when the tile has no texture image.
			brush = (Brush)info.TextureBrush ?? info.DiffuseBrush;

			DrawShape(tileRegionArea, null, brush);
		}	

		protected void DrawFlooringTileRegionsWithColors(TiledRegion tiledRegion, AffineTransform rivMatrix, bool isInverted)
		{
			// Resets the shared pen and brush once before the loop. DoTileArea overwrites them
			// only when a cut-part color is found, in the non-inverted gray case, or for the
			// output-mode override, so colors carry from one tile to the next.
			_tileRegionOutlinePen.Value.Color = Color.AliceBlue;
			_tileRegionFillBrush.Value.Color = Color.AliceBlue;

			// Layer states are read once for the whole region, not once per tile.
			var cutPartDrawing = ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.TileCutParts);
			var randomTateDrawing = ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.RandomTates);

			foreach (var tileRegion in tiledRegion.TileRegions)
			{
				var tileRegionArea = tileRegion.Area.CreateTransformedArea(rivMatrix);
				
				// Doing tile area
				DoTileArea(tileRegion, tileRegionArea, isInverted, cutPartDrawing, randomTateDrawing);
			}
		}

		/// <summary>
		/// Crtanje plocice
		/// </summary>
		protected void DoTileArea(TileRegion tileRegion, Area tileRegionArea, bool isInverted, bool cutPartDrawing, bool randomTateDrawing)
		{
			// A tile whose bounds miss the clip rectangle is not drawn at all.
			if (!ClipRectangle.Intersects(tileRegionArea.GetBounds()))
				return;

			// Definiranje u kojoj se procesu radi ispuna
			bool fillTileRegion = isInverted || cutPartDrawing || randomTateDrawing;

			// Definiranje boja
			if (isInverted || cutPartDrawing)	// U procesu bojanja podova preko invertinga plocica (negativno) ili nacrtane reze
			{
				// Definiranje boja
				var cutPart = tileRegion.GetCutPart();
				// For a cut part other than Green, Yellow or Red both lookups return Color.Empty,
				// and the current colors are kept.
				var penColor = GetTileCutPartFillColorFromDB(cutPart);
				var brushColor = GetTileCutPartBorderColorFromDB(cutPart);

				if (!penColor.IsEmpty) _tileRegionOutlinePen.Value.Color = penColor;
				if (!brushColor.IsEmpty) _tileRegionFillBrush.Value.Color = brushColor;
			}
			else
			{
				// Definiranje boje 
				_tileRegionOutlinePen.Value.Color= Color.Gray;
			}

			// Bez slidea, bez crtanja rezova i random tatea, light mode
			if (!isInverted && OutputMode && !cutPartDrawing)
			{
				// Output mode with neither inversion nor cut parts draws tiles in black.
				_tileRegionFillBrush.Value.Color = Color.White;
				_tileRegionOutlinePen.Value.Color = Color.Black;
			}

			// Sprema trenutno stanje quality
			var qualitySetting = UseSystemQualitySetting;
			var currentQuality = Quality;
			if (currentQuality != GraphicQuality.Default)
				repairGraphicsQuality(GraphicQuality.Default, false);

			// Ispuna
			DrawShape(tileRegionArea, fillTileRegion ? _tileRegionOutlinePen.Value : null, isInverted ? _tileRegionFillBrush.Value : null);

			// Vraca quality
			if (currentQuality != GraphicQuality.Default)
				repairGraphicsQuality(currentQuality, qualitySetting);
		}

		/// <summary>
		///     Dohvaca boju ruba reza iz postavki
		/// </summary>
		/// <param name="cutPart">Vrsta reza</param>
		/// <returns>Boja</returns>
		protected Color GetTileCutPartBorderColorFromDB(TileCutPart cutPart)
		{
			// Green, Yellow and Red map to the schema's large, medium and small colors. Any other
			// value returns Color.Empty, which DoTileArea treats as keep the current color.
			switch (cutPart)
			{
				case TileCutPart.Green:
					return ColorSchema.TileCutPartLargeBorderColor;
				case TileCutPart.Yellow:
					return ColorSchema.TileCutPartMediumBorderColor;
				case TileCutPart.Red:
					return ColorSchema.TileCutPartSmallBorderColor;
				default:
					return Color.Empty;
			}
		}

		/// <summary>
		///     Dohvaca boju ispune reza iz postavki
		/// </summary>
		/// <param name="cutPart">Vrsta reza</param>
		/// <returns>Boja</returns>
		protected Color GetTileCutPartFillColorFromDB(TileCutPart cutPart)
		{
			// Uses the same mapping as the border lookup, with the schema's fill colors.
			switch (cutPart)
			{
				case TileCutPart.Green:
					return ColorSchema.TileCutPartLargeFillColor;
				case TileCutPart.Yellow:
					return ColorSchema.TileCutPartMediumFillColor;
				case TileCutPart.Red:
					return ColorSchema.TileCutPartSmallFillColor;
				default:
					return Color.Empty;
			}
		}

		#endregion

		#region Tile indexes drawing

		private Font horizontalLabelFont()
		{
			// Reads the user's index font size on each call and returns a new Font. The caller
			// must dispose it, as both label methods do with using.
			double horizontalFontSize = Get.PritezaSettings.CurrentUserSettings.OutputIndexFontSize;
			return getHorizontalLabelFont(horizontalFontSize);
		}

		private Font getHorizontalLabelFont(double fontSize, FontStyle fontStyle = FontStyle.Regular)
		{
			// True when InnerScale differs from 1 by more than one millionth.
			var fontRotating = Math.Abs(InnerScale - 1) > 0.000001;

			// Example: a setting of 8 becomes 8 / 2.66 ≈ 3.01. With InnerScale 1 it is multiplied
			// by 1 and stays about 3.01 millimeters. Outside print preview with a different
			// InnerScale, the size is multiplied by Scale / BaseDraftElementTool.Scale * 0.254
			// instead of 1 / InnerScale.
			fontSize /= 2.66;

			fontSize *= PrintPreviewMode
							? 1/InnerScale
							: fontRotating
								  ? (Scale/BaseDraftElementTool.Scale*.254)
								  : 1/InnerScale;

			return new Font(
				Get.PritezaSettings.CurrentUserSettings.OutputIndexFontName, (float) fontSize, fontStyle,
				GraphicsUnit.Millimeter);
		}

		private void DrawHorizontalTextureTileRegionIndices(TiledRegion tRegion, AffineTransform rivMatrix)
		{
			// A null list returns at once; an empty list draws nothing.
			if (tRegion.TileRegions == null) return;

			var startingPoint = tRegion.StartingPoint;
			// The text hint and contrast are saved because the loop forces antialiased text with
			// contrast 1. Both are restored after all labels are drawn.
			var previousTextRenderingQuality = Graphics.TextRenderingHint;
			var previousTextContrast = Graphics.TextContrast;

			using (var font = horizontalLabelFont())
			{
				using (var brush = new SolidBrush(Get.PritezaSettings.CurrentUserSettings.OutputIndexColor))
				{
					using (var format = new StringFormat {Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center})
					{
						foreach (var tileRegion in tRegion.TileRegions)
						{
							// A tile gets a number only while TileIndices is set. A result of -1
							// means there is no index list, and the tile stays unlabeled.
							var index = GetTileRegionIndex(tileRegion);
							if (index == -1)
								continue;

							var tileRegionArea = tileRegion.Area.CreateTransformedArea(rivMatrix);
							// After rivMatrix the area also goes through the canvas Matrix, so
							// bounds, center and measured text all share device coordinates.
							tileRegionArea.Transform(new AffineTransform(Matrix));
							var bounds = tileRegionArea.GetBounds();
							var width = bounds.Width;
							var height = bounds.Height;

							var tileCenter = ShapeTools.FindCenterOfMass(tileRegionArea);

							// The bounds keep their width and height but are recentered on the
							// center of mass, which can lie away from the box center for irregular
							// cut tiles. Only this center is used below.
							bounds = new Rectangle2D(tileCenter.X - width / 2, tileCenter.Y - height / 2, width, height);

							Graphics.TextContrast = 1;
							Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
							var textCollectionIndex = index.ToString();

							var stringRect = Graphics.MeasureString(textCollectionIndex, font);
							// The label box is centered on the tile center and shifted by one unit
							// right and down. Because DrawString centers on the box's center, the
							// text lands one unit right of and below the center of mass.
							var textBounds = new Rectangle2D(bounds.CenterX - stringRect.Width / 2 + 1, bounds.CenterY - stringRect.Height / 2 + 1,
								stringRect.Width, stringRect.Height);


							// Tests the untransformed tile area against the untransformed starting
							// point, so the circle marks the tile that holds the starting point.
							if (ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.TiledRegionStartingPointDrawing) && tileRegion.Area.Contains(startingPoint))
							{
								var size = new SizeF((float) textBounds.Width, (float) textBounds.Height);
								var textSize = Graphics.MeasureString(index.ToString(), font, size, format);
								// The radius is half the larger text dimension divided by Scale.
								// DrawStartingPoint multiplies back by Scale / InnerScale, so with
								// InnerScale 1 a label measuring 12 by 8 gets a circle of radius
								// 6.
								DrawStartingPoint(startingPoint, rivMatrix, Math.Max(textSize.Width, textSize.Height) / 2 / Scale);
							}

							// Drawing text
							Graphics.DrawString(index.ToString(), font, brush, (float) textBounds.CenterX, (float) textBounds.CenterY, format);
						}
					}
				}
			}

			Graphics.TextRenderingHint = previousTextRenderingQuality;
			Graphics.TextContrast = previousTextContrast;
		}

		private void DrawPatternTileRegionIndices(TiledRegion tRegion, AffineTransform rivMatrix)
		{
			// Pattern regions get no index text. Only the tile that holds the starting point is
			// marked, with a circle sized for a one-digit label.
			if (tRegion.TileRegions == null) return;

			var startingPoint = tRegion.StartingPoint;

			foreach (var tileRegion in tRegion.TileRegions)
			{
				if (tileRegion.Area.Contains(startingPoint))
				{
					var tileRegionArea = tileRegion.Area.CreateTransformedArea(rivMatrix);
					tileRegionArea.Transform(new AffineTransform(Matrix));

					using (var format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
					{
						using (var font = horizontalLabelFont())
						{
							var size = Graphics.MeasureString("1", font);
							var sizeF = new SizeF(size.Width, size.Height);
							var textSize = Graphics.MeasureString("1", font, sizeF, format);
							DrawStartingPoint(startingPoint, rivMatrix, Math.Max(textSize.Width, textSize.Height) / 2 / Scale);
						}
					}
				}
			}
		}

		private static int GetTileRegionIndex(TileRegion tileRegion)
		{
			// Stays -1 when TileIndices is null.
			int index = -1;

			if (TileIndices != null)
			{
				// Vec postoji takav tile region
				var tileIndex = FindTileRegionIndex(tileRegion);
				if (tileIndex >= 0)
				{
					index = tileIndex;
				}
				else
				{
					// Dodavanje novog tile regiona
					index = TileIndices.Count + 1;
					// Indices are 1-based and given in first-seen order. With an empty list the
					// first tile ID gets 1 and the next new ID gets 2. A later region with an ID
					// already seen reuses the stored number, because the lookup matches on tile ID
					// only.
					TileIndices.Add(new Tuple<uint, SizeF, int>(tileRegion.Tile.TileID, GetTileSize(tileRegion), index));
				}
			}

			return index;

		}

		private static SizeF GetTileSize(TileRegion tileRegion)
		{
			var size = new SizeF(tileRegion.Tile.Width, tileRegion.Tile.Height);

			// Provjerava se da li ovaj tile region nije cutpart, nego li je main tile region
			// U slucaju tile region sheme cutpart regiona ne treba se gledati njihovo pozicija kod indeksiranja
			// jer tada nemaju property mainTileRegion
			if (tileRegion.TiledRegion?.TilingSchema == null) return size;

			if (!(tileRegion.TiledRegion.TilingSchema is SimpleSchema tilingSchema)) return size;

			// Provjerava se tile region main tile regiona u sreci plocice
			if (tilingSchema.CutTile)
			{
				if (tileRegion.Tile == tilingSchema.InsertedTile)
				{
					return size;
				}

				// Example: with CutTile on, a main tile of 300 by 300 and a cut size of 400 by
				// 300, the width exceeds the main tile, so 400 by 300 is stored. The inserted tile
				// always keeps its own size.
				if (tilingSchema.CuttedWidth > tilingSchema.MainTile.Width || tilingSchema.CuttedHeight > tilingSchema.MainTile.Height)
				{
					return new SizeF((float) tilingSchema.CuttedWidth, (float) tilingSchema.CuttedHeight);
				}
			}

			return size;
		}

		private static int FindTileRegionIndex(TileRegion region)
		{
			// Returns the number of the first entry with the same tile ID, or -1 when none
			// matches.
			foreach (var tileIndex in TileIndices.Where(i => i.Item1 == region.Tile.TileID))
				return tileIndex.Item3;

			return -1;
		}

		#endregion

		#region Drawing of Starting Point
		public void DrawStartingPoint(Point2D startingPoint, AffineTransform matrix, double radius, bool isSelected = false)
		{
			// NaN asks for the default selected radius.
			if (double.IsNaN(radius))
				radius = SelectedStartingPointRadius;

			// A null matrix means the point is already in region space.
			var sp = matrix != null ? matrix.Transform(startingPoint) : startingPoint;

			using (var pen = new System.Drawing.Pen(OutputMode? Color.Black: StartingPointPenColor, isSelected ? SelectedStartingPointPenThickness : StartingPointPenThickness))
			{
				using (var brush = new SolidBrush(StartingPointBrushColor))
				{
					var point = new[]
							{
								new PointF((float) sp.X, (float) sp.Y)
							};

					// Applies the canvas Matrix so the circle is drawn in device coordinates.
					Matrix.TransformPoints(point);

					// Example: radius 2, Scale 5 and InnerScale 1 give disp 10, which draws a 20
					// by 20 circle centered on the point.
					var disp = (float) (radius * Scale / InnerScale);
					var boundingRect = new RectangleF(point[0].X - disp, point[0].Y - disp, 2 * disp, 2 * disp);

					// Sprema trenutno stanje crtanja za ostale
					var currentSmoothingMode = Graphics.SmoothingMode;
					// Antialiasing is forced only when the user's visualization quality is
					// Default. The earlier smoothing mode is restored after the fill and outline.
					if (Get.PritezaSettings.CurrentUserSettings.VisualizationQuality == GraphicQuality.Default)
					{
						// Omogucava anti aliasing u standardnom modu, tj. u no preview modu
						Graphics.SmoothingMode = SmoothingMode.AntiAlias;
					}

					Graphics.FillEllipse(brush, boundingRect);
					Graphics.DrawEllipse(pen, boundingRect);

					// Vraca crtanje u prvobitno stanje
					Graphics.SmoothingMode = currentSmoothingMode;
				}
			}
		}

		#endregion

		#region Tile cut parts and decorations

		private static Pen GetTileCutPen(TileRegion tileRegion)
		{
			// Compares the region's area with the tile's full original area. Example with a 300 by
			// 600 tile (area 180000): a region within 1 of that is dark green. A region of 120000
			// differs by 60000, at most half, so it is dark orange. A region of 50000 differs by
			// 130000, over half, so it is dark red.
			var regionArea = tileRegion.Area.CalculateArea();
			var tileArea = tileRegion.Tile.OriginalWidth * tileRegion.Tile.OriginalHeight;

			if (Math.Abs(tileArea - regionArea) < 1)
				tileCutPen.Value.Color = Color.DarkGreen;
			else if (Math.Abs(tileArea - regionArea) <= tileArea / 2.0)
				tileCutPen.Value.Color = Color.DarkOrange;
			else if (Math.Abs(tileArea - regionArea) > tileArea / 2.0)
				tileCutPen.Value.Color = Color.FromArgb(200, 0, 0);

			return tileCutPen.Value;
		}

		private void DrawDecorationTiles(TiledRegion tRegion, AffineTransform rivMatrix)
		{
			// Decoration outlines are drawn only while the texture layer is off.
			if (ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.TiledRegionTextures))
				return;

			foreach (var decorationTile in tRegion.DecorationMap)
			{
				// Entries that use the region's main tile are skipped, so only other decoration
				// tiles are outlined.
				if (decorationTile != null && decorationTile.TileRegion != null && decorationTile.TileRegion.Area != null &&
					decorationTile.DecoTile.TileID != tRegion.TilingSchema.MainTile.TileID)
				{
					var decorationArea = decorationTile.TileRegion.Area.CreateTransformedArea(rivMatrix);
					// The intersection test uses the untransformed area and bounds, while the
					// outline is drawn from the transformed copy.
					if (tRegion.Area.Intersects(decorationTile.TileRegion.Area.GetBounds()))
						DrawShape(decorationArea, decorationTilePen.Value);
				}
			}
		}

		protected static TextureBrush CreateTexturedRegionBrush(TexturedRegion region, AffineTransform rivMatrix, bool mirrored, bool isInverted, System.Drawing.Drawing2D.Matrix canvasMatrix)
		{
			// Falls back to the default material for the surface type. If neither gives an image,
			// the method returns null and creates no brush.
			var image = Get.MaterialsManager.TextureImageLoader.GetTextureImage(region.Material.DiffuseMap, true, true);
			if (image == null)
				image = TextureImageManager.GetTextureImage(MaterialsHelper.GetDefaultMaterial(region.Surface.Type));

			if (image == null)
				return null;

			// The brush is new on each call and belongs to the caller.
			var brush = new TextureBrush(image);
			var size = new SizeF((float) region.UVTransform.Width, (float) region.UVTransform.Height);

			// These GDI+ transform calls prepend by default. The canvas matrix, added first, is
			// therefore applied last to texture coordinates, and each later call acts earlier on
			// them.
			brush.MultiplyTransform(canvasMatrix);

			// Inversion negates the translation and moves the region-angle rotation from before
			// the scale to after the mirror step.
			var sign = isInverted ? -1 : 1;
			brush.TranslateTransform((float) ((-region.UVTransform.OffsetX + rivMatrix.OffsetX) * sign), (float) (-region.UVTransform.OffsetY + rivMatrix.OffsetY) * sign);
			// Angles are stored in radians and converted to degrees for GDI+.
			brush.RotateTransform((float) (-region.UVTransform.Angle * 180 / Math.PI));

			if (!isInverted)
				brush.RotateTransform((float) (rivMatrix.Angle * 180 / Math.PI));

			// Maps the image's pixel size onto the UV size. A 300-pixel-wide image with a UV width
			// of 600 gives a factor of 2.
			brush.ScaleTransform(size.Width / image.Width, size.Height / image.Height);

			// Mirroring flips the texture horizontally after it is scaled.
			if (mirrored)
				brush.ScaleTransform(-1, 1);

			if (isInverted)
				brush.RotateTransform((float) (-rivMatrix.Angle * 180 / Math.PI));

			return brush;
		}

		#endregion

		/// <summary>
		/// Returning false skips hidden room objects entirely.
		/// </summary>
		protected virtual Boolean DrawHiddenObject => true;

		/// <summary>
		/// Crtanje roomObject bez ostalog
		/// </summary>
		/// <param name="roomObject"></param>
		/// <param name="centerPointDragSelected"></param>
		/// <param name="selected"></param>
		/// <param name="printMode"></param>
		/// <param name="shadow"></param>
		protected void DrawRoomObject(RoomObject roomObject, Boolean centerPointDragSelected, Boolean selected, Boolean printMode, Boolean shadow)
		{
			// Impacts and objects outside a room are not drawn here.
			if (roomObject is Impact) return;
			if (roomObject.Room == null) return;

			// A light whose container is the object currently being transformed is skipped.
			if (ToolManager.CurrentTransformedObject != null)
			{
				var light = roomObject.GetRoomObjectLight();
				if (light != null && light.HasContainer && light.Container == ToolManager.CurrentTransformedObject) return;
			}

			// Crtanje nevidljivog roomObject-a
			var hidden = IsHidden(roomObject);
			if (DrawHiddenObject == false && hidden) return;

			// Sakrivene elemente 3D opreme ne prikazujemo u kuhinjskom modulu
			if (roomObject.Hidden && Get.UIManager.WorkMode == WorkModes.Kitchen) return;

			var shapeOnGround = roomObject.GetShapeOnGround();
			if (ClipRectangle.Intersects(shapeOnGround.GetBounds()) == false)
				return;

			// While a hidden object is being dragged, or in navigation mode, only a gray outline
			// is drawn and the rest of the method is skipped.
			if (IsDraggingHiddenObject(roomObject, hidden) || NavigationMode)
			{
				// Low quality
				DrawShape(shapeOnGround, Pens.Gray);
				return;
			}

			if (ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.RoomObjectsLayer))
				DrawShape(shapeOnGround, Pens.Gray);

			// Without selection, center-point drag, print mode, the sanitary layer or schematic
			// mode, nothing is drawn beyond the optional gray outline.
			if (selected == false && centerPointDragSelected == false && printMode == false && ActiveDrawingLayers.DrawSaniObjects == false && DrawSchematicRoomObjects == false)
				return;

			// True when the connector's Z axis is more than 0.01 away from world Z. Such objects,
			// like hidden ones, get no bitmap.
			var notectionElement = roomObject.Connector != null && !roomObject.Connector.OrtZ.Equals(Vector3D.OrtZ, 0.01);

			// Boja objekta
			var roomObjectColor = default(Color);
			// This color is used only for selected or center-dragged objects below. Grouped
			// objects get the group color and the rest get the object color.
			if (roomObject.Group == null)
			{
				roomObjectColor = SelectedObjectColor;
			}
			else
			{
				if (roomObject.Group != null)
					roomObjectColor = SelectedGroupColor;
			}

			// Ne ide dole za schematic room objects
			if (!DrawSchematicRoomObjects && ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.RoomObjectsBitmaps) && !notectionElement && !roomObject.Hidden)
			{
				// A shadow in bitmap mode draws only a shadow-colored outline and ends the method.
				if (shadow)
				{
					using (Pen pen = new Pen(ShadowColor(RoomObjectColor)))
						DrawShape(shapeOnGround, pen);
					return;
				}

				// ViewMode is static on RoomObject, so this setting affects every object drawn
				// afterwards.
				RoomObject.ViewMode = RoomObject.ViewModes.RoomObjectMaterial;

				// In print mode no bitmap is drawn. Otherwise the cut object of a shower drain
				// group also gets none.
				if (printMode == false && DrawSanitaryBitmap(roomObject))
					DrawImage(roomObject.Bitmap, roomObject.Shape.GetBounds(), roomObject.GetMatrix2D());
			}

			// Nije pronaden sani schematic image
			Image schematicSani = null;

			if (DrawSchematicRoomObjects)
			{
				// A schematic image that is found is drawn with the XYTransformable matrix and the
				// database bounds, and the method ends. Without one, schematic mode still ends
				// before the outline step.
				schematicSani = SaniManager.Instance.GetSaniSchematicImage(roomObject);
				if (schematicSani != null)
				{
					// XYTransformable matrica je prikladnija za schematic slike
					var xyt = new XYTransformable(roomObject, null);
					var bounds = roomObject.GetBoundsFromDB();
					DrawImage(schematicSani, bounds, xyt.Matrix);
				}
			}

			if (schematicSani != null) return;

			// In print mode outlines are drawn only for shadows.
			if (printMode && shadow == false) return;

			if (DrawSchematicRoomObjects)
				return;

			// The outline is drawn when the drawing layer is on, or for selected or dragged
			// objects while bitmaps are off.
			if (ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.RoomObjectsDrawing) ||
				(centerPointDragSelected || selected) && ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.RoomObjectsBitmaps) == false)
			{
				var tempQuality = UseSystemQualitySetting;

				// Raises Default quality to HighQuality for the outline, then restores Default
				// with the saved system-setting flag.
				var currentQuality = Quality == GraphicQuality.Default;
				if (currentQuality)
					repairGraphicsQuality(GraphicQuality.HighQuality, false);

				// Color order: the hidden or object color first, then the shadow color, otherwise
				// the selection color. Output mode finally overrides it with black or the hidden
				// color.
				var roomObjectColor1 = roomObject.Hidden ? ColorSchema.HiddenRoomElementPenColor : RoomObjectColor;
				if (shadow)
					roomObjectColor1 = ShadowColor(roomObjectColor1);
				else if (centerPointDragSelected || selected)
					roomObjectColor1 = roomObjectColor;

				// Objekt nema nista od svojih svojstava. Samo se crta ISO projekcija.
				// Koristi se u crtanju schematic sanitarne opreme. Boja je pohranjena u bazi kao parametar objekta
				// Boja SaniObjekta je vec tu (kod RV), boja se mijenja kod LinkedDataObjecta BT
				if (DrawSchematicRoomObjects)
				{
					roomObjectColor1 = RoomObjectColor;
				}

				if (OutputMode) roomObjectColor1 = roomObject.Hidden ? ColorSchema.HiddenRoomElementPenColor : Color.Black;


				using (var pen = new System.Drawing.Pen(roomObjectColor1))
				{
					// The width is set only in print preview or output and not for shadows.
					// Otherwise the pen keeps the width of 1 from its constructor.
					if ((PrintPreviewMode || PritezaView.OutputMode) && !shadow)
					{
						pen.Width = RoomObjectPenThickness;
					}
	                DrawShape(roomObject.SegmentsOnFloor, pen, null);					
				}

				if (currentQuality)
					repairGraphicsQuality(GraphicQuality.Default, tempQuality);
			}
		}

		public static Boolean DrawSanitaryBitmap(RoomObject roomObject)
		{
			// Sanitary objects always get a bitmap. Other objects do unless they are the cut
			// object of their shower drain group.
			if (roomObject.SanitaryObject != null)
				return true;

			var showerDrainGroup = roomObject.Group as ShowerDrainGroup;
			return showerDrainGroup == null || showerDrainGroup.CutObject != roomObject;
		}

		protected Boolean IsInGroup(RoomElement roomElement, List<RoomElement> roomElementsGroup)
		{
			// Walks up the group chain and returns true when the element's group, or any group
			// above it, is in the list.
			var roomObject = roomElement.Group;
			if (roomElementsGroup.Contains(roomObject)) return true;

			return roomObject.Group != null && IsInGroup(roomObject, roomElementsGroup);
		}

		protected void DrawRoomObjectType(RoomObject roomObject)
		{
			// NotPrintingType returns true when a label is wanted, so a false result stops here.
			if (NotPrintingType(roomObject) == false)
				return;

			if (!ActiveDrawingLayers.IsVisibleRoomObjectType(roomObject.SanitaryObject?.GetObjectType(), (int) ViewMode))
				return;

			var text = GetSaniText(roomObject);	// ID ili udaljenost unutar regala

			// A free-connector object is labeled on its ground shape with no extra transform.
			// Other objects label their local shape placed by their 2D matrix.
			if (roomObject.Connector is FreeObjectConnector)
			{
				DrawIndex(text, roomObject.GetShapeOnGround(), AffineTransform.Empty);
				return;
			}

			var matrix = roomObject.GetMatrix2D();
			DrawIndex(text, roomObject.Shape, matrix);
		}

		protected string GetSaniText(RoomObject roomObject)
		{
			// The object ID is the label for anything that is not equipment or is not found in a
			// collection.
			var text = roomObject.ID.ToString();
			if (roomObject?.SanitaryObject == null)
				return text;

			if (roomObject.SanitaryObject.DatabaseType != SanitaryDatabaseTypes.Equipment)
				return text;

			if (roomObjectCollections == null || roomObjectCollections.Count == 0)
				return text;

			// Each collection pairs a label with its linked objects. The first collection that
			// contains this object supplies its label.
			foreach (var ls in roomObjectCollections)
			{
				var linkedSaniObjects = ls.Item2;

				for (var i = 0; i < linkedSaniObjects.Count; i++)
				{
					var linkedSaniObject = linkedSaniObjects[i];
					if (linkedSaniObject != roomObject) continue;
					
					var subCategory = linkedSaniObject.SanitaryObject.GetObjectSubcategory();
					// Example: in a collection whose second entry is a sink drain backed by an
					// IDMEquipmentProxy, that sink gets an empty label while the collection's
					// first object gets the text.
					if (i > 0)
					{
						if (subCategory == SanitarySubCategoryTypes.IdmEquipment_Sink_Custom ||
							subCategory == SanitarySubCategoryTypes.IdmEquipment_Sink_Drain ||
							subCategory == SanitarySubCategoryTypes.IdmEquipment_Sink_Outline ||
							subCategory == SanitarySubCategoryTypes.IdmEquipment_Sink_QuickConnect)
						{
							if (roomObject?.SanitaryObject?.GetIDMObjectData()?.IDMObject is IDMEquipmentProxy)
								return string.Empty;
						}
					}
					return ls.Item1;
				}
			}

			return text;
		}

		/// <summary>
		/// Returns true when the object should get a type label. Objects with hidden indexes,
		/// PriteZa objects, non-sanitary objects, sink outline or custom items, and worktop hole
		/// accessories are excluded.
		/// </summary>
		protected bool NotPrintingType(RoomObject roomObject)
		{
			if (roomObject.HideIndexInOutput) return false;
			if (SaniManager.Instance.IsPriteZaObject(roomObject)) return false;
			if (roomObject.SanitaryObject == null) return false;

			var subCategory = roomObject.SanitaryObject.GetObjectSubcategory();
			if (subCategory == SanitarySubCategoryTypes.IdmEquipment_Sink_Outline) return false;
			if (subCategory == SanitarySubCategoryTypes.IdmEquipment_Sink_Custom) return false;

			if (IDMDefaultEquipmentsManager.Instance.IsWorktopHoleAccessory(roomObject.SanitaryObject.GetIDMObjectData()?.IDMObject)) return false;

			return true;
		}
	}
}
