// Stand-in for Priteza.Priteza_Modul.Windows.Forms._3DObjectViewer.Object3DViewer, the older 3D
// preview control of the same library (it renders through the 3D engine, which is not part of this
// tree): only the members 021's material viewer calls. It keeps the shown object, its camera and
// the background choice, and draws nothing.
using ObjectViewer;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Priteza_Modul.Windows.Forms._3DObjectViewer
{
    public class Object3DViewer : Object3DViewerControl
    {
        public Object3DViewer(bool useGrid = false) : base(useGrid)
        {
        }

        public BackgroundColors BackgroundColor { get; set; }

        public void SetObject(Object3D object3D)
        {
            OriginalObject3D = object3D;
            ShowObject(object3D);
        }

        /// <summary>Sideways shift, horizontal angle in radians and distance of the camera.</summary>
        public void SetCameraLocation(float offsetX, float horizontalAngle, float distance)
        {
            Reset(horizontalAngle, VerticalAngle, distance);
        }

        public virtual void DisableValues() { }
        public virtual void EnableValues(float kMeterToMeter, float rotOffSetY) { }
        public virtual void EnableValues(float kMeterToMeter, float rotOffSetY, float fovy) { }
        public virtual void SetRoom(Object3D roomObject) { }
    }
}
