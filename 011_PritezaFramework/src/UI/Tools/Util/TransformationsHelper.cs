/*
 * Static drawing and geometry helpers for transformations. GetRIVTransform finds the matrix of the
 * first region-in-view whose hierarchy contains a region. DrawArcRadiusValue draws an arc's radius
 * as a dimension line with a rotated "R" label. GetArcCenterSnapPoints handles arc faces by
 * passing the previous and next faces to AddNeighbourFaceSnapPoint. That helper builds a
 * perpendicular to a neighbouring line, or a radial line through a neighbouring arc, and collects
 * its intersection with the snap segment.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using Priteza.Datamodel.Regions;
using Priteza.Framework.Skin;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Framework.UI.Graphics;
using Priteza.Framework.UI.Tools.Transform;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Region = Priteza.Datamodel.Regions.Region;

namespace Priteza.Framework.UI.Tools.Util
{
    /// <summary>
    /// Helper for transformation (Scale, Rotate)
    /// </summary>
    public static class TransformationsHelper
    {
        /// <summary>
        /// Gets the RIV transform.
        /// </summary>
        /// <param name="region">The region.</param>
        /// <param name="rivs">The rivs.</param>
        public static AffineTransform GetRIVTransform(Region region, List<RegionInView> rivs)
        {
            // This stays null, and is returned as null, when no region-in-view contains the
            // region.
            AffineTransform at = null;
            foreach (RegionInView riv in rivs)
            {
                // The search stops after the first match, so earlier entries in the list win.
                if (at != null)
                    break;

                // The cast assumes every region-in-view holds a ContainerRegion; any other type
                // throws InvalidCastException.
                foreach (Region reg in ((ContainerRegion)riv.Region).RegionsInHiererhy)
                {
                    if (reg == region)
                    {
                        at = riv.Matrix.Clone();
                        break;
                    }
                }
            }
            return at;
        }


        /// <summary>
        /// Draws arc radius value.
        /// </summary>
        /// <param name="g">The g.</param>
        /// <param name="arc">The arc.</param>
        /// <param name="matrix">The matrix.</param>
        /// <param name="linePen">The line pen.</param>
        public static void DrawArcRadiusValue(Graphic2D g, Arc2D arc, AffineTransform matrix, Pen linePen)
        {
            Point2D centerPt = matrix.Transform(arc.Center);
            Point2D pointOnArc = matrix.Transform(arc.GetCenterPointOnArc());

            // The radius line runs from the transformed centre to the arc's middle point, and its
            // arrow is drawn at the arc end.
            Line2D arcSnapLine = new Line2D(centerPt, pointOnArc);

            g.DrawLine(linePen, arcSnapLine);

            (g as PritezaGraphic2D)?.DrawDimensionArrow(pointOnArc, arcSnapLine.GetVector(true), -1, linePen, linePen);

            // The radius is measured after transformation, so it reflects the displayed size
            // rather than the stored Radius.
            double radius = centerPt.Distance(pointOnArc);

            radius = Math.Round(radius, 0);
            // The rounded radius is divided by ten unless the system is imperial, so 1234 is shown
            // as "R 123.4".
            string valueAsString = Get.CurrentMeasurementSystem == Unit.MeasurementSystem.Imperial ? Unit.ConvertMillimetersToFeet(radius).ToString() : (radius / 10).ToString(CultureInfo.InvariantCulture);
            
            valueAsString = "R " + valueAsString;
            Font font = new Font(FontFamily.GenericSansSerif, 10f);
            SizeF textSize = g.Graphics.MeasureString(valueAsString, font);

            // The text sits at the midpoint of the radius line, offset by half the text height
            // along its normal.
            Point2D textPoint = arcSnapLine.GetCenterPoint();
            Vector2D normal2 = arcSnapLine.GetN1();

            normal2.Normalize();
            textPoint += (normal2 * (textSize.Height / 2f / g.Scale));

            Line2D l = new Line2D(arcSnapLine.GetP1(), arcSnapLine.GetP2());

            Vector2D axis = Vector2D.OrtX;
            double t2 = -axis.GetAngle(l.GetP1() - l.GetP2());

            // The direction is reversed only when the angle exceeds 90 degrees by more than 0.01
            // radians. A radius within that tolerance of vertical keeps its original direction.
            double temp = Math.Abs(t2) - (Math.PI / 2);
            if (Math.Abs(temp) > 0.01 && temp > 0)
            {
                axis = Vector2D.OrtX;
                t2 = -axis.GetAngle(l.GetP2() - l.GetP1());
            }
            double angle = (t2 * 180) / Math.PI;

            if (g.Inverted)
                angle *= -1;

            var hint = g.Graphics.TextRenderingHint;
            g.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            using (SolidBrush brush = new SolidBrush(ColorSchema.TransformObjectDimensionColor))
            {
                g.DrawString(valueAsString, font, brush, textPoint, angle, null);
            }
            g.Graphics.TextRenderingHint = hint;
        }


        /// <summary>
        /// Returns list of intersection points between segment and face shape.
        /// </summary>
        /// <param name="construction">Current construction with faces.</param>
        /// <param name="faceIndex">The face index.</param>
        /// <param name="snapSegment">The snap segment.</param>
        /// <param name="matrix">The matrix.</param>
        public static Point2DCollection GetArcCenterSnapPoints(LightConstruction construction, int faceIndex, StreightLine2D snapSegment, AffineTransform matrix)
        {
            Point2DCollection points = new Point2DCollection();
            LightFace face = construction.Faces[faceIndex];
            // Only arc faces get snap points; any other face yields an empty collection.
            if (!(face.Shape is Arc2D))
                return points;

            Line2D snapLine = new Line2D(snapSegment.P1, snapSegment.P2);

            // The previous neighbour contributes from its end (atStart false), and the next
            // neighbour contributes from its start.
            AddNeighbourFaceSnapPoint(construction.Faces.GetPrevFace(faceIndex), snapLine, points, false, matrix);
            AddNeighbourFaceSnapPoint(construction.Faces.GetNextFace(face), snapLine, points, true, matrix);

            return points;
        }


        private static void AddNeighbourFaceSnapPoint(LightFace face, Line2D snapLine, Point2DCollection points, bool atStart, AffineTransform matrix)
        {
            // A missing neighbour adds nothing.
            if (face != null)
            {
                Shape shape = face.Shape;
                if (shape is Line2D)
                {
                    Line2D line = (Line2D)((ICloneableShape)shape).Copy();
                    line = line.Transform(matrix);
                    // This is the perpendicular to the transformed neighbour line at P1 for the
                    // next face or at P2 for the previous face, and its crossing with the snap
                    // line becomes the candidate point.
                    Point2D lp = line.GetPerpendicularLineAtPoint(atStart ? line.GetP1() : line.GetP2())
                        .CalculateCrossPoint(snapLine);
                    if (!lp.IsNaN())
                    {
                        points.Add(lp);
                    }
                }
                else if (shape is Arc2D)
                {
                    Arc2D arc = (Arc2D)shape;
                    // For an arc neighbour, the line runs from the arc's centre through its
                    // matching end point, with both points transformed before intersecting the
                    // snap line.
                    Line2D l = new Line2D(matrix.Transform(arc.Center), matrix.Transform(atStart ? arc.GetP1() : arc.GetP2()));
                    Point2D lp = l.CalculateCrossPoint(snapLine);
                    if (!lp.IsNaN())
                    {
                        points.Add(lp);
                    }
                }
            }
        }
    }
}
