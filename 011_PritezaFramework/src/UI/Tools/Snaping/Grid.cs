/*
 * Snaps points and sets of lines to a regular square grid defined by a step and an origin, and can
 * also snap to cell centres and edge midpoints. The static Transform does all the arithmetic. It
 * measures each coordinate's offset from the grid lines. When the snap distance is under a quarter
 * of the step, it moves points only inside tolerance bands; otherwise it always rounds to the
 * nearest node or centre. It returns NaN when no move is needed. The instance Transform wraps it
 * with the stored step, the current origin and the live centre-mode setting, and produces a
 * GridSnapEntity. SnapLines reuses it either through SnapPoints, which picks one best endpoint, or
 * per line endpoint, keeping the shortest displacement; Snapping.Transform may overwrite
 * GridOrigin before a snap.
 */
using System;
using System.Collections.Generic;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

namespace Priteza.Framework.UI.Tools.Snaping
{
    /// <summary>
    /// Snapping to EPR grid on drawing.
    /// </summary>
    public class Grid : SnappingObject
    {
        /// <summary>
        /// Step between neighbouring grid lines, the same on both axes and fixed at construction; a
        /// value at or below 0.01 makes every snap return NaN.
        /// </summary>
        private readonly double _gridDensity;
        /// <summary>
        /// Offsets the whole grid. Snapping.Transform replaces it with the view's grid origin for
        /// the cursor point when grid drawing is enabled and the values differ, so it can change
        /// between calls.
        /// </summary>
        private Point2D _gridOrigin = Point2D.Zero;

        /// <summary>
        /// Initialize new instance of Grid class.
        /// </summary>
        /// <param name="gridDensity">Grid Density</param>
        /// <param name="gridOrigin">Grid Origin</param>
        public Grid(double gridDensity, Point2D gridOrigin)
        {
            // No check is made here; an unusable step only shows up later as NaN results from the
            // static Transform.
            _gridDensity = gridDensity;
            _gridOrigin = gridOrigin;
        }

        /// <summary>
        /// Gets grid density (step size between grid nodes).
        /// </summary>
        protected double GridDensity
        {
            get
            {
                return _gridDensity;
            }
        }

        /// <summary>
        /// Grid Origin.
        /// </summary>
        public Point2D GridOrigin
        {
            get
            {
                return _gridOrigin;
            }
            set
            {
                _gridOrigin = value;
            }
        }

        /// <summary>
        /// Gets if snap to center modus is supported.
        /// </summary>
        protected bool SnapToCenter
        {
            // Evaluated on every access, so a change of snap mode takes effect on the next snap
            // without rebuilding this object.
            get { return PritezaSnapping.IsSnapModeSupported(ToolSnapModes.ToGridCenter); }
        }

        /// <summary>
        /// Tranforms the point to a new point and returns if there was a transformation.
        /// </summary>
        /// <param name="p">Input point.</param>
        /// <param name="snapDistance">Snap distance.</param>
        /// <param name="snapEntity">Snap entity as output.</param>
        /// <returns>Transformed point.</returns>
        public override Point2D Transform(Point2D p, double snapDistance, out SnapEntity snapEntity)
        {
            // Delegates to the static overload with this grid's current step, origin and centre
            // mode; the result is NaN when the point is out of tolerance or already on a grid
            // target.
            var origin = Transform(p, snapDistance, GridDensity, GridOrigin, SnapToCenter);

            // A snap entity exists only when a real move happened, so a null entity tells the
            // caller there was no grid snap.
            snapEntity = origin.IsNaN() ? null : new GridSnapEntity(origin);

            return origin;
        }

