/*
 * Walks an Object3D tree whose leaves are MaterialObejct3D nodes and whose inner nodes are
 * Object3DGroup, in order to list, unify or swap the materials on the leaves. GroupMaterials and
 * GetMaterials both collect leaves into a dictionary keyed by material through
 * GroupMaterialsRecursive and differ only in the key comparer; ReplaceMaterial uses its own
 * recursive walk. A node of any other type makes each walk throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Materials;
using Priteza.Geom3D.Objects3d;
using Priteza.Framework.Util;

namespace Priteza.Framework.Materials.Editing {
    public class Object3DMaterialEditor : IMaterialEditor {
        private Object3D object3D;

        public Object3DMaterialEditor(Object3D object3D) {
            if (object3D == null)
                throw new ArgumentNullException("object3D");

            this.object3D = object3D;
        }

        /// <summary>
        /// The keys use Material's own equality, so the first instance met becomes the key for
        /// every leaf with an equal material, and assigning it back makes those leaves share one
        /// instance. Example: leaves holding distinct but equal instances A1 and A2 both end up
        /// holding A1.
        /// </summary>
        public void GroupMaterials() {
            Dictionary<Material, List<MaterialObejct3D>> idToMaterial = new Dictionary<Material, List<MaterialObejct3D>>();
            GroupMaterialsRecursive(object3D, idToMaterial);

            foreach (KeyValuePair<Material, List<MaterialObejct3D>> kvp in idToMaterial) {
                foreach (MaterialObejct3D materialObejct3D in kvp.Value) {
                    // We don't want to clone Material.
                    materialObejct3D.Material = kvp.Key;
                }
            }
        }

        public Dictionary<Material, object> GetMaterials() {
            // Grouping by reference lists each distinct instance, but the result dictionary below
            // uses the default comparer, so instances that compare equal fold into one key; every
            // value is this editor's root object.
            Dictionary<Material, List<MaterialObejct3D>> idToMaterial = new Dictionary<Material, List<MaterialObejct3D>>(ReferenceEqualityComparer<Material>.Instance);
            GroupMaterialsRecursive(object3D, idToMaterial);

            Dictionary<Material, object> materials = new Dictionary<Material, object>();

            foreach (KeyValuePair<Material, List<MaterialObejct3D>> kvp in idToMaterial) {
                materials[kvp.Key] = object3D;
            }

            return materials;
        }

        public void ReplaceMaterial(Material old, Material @new) {
            ReplaceMaterialRecursive(object3D, old, @new);
        }


        #region Private methods

        /// <summary>
        /// Only leaves whose material equals old are changed; leaves that don't match are left as
        /// they are, and the return just ends the matching leaf's branch.
        /// </summary>
        private static void ReplaceMaterialRecursive(Object3D object3D, Material old, Material @new) {
            if (object3D is MaterialObejct3D) {
                MaterialObejct3D posibleMaterialObject = (MaterialObejct3D)object3D;
                if (posibleMaterialObject.Material.Equals(old)) {
                    // Use new material.
                    posibleMaterialObject.Material = @new;
                    return;
                }
            }
            else if (object3D is Object3DGroup) {
                Object3DGroup group = (Object3DGroup)object3D;
                foreach (Object3D child in group.Children) {
                    ReplaceMaterialRecursive(child, old, @new);
                }
            }
            else {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Appends each leaf to the list for its material in depth-first order, creating the list
        /// the first time that material is seen under the dictionary's comparer.
        /// </summary>
        private static void GroupMaterialsRecursive(
            Object3D object3D,
            Dictionary<Material, List<MaterialObejct3D>> materials) {

            if (object3D is MaterialObejct3D) {
                // Material Object 3D
                Material material = ((MaterialObejct3D)object3D).Material;
                if (!materials.ContainsKey(material)) {
                    materials[material] = new List<MaterialObejct3D>();
                }
                materials[material].Add((MaterialObejct3D)object3D);
            }
            else if (object3D is Object3DGroup) {
                // Group
                Object3DGroup group = (Object3DGroup)object3D;
                foreach (Object3D child in group.Children) {
                    GroupMaterialsRecursive(child, materials);
                }
            }
            else {
                throw new NotSupportedException();
            }
        }
        #endregion
    }
}
