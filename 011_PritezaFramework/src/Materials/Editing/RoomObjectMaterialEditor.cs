/*
 * Adapts a RoomObject to material editing by running an Object3DMaterialEditor on its Object3D and
 * mapping the results back to the room object. Each material GetMaterials returns points to the
 * RoomObject instead of its 3D tree.
 */
using System;
using System.Collections.Generic;

using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Materials;

namespace Priteza.Framework.Materials.Editing {
    class RoomObjectMaterialEditor : IMaterialEditor {
        readonly Object3DMaterialEditor object3DMaterialEditor;
        readonly RoomObject roomObject;

        public RoomObjectMaterialEditor(RoomObject roomObject) {
            if (roomObject == null)
                throw new ArgumentNullException("roomObject");

            this.roomObject = roomObject;

            object3DMaterialEditor = new Object3DMaterialEditor(roomObject.Object3D);
        }


        public void GroupMaterials() {
            object3DMaterialEditor.GroupMaterials();
        }

        public Dictionary<Material, object> GetMaterials() {
            Dictionary<Material, object> materials = object3DMaterialEditor.GetMaterials();

            // Snapshot of the keys so each value can be overwritten without changing the
            // collection being enumerated.
            Material[] keys = new Material[materials.Count];
            materials.Keys.CopyTo(keys, 0);

            foreach (Material material in keys) {
                materials[material] = roomObject;
            }

            return materials;
        }

        public void ReplaceMaterial(Material old, Material @new) {
            object3DMaterialEditor.ReplaceMaterial(old, @new);
            // Set after every replacement, whether or not any leaf actually held the old material.
            roomObject.HasUniqueMaterial = true;
        }
    }
}
