/*
 * Lets the user set an aperture's distance on a face view by dimensioning from the aperture to the
 * cursor and typing a value. CaptureCurrentAperture stores the face view's current aperture in a
 * field. GetAnchorPoints and ApplyDistance read that field, so it must be captured before either
 * runs, and OnDeactivate clears it. When a distance is entered, the aperture is moved by the
 * difference between the typed value and the dimension's measured value.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Common;
using Priteza.Framework;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Framework.UI.Tools;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using System;
using System.Collections.Generic;

namespace ApertureTools
{
    internal class ApertureDistanceTool : ApertureDimensionTool
    {
        /// <summary>
        /// Aperture being dimensioned; set by CaptureCurrentAperture and cleared on deactivation.
        /// </summary>
        private ApertureOnFace myApertureOnFace;

        public ApertureDistanceTool(PritezaToolManager toolManager) : base(toolManager)
        {
        }

        protected BaseFaceView CurrentFaceView
        {
            get { return View as BaseFaceView; }
        }

        public override bool CanActivate
        {
            get
            {
                // Activation needs the face view to have a current aperture, and the base class
                // must accept that aperture type.
                ApertureOnFace lAperture = CurrentFaceView.CurrentApertureOnFace;
                if (lAperture == null)
                    return false;
                return IsApertureSupported(lAperture.Aperture);
            }
        }

        protected override void CaptureCurrentAperture()
        {
            myApertureOnFace = CurrentFaceView.CurrentApertureOnFace;
        }

        protected override List<Vector2D> GetAdditionalSnapDirections()
        {
            // Adds no extra snap directions beyond the base tool's.
            return new List<Vector2D>();
        }

        protected override Line2DCollection GetFaceSnapLines()
        {
            // Supplies no face snap lines, returning null rather than an empty collection.
            return null;
        }

        protected override Point2DCollection GetAnchorPoints()
        {
            Point2DCollection points = new Point2DCollection();
            Aperture lAperture = myApertureOnFace.Aperture;
            // Non-horizontal free hollows and holes can have arbitrary outlines, so each outline
            // vertex becomes an anchor; other apertures are treated as a width-by-thickness
            // rectangle.
            if (!lAperture.IsHorizontal() && (lAperture is FreeHollow || lAperture is Hole))
            {
                Line2DCollection lines = ShapeTools.CreateLinesFromShape(myApertureOnFace.Shape, null, 1);
                AffineTransform matrix = myApertureOnFace.Matrix;
                foreach (Line2D line in lines)
                {
                    // Takes the start point of each outline segment, which gives one anchor per
                    // vertex of a closed outline, mapped from shape space into face space by the
                    // aperture's matrix.
                    points.Add(matrix.Transform(line.GetP1()));
                }
                return points;
            }
            Point2D location = myApertureOnFace.Location;
            points.Add(location);
            points.Add(location + myApertureOnFace.Width * Vector2D.OrtX);
            points.Add(location + myApertureOnFace.Thickness * Vector2D.OrtY);
            points.Add(location + myApertureOnFace.Width * Vector2D.OrtX + myApertureOnFace.Thickness * Vector2D.OrtY);
            // Besides the four corners, the midpoint of the bottom edge is offered as an anchor.
            points.Add(location + myApertureOnFace.Width / 2 * Vector2D.OrtX);
            return points;
        }

        protected override Point2D CalculateDimensionEndPoint()
        {
            // The free end of the dimension follows the cursor.
            return ToolEventArgs.CursorPosition;
        }

        protected override void OnSetDistance()
        {
            if (FutureDimension == null)
                return;
            // A NaN value means no usable number was entered, so the aperture is left where it is.
            if (double.IsNaN(MainValue))
                return;
            ApplyDistance();
        }

        private void ApplyDistance()
        {
            double lDistance = MainValue;
            // The unit direction comes from the dimension's end and start points and falls back to
            // the X axis when they coincide or are undefined. Otherwise Normalize would fail.
            Vector2D lDirection = new Vector2D(FutureDimension.EndPoint, FutureDimension.StartPoint);
            if (lDirection.IsZero() || lDirection.IsNaN())
                lDirection = Vector2D.OrtX;
            lDirection.Normalize();
            double lCurrentValue = FutureDimension.CalculatedValue;
            // Moves by the difference between the wanted and measured distances. For example, with
            // 500 typed and 320 measured along (1, 0), the shift is (180, 0).
            Vector2D lShift = (lDistance - lCurrentValue) * lDirection;
            // When the aperture's base plane X axis and the face plane's X axis point opposite
            // ways, their product is negative and the horizontal shift is mirrored. In the example
            // above, (180, 0) becomes (-180, 0).
            if (myApertureOnFace.Aperture.BasePlane.OrtX * ((PlaneSurface)CurrentFaceView.Face.Surface).GlobalPlane.OrtX < 0)
                lShift = new Vector2D(-lShift.X, lShift.Y);
            ApertureEditor2.MoveAperture(myApertureOnFace.Aperture, lShift.X, lShift.Y);
        }

        protected override void OnDeactivate()
        {
            base.OnDeactivate();
            myApertureOnFace = null;
        }
    }
}
