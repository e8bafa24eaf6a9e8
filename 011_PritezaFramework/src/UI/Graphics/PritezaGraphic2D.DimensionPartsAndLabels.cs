/*
 * Draws dimension annotations, text labels and output symbols on this graphics surface. Dimension
 * pens, brushes and colours come from the dimension and the current mode (print preview, output
 * mode, highlight). DrawDimension or DrawChain then switches on the global dimension drawing mode
 * to draw end ticks, slashes, dots or arrows, all sized from DimensionOffset. Dimension text comes
 * from GetDimensionText or GetChainText and is placed by DrawDimensionTextInternal, which pushes
 * it off the line along the normal by a scale-dependent amount. Labels draw an optional hatch or a
 * filled frame before their text, and output symbols are dispatched by runtime type.
 */
using System;
using System.Globalization;
using System.Linq;
using System.IO.Compression;
using System.Drawing;
using System.Drawing.Drawing2D;
using Priteza.Datamodel;
using Priteza.Datamodel.DraftElements.Dimensions;
using Priteza.Datamodel.DraftElements.Lines;
using Priteza.Datamodel.DraftElements.Labels;
using Priteza.Datamodel.DraftElements.OutputSymbols;
using Priteza.Datamodel.Priteza.Datamodel.BuildingMaterials;
using Priteza.Framework.DraftElements;
using Priteza.Framework.Settings;
using Priteza.Framework.UI.Graphics.HatchStructure;
using Priteza.Framework.UI.Tools;
using Priteza.Framework.Util;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Shape = Priteza.Geom2D.Shapes.Shape;
using Priteza.Framework.Skin;
using Priteza.Framework.UI.Graphics;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.Details.Common;
using Get = Priteza.Framework.Get;
using Point = System.Drawing.Point;

namespace Priteza.Framework.UI.Graphics
{
	public partial class PritezaGraphic2D : Graphic2D
	{
		// Общий метод для отрисовки текста dimension
		private static void DrawDimensionTextInternal(
			Graphic2D graphics, 
			double textHeight, 
			string fontName, 
			Brush brush, 
			Point2D position, 
			Vector2D normal, 
			int unscrewed, 
			string text, 
			string formula, 
			bool printPerview, 
			double angle,
			bool isBold = false)
		{
			// Base font size: print preview uses the raw text height, while screen drawing divides
			// it by the screen DPI ratio to 96. For example, textHeight 12 at 144 dpi gives 12 /
			// 1.5 = 8.
			double dpiScale = graphics.PrintPreviewMode ? textHeight : textHeight / (Graphic2D.ScreenDpi / 96f);
			
			var scaleFactor = BaseDraftElementTool.Scale;
			// Distance the text is pushed off the dimension line along its normal, before unit
			// conversion. For example, dpiScale 8 gives 8 / 2.66 * 0.5 ≈ 1.50.
			var internalOffset = dpiScale / 2.66 * 0.5;
			
			if (!graphics.PrintPreviewMode)
			{
				internalOffset = DpiCompensateHelper.CompensateDpi(internalOffset);
			}

			// Converts the offset into drawing units. In preview or printPerview it is divided by
			// the fixed tool scale. Otherwise it is multiplied by Dpi / 100 and divided by
			// InnerScale, Scale and 0.254.
			internalOffset *= graphics.PrintPreviewMode || printPerview ? 1 / scaleFactor : 1 / graphics.InnerScale * graphics.Dpi / 100.0 / graphics.Scale / 0.254;

			// An inverted view flips the sense of the normal, so the sign is negated to keep the
			// text on the same visual side.
			if (graphics.Inverted)
				internalOffset *= -1;

			// Outside output mode, only printPerview recomputes size and offset; plain screen
			// drawing keeps the values computed above.
			if (!PritezaView.OutputMode)
			{
				if (printPerview)
				{
					double tolerance = DpiCompensateHelper.CompensateDpi(1.0);

					// Без округления, как для текста
					double allScale = graphics.Scale / graphics.UnitScale;

					// Worked case: textHeight 10, Scale 2, UnitScale 1 gives allScale 2 and
					// dpiScale ≈ 7.52. It is not floored because UnitScale is not below 0.2, stays
					// above the 1.5 minimum, and is halved to 3.76 because allScale exceeds 1.5.
					dpiScale = textHeight * allScale / 2.66;
					dpiScale = graphics.UnitScale < 0.2 ? Math.Floor(dpiScale) : dpiScale;

					dpiScale = Math.Max(1.5, dpiScale);
					if (allScale > 1.5)
						dpiScale /= 2;

					// The offset is rebuilt from the final size plus two, divided by Scale and
					// DPI-compensated; 3.76 at Scale 2 with tolerance 1 gives 2.88. It was
					// overwritten, so the inversion sign must be applied again.
					internalOffset = ((dpiScale + 2) / graphics.Scale) * tolerance;
					if (graphics.Inverted)
						internalOffset *= -1;
				}
			}
			else
			{
				// In output mode the size is turned into millimetres for preview or printPerview
				// (divided by 2.66). It is then scaled by 1 / InnerScale, or for printPerview by
				// Scale over the fixed tool scale times 0.254.
				if (graphics.PrintPreviewMode || printPerview)
				{
					dpiScale /= 2.66;
				}

				dpiScale *= graphics.PrintPreviewMode
					? 1 / graphics.InnerScale
					: printPerview
						? (graphics.Scale / scaleFactor) * 0.254 // Используем постоянный масштаб BaseDraftElementTool.Scale
						: 1 / graphics.InnerScale;
			}
			
			// unscrewed is +1 or -1 and picks which side of the dimension line the text lies on.
			Point2D point = position + (normal * internalOffset * unscrewed);
			
			// Bold is ignored in print preview, and a bold request renders as bold italic.
			isBold = isBold && !graphics.PrintPreviewMode;
			FontStyle fontStyle = (isBold) ? FontStyle.Bold | FontStyle.Italic : FontStyle.Regular;
			
			// Preview paths size the font in millimetres from dpiScale directly; screen drawing
			// uses points after DPI compensation.
			if (graphics.PrintPreviewMode || printPerview)
			{
				using (var font = new Font(fontName, (float)dpiScale, fontStyle, GraphicsUnit.Millimeter))
				{
					graphics.DrawString(text, font, brush, point, angle);

					if (!string.IsNullOrWhiteSpace(formula))
					{
						// The formula goes on the opposite side of the line from the text (sign
						// flipped), at 4/3 of the text offset.
						point = position + ((normal * (internalOffset * 4 / 3)) * unscrewed * -1);
						graphics.DrawString(formula, font, brush, point, angle);
					}
				}
			}
			else
			{
				using (var font = new Font(fontName, (float)DpiCompensateHelper.CompensateDpi(dpiScale), fontStyle, GraphicsUnit.Point))
				{
					graphics.DrawString(text, font, brush, point, angle);

					if (!string.IsNullOrWhiteSpace(formula))
					{
						// On screen the formula is placed opposite the text, at the text offset
						// plus one font size from the anchor.
						point = position + ((normal * (internalOffset + dpiScale)) * unscrewed * -1);
						graphics.DrawString(formula, font, brush, point, angle);
					}
				}
			}
		}

