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

        public enum PickingTypes
        {
            Object
        }

        public PickingTypes PickingType { get; private set; }

        public void SetPickingType(PickingTypes type)
        {
            PickingType = type;
        }

        public enum NodeSelectionModeType
        {
            SelectedAndHitPoints
        }

        public NodeSelectionModeType NodeSelectionMode { get; private set; }

        public void SetNodeSelectionMode(NodeSelectionModeType mode)
        {
            NodeSelectionMode = mode;
        }

        public float SelectedNodeSize { get; private set; }

        public void SetSelectedNodeSize(float size)
        {
            SelectedNodeSize = size;
        }

        /// <summary>The mouse moves, turns and scalings of the model a viewer lets the user do.</summary>
        public enum EnableModelTransforms
        {
            None
        }

        public enum ProjectionMode
        {
            Perspective,
            Isometric
        }

        /// <summary>Brings the whole object into view; nothing is drawn, so nothing to do.</summary>
        public void FitObject()
        {
        }


        public EnableModelTransforms ModelTransforms { get; private set; }

        public void SetEnableModelTransforms(EnableModelTransforms transforms)
        {
            ModelTransforms = transforms;
        }
    }
}
