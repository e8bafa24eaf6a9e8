/*
 * Lets the user drag the wall face projection line parallel to itself and stores the resulting
 * distance on the current wall face. OnStartOperation records the wall face as a global segment.
 * When the press lands in a narrow band around WallProjectionSelectTool.FrontSegment, it also
 * starts a working segment from the front segment. OnMouseMove shifts that segment along its
 * normal, Draw shows it with the live distance, and OnEndOperation writes the distance to
 * ProjectionDistance and refreshes the views. The temporarySegment field is the shared drag state:
 * when it is null, Draw, OnMouseMove and OnEndOperation return early.
 */
using System;
using System.Linq;
using Priteza.Framework.UI.Graphics;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Geom2D;
using Priteza.Datamodel.Architect;
using Priteza.Geom2D.Shapes;
using Priteza.Framework;
using Priteza.Framework.UI.Tools;
using Priteza.Framework.Util;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Framework.UI;
using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Datamodel;
using Priteza.Framework.Skin;

namespace ApertureCommands
{
    public class EditWallProjectionLineTool : PritezaTool
    {
        /// <summary>
        /// The segment being dragged, in global plan coordinates; it is set to null at the end of
        /// an operation and on deactivation.
        /// </summary>
        private Segment2D temporarySegment;

        public override string InternalDescription
        {
            get { return "Edit Wall Projection Line Tool"; }
        }

        public override bool CanActivate
        {
            get
            {
                // The tool can only start once the select tool has built a front segment, which
                // happens while a wall face is current in wall projection mode.
                return WallProjectionSelectTool.FrontSegment != null;
            }
        }

        public override Priteza.Framework.UI.Tools.ToolModes Mode
        {
            get
            {
                return Priteza.Framework.UI.Tools.ToolModes.Modify;
            }
        }

        public EditWallProjectionLineTool(ToolManager toolManager)
            : base(toolManager, false)
        {
        }

        private Segment2D OriginalWallSegment
        {
            get;
            set;
        }

        private Segment2D OriginalSegment
        {
            get;
            set;
        }

        protected override void OnStartOperation()
        {
            base.OnStartOperation();

            this.temporarySegment = new Segment2D();
            Point2D originalCursorPosition = this.ToolEventArgs.OriginalCursorPosition;

            OriginalSegment = WallProjectionSelectTool.FrontSegment;
            var wallFace = Priteza.Framework.Get.CurWallFace;
            // The wall face line is recorded once per operation, and every distance shown or
            // stored is measured from it.
            OriginalWallSegment = new Segment2D(wallFace.GlobalStartPoint, wallFace.GlobalEndPoint);

            // Only a press inside the band from GetSegmentShape starts the drag from the front
            // segment's endpoints; the drag then works on a new Segment2D built from it.
            if (GetSegmentShape(OriginalSegment).Contains(originalCursorPosition))
            {
                this.temporarySegment = new Segment2D(OriginalSegment);
            }
        }

        protected override void OnDeactivate()
        {
            base.OnDeactivate();

            this.temporarySegment = null;
        }

        protected override void OnEndOperation()
        {
            base.OnEndOperation();

            if (this.temporarySegment == null)
            {
                return;
            }

            // The stored value is the gap between the recorded wall face segment and the dragged
            // segment, so ProjectionDistance follows wherever the drag ended.
            Priteza.Framework.Get.CurWallFace.ProjectionDistance = CalcWallFaceProjectionLineDistance();
            UpdateOtherViews();

            // Set to null before the refresh below so the redraw no longer paints the drag line.
            this.temporarySegment = null;
            // When the current view is not a PritezaView, the room objects are invalidated
            // through the change manager instead, so that wall-face dependents still refresh.
            PritezaView view = Priteza.Framework.Get.ViewPanelManager.GetCurrentView() as PritezaView;
            if (view != null)
            {
                view.Data.UpdateAll();
                view.HardInvalidate();
            }
            else
            {
                Priteza.Framework.ModuleCommunications.ChangeManager.Invalidate(null, Priteza.Framework.Get.CurRoom.RoomObjects, Priteza.Framework.ModuleCommunications.ChangeAspect.WallFace);
                Priteza.Framework.ModuleCommunications.ChangeManager.PerformUpdate();
            }
        }

        private void UpdateOtherViews()
        {
            // Every other control in the parent panel is invalidated so the other views repaint
            // with the new distance; with a single control there is nothing else to refresh.
            if (base.View.ParentViewPanel.Controls.Count > 1)
            {
                foreach (Control c in base.View.ParentViewPanel.Controls)
                {
                    if (c != base.View)
                    {
                        c.Invalidate();
                    }
                }
            }
        }

        public override Priteza.Geom2D.Shapes.Rectangle2D GetDrawingBounds()
        {
            return null;
        }