		// Получает текст для простого dimension
		private static string GetDimensionText(Dimension dimension)
		{
			// Only a SimpleDimension can supply explicit text; other dimension types, or empty
			// text, fall back to the computed value.
			string text = null;
			if (dimension is SimpleDimension simpleDimension)
			{
				text = simpleDimension.Text;
			}

			if (string.IsNullOrEmpty(text))
			{
				// In technical view the value is rounded and formatted with the current culture,
				// so 1234.6 becomes "1235"; other views format it through Convert.
				text = dimension.AssociatedMode.ViewMode == (int)ViewModes.Technical 
					? Math.Round(dimension.CalculatedValue).ToString() 
					: Convert(dimension.CalculatedValue);
			}

			return text;
		}

		// Получает текст для chain dimension
		private static string GetChainText(ChainDimension chain, int index, double length)
		{
			// The segment's own text wins; otherwise the caller-supplied length is formatted the
			// same way as GetDimensionText. The index must address an existing chain element.
			string text = chain.GetChainElement(index).Text;
			if (string.IsNullOrEmpty(text))
			{
				text = chain.AssociatedMode.ViewMode == (int)ViewModes.Technical 
					? Math.Round(length).ToString() 
					: Convert(length);
			}
			return text;
		}

		private Pen CreateDimensionPen(Dimension dimension, bool isHighlight, bool printPerview)
		{
			// Uses the default line thickness rather than the dimension's own width; the caller
			// owns and must dispose the returned pen.
			float lineThickness = LineDrawingHelper.Instance.GetScaledLineThickness(default(LineThickness), this);
			return new Pen(GetDimensionColor(dimension, isHighlight, printPerview), lineThickness);
		}

		private Pen GetPen(Dimension dimension, bool isHighlight, bool printPerview)
		{
			// Extension-line pen. When InnerScale differs from 1 by more than 1e-6, the stored
			// thickness is first divided by the fixed tool scale and then scaled by the line
			// helper.
			float lineThickness = dimension.ExtensionLineThickness;

			if (Math.Abs(InnerScale - 1) > 0.000001)
			{
				lineThickness /= (float)BaseDraftElementTool.Scale;
			}

			float scaledLineThickness = LineDrawingHelper.Instance.GetScaledLineThickness(lineThickness, this, false);
			// The highlight colour applies only outside output mode; otherwise the dimension's
			// extension-line colour is used.
			var result = new Pen((isHighlight && !OutputMode) ? GetDimensionColor(dimension, isHighlight, printPerview) : dimension.ExtensionLineColor, scaledLineThickness);
			SetPenStyle(result, dimension.ExtensionLineStyle);
			return result;
		}

