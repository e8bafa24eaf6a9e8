/*
 * Mirrors a mural about the vertical line through the centre of its shape's bounding box, changing
 * the face geometry in place. Free, free outlined and vertical free murals have every face point
 * reflected, and an outlined mural also has its outline construction rebuilt from a reflected
 * copy. A standard mural instead swaps its left and right side faces. Any other mural type keeps
 * its geometry but is still updated and invalidated. The returned command flips the same mural
 * again.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.Murals.OutlinedConstruction;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.Command;
using Priteza.Framework.UI.Tools.Transform;

namespace ApertureCommands
{
    internal class FlipMuralCommand : MuralCommandBase2
    {
        private readonly Mural mural;

        internal FlipMuralCommand(Mural mural)
            : base("Flip mural")
        {
            this.mural = mural;
        }

        protected override Command DoCommand()
        {
            if (EffectiveRoom == null)
            {
                return Command.DoNothing;
            }
            var mural = this.mural;
            var bounds = mural.Shape.GetBounds();
            // Despite its name, minX holds the centre x: bounds X 100 and Width 400 give an axis
            // at 300.
            var minX = bounds.X + bounds.Width / 2.0;
            if (mural is FreeMural || mural is FreeOutlinedMural || mural is VerticalFreeMural)
            {
                FlipMural(mural, minX);
                var outlinedMural = mural as FreeOutlinedMural;
                if (outlinedMural != null)
                {
                    var outlineConstruction = OutlineConstruction.CreateFrom(outlinedMural.OutlinedConstruction);
                    var actualShapeBounds = outlineConstruction.OriginalShape.GetBounds();
                    minX = minX - actualShapeBounds.X + actualShapeBounds.X;
                    foreach (var face in outlineConstruction.Faces)
                    {
                        // Unlike FlipMural, these faces keep their order and direction, so each
                        // arc keeps its start and end, and its extent is negated instead.
                        var start = FlipPointAroundX(minX, face.StartPoint);
                        var end = FlipPointAroundX(minX, face.EndPoint);
                        var arc = face.Shape as Arc2D;
                        if (arc != null)
                        {
                            var center = FlipPointAroundX(minX, arc.Center);
                            var newArc = new Arc2D(center.X - arc.Radius, center.Y - arc.Radius, arc.Width, arc.Height, 0, 0, arc.GetArcType());
                            newArc.SetAngles(start, end);
                            newArc.SetAngleExtent(-arc.Extent);
                            arc.SetArc(newArc);
                        }

                        face.StartPoint = start;
                        face.EndPoint = end;
                    }
                    outlinedMural.SetOutlineConstruction(outlineConstruction.CreateOutlineConstruction());
                }
            }
            else
            {
                var standardMural = mural as StandardMural;
                if (standardMural != null)
                {
                    FlipMural(standardMural);
                }
            }
            mural.Update();
            ChangeManager.Invalidate(mural, ChangeAspect.Geometry);
            return new FlipMuralCommand(this.mural);
        }

        private Point2D FlipPointAroundX(double axisX, Point2D point)
        {
            // The result is (2 * axisX - x, y): with axisX 300, the point (350, 20) becomes (250,
            // 20).
            var resultPoint = new Point2D(axisX, point.Y);
            var diffVector = new Vector2D(new Point2D(axisX, point.Y), point);
            return resultPoint - diffVector;
        }

        private void FlipMural(Mural mural, double axisX)
        {
            foreach (var face in mural.Faces)
            {
                var start = FlipPointAroundX(axisX, face.StartPoint);
                var end = FlipPointAroundX(axisX, face.EndPoint);

                var arc = face.Shape as Arc2D;
                if (arc != null)
                {
                    var center = FlipPointAroundX(axisX, arc.Center);
                    // The arc is rebuilt around the mirrored centre with the same size, and its
                    // angles are set from the mirrored end to the mirrored start, matching the
                    // face's swapped ends below.
                    var newArc = new Arc2D(center.X - arc.Radius, center.Y - arc.Radius, arc.Width, arc.Height, 0, 0, arc.GetArcType());
                    newArc.SetAngles(end, start);
                    newArc.SetAngleExtent(arc.Extent);
                    arc.SetArc(newArc);

                    face.StartPoint = end;
                    face.EndPoint = start;
                }
                else if (face.Shape is QuadCurve2D)
                {
                    var curve = (QuadCurve2D)face.Shape;
                    var ctrl = FlipPointAroundX(axisX, curve.GetCtrlPt());
                    // Curves are rebuilt from end to start with mirrored control points, and the
                    // two cubic control points also swap order, so each curve runs backwards; the
                    // face's own points are not assigned here.
                    curve.SetCurve(end, ctrl, start);
                }
                else if (face.Shape is CubicCurve2D)
                {
                    var curve = (CubicCurve2D)face.Shape;
                    var p1 = FlipPointAroundX(axisX, curve.GetCtrlP1());
                    var p2 = FlipPointAroundX(axisX, curve.GetCtrlP2());
                    curve.SetCurve(end, p2, p1, start);
                }
                else
                {
                    face.StartPoint = end;
                    face.EndPoint = start;
                }
            }
            // Mirroring reverses the outline's winding; swapping each face's ends and then
            // reversing the face order restores it and keeps the faces joined end to end.
            mural.Faces.Reverse();
        }

        private void FlipMural(StandardMural mural)
        {
            var leftSide = mural.LeftSide;
            var rightSide = mural.RightSide;

            var leftSideIndex = mural.Faces.IndexOf(leftSide);
            var rightSideIndex = mural.Faces.IndexOf(rightSide);

            // All four end points are saved first because the assignments below overwrite them.
            var tmpLeftStart = leftSide.StartPoint;
            var tmpLeftEnd = leftSide.EndPoint;
            var tmpRightStart = rightSide.StartPoint;
            var tmpRightEnd = rightSide.EndPoint;


            // Each RemoveRange and InsertRange pair replaces one entry, so the two sides trade
            // places in Faces, and both must be found there for the indices to be valid. The right
            // side takes the left side's type and points, and the left side becomes a FreeFace
            // with the right side's points.
            mural.Faces.RemoveRange(leftSideIndex, 1);
            mural.Faces.InsertRange(leftSideIndex, new List<ConstructionFace>() { rightSide });
            rightSide.Type = leftSide.Type;
            rightSide.StartPoint = tmpLeftStart;
            rightSide.EndPoint = tmpLeftEnd;

            mural.Faces.RemoveRange(rightSideIndex, 1);
            mural.Faces.InsertRange(rightSideIndex, new List<ConstructionFace>() { leftSide });
            leftSide.Type = ConstructionFaceType.FreeFace;
            leftSide.StartPoint = tmpRightStart;
            leftSide.EndPoint = tmpRightEnd;
        }
    }
}
