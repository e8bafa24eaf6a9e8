/*
 * Outline face shaped as a quadratic curve, built from up to three clicked points. With a smooth
 * predecessor, the control point is placed along the tangent handed over by the previous face, so
 * the two curves meet in the same direction; otherwise the control point is derived from the three
 * points. The face is complete once three points are fixed, and it passes its own end tangent on
 * to the next face.
 */
using System;
using Priteza.Datamodel.Util;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace Priteza.Datamodel.Architect.Murals.OutlinedConstruction
{
    public sealed class QuadFace : OutlineFace
    {
        public QuadFace(Point2D startPoint, Boolean smoothShape, OutlineFace prevFace)
            : base(startPoint, smoothShape, prevFace)
        {
        }

        public override Point2D GetP1()
        {
            QuadCurve2D curve = (QuadCurve2D)Shape;
            return curve.GetP1();
        }

        public override Point2D GetP2()
        {
            QuadCurve2D curve = (QuadCurve2D)Shape;
            return curve.GetP2();
        }

        public override Boolean IsShapeCompleted()
        {
            // Complete only at exactly three fixed points.
            return FixedPoints == 3;
        }

        protected override void RebuildShape()
        {
            //create a curve whenever we have two points
            if (ClickPoints.Count == 2 && SmoothShape && PrevFace != null)
            {
                //if we have a smooth shape we draw the control point first
                Vector2D vec = PrevFace.GetSmoothVectorForNextFace();

                // Two-point smooth preview: the control point is the first point plus the tangent
                // times the distance between the clicks. From (0,0) to (3,4) with tangent (1,0),
                // the distance is 5 and the control point is (5,0).
                double length = ClickPoints[0].Distance(ClickPoints[1]);

                Point2D ctrlPt = ClickPoints[0] + vec * (length);

                SetShape(new QuadCurve2D(ClickPoints[0], ctrlPt, ClickPoints[1]));
                return;
            }

            //ab hier brauchen wir 3 Punkte
            if (ClickPoints.Count < 3)
            {
                // Below three points, and outside the smooth two-point case, there is no curve.
                SetShape(null);
                return;
            }

            Point2D p1 = ClickPoints[0];
            Point2D p2 = ClickPoints[1];
            Point2D p3 = ClickPoints[2];

            //hier dann das glatte shape rausziehen, die contorll punkte erzeugen
            if (SmoothShape && PrevFace != null)
            {
                Vector2D vec = PrevFace.GetSmoothVectorForNextFace();

                StreightLine2D line = new StreightLine2D(p1, vec);
                // The third click is projected onto the tangent line through p1 to give the
                // control point, and the curve ends at the second click.
                Point2D cpt = line.Project(p3);

                SetShape(new QuadCurve2D(p1, cpt, p2));
            }
            else
            {
                // Without smoothing, the curve runs from the first to the third click, and
                // FindControlPoint computes the control point from all three clicks.
                Point2D cpt = QuadCurve2D.FindControlPoint(p1, p2, p3);
                SetShape(new QuadCurve2D(p1, cpt, p3));
            }
        }

        public override Vector2D GetSmoothVectorForNextFace()
        {
            QuadCurve2D curve = (QuadCurve2D)Shape;

            // Unit direction from the control point to the curve's P2, which the next smooth face
            // uses as its start tangent; a curve must already be built.
            Vector2D vec = curve.GetP2() - curve.GetCtrlPt();
            vec.Normalize();

            return vec;
        }


        public Point2D GetControlPoint()
        {
            QuadCurve2D curve = (QuadCurve2D)Shape;
            return curve.GetCtrlPt();
        }
    }
}
