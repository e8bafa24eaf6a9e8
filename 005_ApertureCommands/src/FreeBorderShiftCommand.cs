/*
 * Mirrors a free border across a line through the centre of its path's bounding box, running along
 * a given direction. The construction is taken from the region, or derived from its border path or
 * from the border itself. It is then copied, reflected and reversed, and shifted so its bounds
 * start where the original's did. A new closed path built from those shapes is placed at the old
 * path's top-left corner and stored with the new construction. The returned command repeats the
 * same mirror as its undo.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Details;
using Priteza.Datamodel.Regions;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI.Tools.Util;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Point2D = Priteza.Geom2D.Point2D;
using Rectangle2D = Priteza.Geom2D.Shapes.Rectangle2D;

namespace ApertureCommands
{
    internal class FreeBorderShiftCommand : RegionCommandBase3
    {
        private readonly FreeBorderRegion _borderRegion;
        private readonly Priteza.Geom2D.Vector2D _reverseDirection = Priteza.Geom2D.Vector2D.OrtY;

        public FreeBorderShiftCommand(string description, FreeBorderRegion region, Priteza.Geom2D.Vector2D reverseDirection)
            : base(description)
        {
            if (region == null) throw new ArgumentNullException();
            // A NaN or zero direction cannot define the mirror line, so both are rejected.
            if (reverseDirection.IsNaN() || reverseDirection.IsZero()) throw new ArgumentException();
            _borderRegion = region;
            _reverseDirection = reverseDirection;
        }

        protected override Command DoCommand()
        {

            if (_borderRegion.BorderPath == null) return DoNothing;

            var originalConstruction = _borderRegion.ConstructionShape;
            // An empty construction counts as missing, so the fallbacks below are tried in order:
            // faces from the border path first, then a construction built for the border.
            if (originalConstruction != null && originalConstruction.Count == 0)
                originalConstruction = null;
            if (originalConstruction == null)
                originalConstruction = FacesHelper.GetFacesFrom(_borderRegion.BorderPath)?.GetConstruction();
            if (originalConstruction == null)
                originalConstruction = FacesHelper.CreateBorderConstruction(_borderRegion)?.GetConstruction();

            var newConstruction = FreeBorderRegion.GetConstructionShapeCopy(originalConstruction);

            Rectangle2D bbox = _borderRegion.BorderPath.GetBounds();

            FreeBorderShiftCommand.ReflectShapes(bbox, newConstruction, _reverseDirection);

            // After the reversal, moving the first shape to the end rotates the order by one.
            Shape firstShape = newConstruction[0];
            newConstruction.RemoveAt(0);
            newConstruction.Add(firstShape);


            Rectangle2D originalBounds = GetBounds(originalConstruction);
            Rectangle2D newBounds = GetBounds(newConstruction);

            // This aligns the top-left corners of the two bounds: original X 10 and new X 4 give a
            // shift of +6 along X, and Y works the same way.
            AffineTransform correction = AffineTransform.GetTranslateInstance(originalBounds.X - newBounds.X,
                originalBounds.Y - newBounds.Y);
            ApplyTransformation(correction, newConstruction);

            GeneralPath newPath = new GeneralPath();
            // Appends every shape except the last one, in list order, each joined to the previous,
            // then closes the path.
            for (int i = 0; i < newConstruction.Count - 1; i++)
            {
                newPath.Append(newConstruction[i],true);
            }
            newPath.ClosePath();

            // The path is placed so its bounds start at the old path's bounds, matching how the
            // construction was aligned above.
            newBounds = newPath.GetBounds();
            newPath.Transform(AffineTransform.GetTranslateInstance(bbox.X - newBounds.X, bbox.Y - newBounds.Y));

            _borderRegion.BorderPath = newPath;
            _borderRegion.ConstructionShape = newConstruction;

            _borderRegion.ClearOriginalPath();
            _borderRegion.InvalidateArea();
			ChangeManager.Invalidate(_borderRegion, ChangeAspect.Geometry);
			
			if (_borderRegion.Surface != null)
			    ChangeManager.Invalidate(_borderRegion.Surface, ChangeAspect.Visual);

			return new FreeBorderShiftCommand("!", _borderRegion, _reverseDirection);
        }

        /// <summary>
        /// Returns the bounds of the union of all shapes, built through an Area; a null list gives
        /// null.
        /// </summary>
        private Rectangle2D GetBounds(List<Shape> shapes)
        {
            if (shapes == null) return null;
            Area area = new Area();
            foreach (Shape shape in shapes) area.Add(shape);
            return area.GetBounds();
        }

        /// <summary>
        /// Moves the points of each shape in place; any shape type other than lines, quadratic
        /// curves, cubic curves and arcs throws NotImplementedException.
        /// </summary>
        private void ApplyTransformation(AffineTransform correction, List<Shape> newConstruction)
        {
            for (int i = 0; i < newConstruction.Count; i++)
            {
                Shape newShape = newConstruction[i];
                if (newShape is Line2D)
                {
                    Line2D line = (Line2D) newShape;
                    line.SetLine(correction.Transform(line.GetP1()), correction.Transform(line.GetP2()));
                }
                else if (newShape is QuadCurve2D)
                {
                    QuadCurve2D curve = (QuadCurve2D) newShape;
                    curve.SetCurve(correction.Transform(curve.GetP1()), correction.Transform(curve.GetCtrlPt()),
                        correction.Transform(curve.GetP2()));
                }
                else if (newShape is CubicCurve2D)
                {
                    CubicCurve2D curve = (CubicCurve2D)newShape;
                    curve.SetCurve(correction.Transform(curve.GetP1()), correction.Transform(curve.GetCtrlP1()), correction.Transform(curve.GetCtrlP2()),
                        correction.Transform(curve.GetP2()));
                }
                else if (newShape is Arc2D)
                {
                    ((Arc2D) newShape).ApplyTransformation(correction);
                }
                else
                {
                    throw new NotImplementedException();
                }
            }
        }

        public static void ReflectShapes(Rectangle2D bbox, List<Shape> newConstruction,
            Priteza.Geom2D.Vector2D reverseDirection)
        {
            // A box under 0.001 in both width and height leaves the shapes as they are.
            if (bbox.Width < 0.001 && bbox.Height < 0.001) return;

            StreightLine2D mirror = new StreightLine2D(bbox.Center, reverseDirection);

            foreach (Shape shape in newConstruction)
            {
                // Each shape must be a ShapePart. Both endpoints are mirrored and then swapped, so
                // the shape runs the other way, matching the list reversal at the end.
                ShapePart curve = (ShapePart) shape;
                Point2D p1 = ReverseConstructionCommand(mirror, curve.GetP1());
                Point2D p2 = ReverseConstructionCommand(mirror, curve.GetP2());

                Arc2D arc = curve as Arc2D;
                if (arc != null)
                {
                    Point2D center = ReverseConstructionCommand(mirror, arc.Center);
                    // The arc is rebuilt around the mirrored centre with the same size and extent,
                    // with its angles set from p2 to p1.
                    Arc2D newArc = new Arc2D(center.X - arc.Radius, center.Y - arc.Radius, arc.Width, arc.Height,0,0, arc.GetArcType());
                    newArc.SetAngles(p2,p1);
                    newArc.SetAngleExtent(arc.Extent);
                    arc.SetArc(newArc);
                    curve.SetP1(p2);
                    curve.SetP2(p1);
                }
                else if(curve  is QuadCurve2D)
                {
                            QuadCurve2D q = (QuadCurve2D)curve;
                            Point2D center = ReverseConstructionCommand(mirror, q.GetCtrlPt());
                            // The mirrored control point stays in the middle while the endpoints
                            // trade places.
                            q.SetCurve(p2, center, p1);
                        }
                        else if (curve is CubicCurve2D)
                        {
                            CubicCurve2D c = (CubicCurve2D)curve;
                            Point2D c1 = ReverseConstructionCommand(mirror, c.GetCtrlP1());
                            Point2D c2 = ReverseConstructionCommand(mirror, c.GetCtrlP2());
                            // Both control points are mirrored and their order reversed along
                            // with the swapped endpoints.
                            c.SetCurve(p2, c2, c1, p1);
                        }
                        else
                        {
                            curve.SetP1(p2);
                            curve.SetP2(p1);
                        }
            }

            // Together with the per-shape swaps, this reverses the direction of the whole outline.
            newConstruction.Reverse();
        }

        /// <summary>
        /// Adds to p twice the vector between p and its projection on the line. Taking that vector
        /// from p to the projection, the line x = 0 maps (3, 1) to (-3, 1).
        /// </summary>
        private static Point2D ReverseConstructionCommand(StreightLine2D line, Point2D p)
        {
            Point2D projection = line.Project(p);
            return p + 2*new Vector2D(p, projection);
        }
    }
}
