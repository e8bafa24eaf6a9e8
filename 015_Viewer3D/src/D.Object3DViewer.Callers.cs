using System;
using Priteza.Geom3D.Objects3d;

namespace Viewer3D
{
    /// <summary>
    /// The preview controls' members (ObjectViewer.IObject3DViewer) on this viewer: their angles are in
    /// radians, yaw first and a pitch that looks down when negative; this viewer's are degrees, the
    /// height above the horizon first.
    /// </summary>
    public abstract partial class AbstractViewer3D
    {
        private const float DegreesPerRadian = (float)(180.0 / Math.PI);

        public override void Reset()
        {
            this.ResetView();
        }

        public override void Reset(float horizontalAngle, float verticalAngle)
        {
            this.SetViewAngles(-verticalAngle * DegreesPerRadian, horizontalAngle * DegreesPerRadian);
        }

        public override void Reset(float horizontalAngle, float verticalAngle, float distance)
        {
            this.SetViewAngles(-verticalAngle * DegreesPerRadian, horizontalAngle * DegreesPerRadian, distance);
        }

        public override void ShowObject(Object3D object3D)
        {
            this.SetObject3D(object3D);
        }
    }

    public partial class PickableViewer
    {
        /// <summary>
        /// Keeps the angles and moves the camera to the distance.
        /// </summary>
        public override void SetCameraDistance(float distance)
        {
            this.SetViewAngles(this.viewVertAngle, this.viewHorzAngle, distance);
        }

        /// <summary>
        /// Keeps the angles and moves the camera to the distance at which the object's largest size
        /// fills the angle of view.
        /// </summary>
        public override void FitObject()
        {
            BoundingBox box = this.Object3D?.CalculateBoundingBox();
            if (box == null || box.IsEmpty)
                return;
            this.SetViewAngles(this.viewVertAngle, this.viewHorzAngle, (float)(box.MaxSize / 2.0 / Math.Tan(this.Camera.AngleOfView / 2.0)));
        }
    }
}
