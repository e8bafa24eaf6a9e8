// ObjectViewer.IObject3DViewer, the base of the program's 3D preview controls by the name their callers
// (031, 032) use: 015's AbstractViewer3D derives from it and shows the object through the 3D engine.
// Despite its name it is an abstract control class: 032's NullViewer derives from it and overrides
// the four abstract members, and its callers add it to panels as a Control.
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

        public abstract void Reset();

        /// <summary>Angles in radians: the turn around the vertical axis (yaw), then the pitch of the view
        /// (negative looks down onto the object, as 032's 360-degree picture set turns the first).</summary>
        public abstract void Reset(float horizontalAngle, float verticalAngle);

        /// <summary>Angles in radians (yaw, then pitch: negative looks down), and the distance.</summary>
        public abstract void Reset(float horizontalAngle, float verticalAngle, float distance);

        public abstract void ShowObject(Object3D object3D);

        /// <summary>The camera's distance from the object; a viewer without a camera ignores it.</summary>
        public virtual void SetCameraDistance(float distance)
        {
        }

        /// <summary>Brings the whole object into view; a viewer without a camera ignores it.</summary>
        public virtual void FitObject()
        {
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

        public EnableModelTransforms ModelTransforms { get; private set; }

        public void SetEnableModelTransforms(EnableModelTransforms transforms)
        {
            ModelTransforms = transforms;
        }
    }
}
