// Stand-in for ObjectViewer.IObject3DViewer, the base of the product's 3D preview controls (the
// real one renders through the 3D engine, which is not part of this tree). Despite its name it is
// an abstract control class: 032's NullViewer derives from it and overrides the four abstract
// members, and its callers add it to panels as a Control. Only the members the callers use; it
// keeps the shown object and the camera settings but draws nothing.
using System.Drawing;
using System.Windows.Forms;
using Priteza.Geom3D.Objects3d;

namespace ObjectViewer
{
    public abstract class IObject3DViewer : UserControl
    {
        public enum ViewMode
        {
            Shaded,
            Perspective,
            Preview,
            DepthCuevingMatte
        }

        /// <summary>The mouse operations a viewer lets the user do on its object.</summary>
        [System.Flags]
        public enum Operations
        {
            None = 0,
            Rotate = 1,
            Zoom = 2,
            Pan = 4
        }

        public enum DrawingColor
        {
            White,
            Black
        }

        /// <summary>The object shown; null clears the view.</summary>
        public Object3D Object3D { get; protected set; }

        public ViewMode CurrentViewMode { get; private set; }

        public float CameraDistance { get; protected set; }

        public abstract void Reset();

        /// <summary>Angles in radians around the vertical and horizontal axes.</summary>
        public abstract void Reset(float horizontalAngle, float verticalAngle);

        /// <summary>Angles in radians around the vertical and horizontal axes, and the distance.</summary>
        public abstract void Reset(float horizontalAngle, float verticalAngle, float distance);

        public abstract void ShowObject(Object3D object3D);

        public void SetCameraDistance(float distance)
        {
            CameraDistance = distance;
        }

        public void SetBackGrdColor(DrawingColor color)
        {
            BackColor = Color.FromName(color.ToString());
        }

        public void SetViewMode(ViewMode mode)
        {
            CurrentViewMode = mode;
        }

        /// <summary>The plane a mouse drag rotates the camera in.</summary>
        public enum RotationActionDivider
        {
            XYPlane
        }

        public RotationActionDivider CameraRotationActionDivider { get; private set; }

        public void SetCameraRotationActionDivider(RotationActionDivider divider)
        {
            CameraRotationActionDivider = divider;
        }
    }
}
