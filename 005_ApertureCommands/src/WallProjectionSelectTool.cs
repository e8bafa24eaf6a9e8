/*
 * Selects walls, mural construction faces and the wall face projection line in plan, and lets the
 * user type a new projection distance. GetBackgroundObject tests walls first, then mural faces in
 * wall edit mode, then the projection line; in projection mode it rebuilds the static FrontSegment
 * from the current wall face each time. OnEndOperation deselects, runs the matching select command
 * and switches between top and 3D views. OnStartOperation opens a numeric input when the press
 * lands on the distance label, and a value change writes ProjectionDistance and closes that input.
 * FrontSegment is shared: EditWallProjectionLineTool needs it to activate, and
 * RoomFaceMultiSelectTool also uses FindNearestConstructionFace.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Framework.UI.Tools;
using Priteza.Geom2D;
using Priteza.Datamodel.Architect;
using Priteza.Framework.UI.Graphics;
using Priteza.Geom2D.Shapes;
using System.Drawing;
using Priteza.Framework;
using Priteza.Framework.Skin.Controls;
using System.Windows.Forms;
using Priteza.Framework.Util;
using Priteza.Framework.Skin;
using Priteza.Datamodel.Architect.Murals;
using System.Drawing.Drawing2D;
using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Framework.UI;

namespace ApertureCommands
{
    public class WallProjectionSelectTool : SimpleSelectTool
    {
        /// <summary>
        /// The inline distance input; it is null whenever it is not on screen, and
        /// ShowProjectionInput clears any previous one first, so at most one is attached to the
        /// view.
        /// </summary>
        private NumericUpDownEx wallFaceProjectionLineDistanceControl;

        public WallProjectionSelectTool(ToolManager toolManager)
            : base(toolManager)
        {
        }

        /// <summary>
        /// Метод проверяет, что мы находимся в режиме, когда работаем с фронтенной линией стены
        /// </summary>
        protected virtual bool IsWallEditMode
        {
            get
            {
                // True in the two room control work modes; only there can a click pick mural faces
                // and wall faces rather than whole walls.
                return Priteza.Framework.Get.UIManager.WorkMode == WorkModes.ControlPointsRoom || Priteza.Framework.Get.UIManager.WorkMode == WorkModes.ControlCoverageRoom;
            }
        }

        public override bool CanActivate
        {
            get
            {
                // Never active in the roof area work mode, on top of whatever the base tool
                // requires.
                return base.CanActivate && Priteza.Framework.Get.UIManager.WorkMode != WorkModes.RoofArea;
            }
        }

        /// <summary>
        /// Метод показывает, что пользователь должен видеть линию проекции выбранной стены
        /// </summary>
        public static bool IsWallProjectionMode
        {
            get
            {
                // The projection line is shown only in a room control work mode, outside output
                // mode and in the top view; failing any one check rules it out.
                if (Priteza.Framework.Get.UIManager.WorkMode != WorkModes.ControlPointsRoom && Priteza.Framework.Get.UIManager.WorkMode != WorkModes.ControlCoverageRoom)
                {
                    return false;
                }
                if (PritezaView.OutputMode)
                {
                    return false;
                }
                return Priteza.Framework.Get.UIManager.ViewMode == ViewModes.FromAbove;
            }
        }

        protected override object GetBackgroundObject(Point2D p)
        {
            Level curLevel = Priteza.Framework.Get.CurLevel;
            if (curLevel != null)
            {
                // Walls come first, so a point over any wall on the level returns the wall even
                // where a mural face or the projection line would also match.
                foreach (var wall in curLevel.Walls)
                {
                    if (wall.GetShapeOnGround().Contains(p))
                    {
                        return wall;
                    }
                }
            }

            if (this.IsWallEditMode)
            {
                ConstructionFace muralConstructionFace = FindNearestConstructionFace(p);
                if (muralConstructionFace != null)
                {
                    return muralConstructionFace;
                }
            }

            if (IsWallProjectionMode)
            {
                // Asking in projection mode also refreshes FrontSegment from the current wall
                // face, which Draw and IsReadyForStartEdit then read.
                FrontSegment = GetTemporaryWallFaceProjectionLineSegment();
                GeneralPath segmentArea = this.GetFrontSegmentArea(FrontSegment);

                if (segmentArea != null && segmentArea.Contains(p))
                {
                    return FrontSegment;
                }
            }

            return base.GetBackgroundObject(p);
        }

        /// <summary>
        /// Метод возвращает особую грань стены по точке
        /// </summary>
        static internal ConstructionFace FindNearestConstructionFace(Point2D p)
        {
            // With no current room there are no faces to test.
            Room curRoom = Priteza.Framework.Get.CurRoom;
            if (curRoom == null)
            {
                return null;
            }

            double minDist = double.MaxValue;
            ConstructionFace res = null;
            // The only candidates are faces of visible murals that are not vertical murals and
            // whose shape is a line; each line is first moved into global coordinates with the
            // construction's matrix.
            foreach (ConstructionFace cf in curRoom.Faces)
            {
                Mural mural = cf.Construction as Mural;
                if (mural != null && !mural.Hidden && !(mural is VerticalMural))
                {
                    var l = cf.Shape as Line2D;
                    if (l != null)
                    {
                        l = l.Transform(cf.Construction.GetMatrix2D());

                        Point2D proj = l.GetProjection(p);
                        var v = new Vector2D(p, proj);
                        // A face is skipped when the vector from p to its projection points
                        // against GetNormal(false), that is, when p lies on the side the normal
                        // faces; points on the line itself are kept.
                        if (!(v * l.GetNormal(false) < 0))
                        {
                            double dist = l.PtSegDist(p);
                            // The strict comparison keeps the first face when distances are equal.
                            if (dist < minDist)
                            {
                                minDist = dist;
                                res = cf;
                            }
                        }
                    }
                }
            }

            // The nearest face counts only within a distance of 210; for example, distances 150
            // and 300 return the first face, while a nearest distance of 250 returns null.
            if (minDist <= 210)
            {
                return res;
            }

            return null;
        }

        protected override void OnEndOperation()
        {
            // Recorded before the deselect so that a change of the current wall face can be
            // detected after selection.
            WallFace oldWallFace = Priteza.Framework.Get.CurWallFace;

            new DeselectCommand("!").Invoke(true);

            if (IsWallEditMode)
            {
                // A wall hit is not a ConstructionFace, so over a wall this cast yields null and
                // the code falls through to wall selection.
                ConstructionFace backgroundObject =
                    GetBackgroundObject(base.ToolEventArgs.OriginalCursorPosition) as ConstructionFace;
                if (backgroundObject != null)
                {
                    // Wall faces end in the top view and other faces in 3D; each branch switches
                    // only away from the opposite mode and leaves other view modes alone.
                    WallFace wallFace = backgroundObject as WallFace;
                    if (wallFace != null)
                    {
                        new SelectWallFaceCommand(wallFace).Invoke(true);
                        // если я нахожусь в перспективном виде, меняем его на 2d вид, чтобы было виднее.
                        if (Priteza.Framework.Get.UIManager.ViewMode == ViewModes.ViewMode3D)
                        {
                            Priteza.Framework.Get.OperationManager.Execute("void ChangeViewMode(ViewMode)", ViewModes.FromAbove);
                        }
                    }
                    else
                    {
                        new SelectFaceCommand2(backgroundObject).Invoke(true);
                        if (Priteza.Framework.Get.UIManager.ViewMode == ViewModes.FromAbove)
                        {
                            Priteza.Framework.Get.OperationManager.Execute("void ChangeViewMode(ViewMode)", ViewModes.ViewMode3D);
                        }
                    }

                    base.OnEndOperation();
                    // Compared by reference; a new current wall face resets the projection line
                    // and repaints the other views.
                    if (oldWallFace != Priteza.Framework.Get.CurWallFace)
                    {
                        OnSelectedWallChanged();
                    }

                    return;
                }
            }
            // Outside wall edit mode, or with no face under the press, the wall at the press point
            // is selected and a 3D view switches to the top view.
            new SelectWall("!", base.ToolEventArgs.OriginalCursorPosition).Invoke(true);

            if (Priteza.Framework.Get.UIManager.ViewMode == ViewModes.ViewMode3D)
            {
                Priteza.Framework.Get.OperationManager.Execute("void ChangeViewMode(ViewMode)", ViewModes.FromAbove);
            }

            base.OnEndOperation();

            if (oldWallFace != Priteza.Framework.Get.CurWallFace)
            {
                OnSelectedWallChanged();
            }
        }

        /// <summary>
        /// Срабатывает, когда выбрали другую стену
        /// </summary>
        private void OnSelectedWallChanged()
        {
            // Setting FrontSegment to null makes the next
            // GetTemporaryWallFaceProjectionLineSegment call create a new segment instead of
            // updating the old instance in place.
            FrontSegment = null;
            UpdateOtherViews();
        }

        public override bool IsReadyForStartEdit(Point2D p)
        {
            if (!IsWallProjectionMode)
            {
                return false;
            }

            // Uses the original cursor position from the event args rather than the p argument;
            // editing starts only inside the band around the front segment.
            GeneralPath segmentArea = this.GetFrontSegmentArea(FrontSegment);
            if (segmentArea != null)
            {
                if (segmentArea.Contains(base.ToolEventArgs.OriginalCursorPosition))
                {
                    return true;
                }
            }

            return false;
        }

        public override void Draw(Graphic2D g)
        {
            base.Draw(g);

            if (!IsWallProjectionMode || FrontSegment == null)
            {
                return;
            }

            // The line is drawn thick when the original cursor position is inside its band;
            // otherwise the distance label is drawn, in a darkened dimension color, only when that
            // point falls inside the label box.
            GeneralPath segmentArea = this.GetFrontSegmentArea(FrontSegment);
            object mural = null;
            if (segmentArea != null)
            {
                if (segmentArea.Contains(base.ToolEventArgs.OriginalCursorPosition))
                {
                    mural = FrontSegment;
                }
            }

            using (Pen pen = new Pen(ColorSchema.SelectedObjectColor, 4.0f))
            {
                if (mural is Segment2D)
                {
                    Segment2D segment = (Segment2D)mural;
                    g.DrawLine(pen, segment.P1, segment.P2);
                }
                else
                {
                    var r = GetFrontSegmentProjectionTextBound(FrontSegment);
                    if (r.Contains(base.ToolEventArgs.OriginalCursorPosition))
                    {
                        ((PritezaGraphic2D)(object)g).DrawWallProjectionLineText(System.Windows.Forms.ControlPaint.Dark(ColorSchema.SelectedDimensionColor), FrontSegment, FrontSegment.Distance(Priteza.Framework.Get.CurWallFace.GlobalStartPoint));
                    }
                }
            }
        }

        /// <summary>
        /// Линия, обозначающая расстояние до линии проекции
        /// </summary>
        static public Segment2D FrontSegment { get; private set; }

        private Segment2D GetTemporaryWallFaceProjectionLineSegment()
        {
            if (Priteza.Framework.Get.Document == null)
            {
                return null;
            }

            WallFace wallFace = Priteza.Framework.Get.CurWallFace;
            if (wallFace == null)
            {
                return null;
            }

            // Built from the face's end to its start; reversing the endpoints flips the normal and
            // so decides which side of the wall the line is placed on.
            Segment2D temporarySegment = new Segment2D(wallFace.GlobalEndPoint, wallFace.GlobalStartPoint);
            Vector2D normal = temporarySegment.Vector.Normal();
            normal.Normalize();

            // A negative ProjectionDistance falls back to the user setting
            // RoomObjectsWallProjectionDistance. With a face from (0,0) to (100,0) and a distance
            // of 50, the line is the reversed face shifted 50 along the unit normal.
            double roomProjectionDistance = wallFace == null || wallFace.ProjectionDistance < 0 ? Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.RoomObjectsWallProjectionDistance : wallFace.ProjectionDistance;

            temporarySegment = new Segment2D(
                temporarySegment.P1 + roomProjectionDistance * normal,
                temporarySegment.P2 + roomProjectionDistance * normal);

            // An existing FrontSegment is updated in place, so every holder of that instance sees
            // the new endpoints; only the first call, or the first after OnSelectedWallChanged,
            // creates a new segment.
            if (FrontSegment == null)
            {
                FrontSegment = temporarySegment;
            }
            else
            {
                FrontSegment.P1 = temporarySegment.P1;
                FrontSegment.P2 = temporarySegment.P2;
            }

            return FrontSegment;
        }

        private GeneralPath GetFrontSegmentArea(Segment2D s)
        {
            if (s == null)
            {
                return null;
            }

            Point2D P1 = s.P1;
            Point2D P2 = s.P2;
            Vector2D v = new Vector2D(P1, P2);
            v.Normalize();
            Vector2D normal = v.Normal();

            // The same band EditWallProjectionLineTool uses for its hit test: 5 divided by the
            // view scale to each side of the segment.
            double delta = (double)5 / base.View.GetScale();
            GeneralPath gp = new GeneralPath();
            gp.MoveTo(P1 + normal * delta);
            gp.LineTo(P1 - normal * delta);
            gp.LineTo(P2 - normal * delta);
            gp.LineTo(P2 + normal * delta);
            gp.ClosePath();

            return gp;
        }

        /// <summary>
        /// Метод возвращает область, в которой пользователь сможет начать редактирование расстояния до проекционной линии стены
        /// </summary>
        private Rectangle2D GetFrontSegmentProjectionTextBound(Segment2D s)
        {
            if (s == null)
            {
                return Rectangle2D.Empty;
            }

            double scale = base.View.GetScale();

            // Sizes are divided by the scale. At scale 2 the offset is 5, P1 lies 15 along the
            // segment direction from its center, and P2 lies 30 back from P1. The box is therefore
            // centered lengthwise on the segment and sits slightly off the line along its normal.
            var offset = 10 / scale;

            var dir = s.GetNormalizedVector();
            var normal = s.Normal;

            var P1 = s.Center + 3 * offset * dir - 3 / scale * normal;
            var P2 = P1 - 6 * offset * dir - offset * normal;

            return new Rectangle2D(P1, P2);
        }

        protected override void OnStartOperation()
        {
            base.OnStartOperation();

            // A press while the input is open only closes it, discarding anything typed.
            if (this.wallFaceProjectionLineDistanceControl != null)
            {
                ClearControl();
                return;
            }

            // The segment is rebuilt first so the label box matches the current wall face.
            var rect = GetFrontSegmentProjectionTextBound(GetTemporaryWallFaceProjectionLineSegment());
            if (rect != null)
            {
                if (rect.Contains(base.ToolEventArgs.OriginalCursorPosition))
                {
                    ShowProjectionInput();
                }
            }
        }

        /// <summary>
        /// Метод очищает контрол, который вводит значение для проекционной линии стены
        /// </summary>
        private void ClearControl()
        {
            if (this.wallFaceProjectionLineDistanceControl == null)
            {
                return;
            }

            // The handler is detached before removal so a removed control no longer drives
            // ProjectionDistance.
            this.wallFaceProjectionLineDistanceControl.ValueChanged -= WallFaceProjectionLineDistanceChanged;

            base.View.Controls.Remove(this.wallFaceProjectionLineDistanceControl);
            if (this.wallFaceProjectionLineDistanceControl != null)
            {
                this.wallFaceProjectionLineDistanceControl.Dispose();
                this.wallFaceProjectionLineDistanceControl = null;
            }
        }

        /// <summary>
        /// Метод показывает контрол для ввода проекционной линии стены
        /// </summary>
        protected void ShowProjectionInput()
        {
            ClearControl();
            this.wallFaceProjectionLineDistanceControl = new NumericUpDownEx();

            // Values range from 0 to 10000 in the units from settings, and only the increment
            // button is shown.
            this.wallFaceProjectionLineDistanceControl.Maximum = 10000;
            this.wallFaceProjectionLineDistanceControl.Minimum = (decimal)0;
            this.wallFaceProjectionLineDistanceControl.Size = DpiCompensateHelper.CompensateDpi(new Size(64, 24));
            this.wallFaceProjectionLineDistanceControl.VisibleButtons = false;
            this.wallFaceProjectionLineDistanceControl.VisibleIncrementButton = true;
            this.wallFaceProjectionLineDistanceControl.UseUnitsFromSettings = true;
            this.wallFaceProjectionLineDistanceControl.VisibleUnit = true;
            this.wallFaceProjectionLineDistanceControl.ValueChanged += WallFaceProjectionLineDistanceChanged;
            this.wallFaceProjectionLineDistanceControl.BorderStyle = BorderStyle.FixedSingle;

            // Positioned before it is added, centered on the projection line's midpoint.
            SetWallFaceProjectionDistanceControlLocation();

            base.View.Controls.Add(this.wallFaceProjectionLineDistanceControl);

            // Starts at the current distance from the front segment to the wall face start point,
            // the same value the label shows.
            this.wallFaceProjectionLineDistanceControl.Value = (decimal)GetTemporaryWallFaceProjectionLineSegment().Distance(Priteza.Framework.Get.CurWallFace.GlobalStartPoint);
            this.wallFaceProjectionLineDistanceControl.FocusAndShowUnit();
            base.View.Invalidate();
        }

        /// <summary>
        /// Метод устанавливает местоположение, где будет отображаться контрол для ввода проекционной линии стены
        /// </summary>
        private void SetWallFaceProjectionDistanceControlLocation()
        {
            var temporarySegment = GetTemporaryWallFaceProjectionLineSegment();
            if (temporarySegment == null)
            {
                return;
            }

            Point2D p = base.View.Transform(temporarySegment.Center);
            // The location is the screen position of the segment center minus half the control
            // size; for a center at (200,100) and a 64 by 24 control, the location is (168,88).
            this.wallFaceProjectionLineDistanceControl.Location = new Point((int)p.X - this.wallFaceProjectionLineDistanceControl.Width / 2, (int)p.Y - this.wallFaceProjectionLineDistanceControl.Height / 2);
        }

        /// <summary>
        /// Метод, вызываемый, когда значение в контроле изменилось, нам нужно изменить проекционную линию стены
        /// </summary>
        private void WallFaceProjectionLineDistanceChanged(object sender, EventArgs e)
        {
            // The field is taken from the sender, the control that raised the event.
            this.wallFaceProjectionLineDistanceControl = sender as NumericUpDownEx;
            // A non-empty value is written to the current wall face, other views are invalidated,
            // the control is removed and an update is performed before focus returns to the view;
            // an empty value only closes the input.
            if (!this.wallFaceProjectionLineDistanceControl.Empty)
            {
                var value = this.wallFaceProjectionLineDistanceControl.GetValue();
                Priteza.Framework.Get.CurWallFace.ProjectionDistance = value;
                UpdateOtherViews();
                ClearControl();
                PerformUpdate();
                base.View.Focus();
            }
            else
            {
                ClearControl();
                base.View.Focus();
            }
        }

        /// <summary>
        /// Метод обновляет все остальные вьюшки
        /// </summary>
        private void UpdateOtherViews()
        {
            // The same refresh as in EditWallProjectionLineTool, but it walks the view's Parent
            // controls; with only this view there, nothing is invalidated.
            if (base.View.Parent.Controls.Count > 1)
            {
                foreach (Control c in base.View.Parent.Controls)
                {
                    if (c != base.View)
                    {
                        c.Invalidate();
                    }
                }
            }
        }

        protected override void OnUpdate()
        {
            base.OnUpdate();
            // The input is removed on update so it does not stay over the view after the
            // operation.
            ClearControl();
        }

        protected override void OnAbort()
        {
            base.OnAbort();
            // Likewise removed when the operation is aborted.
            ClearControl();
        }
    }
}
