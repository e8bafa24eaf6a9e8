/*
 * Edits the materials of a TransformableRoomObjectGeometry by working on its parent RoomObject
 * through a RoomObjectMaterialEditor. Grouping and replacing act on the whole parent, while
 * GetMaterials reports the geometry itself as the owner of each material.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Materials;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Framework.Materials.Editing {
    class RoomObjectGeometryMaterialEditor : IMaterialEditor {
        readonly RoomObjectMaterialEditor roomObjectMaterialEditor;
        readonly TransformableRoomObjectGeometry geometry;

        public RoomObjectGeometryMaterialEditor(TransformableRoomObjectGeometry geometry) {
            if (geometry == null)
                throw new ArgumentNullException("geometry");
            // The parent must be a RoomObject; a missing parent or a parent of another type is
            // rejected here with the same exception as a null geometry.
            if (geometry.Parent as RoomObject == null)
                throw new ArgumentNullException("geometry");

            this.geometry = geometry;
            
            roomObjectMaterialEditor = new RoomObjectMaterialEditor(geometry.Parent as RoomObject);

        }

        public void GroupMaterials() {
            roomObjectMaterialEditor.GroupMaterials();
        }

        public Dictionary<Material, object> GetMaterials() {
            Dictionary<Material, object> materials = roomObjectMaterialEditor.GetMaterials(); ;

            // The keys are copied first because assigning values while enumerating Keys directly
            // would invalidate the enumerator.
            Material[] keys = new Material[materials.Count];
            materials.Keys.CopyTo(keys, 0);

            foreach (Material material in keys) {
                materials[material] = geometry;
            }

            return materials;
        }

        public void ReplaceMaterial(Material old, Material @new) {
            roomObjectMaterialEditor.ReplaceMaterial(old, @new);
        }
    }
}
