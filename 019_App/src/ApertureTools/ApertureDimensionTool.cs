/*
 * Lets the user place a dimension from an anchor point of the current aperture, then type a
 * distance that moves the aperture. Activation captures the aperture, builds its anchor points and
 * a zero-length dimension at the first anchor. Mouse moves highlight the nearest anchor until a
 * base point is fixed, starting an operation fixes it, and ending the operation opens the distance
 * input. The typed value becomes a plan move for horizontal apertures and a change of distance for
 * others. Changing the current aperture switches to the default tool, and deactivation clears all
 * picked points.
 */
namespace ApertureTools
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using Priteza.Datamodel.Architect.Apertures;
    using Priteza.Geom2D;
    using Priteza.Geom2D.Shapes;
    using Priteza.Geom3D;
    using Priteza.Framework.UI.Tools;
    using Priteza.Framework.UI.Tools.Create;
    using Priteza;
    using Priteza.Datamodel.DraftElements.Dimensions;
    using Priteza.Datamodel.Architect;
    using Priteza.Datamodel.Common;
    using Priteza.Framework;
    using Priteza.Framework.UI.Tools.Snaping;
    using Priteza.Framework.UI.Graphics;
    using Priteza.Framework.UI;
    using Priteza.Datamodel;

    internal class ApertureDimensionTool : SetDistanceTool
    {
        private Aperture aperture = null;
        /// <summary>
        /// Anchor points of the aperture; the first entry is the fallback base point, so activation
        /// and the start of an operation expect the collection to be non-empty.
        /// </summary>
        private Point2DCollection points = new Point2DCollection();
        /// <summary>
        /// Anchor under the cursor during the latest mouse move, or NaN when none lies within
        /// SnapTolerance or a base point is already fixed.
        /// </summary>
        private Point2D selPoint = Point2D.NaN;
        /// <summary>
        /// Fixed start of the dimension; once set it stays until deactivation, which ends anchor
        /// hovering and the anchor markers in Draw.
        /// </summary>
        private Point2D basePoint = Point2D.NaN;

        /// <summary>
        /// True only during the operation in which the base point was taken from a hovered anchor;
        /// it keeps the end point on the base and lets a zero-length result skip the distance
        /// input.
        /// </summary>
        protected bool UserLocationIsSet { get; set; }

        public ApertureDimensionTool(PritezaToolManager toolManager) : base(toolManager)
        {

        }

        protected override bool IsDrawing => this.FutureDimension != null && this.selPoint.IsNaN();

        /// <summary>
        /// Ten units divided by the view scale, so the pick radius keeps its on-screen size: at
        /// scale 2 it is 5, at scale 0.5 it is 20.
        /// </summary>
        protected double SnapTolerance => 10 / this.View.GetScale();

        public override bool CanActivate => this.IsApertureSupported(Get.CurAperture);

        /// <summary>
        /// Rejects a missing aperture, corner apertures, room object holes and free-form apertures
        /// owned by a room floor; any other aperture is accepted.
        /// </summary>
        protected bool IsApertureSupported(Aperture oldAperture)
        {
            if (oldAperture == null) return false;
            if (oldAperture.IsCornerAperture()) return false;
            if (oldAperture is RoomObjectHole) return false;

            if (oldAperture.Type == ApertureTypes.FREE_FORM && oldAperture.Owner is RoomFloor) return false;
            return true;
        }

        protected override void OnActivate()
        {
            base.OnActivate();
            this.UserLocationIsSet = false;
            this.CaptureCurrentAperture();
            // A later change of the current aperture ends this tool through
            // OnCurrentApertureChanged; OnDeactivate removes the handler again.
            Get.CurLevel.Apertures.SubscribeOnCurrentChange(this.OnCurrentApertureChanged);
            this.points = this.GetAnchorPoints();
            // Starts as a zero-length dimension at the first anchor, so a preview exists before a
            // base point is chosen.
            this.FutureDimension = new Priteza.Datamodel.DraftElements.Dimensions.SimpleDimension(new Priteza.Datamodel.DraftElements.AssociatedMode(), this.points[0], this.points[0], 0);
            this.ActivateSnapping();

        }

        protected virtual void CaptureCurrentAperture()
        {
            this.aperture = Get.CurAperture;
        }

        protected override void ActivateSnapping()
        {
            base.ActivateSnapping();
            Line2DCollection lines = this.GetFaceSnapLines();
            if (lines == null || lines.Count == 0)
            {
                return;
            }

            SnapEntity entity;
            Transform(Point2D.Zero, out entity);
            this.Snapping.Contour.Lines.AddRange(lines);
        }

        /// <summary>
        /// For horizontal apertures each face of the parent construction contributes its global
        /// start-to-end line for contour snapping; other apertures, or a parent that is not a
        /// construction, give null and no lines are added.
        /// </summary>
        protected virtual Line2DCollection GetFaceSnapLines()
        {
            if (aperture.IsHorizontal())
            {
                Construction construction = aperture.Parent as Construction;
                if (construction == null) return null;
                Line2DCollection lines = new Line2DCollection();
                foreach (ConstructionFace face in construction.Faces)
                {
                    lines.Add(face.GlobalStartPoint, face.GlobalEndPoint);
                }
                return lines;
            }
            return null;
        }

        public void OnCurrentApertureChanged(object sender, object e)
        {
            Get.UIManager.SetDefaultToolType();
        }

        /// <summary>
        /// Horizontal apertures use the global start point of each face of the back half's
        /// construction, falling back to the front half; other apertures use their outer and inner
        /// corners and the middle of the outer edge.
        /// </summary>
        protected virtual Point2DCollection GetAnchorPoints()
        {
            Point2DCollection collection = new Point2DCollection();

            if (this.aperture.IsHorizontal())
            {
                foreach (ConstructionFace face in ((Construction)(this.aperture.BackHalf ?? this.aperture.FrontHalf)).Faces)
                {
                    collection.Add(face.GlobalStartPoint);
                }
            }
            else
            {
                // The outer end point comes first, so it is the default base point for
                // non-horizontal apertures.
                collection.Add(this.aperture.OuterEndPoint);
                collection.Add(this.aperture.OuterStartPoint);
                collection.Add(this.aperture.InnerStartPoint);
                collection.Add(this.aperture.InnerEndPoint);
                collection.Add(Point2D.GetMiddlePoint(this.aperture.OuterStartPoint, this.aperture.OuterEndPoint));
            }
            return collection;
        }

        protected override void OnStartOperation()
        {
            base.OnStartOperation();
            this.UserLocationIsSet = false;
            // The base point is chosen only once: a hovered anchor wins and is marked as a user
            // location, otherwise the first anchor is used; later operations keep that base.
            if (this.basePoint.IsNaN())
            {
                if (!this.selPoint.IsNaN())
                {
                    this.basePoint = this.selPoint;
                    this.UserLocationIsSet = true;
                    this.FutureDimension.StartPoint = this.basePoint;
                    this.FutureDimension.EndPoint = this.basePoint;
                }
                else
                {
                    this.basePoint = this.points[0];
                    this.FutureDimension.StartPoint = this.basePoint;
                }
            }

            // Without a picked anchor the end point is derived from the cursor at once; with one,
            // the end stays where it was set so the dimension grows only as the user moves.
            if (!this.UserLocationIsSet)
            {
                this.FutureDimension.StartPoint = this.basePoint;
                this.FutureDimension.EndPoint = this.CalculateDimensionEndPoint();
            }
            else
            {
                this.FutureDimension.StartPoint = this.basePoint;
            }
        }

        protected override bool OnMouseMove()
        {
            base.OnMouseMove();
            this.selPoint = Point2D.NaN;
            if (this.basePoint.IsNaN())
            {
                // A negative index means no anchor lies within the tolerance, leaving selPoint as
                // NaN.
                int index = this.points.GetNearestPointTo(this.ToolEventArgs.CursorPosition, this.SnapTolerance);
                if (index >= 0)
                    this.selPoint = this.points[index];
            }
            if (this.FutureDimension != null)
            {
                (this.FutureDimension as SimpleDimension).Text = " ";
            }
            return true;
        }

        protected override void OnEndOperation()
        {
            base.OnEndOperation();
            if (this.basePoint.IsNaN()) return;
            // A picked anchor with no movement leaves a zero-length dimension, so no distance
            // input is opened.
            if (this.UserLocationIsSet && this.FutureDimension.StartPoint == this.FutureDimension.EndPoint) return;
            this.CreateSetDistanceControl();
        }

        protected override void OnDeactivate()
        {
            // Unsubscribes first, then resets the aperture and all points so the next activation
            // starts without a base point.
            Get.CurLevel.Apertures.IgnoreOnCurrentChange(this.OnCurrentApertureChanged);
            base.OnDeactivate();
            this.aperture = null;
            this.points.Clear();
            this.selPoint = Point2D.NaN;
            this.basePoint = Point2D.NaN;
        }

        /// <summary>
        /// Horizontal apertures snap along their base plane X axis, normalized, and its normal;
        /// others add no directions.
        /// </summary>
        protected override List<Vector2D> GetAdditionalSnapDirections()
        {
            if (this.aperture.IsHorizontal())
            {
                List<Vector2D> dirs = new List<Vector2D>();
                Vector3D vec3 = Get.CurAperture.BasePlane.OrtX;
                Vector2D vec = new Vector2D(vec3.X, vec3.Y);
                vec.Normalize();
                dirs.Add(vec);
                dirs.Add(vec.Normal());
                return dirs;
            }
            return new List<Vector2D>();
        }

        protected override Point2D CalculateDimensionEndPoint()
        {
            if (this.aperture.IsHorizontal())
            {
                // Each direction gives a line through the dimension start, and the original cursor
                // is projected onto it. Under 1 unit away the snapped cursor is kept, within
                // SnapTolerance the projection is used, otherwise the next direction or the base
                // calculation decides. Example: tolerance 5 and a cursor 3 units off the X line
                // returns the projected point.
                foreach (Vector2D v in this.GetAdditionalSnapDirections())
                {
                    Point2D np = new StreightLine2D(this.FutureDimension.StartPoint, v).Project(ToolEventArgs.OriginalCursorPosition);
                    if (np.IsNaN()) continue;
                    double d = np.Distance(this.ToolEventArgs.OriginalCursorPosition);
                    if (d < 1) return ToolEventArgs.CursorPosition;
                    if (d < this.SnapTolerance) return np;
                }
                return base.CalculateDimensionEndPoint();
            }
            // Other apertures measure only along their aperturable face direction, back face
            // first; the end is the cursor's projection onto that line through the start.
            ConstructionFace face = this.aperture.BackAperturableFace ?? this.aperture.FrontAperturableFace;
            return new Line2D(this.FutureDimension.StartPoint, face.GlobalDirection).GetProjection(ToolEventArgs.CursorPosition);
        }

        protected override void OnSetDistance()
        {
            if (this.FutureDimension == null) return;
            if (double.IsNaN(this.MainValue)) return;
            this.SetDistanceForElement();
        }

        /// <summary>
        /// Moves the aperture by the difference between the typed value and the dimension's current
        /// value, along the dimension direction.
        /// </summary>
        private void SetDistanceForElement()
        {
            double targetValue = this.MainValue;
            Vector2D directionVector = new Vector2D(this.FutureDimension.EndPoint, this.FutureDimension.StartPoint);
            // Coinciding or undefined dimension points fall back to the aperture's base plane X
            // axis before normalizing.
            if (directionVector.IsZero() || directionVector.IsNaN())
            {
                directionVector = new Vector2D(this.aperture.BasePlane.OrtX.X, this.aperture.BasePlane.OrtX.Y);
            }
            directionVector.Normalize();
            double cv = this.FutureDimension.CalculatedValue;
            // Example: current value 300 and typed 400 give delta 100; typing 250 gives -50.
            double delta = targetValue - cv;

            if (this.aperture.IsHorizontal())
            {
                // The bounds center is shifted by delta along the direction, and both points are
                // projected into the base plane so the move is given in the aperture's local axes.
                Point2D center = this.aperture.ShapeOnGround.GetBounds().Center;
                Point2D endPoint = center + delta * directionVector;
                Point2D localCenter = this.aperture.BasePlane.Project(new Point3D(center, 0));
                Point2D localEndPoint = this.aperture.BasePlane.Project(new Point3D(endPoint, 0));
                // An axis on which the shifted center lies within 0.01 of the dimension start
                // keeps the local center coordinate, making that component of the move zero.
                double x = Math.Abs(endPoint.X - this.FutureDimension.StartPoint.X) < 0.01 ? localCenter.X : localEndPoint.X;
                double y = Math.Abs(endPoint.Y - this.FutureDimension.StartPoint.Y) < 0.01 ? localCenter.Y : localEndPoint.Y;
                Vector2D vector = new Vector2D(localCenter, new Point2D(x, y));
                TransformApplier.MoveAperture(this.aperture, vector.X, vector.Y);
            }
            else
            {
                Vector2D apOrt = new Vector2D(this.aperture.BasePlane.OrtX.X, this.aperture.BasePlane.OrtX.Y);
                // The sign is +1 when the direction points along the base plane X axis, else -1.
                // Example: distance 500, delta 100 and sign -1 give 400.
                int sign = directionVector * apOrt > 0 ? 1 : -1;
                TransformApplier.ApplyDistance(this.aperture.Distance + (sign * delta));
            }
        }

        protected override void Draw(PritezaGraphic2D vg)
        {
            // A hovered anchor is drawn alone at 1.5 times the tolerance and returns before the
            // base drawing; otherwise anchor markers show only until the base is fixed, followed
            // by direction orts, the enlarged start point and the base drawing.
            double d = this.SnapTolerance;
            using (Brush brush = new SolidBrush(Priteza.Framework.Skin.ColorSchema.SelectedObjectColor))
            {
                if (!this.selPoint.IsNaN())
                {
                    DrawPoint(vg, brush, this.selPoint, 1.5 * d);
                    return;
                }
                else
                {
                    if (this.basePoint.IsNaN())
                    {
                        foreach (Point2D p in this.points) DrawPoint(vg, brush, p, d);
                    }
                    this.DrawDirectionLineOrts(vg, false);
                    DrawPoint(vg, brush, this.FutureDimension.StartPoint, 1.5 * d);
                }
            }
            base.Draw(vg);
        }

        private void DrawPoint(PritezaGraphic2D g, Brush b, Point2D p, double d)
        {
            // Fills a circle of diameter d centred on p.
            g.DrawShapeSmooth(new Ellipse2D(p.X - d / 2, p.Y - d / 2, d, d), null, b);
        }
    }
}