		public void SetPenStyle(Pen pen, OutputLineStyle style)
		{
			// Dash is 6 on and 3 off, dot is 1 on and 3 off, both in multiples of the pen width.
			// Any other style leaves the pen solid.
			if (style == OutputLineStyle.Dash)
			{
				pen.DashPattern = new float[] {6, 3};
			}

			if (style == OutputLineStyle.Dot)
			{
				pen.DashPattern = new float[] {1, 3};
			}
		}

		private Pen GetMainPen(Dimension dimension, bool isHighlight, bool printPerview)
		{
			// Main dimension-line pen: same InnerScale rule as GetPen, but its colour always comes
			// from GetDimensionColor.
			float lineThickness = dimension.LineWidth;

			if (Math.Abs(InnerScale - 1) > 0.000001)
			{
				lineThickness /= (float)BaseDraftElementTool.Scale;
			}

			float scaledLineThickness = LineDrawingHelper.Instance.GetScaledLineThickness(lineThickness, this, false);
			return new Pen(GetDimensionColor(dimension, isHighlight, printPerview), scaledLineThickness);
		}

		private Brush GetBrush(Dimension dimension, bool isHighlight, bool printPerview)
		{
			return new SolidBrush(GetDimensionColor(dimension, isHighlight, printPerview));
		}

		/// <summary>
		/// Later checks override earlier ones. Highlight gives the selected colour, then
		/// printPerview gives the schema font colour, and print preview always restores the
		/// dimension's own font colour. Example: highlighted plus printPerview on screen yields
		/// ColorSchema.FontColor.
		/// </summary>
		private Color GetDimensionColor(Dimension dimension, bool isHighlight, bool printPerview)
		{
			var result = dimension.FontData.Color;
			if (isHighlight && !OutputMode)
			{
				result = ColorSchema.SelectedDimensionColor;
			}
			
			if (printPerview && !OutputMode)
			{
				result = ColorSchema.FontColor;
			}

			if (PrintPreviewMode)
			{
				result = dimension.FontData.Color;
			}

			return result;
		}

		private static Font CreateDimensionFont(Dimension dimension)
		{
			// Size is taken in the Font constructor's default unit (points); the caller disposes
			// the font.
			return new Font(dimension.FontData.Name, (float)dimension.FontData.Size);
		}

		public void DrawDimensionKnot(DimensionKnot knot, bool isHighlight)
		{
			using (var pen = CreateDimensionPen(knot.Dimension, true, isHighlight))
			{
				// High quality draws the same knot shape through the smoothed path.
				if (Quality == GraphicQuality.HighQuality)
				{
					DrawShapeSmooth(DimensionShell.GetKnotShape(knot, Scale, InnerScale, UnitScale), pen, null);
				}
				else
				{
					DrawShape(DimensionShell.GetKnotShape(knot, Scale, InnerScale, UnitScale), pen);
				}
			}
		}

		private void DrawDimension(Dimension dimension, Pen mainPen, Pen pen)
		{
			// Modes not listed draw no end marks.
			switch (CommonProperties.Instance.DimensionDrawingMode)
			{
				case DimensionDrawingMode.Building:
					DrawIbox(dimension, mainPen, pen);
					break;
				case DimensionDrawingMode.MetalBuilding:
					DrawIboxMetal(dimension, mainPen, pen);
					break;
				case DimensionDrawingMode.Architect:
					DrawArchitect(dimension, mainPen, pen);
					break;
			}
		}

		private double DimensionOffset
		{
			get
			{
				// Base size for all ticks, slashes, dots and arrows. Example: DimensionScale 1,
				// Scale 2, InnerScale 1, DpiX 96 gives 2 / 2 * 0.96 = 0.96. It shrinks in drawing
				// units as Scale grows, and in preview or output mode it is cut to 75% (0.72
				// here).
				var baseValue = 2.0 * DimensionScale / (Scale * InnerScale) * Graphics.DpiX / 100.0;
				if (PrintPreviewMode || PritezaView.OutputMode)
					baseValue *= 0.75;
				return baseValue;
			}
		}




		private void DrawDimensionLines(Dimension dimension, Pen pen)
		{
			// Draws a tick across each end of the dimension line, perpendicular to it, reaching
			// DimensionOffset to both sides.
			var startLinePoint = DimensionShell.GetStartLinePoint(dimension, Inverted, false);
			var endLinePoint = DimensionShell.GetEndLinePoint(dimension, Inverted, false);
			
			var normal = DimensionShell.GetNormal(dimension);
			var additionalLinesOffset = DimensionOffset;
			DrawLine(pen, startLinePoint + normal * additionalLinesOffset, startLinePoint - normal * additionalLinesOffset);
			DrawLine(pen, endLinePoint + normal * additionalLinesOffset, endLinePoint - normal * additionalLinesOffset);
		}

