/*
 * Picks an IMaterialEditor by the object's runtime type: RoomObject is tested first, then
 * TransformableRoomObjectGeometry, and every other object falls through to
 * TechObjectMaterialEditor.
 */
using Priteza.Datamodel.Architect;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Framework.Materials.Editing {
    public static class MaterialEditorsFactory {

        public static IMaterialEditor GetMaterialEditor(object obj) {
            if (obj is RoomObject) {
                return new RoomObjectMaterialEditor((RoomObject)obj);
            }
            else if (obj is TransformableRoomObjectGeometry) {
                return new RoomObjectGeometryMaterialEditor((TransformableRoomObjectGeometry)obj);
            }
            else {
                // A null obj matches neither test and lands here, where the
                // TechObjectMaterialEditor constructor throws ArgumentNullException.
                return new TechObjectMaterialEditor(obj);
            }
        }
    }
}
