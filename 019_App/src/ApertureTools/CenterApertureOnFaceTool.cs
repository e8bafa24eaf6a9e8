/*
 * Moves the aperture shown in the current face view so that its center lands on the midpoint of
 * the dimension line held in FutureDimension. It does this by overriding the hooks of
 * CenteringObjectTool. CenterObject computes the offset in face coordinates and hands it to
 * TransformApplier.MoveAperture. GetObjectShapeAtCursorPosition supplies the mural shape under the
 * cursor.
 */
using Priteza.Datamodel.Architect;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Framework.UI.Tools;
using Priteza.Framework.UI.Tools.Transform;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace ApertureTools
{
    public class CenterApertureOnFaceTool : CenteringObjectTool
    {
        public override string InternalDescription { get { return "Centering Aperture On Face Tool"; } }
        public CenterApertureOnFaceTool(PritezaToolManager manager) : base(manager)
        {
        }
        public override bool CanActivate
        {
            get
            {
                // The tool can only be activated while the face view has an aperture in focus.
                return FaceView.CurrentApertureOnFace != null;
            }
        }

        protected BaseFaceView FaceView
        {
            get
            {
                return this.View as BaseFaceView;
            }
        }

        protected override void CenterObject()
        {
            CenteringApperture(FaceView.CurrentApertureOnFace);
        }

        private void CenteringApperture(ApertureOnFace aperture)
        {
            Point2D pCenter = ((RectangularShape)((RectangularShape)aperture.ShapeOnPlane.GetBounds()).GetBounds()).Center;
            // The offset is computed in the face plane's coordinates, not the aperture's own.
            Vector2D moveVector = GetMoveAPerturePos(pCenter);

            // A negative product of the aperture plane's X axis and the face plane's X axis means
            // the two axes run in opposite directions. The X part of the move is then negated so
            // the aperture travels the intended way along its own axis.
            if (aperture.Aperture.BasePlane.OrtX * ((PlaneSurface)FaceView.Face.Surface).GlobalPlane.OrtX < 0)
                moveVector = new Vector2D(-moveVector.X, moveVector.Y);


            TransformApplier.MoveAperture(aperture.Aperture, moveVector.X, moveVector.Y);
        }

        private Vector2D GetMoveAPerturePos(Point2D pCenter)
        {
            Point2D middlePoint = Point2D.GetMiddlePoint(FutureDimension.StartPoint, FutureDimension.EndPoint);

            // The midpoint lies within 0.01 of the start on an axis when the dimension has almost
            // no extent along that axis, and then the aperture keeps its coordinate there. For
            // example, start (0,0) and end (0,1000) give a midpoint of (0,500). Here x stays
            // pCenter.X and y becomes 500, so the move is vertical only.
            double x = System.Math.Abs(middlePoint.X - FutureDimension.StartPoint.X) < 0.01 ? pCenter.X : middlePoint.X;
            double y = System.Math.Abs(middlePoint.Y - FutureDimension.StartPoint.Y) < 0.01 ? pCenter.Y : middlePoint.Y;
            Point2D pDest = new Point2D(x, y);
            return new Vector2D(pCenter, pDest);
        }

        protected override Shape GetObjectShapeAtCursorPosition()
        {
            // The first shape that contains the cursor wins. Plain murals are checked before the
            // extended ones. The result is null when no shape contains the cursor.
            foreach (MuralOnFace m in FaceView.MuralsOnFace)
            {
                Shape shape = m.ShapeOnPlane;
                if (shape.Contains(ToolEventArgs.OriginalCursorPosition))
                    return shape;
            }
            foreach (MuralOnFaceEx m in FaceView.MuralsOnFaceEx)
            {
                Shape shape = m.ShapeOnPlane;
                if (shape.Contains(ToolEventArgs.OriginalCursorPosition))
                    return shape;
            }
            return null;
        }

    }
}
