// The level editor's 3D preview control (Preview3DControl and its interface IViewer3D, namespace
// _3DObjectViewer) by the names 019's aperture and window-sill dialogs use: the preview control (015's
// PickableViewer on the 3D engine) with the members those dialogs call.
using System.Drawing;
using ObjectViewer;
using Priteza.Geom3D.Objects3d;

namespace _3DObjectViewer
{
    public enum MouseModes
    {
        None,
        Rotate,
        All
    }

    public interface IViewer3D
    {
        enum CameraMode
        {
            Default,
            ApertureMode
        }

        enum RotationMode
        {
            Free,
            OnlyFixedObjectAngle
        }

        void SetDisplayObject(Object3D object3D);

        void SetCameraDistance(float distance);

        void SetCameraMode(CameraMode mode);

        void Start();
    }

    public class Preview3DControl : Object3DViewerControl, IViewer3D
    {
        public Preview3DControl(bool advanced) : base(advanced)
        {
        }

        /// <summary>The object shown; null clears the view.</summary>
        public Object3D DisplayObject => Object3D;

        public IViewer3D.CameraMode CameraMode { get; private set; }

        public IViewer3D.RotationMode RotationMode { get; set; }

        /// <summary>The fixed angle of the object around the vertical axis, in radians.</summary>
        public float RotationAngle { get; set; }

        public MouseModes MouseMode { get; private set; }

        public void SetDisplayObject(Object3D object3D)
        {
            ShowObject(object3D);
        }

        public void SetObject(Object3D object3D)
        {
            ShowObject(object3D);
        }

        public void LoadCameraSettings(float distance)
        {
            SetCameraDistance(distance);
        }

        public void SetCameraMode(IViewer3D.CameraMode mode)
        {
            CameraMode = mode;
        }

        public void SetMouseMode(MouseModes mode)
        {
            MouseMode = mode;
        }

        /// <summary>Starts the view: the engine's device is created for this control.</summary>
        public void Start()
        {
            if (!isInitialized)
                Initialize();
        }

        public void InitUI()
        {
            Start();
        }

        /// <summary>Picture of the view, width x height pixels, each of samplesX x samplesY samples.</summary>
        public Bitmap GetContentAsBitmap(int width, int height, int samplesX, int samplesY)
        {
            return TakeScreenShot(width, height, samplesX, samplesY);
        }
    }
}