		private void DrawIbox(Dimension dimension, Pen pen, Pen additionalLinePen)
		{
			DrawDimensionLines(dimension, additionalLinePen);
			
			var startLinePoint = DimensionShell.GetStartLinePoint(dimension, Inverted, false);
			var endLinePoint = DimensionShell.GetEndLinePoint(dimension, Inverted, false);
			
			var dimensionDirection = DimensionShell.GetDirection(dimension);
			// A 45° slash whose slant flips with Inverted so it leans the same way on screen.
			var rotateDimensionDirection = dimensionDirection.Rotate(Math.PI / 4 * (Inverted ? 1 : -1));
			var offset = DimensionOffset;
			// Short overshoots beyond each end along the line, then the slash across each end
			// point.
			DrawLine(pen, startLinePoint, startLinePoint - dimensionDirection * offset);
			DrawLine(pen, endLinePoint, endLinePoint + dimensionDirection * offset);
			DrawLine(pen, startLinePoint + rotateDimensionDirection * offset, startLinePoint - rotateDimensionDirection * offset);
			DrawLine(pen, endLinePoint + rotateDimensionDirection * offset, endLinePoint - rotateDimensionDirection * offset);
		}

		private void DrawIboxMetal(Dimension dimension, Pen pen, Pen additionalLinePen)
		{
			DrawDimensionLines(dimension, additionalLinePen);
			
			var startLinePoint = DimensionShell.GetStartLinePoint(dimension, Inverted, false);
			var endLinePoint = DimensionShell.GetEndLinePoint(dimension, Inverted, false);
			
			var direction = DimensionShell.GetDirection(dimension);
			
			var offset = DimensionOffset;
			// Overshoot is 70% of the base offset and each end dot has a diameter of 50% of it.
			var innerLinesOffset = offset * 0.7;
			var ellipseDiameter = offset * 0.5;
			
			DrawLine(pen, startLinePoint, startLinePoint - direction * innerLinesOffset);
			DrawLine(pen, endLinePoint, endLinePoint + direction * innerLinesOffset);
			
			var fillBrush = new SolidBrush(additionalLinePen.Color);
			// The alignment change stays on the main pen the caller passed in after this method
			// returns.
			pen.Alignment = PenAlignment.Right;
			DrawShape(new Ellipse2D(startLinePoint, ellipseDiameter), pen, fillBrush);
			DrawShape(new Ellipse2D(endLinePoint, ellipseDiameter), pen, fillBrush);
			fillBrush.Dispose();
		}

		private void DrawArchitect(Dimension dimension, Pen pen, Pen additionalLinePen)
		{
			DrawDimensionLines(dimension, additionalLinePen);
			// Arrows flip to the outside when the scaled value is below 0.3 * Dpi. At Dpi 96 and
			// Scale 0.5, a value of 50 gives 25 < 28.8, so -1; a value of 100 gives 50, so +1.
			var unscrewed = dimension.CalculatedValue * Scale < Dpi * 0.3 ? -1 : 1;
			
			var startLinePoint = DimensionShell.GetStartLinePoint(dimension, Inverted, false);
			var endLinePoint = DimensionShell.GetEndLinePoint(dimension, Inverted, false);
			
			var direction = DimensionShell.GetDirection(dimension);
			
			DrawDimensionArrow(startLinePoint, direction, unscrewed, pen, additionalLinePen);
			// The end arrow gets the reversed direction so both arrows mirror each other along the
			// line.
			DrawDimensionArrow(endLinePoint, -direction, unscrewed, pen, additionalLinePen);
		}

		public void DrawDimensionArrow(Point2D p, Vector2D direction, int unscrewed, Pen mainPen, Pen pen)
		{
			double offset = DimensionOffset;
			double widthCompensate = 1;
			widthCompensate *= Graphics.DpiX / 100f;
			// Half-width of the arrow base, from a quarter of the main pen width corrected for
			// DPI; width 2 at 96 DPI gives 0.5 / 0.96 ≈ 0.52.
			double penAlignmentHalfWidth = mainPen.Width / 4 / widthCompensate;
			double penOffset = offset*2.5;
			var normal = direction.Normal();
			var arrow = new GeneralPath();
			arrow.MoveTo(p);
			// The arrow sides are the line direction, 2.5 offsets long, turned by ±0.25 rad. They
			// are added to the tip with the unscrewed sign, so -1 makes the arrow point from
			// outside.
			var rotatedVector1 = (direction * penOffset).Rotate(0.25);
			var rotatedVector2 = (direction * penOffset).Rotate(-0.25);
			arrow.LineTo(p - unscrewed * normal * penAlignmentHalfWidth + rotatedVector1 * unscrewed);
			arrow.LineTo(p + unscrewed * normal * penAlignmentHalfWidth + rotatedVector2 * unscrewed);
			arrow.ClosePath();
			using (var brush = new SolidBrush(pen.Color))
			{
				// The previous smoothing mode is restored after the fill so anti-aliasing applies
				// only to the arrow.
				var previewMode = Graphics.SmoothingMode;
				Graphics.SmoothingMode = SmoothingMode.HighQuality;
				pen.Alignment = PenAlignment.Inset;
				DrawShape(arrow, null, brush);
				Graphics.SmoothingMode = previewMode;
			}
		}

