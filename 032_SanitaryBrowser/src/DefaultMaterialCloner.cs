/*
 * Returns a copy of a 3D object tree in which every material-bearing node carries one shared
 * dark-gray material. The public entry point clones the source, then walks the clone depth-first
 * through group children. Each material node gets the cached default material. Nodes that also
 * emit light have that light disabled.
 */
using Priteza.Datamodel.Materials;
using static Priteza.Datamodel.ExternalManagment.ExternalManagers;
using Priteza.Geom3D.Objects3d;

namespace SanitaryBrowser
{
    public class DefaultMaterialCloner
    {
        private static Material defaultMaterial;

        /// <summary>
        /// Materials are assigned on the object returned by Clone, not on source itself.
        /// </summary>
        public static Object3D CloneWithDefaultMaterial(Object3D source)
        {
            Object3D clone = source.Clone();
            ApplyDefaultMaterialRecursive(clone);
            return clone;
        }

        private static void ApplyDefaultMaterialRecursive(Object3D target)
        {
            ApplyDefaultMaterial(target);
            Object3DCollection children = GetChildren(target);
            // Non-group nodes yield an empty collection, so the recursion stops at leaves.
            if (children.Count == 0)
            {
                return;
            }
            foreach (Object3D child in children)
            {
                ApplyDefaultMaterial(child);
                ApplyDefaultMaterialRecursive(child);
            }
        }

        private static void ApplyDefaultMaterial(Object3D target)
        {
            MaterialObejct3D materialObject;
            if ((materialObject = target as MaterialObejct3D) != null)
            {
                LightMaterialObject3D lightObject;
                if ((lightObject = target as LightMaterialObject3D) != null)
                {
                    // Light-emitting objects have their light switched off before their material
                    // is replaced.
                    lightObject.ObjectLight.IsEnabled = false;
                }
                materialObject.Material = GetDefaultMaterial();
            }
        }

        private static Object3DCollection GetChildren(Object3D target)
        {
            Object3DGroup group;
            if ((group = target as Object3DGroup) != null)
            {
                return group.Children;
            }
            // An empty collection rather than null lets the caller test Count without a null
            // check.
            return new Object3DCollection();
        }

        private static Material GetDefaultMaterial()
        {
            // The material is fetched and tinted once, then cached in the static field. Every
            // processed object therefore shares this one instance, so a later edit to it shows on
            // all of them.
            if (defaultMaterial == null)
            {
                defaultMaterial = MaterialManager.GetAssociativeMaterial(MaterialAssociation.InsideCar);
                defaultMaterial.Diffuse = System.Drawing.Color.DarkGray;
            }
            return defaultMaterial;
        }
    }
}
