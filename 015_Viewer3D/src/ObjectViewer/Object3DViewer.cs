// Priteza.Priteza_Modul.Windows.Forms._3DObjectViewer.Object3DViewer, the older 3D preview control of
// the same library by the name 021's material viewer uses: the preview control (015's PickableViewer
// on the 3D engine) with the members that viewer calls.
using ObjectViewer;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Priteza_Modul.Windows.Forms._3DObjectViewer
{
    public class Object3DViewer : Object3DViewerControl
    {
        public Object3DViewer(bool advanced = false) : base(advanced)
        {
        }

        public BackgroundColors BackgroundColor { get; set; }

        public void SetObject(Object3D object3D)
        {
            OriginalObject3D = object3D;
            ShowObject(object3D);
        }

        /// <summary>Sideways shift (not used: the view turns around the object's middle), horizontal angle in radians and distance of the camera, level with the object.</summary>
        public void SetCameraLocation(float offsetX, float horizontalAngle, float distance)
        {
            Reset(horizontalAngle, 0f, distance);
        }

        public virtual void DisableValues() { }
        public virtual void EnableValues(float kMeterToMeter, float rotOffSetY) { }
        public virtual void EnableValues(float kMeterToMeter, float rotOffSetY, float fovy) { }
        public virtual void SetRoom(Object3D roomObject) { }
    }
}