		private void DrawChain(ChainDimension chain, Pen mainPen, Pen pen)
		{
			var commonProperties = CommonProperties.Instance;
			var drawingMode = commonProperties.DimensionDrawingMode;

			var startLinePoint = DimensionShell.GetStartLinePoint(chain, Inverted, false);
			var endLinePoint = DimensionShell.GetEndLinePoint(chain, Inverted, false);
			var normal = DimensionShell.GetNormal(chain);
			var direction = DimensionShell.GetDirection(chain);
			
			var offset = DimensionOffset;
			
			// An unrecognised mode returns before anything is drawn, including the base dimension.
			switch (drawingMode)
			{
				default:
					return;
				
				case DimensionDrawingMode.Building:
					// Building mode marks the chain ends through DrawDimension, then adds a tick
					// and slash at each interior joint. The loop stops one short because the last
					// element ends at the already-marked chain end.
					DrawDimension(chain, mainPen, pen);
					
					var rotateDimensionDirection = direction.Rotate(Math.PI / 4 * (Inverted ? 1 : -1));
					for (var i = 0; i < chain.SegmentsCount - 1; i++)
					{
						// Joint points are projected onto the line between the chain's end points
						// so marks sit on the drawn dimension line.
						var segmentEndPoint = new StreightLine2D(startLinePoint, endLinePoint).Project(chain.GetChainElement(i).EndPoint);
						DrawLine(pen, segmentEndPoint + normal * offset, segmentEndPoint - normal * offset);
						DrawLine(mainPen, segmentEndPoint + rotateDimensionDirection * offset, segmentEndPoint - rotateDimensionDirection * offset);
					}

					break;
				case DimensionDrawingMode.MetalBuilding:
					DrawDimension(chain, mainPen, pen);
					
					// MetalBuilding draws the base dimension, then a tick and dot at the start and
					// at every segment end, the last one included.
					var ellipseDiameter = DimensionOffset * 0.5;
					using (var fillBrush = new SolidBrush(pen.Color))
					{
						DrawLine(pen, startLinePoint + normal * offset, startLinePoint - normal * offset);
						DrawShape(new Ellipse2D(startLinePoint, ellipseDiameter), mainPen, fillBrush);

						for (var i = 0; i < chain.SegmentsCount; i++)
						{
							var point = new StreightLine2D(startLinePoint, endLinePoint).Project(chain.GetChainElement(i).EndPoint);
							DrawLine(pen, point + normal * offset, point - normal * offset);
							DrawShape(new Ellipse2D(point, ellipseDiameter), mainPen, fillBrush);
						}
					}
					break;
				
				case DimensionDrawingMode.Architect:
					// Architect mode does not call DrawDimension; it draws its own start tick,
					// then a tick and arrows per segment.
					double distanceBetweenDimensionAndSideLinesModifier = 2.5;
					double widthCompensate = 1;
					widthCompensate *= Graphics.DpiX / 100f;
					double penAlignmentHalfWidth = mainPen.Width / 4 / widthCompensate;
					double penOffset = offset*distanceBetweenDimensionAndSideLinesModifier;
					
					var previousPoint = startLinePoint;
					DrawLine(pen, startLinePoint + normal * offset, startLinePoint - normal * offset);
					using (var fillBrush = new SolidBrush(pen.Color))
					{
						mainPen.Alignment = PenAlignment.Inset;

						for (var i = 0; i < chain.SegmentsCount; i++)
						{
							var point = new StreightLine2D(startLinePoint, endLinePoint).Project(chain.GetChainElement(i).EndPoint);
							DrawLine(pen, point + normal * offset, point - normal * offset);
							// A segment counts as too small when its projected length times Scale
							// is below 0.3 * Dpi. Small segments lose their arrows, except the
							// first segment's start arrow and the last segment's end arrow, which
							// are drawn flipped outward.
							var isTooSmall = previousPoint.Distance(point) * Scale < Dpi * 0.3;

							if (!isTooSmall || i == 0)
							{
								var unscrewed1 = isTooSmall ? -1 : 1;
								var arrow1 = new GeneralPath();
								arrow1.MoveTo(previousPoint);
								var rotatedVector1 = (direction * penOffset).Rotate(0.25);
								var rotatedVector2 = (direction * penOffset).Rotate(-0.25);
								arrow1.LineTo(previousPoint - normal * penAlignmentHalfWidth + rotatedVector1 * unscrewed1);
								arrow1.LineTo(previousPoint + normal * penAlignmentHalfWidth + rotatedVector2 * unscrewed1);
								arrow1.ClosePath();
								DrawShapeSmooth(arrow1, null, fillBrush);
							}

							if (!isTooSmall || i == chain.SegmentsCount - 1)
							{
								var unscrewed2 = isTooSmall ? -1 : 1;
								var arrow2 = new GeneralPath();
								arrow2.MoveTo(point);
								var rotatedVector1 = (-direction * penOffset).Rotate(0.25);
								var rotatedVector2 = (-direction * penOffset).Rotate(-0.25);
								arrow2.LineTo(point + normal * penAlignmentHalfWidth + rotatedVector1 * unscrewed2);
								arrow2.LineTo(point - normal * penAlignmentHalfWidth + rotatedVector2 * unscrewed2);
								arrow2.ClosePath();
								DrawShapeSmooth(arrow2, null, fillBrush);
							}

							// This segment's end becomes the next segment's start for the arrow
							// and length test.
							previousPoint = point;
						}
					}
					break;
			}
		}

