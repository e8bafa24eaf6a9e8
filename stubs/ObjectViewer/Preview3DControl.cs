// Stand-in for the product's 3D preview control of the level editor's dialogs (Preview3DControl
// and its interface IViewer3D, namespace _3DObjectViewer), which renders through the 3D engine that
// is not in this tree. Plain: it keeps the shown object and the camera, rotation and mouse settings
// and draws nothing; a snapshot is an empty picture in the background colour.
using System.Drawing;
using System.Windows.Forms;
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

    public class Preview3DControl : UserControl, IViewer3D
    {
        public Preview3DControl(bool useGrid)
        {
            UseGrid = useGrid;
        }

        public bool UseGrid { get; }

        /// <summary>The object shown; null clears the view.</summary>
        public Object3D DisplayObject { get; private set; }

        public float CameraDistance { get; private set; }

        public IViewer3D.CameraMode Camera { get; private set; }

        public IViewer3D.RotationMode RotationMode { get; set; }

        /// <summary>The fixed angle of the object around the vertical axis, in radians.</summary>
        public float RotationAngle { get; set; }

        public MouseModes MouseMode { get; private set; }

        public bool IsStarted { get; private set; }

        public void SetDisplayObject(Object3D object3D)
        {
            DisplayObject = object3D;
            Invalidate();
        }

        public void SetObject(Object3D object3D)
        {
            SetDisplayObject(object3D);
        }

        public void SetCameraDistance(float distance)
        {
            CameraDistance = distance;
        }

        public void LoadCameraSettings(float distance)
        {
            SetCameraDistance(distance);
        }

        public void SetCameraMode(IViewer3D.CameraMode mode)
        {
            Camera = mode;
        }

        public void SetMouseMode(MouseModes mode)
        {
            MouseMode = mode;
        }

        public void Start()
        {
            IsStarted = true;
        }

        public void InitUI()
        {
            Start();
        }

        /// <summary>A picture of the given size in the background colour; the margins are not used.</summary>
        public Bitmap GetContentAsBitmap(int width, int height, int marginX, int marginY)
        {
            Bitmap bitmap = new Bitmap(width, height);
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                graphics.Clear(BackColor);
            }
            return bitmap;
        }
    }
}
