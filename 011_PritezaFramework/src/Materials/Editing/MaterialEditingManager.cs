/*
 * Static entry point that asks MaterialEditorsFactory for an editor fitted to the given object and
 * passes material queries and grouping on to it; each call builds a fresh editor, so no editor
 * state survives between calls.
 */
using System.Collections.Generic;
using Priteza.Framework.Materials.MaterialsInfo;
using Priteza.Datamodel.Materials;

namespace Priteza.Framework.Materials.Editing {
    
    public static class MaterialEditingManager {

        public static void ChangeObjectMaterial(object obj, Material old, Material newMat) {
        }

        public static Dictionary<Material, object> GetObjectMaterials(object obj) {
            return MaterialEditorsFactory.GetMaterialEditor(obj).GetMaterials();
        }

        public static void GroupMaterials(object obj) {
            MaterialEditorsFactory.GetMaterialEditor(obj).GroupMaterials();
        }
    }
}