		public void DrawWallProjectionLineText(Color color, Segment2D segment, double value)
		{
			if (segment == null) return;
            
			// The segment angle to the X axis in degrees is shifted by 180 and wrapped into
			// -180..180. C# % keeps the dividend's sign, so both corrections are needed.
			var normal = segment.Vector.GetAngle(Vector2D.OrtX) * 180d / Math.PI;
			normal = (normal + 180) % 360;

			if (normal < -180)
				normal += 360;

			if (normal > 180)
				normal -= 360;

			int imod = 1;
			// Angles at or above 89.1° or below -90.1° would read upside down, so 180 is
			// subtracted. For example, 120° becomes -60°.
			if (normal >= (90 - 0.9) || normal < -(90 + 0.1))
				imod *= -1;

			if (imod < 0)
				normal -= 180;

			DrawProjectionLineText(color, segment, value, normal);
		}

		public void DrawProjectionLineText(Color color, Segment2D segment, double value, double angle = 0)
		{
			string text;
			// Imperial values go through the feet conversion with current-culture formatting.
			// Metric values are whole millimetres, or centimetres to one decimal, with invariant
			// formatting; 1234 mm in cm mode prints "123.4 cm".
			if (Get.CurrentMeasurementSystem == Unit.MeasurementSystem.Imperial)
			{
				text = Unit.ConvertMillimetersToFeet(value).ToString();
			}
			else
			{
				if (Get.CurrentUnit == Unit.mm)
					text = Math.Round(value).ToString(CultureInfo.InvariantCulture) + " " + Unit.mm;
				else
					text = (Math.Round(value / 10, 1)).ToString(CultureInfo.InvariantCulture) + " " + Unit.cm;

			}

			using (SolidBrush brush = new SolidBrush(color))
			using (var font = new Font(Get.SkinManager.Skin.DefaultFontFamily, (float)DpiCompensateHelper.CompensateDpi(10), GraphicsUnit.Pixel))
			{
				Vector2D vector = new Vector2D(segment.P1, segment.P2).Normal();
				vector.Normalize();
	            
				// Text sits 8 screen-scaled units from the segment centre, against the unit
				// normal.
				Point2D location = segment.Center - 8 / Scale * vector;
				DrawString(text, font, brush, location, angle);
			}
		}