        protected override bool OnMouseMove()
        {
            var res = base.OnMouseMove();
            if (this.temporarySegment == null)
            {
                return res;
            }

            Point2D p = this.ToolEventArgs.CursorPosition;
            if (p.IsNaN())
            {
                return res;
            }

            var mercenaryArea = base.View.MercenaryArea;
            if (!double.IsNaN(mercenaryArea.MinX) && p.X < mercenaryArea.MinX)
            {
                p.X = mercenaryArea.MinX;
            }

            if (!double.IsNaN(mercenaryArea.MinY) && p.Y < mercenaryArea.MinY)
            {
                p.Y = mercenaryArea.MinY;
            }

            if (!double.IsNaN(mercenaryArea.MaxX) && p.X > mercenaryArea.MaxX)
            {
                p.X = mercenaryArea.MaxX;
            }

            if (!double.IsNaN(mercenaryArea.MaxY) && p.Y > mercenaryArea.MaxY)
            {
                p.Y = mercenaryArea.MaxY;
            }

            // The offset is taken from OriginalCursorPosition, pulled one scale unit inside the
            // area when it lies on or beyond an edge; for example, with MaxX 1000 and scale 2, an
            // X of 1005 becomes 998.
            p = this.ToolEventArgs.OriginalCursorPosition;
            if (p.IsNaN())
            {
                return false;
            }

            double scale = base.View.GetScale();
            if (p.X < mercenaryArea.MinX)
            {
                p.X = mercenaryArea.MinX + scale;
            }

            if (p.Y < mercenaryArea.MinY)
            {
                p.Y = mercenaryArea.MinY + scale;
            }

            if (p.X >= mercenaryArea.MaxX)
            {
                p.X = mercenaryArea.MaxX - scale;
            }

            if (p.Y >= mercenaryArea.MaxY)
            {
                p.Y = mercenaryArea.MaxY - scale;
            }

            Segment2D s2d = this.temporarySegment;
            Vector2D sourceVector = new Vector2D(s2d.P1, s2d.P2);

            var line = new Line2D(s2d.P1, s2d.P2);
            // The point is projected onto the line through the segment; a NaN projection cancels
            // the move.
            Point2D projection = line.GetProjection(p);
            if (projection.IsNaN())
            {
                return false;
            }

            double distance = projection.Distance(p);
            Vector2D normal = sourceVector.Normal();
            normal.Normalize();
            // The sign makes the step point toward p whichever way Normal() turns, so after the
            // shift the segment's line passes through p. Example: segment (0,0)-(10,0) and p (3,4)
            // give projection (3,0) and distance 4, so the segment becomes (0,4)-(10,4).
            int coef = new Vector2D(projection, p) * normal > 0 ? 1 : -1;

            s2d.P1 += (coef * normal) * distance;
            s2d.P2 += (coef * normal) * distance;

            return true;
        }

        private GeneralPath GetSegmentShape(Segment2D s)
        {
            Point2D P1 = s.P1;
            Point2D P2 = s.P2;
            Vector2D v = new Vector2D(P1, P2);
            v.Normalize();
            Vector2D normal = v.Normal();

            // The hit band extends 5 divided by the view scale to each side of the segment; at
            // scale 2 that is 2.5 units each side, giving a rectangle 5 units wide around the
            // line.
            double delta = (double)5 / base.View.GetScale();
            GeneralPath gp = new GeneralPath();
            gp.MoveTo(P1 + normal * delta);
            gp.LineTo(P1 - normal * delta);
            gp.LineTo(P2 - normal * delta);
            gp.LineTo(P2 + normal * delta);
            gp.ClosePath();

            return gp;
        }

        public override void Draw(Graphic2D g)
        {
            base.Draw(g);

            if (this.temporarySegment == null)
            {
                return;
            }

            Color selectedObjectColor = Priteza.Framework.Skin.ColorSchema.SelectedObjectColor;
            Segment2D segment = this.temporarySegment;
            using (Pen pen = new Pen(selectedObjectColor, 3.0f))
            {
                g.DrawLine(pen, segment.P1, segment.P2);
                PritezaGraphic2D pritezaGraphic2D = (PritezaGraphic2D)(object)g;
                // The label shows the distance OnEndOperation would store if the drag ended now.
                pritezaGraphic2D.DrawWallProjectionLineText(Priteza.Framework.Skin.ColorSchema.SelectedDimensionColor, segment, CalcWallFaceProjectionLineDistance());
            }
        }

        private double CalcWallFaceProjectionLineDistance()
        {
            // Segment-to-segment distance between the recorded wall face line and the dragged
            // line, used both for the label and for ProjectionDistance.
            return OriginalWallSegment.Distance(this.temporarySegment);
        }
    }
}
