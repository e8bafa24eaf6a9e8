/*
 * An interactive tool for editing one LightConstruction in two modes: Standard, where eight hot
 * points and a rotate handle change width, thickness, angle and location, and Free, where single
 * faces, vertices, curve control points and arc centres are edited. InterveningObject holds the
 * last accepted state; each drag event copies it back into EditableShape, applies the transform
 * picked by ActiveZone, and then checks the result against the size, shape and collision rules in
 * CheckCorrect. A valid result is committed, and an invalid move is bisected by MoveAlongEdge
 * toward the nearest valid position. The Transform override routes each cursor point through the
 * snapping method that fits the active handle. ActualizeModifiedObjectShape rebuilds the dimension
 * list after each change, Draw paints it, a clicked dimension opens a numeric box whose value
 * edits the shape, and every finished step is pushed to the undo manager through StoreState.
 */
using Priteza.Framework.Forms;
using Priteza.Framework.Skin.Controls;
namespace Priteza.Framework.UI.Tools.Transform
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Linq;
    using System.Windows.Forms;
    using Datamodel.Architect.Connectors;
    using Datamodel.Architect.GroupObjects;
    using static Datamodel.Architect.RoomElement;
    using Datamodel.DraftElements;
    using Datamodel.DraftElements.Dimensions;
    using Datamodel.DraftElements.Lines;
    using Datamodel.Priteza.Datamodel.BuildingMaterials;
    using Priteza.Framework.Util;
    using DraftElements;
    using Priteza.Framework.Forms;
    using Geom2D;
    using Geom2D.Shapes;
    using Geom2D.Shapes.Tools;
    using Geom3D;
    using Graphics;
    using Skin;
    using Skin.Controls;
    using Snaping;
    using Util;
    using static Priteza.Framework.UI.Tools.Snaping.PritezaSnapping;

    [SupportsSnapping]
    public class TransformObjectTool : CollisionMapTool, IEditShapeTools, IToolUndoRedoOperations
    {
        /// <summary>
        /// The UseCollisionMap value saved when the tool is activated or a drag starts;
        /// OnDeactivate puts it back after AutoSwitchCollisionMap has switched collisions off.
        /// </summary>
        private bool isCollisionsEnabled;
        private readonly HotPointsManager hotPointsManager;
        /// <summary>
        /// True during keyboard nudges and MoveAlongEdge. While set, FixCorrectPoint commits
        /// without snapping, and ResizeObjectFree moves by ToolEventArgs.MoveDirection instead of
        /// the vector from the hot point to the cursor.
        /// </summary>
        private bool m_needFixCorrectPoint;
        /// <summary>
        /// Set when control-point snapping has latched onto a neighbouring face's direction line;
        /// it makes DrawFreeModeObject draw m_snapLine1/m_snapLine2 and changes the pen of the
        /// hovered point. TransformPoint resets it on every call.
        /// </summary>
        private bool m_weAreUsingLastsnapline = false;
        private StreightLine2D m_snapLine1;
        private StreightLine2D m_snapLine2;
        private LightConstruction modifiedObjectShape;
        /// <summary>
        /// Set by CalculateCurrentSegmentAngle when it folds an angle above 180 degrees;
        /// RotateSegment reads it to pick the rotation sign, so the getter must run before a
        /// rotation.
        /// </summary>
        private bool m_reversedRotation = false;
        /// <summary>
        /// Turns on the 45-degree snapping that Resize applies to rotation.
        /// </summary>
        private bool m_reverseAnglesAdjustment = true;

        private readonly Cursor m_moveHotPointCursor;
        private readonly Cursor m_selectEdgeCursor;
        /// <summary>
        /// These two cursors are static but assigned again by every constructor, so all instances
        /// share the last loaded cursors.
        /// </summary>
        private static Cursor m_changeHandleCursor;
        private static Cursor m_changeLocationCursor;

        private ToolStripItem[] menuItems;
        private ToolStripMenuItem m_menuItemSwitchEditingMode;
        private ToolStripMenuItem m_menuItemFinishEditing;
        private UndoRedoManager undoRedoManager;

        /// <summary>
        /// These three refer to entries of the dimensions list that the user may edit;
        /// AllowChangeDimension and LoadTransformDimensionTextBox compare by reference, and
        /// ClearEditorDimensionLabel resets them whenever the list is rebuilt.
        /// </summary>
        protected SimpleDimension m_dimensionWidth;
        protected SimpleDimension m_dimensionThickness;
        protected SimpleDimension m_dimensionDistanceToCeiling;

        private readonly Pen penForCirle = new Pen(ColorSchema.CreateToolFullCirclePenColor, 1.5f);
        private readonly Pen penDashForSnappingLine = new Pen(Color.FromArgb(120, Color.Gray), 1) { DashStyle = DashStyle.Dash };
        private readonly Pen penDashGrayForSnappingLine = new Pen(Color.Gray) { DashStyle = DashStyle.Dash };

        /// <summary>
        /// Rebuilt by ActualizeModifiedObjectShape after each change; entries flagged AutoCreated
        /// are drawn but can be neither clicked nor hovered.
        /// </summary>
        private readonly List<SimpleDimension> dimensions = new List<SimpleDimension>();

        /// <summary>
        /// Lines in coordinates scaled by the object's size: X is multiplied by Width and Y by
        /// Thickness in GetObjectSnapLines. For width 600 and thickness 300 these give the edges
        /// y=0, x=0, y=300, x=600 and the middle line x=300.
        /// </summary>
        private readonly List<SnapLine> snapLinesPositions = new List<SnapLine> {
            new SnapLine(0, 0, 1, 0),
            new SnapLine(0, 0, 0, 1),
            new SnapLine(0, 1, 1, 1),
            new SnapLine(1, 0, 1, 1),
            new SnapLine(0.5f, 0, 0.5f, 1),
        };

        /// <summary>
        /// The four corners in the same scaled coordinates, tried one by one by
        /// SnapStandardObjectLocation.
        /// </summary>
        private readonly List<SnapHotPoint> snapHotPointsPositions = new List<SnapHotPoint> {
            new SnapHotPoint(0, 0),
            new SnapHotPoint(1, 0),
            new SnapHotPoint(1, 1),
            new SnapHotPoint(0, 1),
        };

        /// <summary>
        /// Arc-centre snap candidates, drawn as grey circles; TransformPoint and OnEndOperation
        /// clear them.
        /// </summary>
        private readonly Point2DCollection m_pointsForCircles = new Point2DCollection();
        /// <summary>
        /// Guide lines from BuildSpecifiedPaintInformation, drawn dashed and used by
        /// CalculateFreeSnapping.
        /// </summary>
        private readonly Line2DCollection m_linesForSnapping = new Line2DCollection();

        /// <summary>
        /// Standard by default; changed through SetTransformTypes, which converts the faces, or
        /// SetOperationTypeForInternalUse, which does not.
        /// </summary>
        private TransformTypes transformType = TransformTypes.Standard;

        public TransformObjectTool(PritezaToolManager manager) : base(manager)
        {
            // A cursor the skin cannot supply falls back to Cursors.Default, so these fields are
            // not left null.
            m_changeHandleCursor = Get.SkinManager.GetCursorById("Rotate.cur") ?? Cursors.Default;
            m_changeLocationCursor = Cursors.SizeAll ?? Cursors.Default;
            m_moveHotPointCursor = Get.SkinManager.GetCursorById("MoveHotPoint.cur") ?? Cursors.Default;
            m_selectEdgeCursor = Get.SkinManager.GetCursorById("SelectSegment.cur") ?? Cursors.Default;
            hotPointsManager = new HotPointsManager(this);
            GoldenRatioLines = new List<Line2D>();
        }

        /// <summary>
        /// The order of steps matters: the snapshot is built before the hot points, SetCurrent(0)
        /// runs before Current.Tag is read, and the dimensions are built before the undo stack is
        /// cleared and seeded, so the first undo returns to this activation state.
        /// </summary>
        protected override void OnActivate()
        {
            base.OnActivate();
            // InterveningObject is a separate copy of the edited shape: every drag event restarts
            // from it, and it changes only when a step is accepted.
            InterveningObject = new LightConstruction(new Area());
            InterveningObject.CopyFrom(EditableShape);
            m_pointsForCircles.Clear();
            HotPoints.CreateHotPoints();
            HotPoints.UpdateHotPoints();
            HotPoints.SetCurrent(0);
            CollisionMap = GetCollisionMap();
            ToolManager.CurrentTransformedObject = OriginalObject;
            CurrentHighlightObject = null;

            // Only a hot point whose Tag holds a face index selects a face, so the first hot point
            // selects its face at activation when its Tag is set.
            if (HotPoints.Current.Tag != null)
            {
                SelectFaceFor((int) HotPoints.Current.Tag);
            }

            ToolPanel.SetDefaultStartingPointLocation();
            ToolPanel.SetTool(this);

            // The panel is shown only when a subclass asks for it or in Free mode; View.Focus
            // gives keyboard focus back to the view for F2, arrow and Delete handling.
            if (AlwaysShowToolPanel)
            {
                ToolPanel.SetCubicControlsEnabled();
                ToolPanel.Show();
                View.Focus();
            }
            else if (TransformType == TransformTypes.Free)
            {
                ToolPanel.SetAllControlsEnabled(true);
                ToolPanel.Show();
                View.Focus();
            }

            isCollisionsEnabled = UseCollisionMap;
            ActualizeModifiedObjectShape();

            UndoRedoManager.ClearStack();
            StoreState("internal:: initial state");
        }

        /// <summary>
        /// Hit tests the press point in a fixed order: regular hot points, the rotate handle, faces
        /// (Free mode only), the object body, then dimensions. The first match sets ActiveZone,
        /// whose type later picks the transform, and most matches return at once.
        /// </summary>
        protected override void OnStartOperation()
        {
            base.OnStartOperation();
            UnloadTransformDimensionTextBox();
            // Drops any leftovers from a previous drag by restoring the last accepted state.
            EditableShape.CopyFrom(InterveningObject);
            ActiveZone = null;
            StartPoint = OriginalCursorPosition;

            foreach (var hotPoint in HotPoints.HotPoints)
            {
                if (hotPoint.Enabled && CanSelectHotPoint(hotPoint) && hotPoint.CheckArea.Contains(OriginalCursorPosition))
                {
                    ActiveZone = hotPoint;
                    HotPoints.SetCurrent(hotPoint);
                    // In Free mode, pressing a vertex rebuilds the shape from its faces, selects
                    // that face and prepares the guide lines that snapping will use during the
                    // drag.
                    if (TransformType == TransformTypes.Free && hotPoint.Tag != null)
                    {
                        EditableShape.CopyFacesToShape();
                        SelectFaceFor((int) hotPoint.Tag);
                        BuildSpecifiedPaintInformation();
                    }

                    View.Invalidate();
                    View.PerformModifyingObjectEvent();
                    return;
                }
            }

            var rotatePoint = HotPoints.RotateHotPoint;
            if (rotatePoint != null && rotatePoint.Enabled && rotatePoint.CheckArea.Contains(OriginalCursorPosition))
            {
                ActiveZone = rotatePoint;
                View.Invalidate();
                return;
            }

            if (TransformType == TransformTypes.Free)
            {
                // For an open shape the last face is left out of the hit test.
                int count = NonClosedFreeShape ? EditableShape.Count - 1 : EditableShape.Count;

                for (int i = 0; i < count; i++)
                {
                    // The 10-pixel pick distance is converted to model units, for example 20 units
                    // at scale 0.5.
                    if (DistanceFromFace(EditableShape.Faces[i], OriginalCursorPosition) <= 10 / View.GetScale())
                    {
                        SelectFace(EditableShape.Faces[i]);
                        // Point2D.NaN as ActiveZone means move: ApplyActualTransform sends any
                        // Point2D to ResizeObjectByMove, so grabbing a face drags the whole
                        // object.
                        ActiveZone = Point2D.NaN;
                        View.Invalidate();
                        return;
                    }
                }
            }

            // This branch does not return: with the cursor inside the object, the move zone is
            // kept and the checks below still run.
            if (ObjectCheckZone)
            {
                ActiveZone = Point2D.NaN;
            }

            // If the shape already breaks the collision rules at the start of a drag, collisions
            // are switched off so it can be dragged free; OnDeactivate restores the saved setting.
            if (AutoSwitchCollisionMap)
            {
                isCollisionsEnabled = UseCollisionMap;
                if (!CheckCorrect())
                {
                    UseCollisionMap = false;
                    View.PerformUpdateToolBar();
                }
            }

            if (HotPoints.Current != null && HotPoints.Current.Tag != null)
            {
                SelectFaceFor((int) HotPoints.Current.Tag);
            }

            // Dimensions can be clicked only when the press is outside the object. Each hit shape
            // is built at the current scale, so the clickable text area follows the zoom.
            if (!ObjectCheckZone)
            {
                foreach (var simpleDimension in dimensions)
                {
                    if (!simpleDimension.AutoCreated)
                    {
                        var shell = DraftElementManager.GetShell(simpleDimension);
                        var shape = shell.GetShape(View.GetScale(), 1, 1, View.IsInvertedCoordSystem);
                        if (shape.Contains(OriginalCursorPosition))
                        {
                            ActiveZone = simpleDimension;
                            View.Invalidate();
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// In an open shape the last face index maps to the face before it; for example with 5
        /// faces, index 4 selects face 3.
        /// </summary>
        private void SelectFaceFor(int faceIndex)
        {
            var isItLast = NonClosedFreeShape && faceIndex == EditableShape.Count - 1;
            EditableShape.SetSelectedFace(isItLast ? faceIndex - 1 : faceIndex);
            ActualizeModifiedObjectShape();
        }

        protected virtual bool CanSelectHotPoint(HotPoint hp)
        {
            return true;
        }

        protected virtual bool NonClosedFreeShape => false;

        protected virtual bool AutoSwitchCollisionMap => true;

        public object CurrentHighlightObject { get; set; }

        /// <summary>
        /// Without a drag this only updates hover state and cursors, and returns true just when a
        /// highlight has gone away. During a drag it rebuilds the shape from InterveningObject,
        /// applies the transform, and either accepts the result or hands it to MoveAlongEdge.
        /// </summary>
        protected override bool OnMouseMove()
        {
            base.OnMouseMove();

            var currentHighlightObject = CurrentHighlightObject;
            CurrentHighlightObject = null;

            if (!Execution)
            {
                // Dimension hover is tested only outside the object and when no hot point (rotate
                // handle included) is under the cursor; a hovered dimension shows the text-edit
                // cursor.
                if (!ObjectCheckZone && FindHotPoint(OriginalCursorPosition, true) == null)
                {
                    foreach (var simpleDimension in dimensions)
                    {
                        if (!simpleDimension.AutoCreated)
                        {
                            var shell = DraftElementManager.GetShell(simpleDimension);
                            var shape = shell.GetShape(View.GetScale(), 1, 1, View.IsInvertedCoordSystem);
                            if (shape.Contains(OriginalCursorPosition))
                            {
                                CurrentHighlightObject = simpleDimension;
                                Cursor = Cursors.IBeam;
                                View.Cursor = Cursors.IBeam;
                                View.Invalidate();
                                return false;
                            }
                        }
                    }
                }

                CalculateAvailabilityMoves();

                if (CurrentHighlightObject == null && currentHighlightObject != null)
                {
                    return true;
                }

                return false;
            }

            EditableShape.CopyFrom(InterveningObject);

            // For a move the previous cursor position is reset to StartPoint, so the transform
            // uses the path from the drag start, not from the last event, applied to the restored
            // snapshot.
            if (ActiveZone is Point2D)
            {
                Manager.SetPrevCursorPosition(StartPoint);
            }

            ApplyActualTransform();

            if (CheckCorrect())
            {
                FixCorrectPoint();
            }
            else
            {
                // The raw result broke the rules: MoveAlongEdge searches for the nearest valid
                // position, which is then committed, and the next event starts from the previous
                // cursor position. Snapping after this applies only to moves, not to hot-point
                // drags.
                MoveAlongEdge();
                InterveningObject.CopyFrom(EditableShape);
                StartPoint = ToolEventArgs.PrevCursorPosition;

                if (!(ActiveZone is HotPoint))
                {
                    SnapObjectAfterMove();
                }
            }

            HotPoints.UpdateHotPoints();
            ActualizeModifiedObjectShape();
            View.HardInvalidate();


            return true;
        }

        /// <summary>
        /// ActiveZone is read for the dimension and the undo label before it is cleared. A press
        /// that changed nothing describable, such as a dimension click, stores no undo step; a
        /// clicked dimension opens its edit box last.
        /// </summary>
        protected override void OnEndOperation()
        {
            base.OnEndOperation();

            var dimension = ActiveZone as SimpleDimension;
            string transformationDescription = GetTransformationDescription();

            if (!string.IsNullOrEmpty(transformationDescription))
            {
                StoreState(transformationDescription);
            }


            InterveningObject.CopyFrom(EditableShape);
            ActiveZone = null;
            m_pointsForCircles.Clear();
            ClearLinesForListing();
            View.PerformModifyingObjectEvent();

            if (dimension != null)
            {
                LoadTransformDimensionTextBox(dimension);
            }
        }

        /// <summary>
        /// Maps the finished drag to an undo label: rotate handle, resize in Standard mode, shape
        /// change in Free mode, move for a Point2D zone; anything else gives an empty string, and
        /// OnEndOperation then stores no state.
        /// </summary>
        private string GetTransformationDescription()
        {
            string result = string.Empty;
            if (ActiveZone is HotPoint hotPoint)
            {
                if (EnableRotate && hotPoint.Type == HotPointTypes.Rotate)
                {
                    result = FrameworkStrings.TRANSFORM_TOOL_ROTATE_OBJECT;
                }
                else if (TransformType == TransformTypes.Standard)
                {
                    result = FrameworkStrings.TRANSFORM_TOOL_RESIZE_OBJECT;
                }
                else if (TransformType == TransformTypes.Free)
                {
                    result = FrameworkStrings.TRANSFORM_TOOL_CHANGE_OBJECT_SHAPE;
                }
            }
            else if (ActiveZone is Point2D)
            {
                result = FrameworkStrings.TRANSFORM_TOOL_MOVE_OBJECT;
            }

            return result;
        }

        public bool EnabledSwitchingEditingMode() => EnableSwitchMode && EnableFreeTransformation;

        /// <summary>
        /// Pulls outside changes into the snapshot so the next drag starts from them, then
        /// refreshes hot points and dimensions.
        /// </summary>
        protected override void OnUpdate()
        {
            base.OnUpdate();
            if (InterveningObject != null)
            {
                InterveningObject.CopyFrom(EditableShape);
                HotPoints.UpdateHotPoints();
                ActualizeModifiedObjectShape();
            }

            CurrentHighlightObject = null;
            View.Invalidate();
        }

        protected override bool OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            if (e.KeyCode == Keys.F2)
            {
                if (EnabledSwitchingEditingMode())
                {
                    // Passes the bitwise complement of the current type to SetTransformTypes.
                    SetTransformTypes(~TransformType);
                    return true;
                }

                return false;
            }

            // The arrow keys fake a one-step move drag. The step is the grid density, 2× the grid
            // with Ctrl and a fixed 10 units with Alt (Alt wins), and vertical steps flip in an
            // inverted coordinate system. With grid 5 the steps are 5, 10 with Ctrl and 10 with
            // Alt.
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down || e.KeyCode == Keys.Left || e.KeyCode == Keys.Right)
            {
                var shiftDirection = Vector2D.OrtX;

                double coef = View.IsInvertedCoordSystem ? -1 : 1;

                if (e.KeyCode == Keys.Left)
                {
                    shiftDirection = -Vector2D.OrtX;
                }
                else if (e.KeyCode == Keys.Right)
                {
                    shiftDirection = Vector2D.OrtX;
                }
                else if (e.KeyCode == Keys.Down)
                {
                    shiftDirection = Vector2D.OrtY * coef;
                }
                else if (e.KeyCode == Keys.Up)
                {
                    shiftDirection = -Vector2D.OrtY * coef;
                }

                var offset = shiftDirection * View.GridDensity;
                if (ToolEventArgs.Alt)
                {
                    offset = shiftDirection * 10;
                }
                else if (ToolEventArgs.Control)
                {
                    offset = shiftDirection * 2 * View.GridDensity;
                }

                // Sets both cursor positions so the step shows up as the move direction of the
                // simulated drag, and resets StartPoint and the snapshot so the step is applied to
                // the current state.
                Manager.SetPrevCursorPosition(ToolEventArgs.CursorPosition);
                Manager.SetCursorPosition(ToolEventArgs.CursorPosition + offset);

                StartPoint = ToolEventArgs.PrevCursorPosition;
                InterveningObject.CopyFrom(EditableShape);

                // The flag makes FixCorrectPoint commit without snapping; temporary capture makes
                // OnMouseMove take its drag branch. Both, and ActiveZone, are restored afterwards,
                // so a real drag in progress is not disturbed.
                m_needFixCorrectPoint = true;
                ActiveZone = Point2D.NaN;
                bool wasExecuting = Execution;
                SetCapture(true);
                OnMouseMove();
                SetCapture(wasExecuting);
                ActiveZone = null;
                m_needFixCorrectPoint = false;

                OnUpdate();
                View.PerformModifyingObjectEvent();
                return true;
            }

            // Delete is consumed only when ProcessDeleteKey handles it, which in this class is
            // Free mode, where it removes the current vertex.
            if (e.KeyCode == Keys.Delete)
            {
                if (ProcessDeleteKey())
                {
                    e.Handled = true;
                    return true;
                }
            }

            return false;
        }

        protected virtual bool ProcessDeleteKey()
        {
            if (TransformType == TransformTypes.Free)
            {
                Delete();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Closes any open dimension box, hides the panel, restores the collision setting saved at
        /// the start and empties the dimension list.
        /// </summary>
        protected override void OnDeactivate()
        {
            base.OnDeactivate();
            UnloadTransformDimensionTextBox();
            ToolPanel.Hide();
            if (AutoSwitchCollisionMap)
            {
                UseCollisionMap = isCollisionsEnabled;
                View.PerformUpdateToolBar();
            }

            ClearEditorDimensionLabel();
        }

        /// <summary>
        /// Finds the vertex hot point for the face (Default state, Tag equal to the face index; an
        /// open shape skips the last hot point). With Ctrl or an empty selection the face is
        /// toggled: removed when already selected and not the only one, else added. Otherwise it
        /// replaces the selection.
        /// </summary>
        private void SelectFace(LightFace face)
        {
            var index = EditableShape.Faces.IndexOf(face);

            for (int i = NonClosedFreeShape ? HotPoints.HotPoints.Count - 1 : HotPoints.HotPoints.Count, j = 0; j < i; j++)
            {
                var hp = HotPoints.HotPoints[j];

                if ((int) hp.Tag == index && hp.State == HotPointStates.Default)
                {
                    bool wasDeselected = false;
                    if (EditableShape.SelectedCount == 0 || ToolEventArgs.Control)
                    {
                        int selectedIndex = LightConstruction.GetSelectedFaceIndex(face, EditableShape.SelectedFaces);
                        if (selectedIndex != -1 && EditableShape.SelectedCount > 1)
                        {
                            EditableShape.SelectedFaces.RemoveAt(selectedIndex);
                            wasDeselected = true;
                        }
                        else
                        {
                            EditableShape.SelectedFaces.Add(face);
                        }
                    }
                    else
                    {
                        EditableShape.SetSelectedFace(face);
                    }

                    // After a deselection the current hot point stays where it was.
                    if (!wasDeselected)
                    {
                        HotPoints.SetCurrent(hp);
                    }

                    View.PerformModifyingObjectEvent();
                    ActualizeModifiedObjectShape();
                    View.Invalidate();
                    return;
                }
            }
        }

        /// <summary>
        /// Faces are stored in local coordinates, so the cursor is taken back through the inverse
        /// of the shape matrix before the distance is measured.
        /// </summary>
        protected double DistanceFromFace(LightFace face, Point2D point)
        {
            return face.GetDistanceFromPoint(EditableShape.Matrix.Inverse.Transform(point));
        }

        /// <summary>
        /// Picks the transform from ActiveZone: rotate handle → Resize (which rotates), other hot
        /// points → ResizeObject or ResizeObjectFree by mode, a Point2D → move. A dimension or null
        /// zone leaves the shape as it is.
        /// </summary>
        private void ApplyActualTransform()
        {
            var currentHotPoint = ActiveZone as HotPoint;

            if (currentHotPoint != null)
            {
                if (EnableRotate && currentHotPoint.Type == HotPointTypes.Rotate)
                {
                    Resize();
                    return;
                }

                if (TransformType == TransformTypes.Standard)
                {
                    ResizeObject();
                    return;
                }

                if (TransformType == TransformTypes.Free)
                {
                    ResizeObjectFree();
                    return;
                }
            }
            else if (ActiveZone is Point2D)
            {
                ResizeObjectByMove();
                return;
            }
        }

        /// <summary>
        /// Validity rules for a candidate shape. In Standard resize mode, the local bounds must not
        /// be narrower than MinWidth or thinner than MinThickness on axes that may change, nor
        /// start below -0.1. In Free mode the area must be at least 1 and the hot points and faces
        /// must pass their own checks. With a collision map, the map must contain the shape.
        /// </summary>
        protected virtual bool CheckCorrect()
        {
            var modifiedShape = GetModifiedObjectShape();

            if (EnableResize && TransformType == TransformTypes.Standard)
            {

                Rectangle2D bounds = EditableShape.Shape.GetLinearizedBounds();
                var minWidth = MinWidth;
                var minThickness = MinThickness;
                if ((bounds.Width < minWidth && EnableChangeLocationX) || (bounds.Height < minThickness && EnableChangeLocationY) || (bounds.X < -.1 || bounds.Y < -.1))
                {
                    return false;
                }
            }

            if (TransformType == TransformTypes.Free)
            {
                if (modifiedShape.CalculateArea() < 1.0)
                {
                    return false;
                }

                if (!HotPoints.CheckCorectness())
                {
                    return false;
                }

                if (!EditableShape.IsCorrect())
                {
                    return false;
                }
            }

            if (CollisionMap == null)
            {
                return true;
            }

            if (TransformType == TransformTypes.Free)
            {
                // Each vertex hot point (control points and arc centres excepted) must lie within
                // the collision map with a tolerance of 0.1.
                foreach (var hp in HotPoints.HotPoints)
                {
                    if (hp.State != HotPointStates.ControlPoint && hp.State != HotPointStates.ArcCenter)
                    {
                        if (!CollisionMap.ApproximateContains(hp.Point, 0.1))
                        {
                            return false;
                        }
                    }
                }
            }

            // Up to 10 square units of the shape may lie outside the map, for example a strip 0.5
            // wide and 20 long, so small overlaps along a border are tolerated.
            modifiedShape.Subtract(CollisionMap);
            if (Math.Abs(modifiedShape.CalculateArea()) > 10)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Size limits in model units; ResizeObject, the width and thickness setters and the
        /// dimension boxes clamp to them, and subclasses may override them.
        /// </summary>
        protected virtual double MinSideSize => 10;

        protected virtual double MaxSideSize => 50000;

        protected virtual double MinWidth => MinSideSize;

        protected virtual double MinThickness => MinSideSize;

        protected virtual double MaxWidth => MaxSideSize;

        protected virtual double MaxThickness => MaxSideSize;



        /// <summary>
        /// For a mouse move, snapping runs first. Keyboard nudges and hot-point drags commit at
        /// once. A mouse move commits, and moves StartPoint to the cursor, only after the cursor is
        /// 4 grid steps from StartPoint (40 units at grid 10; a grid below 0.1 counts as 1, so 4
        /// units); until then each event recomputes from the older snapshot.
        /// </summary>
        public void FixCorrectPoint()
        {
            if (!m_needFixCorrectPoint && ActiveZone is Point2D)
            {
                SnapObjectAfterMove();
            }

            if (m_needFixCorrectPoint || !(ActiveZone is Point2D))
            {
                InterveningObject.CopyFrom(EditableShape);
                return;
            }

            var gridDensity = View.GridDensity;
            if (gridDensity < 0.1)
            {
                gridDensity = 1;
            }

            var startPoint = StartPoint;
            if (startPoint.Distance(ToolEventArgs.CursorPosition) >= gridDensity * 4)
            {
                InterveningObject.CopyFrom(EditableShape);
                StartPoint = ToolEventArgs.CursorPosition;
            }
        }

        /// <summary>
        /// Changes the mode without converting the faces, unlike SetTransformTypes.
        /// </summary>
        protected void SetOperationTypeForInternalUse(TransformTypes transformType)
        {
            this.transformType = transformType;
        }

        /// <summary>
        /// Free mode is refused for shapes with cubic curves.
        /// </summary>
        private bool IsCollisionPossible => !EditableShape.ContainsCubicCurves();

        /// <summary>
        /// Switches modes and converts the faces. Standard rebases the faces to start at the origin
        /// and applies an identity transform; Free scales the faces to the current width and
        /// thickness and drops faces shorter than 1. Both then rebuild the shape and hot points,
        /// select the first face and commit the snapshot.
        /// </summary>
        public void SetTransformTypes(TransformTypes type)
        {
            if (this.transformType == type)
            {
                return;
            }

            if (type == TransformTypes.Free && !EnableFreeTransformation)
            {
                return;
            }

            if (type == TransformTypes.Free && !IsCollisionPossible)
            {
                return;
            }

            this.transformType = type;
            if (TransformType == TransformTypes.Standard)
            {
                ConvertFreePointsToStandardView();
                EditableShape.ApplyTransformation(new AffineTransform(), true);
            }
            else if (TransformType == TransformTypes.Free)
            {
                ConvertStandardToFreePoints();
            }

            if (transformType == TransformTypes.Free)
            {
                DeleteZeroedFaces();
            }

            EditableShape.CopyFacesToShape();
            HotPoints.CreateHotPoints();
            HotPoints.SetCurrent(0);
            if (HotPoints.Current.Tag != null)
            {
                SelectFaceFor((int) HotPoints.Current.Tag);
            }

            InterveningObject.CopyFrom(EditableShape);
            ActualizeModifiedObjectShape();
            View.HardInvalidate();
            View.PerformModifyingObjectEvent();

            ToolPanel.UpdateSwitchButton();
            View.Focus();
        }

        /// <summary>
        /// Removes faces shorter than 1 unit (squared length below 1); stepping the index back
        /// rechecks the face that moved into the freed slot.
        /// </summary>
        private void DeleteZeroedFaces()
        {
            for (int index = 0; index < EditableShape.Faces.Count; index++)
            {
                if (EditableShape.Faces[index].LengthSqr < 1)
                {
                    EditableShape.Faces.RemoveAt(index);
                    index--;
                }
            }
        }

        /// <summary>
        /// Moves the faces so their bounds start at the local origin and moves Location by the same
        /// offset turned by the shape angle, so the shape stays in place. With angle 0 and bounds
        /// min (20,30), Location gains (20,30) and every face moves by (-20,-30). A NaN angle
        /// counts as 0.
        /// </summary>
        protected void ConvertFreePointsToStandardView()
        {
            Rectangle2D bounds = EditableShape.OriginalShape.GetLinearizedBounds();
            double angle = EditableShape.Angle;
            if (Double.IsNaN(angle))
            {
                angle = 0;
            }

            // The difference of two points under one rotation about the bounds centre is
            // bounds.Min turned by the angle, which is the rotated offset that Location has to
            // take on.
            AffineTransform transform = AffineTransform.GetRotateInstance(angle * Math.PI / 180, bounds.CenterX, bounds.CenterY);
            var p1 = transform.Transform(bounds.Min);
            var p2 = transform.Transform(Point2D.Zero);
            Vector2D delta = p1 - p2;
            EditableShape.Location += delta;
            var minPoint = new Vector2D(bounds.MinX, bounds.MinY);
            foreach (var face in EditableShape.Faces)
            {
                face.MoveFace(-minPoint);
            }
        }

        /// <summary>
        /// Scales the faces so their bounds fill Width × Thickness: bounds 200×100 with width 400
        /// and thickness 100 give scale (2,1). A zero bound size is replaced by 1 to avoid dividing
        /// by zero, and NaN sizes leave the shape unchanged.
        /// </summary>
        private void ConvertStandardToFreePoints()
        {
            if (double.IsNaN(EditableShape.Width) || double.IsNaN(EditableShape.Thickness))
            {
                return;
            }
            AffineTransform scaleTransform = new AffineTransform();
            RectangularShape shapeBounds = (RectangularShape) EditableShape.Shape.GetBounds();
            double prevShapeWidth = shapeBounds.Width;
            double prevShapeHeight = shapeBounds.Height;
            if (Math.Abs(prevShapeWidth - 0) < 1e-5)
            {
                prevShapeWidth = 1;
            }
            if (Math.Abs(prevShapeHeight - 0) < 1e-5)
            {
                prevShapeHeight = 1;
            }

            if (double.IsNaN(prevShapeWidth) || double.IsNaN(prevShapeHeight))
            {
                return;
            }
            double scaleX = EditableShape.Width / prevShapeWidth;
            double scaleY = EditableShape.Thickness / prevShapeHeight;
            scaleTransform.Scale(scaleX, scaleY);
            EditableShape.ApplyTransformation(scaleTransform, true);
        }

        /// <summary>
        /// Rotates the shape by the angle between two vectors from the shape centre in view space:
        /// one to the rotate handle, one to the cursor. The pivot is the same centre in parent
        /// coordinates, found by turning the local centre by the current angle from Location.
        /// </summary>
        private void Resize()
        {
            var cursorPosition = ToolEventArgs.CursorPosition;
            var transformMatrix = EditableShape.Matrix;
            var transformedOrigin = transformMatrix.Transform(ShapeCenter);
            var origOrigin = ShapeCenter;

            var resizeHotPoint = HotPoints.RotateHotPoint.Point;
            Vector2D prevOriginVector = resizeHotPoint - transformedOrigin;
            Vector2D curPrevOriginVector = cursorPosition - transformedOrigin;
            var angleBetweenVector = curPrevOriginVector.GetAngle(prevOriginVector);
            var curObjectRotationAngle = EditableShape.Angle * Math.PI / 180;
            var rotateOrigin = EditableShape.Location + new Vector2D(origOrigin.X, origOrigin.Y).Rotate(curObjectRotationAngle);
            var objectLocation = EditableShape.Location;

            var t = new AffineTransform();


            // Snaps the resulting total angle to multiples of 45 degrees within 5 degrees. Current
            // 0° with delta 43°: the remainder 43 is at least 40, so delta becomes 45. Delta 3°
            // becomes 0. Because C# % keeps the sign, a total of -3 gives remainder -3, and the
            // delta gains 3.
            if (m_reverseAnglesAdjustment)
            {
                double angle = ((angleBetweenVector + curObjectRotationAngle) * 180 / Math.PI) % 45;

                angleBetweenVector = angleBetweenVector * 180 / Math.PI;

                if (angle >= 0)
                {
                    if (angle <= 5)
                    {
                        angleBetweenVector -= angle;
                    }
                    else if (angle >= 40)
                    {
                        angleBetweenVector = angleBetweenVector - angle + 45;
                    }
                }
                else
                {
                    if (Math.Abs(angle) <= 5)
                    {
                        angleBetweenVector += Math.Abs(angle);
                    }
                    else if (Math.Abs(angle) >= 40)
                    {
                        angleBetweenVector = angleBetweenVector + Math.Abs(angle) - 45;
                    }
                }

                angleBetweenVector = angleBetweenVector * Math.PI / 180;
            }

            t = new AffineTransform();
            t.Rotate(angleBetweenVector, rotateOrigin.X, rotateOrigin.Y);
            // Location is turned about the pivot and the angle increases by the same amount; the
            // angle is then wrapped into the range -360 to 360, so 370 becomes 10.
            EditableShape.Location = t.Transform(objectLocation);
            EditableShape.Angle += angleBetweenVector * 180 / Math.PI;

            if (EditableShape.Angle > 360)
            {
                EditableShape.Angle -= 360;
            }

            if (EditableShape.Angle < -360)
            {
                EditableShape.Angle += 360;
            }

            UpdateTransformation();
        }

        /// <summary>
        /// In Free mode only: rebuilds the shape from its faces and selects the current hot point's
        /// face again, which also refreshes the dimensions; it assumes the current hot point has a
        /// Tag.
        /// </summary>
        protected void UpdateTransformation()
        {
            if (TransformType == TransformTypes.Free)
            {
                EditableShape.CopyFacesToShape();
                if (HotPoints.Current != null)
                {
                    SelectFaceFor((int) HotPoints.Current.Tag);
                }

                ActualizeModifiedObjectShape();
            }
        }


        /// <summary>
        /// Shift with a corner handle keeps the width-to-thickness ratio.
        /// </summary>
        protected virtual bool EnableProportionalResizing => ToolEventArgs.Shift && HotPoints.Current.IsCorner();

        /// <summary>
        /// Resizes from the vector between the dragged hot point and the cursor, taken into local
        /// axes, so X changes width and Y changes thickness whatever the angle. Left and Top edges
        /// shrink as the cursor moves in +X or +Y, and Location moves to keep the opposite edge
        /// fixed. Every size is clamped to its limits.
        /// </summary>
        private void ResizeObject(bool correctNewSize = true)
        {
            var activeHotPoint = HotPoints.Current;
            Vector2D newObjectSize = EditableShape.Matrix.CreateInverse().Transform(ToolEventArgs.CursorPosition - activeHotPoint.Point); //Size change during drag

            if (EnableProportionalResizing)
            {
                HotPoints.UpdateHotPoints();
                var widthThicknessRatio = EditableShape.Width / EditableShape.Thickness;

                // For a proportional drag, the side of the centre-to-corner line the cursor is on
                // picks which axis leads; the two anti-diagonal corners flip the sign. With width
                // 600 and thickness 300 (ratio 2), leading X by 60 gives Y 30, or -30 for
                // Left|Bottom and Top|Right.
                int b1 = new Line2D(EditableShape.Matrix.Transform(ShapeCenter), activeHotPoint.Point).RelativeCCW(ToolEventArgs.CursorPosition);
                if (activeHotPoint.Type == (HotPointTypes.Left | HotPointTypes.Bottom) || activeHotPoint.Type == (HotPointTypes.Top | HotPointTypes.Right))
                {
                    b1 *= -1;
                }

                Vector2D moveVector = default(Vector2D);
                if (b1 == 1 || b1 == 0)
                {
                    moveVector.X = newObjectSize.X;
                    if (activeHotPoint.Type == (HotPointTypes.Left | HotPointTypes.Bottom) || activeHotPoint.Type == (HotPointTypes.Top | HotPointTypes.Right))
                    {
                        moveVector.Y = -newObjectSize.X / widthThicknessRatio;
                    }
                    else
                    {
                        moveVector.Y = newObjectSize.X / widthThicknessRatio;
                    }
                }
                else if (b1 == -1)
                {
                    moveVector.Y = newObjectSize.Y;
                    if (activeHotPoint.Type == (HotPointTypes.Left | HotPointTypes.Bottom) || activeHotPoint.Type == (HotPointTypes.Top | HotPointTypes.Right))
                    {
                        moveVector.X = -newObjectSize.Y * widthThicknessRatio;
                    }
                    else
                    {
                        moveVector.X = newObjectSize.Y * widthThicknessRatio;
                    }
                }
                else
                {
                    moveVector.X = newObjectSize.X;
                    moveVector.Y = newObjectSize.Y;
                }

                newObjectSize = moveVector;
            }

            // When the angle is a multiple of 90 degrees, a pure edge handle changes only its own
            // axis: Left/Right ignore the Y part and Top/Bottom ignore the X part.
            if (correctNewSize && Math.Abs(EditableShape.Angle % 90 - 0) < 1e-5)
            {
                if (activeHotPoint.Type == HotPointTypes.Left || activeHotPoint.Type == HotPointTypes.Right)
                {
                    newObjectSize.Y = 0;
                }
                else if (activeHotPoint.Type == HotPointTypes.Top || activeHotPoint.Type == HotPointTypes.Bottom)
                {
                    newObjectSize.X = 0;
                }
            }

            var widthDelta = newObjectSize.X;
            var thicknessDelta = newObjectSize.Y;

            if ((activeHotPoint.Type & HotPointTypes.Left) == HotPointTypes.Left)
            {
                var originalWidth = EditableShape.Width;
                var minWidth = MinWidth;
                var maxWidth = MaxWidth;
                var newWidth = EditableShape.Width - widthDelta;
                if (newWidth < minWidth)
                {
                    newWidth = minWidth;
                }
                else if (newWidth > maxWidth)
                {
                    newWidth = maxWidth;
                }
                EditableShape.Width = newWidth;

                // The change actually applied is taken again after clamping, and Location moves by
                // it, turned by the angle, so the right edge stays put. Width 600 dragged by +50
                // becomes 550 and Location X gains 50. With MinWidth 10, a drag of +595 clamps to
                // 10 and Location moves 590.
                widthDelta = originalWidth - EditableShape.Width;

                Point2D newPoint = EditableShape.Location;
                newPoint.X += widthDelta;
                Vector2D newMove = new Vector2D(EditableShape.Location, newPoint);
                if (!Double.IsNaN(EditableShape.Angle))
                {
                    newMove = newMove.Rotate(EditableShape.Angle * Math.PI / 180);
                }
                EditableShape.Location += newMove;
            }

            if ((activeHotPoint.Type & HotPointTypes.Right) == HotPointTypes.Right)
            {
                var minWidth = MinWidth;
                var maxWidth = MaxWidth;
                var newWidth = EditableShape.Width + widthDelta;
                if (newWidth < minWidth)
                {
                    newWidth = minWidth;
                }
                else if (newWidth > maxWidth)
                {
                    newWidth = maxWidth;
                }

                EditableShape.Width = newWidth;
            }

            if ((activeHotPoint.Type & HotPointTypes.Top) == HotPointTypes.Top)
            {
                var originalThickness = EditableShape.Thickness;
                var minThickness = MinThickness;
                var maxThickness = MaxThickness;
                var newThickness = EditableShape.Thickness - thicknessDelta;
                if (newThickness < minThickness)
                {
                    newThickness = minThickness;
                }
                else if (newThickness > maxThickness)
                {
                    newThickness = maxThickness;
                }
                EditableShape.Thickness = newThickness;

                // Same scheme on the thickness axis: the applied change moves Location along the
                // turned Y axis so the bottom edge stays fixed.
                thicknessDelta = originalThickness - EditableShape.Thickness;

                Point2D newPoint = EditableShape.Location;
                newPoint.Y += thicknessDelta;
                Vector2D newMove = new Vector2D(EditableShape.Location, newPoint);
                if (!Double.IsNaN(EditableShape.Angle))
                {
                    newMove = newMove.Rotate(EditableShape.Angle * Math.PI / 180);
                }
                EditableShape.Location += newMove;
            }

            if ((activeHotPoint.Type & HotPointTypes.Bottom) == HotPointTypes.Bottom)
            {
                var minThickness = MinThickness;
                var maxThickness = MaxThickness;
                var newThickness = EditableShape.Thickness + thicknessDelta;
                if (newThickness < minThickness)
                {
                    newThickness = minThickness;
                }
                else if (newThickness > maxThickness)
                {
                    newThickness = maxThickness;
                }
                EditableShape.Thickness = newThickness;
            }

            CalculateAvailabilityMoves();
        }

        /// <summary>
        /// Moves the current hot point's face point (vertex, control point or arc centre, chosen by
        /// hp.State) by a local-space delta, then rebases the faces to the origin, rebuilds the
        /// shape and selects the face again.
        /// </summary>
        private void ResizeObjectFree()
        {
            Vector2D delta;
            // During a nudge or a MoveAlongEdge step the delta is the cursor step; in a normal
            // drag it is the whole vector from the hot point to the cursor, because the shape was
            // restored from the snapshot.
            if (m_needFixCorrectPoint)
            {
                delta = EditableShape.Matrix.Inverse.Transform(ToolEventArgs.MoveDirection);
            }
            else
            {
                delta = EditableShape.Matrix.Inverse.Transform(new Vector2D(HotPoints.Current.Point, ToolEventArgs.CursorPosition));
            }

            var hp = HotPoints.Current;
            EditableShape.MoveFaceStartPoint((int) hp.Tag, hp.State, delta);
            ConvertFreePointsToStandardView();
            EditableShape.CopyFacesToShape();
            SelectFaceFor((int) HotPoints.Current.Tag);
        }

        private void ResizeObjectByMove()
        {
            if (!EnableMove)
            {
                return;
            }

            CalculateObjectLocationWhileMoving();

            UpdateTransformation();
        }

        /// <summary>
        /// The cursor step is turned by minus the angle between the shape's OrtX and the global X
        /// axis, so that EnableChangeLocationX and EnableChangeLocationY lock the object's own axes
        /// before the step is added to Location.
        /// </summary>
        protected virtual void CalculateObjectLocationWhileMoving()
        {
            var moveVector = ToolEventArgs.MoveDirection;
            double angle = -EditableShape.OrtX.GetAngle(Vector2D.OrtX);
            moveVector = moveVector.Rotate(angle);

            if (!EnableChangeLocationX)
            {
                moveVector.X = 0;
            }

            if (!EnableChangeLocationY)
            {
                moveVector.Y = 0;
            }

            EditableShape.Location += moveVector;
        }

        public virtual AbstractConnector GetOriginalConnector()
        {
            return null;
        }

        public virtual Rectangle2D GetModifiedObjectBounds() => EditableShape.ShapeOnPlane.GetBounds();

        /// <summary>
        /// Gives the shape in view coordinates for collision tests. In Free mode the faces are
        /// appended as one connected path and closed, so an open chain still encloses an area; a
        /// mode that is neither type gives an empty Area.
        /// </summary>
        protected Area GetModifiedObjectShape()
        {
            if (TransformType == TransformTypes.Standard)
            {
                return ModifiedObjectShape;
            }

            if (TransformType == TransformTypes.Free)
            {
                var path = new GeneralPath();
                foreach (var face in EditableShape.Faces)
                {
                    path.Append(face.Shape, true);
                }

                path.ClosePath();
                path.Transform(EditableShape.Matrix);

                return new Area(path);
            }

            return new Area();
        }


        public override bool SnapWithoutCapture => false;

        protected HotPointsManager HotPoints => hotPointsManager;

        /// <summary>
        /// True when the cursor is inside the working shape; a missing shape counts as outside.
        /// </summary>
        protected virtual bool ObjectCheckZone
        {
            get
            {
                var shape = WorkingObjectShape;
                if (shape == null)
                {
                    return false;
                }

                return shape.Contains(OriginalCursorPosition);
            }
        }

        public virtual bool AlwaysShowToolPanel => false;

        protected bool ReverseAnglesAdjustment
        {
            get => m_reverseAnglesAdjustment;
            set => m_reverseAnglesAdjustment = value;
        }

        /// <summary>
        /// The local rotation pivot: the centre of the Width × Thickness rectangle in Standard
        /// mode, for example (300,150) for 600×300, or the centre of the flattened original shape's
        /// bounds in Free mode; any other mode gives NaN.
        /// </summary>
        protected Point2D ShapeCenter
        {
            get
            {
                var center = Point2D.NaN;
                if (TransformType == TransformTypes.Standard)
                {
                    center = new Point2D(EditableShape.Width / 2, EditableShape.Thickness / 2);
                }
                else if (TransformType == TransformTypes.Free)
                {
                    var gp = new GeneralPath();
                    var path = EditableShape.OriginalShape.GetPathIterator(null, 1);
                    gp.Append(path, true);
                    center = ((RectangularShape) gp.GetBounds()).Center;
                }

                return center;
            }
        }

        public Point2D StartPoint { get; set; }

        public TransformObjectToolBar ToolPanel => CommonForms.TransformObjectToolBar;

        public override ToolModes Mode => ToolModes.ComplicatedEdit;


        /// <summary>
        /// A new transformed area on every read, or null when there is no editable shape or it has
        /// no Shape.
        /// </summary>
        public Area ModifiedObjectShape
        {
            get
            {
                var area = EditableShape?.Shape;
                if (area == null)
                {
                    return null;
                }

                return area.CreateTransformedArea(EditableShape.Matrix);
            }
        }

        public TransformTypes TransformType => transformType;

        protected LightConstruction EditableShape
        {
            get => modifiedObjectShape;
            set => modifiedObjectShape = value;
        }

        /// <summary>
        /// The last accepted state of the edited shape; drag handlers restore EditableShape from it
        /// before each attempt and copy EditableShape into it when a step is accepted.
        /// </summary>
        private LightConstruction InterveningObject { get; set; }

        /// <summary>
        /// Its runtime type tells what a press grabbed: HotPoint for a handle, Point2D (NaN) for a
        /// move, SimpleDimension for a clicked dimension, null when idle.
        /// </summary>
        protected object ActiveZone { get; set; }

        protected object OriginalObject { get; set; }

        public virtual bool EnableResize => true;

        public virtual bool EnableResizeWidth => true;

        public virtual bool EnableResizeHeight => true;

        public virtual bool EnableRotate => true;

        public virtual bool EnableChangeLocationX => true;

        public virtual bool EnableChangeLocationY => true;

        protected virtual bool EnableMove => true;

        protected virtual bool EnableFreeTransformation => false;

        /// <summary>
        /// Mode switching is offered only while no face is an arc.
        /// </summary>
        protected virtual bool EnableSwitchMode
        {
            get
            {
                if (EditableShape == null)
                {
                    return false;
                }

                return EditableShape.Faces.All(f => !(f.Shape is Arc2D));
            }
        }

        protected virtual bool EnableDrawDistances => (TransformType == TransformTypes.Standard);

        protected virtual bool EnableDrawStandardDimensions => EnableDrawDistances;

        public override bool AbleToUndoRedo => true;

        protected virtual LineThickness TransformedObjectLineThickness => LineThickness.Thick;

        /// <summary>
        /// Called when a drag step broke the rules. The step is split into the part along the
        /// shape's OrtX, scaled by OrtX, and the rest, and each part is bisected on its own, so the
        /// object can slide along an obstacle that blocks only one direction. A step (10,10) with
        /// OrtX (1,0) is tried as (10,0) and then (0,10). Free-mode arc faces are bisected as a
        /// whole.
        /// </summary>
        protected virtual void MoveAlongEdge()
        {
            m_needFixCorrectPoint = true;

            EditableShape.CopyFrom(InterveningObject);

            if (TransformType == TransformTypes.Free && EditableShape.Faces[(int) HotPoints.Current.Tag].Shape is Arc2D)
            {
                CalculateAvailabilityMovesConsideringCollisions();
                m_needFixCorrectPoint = false;
                return;
            }

            var orig = ToolEventArgs.CursorPosition;
            var moveDirection = ToolEventArgs.MoveDirection;

            var cos = Math.Cos(-moveDirection.GetAngle(EditableShape.OrtX)) * moveDirection.Length();
            var moveVectorWithoutRotation = ToolEventArgs.PrevCursorPosition + EditableShape.OrtX * cos;
            Manager.SetCursorPosition(moveVectorWithoutRotation);
            CalculateAvailabilityMovesConsideringCollisions();

            var moveBackVector = orig - moveVectorWithoutRotation;
            Manager.SetCursorPosition(ToolEventArgs.PrevCursorPosition + moveBackVector);
            CalculateAvailabilityMovesConsideringCollisions();

            m_needFixCorrectPoint = false;
        }

        /// <summary>
        /// Bisects between the previous and current cursor positions. Each valid midpoint is
        /// committed and becomes the new start; each invalid one becomes the new target and the
        /// shape is restored. It stops once MoveDirection is 0.1 or shorter. From 0 toward 8 with a
        /// wall at 5: 4 passes, 6 fails, 5 is tried next, and so on.
        /// </summary>
        private void CalculateAvailabilityMovesConsideringCollisions()
        {
            // A move that already starts from an invalid state is not searched.
            if (ActiveZone is Point2D && !CheckCorrect())
            {
                return;
            }

            var movementLeft = 1000.0;
            bool success = false;
            var resultCursorPosition = ToolEventArgs.CursorPosition;

            LightConstruction resultLightConstruction = new LightConstruction();
            resultLightConstruction.CopyFrom(EditableShape);

            while (movementLeft > 0.1)
            {
                var middlePoint = new Point2D((ToolEventArgs.PrevCursorPosition.X + ToolEventArgs.CursorPosition.X) / 2, (ToolEventArgs.PrevCursorPosition.Y + ToolEventArgs.CursorPosition.Y) / 2);
                Manager.SetCursorPosition(middlePoint);
                ApplyActualTransform();


                if (CheckCorrect())
                {
                    Manager.SetPrevCursorPosition(middlePoint);
                    Manager.SetCursorPosition(resultCursorPosition);
                    InterveningObject.CopyFrom(EditableShape);
                    success = true;
                    resultLightConstruction.CopyFrom(EditableShape);
                }
                else
                {
                    EditableShape.CopyFrom(InterveningObject);
                    resultCursorPosition = ToolEventArgs.CursorPosition;
                    success = false;
                }

                movementLeft = ToolEventArgs.MoveDirection.Length();
            }

            // If the last midpoint failed, the last valid state is restored to both copies, or the
            // starting state if none passed.
            if (!success)
            {
                EditableShape.CopyFrom(resultLightConstruction);
                InterveningObject.CopyFrom(resultLightConstruction);
            }
        }

        /// <summary>
        /// Without free transformation the whole shape is flattened, with numParts + 1 passed to
        /// Linearizer, and its faces are replaced. With free transformation only the selected faces
        /// are flattened, and a NaN part length chooses the count form.
        /// </summary>
        public virtual void LinearizeCurrentSegment(int numParts)
        {
            if (!EnableFreeTransformation)
            {
                var linearizedShape = Linearizer.Make(numParts + 1, EditableShape.Shape);
                LinearizeFace(new GeneralPath(linearizedShape));
                StoreState(FrameworkStrings.TRANSFORM_TOOL_SEGMENT_CURRENT_FACE);
            }
            else
            {
                LinearizeSelectedFaces(numParts, double.NaN);
            }
        }

        /// <summary>
        /// Same as the overload above but by part length; -1 fills the unused count.
        /// </summary>
        public virtual void LinearizeCurrentSegment(double partLength)
        {
            if (!EnableFreeTransformation)
            {
                var linearizedShape = Linearizer.Make(partLength, EditableShape.Shape);
                LinearizeFace(new GeneralPath(linearizedShape));
                StoreState(FrameworkStrings.TRANSFORM_TOOL_SEGMENT_CURRENT_FACE);
            }
            else
            {
                LinearizeSelectedFaces(-1, partLength);
            }
        }


        /// <summary>
        /// Sorts the selected face indices into runs of consecutive indices, flattens each run as
        /// one path, and shifts later runs by the number of faces each earlier run added. Selected
        /// 0,1,4,5,6 give runs [0,1] and [4,5,6]; if [0,1] becomes 5 faces, the next run shifts by
        /// 3.
        /// </summary>
        private void LinearizeSelectedFaces(int numParts, double partLength)
        {
            if (EditableShape.SelectedCount == 0)
            {
                return;
            }

            List<int> facesIndexes = new List<int>(EditableShape.SelectedCount);
            for (int i = 0; i < EditableShape.SelectedCount; i++)
            {
                LightFace face = EditableShape.SelectedFaces[i];
                facesIndexes.Add(LightConstruction.GetSelectedFaceIndex(face, EditableShape.Faces));
            }

            facesIndexes.Sort();

            var lineSegments = new ArrayList();

            int prev = -1;
            var segment = new List<int>();
            foreach (int i in facesIndexes)
            {
                if (i == prev + 1)
                {
                    segment.Add(i);
                    prev = i;
                }
                else
                {
                    if (segment.Count > 0)
                    {
                        lineSegments.Add(segment);
                    }

                    segment = new List<int>() { i };
                    prev = i;
                }
            }

            if (segment.Count > 0 && !lineSegments.Contains(segment))
            {
                lineSegments.Add(segment);
            }

            //check possible closed line between first and last
            if (lineSegments.Count > 1)
            {
                var firstSegment = (List<int>) lineSegments[0];
                var lastSegment = (List<int>) lineSegments[lineSegments.Count - 1];

                if (firstSegment.Count > 0 && lastSegment.Count > 0)
                {
                    var firstFace = EditableShape.Faces[firstSegment[0]];
                    var lastFace = EditableShape.Faces[lastSegment[lastSegment.Count - 1]];

                    if (firstFace.StartPoint.DistanceSqr(lastFace.EndPoint) < 3)
                    {
                        for (var i = 0; i < lastSegment.Count; i++)
                        {
                            var f = EditableShape.Faces[EditableShape.Count - 1];
                            EditableShape.Faces.RemoveAt(EditableShape.Count - 1);
                            EditableShape.Faces.Insert(0, f);
                        }

                        while (lastSegment.Count > 0)
                        {
                            firstSegment.Insert(0, 0);
                            lastSegment.RemoveAt(lastSegment.Count - 1);
                            for (var i = 1; i < firstSegment.Count; i++)
                            {
                                firstSegment[i]++;
                            }
                        }

                        lineSegments.RemoveAt(lineSegments.Count - 1);
                    }
                }
            }

            for (var index = 0; index < lineSegments.Count; index++)
            {
                var lineSegment = (List<int>) lineSegments[index];
                var initialCount = EditableShape.Faces.Count;
                LinearizeFaces(lineSegment, numParts, partLength);
                var newCount = EditableShape.Faces.Count - initialCount;
                for (var i = index + 1; i < lineSegments.Count; i++)
                {
                    var nextSegment = (List<int>) lineSegments[i];
                    for (var index1 = 0; index1 < nextSegment.Count; index1++)
                    {
                        var indexPlusCount = nextSegment[index1] + newCount;
                        nextSegment[index1] = indexPlusCount;
                    }
                }
            }

            UpdateTransformation();
            StoreState(FrameworkStrings.TRANSFORM_TOOL_SEGMENT_GROUP_OF_FACES);
        }

        /// <summary>
        /// Joins the run into one path, flattens it, removes the run's faces at its first index,
        /// and inserts one line face per pair of consecutive output points, so N points give N-1
        /// faces. Then the snapshot and hot points are rebuilt and the first new face is selected.
        /// </summary>
        private void LinearizeFaces(IList<int> faces, int numParts, double partLength)
        {
            if (faces.Count == 0)
            {
                return;
            }

            GeneralPath linearizedFaces = new GeneralPath();
            for (int index = 0; index < faces.Count; index++)
            {
                linearizedFaces.Append(EditableShape.Faces[faces[index]].Shape, true);
            }

            var linearizedShape = double.IsNaN(partLength) ? Linearizer.Make(numParts + 1, linearizedFaces) : Linearizer.Make(partLength, linearizedFaces);
            int position = faces[0];
            for (int index = 0; index < faces.Count; index++)
            {
                // The faces after position shift left after each removal, so removing at the same
                // index faces.Count times takes the whole run.
                EditableShape.Faces.RemoveAt(position);
            }

            var newFaces = new LightFaceCollection();
            for (var i = 0; i < linearizedShape.Count - 1; i++)
            {
                var startPoint = linearizedShape[i];
                var endPoint = linearizedShape[i + 1];
                var f = new LightFace(startPoint, endPoint);
                newFaces.Add(f);
            }

            // Inserting backwards at one fixed index leaves the new faces in forward order.
            for (int index = newFaces.Count - 1; index >= 0; index--)
            {
                EditableShape.Faces.Insert(position, newFaces[index]);
            }

            InterveningObject.CopyFrom(EditableShape);

            HotPoints.CreateHotPoints();
            if (HotPoints.HotPoints.Count > 0)
            {
                HotPoints.SetCurrent(0);
            }

            EditableShape.CopyFacesToShape();

            EditableShape.SelectedFaces.Clear();
            SelectFace(EditableShape.Faces[position]);
            View.Invalidate();
            View.PerformModifyingObjectEvent();
        }

        /// <summary>
        /// Moves the flattened path so its bounds start at the origin. If it encloses no area, a
        /// warning is shown and the shape is left as it was; otherwise the shape and all faces are
        /// replaced with line faces marked CanJoin false and IsModified true.
        /// </summary>
        private void LinearizeFace(GeneralPath path)
        {
            var bounds = path.GetBounds();
            path.Transform(AffineTransform.GetTranslateInstance(-bounds.MinX, -bounds.MinY));
            if (new Area(path).IsEmpty())
            {
                PritezaMessageBox.Show(FrameworkStrings.CANT_LINEARIZE_SHAPE, PritezaMessageBoxTypes.Warning);
                return;
            }
            EditableShape.Shape.Set(path);
            EditableShape.Faces.Clear();
            foreach (var line in ShapeTools.CreateLinesFromShape(path))
            {
                EditableShape.Faces.Add(new LightFace(line) { CanJoin = false, IsModified = true });
            }

            InterveningObject.CopyFrom(EditableShape);

            HotPoints.CreateHotPoints();
            HotPoints.SetCurrent(0);
        }

        /// <summary>
        /// Replaces every selected face that is not a line with a line between its end points, at
        /// the same index in Faces and SelectedFaces. The hot point selected at the end is the last
        /// converted index, or the first selected face if none changed.
        /// </summary>
        public virtual void ConvertToLine()
        {
            int facesIndex = EditableShape.SelectedCount > 0 ? EditableShape.Faces.SearchFaceIndex(EditableShape.SelectedFaces[0]) : -1;
            for (int i = 0; i < EditableShape.SelectedCount; i++)
            {
                LightFace face = EditableShape.SelectedFaces[i];
                int index = EditableShape.Faces.SearchFaceIndex(face);
                if (index != -1 && !(face.Shape is Line2D))
                {
                    ChangeTypeToLine(face, index, i);
                    facesIndex = index;
                }
            }
            ConvertCurvesToLines();
            if (facesIndex != -1)
            {
                HotPoints.SetSelectedHotPoint(facesIndex);
            }
            View.Invalidate();
            StoreState(FrameworkStrings.TRANSFORM_TOOL_CONVERT_TO_LINE);
        }

        private void ChangeTypeToLine(LightFace face, int facesIndex, int selectedIndex)
        {
            LightFace line = new LightFace(new Line2D(face.StartPoint, face.EndPoint));
            EditableShape.Faces.RemoveAt(facesIndex);
            EditableShape.Faces.Insert(facesIndex, line);
            EditableShape.SelectedFaces.RemoveAt(selectedIndex);
            EditableShape.SelectedFaces.Insert(selectedIndex, line);
            EditableShape.CopyFacesToShape();
        }

        /// <summary>
        /// Same pattern as ConvertToLine; a new quadratic curve puts its control point on the
        /// chord's midpoint, so it starts out straight.
        /// </summary>
        public virtual void ConvertToQuad()
        {
            int facesIndex = EditableShape.SelectedCount > 0 ? EditableShape.Faces.SearchFaceIndex(EditableShape.SelectedFaces[0]) : -1;
            for (int i = 0; i < EditableShape.SelectedCount; i++)
            {
                LightFace face = EditableShape.SelectedFaces[i];
                int index = EditableShape.Faces.SearchFaceIndex(face);
                if (index != -1 && !(face.Shape is QuadCurve2D))
                {
                    ChangeTypeToQuad(face, index, i);
                    facesIndex = index;
                }
            }
            ConvertCurvesToLines();
            if (facesIndex != -1)
            {
                HotPoints.SetSelectedHotPoint(facesIndex);
            }
            View.Invalidate();
            StoreState(FrameworkStrings.TRANSFORM_TOOL_CONVERT_TO_QUAD);
        }

        private void ChangeTypeToQuad(LightFace face, int facesIndex, int selectedIndex)
        {
            var point1 = face.StartPoint;
            var point2 = face.EndPoint;
            var middlePoint = new Point2D((point1.X + point2.X) / 2.0, (point1.Y + point2.Y) / 2.0);
            LightFace quad = new LightFace(new QuadCurve2D(point1.X, point1.Y, middlePoint.X, middlePoint.Y, point2.X, point2.Y));
            EditableShape.Faces.RemoveAt(facesIndex);
            EditableShape.Faces.Insert(facesIndex, quad);
            EditableShape.SelectedFaces.RemoveAt(selectedIndex);
            EditableShape.SelectedFaces.Insert(selectedIndex, quad);
            EditableShape.CopyFacesToShape();
        }

        public virtual void ConvertToArc()
        {
            int facesIndex = EditableShape.SelectedCount > 0 ? EditableShape.Faces.SearchFaceIndex(EditableShape.SelectedFaces[0]) : -1;
            for (int i = 0; i < EditableShape.SelectedCount; i++)
            {
                LightFace face = EditableShape.SelectedFaces[i];
                int index = EditableShape.Faces.SearchFaceIndex(face);
                if (index != -1 && !(face.Shape is Arc2D))
                {
                    ChangeTypeToArc(face, index, i);
                    facesIndex = index;
                }
            }
            ConvertCurvesToLines();
            if (facesIndex != -1)
            {
                HotPoints.SetSelectedHotPoint(facesIndex);
            }
            View.Invalidate();
            StoreState(FrameworkStrings.TRANSFORM_TOOL_CONVERT_TO_ARC);
        }

        /// <summary>
        /// Builds a clockwise and a counter-clockwise candidate and keeps the one with the smaller
        /// extent; on a tie the counter-clockwise arc is kept.
        /// </summary>
        private void ChangeTypeToArc(LightFace face, int facesIndex, int selectedIndex)
        {
            Arc2D clockwiseArc = GetArc(face, facesIndex, true);
            Arc2D counterClockwiseArc = GetArc(face, facesIndex, false);
            LightFace arc = new LightFace(counterClockwiseArc.Extent > clockwiseArc.Extent ? clockwiseArc : counterClockwiseArc);
            EditableShape.Faces.RemoveAt(facesIndex);
            EditableShape.Faces.Insert(facesIndex, arc);
            EditableShape.SelectedFaces.RemoveAt(selectedIndex);
            EditableShape.SelectedFaces.Insert(selectedIndex, arc);
            EditableShape.CopyFacesToShape();
        }

        /// <summary>
        /// The third point comes from the previous face for a clockwise arc or from the next face
        /// otherwise. If the three points enclose almost no area (below 0.01), the other snap point
        /// is tried, and then the start point plus the chord's normal vector, so the arc is never
        /// built from three collinear points.
        /// </summary>
        private Arc2D GetArc(LightFace face, int facesIndex, bool clockwise)
        {
            var startPoint = face.StartPoint;
            var endPoint = face.EndPoint;
            var nearestFace = clockwise ? EditableShape.Faces.GetPrevFace(facesIndex) : EditableShape.Faces.GetNextFace(face);
            var supportPoint = nearestFace.GetSnapPoint(!clockwise);
            if (RingTools.AreaBy3Points(startPoint, endPoint, supportPoint) < 0.01)
            {
                supportPoint = nearestFace.GetSnapPoint(true);
                if (RingTools.AreaBy3Points(startPoint, endPoint, supportPoint) < 0.01)
                {
                    var ortX = (endPoint - startPoint).Normal();
                    supportPoint = startPoint + ortX;
                }
            }

            return Arc2D.ConstructArcBy2Points(startPoint, endPoint, supportPoint, !clockwise);
        }

        /// <summary>
        /// Refresh after a face-type change: rebases the faces to the origin, commits the snapshot,
        /// rebuilds the shape and hot points, notifies the view and rebuilds the dimensions.
        /// </summary>
        private void ConvertCurvesToLines()
        {
            ConvertFreePointsToStandardView();
            InterveningObject.CopyFrom(EditableShape);
            EditableShape.CopyFacesToShape();
            HotPoints.CreateHotPoints();
            View.PerformModifyingObjectEvent();
            ActualizeModifiedObjectShape();
        }

        /// <summary>
        /// Splits the current face in two at its midpoint. It does nothing for control-point or
        /// arc-centre handles or for faces that are not lines, and then selects the face at the old
        /// index (the first half), or face 0 if that index no longer exists.
        /// </summary>
        public virtual void Insert()
        {
            var hotPoint = HotPoints.Current;
            if (hotPoint.State == HotPointStates.ControlPoint || hotPoint.State == HotPointStates.ArcCenter)
            {
                return;
            }

            int faceIndex = (int) hotPoint.Tag;
            if (!(EditableShape.Faces[faceIndex].Shape is Line2D))
            {
                return;
            }

            DivideFace(hotPoint, Point2D.NaN, true);
            EditableShape.SelectedFaces.Clear();
            if (EditableShape.Faces.Count > faceIndex)
            {
                SelectFace(EditableShape.Faces[faceIndex]);
            }
            else if (EditableShape.Faces.Count > 0)
            {
                SelectFace(EditableShape.Faces[0]);
            }

            View.PerformModifyingObjectEvent();
            StoreState(FrameworkStrings.TRANSFORM_TOOL_INSERT_FACE);
        }

        /// <summary>
        /// The original face becomes the first half and a new face with the second half is inserted
        /// after it. The previous face of the new face, which is the original one, gets its end set
        /// to the new face's start so the chain joins exactly. The hot point of the new face
        /// becomes current.
        /// </summary>
        private void DivideFace(HotPoint hotPoint, Point2D point, bool joinable)
        {
            var faceIndex = (int) hotPoint.Tag;
            EditableShape.Faces[faceIndex].CanJoin = joinable;
            LightFace newFace = new LightFace(DivideShape(EditableShape.Faces[faceIndex].Shape, point)) { CanJoin = joinable };
            EditableShape.Faces[faceIndex].IsModified = true;
            EditableShape.Faces.Insert(faceIndex + 1, newFace);
            EditableShape.Faces.GetPrevFace(newFace).EndPoint = newFace.StartPoint;
            InterveningObject.CopyFrom(EditableShape);
            HotPoints.CreateHotPoints();
            var newFaceSEgment = EditableShape.Faces.IndexOf(newFace);
            foreach (var hp in HotPoints.HotPoints)
            {
                if ((int) hp.Tag == newFaceSEgment)
                {
                    HotPoints.SetCurrent(hp);
                    break;
                }
            }
            EditableShape.CopyFacesToShape();
        }

        /// <summary>
        /// Only lines can be split; any other shape throws NotImplementedException.
        /// </summary>
        public static Shape DivideShape(Shape shape, Point2D p)
        {
            Line2D line = shape as Line2D;
            if (line != null)
            {
                return DivideLine(line, p);
            }
            throw new NotImplementedException("Unknown shape");
        }

        /// <summary>
        /// Shortens the given line in place to its first half and returns the second; a NaN point
        /// splits at the midpoint. (0,0)-(10,0) becomes (0,0)-(5,0) and (5,0)-(10,0) is returned.
        /// </summary>
        public static Line2D DivideLine(Line2D line, Point2D p)
        {
            var startPoint = line.GetP1();
            var endPoint = line.GetP2();
            var slicePoint = p;
            if (slicePoint.IsNaN())
            {
                slicePoint = startPoint + new Vector2D(startPoint, endPoint) / 2;
            }

            line.SetLine(startPoint, slicePoint);
            return new Line2D(slicePoint, endPoint);
        }

        protected virtual int MinPointsNumber => 3;

        /// <summary>
        /// Removes the vertex at the start of the current hot point's face: the previous face's end
        /// moves to this face's end and the face is dropped. With faces AB, BC, CD, DA, deleting at
        /// BC leaves AC, CD, DA. A control-point or arc-centre handle first turns the selected
        /// faces into lines. Deletion is refused once only MinPointsNumber vertices remain, for
        /// example a triangle with the default of 3.
        /// </summary>
        public virtual void Delete()
        {
            var hotPoint = HotPoints.Current;
            if (hotPoint == null)
            {
                return;
            }

            if (hotPoint.State == HotPointStates.ControlPoint || hotPoint.State == HotPointStates.ArcCenter)
            {
                ConvertToLine();
            }

            if (HotPoints.HotPoints.Count(hp => hp.Type == HotPointTypes.Shape && hp.State == HotPointStates.Default) <= MinPointsNumber)
            {
                return;
            }

            var faceIndex = (int) hotPoint.Tag;
            var prevFace = EditableShape.Faces.GetPrevFace(EditableShape.Faces[faceIndex]);
            prevFace.EndPoint = EditableShape.Faces[faceIndex].EndPoint;
            EditableShape.Faces.RemoveAt(faceIndex);
            ConvertFreePointsToStandardView();
            HotPoints.CreateHotPoints();
            // The current hot point becomes the one at the previous face's new index, or the first
            // one if that index is out of range.
            var prevFaceIndex = EditableShape.Faces.IndexOf(prevFace);

            if (HotPoints.HotPoints.Count > prevFaceIndex)
            {
                HotPoints.SetCurrent(HotPoints.HotPoints[prevFaceIndex]);
            }
            else
            {
                HotPoints.SetCurrent(0);
            }

            EditableShape.SelectedFaces.Clear();
            if (EditableShape.Faces.Count > 0)
            {
                SelectFace(EditableShape.Faces[0]);
            }

            EditableShape.CopyFacesToShape();
            InterveningObject.CopyFrom(EditableShape);
            View.PerformModifyingObjectEvent();
            StoreState(FrameworkStrings.TRANSFORM_TOOL_DELETE_FACE);
            // The final OnMouseMove brings hover and cursor up to date with the reduced shape.
            OnMouseMove();
            View.HardInvalidate();
        }

        public virtual bool IsCurrentSegmentValid => EditableShape != null && HotPoints.Current != null && HotPoints.Current.Tag != null && EditableShape.Faces[(int) HotPoints.Current.Tag].Shape is Line2D;

        /// <summary>
        /// The length of the current hot point's face, or NaN when no hot point is current; setting
        /// it applies the difference and refreshes hot points and dimensions.
        /// </summary>
        public virtual double CurrentSegmentLength
        {
            get => HotPoints.Current != null ? EditableShape.Faces[(int) HotPoints.Current.Tag].Length : double.NaN;
            set
            {
                ChangeCurrentSegmentLength(value - CurrentSegmentLength);
                HotPoints.UpdateHotPoints();
                ActualizeModifiedObjectShape();
            }
        }

        /// <summary>
        /// The setter reads the getter first, which sets m_reversedRotation, and then rotates by
        /// the difference between the current and the requested angle.
        /// </summary>
        public virtual double CurrentSegmentAngle
        {
            get => CalculateCurrentSegmentAngle();
            set => RotateSegment(CurrentSegmentAngle - value);
        }

        /// <summary>
        /// The angle in degrees at the vertex shared with the previous face, measured between the
        /// reversed current direction and the previous face's direction. It is NaN when the
        /// previous face is not a line, and exactly 360 counts as 0. Above 180 it is folded to 360
        /// - angle and m_reversedRotation is set, so 270 is reported as 90.
        /// </summary>
        private double CalculateCurrentSegmentAngle()
        {
            LightFace currentFace = EditableShape.Faces[(int) HotPoints.Current.Tag];
            var currentFaceVector = new StreightLine2D(-currentFace.Direction);
            LightFace nearFace = EditableShape.Faces.GetPrevFace(currentFace);
            if (!(nearFace.Shape is Line2D))
            {
                return double.NaN;
            }
            var nearFaceVector = new StreightLine2D(nearFace.Direction);
            var angle = currentFaceVector.GetAngle(nearFaceVector);
            if (Math.Abs(angle - 360) < 1e-5)
            {
                angle = 0;
            }
            m_reversedRotation = false;
            if (angle > 180)
            {
                angle = 360 - angle;
                m_reversedRotation = true;
            }
            return angle;
        }

        /// <summary>
        /// Turns the current face's vector about its start point and moves the next hot point,
        /// which is this face's end, to the new end; the rotation sign comes from
        /// m_reversedRotation. A face of length 100 along X turned by 90 degrees ends 100 units
        /// away along the Y axis.
        /// </summary>
        protected virtual void RotateSegment(double angle)
        {
            LightFace currentFace = EditableShape.Faces[(int) HotPoints.Current.Tag];
            var dimension = currentFace.Direction * currentFace.Length;
            angle = (m_reversedRotation ? angle : -angle) * Math.PI / 180;
            dimension = dimension.Rotate(angle);
            var newPoint = currentFace.StartPoint + dimension;
            var hotPoint = HotPoints.NextCurrent;
            if (hotPoint == null)
            {
                return;
            }
            ChangeCurrentSegmentDimension(hotPoint, newPoint);
            UpdateTransformation();
            View.Invalidate();
            View.PerformModifyingObjectEvent();
            StoreState(FrameworkStrings.TRANSFORM_TOOL_ROTATE_SEGMENT);
            HotPoints.UpdateHotPoints();
        }

        public virtual Shape CurrentSegmentShape
        {
            get
            {
                HotPoint hp = HotPoints.Current;
                if (hp == null || hp.Tag == null || EditableShape == null)
                {
                    return null;
                }

                return EditableShape.Faces[(int) hp.Tag].Shape;
            }
        }

        /// <summary>
        /// Lengthens a line face by moving its start point (the current hot point) backwards along
        /// its direction, keeping the end fixed. A face (0,0)-(100,0) set to length 120 gives a
        /// difference of 20 and a start at (-20,0). Differences below 1e-5 are ignored.
        /// </summary>
        private void ChangeCurrentSegmentLength(double difference)
        {
            if (Math.Abs(difference - 0) < 1e-5)
            {
                return;
            }

            LightFace currentFace = EditableShape.Faces[(int) HotPoints.Current.Tag];
            if (currentFace.Shape is Line2D)
            {
                var dimension = new Vector2D(currentFace.StartPoint, currentFace.EndPoint);
                dimension.Normalize();
                var cursorPosition = EditableShape.Matrix.Inverse.Transform(HotPoints.Current.Point);
                ChangeCurrentSegmentDimension(HotPoints.Current, cursorPosition - dimension * difference);
            }

            EditableShape.CopyFacesToShape();
            StoreState(FrameworkStrings.TRANSFORM_TOOL_LENGTHEN_CURRENT_SEGMENT);
        }

        /// <summary>
        /// Moves the hot point's face point to place in local coordinates and undoes the move if
        /// CheckCorrect fails, so a rejected edit leaves the faces as they were; the snapshot is
        /// committed either way.
        /// </summary>
        protected void ChangeCurrentSegmentDimension(HotPoint hp, Point2D place)
        {
            var matrix = EditableShape.Matrix;
            Point2D oldPosition = matrix.Inverse.Transform(hp.Point);
            Vector2D move = new Vector2D(oldPosition, place);
            EditableShape.MoveFaceStartPoint((int) hp.Tag, hp.State, move);
            if (!CheckCorrect())
            {
                EditableShape.MoveFaceStartPoint((int) hp.Tag, hp.State, -move);
                place = hp.Point;
                View.PerformModifyingObjectEvent();
            }

            InterveningObject.CopyFrom(EditableShape);
            hp.Update(matrix.Transform(place));
        }


        public override Shape GetActiveDrawingShape()
        {
            return ModifiedObjectShape;
        }

        protected virtual bool DrawLastFace => true;

        public override void Draw(Graphic2D g)
        {
            base.Draw(g);

            if (ModifiedObjectShape == null)
            {
                return;
            }

            if (TransformType == TransformTypes.Standard)
            {
                DrawStandardModifiedObject(g);
            }
            else
            {
                DrawFreeModeObject(g);
            }

            DrawEditorDimensions(g);
        }

        /// <summary>
        /// Draws the Standard-mode frame: the object, golden-ratio guides when that snap mode is
        /// on, the rotate handle, the enabled hot points in translucent white, and then the hovered
        /// hot point (or, if none, the dragged one) in the accent colour. Nothing is drawn without
        /// hot points.
        /// </summary>
        private void DrawStandardModifiedObject(Graphic2D g)
        {
            if (HotPoints.HotPoints.Count == 0)
            {
                return;
            }

            Color transformedObjectColor = g.TransformedObjectColor;
            Color transformedObjectBorderColor = PritezaView.OutputMode ? Color.Black : ColorSchema.ForeColor;
            Pen pen = LineDrawingHelper.Instance.GetPen(TransformedObjectLineThickness, g, transformedObjectBorderColor, false);

            if (transformedObjectColor == Color.Transparent)
            {
                DrawModifiedObject(g, pen, null);
            }
            else
            {
                using (var brush = new SolidBrush(transformedObjectColor))
                {
                    DrawModifiedObject(g, pen, brush);
                }

            }

            if (Get.UIManager.IsSnapModeSupported(ToolSnapModes.ToGoldenRatio))
            {
                DrawGoldenRatioLines(g);
            }

            DrawRotateHotPoint(g);

            using (var hotPointBrush = new SolidBrush(Color.FromArgb(80, Color.White)))
            using (var borderPen = new Pen(transformedObjectBorderColor))
            {
                if (EnableResize)
                {
                    foreach (var hotPoint in HotPoints.HotPoints)
                    {
                        DrawHotPoint(g, hotPoint, borderPen, hotPointBrush);
                    }
                }
            }

            using (var hotPointBrush = new SolidBrush(Color.FromArgb(50, ColorSchema.ActiveControlColor)))
            using (var activePen = new Pen(ColorSchema.ActiveControlColor))
            {
                if (CurrentHighlightObject is HotPoint)
                {
                    DrawHotPoint(g, (HotPoint) CurrentHighlightObject, activePen, hotPointBrush);
                }
                else if (ActiveZone is HotPoint)
                {
                    DrawHotPoint(g, (HotPoint) ActiveZone, activePen, hotPointBrush);
                }
            }

        }

        /// <summary>
        /// Each guide is drawn from P1 along its direction, first extended to 100000 units and then
        /// cut at its first crossing with the bounds of the view's MercenaryArea; without a
        /// crossing the original end point is used.
        /// </summary>
        private void DrawGoldenRatioLines(Graphic2D g)
        {
            if (GoldenRatioLines.Count > 0)
            {
                Rectangle2D contour = ((RectangularShape) View.MercenaryArea).GetBounds();
                foreach (var line in GoldenRatioLines)
                {
                    var previousSmoothingMode = g.Graphics.SmoothingMode;
                    g.Graphics.SmoothingMode = SmoothingMode.HighQuality;
                    var extendedGoldenLine = (Line2D) line.Copy();
                    extendedGoldenLine.SetP2(extendedGoldenLine.GetP1() + extendedGoldenLine.GetVector(true) * 100000);
                    var intersections = contour.GetIntersectionPoints(extendedGoldenLine);
                    extendedGoldenLine.SetP2(intersections.Count > 0 ? intersections[0] : line.GetP2());
                    g.DrawLine(penDashGrayForSnappingLine, extendedGoldenLine);
                    g.Graphics.SmoothingMode = previousSmoothingMode;
                }
            }
        }

        /// <summary>
        /// Edge and corner handles are filled in model space, then outlined as a rounded screen
        /// rectangle whose corners are sorted, so the outline stays pixel-aligned even when the
        /// view flips an axis. Other handles are drawn as their own shape.
        /// </summary>
        private static void DrawHotPoint(Graphic2D g, HotPoint hp, Pen pen, Brush brush)
        {
            if (!hp.Enabled)
            {
                return;
            }

            if ((hp.Type & HotPointTypes.Bottom) == HotPointTypes.Bottom
                || (hp.Type & HotPointTypes.Top) == HotPointTypes.Top
                || (hp.Type & HotPointTypes.Left) == HotPointTypes.Left
                || (hp.Type & HotPointTypes.Right) == HotPointTypes.Right)
            {
                var rect = (Rectangle2D) hp.Area;
                if (brush != null)
                {
                    g.FillRectangle2D(brush, rect.X, rect.Y, rect.Width, rect.Height);
                }

                if (pen != null)
                {
                    var minPoint = g.Transform(new Point2D(rect.MinX, rect.MinY));
                    var maxPoint = g.Transform(new Point2D(rect.MaxX, rect.MaxY));
                    g.Graphics.DrawRectangle(pen,
                        (int) Math.Round(Math.Min(minPoint.X, maxPoint.X)),
                        (int) Math.Round(Math.Min(minPoint.Y, maxPoint.Y)),
                        (int) Math.Round(Math.Abs(minPoint.X - maxPoint.X)),
                        (int) Math.Round(Math.Abs(minPoint.Y - maxPoint.Y)));
                }
            }
            else
            {
                g.DrawShape(hp.Area, Pens.Black, brush);
            }
        }

        /// <summary>
        /// In an inverted coordinate system, a clone is moved down by its thickness, turned 180
        /// degrees, mirrored in X and moved by -thickness, and the bitmap is drawn with that
        /// matrix; otherwise the plain shape matrix is used.
        /// </summary>
        protected AffineTransform GetAppropriateMatrix()
        {
            AffineTransform t = new AffineTransform(EditableShape.Matrix);
            if (View.IsInvertedCoordSystem)
            {
                LightConstruction resImage = EditableShape.Clone();
                resImage.LocationY -= resImage.Thickness;
                resImage.Angle += 180;
                t = resImage.Matrix;
                t.Scale(-1, 1);
                t.Translate(0, -resImage.Thickness);
            }
            return t;
        }

        /// <summary>
        /// The outline drawn over the object joins hot points 4, 5, 6 and 7, the same four that
        /// GetHotPointDirection handles as corners, so at least eight hot points must exist.
        /// </summary>
        protected virtual void DrawModifiedObject(Graphic2D g, Pen pen, Brush brush)
        {
            if (EditableShape.Bitmap != null)
            {
                AffineTransform t = GetAppropriateMatrix();
                g.DrawImage(EditableShape.Bitmap, EditableShape.BitmapBounds, t, EditableShape.BitmapTransparency);
            }
            else
            {
                g.DrawShape(ModifiedObjectShape, pen, brush);
            }

            using (var pen1 = new Pen(pen?.Color ?? ColorSchema.ForeColor))
            {
                g.DrawLine(pen1, HotPoints.HotPoints[4].Point, HotPoints.HotPoints[5].Point);
                g.DrawLine(pen1, HotPoints.HotPoints[5].Point, HotPoints.HotPoints[6].Point);
                g.DrawLine(pen1, HotPoints.HotPoints[6].Point, HotPoints.HotPoints[7].Point);
                g.DrawLine(pen1, HotPoints.HotPoints[7].Point, HotPoints.HotPoints[4].Point);
            }
        }

        protected void DrawRotateHotPoint(Graphic2D g)
        {
            if (EnableRotate)
            {
                using (var dashedPen = new Pen(PritezaView.OutputMode ? Color.Black : ColorSchema.FontColor))
                {
                    g.DrawLine(dashedPen, HotPoints.HotPoints[0].Point, HotPoints.RotateHotPoint.Point);
                    g.DrawShapeSmooth(HotPoints.RotateHotPoint.Area, dashedPen, Brushes.LightGreen);
                }
            }
        }

        /// <summary>
        /// Draws the Free-mode view in layers: the face path (the last face left out when
        /// DrawLastFace is false), arc circles, snap guides, selected faces in blue, arc-centre
        /// candidates, arc radii, hover marks, face angles, the rotate handle, the current hot
        /// point and the remaining hot points. The smoothing mode is restored at the end.
        /// </summary>
        private void DrawFreeModeObject(Graphic2D g)
        {
            SmoothingMode smoothingMode = g.Graphics.SmoothingMode;
            g.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            AffineTransform matrix = EditableShape.Matrix;

            Brush fillBrush = EnableFillModifiedObject ? new SolidBrush(g.TransformedObjectColor) : null;
            int count = DrawLastFace ? EditableShape.Count : EditableShape.Count - 1;
            Pen transformedObjectPen = LineDrawingHelper.Instance.GetPen(TransformedObjectLineThickness, g, ColorSchema.ForeColor, false);

            GeneralPath path = new GeneralPath();
            for (int i = 0; i < count; i++)
            {
                path.Append(EditableShape[i].Shape, true);
            }

            path.Transform(matrix);
            g.DrawShape(path, transformedObjectPen, fillBrush);
            fillBrush?.Dispose();
            DrawArcCircles(g, matrix);

            if (m_weAreUsingLastsnapline)
            {
                if (m_snapLine1 != null)
                {
                    g.DrawLine(penDashForSnappingLine, m_snapLine1.P1, m_snapLine1.P2);
                }

                if (m_snapLine2 != null)
                {
                    g.DrawLine(penDashForSnappingLine, m_snapLine2.P1, m_snapLine2.P2);
                }
            }

            foreach (Line2D line in m_linesForSnapping)
            {
                g.DrawLine(penDashForSnappingLine, line);
            }

            using (Pen pen = new Pen(Color.Blue, 2))
            {
                foreach (LightFace lightFace in EditableShape.SelectedFaces)
                {
                    int index = EditableShape.Faces.IndexOf(lightFace);

                    if (DrawLastFace || index != EditableShape.Count - 1)
                    {
                        GeneralPath selectedPath = new GeneralPath(lightFace.Shape);
                        Rectangle2D bounds = selectedPath.GetBounds();

                        // A face with negative-size bounds is skipped.
                        if (bounds.Width < 0 || bounds.Height < 0)
                        {
                            continue;
                        }

                        selectedPath.Transform(matrix);
                        g.DrawShape(selectedPath, pen);
                    }
                }
            }

            // The candidate circles keep a fixed screen radius of 8 pixels, for example 16 model
            // units at scale 0.5.
            double r = 8 / g.Scale;
            SmoothingMode prev = g.Graphics.SmoothingMode;
            g.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

            using (SolidBrush b = new SolidBrush(Color.FromArgb(100, Color.Gray)))
            {
                foreach (Point2D point in m_pointsForCircles)
                {
                    var ellipse = new Ellipse2D(point, r);
                    g.DrawShape(ellipse.GetLinearizedArea(0.5), Pens.Gray, b);
                }
            }

            g.Graphics.SmoothingMode = prev;
            using (Pen pen = new Pen(ColorSchema.TransformObjectDimensionColor))
            {
                foreach (LightFace face in EditableShape)
                {
                    if (EditableShape.SelectedFaces.Contains(face))
                    {
                        var arc = face.Shape as Arc2D;
                        if (arc != null)
                        {
                            TransformationsHelper.DrawArcRadiusValue(g, arc, matrix, pen);
                        }
                    }
                }
            }

            DrawLinesBetweenSerialPoints(g, matrix);
            DrawFaceAngles(g);
            DrawFreeRotateHotPoint(g);
            HotPoint currentHotPoint = HotPoints.Current;
            if (currentHotPoint != null)
            {
                // For a current control point or arc centre, dashed lines join the handle to both
                // ends of its face.
                if (currentHotPoint.State == HotPointStates.ControlPoint || currentHotPoint.State == HotPointStates.ArcCenter)
                {
                    using (Pen pen = currentHotPoint.State == HotPointStates.ControlPoint ? new Pen(Color.FromArgb(150, Color.Blue)) : new Pen(ColorSchema.TransformObjectDimensionColor))
                    {
                        LightFace currentFace = EditableShape.Faces[(int) currentHotPoint.Tag];
                        var p1 = matrix.Transform(currentFace.StartPoint);
                        var p2 = matrix.Transform(currentFace.EndPoint);
                        g.DrawDashLine(pen, p1, currentHotPoint.Point, false);
                        g.DrawDashLine(pen, p2, currentHotPoint.Point, false);
                    }
                }

                Brush brush = currentHotPoint.State != HotPointStates.Default ? Brushes.LightBlue : Brushes.White;
                prev = g.Graphics.SmoothingMode;
                g.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                using (Pen pen = new Pen(Color.Blue, 2))
                {
                    g.DrawShape(HotPoints.Current.Area, pen, brush);
                }
                g.Graphics.SmoothingMode = prev;
            }

            DrawLinesBetweenArcCenterAndItsEndpoints(g, matrix);
            g.Graphics.SmoothingMode = smoothingMode;
        }

        /// <summary>
        /// Draws the angle with the previous face for each selected face; an open shape leaves out
        /// its first and last faces.
        /// </summary>
        private void DrawFaceAngles(Graphic2D g)
        {
            var m = EditableShape.Matrix;
            foreach (LightFace lightFace in EditableShape.SelectedFaces)
            {
                int index = EditableShape.Faces.SearchFaceIndex(lightFace);

                if (index != -1)
                {
                    LightFace prevFace = EditableShape.Faces.GetPrevFace(index);
                    if (!NonClosedFreeShape || !(index == 0 || index == EditableShape.Count - 1))
                    {
                        LightFaceDimensionHelper.DrawFaceAngle(g, m, lightFace, prevFace);
                    }
                }
            }
        }

        /// <summary>
        /// Draws each selected face's length beside it; an open shape leaves out its last face.
        /// </summary>
        private void DrawFaceLengths(Graphic2D g)
        {
            var m = EditableShape.Matrix;
            foreach (LightFace lightFace in EditableShape.SelectedFaces)
            {
                int index = EditableShape.Faces.SearchFaceIndex(lightFace);

                if (index != -1)
                {
                    LightFace prevFace = EditableShape.Faces.GetPrevFace(index);
                    if (!NonClosedFreeShape || index != EditableShape.Count - 1)
                    {
                        LightFaceDimensionHelper.DrawFaceLength(g, lightFace, prevFace, m, ToolSnapDistance);
                    }
                }
            }
        }

        /// <summary>
        /// Draws the full circle of each selected arc; the shared pen's DashStyle is set to dashed
        /// each time.
        /// </summary>
        private void DrawArcCircles(Graphic2D g, AffineTransform matrix)
        {
            foreach (LightFace face in EditableShape.SelectedFaces)
            {
                var arc = face.Shape as Arc2D;
                if (arc != null)
                {
                    var circle = new GeneralPath(new Ellipse2D(arc.Center, arc.Radius));
                    circle.Transform(matrix);
                    penForCirle.DashStyle = DashStyle.Dash;
                    g.DrawShape(circle, penForCirle);
                }
            }
        }

        /// <summary>
        /// Hover feedback, shown only when no drag is running. A hovered hot point that is neither
        /// current nor the rotate handle outlines its face and, for a control point or arc centre,
        /// dashes lines to the face's ends; the point itself is blue while a snap line is latched
        /// and black otherwise. A hovered face outside the selection is outlined in black.
        /// </summary>
        private void DrawLinesBetweenSerialPoints(Graphic2D g, AffineTransform matrix)
        {
            if (CurrentHighlightObject is HotPoint highlitedPoint && !Execution && highlitedPoint != HotPoints.Current && highlitedPoint.Type != HotPointTypes.Rotate)
            {
                int highlightedFaceIndex = (int) highlitedPoint.Tag;
                bool doNotDrawLastFace = !DrawLastFace && highlightedFaceIndex == EditableShape.Count - 1;
                var selectedFace = EditableShape[highlightedFaceIndex];

                if (!doNotDrawLastFace)
                {
                    var address = new GeneralPath(selectedFace.Shape);
                    address.Transform(matrix);

                    using (var hightlightPen = new Pen(ColorSchema.ActiveControlColor, 2))
                    {
                        g.DrawShape(address, hightlightPen);
                    }
                }

                using (var highlightPen = new Pen(ColorSchema.ActiveControlColor))
                using (var hilightBrush = new SolidBrush(Color.FromArgb(70, ColorSchema.ActiveControlColor)))
                using (var pen = new Pen(ColorSchema.TransformObjectDimensionColor))
                using (var foreColorPen = new Pen(ColorSchema.ForeColor))
                {
                    if (highlitedPoint.State == HotPointStates.ControlPoint)
                    {
                        var p1 = matrix.Transform(selectedFace.StartPoint);
                        var p2 = matrix.Transform(selectedFace.EndPoint);
                        g.DrawDashLine(highlightPen, highlitedPoint.Point, p1, false);
                        g.DrawDashLine(highlightPen, highlitedPoint.Point, p2, false);
                        g.DrawShape(highlitedPoint.Area, foreColorPen, hilightBrush);
                    }
                    else if (highlitedPoint.State == HotPointStates.ArcCenter)
                    {
                        var p1 = matrix.Transform(selectedFace.StartPoint);
                        var p2 = matrix.Transform(selectedFace.EndPoint);
                        g.DrawDashLine(pen, highlitedPoint.Point, p1, false);
                        g.DrawDashLine(pen, highlitedPoint.Point, p2, false);
                        g.DrawShape(highlitedPoint.Area, foreColorPen, hilightBrush);
                    }
                }

                var prev = g.Graphics.SmoothingMode;
                g.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                using (var pen = m_weAreUsingLastsnapline ? new Pen(Color.Blue, 2) : new Pen(Color.Black, 2.5f))
                {
                    g.DrawShape(highlitedPoint.Area, pen, Brushes.LightSteelBlue);
                }

                g.Graphics.SmoothingMode = prev;
            }

            if (CurrentHighlightObject is LightFace highlightedSegment && !Execution && !EditableShape.SelectedFaces.Contains(highlightedSegment))
            {
                int faceIndex = EditableShape.Faces.IndexOf(highlightedSegment);
                if (!(!DrawLastFace && faceIndex == EditableShape.Count - 1))
                {
                    var address = new GeneralPath(highlightedSegment.Shape);
                    address.Transform(matrix);
                    using (var pen = new Pen(Color.Black, 2))
                    {
                        g.DrawShape(address, pen);
                    }
                }
            }
        }

        /// <summary>
        /// Draws every hot point except the current one: vertices in white, control points in light
        /// blue with faint dashed lines to their face ends, and arc centres only when their arc is
        /// selected.
        /// </summary>
        private void DrawLinesBetweenArcCenterAndItsEndpoints(Graphic2D g, AffineTransform matrix)
        {
            SmoothingMode prev = g.Graphics.SmoothingMode;
            g.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            using (Pen pen0 = new Pen(Color.FromArgb(80, ColorSchema.ActiveControlColor)))
            using (Pen pen = new Pen(ColorSchema.TransformObjectDimensionColor))
            {
                foreach (HotPoint h in HotPoints.HotPoints)
                {
                    if (h != HotPoints.Current)
                    {
                        LightFace lightFace = EditableShape.Faces[(int) h.Tag];

                        if (h.State == HotPointStates.Default)
                        {
                            g.DrawShape(h.Area, Pens.Black, Brushes.White);
                        }
                        else if (h.State == HotPointStates.ControlPoint)
                        {
                            var p1 = matrix.Transform(lightFace.StartPoint);
                            var p2 = matrix.Transform(lightFace.EndPoint);
                            g.DrawDashLine(pen0, h.Point, p1, false);
                            g.DrawDashLine(pen0, h.Point, p2, false);
                            g.DrawShape(h.Area, Pens.Black, Brushes.LightBlue);
                        }
                        else if (h.State == HotPointStates.ArcCenter && EditableShape.SelectedFaces.Contains(lightFace))
                        {
                            var p1 = matrix.Transform(lightFace.StartPoint);
                            var p2 = matrix.Transform(lightFace.EndPoint);
                            g.DrawDashLine(pen, h.Point, p1, false);
                            g.DrawDashLine(pen, h.Point, p2, false);
                            g.DrawShape(h.Area, Pens.Black, Brushes.LightBlue);
                        }
                    }
                }
            }

            g.Graphics.SmoothingMode = prev;
        }

        private void DrawFreeRotateHotPoint(Graphic2D graphic)
        {
            if (HotPoints.RotateHotPoint == null)
            {
                return;
            }

            using (var pen = new Pen(ColorSchema.ForeColor))
            {
                var prev = graphic.Graphics.SmoothingMode;
                graphic.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                graphic.DrawLine(Pens.Black, HotPoints.HotPoints[0].Point, HotPoints.RotateHotPoint.Point);
                graphic.DrawShape(HotPoints.RotateHotPoint.Area, pen, Brushes.LightGreen);
                graphic.Graphics.SmoothingMode = prev;
            }
        }

        public override Rectangle2D GetDrawingBounds()
        {
            return null;
        }

        protected virtual bool EnableFillModifiedObject => true;

        /// <summary>
        /// In Free mode every dimension is drawn, and the one being edited is highlighted. In
        /// Standard mode, when distances are enabled, the object's axes are drawn, a small square
        /// (10 pixels) marks the first dimension's start, and each dimension is drawn with
        /// extension lines measured from the construction X axis.
        /// </summary>
        protected void DrawEditorDimensions(Graphic2D g)
        {
            if (transformType == TransformTypes.Free && dimensions.Count > 0)
            {
                SimpleDimension currentDimension = editFaceDimension == null ? null : editFaceDimension.Tag as SimpleDimension;
                PritezaGraphic2D vg = (PritezaGraphic2D) g;

                foreach (SimpleDimension dimension in dimensions)
                {
                    DrawDimension(vg, dimension, currentDimension, null);
                }

                return;
            }

            if (EnableDrawDistances)
            {
                PritezaGraphic2D vg = g as PritezaGraphic2D;
                if (vg == null)
                {
                    return;
                }

                var orts = GetObjectOrts();
                Point2D objectLocation = GetObjectLocation();
                var objectOrtX = orts.Item1;
                var objectOrtY = orts.Item2;
                if (EnableDrawStandardDimensions)
                {
                    vg.DrawOrts(objectLocation, objectOrtX, objectOrtY);
                }

                if (dimensions.Count > 0)
                {
                    double size = 10 / vg.Scale;

                    using (SolidBrush brush = new SolidBrush(Color.FromArgb(80, ColorSchema.SelectedObjectColor)))
                    {
                        vg.FillRectangle2D(brush, dimensions[0].StartPoint.X - size / 2, dimensions[0].StartPoint.Y - size / 2, size, size);
                    }
                }

                SimpleDimension currentDimension = editFaceDimension == null ? null : editFaceDimension.Tag as SimpleDimension;
                StreightLine2D constructionDirectionX = EnableDrawStandardDimensions ? new StreightLine2D(objectLocation, objectOrtX) : null;

                foreach (SimpleDimension dimension in dimensions)
                {
                    DrawDimension(vg, dimension, currentDimension, constructionDirectionX);
                }
            }
        }

        /// <summary>
        /// A dimension is highlighted when it is the ActiveZone or, while an edit box is open, when
        /// its end points equal those of the edited dimension; the list is rebuilt after edits, so
        /// the match is by value. A highlighted dimension's Text is set to a single space and
        /// others are cleared.
        /// </summary>
        private void DrawDimension(PritezaGraphic2D graphics, SimpleDimension dimension, SimpleDimension currentDimension, StreightLine2D constructionDirectionX)
        {
            bool highlighted = ActiveZone == dimension;

            if (currentDimension != null)
            {
                highlighted = currentDimension.StartPoint == dimension.StartPoint && currentDimension.EndPoint == dimension.EndPoint;
            }

            bool highlightedText = CurrentHighlightObject == dimension;
            dimension.Text = highlighted ? " " : string.Empty;
            var prjPoint = constructionDirectionX == null ? Point2D.NaN : constructionDirectionX.Project(dimension.EndPoint);


            // The extension line is drawn only for dimensions that cannot be edited, are not
            // auto-created and end more than 0.01 off the construction axis.
            if (!AllowChangeDimension(dimension) && !dimension.AutoCreated && !prjPoint.IsNaN() && Math.Abs(prjPoint.Distance(dimension.EndPoint)) > 0.01)
            {
                using (var pen = new Pen(ColorSchema.TransformObjectDimensionExtensionLineColor))
                {
                    graphics.SetPenStyle(pen, (OutputLineStyle) Get.PritezaSettings.CurrentUserSettings.DimensionExtensionLineStyle);
                    graphics.DrawLine(pen, prjPoint, dimension.EndPoint);
                }
            }

            graphics.DrawSimpleDimension(dimension, false, false, highlightedText || highlighted, false, 0);
        }

        private void CalculateAvailabilityMoves()
        {
            if (EditableShape == null)
            {
                return;
            }

            if (TransformType == TransformTypes.Standard)
            {
                CalculateAvailabilityMovesStandardMode();
                return;
            }

            if (TransformType == TransformTypes.Free)
            {
                SetActiveCursorFree();
                return;
            }
        }

        protected virtual Point2D OriginalCursorPosition => ToolEventArgs.OriginalCursorPosition;

        /// <summary>
        /// During a drag only hot points from index 4 up stay highlighted; indices 0-3 and
        /// non-handle drags return at once. When idle, the rotate handle comes first, then any hot
        /// point, then the move cursor inside the object, then the default cursor.
        /// </summary>
        private void CalculateAvailabilityMovesStandardMode()
        {
            CurrentHighlightObject = null;

            Point2D cursorPosition = OriginalCursorPosition;
            HotPoint highlightedPoint = null;
            if (Execution)
            {
                if (ActiveZone is HotPoint)
                {
                    HotPoint activeHpoint = (HotPoint) ActiveZone;
                    if (HotPoints.HotPoints.IndexOf(activeHpoint) < 4)
                    {
                        return;
                    }

                    highlightedPoint = activeHpoint;
                }
                else
                {
                    return;
                }
            }

            if (HotPoints.RotateHotPoint != null && HotPoints.RotateHotPoint.Enabled && HotPoints.RotateHotPoint.CheckArea.Contains(cursorPosition))
            {
                Cursor = m_changeHandleCursor;
                View.Cursor = m_changeHandleCursor;
                CurrentHighlightObject = HotPoints.RotateHotPoint;
                View.Invalidate();
                return;
            }

            if (highlightedPoint == null)
            {
                highlightedPoint = FindHotPoint(cursorPosition, false);
            }

            if (highlightedPoint != null)
            {
                CurrentHighlightObject = highlightedPoint;
                Cursor = GetCursorForHandle(highlightedPoint);
                View.Cursor = GetCursorForHandle(highlightedPoint);
            }
            else if (EnableMove && ModifiedObjectShape.Contains(cursorPosition))
            {
                Cursor = m_changeLocationCursor;
            }
            else
            {
                Cursor = Cursors.Default;
            }

            View.Cursor = Cursor;
        }

        /// <summary>
        /// Returns the first enabled hot point whose check area contains the point, testing the
        /// rotate handle first when asked; null when nothing is hit.
        /// </summary>
        private HotPoint FindHotPoint(Point2D cursorPosition, bool includeRotatingHotPoint)
        {
            if (includeRotatingHotPoint && HotPoints.RotateHotPoint != null && HotPoints.RotateHotPoint.Enabled && HotPoints.RotateHotPoint.CheckArea.Contains(cursorPosition))
            {
                return HotPoints.RotateHotPoint;
            }

            foreach (var hp in HotPoints.HotPoints)
            {
                if (hp.Enabled && hp.CheckArea.Contains(cursorPosition))
                {
                    return hp;
                }
            }

            return null;
        }

        /// <summary>
        /// A face within 10 pixels gets the edge cursor, and a hot point (enabled or not) beats it.
        /// Inside the object with no face hit the move cursor is set and the highlight becomes
        /// Point2D.NaN, then the rotate handle is checked. The default cursor is set only when no
        /// face was hit.
        /// </summary>
        protected virtual void SetActiveCursorFree()
        {
            CurrentHighlightObject = null;

            Point2D cursorPosition = OriginalCursorPosition;
            LightFace highlighteditem = null;
            foreach (var face in EditableShape.Faces)
            {
                int index = EditableShape.Faces.IndexOf(face);
                if (!DrawLastFace && index == EditableShape.Count - 1)
                {
                    continue;
                }

                if (DistanceFromFace(face, cursorPosition) <= 10 / View.GetScale())
                {
                    Cursor = m_selectEdgeCursor;
                    View.Cursor = m_selectEdgeCursor;
                    highlighteditem = face;
                    CurrentHighlightObject = face;
                    break;
                }
            }

            HotPoint highlightedPoint = null;
            bool pointHighlighted = false;

            foreach (var hpoint in HotPoints.HotPoints)
            {
                if (hpoint.CheckArea.Contains(cursorPosition))
                {
                    highlightedPoint = hpoint;
                    pointHighlighted = true;
                    break;
                }
            }

            if (pointHighlighted)
            {
                Cursor = m_moveHotPointCursor;
                CurrentHighlightObject = highlightedPoint;
            }
            else if (WorkingObjectShape.Contains(cursorPosition) && highlighteditem == null)
            {
                Cursor = m_changeLocationCursor;
                CurrentHighlightObject = Point2D.NaN;
            }
            else if (HotPoints.RotateHotPoint != null && HotPoints.RotateHotPoint.Area.Contains(cursorPosition))
            {
                CurrentHighlightObject = HotPoints.RotateHotPoint;
                Cursor = m_changeHandleCursor;
            }
            else if (highlighteditem == null)
            {
                Cursor = Cursors.Default;
            }

            View.Cursor = Cursor;
            View.Invalidate(GetDrawingBounds());
        }

        protected virtual Shape WorkingObjectShape => ModifiedObjectShape;

        /// <summary>
        /// Chooses a resize cursor from the handle's direction angle, normalized into 0-360 degrees
        /// with the sign flipped unless the view is inverted. Sectors of 45 degrees centred on 0,
        /// 45, 90 and 135 (each with its opposite) map to WE, NESW, NS and NWSE; 30 degrees gives
        /// NESW and 100 gives NS. A boundary such as 22.5 goes to the first matching test.
        /// </summary>
        private Cursor GetCursorForHandle(HotPoint hp)
        {
            var direction = GetHotPointDirection(hp);
            var inverseCoef = -1.0;
            if (View.IsInvertedCoordSystem)
            {
                inverseCoef = 1;
            }

            var angle = inverseCoef * direction.GetAngle(Vector2D.OrtX) * 180 / Math.PI;
            if (angle < 0)
            {
                angle = 360 + angle;
            }

            if ((angle >= 0 && angle <= 22.5) || (angle >= 337.5 && angle <= 360) || (angle >= 157.5 && angle <= 202.5))
            {
                return Cursors.SizeWE;
            }

            if ((angle >= 22.5 && angle <= 67.5) || (angle >= 202.5 && angle <= 247.5))
            {
                return Cursors.SizeNESW;
            }


            if ((angle >= 67.5 && angle <= 112.5) || (angle >= 247.5 && angle <= 292.5))
            {
                return Cursors.SizeNS;
            }

            if ((angle >= 112.5 && angle <= 157.5) || (angle >= 292.5 && angle <= 337.5))
            {
                return Cursors.SizeNWSE;
            }

            return Cursors.Arrow;
        }

        /// <summary>
        /// Edge handles point from the centre outwards. For corners 4-7 the direction is the sum of
        /// the unit vectors toward the two neighbouring corners, a diagonal pointing inward, which
        /// gives the same cursor as outward because each cursor covers opposite sectors.
        /// </summary>
        private Vector2D GetHotPointDirection(HotPoint hp)
        {
            var origin = EditableShape.Matrix.Transform(ShapeCenter);
            var point = hp.Point;
            var direction = new Vector2D(origin, point);
            var vector1 = new Vector2D(0, 0);
            var vector2 = new Vector2D(0, 0);
            var diagonalPoint = false;
            var hotPoints = HotPoints.HotPoints;

            if (ReferenceEquals(hp, hotPoints[5]))
            {
                vector1 = new Vector2D(hotPoints[5].Point, hotPoints[4].Point);
                vector2 = new Vector2D(hotPoints[5].Point, hotPoints[6].Point);
                diagonalPoint = true;
            }
            else if (ReferenceEquals(hp, hotPoints[4]))
            {
                vector1 = new Vector2D(hotPoints[4].Point, hotPoints[5].Point);
                vector2 = new Vector2D(hotPoints[4].Point, hotPoints[7].Point);
                diagonalPoint = true;
            }
            else if (ReferenceEquals(hp, hotPoints[7]))
            {
                vector1 = new Vector2D(hotPoints[7].Point, hotPoints[4].Point);
                vector2 = new Vector2D(hotPoints[7].Point, hotPoints[6].Point);
                diagonalPoint = true;
            }
            else if (ReferenceEquals(hp, hotPoints[6]))
            {
                vector1 = new Vector2D(hotPoints[6].Point, hotPoints[5].Point);
                vector2 = new Vector2D(hotPoints[6].Point, hotPoints[7].Point);
                diagonalPoint = true;
            }

            if (diagonalPoint)
            {
                vector1.Normalize();
                vector2.Normalize();
                direction = vector1 + vector2;
            }

            direction.Normalize();
            return direction;
        }


        public LightConstruction GetModifiedObject()
        {
            return EditableShape;
        }

        /// <summary>
        /// The getter rounds to whole units. The setter clamps to MinWidth/MaxWidth (5 becomes 10
        /// with the defaults), keeps Location unchanged and stores an undo step.
        /// </summary>
        public virtual double ModifiedObjectWidth
        {
            get => Math.Round(EditableShape.Width, 0);
            set
            {
                var mim = MinWidth;
                var maxWidth = MaxWidth;
                if (value < mim)
                {
                    value = mim;
                }
                else if (value > maxWidth)
                {
                    value = maxWidth;
                }

                EditableShape.Width = value;
                StoreState(FrameworkStrings.TRANSFORM_TOOL_RESIZE_OBJECT);
            }
        }

        /// <summary>
        /// Clamps to the thickness limits. In worktop edit mode Location moves by the old minus new
        /// thickness along the turned Y axis, so the far edge stays put: 600 → 500 gives a change
        /// of 100 and moves Location by 100.
        /// </summary>
        public virtual double ModifiedObjectThickness
        {
            get => Math.Round(EditableShape.Thickness, 0);
            set
            {
                var min = MinThickness;
                var max = MaxThickness;
                if (value < min)
                {
                    value = min;
                }
                else if (value > max)
                {
                    value = max;
                }

                var delta = EditableShape.Thickness - value;
                EditableShape.Thickness = value;

                if (Get.UIManager.IsIDMWorktopEditMode())
                {
                    var direction = Vector2D.OrtY;
                    if (!double.IsNaN(EditableShape.Angle) && Math.Abs(EditableShape.Angle) > 0.1)
                    {
                        direction = direction.Rotate(EditableShape.Angle * Math.PI / 180);
                    }

                    EditableShape.Location += delta * direction;
                }

                StoreState(FrameworkStrings.TRANSFORM_TOOL_RESIZE_OBJECT);
            }
        }

        /// <summary>
        /// These setters each store an undo step; MountingHeight below does not.
        /// </summary>
        public double ModifiedObjectAngle
        {
            get => EditableShape.Angle;
            set
            {
                EditableShape.Angle = value;
                StoreState(FrameworkStrings.TRANSFORM_TOOL_ROTATE_OBJECT);
            }
        }

        public double ModifiedObjectHeight
        {
            get => EditableShape.Height;
            set
            {
                EditableShape.Height = value;
                StoreState(FrameworkStrings.TRANSFORM_TOOL_RESIZE_OBJECT);
            }
        }

        public double ModifiedObjectMountingHeight
        {
            get => EditableShape.MountingHeight;
            set => EditableShape.MountingHeight = value;
        }

        public double ModifiedObjectLocationX
        {
            get => EditableShape.LocationX;
            set
            {
                EditableShape.LocationX = value;
                StoreState(FrameworkStrings.TRANSFORM_TOOL_MOVE_OBJECT);
            }
        }

        public double ModifiedObjectLocationY
        {
            get => EditableShape.LocationY;
            set
            {
                EditableShape.LocationY = value;
                StoreState(FrameworkStrings.TRANSFORM_TOOL_MOVE_OBJECT);
            }
        }

        public double ModifiedObjectUserLocationX
        {
            get => EditableShape.UserLocationX;
            set
            {
                EditableShape.UserLocationX = value;
                StoreState(FrameworkStrings.TRANSFORM_TOOL_MOVE_OBJECT);
            }
        }

        public double ModifiedObjectUserLocationY
        {
            get => EditableShape.UserLocationY;
            set
            {
                EditableShape.UserLocationY = value;
                StoreState(FrameworkStrings.TRANSFORM_TOOL_MOVE_OBJECT);
            }
        }

        public virtual double UserMountingHeight
        {
            get => ModifiedObjectMountingHeight;
            set => ModifiedObjectMountingHeight = value;
        }

        public virtual double OriginalWidth
        {
            get => EditableShape.Width;
            set => EditableShape.Width = value;
        }

        public virtual double OriginalThickness
        {
            get => EditableShape.Thickness;
            set => EditableShape.Thickness = value;
        }

        /// <summary>
        /// The base tool has no original angle: it reports NaN and ignores assignments.
        /// </summary>
        public virtual double OriginalAngle
        {
            get => double.NaN;
            set
            {
            }
        }

        protected virtual bool ReverseDistanceDimensions => false;

        /// <summary>
        /// The tool's own items are built once and reused; base items, if any, follow after a
        /// separator.
        /// </summary>
        protected override ToolStripItem[] GetMenuItems()
        {
            if (menuItems == null)
            {
                menuItems = CreateMenuItems();
            }

            List<ToolStripItem> list = new List<ToolStripItem>();
            list.AddRange(menuItems);

            if (base.GetMenuItems() != null)
            {
                list.Add(new ToolStripSeparator());                
                list.AddRange(base.GetMenuItems());
            }

            return list.ToArray();
        }

        /// <summary>
        /// Builds Finish, Switch editing mode (F2 shortcut) and Cancel, in that order.
        /// </summary>
        private ToolStripItem[] CreateMenuItems()
        {
            List<ToolStripItem> res = new List<ToolStripItem>();

            m_menuItemSwitchEditingMode = new AdvancedToolStripMenuItem(FrameworkStrings.SWITCH_EDITING_MODE, null, OnSwitchEditingModeMenuItem)
            {
                ShortcutKeys = Keys.F2
            };

            m_menuItemSwitchEditingMode.Name = "m_menuItemSwitchEditingMode";
            m_menuItemSwitchEditingMode.AccessibleDescription = "TransformObjectTool";
            m_menuItemSwitchEditingMode.OwnerChanged += OnContextMenu_OwnerChanged;

            m_menuItemFinishEditing = new AdvancedToolStripMenuItem(FrameworkStrings.FINISH_EDITING, null, OnMenuItemFinishEditing);
            m_menuItemFinishEditing.Name = "m_menuItemFinishEditing";
            m_menuItemFinishEditing.AccessibleDescription = "TransformObjectTool";
            m_menuItemFinishEditing.Image = GetImage("\\Menu\\Ok.ico");
            res.Add(m_menuItemFinishEditing);

            res.Add(m_menuItemSwitchEditingMode);
            res.Add(CancelMenuItem);

            return res.ToArray();
        }

        /// <summary>
        /// When the switch item is placed in a drop-down, the drop-down's Opening event is hooked
        /// so visibility and enabled state are checked again each time the menu opens.
        /// </summary>
        protected virtual void OnContextMenu_OwnerChanged(object sender, EventArgs e)
        {
            if (m_menuItemSwitchEditingMode.Owner != null)
            {
                ToolStripDropDown toolStripDropDown = m_menuItemSwitchEditingMode.Owner as ToolStripDropDown;
                if (toolStripDropDown != null)
                {
                    toolStripDropDown.Opening += OnContextMenu_OwnerOpening;
                }

                m_menuItemSwitchEditingMode.Visible = EnableFreeTransformation;
            }
        }

        protected virtual void OnContextMenu_OwnerOpening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            m_menuItemSwitchEditingMode.Visible = EnableFreeTransformation;
            m_menuItemSwitchEditingMode.Enabled = EnableSwitchMode && EnableFreeTransformation;
        }

        /// <summary>
        /// Same complement switch as F2; SetTransformTypes still refuses Free mode when it is not
        /// allowed or possible.
        /// </summary>
        private void OnSwitchEditingModeMenuItem(object sender, EventArgs e)
        {
            SetTransformTypes(~TransformType);
        }

        private void OnMenuItemFinishEditing(object sender, EventArgs e)
        {
            Manager.SwitchEditingMode();
        }

        /// <summary>
        /// Created on first use, and null while AbleToUndoRedo is false.
        /// </summary>
        public override IUndoRedoSupportable UndoRedoManager
        {
            get
            {
                if (undoRedoManager == null && AbleToUndoRedo)
                {
                    undoRedoManager = new UndoRedoManager(this);
                }

                return undoRedoManager;
            }
        }

        public override bool HandlesDeleteKeyItself => TransformType == TransformTypes.Free;

        /// <summary>
        /// Applies an undo/redo state to both the editable shape and the snapshot, so the next drag
        /// starts from the restored state, then rebuilds hot points and dimensions.
        /// </summary>
        public void SetToolStateAsCurrent(IToolState state)
        {
            TransformToolState transformState = (TransformToolState) state;
            EditableShape.CopyFrom(transformState.Construction);
            InterveningObject.CopyFrom(transformState.Construction);
            HotPoints.CreateHotPoints();
            HotPoints.UpdateHotPoints();
            ActualizeModifiedObjectShape();
            AfterSetStateAsCurrent();
            View.Invalidate();
            View.PerformModifyingObjectEvent();
        }

        protected virtual void AfterSetStateAsCurrent()
        { }

        /// <summary>
        /// Stores a clone so later edits do not change the saved step, then tells the UI manager
        /// the undo stack has changed.
        /// </summary>
        public void StoreState(string description)
        {
            TransformToolState toolState = new TransformToolState(description, EditableShape.Clone());
            UndoRedoManager.StorePerformedAction(toolState);
            Get.UIManager.InvokeTransformToolChange(UndoRedoManager);
        }

        public override void ClearData()
        {
            base.ClearData();
            OriginalObject = null;
            InterveningObject = null;
            modifiedObjectShape = null;
            dimensions.Clear();
            UndoRedoManager.ClearStack();
        }

        public override void Dispose()
        {
            penForCirle.Dispose();
            penDashForSnappingLine.Dispose();
            base.Dispose();
        }

        protected void ClearEditorDimensionLabel()
        {
            dimensions.Clear();
            m_dimensionWidth = null;
            m_dimensionThickness = null;
            m_dimensionDistanceToCeiling = null;
        }

        /// <summary>
        /// Rebuilds the dimension list from the current shape. Free mode measures the current face
        /// and the one before it, wrapping to the last face in a closed shape. Standard mode builds
        /// distance, width, thickness and extra dimensions from the user location and construction
        /// axis, and then calls OnUpdateDimensions.
        /// </summary>
        protected void ActualizeModifiedObjectShape()
        {
            // Offset in model units between the object and the dimension lines it gets.
            double delta = 80;
            ClearEditorDimensionLabel();

            if (transformType == TransformTypes.Free)
            {
                var hotPoint = HotPoints.Current;
                int faceIndex = (int) hotPoint.Tag;
                LightFace face = EditableShape.Faces[faceIndex];

                if (IsCurrentSegmentValid)
                {
                    AffineTransform t = EditableShape.Matrix;
                    if (!NonClosedFreeShape || faceIndex != EditableShape.Count - 1)
                    {
                        AppendDimensionForFace(t, face);
                    }

                    faceIndex--;

                    if (faceIndex == -1)
                    {
                        if (NonClosedFreeShape)
                        {
                            return;
                        }

                        faceIndex = EditableShape.Count - 1;
                    }

                    AppendDimensionForFace(t, EditableShape.Faces[faceIndex]);
                }

                return;
            }

            if (!EnableDrawDistances)
            {
                return;
            }

            if (EnableDrawStandardDimensions)
            {
                if (EditableShape.UserLocation.IsNaN())
                {
                    return;
                }

                // t1 is the user reference point on the object and editMaa the far end of the
                // width dimension: by default (Width,0), the user point itself if it lies strictly
                // inside the width, or the origin if it sits at the right end. Width 600 with a
                // Bottom user location (600,0) gives editMaa (0,0).
                Point2D userLocationVector = GetUserLocationPoint();
                Point2D editMaa = new Point2D(EditableShape.Width, 0);

                if (userLocationVector.X > 0.1 && userLocationVector.X < EditableShape.Width - 0.1)
                {
                    editMaa = userLocationVector;
                }
                else if (Math.Abs(userLocationVector.X - EditableShape.Width) < 0.001)
                {
                    editMaa = Point2D.Zero;
                }

                Point2D t1 = EditableShape.Matrix.Transform(userLocationVector);
                Point2D t2 = EditableShape.Matrix.Transform(editMaa);
                // The object's X axis with the rotation removed, so offsets follow the unrotated
                // direction.
                Vector2D ortX = EditableShape.Matrix.Transform(Vector2D.OrtX);

                Vector2D userOrtX = EditableShape.ParentMatrix.Transform(EditableShape.UserOrtX);
                if (!double.IsNaN(EditableShape.Angle))
                {
                    ortX = ortX.Rotate(-EditableShape.Angle * Math.PI / 180);
                }

                Point2D originLocation = EditableShape.ParentMatrix.Transform(EditableShape.Origin);
                Point2D objectLocation = GetObjectLocation();
                Vector2D baseDistanceDimensionShift = GetDimensionShiftForDistanceX(ortX);

                // The construction axis runs through the parent-space origin along the user X
                // axis; projecting t1 onto it gives the start of the distance-to-axis dimension,
                // and adding the object-location offset gives the end of the distance along it.
                var constructionDirectionX = new StreightLine2D(originLocation, userOrtX);
                var reverseDistDimensionsStartPoint = constructionDirectionX.Project(t1);
                Vector2D userPointDirection = new Vector2D(reverseDistDimensionsStartPoint, objectLocation);
                Point2D reverseDistDimensionsEndPoint = t1 + userPointDirection;
                // In wall view, for non-rotatable objects above the axis whose user location is
                // not Center, a second perpendicular dimension is added 80 units to the side;
                // group objects and room-object/kitchen work modes place the pair differently.
                if (View.RepresentedViewMode == ViewModes.Wall && t1.Y > 0 && EditableShape.UserLocationType != UserLocationTypes.Center && !EnableRotate)
                {
                    Vector2D twentyCmShift = -delta * ortX;
                    if (editMaa == Point2D.Zero)
                    {
                        twentyCmShift *= -1;
                    }

                    if (OriginalObject is GroupObject)
                    {
                        twentyCmShift *= -1;
                        AppendDimension(t1, reverseDistDimensionsStartPoint, !EnableChangeLocationY);
                        AppendDimension(t1 + Vector2D.OrtY * EditableShape.Thickness + twentyCmShift + ortX * EditableShape.Width,
                            reverseDistDimensionsStartPoint + twentyCmShift + ortX * EditableShape.Width,
                            !EnableChangeLocationY);
                    }
                    else if (Get.UIManager.WorkMode == WorkModes.RoomObject || Get.UIManager.WorkMode == WorkModes.Kitchen)
                    {
                        twentyCmShift *= -1;
                        Point2D p0 = EditableShape.Matrix.Transform(Point2D.Zero);
                        AppendDimension(p0 + Vector2D.OrtY * EditableShape.Thickness, constructionDirectionX.Project(p0), !EnableChangeLocationY);
                        AppendDimension(t1 + twentyCmShift,
                            reverseDistDimensionsStartPoint + twentyCmShift,
                            !EnableChangeLocationY);
                    }
                    else
                    {
                        AppendDimension(t1, reverseDistDimensionsStartPoint, !EnableChangeLocationY);
                        AppendDimension(t1 + Vector2D.OrtY * EditableShape.Thickness + twentyCmShift,
                            reverseDistDimensionsStartPoint + twentyCmShift,
                            !EnableChangeLocationY);
                    }
                }
                else
                {
                    AppendDimension(t1, reverseDistDimensionsStartPoint, !EnableChangeLocationY);
                }


                // The distance along the axis, shifted off the object by
                // GetDimensionShiftForDistanceX; it is auto-created, and so not editable, when X
                // location is locked.
                AppendDimension(t1 + baseDistanceDimensionShift,
                    reverseDistDimensionsEndPoint + baseDistanceDimensionShift,
                    !EnableChangeLocationX);

                // Width and thickness dimensions are added only for unrotated (or NaN-angle)
                // objects, or in worktop edit mode.
                bool angleAdjustment = Math.Abs(ModifiedObjectAngle) < 0.01 || double.IsNaN(ModifiedObjectAngle);

                if (angleAdjustment || Get.UIManager.IsIDMWorktopEditMode())
                {
                    if (!Double.IsNaN(EditableShape.OrtXLength))
                    {
                        var t3Direction = 1;
                        if (!angleAdjustment && ModifiedObjectAngle < 0)
                        {
                            t3Direction = -1;
                        }

                        if (!angleAdjustment)
                        {
                            baseDistanceDimensionShift = t3Direction * delta * ortX;
                        }

                        AppendDimensionY(t1 + baseDistanceDimensionShift, t2 + baseDistanceDimensionShift, originLocation, ortX);
                        Vector2D correctOrtX = ortX;
                        if (!angleAdjustment)
                        {
                            correctOrtX = EditableShape.Matrix.Transform(Vector2D.OrtX);
                        }

                        // The thickness dimension sits 80 units before the object's local origin
                        // along X. In wall view, when that origin coincides with t1, it moves past
                        // the far side to origin + (Width + 160) along X.
                        var referencePoint = EditableShape.Matrix.Transform(Point2D.Zero);
                        if (View.RepresentedViewMode == ViewModes.Wall && referencePoint.Equals(t1, 0.1))
                        {
                            referencePoint = referencePoint + ortX * (EditableShape.Width + 2 * delta);
                        }
                        else
                        {
                            referencePoint -= correctOrtX * delta;
                        }

                        Vector2D ortY = correctOrtX.Normal();
                        AppendDimensionY(referencePoint, referencePoint - ortY * EditableShape.Thickness);

                        AppendEditFaceDimensionsY();

                        Point2D userY2 = originLocation == objectLocation ? originLocation + EditableShape.OrtXLength * ortX : originLocation;
                        Point2D userY2Proj = constructionDirectionX.Project(t2);
                        bool needUserLocationDistanceSegment = true;
                        // If the far end projects farther from the axis reference than the
                        // distance end does, t1 is used instead. The extra segment is dropped when
                        // it would run in the same direction as the existing distance dimension.
                        if (userY2Proj.Distance(userY2) > reverseDistDimensionsEndPoint.Distance(userY2))
                        {
                            t2 = t1;
                            userY2Proj = reverseDistDimensionsEndPoint;
                        }

                        if (reverseDistDimensionsEndPoint == userY2Proj)
                        {
                            userPointDirection.Normalize();
                            Vector2D userY2Direction = new Vector2D(reverseDistDimensionsEndPoint, userY2);
                            userY2Direction.Normalize();
                            if (userPointDirection.Equals(userY2Direction, 0.01))
                            {
                                needUserLocationDistanceSegment = false;
                            }
                        }

                        if (needUserLocationDistanceSegment)
                        {
                            Point2D object2Move = t2 + new Vector2D(userY2Proj, userY2);
                            AppendDimension(t2 + baseDistanceDimensionShift, object2Move + baseDistanceDimensionShift, !EnableChangeLocationX);
                        }
                    }
                }
            }

            foreach (var editFaceDimension in GetAdditionalDimensions())
            {
                AppendDimension(editFaceDimension.StartPoint, editFaceDimension.EndPoint);
            }

            OnUpdateDimensions();
        }

        /// <summary>
        /// The user reference point in local coordinates: for width 600 and thickness 300, Top
        /// gives (300,0), Center (300,150), Bottom (600,0), anything else the origin.
        /// </summary>
        protected virtual Point2D GetUserLocationPoint()
        {
            UserLocationTypes userLocationType = EditableShape.UserLocationType;
            if (userLocationType == UserLocationTypes.Top)
            {
                return new Point2D(EditableShape.Width / 2, 0);
            }
            else if (userLocationType == UserLocationTypes.Center)
            {
                return new Point2D(EditableShape.Width / 2, EditableShape.Thickness / 2);
            }
            else if (userLocationType == UserLocationTypes.Bottom)
            {
                return new Point2D(EditableShape.Width, 0);
            }
            else
            {
                return Point2D.Zero;
            }
        }

        /// <summary>
        /// Shifts the face's view-space end points 80 units along the unit normal of (start - end)
        /// so the dimension sits beside the face.
        /// </summary>
        private void AppendDimensionForFace(AffineTransform t, LightFace face)
        {
            Point2D start = t.Transform(face.StartPoint);
            Point2D end = t.Transform(face.EndPoint);
            Vector2D normal = (start - end).Normal();
            normal.Normalize();
            start += 80 * normal;
            end += 80 * normal;
            AppendDimension(start, end);
        }

        protected virtual List<SimpleDimension> GetAdditionalDimensions()
        {
            return new List<SimpleDimension>();
        }

        /// <summary>
        /// Adds the width dimension. Outside worktop mode it is skipped when longer than
        /// OrtXLength, when the object's origin lies more than 0.1 behind zeroExtPoint along ortX,
        /// or when it runs past OrtXLength. With OrtXLength 3000, origin at 2500 and width 600, 600
        /// + 2500 - 3000 = 100 &gt; 0.1, so it is skipped.
        /// </summary>
        private void AppendDimensionY(Point2D start, Point2D end, Point2D zeroExtPoint, Vector2D ortX)
        {
            if (start.Equals(end, 0.01))
            {
                return;
            }

            if (EditableShape == null)
            {
                return;
            }

            if (double.IsNaN(EditableShape.OrtXLength))
            {
                return;
            }

            var dimensionLength = start.Distance(end);
            var isIDMTabletopWorkMode = Get.UIManager.IsIDMWorktopEditMode();

            if (!isIDMTabletopWorkMode)
            {
                if (dimensionLength > EditableShape.OrtXLength)
                {
                    return;
                }

                var point = EditableShape.Matrix.Transform(Point2D.Zero);
                var direction = new Vector2D(zeroExtPoint, point);
                var dotProduct = ortX * direction;
                if (dotProduct < -0.1)
                {
                    return;
                }

                if (dimensionLength + dotProduct - EditableShape.OrtXLength > 0.1)
                {
                    return;
                }
            }

            if ((double.IsNaN(EditableShape.Angle) || Math.Abs(EditableShape.Angle) % 180 < 0.01) || isIDMTabletopWorkMode)
            {
                // It is editable, and becomes m_dimensionWidth, only when resizing and X moves are
                // allowed and its length is within 1 of Width.
                var excludeEndPointsFromSnapping = !EnableResize || !EnableChangeLocationX || Math.Abs(dimensionLength - EditableShape.Width) > 1;
                var dimensionsCount = dimensions.Count;
                AppendDimension(start, end, excludeEndPointsFromSnapping);

                if (dimensionsCount < dimensions.Count && !excludeEndPointsFromSnapping)
                {
                    m_dimensionWidth = dimensions[dimensions.Count - 1];
                }
            }
        }

        protected virtual void OnUpdateDimensions()
        {
        }

        /// <summary>
        /// Adds the thickness dimension and records it as m_dimensionThickness; skipped when
        /// thickness is below 1, the ends coincide, or resizing or Y moves are disabled.
        /// </summary>
        private void AppendDimensionY(Point2D start, Point2D end)
        {
            if (EditableShape.Thickness < 1 || start.Equals(end, 0.01))
            {
                return;
            }

            if (!EnableResize || !EnableChangeLocationY)
            {
                return;
            }

            int count = dimensions.Count;
            AppendDimension(start, end);

            if (count < dimensions.Count)
            {
                m_dimensionThickness = dimensions[dimensions.Count - 1];
            }
        }

        protected virtual bool EnabledDimensionDistanceToCeiling => false;

        /// <summary>
        /// Adds a vertical dimension from the object's top, local (0, Thickness), to the face
        /// surface's top bound; it exists only when a subclass enables it and the view is a face
        /// view with a face.
        /// </summary>
        private void AppendEditFaceDimensionsY()
        {
            if (!EnabledDimensionDistanceToCeiling)
            {
                return;
            }

            BaseFaceView faceView = View as BaseFaceView;
            if (faceView == null || faceView.Face == null)
            {
                return;
            }

            Rectangle2D surfaceBounds = faceView.Face.Surface.MainRegion.Area.GetBounds();
            int count = dimensions.Count;
            Point2D temp = EditableShape.Matrix.Transform(new Point2D(0, EditableShape.Thickness));
            AppendDimension(temp, new Point2D(temp.X, surfaceBounds.MaxY));

            if (count < dimensions.Count)
            {
                m_dimensionDistanceToCeiling = dimensions[dimensions.Count - 1];
            }
        }

        /// <summary>
        /// In floor view, an unrotated object whose user location is not Center shifts the distance
        /// dimension by 80 + Thickness along the negated normal, for example 380 for thickness 300;
        /// rotated or Center objects get 0. ReverseDistanceDimensions flips the side. Wall view
        /// shifts up by Thickness + 80; other views do not shift.
        /// </summary>
        protected virtual Vector2D GetDimensionShiftForDistanceX(Vector2D ortX)
        {
            if (double.IsNaN(EditableShape.OrtXLength))
            {
                return Vector2D.Zero;
            }

            if (View.RepresentedViewMode == ViewModes.Floor)
            {
                double objectRotationAngle = EditableShape.Angle;
                double delta = 80;

                if (Math.Abs(ModifiedObjectAngle) > 0.01 || EditableShape.UserLocationType == UserLocationTypes.Center)
                {
                    delta = 0;
                }
                else if (Math.Abs(objectRotationAngle) < 90 && !ReverseDistanceDimensions)
                {
                    objectRotationAngle = Math.PI / 2 - Math.Abs(objectRotationAngle % 90 * Math.PI / 180);
                    delta += EditableShape.Thickness * Math.Sin(objectRotationAngle);
                }

                var ortXNormalized = -ortX.Normal();
                if (ReverseDistanceDimensions)
                {
                    ortXNormalized *= -1;
                }

                return ortXNormalized * delta;
            }

            if (View.RepresentedViewMode == ViewModes.Wall)
            {
                return Vector2D.OrtY * (EditableShape.Thickness + 80);
            }

            return Vector2D.Zero;
        }

        private bool AllowChangeDimension(SimpleDimension dimension)
        {
            if (dimension == null)
            {
                return false;
            }

            if (dimension == m_dimensionWidth)
            {
                return true;
            }

            if (dimension == m_dimensionThickness)
            {
                return true;
            }

            if (dimension == m_dimensionDistanceToCeiling)
            {
                return true;
            }

            if (transformType == TransformTypes.Free)
            {
                return true;
            }


            return false;
        }

        /// <summary>
        /// Dimensions with a NaN end are dropped; the rest get font size 10 and the tool's
        /// dimension colour.
        /// </summary>
        private void AppendDimension(Point2D start, Point2D end, bool autoCreated = false)
        {
            if (Point2D.IsNaN(start) || Point2D.IsNaN(end))
            {
                return;
            }

            var listOfDimensions = dimensions;
            var dimension = new SimpleDimension(new AssociatedMode(), start, end, 0) { AutoCreated = autoCreated };
            dimension.FontData.Size = 10;
            dimension.FontData.Color = ColorSchema.TransformObjectDimensionColor;
            listOfDimensions.Add(dimension);
        }

        /// <summary>
        /// The object's origin in parent coordinates, plus the user origin when that is not zero.
        /// </summary>
        private Point2D GetObjectLocation()
        {
            Point2D objectLocation = EditableShape.ParentMatrix.Transform(EditableShape.Origin);

            if (!EditableShape.UserOrigin.IsZero())
            {
                objectLocation += EditableShape.ParentMatrix.Transform(EditableShape.UserOrigin);
            }

            return objectLocation;
        }

        /// <summary>
        /// Returns the user X axis together with the negated normal of the unrotated object X axis,
        /// not the object X axis itself.
        /// </summary>
        private Tuple<Vector2D, Vector2D> GetObjectOrts()
        {

            Vector2D objectOrtX = EditableShape.Matrix.Transform(Vector2D.OrtX);
            Vector2D userCsOrtX = EditableShape.ParentMatrix.Transform(EditableShape.UserOrtX);
            if (!Double.IsNaN(EditableShape.Angle))
            {
                objectOrtX = objectOrtX.Rotate(-EditableShape.Angle * Math.PI / 180);
            }

            var objectOrtY = -objectOrtX.Normal();

            return new Tuple<Vector2D, Vector2D>(userCsOrtX, objectOrtY);
        }

        /// <summary>
        /// At most one edit box exists; Unload disposes the previous one before Load builds a new
        /// one.
        /// </summary>
        private NumericUpDownEx editFaceDimension;

        protected void UnloadTransformDimensionTextBox()
        {
            if (editFaceDimension == null)
            {
                return;
            }

            editFaceDimension.ValueChanged -= EditFaceDimension_ValueChanged;
            View.Controls.Remove(editFaceDimension);
            if (editFaceDimension == null)
            {
                return;
            }

            editFaceDimension.Dispose();
            editFaceDimension = null;
        }

        /// <summary>
        /// The minimum is 0 by default, MinSideSize for width and thickness, and 1 in Free mode.
        /// The maximum is 10000, or for the ceiling distance the level height minus LocationY minus
        /// MinSideSize: 2700 - 800 - 10 = 1890.
        /// </summary>
        protected void LoadTransformDimensionTextBox(SimpleDimension dimension)
        {
            UnloadTransformDimensionTextBox();
            editFaceDimension = new NumericUpDownEx();
            editFaceDimension.SetValue(DoubleEx.Empty);
            editFaceDimension.Maximum = 10000;
            decimal minimum = default(decimal);
            if (dimension == m_dimensionWidth)
            {
                minimum = (decimal) MinSideSize;
            }

            if (dimension == m_dimensionThickness)
            {
                minimum = (decimal) MinSideSize;
            }

            if (transformType == TransformTypes.Free)
            {
                minimum = 1;
            }

            editFaceDimension.Minimum = minimum;

            if (dimension == m_dimensionDistanceToCeiling)
            {
                editFaceDimension.Maximum = (decimal) (Get.CurLevel.Height - EditableShape.LocationY - MinSideSize);
            }

            editFaceDimension.Size = new Size(64, 24).CompensateDpi();
            editFaceDimension.VisibleButtons = false;
            editFaceDimension.VisibleIncrementButton = true;
            editFaceDimension.UseUnitsFromSettings = true;
            editFaceDimension.VisibleUnit = true;
            editFaceDimension.ValueChanged += EditFaceDimension_ValueChanged;
            editFaceDimension.BorderStyle = BorderStyle.FixedSingle;
            editFaceDimension.Tag = dimension;
            SetEditDimensionLocation(dimension);
            View.Controls.Add(editFaceDimension);
            editFaceDimension.Value = (decimal) dimension.CalculatedValue;
            editFaceDimension.Font = new Font(Get.SkinManager.RegularFontFamily, (float) dimension.FontData.Size);
            editFaceDimension.FocusAndShowUnit();
            View.Invalidate();
        }

        /// <summary>
        /// Centres the box on the dimension's midpoint in screen pixels.
        /// </summary>
        private void SetEditDimensionLocation(SimpleDimension dimension)
        {
            if (dimension == null || editFaceDimension == null)
            {
                return;
            }

            double x = (dimension.StartPoint.X + dimension.EndPoint.X) / 2;
            double y = (dimension.StartPoint.Y + dimension.EndPoint.Y) / 2;
            var pt = View.Transform(new Point2D(x, y));
            editFaceDimension.Location = new System.Drawing.Point((int) pt.X - editFaceDimension.Width / 2, (int) pt.Y - editFaceDimension.Height / 2);
        }

        /// <summary>
        /// Sends a typed value by dimension kind: Free mode sets the segment length, width and
        /// thickness go to their setters, and the ceiling distance changes thickness by old minus
        /// new (1000 → 900 adds 100). Any other dimension moves the object. An empty box just
        /// closes.
        /// </summary>
        private void EditFaceDimension_ValueChanged(object sender, EventArgs e)
        {
            editFaceDimension = sender as NumericUpDownEx;

            if (!editFaceDimension.Empty)
            {
                double newLength = editFaceDimension.GetValue();
                var dimension = (SimpleDimension) editFaceDimension.Tag;

                if (transformType == TransformTypes.Free)
                {
                    ChangeCurrentSegmentLengthFromTextBox(newLength);
                    return;
                }

                if (dimension == m_dimensionWidth)
                {
                    ModifiedObjectWidth = newLength;
                }
                else if (dimension == m_dimensionThickness)
                {
                    ModifiedObjectThickness = newLength;
                }
                else if (dimension == m_dimensionDistanceToCeiling)
                {
                    var delta = dimension.CalculatedValue - newLength;
                    ModifiedObjectThickness += delta;
                }
                else
                {
                    SetNewDistanceFromTextBox(dimension, newLength);
                }

                UnloadTransformDimensionTextBox();
                PerformUpdate();
                View.Focus();
            }
            else
            {
                UnloadTransformDimensionTextBox();
                View.Focus();
            }
        }

        /// <summary>
        /// Moves the object along the dimension's start-to-end direction by current minus new
        /// value, turned into the object frame; a dimension changed from 500 to 450 moves it 50
        /// toward the end point.
        /// </summary>
        protected virtual void SetNewDistanceFromTextBox(SimpleDimension dimension, double newDistance)
        {
            Vector2D dirVect = new Vector2D(dimension.StartPoint, dimension.EndPoint);
            dirVect.Normalize();
            Vector2D editDist = (dimension.CalculatedValue - newDistance) * dirVect;
            double angle = -EditableShape.OrtX.GetAngle(Vector2D.OrtX);
            editDist = editDist.Rotate(angle);
            EditableShape.Location += editDist;
            StoreState(FrameworkStrings.TRANSFORM_TOOL_MOVE_OBJECT);
        }

        private void ChangeCurrentSegmentLengthFromTextBox(double newLength)
        {
            CurrentSegmentLength = newLength;
            UnloadTransformDimensionTextBox();
            ConvertCurvesToLines();
            View.Invalidate();
            View.Focus();
        }

        public override ToolSnapModes GetSupportedSnapModes()
        {
            return base.GetSupportedSnapModes() | ToolSnapModes.ToGoldenRatio;
        }

        protected override void ActivateSnapping()
        {
            Snapping = new PritezaSnapping(View as PritezaView);
            base.ActivateSnapping();
        }


        /// <summary>
        /// Runs after a move step: Standard mode tries the contour snap lines first and falls back
        /// to corner-point snapping; Free mode snaps by the current hot point. The chosen snap
        /// entity is handed to the manager for display.
        /// </summary>
        protected virtual void SnapObjectAfterMove()
        {
            if (!EnableMove)
            {
                return;
            }

            SnapEntity entity = null;
            if (TransformType == TransformTypes.Standard)
            {
                if (!(SnapLinesPositions.Count > 0 && SnapObjectWithContourLines(out entity)))
                {
                    SnapStandardObjectLocation(out entity);
                }
            }
            else if (TransformType == TransformTypes.Free)
            {
                SnapFreeModeLocation(out entity);
            }

            Manager.SnapEntity = entity;
        }

        protected virtual List<SnapLine> SnapLinesPositions => snapLinesPositions;

        protected virtual List<SnapHotPoint> SnapHotPointsPositions => snapHotPointsPositions;

        /// <summary>
        /// Tries each corner candidate from the same starting Location and snaps its view-space
        /// position. A candidate that snapping leaves unmoved is skipped; among the rest, the one
        /// with the shortest snap that still passes CheckCorrect after the axis locks wins.
        /// Snapping runs again for the winner so snapEntity describes that point.
        /// </summary>
        private void SnapStandardObjectLocation(out SnapEntity snapEntity)
        {
            snapEntity = null;
            if (TransformType == TransformTypes.Free)
            {
                return;
            }

            AffineTransform m = EditableShape.Matrix;
            AffineTransform curMatrix = EditableShape.GetCurrentMatrix();

            double currentMinLen = double.MaxValue;
            Point2D minLenPoint = Point2D.NaN;
            Point2D prevLoc = EditableShape.Location;
            Point2D newLocation = Point2D.NaN;

            foreach (SnapHotPoint sp in SnapHotPointsPositions)
            {
                EditableShape.Location = prevLoc;

                Point2D allPotentialLocationHotPoints = new Point2D(sp.X * EditableShape.Width, sp.Y * EditableShape.Thickness);
                Point2D transAllPotentialLocationHotPoints = m.Transform(allPotentialLocationHotPoints);

                Point2D realSnappingLocationHotPointTransformed = base.Transform(transAllPotentialLocationHotPoints, out snapEntity);
                double d = transAllPotentialLocationHotPoints.DistanceSqr(realSnappingLocationHotPointTransformed);

                if (Math.Abs(d) < 1e-5)
                {
                    continue;
                }

                if (d < currentMinLen)
                {
                    Point2D oldLocation = EditableShape.Location;

                    Vector2D offset = curMatrix.Inverse.Transform(realSnappingLocationHotPointTransformed - transAllPotentialLocationHotPoints);
                    Point2D totalOffsetAppliedLocation = prevLoc + offset;
                    EditableShape.Location = totalOffsetAppliedLocation;
                    if (!EnableChangeLocationX)
                    {
                        EditableShape.Location = new Point2D(oldLocation.X, EditableShape.Location.Y);
                    }

                    if (!EnableChangeLocationY)
                    {
                        EditableShape.Location = new Point2D(EditableShape.Location.X, oldLocation.Y);
                    }

                    if (!CheckCorrect())
                    {
                        EditableShape.Location = oldLocation;
                    }
                    else
                    {
                        currentMinLen = d;
                        minLenPoint = transAllPotentialLocationHotPoints;
                        newLocation = EditableShape.Location;
                    }
                }
            }

            if (!minLenPoint.IsNaN())
            {
                base.Transform(minLenPoint, out snapEntity);
            }

            if (!newLocation.IsNaN())
            {
                EditableShape.Location = newLocation;
            }
        }

        private bool SnapObjectWithContourLines(out SnapEntity snapEntity)
        {
            Point2D prevLocation = EditableShape.Location;
            // Both snapping calls move the object through ShiftObject and read its current edges
            // through GetObjectSnapLines. The result is true when the location changed, contour
            // lines were found or a snap offset came back.
            Line2DCollection lines = Snapping.SnapToContour(ShiftObject, GetObjectSnapLines, ToolSnapDistance, out snapEntity);
            Vector3D snapDelta = Snapping.BaseSnapToLines(ShiftObject, GetObjectSnapLines, lines, new Line2DCollection(), ref snapEntity, null);
            if (!Vector3D.IsNaN(snapDelta))
            {
                if (!EnableChangeLocationX)
                {
                    snapDelta.X = 0;
                }

                if (!EnableChangeLocationY)
                {
                    snapDelta.Y = 0;
                }

                ContourLinesSnapEntity contourLinesSnapEntity = snapEntity as ContourLinesSnapEntity;
                contourLinesSnapEntity?.ApplyTransformation(AffineTransform.GetTranslateInstance(new Vector2D(snapDelta.X, snapDelta.Y)));
            }

            Manager.SnapEntity = snapEntity;
            return prevLocation != EditableShape.Location || lines.Count > 0 || !Vector3D.IsNaN(snapDelta);
        }

        /// <summary>
        /// Converts a view-space snap shift into Location space through the inverse current matrix,
        /// after zeroing locked axes.
        /// </summary>
        protected virtual void ShiftObject(Vector3D shift)
        {
            AffineTransform cur = EditableShape.GetCurrentMatrix();

            if (!EnableChangeLocationX)
            {
                shift.X = 0;
            }

            if (!EnableChangeLocationY)
            {
                shift.Y = 0;
            }

            Vector2D v = new Vector2D(shift.X, shift.Y);
            EditableShape.Location += cur.Inverse.Transform(v);
        }

        /// <summary>
        /// Builds the snap lines in view space from SnapLinesPositions, sorts them with
        /// LinesDistanceComparer relative to the cursor, and reverses the sorted order.
        /// </summary>
        private Line2DCollection GetObjectSnapLines()
        {
            var m = EditableShape.Matrix;
            var result = new Line2DCollection();
            foreach (var sp in SnapLinesPositions)
            {
                var p1 = new Point2D(sp.X1 * EditableShape.Width, sp.Y1 * EditableShape.Thickness);
                var p2 = new Point2D(sp.X2 * EditableShape.Width, sp.Y2 * EditableShape.Thickness);
                result.Add(m.Transform(p1), m.Transform(p2));
            }

            var p = ToolEventArgs.OriginalCursorPosition;
            result.Sort(new LinesDistanceComparer(p));
            result.Reverse();
            return result;
        }

        public override Point2D Transform(Point2D p, out SnapEntity snapEntity)
        {
            return TransformPoint(p, out snapEntity);
        }

        /// <summary>
        /// Clears the per-event snap state, then picks the snapping for the active handle. Moves
        /// pass through unchanged, because SnapObjectAfterMove snaps them. Rotation stays raw,
        /// control points and arc centres use their own snapping, Standard vertices try golden
        /// ratio, then axis lines, then default snapping, and Free vertices use guide lines once
        /// the shape has more than two faces.
        /// </summary>
        public Point2D TransformPoint(Point2D p, out SnapEntity snapEntity)
        {
            snapEntity = null;
            m_weAreUsingLastsnapline = false;
            m_pointsForCircles.Clear();
            ClearLinesForListing();
            if (ActiveZone is Point2D)
            {
                return p;
            }

            if (ActiveZone is HotPoint)
            {
                HotPoint hp = (HotPoint) ActiveZone;
                if (hp.Type == HotPointTypes.Rotate)
                {
                    return p;
                }

                if (hp.State == HotPointStates.ControlPoint)
                {
                    return CalculateCutveControlPoints(p);
                }

                if (hp.State == HotPointStates.ArcCenter)
                {
                    return TransformArcCenterSnap(hp, p);
                }

                if (TransformType == TransformTypes.Standard && hp.State == HotPointStates.Default)
                {
                    var goldenRatiSnap = TransformHotPointOnGoldenRasioLine(hp, p, out snapEntity);
                    if (!goldenRatiSnap.IsNaN())
                    {
                        return goldenRatiSnap;
                    }

                    var hotPointTransform = TransformHotPointHorizonAndVertivaleAxisLine(hp, p, out snapEntity);
                    if (!hotPointTransform.IsNaN())
                    {
                        return hotPointTransform;
                    }

                    return base.Transform(p, out snapEntity);
                }

                if (TransformType == TransformTypes.Free && EditableShape.Count > 2)
                {
                    return CalculateFreeSnapping(p, out snapEntity);
                }
            }

            return TransformDefaultHotPoint(p, out snapEntity);
        }

        /// <summary>
        /// Snaps an edge handle along its own movement axis. The axis comes from the corner hot
        /// points (7→4 for horizontal, 5→4 for vertical), a 0.2-long segment through the cursor is
        /// snapped against the scene, and the offset is used only if it is within ToolSnapDistance.
        /// Corner handles get NaN, so the caller falls through.
        /// </summary>
        private Point2D TransformHotPointHorizonAndVertivaleAxisLine(HotPoint hp, Point2D p, out SnapEntity snapEntity)
        {
            snapEntity = null;
            Vector2D horInteger = hotPointsManager.HotPoints[4].Point - hotPointsManager.HotPoints[7].Point;
            Vector2D verInteger = hotPointsManager.HotPoints[4].Point - hotPointsManager.HotPoints[5].Point;
            horInteger.Normalize();
            verInteger.Normalize();
            Line2D currentLine = null;
            if (hp.Type == HotPointTypes.Top || hp.Type == HotPointTypes.Bottom)
            {
                currentLine = new Line2D(p + verInteger * 0.1, p - verInteger * 0.1);
            }
            else if (hp.Type == HotPointTypes.Left || hp.Type == HotPointTypes.Right)
            {
                currentLine = new Line2D(p + horInteger * 0.1, p - horInteger * 0.1);
            }

            if (currentLine == null)
            {
                return Point2D.NaN;
            }

            Vector3D v = Snapping.SnapLines(new Line2DCollection { currentLine }, Get.UIManager.SnapMode, false, out snapEntity);
            Vector2D transformedPoint = new Vector2D(v.X, v.Y);
            if (transformedPoint.IsNaN() || transformedPoint.Length() > ToolSnapDistance)
            {
                return Point2D.NaN;
            }

            snapEntity = new SingleLineSnapEntity(new Line2D(p + transformedPoint, currentLine.GetVector(true)));
            return p + transformedPoint;
        }

        protected Point2D TransformDefaultHotPoint(Point2D p, out SnapEntity snapEntity)
        {
            return base.Transform(p, out snapEntity);
        }

        /// <summary>
        /// Snaps the current hot point and moves Location by the resulting offset in Location
        /// space, with the axis locks applied; the move is undone if it breaks CheckCorrect.
        /// </summary>
        protected virtual void SnapFreeModeLocation(out SnapEntity snapEntity)
        {
            snapEntity = null;
            HotPoint currentHotPoint = HotPoints.Current;

            if (currentHotPoint == null)
            {
                return;
            }

            Point2D transformedPoint = base.Transform(currentHotPoint.Point, out snapEntity);
            var middleMatrix = EditableShape.GetCurrentMatrix();
            Vector2D deltaSnapping = middleMatrix.Inverse.Transform(transformedPoint - currentHotPoint.Point);

            if (!EnableChangeLocationX)
            {
                deltaSnapping.X = 0;
            }

            if (!EnableChangeLocationY)
            {
                deltaSnapping.Y = 0;
            }

            var prevLoc = EditableShape.Location;
            EditableShape.Location += deltaSnapping;

            if (!CheckCorrect())
            {
                EditableShape.Location = prevLoc;
            }
        }

        private void ClearLinesForListing()
        {
            m_linesForSnapping.Clear();
            GoldenRatioLines.Clear();
        }

        /// <summary>
        /// Builds two guide lines for dragging the start vertex of the single selected face: one
        /// through the far end of the previous face, along the face before that, and one through
        /// this face's end along the next face. Both are extended 10000 units each way. Nothing is
        /// built for fewer than 3 faces, a triangle of straight lines, more or less than one
        /// selected face, no mouse capture, or the second-to-last face of an open shape.
        /// </summary>
        private void BuildSpecifiedPaintInformation()
        {
            m_linesForSnapping.Clear();

            if (EditableShape.Count < 3)
            {
                return;
            }

            if (EditableShape.Count == 3 && !EditableShape.ContainsCurves())
            {
                return;
            }

            if (EditableShape.SelectedCount != 1)
            {
                return;
            }

            if (!View.Capture)
            {
                return;
            }

            LightFace face = EditableShape.SelectedFaces[0];
            int index = EditableShape.Faces.IndexOf(face);
            if (NonClosedFreeShape && index == EditableShape.Count - 2)
            {
                return;
            }

            LightFace prew = EditableShape.Faces.GetPrevFace(EditableShape.Faces.GetPrevFace(face));
            LightFace next = EditableShape.Faces.GetNextFace(face);

            Line2D lineForSnapOfCurrentLine_1 = prew.GetSnapLineAtEnd();
            Line2D lineForSnapOfCurrentLine_2 = next.GetSnapLineAtBeginning();
            var m = EditableShape.Matrix;

            lineForSnapOfCurrentLine_1 = lineForSnapOfCurrentLine_1.Transform(m);
            lineForSnapOfCurrentLine_2 = lineForSnapOfCurrentLine_2.Transform(m);

            StreightLine2D lineForSnapOfCurrentLine_1_Streight = new StreightLine2D(lineForSnapOfCurrentLine_1.GetP1(), lineForSnapOfCurrentLine_1.GetP2());
            StreightLine2D lineForSnapOfCurrentLine_2_Streight = new StreightLine2D(lineForSnapOfCurrentLine_2.GetP1(), lineForSnapOfCurrentLine_2.GetP2());
            lineForSnapOfCurrentLine_1_Streight = GetExtendedLine(lineForSnapOfCurrentLine_1_Streight);
            lineForSnapOfCurrentLine_2_Streight = GetExtendedLine(lineForSnapOfCurrentLine_2_Streight);
            lineForSnapOfCurrentLine_1 = new Line2D(lineForSnapOfCurrentLine_1_Streight.P1, lineForSnapOfCurrentLine_1_Streight.P2);
            lineForSnapOfCurrentLine_2 = new Line2D(lineForSnapOfCurrentLine_2_Streight.P1, lineForSnapOfCurrentLine_2_Streight.P2);

            m_linesForSnapping.Add(lineForSnapOfCurrentLine_1);
            m_linesForSnapping.Add(lineForSnapOfCurrentLine_2);
        }

        /// <summary>
        /// With object snapping on, the point goes to the nearest guide line within the pixel snap
        /// distance; otherwise, or when no guide is close enough, default snapping is used.
        /// </summary>
        private Point2D CalculateFreeSnapping(Point2D p, out SnapEntity snapEntity)
        {
            if (!Get.UIManager.IsSnapModeSupported(ToolSnapModes.ToObjects))
            {
                return TransformDefaultHotPoint(p, out snapEntity);
            }

            BuildSpecifiedPaintInformation();
            var distance = View.ToolSnapDistance / View.GetScale();
            double dist = double.MaxValue;
            Line2D lineSnap = null;
            foreach (var l in m_linesForSnapping)
            {
                var d = l.PtLineDist(p);
                if (d < distance && d < dist)
                {
                    dist = d;
                    lineSnap = l;
                }
            }

            if (lineSnap == null)
            {
                return base.Transform(p, out snapEntity);
            }

            snapEntity = null;
            return RingTools.FindNearestPoint(lineSnap, p);
        }

        /// <summary>
        /// An arc centre must lie on the perpendicular bisector of the chord, so the cursor is
        /// projected onto it. The helper's candidate centres are kept for drawing, and the nearest
        /// one is used instead when object snapping is on and it lies within the pixel snap
        /// distance of the projection.
        /// </summary>
        private Point2D TransformArcCenterSnap(HotPoint hp, Point2D p)
        {
            bool snappingToObjectsIsSupporter = Get.UIManager.IsSnapModeSupported(ToolSnapModes.ToObjects);

            Arc2D arc2D = (Arc2D) EditableShape.Faces[(int) hp.Tag].Shape;
            var matrix = EditableShape.Matrix;
            Point2D arcP1 = matrix.Transform(arc2D.GetP1());
            Point2D arcP2 = matrix.Transform(arc2D.GetP2());

            Line2D chord = new Line2D(arcP1, arcP2);
            var tangent = chord.GetPerpendicularLineAtPoint(chord.GetCenterPoint());
            var tangentSegment = new Segment2D(tangent.GetP1(), tangent.GetP2());
            var maxDistToPoint = View.ToolSnapDistance / View.GetScale();
            var allSnapCenters = TransformationsHelper.GetArcCenterSnapPoints(EditableShape, (int) hp.Tag, tangentSegment, matrix);
            m_pointsForCircles.AddRange(allSnapCenters);
            var toCursorNearestSnapCenter = allSnapCenters.GetNearestPointTo(p);
            var cursorProject = tangentSegment.Project(p);

            if (snappingToObjectsIsSupporter && !toCursorNearestSnapCenter.IsNaN() && toCursorNearestSnapCenter.Distance(cursorProject) < maxDistToPoint)
            {
                return toCursorNearestSnapCenter;
            }
            else
            {
                return cursorProject;
            }
        }

        /// <summary>
        /// Snaps a curve control point to the direction lines of the previous and next faces: to
        /// their crossing when it is within the snap distance (both guides shown), otherwise to the
        /// nearer single line if its projection is within reach. Equal distances, a missing line or
        /// object snapping being off leave the point unchanged.
        /// </summary>
        private Point2D CalculateCutveControlPoints(Point2D p)
        {
            m_snapLine1 = null;
            m_snapLine2 = null;

            if ((Get.UIManager.SnapMode & ToolSnapModes.ToObjects) != ToolSnapModes.ToObjects)
            {
                return p;
            }

            var distance = View.ToolSnapDistance / View.GetScale();
            HotPoint current = HotPoints.Current;
            LightFace currentFace = EditableShape.Faces[(int) current.Tag];
            LightFace prevFace = EditableShape.Faces.GetPrevFace(currentFace);
            LightFace nextFace = EditableShape.Faces.GetNextFace(currentFace);
            StreightLine2D prevFaceDirection = GetControlPointDirection(prevFace, true);
            StreightLine2D nextFaceDirection = GetControlPointDirection(nextFace, false);

            double prevFaceDirDist = double.MaxValue, nextFaceDirDist = double.MaxValue;
            if (prevFaceDirection != null)
            {
                prevFaceDirDist = prevFaceDirection.Project(p).Distance(p);
            }

            if (nextFaceDirection != null)
            {
                nextFaceDirDist = nextFaceDirection.Project(p).Distance(p);
            }

            if (prevFaceDirection != null && nextFaceDirection != null)
            {
                Line2D prev = new Line2D(prevFaceDirection.P1, prevFaceDirection.P2);
                Line2D next = new Line2D(nextFaceDirection.P1, nextFaceDirection.P2);
                Point2D intersection = RingTools.CalculateCrossPoint(prev, next);
                if (!Point2D.IsNaN(intersection) && p.Distance(intersection) < distance)
                {
                    m_weAreUsingLastsnapline = true;
                    m_snapLine1 = GetExtendedLine(prevFaceDirection);
                    m_snapLine2 = GetExtendedLine(nextFaceDirection);
                    return intersection;
                }
            }

            if (prevFaceDirection == null || nextFaceDirection == null)
            {
                return p;
            }

            Point2D transformed;

            if (prevFaceDirDist < nextFaceDirDist)
            {
                transformed = prevFaceDirection.Project(p);
                m_snapLine1 = prevFaceDirection;
            }
            else if (nextFaceDirDist < prevFaceDirDist)
            {
                transformed = nextFaceDirection.Project(p);
                m_snapLine1 = nextFaceDirection;
            }
            else
            {
                return p;
            }

            if (transformed.Distance(p) < distance)
            {
                m_weAreUsingLastsnapline = true;
                m_snapLine1 = GetExtendedLine(m_snapLine1);
                return transformed;
            }

            return p;
        }

        /// <summary>
        /// Pushes both ends 10000 units outward along the line's direction, so the drawn guide
        /// crosses the visible area.
        /// </summary>
        private static StreightLine2D GetExtendedLine(StreightLine2D tempLine)
        {
            var v = tempLine.P1 - tempLine.P2;
            v.Normalize();
            Point2D p1 = tempLine.P1 + v * 10000;
            Point2D p2 = tempLine.P2 - v * 10000;
            return new StreightLine2D(p1, p2);
        }

        /// <summary>
        /// For a quadratic neighbour the line runs from its control point toward the end it shares
        /// with the current face (end for the previous face, start for the next), which follows the
        /// curve's tangent there; other faces give the line through their two ends.
        /// </summary>
        private StreightLine2D GetControlPointDirection(LightFace face, bool prev)
        {
            AffineTransform m = EditableShape.Matrix;
            if (face == null)
            {
                return null;
            }

            if (face.Shape is QuadCurve2D)
            {
                var controlPoint = m.Transform(((QuadCurve2D) face.Shape).GetCtrlPt());
                Point2D sPoint = (prev == true) ? face.EndPoint : face.StartPoint;
                sPoint = m.Transform(sPoint);
                var vector = sPoint - controlPoint;
                return new StreightLine2D(controlPoint, vector);
            }
            else
            {
                var p1 = m.Transform(face.StartPoint);
                var p2 = m.Transform(face.EndPoint);
                return new StreightLine2D(p1, p2);
            }
        }

        private List<Line2D> GoldenRatioLines { get; set; }

        /// <summary>
        /// Computes golden-ratio lines between the handle opposite the dragged one and the dragged
        /// one, and snaps the original cursor position to them. A result equal to p returns p, and
        /// no result gives NaN, so TransformPoint tries the axis snapping next.
        /// </summary>
        private Point2D TransformHotPointOnGoldenRasioLine(HotPoint hp, Point2D p, out SnapEntity snapEntity)
        {
            GoldenRatioLines.Clear();
            if (Get.UIManager.IsSnapModeSupported(ToolSnapModes.ToGoldenRatio) && TransformType == TransformTypes.Standard)
            {
                Point2D dragedHotPoint = hp.Point;
                Point2D fixedHotPoint = hotPointsManager.GetOppositeHotPoint(hp);
                if (fixedHotPoint.IsNaN())
                {
                    return base.Transform(p, out snapEntity);
                }

                Vector2D ortToCurrentHotPointX = EditableShape.Matrix.Transform(Vector2D.OrtX);
                Vector2D ortToCurrentHotPointY = EditableShape.Matrix.Transform(Vector2D.OrtY);

                GoldenRatioLines = GoldenRatioHelper.GetGoldenRatioLines(fixedHotPoint, dragedHotPoint, ortToCurrentHotPointX, ortToCurrentHotPointY);
                var grSnap = DoGoldenRatio(fixedHotPoint, ToolEventArgs.OriginalCursorPosition, ortToCurrentHotPointX, ortToCurrentHotPointY, out snapEntity);

                if (!grSnap.IsNaN())
                {
                    if (grSnap.DistanceSqr(p) < 1e-5)
                    {
                        return p;
                    }

                    return grSnap;
                }
            }

            snapEntity = null;
            return Point2D.NaN;
        }
    }
}
