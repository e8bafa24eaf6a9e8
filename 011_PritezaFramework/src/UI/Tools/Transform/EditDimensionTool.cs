/*
 * Lets the user drag an existing dimension. On press it finds the knot or dimension under the
 * cursor, keeps the document's dimension as the original and edits a copy. On release it sends the
 * difference to DraftElementManager. Dragging the body changes the copy's Shift, optionally
 * snapping to the base lines of parallel simple dimensions. Dragging an end knot moves an end
 * point, and multi-segment chains keep their ends and inner vertices at least 5 units apart along
 * the base line. OnStartOperation sets the copy and the selected object that OnMouseMove, Draw and
 * OnEndOperation read, and ChangeDim(null) resets that state.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.DraftElements.Dimensions;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.DraftElements;
using Priteza.Framework.UI.Graphics;
using Priteza.Framework.UI.Tools.Create;
using Priteza.Framework.UI.Tools.Snaping;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Rectangle2D = Priteza.Geom2D.Shapes.Rectangle2D;

namespace Priteza.Framework.UI.Tools.Transform {
    /// <summary>
    /// An edit-mode tool. Holding the Shift key routes a moved end point through
    /// DrawDimensionTool.CalcEndPoint relative to the opposite end.
    /// </summary>
    public class EditDimensionTool : BaseDraftElementTool {
        #region Init
        public EditDimensionTool(PritezaToolManager manager)
            : base(manager, true) {
            Cursor = Get.SkinManager.GetCursorById("MoveHotPoint.cur");
        }

        public override ToolModes Mode {
            get {
                return ToolModes.Edit;
            }
        }
        #endregion

        /// <summary>
        /// Either the working copy itself, when the whole dimension is dragged, or one of the
        /// copy's knots. It is null when the press hit nothing or the knot could not be matched in
        /// the copy.
        /// </summary>
        private object m_selectedObject;
        /// <summary>
        /// The dimension as it sits in the document; it is compared with the copy on release to
        /// decide what to commit.
        /// </summary>
        private Dimension selectedDimension;
        /// <summary>
        /// The working copy, changed on every mouse move and drawn in Draw; the document is only
        /// written in OnEndOperation.
        /// </summary>
        private Dimension m_transformedDimension;
        /// <summary>
        /// Base lines of parallel dimensions that the shift can snap onto; null means no shift
        /// snapping for this drag.
        /// </summary>
        private Line2DCollection snapShift_Lines = new Line2DCollection();

        private object SelectedObject {
            get {
                return m_selectedObject;
            }
            set {
                m_selectedObject = value;
            }
        }
        private Dimension SelectedDimension {
            get {
                return selectedDimension;
            }
            set {
                selectedDimension = value;
            }
        }
        private Dimension TransformedDimension {
            get {
                return m_transformedDimension;
            }
            set {
                m_transformedDimension = value;
            }
        }

        /// <summary>
        /// Snapping is offered only while the copy is a SimpleDimension; GetSnapLine_Shift and
        /// GetPreprocessedObject_Shift both check this.
        /// </summary>
        public override bool EnableSnaping {
            get {
                return TransformedDimension is SimpleDimension;
            }
        }

        /// <summary>
        /// Starts or ends an edit. The original is published as the tool manager's transformed
        /// object, and a copy becomes both the working dimension and the selected object. Passing
        /// null clears all three.
        /// </summary>
        private void ChangeDim(Dimension dim) {
            selectedDimension = dim;
            ToolManager.CurrentTransformedObject = dim;
            if (dim != null) {
                TransformedDimension = (Dimension)dim.Copy();
            }
            else
                TransformedDimension = null;
            m_selectedObject = TransformedDimension;
        }

        /// <summary>
        /// Selects a knot. After copying the knot's dimension, it finds the knot with the same role
        /// in the copy, so later moves change the copy and not the document's dimension.
        /// </summary>
        private void ChangeDim(DimensionKnot dimKnot) {
            ChangeDim(dimKnot.Dimension);
            DimensionKnot selectedChainDimensionKnot = null;
            if (dimKnot == dimKnot.Dimension.StartKnot) {
                selectedChainDimensionKnot = TransformedDimension.StartKnot;
            }
            else if (dimKnot == dimKnot.Dimension.EndKnot) {
                selectedChainDimensionKnot = TransformedDimension.EndKnot;
            }
            else if (dimKnot.Dimension is ChainDimension) {
                ChainDimension chainDimension = dimKnot.Dimension as ChainDimension;
                // Only inner vertices are checked: segment i's end knot for i below SegmentsCount
                // - 1, because the last segment ends at EndKnot. With 3 segments, i runs 0 and 1.
                // If nothing matches, the selected object becomes null, and mouse moves then only
                // refresh properties.
                for (int i = 0; i < chainDimension.SegmentsCount - 1; i++) {
                    if (dimKnot == chainDimension.GetChainElement(i).EndKnot) {
                        selectedChainDimensionKnot = ((ChainDimension)TransformedDimension).GetChainElement(i).EndKnot;
                        break;
                    }
                }
            }
            m_selectedObject = selectedChainDimensionKnot;
        }

        /// <summary>
        /// Resolves what was pressed. A knot takes priority over the dimension body, and snap lines
        /// are collected only in the body case.
        /// </summary>
        protected override void OnStartOperation() {
            TimeProfiler.Start("startEdit");
            base.OnStartOperation();
            Point2D selectionCoords = Transform(ToolEventArgs.OriginalCursorPosition, View);
            double currentScale = View.GetScale();
            // Cleared first, so a knot drag, which never collects lines, cannot reuse the lines of
            // an earlier drag.
            snapShift_Lines = null;


            DimensionKnot dimensionKnot = DraftElementManager.GetDimensionKnot(selectionCoords, currentScale, Scale, View.UnitScale);
            if (dimensionKnot != null)
                ChangeDim(dimensionKnot);
            else {
                Dimension dim = DraftElementManager.GetDraftElement(selectionCoords, currentScale, Scale, View.UnitScale, View.IsInvertedCoordSystem) as Dimension;
                ChangeDim(dim);
                // dim may be null or a non-simple dimension; GetSnapLine_Shift then leaves the
                // snap lines null.
                GetSnapLine_Shift(dim as SimpleDimension);
            }


            // if edit dimension than other dimensions must be deselected
            if (TransformedDimension != null && SelectedDimension != null) {
                // If other visible elements are selected, the selection is reset to the current
                // element plus the edited dimension. The edited dimension is removed from the list
                // first, so its own selection does not trigger the reset.
                DraftElementCollection visElements = DraftElementManager.GetSelectedVisibleDraftElements();
                if (visElements.Contains(SelectedDimension))
                    visElements.Remove(SelectedDimension);
                if (visElements.Count > 0) {
                    DraftElement curent = Get.CurDraftElement;
                    DraftElementManager.DeselectAll();
                    if (curent != null)
                        DraftElementManager.Select(curent);
                }
                DraftElementManager.Select(SelectedDimension);
            }
            TimeProfiler.End();
        }

        /// <summary>
        /// Updates the copy from the latest cursor data and returns true after any edit so the view
        /// redraws. With no edit active, it returns the base result.
        /// </summary>
        protected override bool OnMouseMove() {
            bool redrawView = base.OnMouseMove();
            if (TransformedDimension == null)
                return redrawView;

            Vector2D moveDelta = ToolEventArgs.OriginalMoveDirection;
            Point2D cursorLocation = ToolEventArgs.CursorPosition;
            Point2D selectionCoords = Transform(ToolEventArgs.OriginalCursorPosition, View);

            if (SelectedObject is Dimension) {
                if (TransformedDimension.EnableChangeShift) {
                    double angle = DimensionShell.GetDirection(TransformedDimension).GetAngle(moveDelta) + Math.PI * Angle / 180;
                    // This is the move component normal to the dimension, in model units: the
                    // length of moveDelta divided by Scale, times cos(angle - π/2). Example: a
                    // move of length 10 at Scale 2 at right angles to the dimension gives 5, while
                    // a move along the dimension gives about 0.
                    double shiftDelta = moveDelta.Length() / Scale * Math.Cos(angle - Math.PI / 2);
                    // The shift sign is flipped when the view uses an inverted coordinate system.
                    double invert = View.IsInvertedCoordSystem ? -1 : 1;
                    if (Math.Abs(shiftDelta) < 0.001)                 // если движение не по нормали к размеру
                        return redrawView;

                    if (TransformedDimension.EnabledControlPoint) {
                        // With a control point, the shift is set outright from the cursor's
                        // perpendicular offset to the measured line rather than accumulated from
                        // deltas.
                        Point2D nearestPoint = new StreightLine2D(TransformedDimension.StartPoint, TransformedDimension.EndPoint).Project(selectionCoords);
                        Vector2D projectMove = new Vector2D(nearestPoint, selectionCoords);
                        TransformedDimension.ControlPoint = DraftElementManager.GetDimensionControlPoint(TransformedDimension, projectMove);
                        Vector2D dirControlPoint = new Vector2D(TransformedDimension.StartPoint, TransformedDimension.ControlPoint);
                        double controlPointLenght = (projectMove - dirControlPoint).Length();
                        // Gives the side of the measured line the cursor is on; a cursor exactly
                        // on the line counts as positive.
                        int direction = Math.Sign(new Vector2D(TransformedDimension.StartPoint, TransformedDimension.EndPoint).Normal() * projectMove);
                        if (direction == 0)
                            direction = 1;
                        // The length is the perpendicular offset when no control point was found,
                        // and otherwise the offset measured from the control point. The factor 10
                        // * Scale is applied to every shift this tool writes.
                        TransformedDimension.Shift = invert * direction * (TransformedDimension.ControlPoint.IsNaN() ? projectMove.Length() : controlPointLenght) * 10 * Scale;
                        if (snapShift_Lines != null) {
                            // The snapping contour is refilled from the lines collected at press
                            // time. ShiftObject recomputes the shift for the snapped position, and
                            // the found entity is passed to the manager.
                            Snapping.Contour.Lines.Clear();
                            Snapping.Contour.Lines.AddRange(snapShift_Lines);
                            SnapEntity snapEntity;
                            Snapping.SnapToContour(ShiftObject, GetObjectSnapLines, View.ToolSnapDistance / Scale, out snapEntity);
                            Manager.SnapEntity = snapEntity;
                        }
                    }
                    else if (SelectedObject is RadiusDimension) {
                        // SelectedObject is the copy here, so the centre and arc point come from
                        // its current state. For a radius dimension the shift grows by an angle:
                        // the angle in degrees between the centre-to-arc vector and that vector
                        // plus the scaled mouse delta.
                        RadiusDimension radiusDim = (RadiusDimension)SelectedObject;
                        Point2D centerPoint = radiusDim.CenterPoint;
                        Point2D pointOnArc = radiusDim.GetPointOnArc();
                        Vector2D vec = new Vector2D(centerPoint, pointOnArc);
                        shiftDelta = (vec + moveDelta / Scale).GetAngle(vec) * 180 / Math.PI;
                        TransformedDimension.Shift += shiftDelta * invert;
                    }
                    else {
                        // Without a control point, the shift accumulates the normal component of
                        // each move. Example: shiftDelta 5 at Scale 2, in a view that is not
                        // inverted, adds 100.
                        TransformedDimension.Shift += shiftDelta * invert * 10 * Scale;
                    }
                }
            }
            else if (SelectedObject is DimensionKnot) {
                DimensionKnot selDimKnot = (DimensionKnot)SelectedObject;
                Point2D linePoint = DimensionShell.GetStartLinePoint(selDimKnot.Dimension, View.IsInvertedCoordSystem, false);
                int sign = Math.Sign(TransformedDimension.Shift);
                if (sign == 0)
                    sign = 1;


                // Chains with more than one segment go through ChainDimensionKnotEdit, which
                // clamps positions against the other vertices.
                if (selDimKnot.Dimension is ChainDimension && ((ChainDimension)selDimKnot.Dimension).SegmentsCount > 1) {
                    ChainDimensionKnotEdit(selDimKnot, cursorLocation);
                }
                else {
                    // In the plain case, the shift is reset to the distance between the start line
                    // point and the start point, times 10 * Scale. It keeps the sign of the
                    // current shift, with zero counting as positive, and the control point is then
                    // cleared.
                    TransformedDimension.Shift = sign * linePoint.Distance(selDimKnot.Dimension.StartPoint) * 10 * Scale;
                    selDimKnot.Dimension.ControlPoint = Point2D.NaN;

                    if (selDimKnot == selDimKnot.Dimension.StartKnot) {
                        // Holding Shift passes the cursor through DrawDimensionTool.CalcEndPoint,
                        // relative to the end point, before it becomes the new start.
                        if (ToolEventArgs.Shift)
                            cursorLocation = DrawDimensionTool.CalcEndPoint(TransformedDimension.EndPoint, cursorLocation);
                        TransformedDimension.StartPoint = cursorLocation;
                    }
                    else if (selDimKnot == selDimKnot.Dimension.EndKnot) {
                        if (ToolEventArgs.Shift)
                            cursorLocation = DrawDimensionTool.CalcEndPoint(TransformedDimension.StartPoint, cursorLocation);
                        TransformedDimension.EndPoint = cursorLocation;
                    }
                }
            }
            // The copy's properties are refreshed through the operation manager after every move,
            // whichever branch ran.
            Get.OperationManager.Execute("void UpdateDimensionProperties(Dimension)", TransformedDimension);
            return true;
        }

        /// <summary>
        /// Moves a knot of a multi-segment chain copy. For an end knot, the cursor picks the mode:
        /// nearer the measured segment line it slides that end along the segment, and nearer the
        /// line through the end built from segment.Normal it moves the chain sideways. Inner
        /// vertices are moved between their neighbours.
        /// </summary>
        private void ChainDimensionKnotEdit(DimensionKnot selDimKnot, Point2D selectionCoords) {
            ChainDimension chainDim = (ChainDimension)TransformedDimension;
            Point2D osnoveStart = DimensionShell.GetStartLinePoint(chainDim, View.IsInvertedCoordSystem, false);
            Point2D osnoveEnd = DimensionShell.GetEndLinePoint(chainDim, View.IsInvertedCoordSystem, false);
            // This is the chain's base line through its start and end line points; gaps between
            // knots are measured on projections onto it.
            StreightLine2D osnova = new StreightLine2D(osnoveStart, osnoveEnd);
            if (selDimKnot == selDimKnot.Dimension.StartKnot) {
                StreightLine2D segment = new StreightLine2D(chainDim.StartPoint, chainDim.EndPoint);
                StreightLine2D segment2 = new StreightLine2D(chainDim.StartPoint, segment.Normal);
                if (segment.Distance(selectionCoords) < segment2.Distance(selectionCoords)) {
                    selectionCoords = segment.Project(selectionCoords);
                    if (ToolEventArgs.Shift)
                        selectionCoords = DrawDimensionTool.CalcEndPoint(TransformedDimension.EndPoint, selectionCoords);

                    Point2D projStartPoint = osnova.Project(selectionCoords);
                    Point2D other = chainDim.GetChainElement(0).EndPoint;
                    Point2D projOther = osnova.Project(other);
                    // The start is clamped when its projection lies on the end side of the base
                    // start and is less than 5 short of the first vertex. It is then placed 5
                    // before that vertex by GetDimensionStartPoint.
                    if (new Vector2D(osnoveEnd, osnoveStart) * new Vector2D(osnoveStart, projStartPoint) < 0
                    && osnoveStart.Distance(projOther) - osnoveStart.Distance(projStartPoint) < 5) {
                        selectionCoords = GetDimensionStartPoint(osnoveStart, osnoveEnd, selectionCoords, projOther, -5);
                    }
                    else {
                        selectionCoords = segment.Project(selectionCoords);
                    }
                    Point2D ctrlPoint = selDimKnot.Dimension.ControlPoint;
                    if (!ctrlPoint.IsNaN())
                        selDimKnot.Dimension.ControlPoint += new Vector2D(TransformedDimension.StartPoint, selectionCoords);
                    TransformedDimension.StartPoint = selectionCoords;
                    return;
                }
                else {
                    Vector2D moveDelta = ToolEventArgs.OriginalMoveDirection;
                    double angle = DimensionShell.GetDirection(TransformedDimension).GetAngle(moveDelta) + Math.PI * Angle / 180;
                    double shiftDelta = moveDelta.Length() / Scale * Math.Cos(angle - Math.PI / 2);
                    Point2D selection = Transform(ToolEventArgs.OriginalCursorPosition, View);
                    // With a control point, the cursor is projected onto the perpendicular line,
                    // the start moves there and the end follows by the same vector. The control
                    // point and shift are then recomputed from the moved points.
                    if (TransformedDimension.EnabledControlPoint) {
                        Point2D nearestPoint = segment2.Project(selection);
                        Vector2D projectMove = new Vector2D(TransformedDimension.StartPoint, nearestPoint);
                        TransformedDimension.StartPoint = nearestPoint;
                        TransformedDimension.EndPoint += projectMove;
                        SetControlPointAndShift();
                    }
                    else {
                        double invert = View.IsInvertedCoordSystem ? -1 : 1;
                        TransformedDimension.Shift += shiftDelta * invert * 10 * Scale;
                    }
                }
            }
            else if (selDimKnot == selDimKnot.Dimension.EndKnot) {
                StreightLine2D segment = new StreightLine2D(chainDim.StartPoint, chainDim.EndPoint);
                StreightLine2D segment2 = new StreightLine2D(chainDim.EndPoint, segment.Normal);
                if (segment.Distance(selectionCoords) < segment2.Distance(selectionCoords)) {
                    selectionCoords = segment.Project(selectionCoords);
                    if (ToolEventArgs.Shift)
                        selectionCoords = DrawDimensionTool.CalcEndPoint(TransformedDimension.StartPoint, selectionCoords);

                    Point2D projStartPoint = osnova.Project(selectionCoords);
                    // The end's neighbour is the last inner vertex, or the chain start when there
                    // are fewer than two segments.
                    Point2D other = chainDim.SegmentsCount < 2 ? chainDim.StartPoint : chainDim.GetChainElement(chainDim.SegmentsCount - 2).EndPoint;
                    Point2D projOther = osnova.Project(other);
                    // The end is clamped when its projection lies behind the base start or is less
                    // than 5 past that neighbour; it is then placed 5 after the neighbour.
                    if (new Vector2D(osnoveStart, osnoveEnd) * new Vector2D(osnoveStart, projStartPoint) < 0
                        || osnoveStart.Distance(projStartPoint) - osnoveStart.Distance(projOther) < 5) {
                        selectionCoords = GetDimensionStartPoint(osnoveStart, osnoveEnd, selectionCoords, projOther, 5);
                    }
                    else {
                        selectionCoords = segment.Project(selectionCoords);
                    }
                    TransformedDimension.EndPoint = selectionCoords;

                    if (chainDim.SegmentsCount > 1) {
                        // The last segment's end knot is reattached to the copy's end knot, so the
                        // final segment follows the moved end.
                        chainDim.GetChainElement(chainDim.SegmentsCount - 1).EndKnot = TransformedDimension.EndKnot;
                    }
                    return;
                }
                else {
                    Vector2D moveDelta = ToolEventArgs.OriginalMoveDirection;
                    double angle = DimensionShell.GetDirection(TransformedDimension).GetAngle(moveDelta) + Math.PI * Angle / 180;
                    double shiftDelta = moveDelta.Length() / Scale * Math.Cos(angle - Math.PI / 2);
                    Point2D selection = Transform(ToolEventArgs.OriginalCursorPosition, View);

                    if (TransformedDimension.EnabledControlPoint) {
                        Point2D nearestPoint = segment2.Project(selection);
                        Vector2D projectMove = new Vector2D(TransformedDimension.EndPoint, nearestPoint);
                        TransformedDimension.EndPoint = nearestPoint;
                        TransformedDimension.StartPoint += projectMove;

                        SetControlPointAndShift();
                    }
                    else {
                        double invert = View.IsInvertedCoordSystem ? -1 : 1;
                        TransformedDimension.Shift += shiftDelta * invert * 10 * Scale;
                    }
                }
            }
            else {
                // Если двигается вершина ChainDimension
                ChainDimension chain = (ChainDimension)TransformedDimension;
                // The vertex is found by exact equality of its location with the knot's location;
                // if no vertex matches, nothing moves.
                for (int vertexIndex = 0; vertexIndex < chain.SegmentsCount - 1; vertexIndex++) {
                    // Найти вершину в коллекции ChainDimension-а
                    if (chain.GetChainElement(vertexIndex).EndPoint == selDimKnot.Location) {
                        // Предыдущая от обновляемой точка (начало TransformedDimension, если меняется 1-я вершина chainDim)
                        Point2D prevPoint = (vertexIndex == 0) ? TransformedDimension.StartPoint : chain.GetChainElement(vertexIndex - 1).EndPoint;
                        // The vertex is kept between its neighbours' projections on the base line:
                        // at least 5 past the previous point and 5 before the next.
                        Point2D projSelected = osnova.Project(selectionCoords);
                        Point2D projPrevPoint = osnova.Project(prevPoint);
                        Point2D projNextPoint = (vertexIndex == chain.SegmentsCount - 1) ? osnoveStart : osnova.Project(chain.GetChainElement(vertexIndex + 1).EndPoint);

                        if (new Vector2D(osnoveStart, osnoveEnd) * new Vector2D(osnoveStart, projSelected) < 0 ||
                            osnoveStart.Distance(projSelected) - osnoveStart.Distance(projPrevPoint) < 5) {
                            // Захватили и тянем за вершину в противоположную от следующего мина (к предыдущему плюсу без 5px (HACK))
                            selectionCoords = GetDimensionStartPoint(osnoveStart, osnoveEnd, selectionCoords, projPrevPoint, 5);
                        }
                        else if (new Vector2D(osnoveEnd, osnoveStart) * new Vector2D(osnoveEnd, projSelected) < 0 ||
                                  osnoveStart.Distance(projNextPoint) - osnoveStart.Distance(projSelected) < 5) {
                            // Захватили и тянем за вершину в противоположную от предыдущего плюсу к следующему мину без 5px (HACK)
                            selectionCoords = GetDimensionStartPoint(osnoveStart, osnoveEnd, selectionCoords, projNextPoint, -5);
                        }

                        // Установить положение выбраной вершины
                        chain.GetChainElement(vertexIndex).EndPoint = selectionCoords;

                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Recomputes the control point and shift after an end moved sideways, using the vector
        /// from the start point to its start line point as the offset. When no control point is
        /// found, it returns with the shift unchanged, so the later NaN check always picks the
        /// control-point length.
        /// </summary>
        private void SetControlPointAndShift() {
            double invert = View.IsInvertedCoordSystem ? -1 : 1;
            Vector2D directionOrtogonal = new Vector2D(TransformedDimension.StartPoint, DimensionShell.GetStartLinePoint(TransformedDimension, View.IsInvertedCoordSystem, false));
            TransformedDimension.ControlPoint = DraftElementManager.GetDimensionControlPoint(TransformedDimension, directionOrtogonal);
            if (TransformedDimension.ControlPoint.IsNaN()) return;
            Vector2D dirControlPoint = new Vector2D(TransformedDimension.StartPoint, TransformedDimension.ControlPoint);
            double controlPointLenght = (directionOrtogonal - dirControlPoint).Length();
            int direction = Math.Sign(new Vector2D(TransformedDimension.StartPoint, TransformedDimension.EndPoint).Normal() * directionOrtogonal);
            if (direction == 0)
                direction = 1;
            TransformedDimension.Shift = invert * direction * (TransformedDimension.ControlPoint.IsNaN() ? directionOrtogonal.Length() : controlPointLenght) * 10 * Scale;
        }

        /// <summary>
        /// Places startPoint against a boundary koef units along the base direction from
        /// otherPoint. The base vector is normalised and scaled by koef, and startPoint is
        /// projected onto a line through otherPoint plus that vector, built from its normal.
        /// Example: base from (0,0) to (100,0), otherPoint (40,0) and koef -5 put the boundary at
        /// (35,0).
        /// </summary>
        private Point2D GetDimensionStartPoint(Point2D osnStart, Point2D osnEnd, Point2D startPoint, Point2D otherPoint, double koef) {
            Vector2D _dir = new Vector2D(osnStart, osnEnd);
            _dir.Normalize();
            _dir *= koef;
            return new StreightLine2D(otherPoint + _dir, _dir.Normal()).Project(startPoint);
        }

        /// <summary>
        /// Commits the drag. The shift is rounded, then one chain vertex edit, a full dimension
        /// edit or nothing is applied, and the edit state is cleared.
        /// </summary>
        protected override void OnEndOperation() {
            base.OnEndOperation();

            if (TransformedDimension != null && SelectedDimension != null) {
                // Math.Round rounds halves to even: 12.6 becomes 13, and 12.5 becomes 12.
                double steppedShift = Math.Round(TransformedDimension.Shift);
                if (steppedShift != TransformedDimension.Shift) {
                    TransformedDimension.Shift = steppedShift;
                }
                DimensionData newData = DimensionData.GetData(TransformedDimension);
                bool isMove = TransformedDimension.StartPoint != SelectedDimension.StartPoint || TransformedDimension.EndPoint != SelectedDimension.EndPoint;
                // A chain counts as a vertex edit only when neither end moved and the shift
                // changed by less than 1. The first vertex whose position differs from the
                // original goes to EditChainDimensionKnot, and the method returns right after it.
                if (TransformedDimension is ChainDimension && !isMove && Math.Abs(TransformedDimension.Shift - SelectedDimension.Shift) < 1) {
                    ChainDimension selectedChain = (ChainDimension)(SelectedDimension);
                    for (int indexChain = 0; indexChain < ((ChainDimension)TransformedDimension).SegmentsCount; indexChain++) {
                        Point2D locationVertex = selectedChain.GetChainElement(indexChain).EndPoint;
                        Point2D locationVertexOfTransformedChain = ((ChainDimension)TransformedDimension).GetChainElement(indexChain).EndPoint;
                        if (locationVertex != locationVertexOfTransformedChain) {
                            DraftElementManager.EditChainDimensionKnot(selectedChain, indexChain, locationVertexOfTransformedChain);
                            ChangeDim((Dimension)null);
                            return;
                        }
                    }
                }
                // Moving an end marks the dimension as no longer auto-created.
                if (isMove)
                    newData.AutoCreated = false;
                // Nothing is written when neither the ends nor the rounded shift differ from the
                // original.
                if (isMove || TransformedDimension.Shift != SelectedDimension.Shift) {
                    newData.EditedShiftByUser = true;
                    DraftElementManager.EditDimension(newData);
                }
                ChangeDim((Dimension)null);
            }
            snapShift_Lines = null;
        }

        /// <summary>
        /// Leaving the tool drops the collected snap lines.
        /// </summary>
        protected override void OnDeactivate() {
            base.OnDeactivate();
            snapShift_Lines = null;
        }

        /// <summary>
        /// Draws the copy, and in a knot drag also the selected knot on top of it.
        /// </summary>
        protected override void Draw(PritezaGraphic2D vg) {
            base.Draw(vg);
            if (TransformedDimension != null) {
                vg.DrawDimension(TransformedDimension, true, false, false, true, Angle);
                if (SelectedObject is DimensionKnot) {
                    DimensionKnot DimKnot = (DimensionKnot)SelectedObject;
                    vg.DrawDimensionKnot(DimKnot, false);
                }
            }
        }

        /// <summary>
        /// Uses a clone of the snapping settings stored by MultiSelectDraftElementTool; when none
        /// are stored, the current Snapping is kept.
        /// </summary>
        protected override void ActivateSnapping() {
            if (MultiSelectDraftElementTool.StoredSnapping != null)
                Snapping = MultiSelectDraftElementTool.StoredSnapping.Clone();
        }

        /// <summary>
        /// True once a Shift press has been handled, so repeated key-down events do not replay the
        /// move again.
        /// </summary>
        bool isActive = false;

        protected override bool OnKeyDown(System.Windows.Forms.KeyEventArgs e) {
            // Pressing Shift replays the last mouse move at once, so the constrained position
            // shows without moving the mouse.
            if (!isActive && e.Shift) {
                Update();
                isActive = true;
            }
            return base.OnKeyDown(e);
        }

        protected override bool OnKeyUp(System.Windows.Forms.KeyEventArgs e) {
            // Releasing any key after that replays the move once more and clears the flag.
            if (isActive) {
                Update();
                isActive = false;
            }
            return base.OnKeyUp(e);
        }

        /// <summary>
        /// Replays OnMouseMove with the last event data and forces a redraw of the view.
        /// </summary>
        private void Update() {
            OnMouseMove();
            View.InvalidateView();
            View.Invalidate();
        }

        /// <summary>
        /// This tool reports no drawing bounds.
        /// </summary>
        public override Rectangle2D GetDrawingBounds() {
            return null;
        }

        /// <summary>
        /// Also resets the copy, the original and the selected object through ChangeDim(null).
        /// </summary>
        public override void ClearData() {
            base.ClearData();
            ChangeDim((Dimension)null);
        }

        /// <summary>
        /// Callback for SnapToContour that returns at most one line, the preprocessed shift line.
        /// The local collection is separate from the field of the same name.
        /// </summary>
        private Line2DCollection GetObjectSnapLines() {
            Line2DCollection snapShift_Lines = new Line2DCollection();
            Line2D line = GetPreprocessedObject_Shift();

            if (line == null)
                return snapShift_Lines;

            snapShift_Lines.Add(line);
            return snapShift_Lines;
        }

        /// <summary>
        /// Builds the line being snapped. Both ends derive from the copy's start line point, moved
        /// back and forward by 100 times the start-to-end vector. It returns null for copies that
        /// are not simple dimensions.
        /// </summary>
        private Line2D GetPreprocessedObject_Shift() {
            if (!EnableSnaping)
                return null;

            SimpleDimension dim = TransformedDimension as SimpleDimension;

            if (dim == null)
                return null;

            Vector2D dir = new Vector2D(dim.StartPoint, dim.EndPoint);
            Point2D sPoint = DimensionShell.GetStartLinePoint(dim, View.IsInvertedCoordSystem, false);
            Point2D ePoint = DimensionShell.GetStartLinePoint(dim, View.IsInvertedCoordSystem, false);

            return new Line2D(sPoint - dir * 100, ePoint + dir * 100);
        }

        protected Shape GetShape_Translate() {
            return GetPreprocessedObject_Shift();
        }

        /// <summary>
        /// Callback applied by snapping. It ignores delta and recomputes the control point and
        /// shift from the current cursor position, using the same formula as the control-point
        /// branch of OnMouseMove.
        /// </summary>
        private void ShiftObject(Vector3D delta) {
            Point2D selectionCoords = ToolEventArgs.CursorPosition;
            Point2D nearestPoint = new StreightLine2D(TransformedDimension.StartPoint, TransformedDimension.EndPoint).Project(selectionCoords);
            Vector2D projectMove = new Vector2D(nearestPoint, selectionCoords);
            TransformedDimension.ControlPoint = DraftElementManager.GetDimensionControlPoint(TransformedDimension, projectMove);
            double invert = View.IsInvertedCoordSystem ? -1 : 1;
            Vector2D dirControlPoint = new Vector2D(TransformedDimension.StartPoint, TransformedDimension.ControlPoint);
            double controlPointLenght = (projectMove - dirControlPoint).Length();
            int direction = Math.Sign(new Vector2D(TransformedDimension.StartPoint, TransformedDimension.EndPoint).Normal() * projectMove);
            if (direction == 0)
                direction = 1;
            TransformedDimension.Shift = invert * direction * (TransformedDimension.ControlPoint.IsNaN() ? projectMove.Length() : controlPointLenght) * 10 * Scale;
        }

        /// <summary>
        /// Collects snap targets at press time. It leaves the field null when the dimension is not
        /// simple, Snapping is absent or disabled, or the dimension has no control point.
        /// </summary>
        private void GetSnapLine_Shift(SimpleDimension selectedDim) {
            snapShift_Lines = null;
            if (selectedDim == null)
                return;

            if (Snapping == null)
                return;

            if (!EnableSnaping)
                return;

            if (!selectedDim.EnabledControlPoint)
                return;

            Vector2D Dir = DimensionShell.GetDirection(selectedDim);
            const double factorOffset = 10000;
            snapShift_Lines = new Line2DCollection();
            DraftElementCollection elements = Get.Document.DraftElements;

            // A candidate must be another visible simple dimension with control points and the
            // same AssociatedMode.
            for (int i = elements.Count - 1; i >= 0; i--) {
                if (elements[i] != selectedDim && elements[i].Visible && elements[i] is SimpleDimension) {
                    SimpleDimension dim = (SimpleDimension)elements[i];
                    if (dim.EnabledControlPoint && dim.AssociatedMode.Equals(selectedDim.AssociatedMode)) {
                        Vector2D direction = DimensionShell.GetDirection(dim);
                        // Parallel and opposite directions both pass: the dot product of the two
                        // directions must lie within 0.01 of 1 or -1.
                        if (Math.Abs(Dir * direction - 1) < 0.01 || Math.Abs(Dir * direction + 1) < 0.01) {
                            Point2D sPoint = DimensionShell.GetStartLinePoint(dim, View.IsInvertedCoordSystem, false);
                            Point2D ePoint = DimensionShell.GetEndLinePoint(dim, View.IsInvertedCoordSystem, false);
                            // Each target line runs through the other dimension's start and end
                            // line points and is extended by 10000 times its direction on both
                            // sides.
                            snapShift_Lines.Add(new Line2D(sPoint - direction * factorOffset, ePoint + direction * factorOffset));
                        }
                    }
                }
            }
        }
    }
}
