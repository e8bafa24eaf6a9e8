/*
 * Fallback editor for objects with no known material structure: it requires a non-null object,
 * reports an empty material dictionary, and grouping and replacing do nothing.
 */
using Priteza.Framework.Materials.MaterialsInfo;
using Priteza.Datamodel.Materials;
using System.Collections.Generic;
using System;

namespace Priteza.Framework.Materials.Editing {

    class TechObjectMaterialEditor : Priteza.Framework.Materials.Editing.IMaterialEditor {
        readonly object obj;

        public TechObjectMaterialEditor(object obj) {
            if (obj == null)
                throw new ArgumentNullException("obj");

            this.obj = obj;
        }

        public void GroupMaterials() {

        }

        public Dictionary<Material, object> GetMaterials() {
            return new Dictionary<Material, object>();
        }

        public void ReplaceMaterial(Material old, Material @new) {
            
        }
    }
}