        /// <summary>
        /// Snaps line collection.
        /// </summary>
        /// <param name="lines">Line collection.</param>
        /// <param name="snapDistance">Snap distance.</param>
        /// <param name="wasSnapAlreadyPerformed">In case already some snap was performed on this line collection.</param>
        /// <param name="snapEntity">Snap entity on line that prolongation was used (if any).</param>
        /// <returns>Vector of snapping if any.</returns>
        public override Vector3D SnapLines(Line2DCollection lines, double snapDistance, bool wasSnapAlreadyPerformed, out SnapEntity snapEntity)
        {
            // Assigned up front because the out parameter must be set on every path; it stays null
            // when no line produces a candidate.
            snapEntity = null;

            // Before any other snap, the lines are treated as a cloud of endpoints, so the whole
            // set moves by the vector of its single best point.
            if (!wasSnapAlreadyPerformed)
            {
                return SnapPoints(lines.GetUniquePoints(), snapDistance, out snapEntity);
            }

            // Running best over all lines; it stays NaN until the first line has been processed.
            var snapVector = Vector2D.NaN;

            foreach (Line2D line in lines)
            {
                SnapEntity p1SnapEntity, p2SnapEntity;
                // transformace p1, p2
                Point2D p1T = Transform(line.GetP1(), snapDistance, out p1SnapEntity);
                // Each endpoint is snapped on its own; a NaN result means that endpoint has no
                // grid target.
                Point2D p2T = Transform(line.GetP2(), snapDistance, out p2SnapEntity);

                // Displacements from the original endpoints; these are the candidate translations
                // for the whole line set.
                var v1 = p1T - line.GetP1();
                var v2 = p2T - line.GetP2();

                // For vertical lines only the Y component of the move is kept, so the line slides
                // along itself and keeps its X. The snap entity's point is rewritten to match that
                // constrained position.
                if (line.IsVertical())
                {
                    v1.X = v2.X = 0;

                    if (p1SnapEntity != null)
                    {
                        ((GridSnapEntity)p1SnapEntity).SetPoint(new Point2D(line.GetP1().X, p1T.Y));
                    }

                    if (p2SnapEntity != null)
                    {
                        ((GridSnapEntity)p2SnapEntity).SetPoint(new Point2D(line.GetP2().X, p2T.Y));
                    }
                }
                else if (line.IsHorizontal())
                {
                    // Mirror case for horizontal lines: only the X move survives, and the entity
                    // point keeps the original Y.
                    v1.Y = v2.Y = 0;

                    if (p1SnapEntity != null)
                    {
                        ((GridSnapEntity)p1SnapEntity).SetPoint(new Point2D(p1T.X, line.GetP1().Y));
                    }

                    if (p2SnapEntity != null)
                    {
                        ((GridSnapEntity)p2SnapEntity).SetPoint(new Point2D(p2T.X, line.GetP2().Y));
                    }
                }

                // A move shorter than about 0.0003 (squared length below 1e-7) counts as no move,
                // including one zeroed by the axis constraint above.
                if (Math.Abs(v1.LengthSqr()) < 1e-7)
                {
                    v1 = Vector2D.NaN;
                }
                if (Math.Abs(v2.LengthSqr()) < 1e-7)
                {
                    v2 = Vector2D.NaN;
                }

                var finalVec = Vector2D.NaN;
                SnapEntity finalSnapEntity = null;

                // One candidate is chosen per line. If one endpoint has no move, the other
                // endpoint's vector and entity are taken, and these may themselves be NaN.
                if (v1.IsNaN())
                {
                    finalVec = v2;
                    finalSnapEntity = p2SnapEntity;
                }
                else if (v2.IsNaN())
                {
                    finalVec = v1;
                    finalSnapEntity = p1SnapEntity;
                }

                // When both endpoints moved, the shorter vector wins; on equal lengths the second
                // endpoint's vector is used because the test is strict.
                if (finalVec.IsNaN() && !Vector2D.IsNaN(v1) && !Vector2D.IsNaN(v2))
                {
                    finalVec = v1.LengthSqr() < v2.LengthSqr() ? v1 : v2;
                    finalSnapEntity = v1.LengthSqr() < v2.LengthSqr() ? p1SnapEntity : p2SnapEntity;
                }

                // Across lines the shortest candidate is kept; while snapVector is still NaN, the
                // current line's result is taken as it is.
                if (snapVector.IsNaN() || finalVec.LengthSqr() < snapVector.LengthSqr())
                {
                    snapVector = finalVec;
                    snapEntity = finalSnapEntity;
                }
            }

            // Returns NaN when nothing snapped, like the first-snap path.
            return !snapVector.IsNaN() ? new Vector3D(snapVector, 0.0) : Vector3D.NaN;
        }

