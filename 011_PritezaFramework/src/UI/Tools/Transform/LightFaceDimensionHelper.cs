/*
 * Draws on-screen measurement annotations for the faces of a transformed object. These are a
 * straight face's length as a dimension line with arrowheads and rotated text, an arc face's
 * length, the angle between a face and the previous one, and a generic labelled angle. Face
 * geometry is mapped through the object matrix into drawing coordinates, while pixel sizes are
 * divided by g.Scale so they stay constant on screen. CalculateAngleParts is shared by
 * DrawLastFaceLineAngle and GetLastFaceLineAngleShape, so the drawn angle and the returned outline
 * match. Each text draw saves the text rendering hint, switches to anti-aliasing and restores the
 * hint afterwards.
 */
using System;
using System.Drawing;
using Priteza.Framework.Skin;
using Priteza.Framework.UI.Graphics;
using Priteza.Framework.Util;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace Priteza.Framework.UI.Tools.Transform
{
    /// <summary>
    /// Angle image object drawing helper
    /// </summary>
    static class LightFaceDimensionHelper
    {
        /// <summary>
        /// Draws faceLength.
        /// </summary>
        /// <param name="g">The g.</param>
        /// <param name="face">The face.</param>
        /// <param name="prevFace">The previous face.</param>
        /// <param name="objectMatrix">The object matrix.</param>
        /// <param name="snapDistance">The snap distance.</param>
        public static void DrawFaceLength(Graphic2D g, LightFace face, LightFace prevFace, AffineTransform objectMatrix, double snapDistance)
        {

            // Only straight faces get a length dimension, so arcs and NaN lines are skipped.
            Line2D faceShape = face.Shape as Line2D;
            if ((faceShape == null) || faceShape.IsNaN())
                return;

            // The length is rounded to whole units before the zero check, so a face shorter than
            // 0.5 draws nothing.
            double itemLength = Math.Round(face.Length, 0);

            if (itemLength == 0)
                return;

            Point2D p1 = objectMatrix.Transform(faceShape.GetP1());
            Point2D p2 = objectMatrix.Transform(faceShape.GetP2());
            // The unit normal of the transformed face chooses the side on which the dimension is
            // offset.
            Vector2D norm = (p2 - p1).Normal();
            norm.Normalize();

            // Inverting the norm vector, depending on the side of the previous face
            if (prevFace != null)
            {
                Line2D lastSnapeLine = prevFace.GetSnapLineAtEnd();

                // The normal flips when the face end lies on the side of the previous face's end
                // snap line for which RelativeCCW returns 1.
                if (Line2D.RelativeCCW(lastSnapeLine.GetP1(), lastSnapeLine.GetP2(), face.EndPoint) == 1)
                    norm *= -1;
            }

            Color color = ColorSchema.TransformObjectDimensionColor;
            Pen penR = new Pen(color, 0.5f);

            // Both distances scale with snapDistance. With 10, the dimension line sits 20 out and
            // the extension lines reach 23, overshooting it by 3.
            double snapLinesOffset = snapDistance * 2;
            double fixedDistance = snapDistance * 2.3;

            Point2D p1offset = p1 + norm * snapLinesOffset;
            Point2D p2offset = p2 + norm * snapLinesOffset;
            g.DrawLine(penR, p1offset, p2offset);
            g.DrawLine(penR, p1, p1 + norm * (fixedDistance));
            g.DrawLine(penR, p2, p2 + norm * (fixedDistance));

            // Arrow sizes are in screen pixels divided by the zoom. At Scale 2 each arrow is 6.5
            // long and 2 half-wide in model units.
            double lineThickness = 4 / g.Scale;
            double triangleSide = 13 / g.Scale;

            Vector2D dir = (p2 - p1);
            dir.Normalize();
            GeneralPath p = new GeneralPath();
            p.MoveTo(p1offset);
            // Each arrowhead is a filled triangle with its tip on the end of the dimension line
            // and its base triangleSide further inward along dir.
            p.LineTo(p1offset + (dir * (triangleSide) + norm * lineThickness));
            p.LineTo(p1offset + (dir * (triangleSide) - norm * lineThickness));
            p.ClosePath();
            g.DrawShape(p, null, new SolidBrush(color));

            p = new GeneralPath();
            p.MoveTo(p2offset);
            // Mirror of the first arrow, with its base offset back towards p1.
            p.LineTo(p2offset - (dir * (triangleSide) + norm * lineThickness));
            p.LineTo(p2offset - (dir * (triangleSide) - norm * lineThickness));
            p.ClosePath();
            g.DrawShape(p, null, new SolidBrush(color));



            string strLength = FormatLength(itemLength);

            Font font = new Font(FontFamily.GenericSansSerif, 10f);
            SizeF textSize = g.Graphics.MeasureString(strLength, font);

            //middle point of the line with small offset
            Point2D textPoint = Point2D.GetMiddlePoint(p1, p2);
            // The text is pushed out by a third of its height plus fixedDistance minus half the
            // gap between the extension-line ends and the dimension line. With snapDistance 10
            // that gives 23 - 1.5 = 21.5 model units plus the text term.
            textPoint += norm * (((textSize.Height / 3f) / g.Scale) + fixedDistance - (fixedDistance - snapLinesOffset) / 2);

            Line2D l = new Line2D(p1, p2);

            Vector2D axis = Vector2D.OrtX;
            // The rotation comes from the line direction. If its magnitude exceeds 90 degrees, the
            // reversed direction is used instead so the label is not drawn upside down.
            double t2 = -axis.GetAngle(l.GetP1() - l.GetP2());
            if (Math.Abs(t2) > (Math.PI / 2))
            {
                axis = Vector2D.OrtX;
                t2 = -axis.GetAngle(l.GetP2() - l.GetP1());
            }

            double angle = (t2 * 180) / Math.PI;
            if (g.Inverted)
                angle *= -1;

            var hint = g.Graphics.TextRenderingHint;
            g.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

            using (var brush = new SolidBrush(ColorSchema.TransformObjectDimensionColor))
            {
                g.DrawString(strLength, font, brush, textPoint, angle, null);
            }

            g.Graphics.TextRenderingHint = hint;
        }


        /// <summary>
        /// Draws faceAngle.
        /// </summary>
        /// <param name="g">The g.</param>
        /// <param name="objectMatrix">The object matrix.</param>
        /// <param name="face">The face.</param>
        /// <param name="prevFace">The previous face.</param>
        public static void DrawFaceAngle(Graphic2D g, AffineTransform objectMatrix, LightFace face, LightFace prevFace)
        {
            // Arc faces show their length instead of an angle. Other faces go to
            // DrawLastFaceLineAngle, which dereferences prevFace, so prevFace must be non-null on
            // that path.
            if (face.Shape is Arc2D)
            {
                DrawArcLength(g, face, objectMatrix);
                return;
            }

            DrawLastFaceLineAngle(g, face, prevFace, objectMatrix);
        }


        private static void DrawArcLength(Graphic2D g, LightFace face, AffineTransform matrix)
        {
            Arc2D arc = face.Shape as Arc2D;

            if (arc == null)
                return;

            // Arc length is 2πr × extent / 360, rounded, and Abs handles a negative extent. For
            // example, radius 100 with extent 90 gives 157.
            double value = Math.Abs(Math.Round((arc.Radius * 2.0 * Math.PI * arc.Extent) / 360, 0));

            Point2D center = matrix.Transform(arc.Center);
            Vector2D v = matrix.Transform(arc.GetCenterPointOnArc()) - center;
            v.Normalize();

            // The label sits 15 pixels beyond the radius along the ray through the arc's middle
            // point.
            Point2D textPoint = center + v * (arc.Radius + 15 / g.Scale);

            Font font = new Font(FontFamily.GenericSansSerif, 10f);
            var hint = g.Graphics.TextRenderingHint;
            g.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

            using (var brush = new SolidBrush(ColorSchema.TransformObjectDimensionColor))
            {
                string text = FormatLength(value);
                g.DrawString(text, font, brush, textPoint);
            }

            g.Graphics.TextRenderingHint = hint;
        }


        private static string FormatLength(double value)
        {
            // Imperial takes precedence over the unit setting. Otherwise a value of 1234 shows as
            // "1234" in mm, or as "123.4" for any other unit. Invariant culture keeps a dot as the
            // decimal separator.
            if (Priteza.Framework.Get.CurrentMeasurementSystem == Priteza.Framework.Unit.MeasurementSystem.Imperial)
            {
                return Priteza.Framework.Unit.ConvertMillimetersToFeet(value).ToString();
            }
            else if (Priteza.Framework.Get.CurrentUnit == Priteza.Framework.Unit.mm)
            {
                return value.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
            else
            {
                return (value / 10d).ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
        }


        /// <summary>
        /// Draws last angle face line.
        /// </summary>
        /// <param name="g">The g.</param>
        /// <param name="face">The face.</param>
        /// <param name="prevFace">The previous face.</param>
        /// <param name="matrix">The matrix.</param>
        public static Shape DrawLastFaceLineAngle(Graphic2D g, LightFace face, LightFace prevFace, AffineTransform matrix, bool showAcuteAngle = true, float fontSize = 10f, bool isCurrent = true, bool? isStartKnot = null)
        {
            // A null Arc means no angle can be formed. That happens when the previous face is not
            // a line, when it has zero length, or when the angle is under one degree, and in those
            // cases nothing is drawn and null is returned.
            var retVal = CalculateAngleParts(g, face, prevFace, matrix, showAcuteAngle);

            if (retVal.Arc == null)
                return null;

            Line2D faceLine = face.GetSnapLineAtBeginning();
            Line2D prevFaceLine = prevFace.GetSnapLineAtEnd();

            // The angle is recomputed from the same vectors as in CalculateAngleParts and rounded
            // to whole degrees for the label.
            Vector2D v1 = matrix.Transform(prevFaceLine.GetP1()) - matrix.Transform(prevFaceLine.GetP2());
            Vector2D v2 = matrix.Transform(faceLine.GetP1()) - matrix.Transform(faceLine.GetP2());
            v1.Normalize();
            v2.Normalize();

            double realAngle = Math.Round(Math.Abs(v1.GetAngle(v2) * 180 / Math.PI), 0);

            using (Pen p = new Pen(isCurrent ? ColorSchema.TransformObjectDimensionColor : ColorSchema.LevelGraphic.WallBorderColor))
            {
                // Draw angle
                g.DrawShapeSmooth(retVal.Arc, p, null);
                // The arrow is drawn only when the caller states which end is the start knot; null
                // skips it.
                if (isStartKnot.HasValue)
                {
                    var isStart = isStartKnot.Value;
                    // Draw arrow
                    var arrowBaseNormal = !isStart ? v1.Normal() : (new Vector2D(retVal.C, retVal.A)).Normal();
                    arrowBaseNormal.Normalize();
                    var scale = 15;
                    // With scale 15, the arrow wings are the base normal rotated by 7.5 and -30
                    // degrees for an end knot, or by 30 and -7.5 degrees for a start knot, giving
                    // an asymmetric head.
                    Vector2D arrowV1 = arrowBaseNormal.Rotate((!isStart ? (scale / 2.0) : (2 * scale)) * Math.PI / 180);
                    Vector2D arrowV2 = arrowBaseNormal.Rotate((!isStart ? -2 * scale : -(scale / 2.0)) * Math.PI / 180);

                    // End-knot arrows sit on arc point B, and start-knot arrows sit on arc point
                    // C.
                    Point2D arrowP = !isStart ? retVal.B : retVal.C;

                    // The arrow is 12 pixels long divided by the zoom, then DPI-compensated.
                    double length = 12 / g.Scale;
                    length = Priteza.Framework.Util.DpiCompensateHelper.CompensateDpi(length);

                    GeneralPath gp = new GeneralPath();
                    gp.MoveTo(arrowP + arrowV1 * length);
                    gp.LineTo(arrowP);
                    gp.LineTo(arrowP + arrowV2 * length);
                    gp.ClosePath();
                    using (SolidBrush sb = new SolidBrush(p.Color))
                    {
                        g.DrawShapeSmooth(gp, null, sb);
                    }
                }
            }

            // The label direction bisects the two face vectors. At exactly 180 degrees their sum
            // is degenerate, so the normal of v2 is used instead.
            Vector2D middleVector = v1 + v2;
            middleVector.Normalize();

            int t_sign = Line2D.RelativeCCW(prevFaceLine.GetP1(), prevFaceLine.GetP2(), faceLine.GetP1());

            if (realAngle == 180)
            {
                middleVector = v2.Normal();
                middleVector.Normalize();
            }

            // When the acute angle is not wanted and the face turns to the RelativeCCW == 1 side,
            // the label flips outward and shows the reflex value, so 90 becomes 270.
            if (!showAcuteAngle && t_sign == 1)
            {
                middleVector *= -1;
                realAngle = 360 - realAngle;
            }

            var angPart = retVal.Arc;
            // The arc's bounding width is twice its radius, so a quarter of it places the text
            // half a radius from the corner.
            Point2D textPoint = retVal.A + (middleVector * (angPart.Width / 4));

            var hint = g.Graphics.TextRenderingHint;
            g.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

            using (Font font = Get.SkinManager.GetDefaultFont(fontSize))
            {
                using (SolidBrush brush = new SolidBrush(isCurrent ? ColorSchema.TransformObjectDimensionColor : ColorSchema.LevelGraphic.WallBorderColor))
                {
                    // Code point 176 is the degree sign.
                    g.DrawString(realAngle + char.ConvertFromUtf32(176), font, brush, textPoint);
                }
            }

            g.Graphics.TextRenderingHint = hint;

            // The returned outline runs from corner A to arc point B, then appends the arc
            // connected to that segment and closes back to A.
            GeneralPath result = new GeneralPath();

            result.MoveTo(retVal.A);
            result.LineTo(retVal.B);

            result.Append(angPart, true);
            result.ClosePath();

            return result;
        }


        internal static Shape GetLastFaceLineAngleShape(Graphic2D g, LightFace face, LightFace prevFace, AffineTransform matrix, bool showAcuteAngle = true)
        {
            var retVal = CalculateAngleParts(g, face, prevFace, matrix, showAcuteAngle);

            // This uses the same geometry as the drawn angle, but additionally returns null when
            // any of the three points is NaN.
            if (retVal.A.IsNaN() || retVal.B.IsNaN() || retVal.C.IsNaN() || retVal.Arc == null)
                return null;

            GeneralPath result = new GeneralPath();

            result.MoveTo(retVal.A);
            result.LineTo(retVal.B);

            result.Append(retVal.Arc, true);
            result.ClosePath();

            return result;
        }


        private static (Point2D A, Point2D B, Point2D C, Arc2D Arc) CalculateAngleParts(Graphic2D g, LightFace face, LightFace prevFace, AffineTransform matrix, bool showAcuteAngle = true)
        {
            Line2D faceLine = face.GetSnapLineAtBeginning();
            Line2D prevFaceLine = prevFace.GetSnapLineAtEnd();

            (Point2D A, Point2D B, Point2D C, Arc2D Arc) defVal = (Point2D.NaN, Point2D.NaN, Point2D.NaN, null);

            if (!(prevFace.Shape is Line2D))
                return defVal;

            // A zero-length previous segment has no direction to measure from.
            if (Math.Abs(prevFaceLine.Length - 0) < 0.00001)
                return defVal;

            // The corner is the previous face's end point, in drawing coordinates.
            Point2D p2 = matrix.Transform(prevFaceLine.GetP2());

            Vector2D v1 = matrix.Transform(prevFaceLine.GetP1()) - matrix.Transform(prevFaceLine.GetP2());
            Vector2D v2 = matrix.Transform(faceLine.GetP1()) - matrix.Transform(faceLine.GetP2());

            v1.Normalize();
            v2.Normalize();

            double realAngle = Math.Round(Math.Abs(v1.GetAngle(v2) * 180 / Math.PI), 0);
            if (realAngle < 1)
                return defVal;

            // The radius is 45 pixels. If that exceeds the shorter of the two snap lines, it
            // shrinks to 64% of that length, so lengths 30 and 50 at Scale 1 give 19.2 before DPI
            // compensation.
            double arcLength = 45 / g.Scale;

            double minFacesLength = Math.Min(prevFaceLine.Length, faceLine.Length);
            if (arcLength > minFacesLength)
                arcLength = minFacesLength * 64.0 / 100.0;

            arcLength = DpiCompensateHelper.CompensateDpi(arcLength);

            // a1 and a2 are the arc end points along each face, and they are returned as B and C.
            Point2D a1 = p2 + v1 * arcLength;
            Point2D a2 = p2 + v2 * arcLength;


            int cw = Line2D.RelativeCCW(prevFaceLine.GetP1(), prevFaceLine.GetP2(), faceLine.GetP1());

            Arc2D angPart = new Arc2D(p2.X - arcLength, p2.Y - arcLength, arcLength * 2, arcLength * 2, 0, 0, Arc2DType.Pie);

            // The arc sweeps from a2 to a1 only when the face turns to the RelativeCCW == 1 side
            // and the acute angle is wanted. Otherwise it sweeps from a1 to a2, which selects
            // which of the two sectors is drawn.
            var aCCw = cw == 1 && showAcuteAngle;

            angPart.SetAngles(aCCw ? a2 : a1, aCCw ? a1 : a2);

            return (p2, a1, a2, angPart);
        }


        /// <summary>
        /// Drawes angle representation.
        /// </summary>
        /// <param name="g">The g.</param>
        /// <param name="pen">The pen.</param>
        /// <param name="brush">The brush.</param>
        /// <param name="angle">The angle.</param>
        /// <param name="center">The center.</param>
        /// <param name="v1">The  vector.</param>
        /// <param name="v2">The  vector.</param>
        /// <param name="radius">The radius.</param>
        public static void DrawAngle(Graphic2D g, Pen pen, Brush brush, double angle, Point2D center, Vector2D v1, Vector2D v2, double radius)
        {
            Point2D p1 = center + v1 * radius;
            Point2D p2 = center + v2 * radius;

            // clockwise
            int cw = angle >= 0 ? 1 : -1;

            // A non-negative angle sweeps from p2 to p1, and a negative one sweeps from p1 to p2.
            Arc2D arc = new Arc2D(center.X - radius, center.Y - radius, radius * 2, radius * 2, 0, 0, Arc2DType.Pie);
            arc.SetAngles(cw == 1 ? p2 : p1, cw == 1 ? p1 : p2);
            g.DrawShapeSmooth(arc, pen, null);

            Vector2D middleVector = v1 + v2;
            middleVector.Normalize();

            // At 180 degrees the bisector sum is degenerate, so the label uses v2's normal.
            if (angle == 180)
            {
                middleVector = v2.Normal();
                middleVector.Normalize();
            }

            // The label sits 15 pixels beyond the radius along the bisector.
            Point2D textPoint = center + middleVector * (radius + (15 / g.Scale));

            System.Drawing.Text.TextRenderingHint hint = g.Graphics.TextRenderingHint;
            g.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

            using (Font font = new Font(FontFamily.GenericSansSerif, 10f))
            {
                g.DrawString(angle + char.ConvertFromUtf32(176), font, brush, textPoint);
            }

            g.Graphics.TextRenderingHint = hint;
        }

    }
}