		public void DrawLabel(Label label, bool isCurrent, bool isSelected, bool isHighlight)
		{
			// The frame is the text bounds rotated about their X,Y corner by the label angle,
			// negated for an inverted view.
			var shape = AffineTransform.GetRotateInstance((Inverted ? -1 : 1) * label.Angle * Math.PI / 180, label.TextBounds.X, label.TextBounds.Y).CreateTransformedShape(label.TextBounds);

			Hatch hatch = null;
			// Hatching is skipped for those two styles, and GetHatch returns null for unmapped
			// styles. Either case falls through to the plain background fill below.
			if (label.Hatch != Hatches.Otsytstvyet && label.Hatch != Hatches.Pys_toe_no)
			{
				hatch = GetHatch(label, shape, this, Matrix);
				if (hatch != null)
				{
					// The graphics state is saved before hatching and restored after, so the hatch's
					// clip does not cut the frame and text drawn next.
					PushGraphicsState();
					hatch.Scale = Scale;
					hatch.UseGlobalCenter = false;
					hatch.DrawHatchedShape();
					PopGraphicsState();
				}
			}

			// Without a hatch, the background is filled and a frame is drawn only for a non-empty
			// frame colour. With a hatch, only the frame is drawn so the pattern is not covered.
			if (hatch == null)
			{
				using (var brush = new SolidBrush(label.FontData.BackgroundColor))
				{
					var shapePen = label.FrameColor.IsEmpty ? null : new Pen(label.FrameColor);
					DrawShape(shape, shapePen, brush);
					shapePen?.Dispose();
				}
			}
			else if (!label.FrameColor.IsEmpty)
			{
				using (var shapePen = new Pen(label.FrameColor))
				DrawShape(shape, shapePen, null);
			}

			const double rulerUnitMM = 0.254;
			double unitsPerRule = BaseDraftElementTool.Scale;
			var center = label.TextBounds.Center;
			var color = label.FontData.Color;
			// Font size in millimetres: size / 2.66, times 100 / Dpi on screen. Example: size 10
			// in preview gives ≈ 3.76 mm; on screen it is further scaled by Scale over the fixed
			// tool scale times 0.254.
			double printSizeMm = label.FontData.Size * 1.0 / 2.66 * (PrintPreviewMode ? 1 : 100.0f / Dpi);
			using (Brush brush = new SolidBrush(color))
			using (var stringFormat = new StringFormat { Alignment = label.HorizontalAlignment, LineAlignment = label.VerticalAlignment })
			using (var font = new Font(
				label.FontData.Name,
				(float)(printSizeMm * (PrintPreviewMode ? 1 : Scale / unitsPerRule * rulerUnitMM)),
				label.FontData.Style,
				GraphicsUnit.Millimeter))
			{
				var drawingRectangle = label.TextBounds.Clone();
				// With a rotated view, text is drawn from the label's X,Y point at view plus label
				// angle. Otherwise it is laid out inside the bounds using the label's alignments.
				if (Math.Abs(Angle) > 0.001)
				{
					drawingRectangle = AffineTransform
						.GetRotateInstance(Angle * Math.PI / 180, label.TextBounds.X, label.TextBounds.Y)
						.CreateTransformedArea(new Area(drawingRectangle))
						.GetBounds();
					DrawString(label.Text, font, brush, new Point2D(label.TextBounds.X, label.TextBounds.Y), Angle + label.Angle, stringFormat);
				}
				else
				{
					DrawString(label.Text, font, brush, drawingRectangle, stringFormat, Angle + label.Angle);
				}
			}

			// Selection corners are never drawn in print preview.
			if ((isCurrent || isSelected) && !PrintPreviewMode)
			{
				DrawSelectedShapeCorners(SelectedObjectColor, label);
			}
		}

		internal static Hatch GetHatch(Label label, Shape shape, Graphic2D g, Matrix mtx)
		{
			// The label shape is converted to a GraphicsPath through the view matrix. Hatch
			// settings come from the label or the style's defaults, and the hatch background
			// reuses the label's background colour.
			var transform = new AffineTransform(mtx);
			var shapeGp = Converter.Shape2GraphicsPath(shape, transform);

			var parameters = new HatchParameters();
			var hatchProperties = label.HatchProperties ?? HatchProperties.GetDefaultProperties(label.Hatch);
			parameters.LineColor = hatchProperties.HatchColor;
			parameters.LineBackColor = label.FontData.BackgroundColor;
			parameters.Angle = hatchProperties.Angle;
			parameters.LineStep = hatchProperties.LineStep;

			return GetHatch(label.Hatch, parameters, g, transform, shapeGp);
		}

		internal static Hatch GetHatch(Hatches baseStyle, HatchParameters parameters, 
			Graphic2D g, AffineTransform transform, 
			GraphicsPath shapeGp, float importedScale = -1)
		{
			// Maps each style to a pattern class; several styles share a class with different
			// arguments. importedScale reaches only the first two patterns, and unmapped styles
			// return null.
			switch (baseStyle)
			{
				case Hatches.Brikwork_nary:
					return new HatchPatterns.DashedSolidHatch(transform, shapeGp, g, parameters, importedScale);
				case Hatches.Concrete:
					return new HatchPatterns.DashedHatch(transform, shapeGp, g, parameters, importedScale);
				case Hatches.IzolyOtsal_naa:
					return new HatchPatterns.SolidHatch(transform, shapeGp, g, parameters);
				case Hatches.Derevo_wtoloe:
					return new HatchPatterns.AlternatingHatch(string.Empty, transform, shapeGp, g, parameters);
				case Hatches.Derevo_pereyinoe:
					return new HatchPatterns.SolidHatch(string.Empty, transform, shapeGp, g, parameters, 4);
				case Hatches.Derevo_podolny_e:
					return new HatchPatterns.AlternatingHatch(string.Empty, transform, shapeGp, g, parameters);
				case Hatches.Grynt:
					return new HatchPatterns.CrossHatch(string.Empty, transform, shapeGp, g, parameters);
				case Hatches.Sing_le_Stu_daWall:
					return new SketchHatch(
						FrameworkStrings.SINGLE_STUD_WALL, transform, shapeGp, g, "ConstructionMaterial\\SingleStud.png");
				case Hatches.Double_Stu_daWall:
					return new SketchHatch(
						FrameworkStrings.DOUBLE_LAYERED_WALL, transform, shapeGp, g, "ConstructionMaterial\\DoubleStud.png");
				default:
					return null;
			}
		}