        /// <summary>
        /// Snaps each point independently and returns the single translation that moves the
        /// best-ranked point onto its grid target, with a zero Z component.
        /// </summary>
        private Vector3D SnapPoints(IEnumerable<Point2D> ppis, double snapDistance, out SnapEntity snapEntity)
        {
            snapEntity = null;
            // Best score so far; scores are squared distances, so the comparisons need no square
            // roots.
            var len = double.MaxValue;
            var p = Point2D.NaN;
            var pp = Point2D.NaN;
            // In centre mode Transform can snap to cell centres at any snap distance; above half a
            // cell the points are ranked by distance alone.
            var center = SnapToCenter || snapDistance > (GridDensity / 2);
            foreach (var x in ppis)
            {
                SnapEntity snapEntityTmp;
                var pt = Transform(x, snapDistance, out snapEntityTmp);
                // Points with no grid target are skipped and never replace the current best
                // choice.
                if (!pt.IsNaN())
                {
                    var l = pt.DistanceSqr(x);
                    var vect = pt - x;
                    // Otherwise, a point moved on both axes has landed on a node; its score is
                    // set to 0 so node hits win over one-axis moves.
                    if (!center
                        && Math.Abs(vect.X) > 0 && Math.Abs(vect.Y) > 0)
                    {
                        // Example: with step 10, snap distance 1 and classic mode, (23, 29.5)
                        // moves to (23, 30) and scores 0.25. (30.8, 39.6) moves on both axes to
                        // (30, 40) and scores 0, so the second point wins even though it moves
                        // farther.
                        l = 0;
                    }

                    // The strict comparison keeps the first point among equal scores, so with
                    // several node hits the earliest in enumeration order wins.
                    if (l < len)
                    {
                        len = l;
                        snapEntity = snapEntityTmp;
                        p = x;
                        pp = pt;
                    }
                }
            }

            // Both stay NaN when no point snapped, and the caller then receives NaN rather than a
            // zero vector.
            if (p.IsNaN() || pp.IsNaN())
            {
                return Vector3D.NaN;
            }

            return new Vector3D(pp - p, 0.0);
        }

        /// <summary>
        /// Supported snapping modes.
        /// </summary>
        public override ToolSnapModes SupportedSnapModes
        {
            get
            {
                // Snapping.SnapLines checks these flags against the requested modes and skips this
                // grid when none of them match.
                return ToolSnapModes.ToGrid | ToolSnapModes.ToGridCenter;
            }
        }

        /// <summary>
        /// Not implemented for this snap object.
        /// </summary>
        /// <param name="snapPoint">Snap point.</param>
        /// <param name="line">Line.</param>
        /// <param name="snapDistance">Snap distance.</param>
        /// <returns>Empty point 2D collection.</returns>
        public override Point2DCollection GetIntersectionPoints(Point2D snapPoint, Line2D line, double snapDistance)
        {
            // Grid lines are not intersected with tool lines; a new empty collection is returned
            // on every call.
            return new Point2DCollection();
        }

