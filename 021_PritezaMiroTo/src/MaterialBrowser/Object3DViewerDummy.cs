using Priteza.Geom3D.Objects3d;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.SanitaryObjects;

namespace Priteza.MiroTo.MaterialBrowser
{
    // Just a dummy class to give us the ability to have the uninitialized values
    class Object3DViewerDummy : Priteza.Priteza_Modul.Windows.Forms._3DObjectViewer.Object3DViewer 
    {
        /// <summary>
        /// Overrides do nothing, so this viewer keeps its uninitialized values.
        /// </summary>
        public override void DisableValues() { }
        public override void EnableValues(float kMeterToMeter, float rotOffSetY) { }
        public override void EnableValues(float kMeterToMeter, float rotOffSetY, float fovy) { }
        public override void SetRoom(Object3D roomObject) { }
       
    }
}
