using System.Drawing;
using Priteza.Geom2D;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace Viewer3D
{
    public class ViewerImageGenerator : ImageGenerator
    {
        private Viewer3DHost x3DViewer;

        public ViewerImageGenerator()
        {
            this.x3DViewer = new Viewer3DHost();
            // A transparent background lets generated images be composed over other content.
            this.x3DViewer.BackColor = Color.Transparent;
        }

        /// <summary>
        /// Renders the object seen straight onto the plane, with an orthogonal camera spanning the
        /// projected box (its X and Y in plane coordinates, its Z the height above the plane).
        /// </summary>
        protected override Bitmap RenderPicture(Object3D obj, Plane plane, Size size, BoundingBox bbox)
        {
            Camera camera = this.x3DViewer.Camera;
            camera.Projection = Camera.ProjectionType.Orthogonal;
            camera.Width = (float)bbox.SizeX;
            camera.Height = (float)bbox.SizeY;
            Point3D center = plane.TransformTo3D(new Point2D(bbox.CenterPoint.X, bbox.CenterPoint.Y));
            camera.Location = center + plane.Normal * (bbox.MaxZ + 1000.0);
            double tilt, pan;
            Camera.CalculateTiltPan(plane.OrtY, -plane.Normal, out tilt, out pan);
            camera.Tilt = tilt;
            camera.Pan = pan;
            this.x3DViewer.Adapter.ShowObject3D(obj);
            Bitmap bitmap;
            return this.x3DViewer.Adapter.GetBitmap(size.Width, size.Height, out bitmap) ? bitmap : new Bitmap(size.Width, size.Height);
        }
    }
}