        /// <summary>
        /// Static function to transform point on grid using specified density, shift and snapDistance.
        /// </summary>
        /// <param name="p">Point to transform.</param>
        /// <param name="snapDistance">Snap distance.</param>
        /// <param name="density">Grid density (distance between nodes in grid).</param>
        /// <param name="origin">Origin of grid.</param>
        /// <param name="snapToCenter">Snap to center. True: "Snap to Grid Center" // False : "Snap to Grid"</param>
        /// <returns>A new point in NaN in case of not snapping.</returns>
        internal static Point2D Transform(Point2D p, double snapDistance, double density, Point2D origin, bool snapToCenter)
        {
            // Steps at or below 0.01 are rejected outright, which also keeps the remainders below
            // from being taken by a zero or negative step.
            if (density <= 0.01)
            {
                return Point2D.NaN;
            }

            double halfStepSize = density / 2;

            var point = p;
            // C# keeps the dividend's sign in %, so the absolute value is the distance to the grid
            // line on the origin side. With step 10 and origin 0, both 23 and -23 give 3.
            // Subtracting it from 23 or adding it to -23 reaches the near line (20 or -20); the
            // forms with a full step added or subtracted reach the far line (30 or -30). Every
            // branch below uses these forms per axis, choosing the sign by the point's side of the
            // origin.
            var distX = Math.Abs((point.X - origin.X) % density);
            var distY = Math.Abs((point.Y - origin.Y) % density);

            // Below a quarter of the step, the tolerance bands around lines and centres cannot
            // overlap, so points move only when they fall inside a band; otherwise every point is
            // rounded. For example, step 10 gives a threshold of 2.5.
            if (snapDistance < (halfStepSize / 2))   //only node snapping
            {
                #region Snap to grid is selected

                // Centre mode checks regions in a fixed order and the first match wins: cell
                // centre, then midpoints on the near and far horizontal lines, then on the near
                // and far vertical lines, and last the node. A point close to only one grid line
                // matches none of them and stays put, so the method returns NaN.
                if (snapToCenter)
                {
                    if (snapToCenter &&
                        (distX > halfStepSize - snapDistance && distX < halfStepSize + snapDistance &&
                         distY > halfStepSize - snapDistance && distY < halfStepSize + snapDistance))
                    {
                        //region two (0 squad)
                        if (point.X >= origin.X)
                        {
                            point.X = (point.X - distX) + halfStepSize;
                        }
                        else
                        {
                            point.X = (point.X + distX) - halfStepSize;
                        }
                        if (point.Y >= origin.Y)
                        {
                            point.Y = (point.Y - distY) + halfStepSize;
                        }
                        else
                        {
                            point.Y = (point.Y + distY) - halfStepSize;
                        }
                    }
                    else if ((distX > halfStepSize - snapDistance && distX < halfStepSize + snapDistance)
                             && distY < snapDistance)    //regiony are same, next defined by distX and distY -> distX must be in range
                    {
                        //region three is mixed(part one and two)
                        if (point.X >= origin.X)
                        {
                            point.X = (point.X - distX) + halfStepSize;
                        }
                        else
                        {
                            point.X = (point.X + distX) - halfStepSize;
                        }
                        if (point.Y >= origin.Y)
                        {
                            point.Y -= distY;
                        }
                        else
                        {
                            point.Y += distY;
                        }
                    }
                    else if ((distX > halfStepSize - snapDistance && distX < halfStepSize + snapDistance)
                             && (distY > density - snapDistance))
                    {
                        //region four is mixed(part one and tree)
                        if (point.X >= origin.X)
                        {
                            point.X = (point.X - distX) + halfStepSize;
                        }
                        else
                        {
                            point.X = (point.X + distX) - halfStepSize;
                        }
                        if (point.Y >= origin.Y)
                        {
                            point.Y = (point.Y - distY) + density;
                        }
                        else
                        {
                            point.Y = (point.Y + distY) - density;
                        }
                    }
                    else if (distX < snapDistance
                             && (distY > halfStepSize - snapDistance && distY < halfStepSize + snapDistance))
                    {
                        //region five is mixed(part one and five)
                        if (point.X >= origin.X)
                        {
                            point.X -= distX;
                        }
                        else
                        {
                            point.X += distX;
                        }
                        if (point.Y >= origin.Y)
                        {
                            point.Y = (point.Y - distY) + halfStepSize;
                        }
                        else
                        {
                            point.Y = (point.Y + distY) - halfStepSize;
                        }
                    }
                    else if ((distX > density - snapDistance)
                             && (distY > halfStepSize - snapDistance && distY < halfStepSize + snapDistance))
                    {
                        //region six is mixed(part tree and six)
                        if (point.X >= origin.X)
                        {
                            point.X = (point.X - distX) + density;
                        }
                        else
                        {
                            point.X = (point.X + distX) - density;
                        }
                        if (point.Y >= origin.Y)
                        {
                            point.Y = (point.Y - distY) + halfStepSize;
                        }
                        else
                        {
                            point.Y = (point.Y + distY) - halfStepSize;
                        }
                    }
                    else if ((distX < snapDistance || distX > density - snapDistance)
                             && (distY < snapDistance || distY > density - snapDistance))
                    {
                        //region one: snap to node
                        if (distX < snapDistance)
                        {
                            point.X = point.X >= origin.X ? point.X - distX : point.X + distX;
                        }
                        else
                        {
                            point.X = point.X >= origin.X ? (point.X - distX) + density : (point.X + distX) - density;
                        }
                        if (distY < snapDistance)
                        {
                            point.Y = point.Y >= origin.Y ? point.Y - distY : point.Y + distY;
                        }
                        else
                        {
                            point.Y = point.Y >= origin.Y ? (point.Y - distY) + density : (point.Y + distY) - density;
                        }
                    }
                }
                else //classic
                {
                    // Classic mode treats the axes independently: each coordinate within
                    // snapDistance of a grid line is moved onto it, so a point can snap on one
                    // axis only. For example, with step 10 and snap distance 1, (23.5, 29.4)
                    // becomes (23.5, 30).
                    if (distX < snapDistance)
                    {
                        if (point.X >= origin.X)
                        {
                            point.X -= distX;
                        }
                        else
                        {
                            point.X += distX;
                        }
                    }
                    if (distY < snapDistance)
                    {
                        if (point.Y >= origin.Y)
                        {
                            point.Y -= distY;
                        }
                        else
                        {
                            point.Y += distY;
                        }
                    }
                    if (distX > density - snapDistance)
                    {
                        if (point.X >= origin.X)
                        {
                            point.X = (point.X - distX) + density;

                        }
                        else
                        {
                            point.X = (point.X + distX) - density;
                        }
                    }
                    if (distY > density - snapDistance)
                    {
                        if (point.Y >= origin.Y)
                        {
                            point.Y = (point.Y - distY) + density;

                        }
                        else
                        {
                            point.Y = (point.Y + distY) - density;
                        }
                    }
                }
                #endregion
            }
            else //grid snapping
            {
                #region Snap to grid is selected

                // With the wide tolerance every point is moved. In centre mode, a point goes to
                // the cell centre when its offsets on both axes lie strictly between a quarter and
                // three quarters of the step; otherwise each axis rounds to its nearest line. With
                // step 10, (14, 17) goes to (15, 15), while (12, 17) goes to the node (10, 20).
                if (snapToCenter)
                {
                    if (distX > density / 4 && distX < density - density / 4 &&
                        distY > density / 4 && distY < density - density / 4)
                    {
                        //snap to center
                        if (point.X >= origin.X)
                        {
                            point.X = (point.X - distX) + halfStepSize;
                        }
                        else
                        {
                            point.X = (point.X + distX) - halfStepSize;
                        }
                        if (point.Y >= origin.Y)
                        {
                            point.Y = (point.Y - distY) + halfStepSize;
                        }
                        else
                        {
                            point.Y = (point.Y + distY) - halfStepSize;
                        }
                    }
                    else
                    {
                        //snap to node
                        if (distX <= halfStepSize)
                        {
                            if (point.X >= origin.X)
                            {
                                point.X -= distX;
                            }
                            else
                            {
                                point.X += distX;
                            }
                        }
                        else
                        {
                            if (point.X >= origin.X)
                            {
                                point.X = (point.X - distX) + density;
                            }
                            else
                            {
                                point.X = (point.X + distX) - density;
                            }
                        }
                        if (distY <= halfStepSize)
                        {
                            if (point.Y >= origin.Y)
                            {
                                point.Y -= distY;
                            }
                            else
                            {
                                point.Y += distY;
                            }
                        }
                        else
                        {
                            if (point.Y >= origin.Y)
                            {
                                point.Y = (point.Y - distY) + density;
                            }
                            else
                            {
                                point.Y = (point.Y + distY) - density;
                            }
                        }
                    }
                }
                else //classic
                {
                    // Classic wide mode rounds each axis to its nearest grid line; an offset of
                    // exactly half a step goes to the line on the origin side.
                    if (distX <= halfStepSize)
                    {
                        if (point.X >= origin.X)
                        {
                            point.X -= distX;
                        }
                        else
                        {
                            point.X += distX;
                        }
                    }
                    else
                    {
                        if (point.X >= origin.X)
                        {
                            point.X = (point.X - distX) + density;
                        }
                        else
                        {
                            point.X = (point.X + distX) - density;
                        }
                    }
                    if (distY <= halfStepSize)
                    {
                        if (point.Y >= origin.Y)
                        {
                            point.Y -= distY;
                        }
                        else
                        {
                            point.Y += distY;
                        }
                    }
                    else
                    {
                        if (point.Y >= origin.Y)
                        {
                            point.Y = (point.Y - distY) + density;
                        }
                        else
                        {
                            point.Y = (point.Y + distY) - density;
                        }
                    }
                }

                #endregion
            }

            // A result within about 0.003 of the input (squared distance not above 1e-5) is
            // reported as NaN, meaning no snap. The test is written as a negated greater-than, so
            // a NaN distance also yields NaN.
            if (!(point.DistanceSqr(p) > 1e-5))
            {
                return Point2D.NaN;
            }

            return point;
        }
    }
}
