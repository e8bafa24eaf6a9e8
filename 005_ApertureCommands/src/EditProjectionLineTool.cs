/*
 * Lets the user drag the segments of the current output elevation's projection line. A press looks
 * for a segment's end handle (floors only) or its body, records the index and mode, and fills
 * SegmentsCopy. Mouse moves edit only those copies, and Draw highlights them. On release, a
 * ceiling edit passes the edited segment's P1.Y as the page rotation; a floor edit runs
 * SetElevationSegmentsCommand with the copies. EditingSegmentIndex of -1 means nothing is grabbed,
 * and the index and copies are reset after each operation and on deactivation.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Priteza.Datamodel.Output;
using Priteza.Framework;
using Priteza.Framework.DraftElements;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Graphics;
using Priteza.Framework.UI.Tools;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Rectangle2D = Priteza.Geom2D.Shapes.Rectangle2D;
using Priteza.Framework.Skin;

namespace ApertureCommands
{
    public class EditProjectionLineTool : PritezaTool
    {
        /// <summary>
        /// Segments edited during a drag; empty when the press hit nothing and null outside an
        /// operation.
        /// </summary>
        private List<Segment2D> SegmentsCopy;

        public override string InternalDescription => "Edit Projection Line Tool";

        public EditProjectionLineTool(ToolManager toolManager) : base(toolManager, false)
        {
        }

        /// <summary>
        /// The tool can only start when there is current output elevation data.
        /// </summary>
        public override bool CanActivate
        {
            get
            {
                return DraftElementManager.GetCurrentOutputElevationData() != null;
            }
        }

        public override ToolModes Mode
        {
            get { return ToolModes.EditOutputElevation; }
        }

        /// <summary>
        /// Captured at each press and compared by reference with the ceiling data to choose ceiling
        /// or floor behaviour.
        /// </summary>
        private OutputElevationData OriginalData
        {
            get;
            set;
        }

        private bool IsOnCeiling()
        {
            return OriginalData == DraftElementManager.GetCeilingElevationData();
        }

        /// <summary>
        /// Any elevation data other than the ceiling data is handled as a floor.
        /// </summary>
        private bool IsOnFloor()
        {
            return !IsOnCeiling();
        }

        private int EditingSegmentIndex
        {
            get;
            set;
        }

        /// <summary>
        /// EditStartPoint and EditEndPoint are never both set; with both false, a grabbed segment
        /// is moved as a whole.
        /// </summary>
        private bool EditStartPoint
        {
            get;
            set;
        }

        private bool EditEndPoint
        {
            get;
            set;
        }

        protected override void OnStartOperation()
        {
            base.OnStartOperation();

            EditingSegmentIndex = -1;
            SegmentsCopy = new List<Segment2D>();

            Point2D cursor = ToolEventArgs.OriginalCursorPosition;

            EditStartPoint = EditEndPoint = false;

            OriginalData = DraftElementManager.GetCurrentOutputElevationData();

            // The first hit in list order wins: start handle, then end handle, then body. At a
            // joint shared by segments i and i+1, segment i's end handle is found first.
            for (int i = 0; i < OriginalData.Segments.Count; i++)
            {

                if (IsOnFloor())
                {
                    // для полов можно отдельно тянуть начало и конец
                    // Но на потолках нельзя
                    if (GetControlPoint(OriginalData.Segments[i].P1).Contains(cursor))
                    {
                        EditingSegmentIndex = i;
                        EditStartPoint = true;
                        // Copies are made only on a hit, so after a press on empty space the list
                        // stays empty and OnEndOperation does nothing.
                        CopySegments();
                        return;
                    }

                    if (GetControlPoint(OriginalData.Segments[i].P2).Contains(cursor))
                    {
                        EditingSegmentIndex = i;
                        EditEndPoint = true;
                        CopySegments();
                        return;
                    }
                }

                if (GetSegmentShape(OriginalData.Segments[i]).Contains(cursor))
                {
                    EditingSegmentIndex = i;
                    CopySegments();
                    return;
                }
            }
        }

        protected override void OnDeactivate()
        {
            base.OnDeactivate();

            EditingSegmentIndex = -1;
            SegmentsCopy = null;
        }

        private void CopySegments()
        {
            foreach (Segment2D seg in OriginalData.Segments)
            {
                SegmentsCopy.Add(new Segment2D(seg));
            }
        }

        protected override void OnEndOperation()
        {
            base.OnEndOperation();

            if (SegmentsCopy.Count == 0)
            {
                return;
            }

            if (IsOnCeiling())
            {
                // A ceiling edit commits no segments. Only the Y of the edited segment's start
                // point is passed on as the page rotation, the same value Draw shows as text.
                OutputPageCommands.SetPageRotation((SegmentsCopy[EditingSegmentIndex] as StreightLine2D).
                    P1.Y);

                // Every other control in the parent panel is invalidated after the rotation
                // change; the view itself is skipped.
                if (View.ParentViewPanel.Controls.Count > 1)
                {
                    foreach (System.Windows.Forms.Control control in View.ParentViewPanel.Controls)
                    {
                        if (!Object.ReferenceEquals(control, View))
                        {
                            control.Invalidate();
                        }
                    }
                }
            }
            else
            {
                new SetElevationSegmentsCommand(OriginalData, SegmentsCopy).Invoke(true); //реальное редактирование
            }
            EditingSegmentIndex = -1;
            SegmentsCopy = null;
        }

        public override Rectangle2D GetDrawingBounds()
        {
            return null;
        }

        /// <summary>
        /// Returns the base result when nothing is grabbed or the cursor is NaN. Returns false when
        /// a projection fails and true after the copies were changed.
        /// </summary>
        protected override bool OnMouseMove()
        {
            bool baseResult = base.OnMouseMove();

            if (EditingSegmentIndex == -1)
            {
                return baseResult;
            }

            Point2D newPoint = ToolEventArgs.CursorPosition;

            if (newPoint.IsNaN())
            {
                return baseResult;
            }

            // The snapped cursor is clamped into the view's area; a NaN bound leaves that side
            // open.
            var boundaries = View.MercenaryArea;

            if (!Double.IsNaN(boundaries.MinX) && newPoint.X < boundaries.MinX)
            {
                newPoint.X = boundaries.MinX;
            }

            if (!Double.IsNaN(boundaries.MinY) && newPoint.Y < boundaries.MinY)
            {
                newPoint.Y = boundaries.MinY;
            }

            if (!Double.IsNaN(boundaries.MaxX) && newPoint.X > boundaries.MaxX)
            {
                newPoint.X = boundaries.MaxX;
            }

            if (!Double.IsNaN(boundaries.MaxY) && newPoint.Y > boundaries.MaxY)
            {
                newPoint.Y = boundaries.MaxY;
            }

            // Minimum distance, in model units, kept between a moved point and the far end of its
            // segment and of the neighbouring segment.
            var min = 3d;

            if (EditStartPoint)
            {
                // A separate copy supplies the direction and the projection from the segment as it
                // was before this move.
                StreightLine2D segment = new StreightLine2D(SegmentsCopy[EditingSegmentIndex] as StreightLine2D);
                Vector2D direction = new Vector2D(segment.P1, segment.P2);
                Point2D newStartPoint = segment.Project(newPoint);

                if (newStartPoint.IsNaN())
                {
                    return false;
                }

                Vector2D shift = new Vector2D((SegmentsCopy[EditingSegmentIndex] as StreightLine2D).P1, newStartPoint);
                Segment2D previousSegment = EditingSegmentIndex > 0 ? SegmentsCopy[EditingSegmentIndex - 1] : null;

                // A start that would come within min of P2, or pass beyond it, is pinned at min
                // before P2. Example: P1 (0,0), P2 (10,0) and a projection at (8,0), 2 from P2,
                // give shift (7,0), so P1 lands at (7,0). A projection at (12,0) has a positive
                // product with the direction and also lands at (7,0).
                if (newStartPoint.Distance((SegmentsCopy[EditingSegmentIndex] as StreightLine2D).P2) < min ||
                    new Vector2D((SegmentsCopy[EditingSegmentIndex] as StreightLine2D).P2, newStartPoint) * direction > 0)
                {
                    direction.Normalize();
                    shift = new Vector2D((SegmentsCopy[EditingSegmentIndex] as StreightLine2D).P1,
                        (SegmentsCopy[EditingSegmentIndex] as StreightLine2D).P2 - min * direction);
                }
                else if (previousSegment != null)
                {
                    // The previous segment's end moves by the same shift. It must stay at least
                    // min beyond that segment's start along this segment's direction, or the shift
                    // is cut to reach exactly that point.
                    Point2D previousNewEnd = previousSegment.P2 + shift;

                    if (previousSegment.P1.Distance(previousNewEnd) < min ||
                        new Vector2D(previousSegment.P1, previousNewEnd) * direction < 0)
                    {
                        direction.Normalize();
                        shift = new Vector2D(previousSegment.P2, previousSegment.P1 + direction * min);
                    }
                }

                // двигаем начало сегмента
                (SegmentsCopy[EditingSegmentIndex] as StreightLine2D).P1 += shift;

                // двигаем конец предыдущего сегмента
                if (previousSegment != null)
                {
                    previousSegment.P2 += shift;
                }

            }
            else if (EditEndPoint)
            {

                // Mirrors the start-point case. The end is pinned at least min past P1. The next
                // segment's start, moved with it, stays at least min before that segment's end.
                StreightLine2D segment = new StreightLine2D(SegmentsCopy[EditingSegmentIndex] as StreightLine2D);
                Vector2D direction = new Vector2D(segment.P1, segment.P2);
                Point2D newEndPoint = segment.Project(newPoint);

                if (newEndPoint.IsNaN())
                {
                    return false;
                }

                Vector2D shift = new Vector2D((SegmentsCopy[EditingSegmentIndex] as StreightLine2D).P2, newEndPoint);
                Segment2D nextSegment = EditingSegmentIndex < SegmentsCopy.Count - 1 ? SegmentsCopy[EditingSegmentIndex + 1] : null;

                if (newEndPoint.Distance((SegmentsCopy[EditingSegmentIndex] as StreightLine2D).P1) < min ||
                    new Vector2D((SegmentsCopy[EditingSegmentIndex] as StreightLine2D).P1, newEndPoint) * direction < 0 )
                {
                    direction.Normalize();
                    shift = new Vector2D((SegmentsCopy[EditingSegmentIndex] as StreightLine2D).P2,
                        (SegmentsCopy[EditingSegmentIndex] as StreightLine2D).P1 + min * direction);
                }
                else if (nextSegment != null)
                {
                    Point2D nextNewStartPoint = nextSegment.P1 + shift;

                    if (nextSegment.P2.Distance(nextNewStartPoint) < min ||
                        new Vector2D(nextSegment.P2, nextNewStartPoint) * direction > 0)
                    {
                        direction.Normalize();
                        shift = new Vector2D(nextSegment.P1, nextSegment.P2 - direction * min);
                    }
                }

                // двигаем конец сегмента
                (SegmentsCopy[EditingSegmentIndex] as StreightLine2D).P2 += shift;

                // двигаем начало следующего сегмента
                if (nextSegment != null)
                {
                    nextSegment.P1 += shift;
                }

            }
            else
            {
                //точный курсор нужен для того, чтобы можно было тянуть границы обходя магнит.
                newPoint = ToolEventArgs.OriginalCursorPosition;

                if (newPoint.IsNaN())
                {
                    return false;
                }

                // The raw cursor is clamped with a margin of View.GetScale(). A NaN bound makes
                // its comparison false, so that side stays open without an explicit check.
                var delta = View.GetScale();
                if (newPoint.X < boundaries.MinX)
                {
                    newPoint.X = boundaries.MinX + delta;
                }

                if (newPoint.Y < boundaries.MinY)
                {
                    newPoint.Y = boundaries.MinY + delta;
                }

                if (newPoint.X >= boundaries.MaxX)
                {
                    newPoint.X = boundaries.MaxX - delta;
                }

                if (newPoint.Y >= boundaries.MaxY)
                {
                    newPoint.Y = boundaries.MaxY - delta;
                }


                // двигаем весь луч
                Segment2D segment = SegmentsCopy[EditingSegmentIndex];
                // The segment slides parallel to itself: both ends move along its unit normal by
                // the cursor's distance from the segment's line, toward the cursor's side.
                // Example: segment (0,0)-(10,0) with cursor (4,5) projects to (4,0), distance 5,
                // giving (0,5)-(10,5) whichever way Normal points. Neighbours are not moved, so
                // joints open up and Draw shows the gaps dashed.
                Vector2D segmentVector = new Vector2D(segment.P1, segment.P2);
                Point2D segmentProjectionPoint = new Line2D(segment.P1, segment.P2).GetProjection(newPoint);

                if (segmentProjectionPoint.IsNaN())
                {
                    return false;
                }

                double distance = segmentProjectionPoint.Distance(newPoint);

                Vector2D normSegment = segmentVector.Normal();
                normSegment.Normalize();

                int normalVectorSign = new Vector2D(segmentProjectionPoint, newPoint) * normSegment > 0 ? 1 : -1;

                segment.P1 += normalVectorSign * normSegment * distance;
                segment.P2 += normalVectorSign * normSegment * distance;
            }

            return true;
        }

        /// <summary>
        /// Round handle around an end point; its radius is 6 divided by the view scale.
        /// </summary>
        private Priteza.Geom2D.Shapes.Ellipse2D GetControlPoint(Point2D center)
        {
            double halfSize = 6 / View.GetScale();

            Priteza.Geom2D.Shapes.Ellipse2D controlPoint =
                new Priteza.Geom2D.Shapes.Ellipse2D(center, halfSize);

            return controlPoint;
        }

        /// <summary>
        /// Hit band for a segment body: a rectangle reaching 5 divided by the view scale to each
        /// side, built from the unit normal at both ends.
        /// </summary>
        private GeneralPath GetSegmentShape(Segment2D segment)
        {
            var p1 = segment.P1;
            var p2 = segment.P2;

            Vector2D v = new Vector2D(p1, p2);
            v.Normalize();
            Vector2D normVector = v.Normal();

            double halfWidth = 5 / View.GetScale();

            GeneralPath segmentShape = new GeneralPath();
            segmentShape.MoveTo(p1 + normVector * halfWidth);
            segmentShape.LineTo(p1 - normVector * halfWidth);
            segmentShape.LineTo(p2 - normVector * halfWidth);
            segmentShape.LineTo(p2 + normVector * halfWidth);
            segmentShape.ClosePath();

            return segmentShape;
        }

        /// <summary>
        /// Adds nothing while no segment is grabbed; otherwise draws the edited copy with a 3-wide
        /// pen in the selected color.
        /// </summary>
        public override void Draw(Graphic2D g)
        {
            base.Draw(g);

            if (EditingSegmentIndex == -1)
            {
                return;
            }

            Color selectedColor = ColorSchema.SelectedObjectColor;
            var segment = SegmentsCopy[EditingSegmentIndex];

            using (Pen pen = new Pen(selectedColor, 3))
            {
                g.DrawLine(pen, segment.P1, segment.P2);

                // While an end is dragged, handles mark it and the neighbour's matching end. A
                // dashed line joins the two, and the neighbour is drawn solid.
                if (EditStartPoint)
                {

                    g.DrawEllipse(GetControlPoint(segment.P1).GetBounds(), pen);

                    if (EditingSegmentIndex > 0)
                    {
                        g.DrawEllipse(GetControlPoint(SegmentsCopy[EditingSegmentIndex - 1].P2).GetBounds(), pen);

                        pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                        g.DrawLine(pen, segment.P1, SegmentsCopy[EditingSegmentIndex - 1].P2);

                        pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                        g.DrawLine(pen, SegmentsCopy[EditingSegmentIndex - 1].P1, SegmentsCopy[EditingSegmentIndex - 1].P2);
                    }
                }
                else if (EditEndPoint)
                {


                    g.DrawEllipse(GetControlPoint(segment.P2).GetBounds(), pen);

                    if (EditingSegmentIndex < SegmentsCopy.Count - 1)
                    {
                        g.DrawEllipse(GetControlPoint(SegmentsCopy[EditingSegmentIndex + 1].P1).GetBounds(), pen);

                        pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                        g.DrawLine(pen, segment.P2, SegmentsCopy[EditingSegmentIndex + 1].P1);

                        pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                        g.DrawLine(pen, SegmentsCopy[EditingSegmentIndex + 1].P2, SegmentsCopy[EditingSegmentIndex + 1].P1);
                    }
                }
                else
                {
                    // When the whole segment is moved, dashed lines link it to each existing
                    // neighbour, showing the gaps the parallel move opens.
                    pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;

                    if (EditingSegmentIndex > 0)
                    {
                        g.DrawLine(pen, segment.P1, SegmentsCopy[EditingSegmentIndex - 1].P2);
                    }

                    if (EditingSegmentIndex < SegmentsCopy.Count - 1)
                    {
                        g.DrawLine(pen, segment.P2, SegmentsCopy[EditingSegmentIndex + 1].P1);
                    }

                    pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;

                }

                // The label shows P1.Y of the edited segment, the value OnEndOperation passes as
                // the page rotation.
                if (IsOnCeiling())
                {
                    //отдельно текст надо рисовать
                    ((PritezaGraphic2D)(object)g).DrawProjectionLineText(ColorSchema.SelectedDimensionColor, segment, segment.P1.Y, 0);
                }
            }
        }
    }
}