		// Преобразование размера шрифта в мм с учетом текущего масштаба
		private float ConvertFontSizeToMm(double fontSizeInPoints, bool appliedScaleRegardlessPreviewMode = true)
		{
			// Mirrors the output-mode conversion in DrawDimensionTextInternal: divide by the DPI
			// ratio, then by 2.66 when scaling applies or in preview. Then scale by 1 / InnerScale
			// in preview or when the flag is false, else by Scale over the fixed tool scale times
			// 0.254.
			double dpiScale = fontSizeInPoints / (Graphic2D.ScreenDpi / 96f);
			if (PrintPreviewMode || appliedScaleRegardlessPreviewMode)
			{
				dpiScale /= 2.66;
			}

			var rulerUnitMM = 0.254;
			var unitsPerRule = BaseDraftElementTool.Scale;

			dpiScale *= PrintPreviewMode || !appliedScaleRegardlessPreviewMode ? 
				(1 / InnerScale) : ((Scale / unitsPerRule) * rulerUnitMM);
			
			return (float)dpiScale;
		}

		// Получение Rectangle2D для bounds с учетом шрифта
		private Rectangle2D CreateTextBoundsRectangle(Rectangle2D bounds, Font font)
		{
			var result = bounds.Clone();
			// Shifts X by (0.134 * size - 1.67) / Scale. Size 20 moves right by 1.01 / Scale, and
			// sizes below about 12.46 move left.
			result.X = result.X + (0.134 * font.Size - 1.67) / Scale;
			return result;
		}


		protected void DrawSelectedShapeCorners(Color color, Label label)
		{
			// Uses the same rotation as the label frame in DrawLabel so the corners line up with
			// it.
			var transform = AffineTransform.GetRotateInstance((Inverted ? -1 : 1) * label.Angle * Math.PI / 180, label.TextBounds.X, label.TextBounds.Y);
			using (Pen pen = new Pen(color))
			{
				DrawCorners(label.TextBounds.Clone(), transform, pen);
			}
		}

		public void DrawOutputSymbol(OutputSymbol symbol, bool isCurrent, bool isSelected, bool isHighlight, bool scaleTextLabel = true, double angle = 0)
		{
			// Only simple and picture symbols are drawn; any other type throws
			// NotImplementedException.
			if (symbol is SimpleOutputSymbol)
			{
				DrawSimpleOutputSymbol((SimpleOutputSymbol) symbol, isCurrent, isSelected, isHighlight);
			}
			else if (symbol is PictureOutputSymbol)
			{
				DrawPictureOutputSymbol((PictureOutputSymbol) symbol, isSelected);
			}
			else
			{
				throw new NotImplementedException("Unknown symbol type");
			}
		}

		public void DrawPictureOutputSymbol(PictureOutputSymbol picture, bool isSelected)
		{
			var imageTransform = picture.GetTransformation();
			var transform = new AffineTransform(imageTransform);
			// The bitmap is loaded on first draw and cached on the symbol for later calls.
			if (picture.Bitmap == null)
			{
				picture.Bitmap = (Bitmap) OutputSymbolConstructor.GetPictureSymbolImage(picture.Filepath);
			}

			var img = picture.Bitmap;
			var width = picture.Width;
			var height = picture.Height;

			// For an inverted view the image transform is rebuilt. It is placed at the location
			// shifted by the height, rotated by angle + 180°, mirrored in X, then offset by the
			// height.
			if (Inverted)
			{
				var transform2 = new AffineTransform();
				transform2.Translate(picture.Location.X, picture.Location.Y - height);
				transform2.Rotate((picture.Angle + 180) * Math.PI / 180);
				transform2.Scale(-1.0, 1);
				transform2.Translate(0, -height);
				transform = transform2;
			}

			var rect = new Rectangle2D(0, 0, width, height);

			this.DrawImage(img, rect, transform);

			if (!PrintPreviewMode && isSelected)
			{
				using (Pen pen = new Pen(SelectedObjectColor, 1))
				{
					DrawCorners(rect, imageTransform, pen);
				}
			}
		}	
	}
}
