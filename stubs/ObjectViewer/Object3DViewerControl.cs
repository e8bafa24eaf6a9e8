// Stand-in for ObjectViewer.Object3DViewerControl, the product's 3D preview control (it renders
// through the 3D engine, which is not part of this tree): only the members 031_Priteza calls. It
// keeps the shown object and the camera settings but draws nothing.
using System.Windows.Forms;
using Priteza.Geom3D.Objects3d;

namespace ObjectViewer
{
    public class Object3DViewerControl : UserControl
    {
        public enum NavigationModes
        {
            Orbit,
            Walk
        }

        public Object3DViewerControl(bool useGrid)
        {
            UseGrid = useGrid;
        }

        public bool UseGrid { get; }

        /// <summary>The object shown; null clears the view.</summary>
        public Object3D Object3D { get; private set; }

        public NavigationModes NavigationMode { get; private set; }

        public float CameraDistance { get; private set; }

        public void AddObject3D(Object3D object3D)
        {
            Object3D = object3D;
            Invalidate();
        }

        public void SetCameraDistance(float distance)
        {
            CameraDistance = distance;
        }

        /// <summary>Angles in radians around the vertical and horizontal axes, and the distance.</summary>
        public void SetCameraPosition(float horizontalAngle, float verticalAngle, float distance)
        {
            CameraDistance = distance;
        }

        public void SetNavigationMode(NavigationModes mode)
        {
            NavigationMode = mode;
        }
    }
}
